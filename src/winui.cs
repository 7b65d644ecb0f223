using UnityEngine;
using System.Collections;

public class winui : MonoBehaviour {
	//shown after the win when set (the results screen); otherwise the next round starts
	public GameObject activateAfterWin;

	//enabled after a win
	void OnEnable(){
		StartCoroutine(afterWin());
	}

	IEnumerator afterWin(){
		//let the win be seen
		yield return new WaitForSeconds(3);
		if(activateAfterWin){
			activateAfterWin.SetActive(true);
		} else {
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
