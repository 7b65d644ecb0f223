using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure;
using I2.Loc;

public class multimenu : MonoBehaviour {
	public GameObject selectorPrefab;
	public multisubmenu[] submenus = new multisubmenu[4];
	/// <summary>
	/// Slots are 0 for the arrow keys, 1 for W, and 2 to 5 for gamepads 1 to 4.
	/// </summary>
	private bool[] controlsused = new bool[6];

	//game mode
	public static int GameType = 0;
	public static bool SingleBus = true;

	//registr
	private int currentPlayerRegistering;
	//submenus
	public GameObject multiplaymode;
	public GameObject mapmenu1, mapmenu2;

	//nonblocking register
	Queue qControls = new Queue();
	bool doneupdating;

	// Use this for initialization
	void Start () {
		bussounds.main.PlayMusic("some jive shit");
	}
	
	// Update is called once per frame
	void Update () {
		//stop if we did our shit
		if(doneupdating){
			return;
		}

		//if registration isn't done yet
		if(currentPlayerRegistering < 4){
			//are they asking to join
			//keyboard
			if(Input.GetKey(KeyCode.UpArrow)){
				// GetKey fires while held, so this enqueues every frame; controlsused drops the
				// repeats.
				qControls.Enqueue(0);
			}
			//esdf
			if(Input.GetKey(KeyCode.W)){
				qControls.Enqueue(1);
			}
			
			//joysticks
			//pad 1
			if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed) {
				qControls.Enqueue(2);
			}
			//pad 2
			if (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed) {
				qControls.Enqueue(3);
			}
			//pad 3
			if (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed) {
				qControls.Enqueue(4);
			}
			//pad 4
			if (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed) {
				qControls.Enqueue(5);
			}

			//process all of them that worked
			while(qControls.Count > 0){
				int num = (int)qControls.Dequeue();
				//if it wasnt already enqueued
				if(!controlsused[num] && currentPlayerRegistering < 4){
					//register this controller config
					controlsused[num] = true;
					// Players take submenu slots in join order. The submenu index is 0-based,
					// while controllerSystem takes 1-based player numbers.
					submenus[currentPlayerRegistering].enabled = true;
					submenus[currentPlayerRegistering].controllertype = num;
					submenus[currentPlayerRegistering].playerNumber = currentPlayerRegistering;
					submenus[currentPlayerRegistering].SetUp();
					//tell the control system
					controllerSystem.SetPlayerConfig(currentPlayerRegistering + 1, num);
					//another one finished
					currentPlayerRegistering++;
					// Raised with each join, so the player count always equals the number
					// registered so far.
					controllerSystem.NumPlayers = currentPlayerRegistering;
				}
			}
		}
		//if at least two (this needs to be >1, if we need two people)
		if(currentPlayerRegistering > 1){
			//check b continuing exists
			bool goNext = true;
			//in single bus mode, wait until someone submits
			if(SingleBus){
				// In single-bus mode one registered player confirming is enough. Otherwise every
				// registered player must confirm.
				goNext = false;
			}
			for(int i = 0; i < 4; i++){
				if (i >= currentPlayerRegistering){
					break;
				}
				//if in individual were not done, break it
				if(!SingleBus && !submenus[i].confirmed){
					goNext = false;
				}
				//if in single busses were done
				else if(SingleBus && submenus[i].confirmed){
					goNext = true;
				}
			}
			Debug.Log(goNext);
			//do it
			if(goNext){
				//set the control stuff
				//activate the bus number stuff
				if(SingleBus){
					// Called only in single-bus mode, before leaving the menu.
					busSpawnPoint.MakePlayersSame();
				}
				//go to next
				multiplaymode.SetActive(false);
				mapmenu1.SetActive(true);
				foreach(multisubmenu i in submenus){
					i.gameObject.SetActive(false);
				}
				// Stops all further joining and confirming handled here.
				doneupdating = true;
				// A nonzero GameType loads the level straight away; 0 stays on the first map menu.
				if( GameType != 0){
					Application.LoadLevel("MultiTrixLvl");
				}
			}
		}
	}
}
