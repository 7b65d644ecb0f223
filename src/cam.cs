using UnityEngine;

public class cam : MonoBehaviour {
	//stops following the bus
	public bool stationary;
}
