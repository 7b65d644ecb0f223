/*
 * Drives one player's choice on a join panel in stages: cycle through unlocked buses and confirm,
 * then cycle through owned hats and confirm. Control codes 0 and 1 read keyboard axes and keys;
 * higher codes read an XInput gamepad. Confirming the hat calls into the owning multisubmenu,
 * which informs multimenu2. The down key or B steps back out of the confirmed state, or leaves the
 * panel when not confirmed. In single-bus mode all selectors follow the static globalChange
 * counter instead of stepping their own bus index.
 */
using UnityEngine;
using XInputDotNetPure;

public class multiselector : MonoBehaviour {

    /// <summary>
    /// Bus index shared by every selector in single-bus mode; it is also set to the result when a
    /// random bus is picked.
    /// </summary>
    public static int globalChange = 0;
    /// <summary>
    /// Each name is also a translation term. Its index is the prefab number loaded from
    /// Multiselect/ and the entry checked in ContentLocking.BussesUnlocked. The twelfth entry
    /// stands for a random bus.
    /// </summary>
    public static string[] busNames = { "Mr. Bus", "Sir Bus", "Ultra Bus", "Gravity Bus", "Barrel Bus", "Cow Bus", "Lava Bus", "Jukebox Bus", "Bank Bus", "Shark Bus", "Bumper Bus","Question" };
    /// <summary>
    /// Equal to busNames.Length. SingleBusChange wraps by this value, while manual cycling wraps by
    /// the array length.
    /// </summary>
    public static int NumBusses = 12;

    /// <summary>
    /// Keeps this out-of-range index until multisubmenu.SetUp assigns a gamepad; keyboard panels
    /// never assign it.
    /// </summary>
    public PlayerIndex pIn = (PlayerIndex)(-1);
    public TextMesh busname;
    /// <summary>
    /// Control code from multimenu2: 0 arrow keys, 1 WASD, 2 to 5 gamepads one to four.
    /// </summary>
    public int controlN;
    public string horizInput;
    public string vertInput;
    public TextMesh tm;
    /// <summary>
    /// Edge latches: a step happens only on the frame the input crosses the threshold, and again
    /// only after it returns inside it.
    /// </summary>
    bool rpressed;
    bool lpressed = false;
    public int currentBus;
    public GameObject spinSpot;
    bool selected;
    bool choseBus;
    bool choseHat;
    /// <summary>
    /// The confirm input must be seen released before it counts, so the press that joined the
    /// player or chose the bus doesn't also confirm the next stage.
    /// </summary>
    bool releaseinit = false;
    public GameObject arrows;
    multisubmenu msub;
    /// <summary>
    /// Latch for the back input, shared by Deselect and Deregister so one held press performs only
    /// one of them.
    /// </summary>
    bool deselectv = false;
    GameObject particleback;
    Hatter hatter;
    
    // Use this for initialization
    void Start() {
        msub = transform.parent.gameObject.GetComponent<multisubmenu>();
        ReplaceBus();
    }
    /// <summary>
    /// Runs each time SetUp activates the selector, clearing the bus and hat choices.
    /// </summary>
    void OnEnable() {

        tm.text = I2.Loc.LocalizationManager.GetTermTranslation("Select Your Bus");

        releaseinit = false;
        choseBus = false;
        choseHat = false;
        spinSpot.GetComponent<IntroBusRot>().hatSwitch = false;
    }

