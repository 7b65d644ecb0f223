using UnityEngine;

public class multiPause : MonoBehaviour {
	bool paused;
	public GameObject pausetext;

	/// <summary>
	/// One flag per gamepad, indexed by pad number, not by player.
	/// </summary>
	private bool[] holdPreventer = new bool[4];
	
	// Use this for initialization
	void Start () {
		pausetext.GetComponent<TextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation(
			"Paused");
	}
	
	// Update is called once per frame
	void Update () {
		//check if we need to pause
		bool trigger = false;

		//only test if the player exists
		trigger = trigger || CheckIfPaused(0, controllerSystem.Player1Config);
		// Once a player has paused, || skips checks for later players this frame, so their pad
		// flags are not updated.
		if(trigger){
			Debug.Log("P1");
		}
		trigger = trigger || CheckIfPaused(1, controllerSystem.Player2Config);
		if(trigger){
			Debug.Log("P2");
		}
		trigger = trigger || CheckIfPaused(2, controllerSystem.Player3Config);
		if(trigger){
			Debug.Log("P3");
		}
		trigger = trigger || CheckIfPaused(3, controllerSystem.Player4Config);
		if(trigger){
			Debug.Log("P4");
		}
		
		//pause/unpause
		if (trigger) {
			if (!paused) {
				// A timeScale of 0 freezes physics and timed waits, and the audio is paused
				// alongside.
				Time.timeScale = 0;
				AudioListener.pause = true;
				pausetext.SetActive(true);
			} else {
				Time.timeScale = 1;
				AudioListener.pause = false;
				pausetext.SetActive(false);
			}
			paused = !paused;
		}
	}
	
	//check if the player is pausing, given the player index and control, and having a hold preventer so that
	//pausing only happens once when we can hold it down
	bool CheckIfPaused(int index, int ControlType){
		if(index >= controllerSystem.NumPlayers){
			return false;
		}
		
		//keyboard
		if (ControlType < 2) {
			return Input.GetButtonDown("PauseKeyboard");
		} 
		//controller
		else {
			// Control types 2 to 5 map to gamepads 0 to 3.
			int nindex = ControlType - 2;
			//look for 'start'
			if(XInputDotNetPure.GamePad.GetState((XInputDotNetPure.PlayerIndex)nindex).Buttons.Start == XInputDotNetPure.ButtonState.Pressed){
				// Start must be released before it can toggle pause again.
				if(!holdPreventer[nindex]){
					//toggle preventer
					holdPreventer[nindex] = true;
					return true;
				}
				//else ignore
			}
			//if its up, preventer is not on
			else{
				holdPreventer[nindex] = false;
			}
		}
		return false;
	}
}
