using UnityEngine;

public class multiLoseBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter(Collider other){
		// Only colliders whose rigidbody carries mdrive1 count as players falling out.
		mdrive1 playerscript = other.attachedRigidbody.GetComponent<mdrive1>();
		if(playerscript!=null){
			other.attachedRigidbody.GetComponent<dmLoser> ().LoseNow();

			//Set the other player to stationary so the winner is seen
			playerscript.mCam.GetComponent<cam>().stationary = true;

		}
	}
}
