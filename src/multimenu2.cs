/*
 * Runs the multiplayer join screen. After a short delay it polls the arrow key, W and the A button
 * of four gamepads. Each new input claims the first free submenu panel out of four. Panels call
 * back through Select when their player confirms a bus, and through Deregister when a player
 * leaves. Once every joined player has confirmed, with at least two joined, Select gives the
 * joined panels consecutive player numbers, stores their controls and buses, and loads the
 * MapSelect scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure;

public class multimenu2 : MonoBehaviour {
    public static int GameType;
    public static bool SingleBus = false;
    int currentPlayerRegistering;
    public multisubmenu[] submenus = new multisubmenu[4];
    public GameObject multiplaymode;
    public GameObject selectorPrefab;
    /// <summary>
    /// Indexed by control code: 0 arrow keys, 1 WASD, 2 to 5 gamepads one to four. An entry is true
    /// while that control owns a panel.
    /// </summary>
    bool[] controlsused = new bool[6];
    Queue<int> qControls = new Queue<int>();
    /// <summary>
    /// Seconds counted down in Update before any join input is read.
    /// </summary>
    float wait = 0.3f;
    // Use this for initialization
    void Start() {
        if (BusSelection.main) {
            BusSelection.main.enabled = false;
            Destroy(BusSelection.main);
        }

        // Scores are reset for four players when this menu starts.
        dmRound.scores = new int[4];
        Physics.gravity = Vector3.down * 17.47f;

    }

    // Update is called once per frame
    void Update() {
        if (wait > 0) {
            wait -= Time.deltaTime;
        } else {
            if (currentPlayerRegistering < 4) {
                // GetKey and the pressed button state are true on every frame the input is held,
                // so a held input is queued again each frame; controlsused rejects the repeats.
                if (Input.GetKey(KeyCode.UpArrow)) {
                    qControls.Enqueue(0);
                }
                if (Input.GetKey(KeyCode.W)) {
                    qControls.Enqueue(1);
                }
                if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed) {
                    qControls.Enqueue(2);
                }
                if (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed) {
                    qControls.Enqueue(3);
                }
                if (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed) {
                    qControls.Enqueue(4);
                }
                if (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed) {
                    qControls.Enqueue(5);
                }


                while (qControls.Count > 0) {
                    int n = qControls.Dequeue();
                    Debug.Log(n + " DDD ");
                    int slot = 0;
                    // Finds the first disabled panel; slot ends at 4 when all four are taken.
                    while (slot < 4 && submenus[slot].enabled) {
                        slot++;
                    }
                    // The input is ignored if its control already owns a panel or no panel is
                    // free.
                    if (!controlsused[n] && slot < 4) {
                        controlsused[n] = true;

                        submenus[slot].enabled = true;
                        submenus[slot].m2 = this;
                        submenus[slot].controllertype = n;
                        submenus[slot].playerNumber = slot;
                        submenus[slot].SetUp();

                        controllerSystem.SetPlayerConfig(slot + 1, n);
                        currentPlayerRegistering++;
                        // NumPlayers gets the zero-based slot here; Select overwrites it with the
                        // full count before loading.
                        controllerSystem.NumPlayers = slot;

                        // Random.Range with int bounds excludes the maximum, so this plays horn1
                        // or horn2.
                        bussounds.main.PlaySound("horn" + Random.Range(1, 3));
                    }
                }

            }
        }
    }
    /// <summary>
    /// Called from a panel whose player backs out. It frees that control and panel, then re-checks
    /// whether all remaining players are confirmed, which may start the match at once.
    /// </summary>
    public void Deregister(int submenuN) {
        multisubmenu submenu = submenus[submenuN];
        submenu.selector.gameObject.SetActive(false);
        controlsused[submenu.controllertype] = false;
        Debug.Log(controlsused);
        submenu.enabled = false;
        currentPlayerRegistering--;
        Select();

    }

    public void Select() {

        bool start = true;
        if (SingleBus) {
            start = false;
        }

        int numPlayersSelected = 0;
        // Counts panels that are both joined and confirmed.
        for (int i = 0; i < 4; i++) {
            if (submenus[i].enabled && submenus[i].confirmed) {
                numPlayersSelected++;
            }
        }
        Debug.Log("TEST: "+numPlayersSelected+" "+currentPlayerRegistering);
        // The match starts only when every joined player has confirmed and at least two have
        // joined.
        if (numPlayersSelected == currentPlayerRegistering && numPlayersSelected > 1) {
            start = true;
            // Renumbers the joined panels so players are consecutive for both controls and bus
            // spawns. For example, with panels 0 and 2 joined, panel 0 becomes player 1 and panel
            // 2 becomes player 2.
            if (numPlayersSelected < 4) {
                numPlayersSelected = 0;
                for (int i = 0; i < 4; i++) {

                    if (submenus[i].enabled) {
                        controllerSystem.SetPlayerConfig(numPlayersSelected + 1, submenus[i].controllertype);
                        busSpawnPoint.SetPlayerConfig(numPlayersSelected + 1, submenus[i].bSelected);
                        numPlayersSelected++;
                    }

                }
            }
        } else {
            start = false;
        }

        Debug.Log(start);
        if (start) {
            // In single-bus mode every player is given the same bus before loading.
            if (SingleBus) {
                busSpawnPoint.MakePlayersSame();
            }
            controllerSystem.NumPlayers = currentPlayerRegistering;

            // All four panels are hidden before MapSelect is loaded.
            foreach (multisubmenu submenu in submenus) {
                submenu.gameObject.SetActive(false);

            }
            Application.LoadLevel("MapSelect");
        }
    }


    /// <summary>
    /// Reports whether B is pressed on any gamepad that has not joined. Joined gamepads are skipped
    /// because their own selector reads B for backing out.
    /// </summary>
    public bool isBHeld() {
        if (!controlsused[2]) {
            if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed) {
                return true;
            }
        }
        if (!controlsused[3]) {
            if (GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed) {
                return true;
            }
        }
        if (!controlsused[4]) {
            if (GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed) {
                return true;
            }
        }
        if (!controlsused[5]) {
            if (GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed) {
                return true;
            }
        }
        return false;
    }
}
