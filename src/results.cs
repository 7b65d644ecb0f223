using UnityEngine;

public class results {
	//the one-based player who won the match, and the bus they won with
	public static int winner;
	public static int wintype;
}
