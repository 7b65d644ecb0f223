using UnityEngine;

/// <summary>
/// Empty component with no behaviour in Start or Update.
/// </summary>
public class multiselectCam : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
