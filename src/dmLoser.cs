using UnityEngine;

//on a player's bus in the arena
public class dmLoser : MonoBehaviour {
	//one-based
	public int player;

	//the bus is in this round
	void Start(){
		dmRound.main.Unlose(player);
	}

	public void LoseNow(){
		dmRound.main.Lose(player);
	}
}
