using UnityEngine;

public class mdrive1 : MonoBehaviour {
	//the bus's camera
	public GameObject mCam;
}
