using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class dmRound : MonoBehaviour {
	//static reference
	public static dmRound main;
	//the possible things that can activate after a win
	public loseui loserz;
	public winui winnerz;

	//members
	public static bool[] PlayerLost = new bool[4];
	/// <summary>
	/// Static so wins carry over between rounds; it is only reset when a player reaches three wins.
	/// </summary>
	public static int[] scores = new int[4] {0,0,0,0};
	private bool pointawarded;

	//canvas things
	public GameObject goToResults;
	public GameObject token;
	public GameObject abutt, ebutt, ctrlbutt;

	void Awake ()
	{
		main = this;
	}

	// Use this for initialization
	void Start () {
		if(controllerSystem.NumPlayers == 2){
			SpawnTokens(scores[0], new Vector2(0,18.5f));
			SpawnPressIcon(busSpawnPoint.Player1BusSelection, controllerSystem.Player1Config, new Vector2(0,16));
			SpawnTokens(scores[1], new Vector2(0,-18.5f));
			SpawnPressIcon(busSpawnPoint.Player2BusSelection, controllerSystem.Player2Config, new Vector2(0,-16));
		}
		else{
			// X offsets scale with the aspect ratio so the four score blocks stay near the screen
			// corners, e.g. 16:9 gives about ±16.4.
			float ratio = (float)Screen.width / Screen.height;
			SpawnTokens(scores[0], new Vector2(ratio*-9.25f,18.5f));
			SpawnPressIcon(busSpawnPoint.Player1BusSelection, controllerSystem.Player1Config, new Vector2(ratio*-9.25f,16));
			SpawnTokens(scores[1], new Vector2(ratio*9.25f,18.5f));
			SpawnPressIcon(busSpawnPoint.Player2BusSelection, controllerSystem.Player2Config, new Vector2(ratio*9.25f,16));
			SpawnTokens(scores[2], new Vector2(ratio*-9.25f,-18.5f));
			SpawnPressIcon(busSpawnPoint.Player3BusSelection, controllerSystem.Player3Config, new Vector2(ratio*-9.25f,-16));
			SpawnTokens(scores[3], new Vector2(ratio*9.25f,-18.5f));
			SpawnPressIcon(busSpawnPoint.Player4BusSelection, controllerSystem.Player4Config, new Vector2(ratio*9.25f,-16));
		}
	}

	//spawn n tokens centered around the given position
	void SpawnTokens(int n, Vector2 pos){
		//dont bother if they have 0
		if(n == 0){
			return;
		}

		//we need to offset them appropriately
		float offset = ((n-1) * 2.5f);

		//stop after n times
		for (int i = 0; i < n; i++) {

			//create a token, parent to the ui canvat, and offset it
			GameObject newToken = GameObject.Instantiate(token);
			newToken.transform.parent = token.transform.parent;
			// Tokens are 2.5 apart and centred on pos, e.g. n=3 gives offset 5 and x at pos.x-2.5,
			// pos.x, pos.x+2.5.
			newToken.transform.localPosition = new Vector3(pos.x - offset / 2 + 2.5f * i , pos.y, token.transform.localPosition.z);
			newToken.SetActive(true);
		}
	}

	/// <summary>
	/// Icons appear only for bus selections 3 and 5 to 9. controlType 0 keeps ctrlbutt, 1 picks
	/// ebutt and 2 or more picks abutt.
	/// </summary>
	void SpawnPressIcon(int busSelection, int controlType, Vector2 pos){
		//only if we have single bus gameplay
		if (busSelection == 3 || (busSelection >= 5 && busSelection < 10)) {
			//select from 3 things
			GameObject thing = ctrlbutt;
			//emousie
			if (controlType == 1){
				thing = ebutt;
			}
			//joystick
			else if (controlType > 1){
				thing = abutt;
			}
			//instantiate it alright
			GameObject newIcon = GameObject.Instantiate(thing);
			// New icons share the token's parent and z so they land on the same canvas layer.
			newIcon.transform.parent = token.transform.parent;
			newIcon.transform.localPosition = new Vector3(pos.x, pos.y, token.transform.localPosition.z);
			//set it to blinking
			StartCoroutine(blinkIcon(newIcon));
		}
	}

	//flash the icon 5 times
	IEnumerator blinkIcon(GameObject icon){
		for (int i =0; i<5; i++){
			icon.SetActive(true);
			yield return new WaitForSeconds(0.4f);
			icon.SetActive(false);
			yield return new WaitForSeconds(0.4f);
		}	
	}

	// Update is called once per frame
	void Update () {
	}

	//When a dude loses
	public void Lose(int n){

		//the guy lost
		PlayerLost [n - 1] = true;

		//check how many lost
		int num = 0;
		// Holds the 1-based number of the last player found still in, which is the winner once
		// everyone else has lost.
		int notPlayer = 0;
		// Only the active player slots are counted, so stale flags beyond NumPlayers are ignored.
		for (int i = 0; i < controllerSystem.NumPlayers; i++) {
			//a player lost
			if (PlayerLost [i]) {
				num++;
			} else {
				//notPlayer holds the player that hasnt lost yet
				notPlayer = i + 1;
			}
		}

		//if everyone but 1 guy lost
		if(num == controllerSystem.NumPlayers - 1){
			//trigger win
			winnerz.enabled = true;
			winnerz.transform.GetChild (0).GetComponent<TextMesh> ().text
			= I2.Loc.LocalizationManager.GetTermTranslation ("PLAYER " + notPlayer + " WON");
			//give points + display

			//if we haven't yet done this lol
			if(!pointawarded){
				//add a point idk
				scores[notPlayer-1]++;
				// Guards against a second point for the same round if Lose is called again on this
				// instance.
				pointawarded = true;

				//if after this round someone won
				if(scores[notPlayer-1] >= 3){
					// Winner is 1-based, matching the player numbers used for the win text.
					results.winner = notPlayer;

					//get the types
					switch(notPlayer){
					case 1:
						results.wintype = busSpawnPoint.Player1BusSelection;
						break;
					case 2:
						results.wintype = busSpawnPoint.Player2BusSelection;
						break;
					case 3:
						results.wintype = busSpawnPoint.Player3BusSelection;
						break;
					case 4:
						results.wintype = busSpawnPoint.Player4BusSelection;
						break;
					}

					// The win UI will then bring up the results screen instead of the next round.
					winnerz.activateAfterWin = goToResults;
					// Cleared after the winner is stored in results, so the next match starts at
					// zero.
					scores = new int[4] {0,0,0,0};
				}
			}

			//stop this dude
			this.enabled = false;
		}
	}

	public void Unlose(int n){
		PlayerLost [n - 1] = false;
	}
}
