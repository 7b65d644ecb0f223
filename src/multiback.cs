using UnityEngine;
using System.Collections;

public class multiback : MonoBehaviour {
	public Material mat;

	// Use this for initialization
	void Start () {
		StartCoroutine(back());
	}
	
	IEnumerator back(){
		while(true){
			Vector2 v = mat.mainTextureOffset;
			// Uses fixedDeltaTime because it steps once per fixed update. At 0.02 each step adds
			// about 0.00029, and % 1 wraps the offset.
			v.x = (v.x + Time.fixedDeltaTime/70) % 1;
			v.y = (v.y + Time.fixedDeltaTime/70) % 1;
			mat.mainTextureOffset = v;
			yield return new WaitForFixedUpdate();
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
