using UnityEngine;

public class HatSettings {
	//which of the 50 hats can be worn
	public static bool[] hats = { true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true };
	//the hat of each control type 0..5
	public static int[] MultiHats = new int[6];

	//how many hats can be worn
	public static int HatCount {
		get {
			int n = 0;
			foreach(bool hat in hats){
				if(hat){
					n++;
				}
			}
			return n;
		}
	}
}
