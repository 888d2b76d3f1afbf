/*
 * Runs a keyboard-driven menu with two levels. Update picks the option list from the menu string,
 * moves a wrapping selection index and acts on Return. OnGUI draws that list and writes back any
 * clicked choice. Choosing a level fades the screen through a FadeWholeScreen component on the
 * same object before loading a scene.
 */
using System.Collections;
using UnityEngine;

public class MenuTest1 : MonoBehaviour {
    public int selGridInt = 0;
    public string menu = "mainMenu";
    public string[] selStrings;
    public GUISkin customSkin;
    public GUIStyle customGuiStyle;

    internal bool isPressed = false;
    internal bool isKeyPressed = false;
    private int maxButton;
    /// <summary>
    /// Earliest Time.time at which the next Down arrow press is accepted in the main menu.
    /// </summary>
    public float nextChar;

    public void Start() {
        Screen.showCursor = false;
    }

    public void Update () {
        if (menu == "mainMenu") {
            selStrings = new string[]{"Start", "tracks", "Options", "Quit"};
            maxButton = selStrings.Length;

            if(Input.GetKeyUp(KeyCode.UpArrow)) {
                if(selGridInt > 0)
                { selGridInt = selGridInt-1; }
                else
                { selGridInt = maxButton-1; }
            }

            // Down presses are limited to one per second: a press at 3.2 s sets nextChar to 4.2,
            // and further presses are ignored until then.
            if(Input.GetKeyUp(KeyCode.DownArrow) && Time.time > nextChar) {
                nextChar = Time.time + 1;
                if(selGridInt < (maxButton-1))
                { selGridInt = selGridInt+1; }
                else
                { selGridInt = 0; }
            }
        
            if(Input.GetKeyUp(KeyCode.Return)) {
                isPressed = true;
                switch(selGridInt)
                {
                case 0: StartCoroutine(LevelOne()); break;
                case 1: menu = "tracksMenu"; break;
                case 2: Debug.Log("Button " + (selGridInt+1) + " pressed."); break;
                case 3: Application.Quit(); break;
                }
            }
        }

        if (menu == "tracksMenu") {
            selStrings = new string[]{"Showdown", "Yearwalk", "Back"};
            maxButton = selStrings.Length;

            if(Input.GetKeyUp(KeyCode.UpArrow)) {
                if(selGridInt > 0)
                { selGridInt = selGridInt-1; }
                else
                { selGridInt = maxButton-1; }
            }

            if(Input.GetKeyUp(KeyCode.DownArrow)) {
                if(selGridInt < (maxButton-1))
                { selGridInt = selGridInt+1; }
                else
                { selGridInt = 0; }
            }
        
            // Choosing tracks in the main menu switches menu and sets isPressed in the same frame,
            // so this check stops that same Return release from also picking a track.
            if(Input.GetKeyUp(KeyCode.Return) && isPressed == false) {
                isPressed = true;
                switch(selGridInt)
                {
                case 0: StartCoroutine(LevelOne()); break;
                case 1: StartCoroutine(LevelTwo()); break;
                case 2: menu = "mainMenu"; break;
                }
            }
        }

        // Cleared every frame so isPressed only blocks handling within the frame it was set.
        isPressed = false;
    }

    public void OnGUI(){
        GUI.skin = customSkin;
        // One column centred horizontally (150 wide at width/2-75); assigning the result lets
        // mouse clicks change selGridInt too.
        selGridInt = GUI.SelectionGrid(new Rect(Screen.width/2-75, Screen.height/2-30, 150, 200), selGridInt, selStrings, 1, customGuiStyle);
    }

    public IEnumerator LevelOne() {
        GetComponent<FadeWholeScreen>().fadeOut();
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(1);
    }

    public IEnumerator LevelTwo() {
        GetComponent<FadeWholeScreen>().fadeOut();
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(2);
    }
}
