using UnityEngine;

public class gravController : MonoBehaviour {
	//members
	public static gravController main;
	int numChange;

	void Awake(){
		main = this;
	}

	//Star a change in gravity
	public void ChangeGrav(){
		// Counts overlapping gravity changes; default gravity returns only when all of them have
		// ended.
		numChange++;
	}

	//End a change in gravity
	public void UnchangeGrav(){
		numChange--;
		if(numChange <= 0){
			Physics.gravity = Vector3.down * 17.47f;
			// Clamped so an extra UnchangeGrav cannot push the count below zero.
			numChange = 0;
		}
	}
}