    // Update is called once per frame
    void Update() {
        float v = 0;
        float h = 0;


        // Codes 0 and 1 read named Input axes; higher codes read the left thumbstick.
        if (controlN < 2) {
            v = Input.GetAxis(vertInput);
        } else {
            v = GamePad.GetState(pIn).ThumbSticks.Left.Y;
        }
        if (controlN < 2) {
            h = Input.GetAxis(horizInput);
        } else {
            h = GamePad.GetState(pIn).ThumbSticks.Left.X;
        }
        bool sel = SelInput();

        if (!releaseinit && !sel) {
            releaseinit = true;
        }

        // Confirm in the bus stage switches to hat picking.
        if (!choseBus && sel && releaseinit) {

            tm.text = I2.Loc.LocalizationManager.GetTermTranslation("PICK-A-HAT");
            bussounds.main.PlaySound("horn" + Random.Range(1, 3));
            choseBus = true;
            // The last entry is replaced with an unlocked bus from 0 to 10 and its model reloaded.
            if (currentBus == 11) {
                currentBus = Random.Range(0, 11);
                // Needs at least one unlocked bus among 0 to 10 for the inner loop to end.
                // Example: starting at 3 with two steps and every bus unlocked gives 5.
                for (int i = Random.Range(1,11); i > 0; i--) {
                    do {
                        currentBus++;
                        currentBus %= 11;
                    } while (!ContentLocking.BussesUnlocked[currentBus]);
                }
                globalChange = currentBus;
                ReplaceBus();
                ChangeBusName();
            }
            spinSpot.GetComponent<IntroBusRot>().hatSwitch = true;
            // Confirm must be released again before the hat can be confirmed.
            releaseinit = false;
            // With no hats the hat stage is skipped by treating confirm as released and pressed in
            // this same frame.
            if (HatSettings.HatCount < 1) {
                sel = true;
                releaseinit = true;
            }
        }
        // Confirm in the hat stage reports the bus through msub.Selected, which can start the
        // match via multimenu2.Select.
        if (choseBus && !choseHat && sel && releaseinit) {
            tm.text = I2.Loc.LocalizationManager.GetTermTranslation("SELECTED");
            bussounds.main.PlaySound("horn" + Random.Range(1, 3));
            selected = true;
            choseHat = true;
            Debug.Log("CUR" + currentBus);
            msub.Selected(currentBus);
            arrows.SetActive(false);
            if (particleback != null) {
                Destroy(particleback);
            }

            // Confetti prefabs are numbered from 1, so bus 0 loads p1.
            particleback = Instantiate(Resources.Load<GameObject>("Sprites/Confetti/p" + (currentBus+1)));
            particleback.transform.parent = transform;
            spinSpot.GetComponent<IntroBusRot>().hatSwitch = false;
            particleback.transform.localPosition = new Vector3(0, -53, 142);
        }
        // While unconfirmed, horizontal input steps the bus or hat, and the back input leaves the
        // panel.
        if (!selected) {
            if (particleback != null) {
                particleback.SetActive(false);
            }
            float vl = h;

            bool hSticks = GamePad.GetState(pIn).Buttons.LeftShoulder == ButtonState.Pressed && GamePad.GetState(pIn).Buttons.RightShoulder == ButtonState.Pressed;





            // Keyboard controls replace the axis value with exactly -1, 0 or 1 taken from the
            // arrow or A/D keys.
            if (controlN == 0) {
                if (Input.GetKey(KeyCode.LeftArrow)) {
                    vl = -1;
                } else if (Input.GetKey(KeyCode.RightArrow)) {
                    vl = 1;
                } else {
                    vl = 0;
                }
            }

            if (controlN == 1) {
                if (Input.GetKey(KeyCode.A)) {
                    vl = -1;
                } else if (Input.GetKey(KeyCode.D)) {
                    vl = 1;
                }else {
                    vl = 0;
                }
            }

            // In single-bus mode only the shared bus moves; hats are not cycled on this path.
            if (multimenu2.SingleBus) {
                SingleBusChange(vl);
            } else {
                // A right step moves to the next unlocked bus, wrapping at 12, before the bus is
                // chosen; afterwards it moves to the next owned hat, wrapping at 50.
                if (vl > .1) {
                    if (!rpressed) {
                        bussounds.main.PlaySound("horn" + Random.Range(1, 3));
                        if (!choseBus)
                        {
                            do
                            {
                                currentBus++;
                                currentBus %= busNames.Length;
                            } while (!ContentLocking.BussesUnlocked[currentBus]);
                            ReplaceBus();
                            ChangeBusName();
                        } else {
                            // The hat choice is kept per control code, not per player slot.
                            int n = HatSettings.MultiHats[controlN];
                            do {
                                n++;
                                n %= 50;
                            } while (!HatSettings.hats[n]);
                            hatter.WearHat(n);
                            HatSettings.MultiHats[controlN] = n;
                        }

                        rpressed = true;
                    }
                } else {
                    rpressed = false;
                }
                if (vl < -.1) {
                    if (!lpressed) {
                        bussounds.main.PlaySound("horn" + Random.Range(1, 3));
                        if (!choseBus) {
                            do {
                                // Stepping back below 0 wraps to 11.
                                currentBus--;
                                if (currentBus < 0) {
                                    currentBus += busNames.Length;


                                }
                            } while (!ContentLocking.BussesUnlocked[currentBus]);

                            ReplaceBus();
                            ChangeBusName();
                        } else {
                            // Stepping back from hat 0 gives 49.
                            int n = HatSettings.MultiHats[controlN];
                            do {
                                n += 49; //TO AVOID GOING TO NEGATIVES
                                n %= 50;
                            } while (!HatSettings.hats[n]);
                            hatter.WearHat(n);
                            HatSettings.MultiHats[controlN] = n;
                        }
                        lpressed = true;
                    }
                } else {
                    lpressed = false;
                }
            }



            // Back while unconfirmed leaves the panel. The latch resets only on a frame where back
            // is not held.
            if (controlN == 0 && Input.GetKey(KeyCode.DownArrow)) {
                Deregister();
            } else if (controlN == 1 && Input.GetKey(KeyCode.S)) {
                Deregister();
            } else if (controlN > 1 && GamePad.GetState(pIn).Buttons.B == ButtonState.Pressed) {
                Deregister();
            } else
                deselectv = false;
        } else {
            // Back while confirmed returns to the bus stage. Because deselectv stays set while
            // back is held, holding it does not then also leave the panel.
            if (controlN == 0 && Input.GetKey(KeyCode.DownArrow)) {
                Deselect();
            } else if (controlN == 1 && Input.GetKey(KeyCode.S)) {
                Deselect();
            } else if (controlN > 1 && GamePad.GetState(pIn).Buttons.B == ButtonState.Pressed) {
                Deselect();
            } else
                deselectv = false;

        }
    }

