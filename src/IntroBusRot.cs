using UnityEngine;

public class IntroBusRot : MonoBehaviour {
	//true while the player is picking a hat
	public bool hatSwitch;
}
