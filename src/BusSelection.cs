using UnityEngine;

//the single-player bus picker, which the multiplayer lobby removes
public class BusSelection : MonoBehaviour {
	public static BusSelection main;

	void Awake(){
		main = this;
	}
}
