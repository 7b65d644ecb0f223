/*
 * One of four join panels. SetUp binds it to the control code chosen by multimenu2 and shows its
 * selector. Selected records the confirmed bus and asks multimenu2 whether the match can start.
 * Deregister restores the join prompt and releases the slot.
 */
using UnityEngine;
using XInputDotNetPure;

public class multisubmenu : MonoBehaviour {
    public int controllertype;
    public TextMesh tm;
    public multiselector selector;
    public int playerNumber;
    public bool confirmed;
    public multimenu2 m2;
    /// <summary>
    /// Stays -1 until a bus is confirmed.
    /// </summary>
    public int bSelected = -1;
    // Use this for initialization
    void Start() {

    }

    public void SetUp() {
        string str = string.Empty;
        // Only keyboard codes set a suffix, giving axis names such as HorizontalK1; gamepad codes
        // assign pIn instead.
        switch (controllertype) {
            case 0:
                tm.text = "Arrow Keys";
                str = "K1";
                break;
            case 1:
                tm.text = "WASD";
                str = "K2";
                break;
            case 2:
                tm.text = "Controller 1";
                selector.pIn = PlayerIndex.One;
                break;
            case 3:
                tm.text = "Controller 2";
                selector.pIn = PlayerIndex.Two;
                break;
            case 4:
                tm.text = "Controller 3";
                selector.pIn = PlayerIndex.Three;
                break;
            case 5:
                tm.text = "Controller 4";
                selector.pIn = PlayerIndex.Four;
                break;
        }
        selector.vertInput = "Vertical" + str;

        selector.horizInput = "Horizontal" + str;
        selector.controlN = controllertype;
        selector.gameObject.SetActive(true);
        tm.transform.GetChild(0).gameObject.SetActive(false);



    }
    public void Selected(int busSelection) {
        confirmed = true;
        // Spawn config uses one-based player numbers, which multimenu2.Select may later renumber.
        busSpawnPoint.SetPlayerConfig(playerNumber + 1, busSelection);
        bSelected = busSelection;
        if (m2) m2.Select();

    }
    public void Deregister() {
        confirmed = false;
        selector.gameObject.SetActive(false);
        // Shows again the prompt child that SetUp hid.
        tm.transform.GetChild(0).gameObject.SetActive(true);
        tm.text = "Press       or   !";

        if (m2) m2.Deregister(playerNumber);
    }
}