    /// <summary>
    /// Every selector follows the shared counter. It wraps into 0..11 and skips locked buses, so
    /// from 0 a step back gives 11.
    /// </summary>
    void SingleBusChange(float x) {
        // Every selector calls this each frame, so a push on any of them moves globalChange for
        // all.
        if (x > .1) {
            if (!rpressed) {
                bussounds.main.PlaySound("horn" + Random.Range(1, 3));

                do {
                    globalChange++;
                    globalChange %= NumBusses;
                } while (!ContentLocking.BussesUnlocked[globalChange]);

                rpressed = true;
            }
        } else {
            rpressed = false;
        }
        if (x < -.1) {
            if (!lpressed) {
                bussounds.main.PlaySound("horn" + Random.Range(1, 3));
                do {
                    globalChange += NumBusses - 1;
                    globalChange %= NumBusses;
                } while (!ContentLocking.BussesUnlocked[globalChange]);




                lpressed = true;
            }
        } else {
            lpressed = false;
        }






        if (globalChange < 0) {
            globalChange += NumBusses;
        }
        globalChange %= NumBusses;




        // The model is rebuilt only when this selector differs from the shared value; other
        // selectors catch up on their own Update.
        if (currentBus != globalChange) {
            currentBus = globalChange;
            ReplaceBus();
            ChangeBusName();
        }


    }

    void ChangeBusName()
    {
        busname.text = I2.Loc.LocalizationManager.GetTermTranslation(busNames[currentBus]);

    }

    /// <summary>
    /// Keyboard confirm fires only on the press frame through GetKeyDown, while gamepad A reports
    /// the held state, which releaseinit gates. Codes 2 to 5 map to gamepads one to four.
    /// </summary>
    bool SelInput() {
        switch (controlN) {
            case 0:
                return Input.GetKeyDown(KeyCode.UpArrow);

            case 1:
                return Input.GetKeyDown(KeyCode.W);

            default:
                return GamePad.GetState((PlayerIndex)(controlN - 2)).Buttons.A == ButtonState.Pressed;

        }
    }


    /// <summary>
    /// Swaps the displayed model: drops the first child of spinSpot, loads the prefab named by the
    /// bus index, caches its Hatter and reapplies this control's stored hat.
    /// </summary>
    void ReplaceBus() {
        Debug.Log("BUS" + currentBus);
        if (spinSpot.transform.childCount > 0) {
            Destroy(spinSpot.transform.GetChild(0).gameObject);
        }
        GameObject bussy = Instantiate(Resources.Load<GameObject>("Multiselect/" + currentBus));
        hatter = bussy.GetComponentInChildren<Hatter>();
        // Resets the spin so each new bus starts from the same orientation.
        spinSpot.transform.rotation = Quaternion.identity;
        hatter.WearHat(HatSettings.MultiHats[controlN]);
        bussy.transform.parent = spinSpot.transform;
        bussy.transform.localPosition = Vector3.zero;
        bussy.transform.Rotate(0, 180, 0);
    }

    /// <summary>
    /// Returns from the confirmed state to the bus stage and removes the confetti. msub.confirmed
    /// is cleared without notifying multimenu2.
    /// </summary>
    void Deselect() {
        if (!deselectv) {
            arrows.SetActive(true);
            msub.confirmed = false;
            tm.text = I2.Loc.LocalizationManager.GetTermTranslation("Select Your Bus");
            choseBus = false;
            choseHat = false;
            selected = false;
            deselectv = true;
            ParticleSystem particle = GetComponentInChildren<ParticleSystem>();
            if (particle != null) {
                Destroy(particle.gameObject);
            }
            spinSpot.GetComponent<IntroBusRot>().hatSwitch = false;

        }
    }
    /// <summary>
    /// Hands off to msub, which hides this selector and tells multimenu2 to free the slot.
    /// </summary>
    void Deregister() {
        if (!deselectv) {
            msub.Deregister();
            deselectv = true;
            releaseinit = false;
        }
    }
}
