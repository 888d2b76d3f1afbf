/*
 * Shows the end-of-match score screen for a two-player game and handles the choice between playing
 * again and quitting. GameOver takes the winner code, turns ScoreManager's numbers into cached
 * strings and, for the newer layout, calls New_GameOver to pick labels, signs and spacing; it then
 * sets gameIsOver and freezes time. Each frame Update copies the first player's gamepad into
 * button and stick fields and, while gameIsOver is set, moves the focus between the two options or
 * starts one of the two fade-and-load coroutines. OnGUI draws two player boxes and a PLAY AGAIN?
 * box from the cached strings and mirrors the current option as GUI focus.
 */
using UnityEngine;

[System.Serializable]
public class ScoreBoxManager : MonoBehaviour
{
    /// <summary>
    /// Found in Awake and used by both coroutines to fade all audio out before a scene load.
    /// </summary>
    public AudioFade audioFade;
    public GameManagerScript gm;
    /// <summary>
    /// Read here only in Awake, to compare the loaded scene name against the main menu's name.
    /// </summary>
    public ConfigManager cfg;
    public SpawnManagerScript spawnManager;
    /// <summary>
    /// Assigned in Start from this GameObject; GameOver and OnGUI both read it, so neither can run
    /// before Start has run.
    /// </summary>
    public ScoreManager sm;

    // This is used to store the new gamepad library state during each frame
    internal GamepadInput.GamepadState state;

    // Gamepad properties
    public string pcControlDevice = "joypad";
    /// <summary>
    /// These four are one-shot latches: a consumed move or press sets one false, and it only
    /// returns to true once the stick is back in the dead zone or the button is released, so a held
    /// input acts once.
    /// </summary>
    public bool gamepadMenuMoveXAllowed;
    public bool gamepadMenuMoveYAllowed;
    public bool gamepadMenuPressAAllowed;
    public bool gamepadMenuPressBAllowed;
    /// <summary>
    /// True while the confirm button is held on the active pad; on an xbox pad it follows A, on a
    /// logitech pad it follows B.
    /// </summary>
    public bool buttonA;
    public bool buttonB;
    public Vector2 gamepadLeftStick;
    public int playerPausedId;
    /// <summary>
    /// Chosen every frame from gm.gamepadNumberP1; a string other than One to Four leaves the last
    /// value in place.
    /// </summary>
    public GamepadInput.GamePad.Index gamepadIndex;
    public string gamepadActiveBrand;

    /// <summary>
    /// Set only by GameOver and cleared when a choice is confirmed; it gates the menu input in
    /// Update and the score boxes in OnGUI.
    /// </summary>
    internal bool gameIsOver = false;
    /// <summary>
    /// Only two options exist, so any left or right input flips between them.
    /// </summary>
    private PlayAgainFocus playAgainFocus = PlayAgainFocus.PlayAgain;
    internal bool quit = false;

    // These are used to position the score line items inside score-background box
    internal int xPosA = 55;
    /// <summary>
    /// Each score row is an indent of 55 plus columns of 110, 110 and 70, so 345 of the 400-pixel
    /// box; rows with just a label and a value give the value wB + wC = 180.
    /// </summary>
    internal int wA = 110;
    internal int wB = 110;
    internal int wC = 70;

    // GUI properties
    public AspectUtility guiScale;
    public GUIStyle litLarge;
    public GUIStyle lit;
    public GUIStyle litSmallLeft;
    public GUIStyle litSmallMid;
    public GUIStyle litSmallRight;
    public GUISkin customSkin;
    public Texture scoreBKG;
    public Texture gameOverBKG;
    public Texture playAgainBKG;

    // The "Static" variables are passed to this script from the ScoreManager

    // These are used for match scoring
    internal string p1KillScore;
    internal string p2KillScore;
    internal string p1SuicideScore;
    internal string p2SuicideScore;
    internal string p1ShipsLeftScore;
    internal string p2ShipsLeftScore;
    internal string p1BestLapThisGame;            //"Static"
    internal string p2BestLapThisGame;            //"Static"
    internal string p1SpeedRunScore;            //"Static"
    internal string p2SpeedRunScore;            //"Static"
    internal string p1TotalScore;
    internal string p2TotalScore;
    internal string p1RankingScore;
    internal string p2RankingScore;
    internal string p1FormerRankingScore;        //"Static"
    internal string p2FormerRankingScore;        //"Static"
    internal string gui_MatchWinnerHandicap;    //"Static"
    internal string ptsForMatchWin;                //"Static"

    // This flags winning player: 1=P1; 2=P2; 3=tie
    internal int matchWinner;
    internal int matchWinnerByScore;
    internal int matchWinnerBySurvival;

    // This indicates which player name will have "WINS" or "LOSES"
    internal string guiP1_WinLoseDraw;
    internal string guiP2_WinLoseDraw;

    // These determine which player gets penalized /or/ awarded extra Ranking Score, have +/- signs as needed
    internal string guiP1_PlusOrMinus;
    internal string guiP2_PlusOrMinus;

    // Textual strings used in new game over summary
    internal string guiTxt_Winner = "WINNER";
    internal string guiTxt_Loser = "LOSER";
    internal string guiTxt_Tie = "MATCH IS TIED";
    /// <summary>
    /// The padding spaces keep the sign apart from the numbers on either side, for example "120.0
    /// +   35.5".
    /// </summary>
    internal string guiTxt_Plus = "   +   ";
    internal string guiTxt_Minus = "   -   ";

    // Used in calculating gui layout
    internal int gui_LineHeight;
    internal int gui_LineSpacing1;                //spacing between lines
    internal int gui_LineSpacing2;                //spacing between player win/lose and the first category field
    internal int gui_LineSpacing3;                //spacing between ptsForMatchWin and the first category field
    internal int gui_LosingPlayerSpacing;        //spacing below losing player
    /// <summary>
    /// Padding under the winner's optional lines, sized so the winner box reaches the same depth
    /// whichever optional lines are shown.
    /// </summary>
    internal int gui_LineSpacingFillout;        // used with 'winning' pane

    // These flag showing these lines in the 'winning' ScoreBox
    internal bool guiShowLine_SpeedRunScore = false;
    internal bool guiShowLine_Handicap = false;

    public virtual void Awake()
    {
        // FindWithTag gives null when no object has the tag, so these lookups need the tagged
        // objects to be present before this component wakes.
        audioFade = (AudioFade)GameObject.FindWithTag("AudioListener").GetComponent(typeof(AudioFade));
        gm = (GameManagerScript)GameObject.FindWithTag("GameManager").GetComponent(typeof(GameManagerScript));
        cfg = (ConfigManager)GameObject.FindWithTag("GameManager").GetComponent(typeof(ConfigManager));
        // Disabling the component stops Update and OnGUI, so nothing from this script runs in the
        // main menu scene.
        if (Application.loadedLevelName == cfg.levelName_MainMenu)
            enabled = false;

        gameIsOver = false;
    }

    public virtual void Start()
    {
        // The latches start open so the very first press or stick push counts.
        gamepadMenuMoveXAllowed = true;
        gamepadMenuMoveYAllowed = true;
        gamepadMenuPressAAllowed = true;
        gamepadMenuPressBAllowed = true;

        // The scaler and the spawn manager come from tagged objects, while the score manager is
        // taken from this same GameObject.
        guiScale = (AspectUtility)GameObject.FindWithTag("ScreenResolution").GetComponent(typeof(AspectUtility));
        sm = (ScoreManager)GetComponent(typeof(ScoreManager));
        spawnManager = (SpawnManagerScript)GameObject.FindWithTag("SpawnManager").GetComponent(typeof(SpawnManagerScript));
    }

    public virtual void Update()
    {
        // Gamepad fields are refreshed only in joypad mode; in any other mode the keyboard still
        // drives the menu and the gamepad fields keep their last values.
        if (pcControlDevice == "joypad")
        {
            // Brand and pad number are read from gm every frame, so a change there takes effect on
            // the next frame.
            gamepadActiveBrand = gm.pc1GamepadBrand;
            string gamepadNumberP1 = gm.gamepadNumberP1;
            if (gamepadNumberP1 == "One") gamepadIndex = GamepadInput.GamePad.Index.One;
            if (gamepadNumberP1 == "Two") gamepadIndex = GamepadInput.GamePad.Index.Two;
            if (gamepadNumberP1 == "Three") gamepadIndex = GamepadInput.GamePad.Index.Three;
            if (gamepadNumberP1 == "Four") gamepadIndex = GamepadInput.GamePad.Index.Four;

            // An unrecognised brand matches neither block, so the button fields keep their last
            // values while the dead-zone check below still runs on the last stick reading.
            if (gamepadActiveBrand == "xbox")
            {
                // Set variables based on controller #1 input
                gamepadLeftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, gamepadIndex, false);

                state = GamepadInput.GamePad.GetState(gamepadIndex, "xbox", false);

                // Releasing a button reopens its latch and clears its held flag; pressing it sets
                // the held flag, and the latch itself is closed only where the game-over menu
                // consumes the press.
                if (!state.A)
                {
                    gamepadMenuPressAAllowed = true;
                    buttonA = false;
                }
                if (!state.B)
                {
                    gamepadMenuPressBAllowed = true;
                    buttonB = false;
                }
                if (state.A == true) buttonA = true;
                if (state.B == true) buttonB = true;
            }

            // This pad maps its B face button onto buttonA and its X face button onto buttonB.
            if (gamepadActiveBrand == "logitech")
            {
                // Set variables based on controller #1 input
                gamepadLeftStick = GamepadInput.GamePad.GetAxis(GamepadInput.GamePad.Axis.LeftStick, gamepadIndex, false);

                state = GamepadInput.GamePad.GetState(gamepadIndex, "logitech", false);

                if (!state.B)
                {
                    gamepadMenuPressAAllowed = true;
                    buttonA = false;
                }
                if (!state.X)
                {
                    gamepadMenuPressBAllowed = true;
                    buttonB = false;
                }
                if (state.B == true) buttonA = true;
                if (state.X == true) buttonB = true;
            }

            // A reading strictly between -0.1 and 0.1 reopens the axis latch, for example y =
            // 0.05. Because the menu needs more than 0.3 to move, a stick held between 0.1 and 0.3
            // neither moves nor rearms, so it has to pass near the centre before a second flip.
            if (!(gamepadLeftStick.y <= -.1f) && !(gamepadLeftStick.y >= .1f)) gamepadMenuMoveYAllowed = true;
            if (!(gamepadLeftStick.x <= -.1f) && !(gamepadLeftStick.x >= .1f)) gamepadMenuMoveXAllowed = true;
        }

        // Menu input is handled only after GameOver has set the flag.
        if (gameIsOver == true)
        {
            switch (playAgainFocus)
            {
                case PlayAgainFocus.PlayAgain:
                    // && binds tighter than ||, so the latch only guards the gamepad button;
                    // Return and Space work through GetKeyDown, which already fires once per
                    // press.
                    if (Input.GetKeyDown(KeyCode.Return)
                        || Input.GetKeyDown(KeyCode.Space)
                        || buttonA == true && gamepadMenuPressAAllowed == true)
                    {
                        print("pressed on joypad");
                        gamepadMenuPressAAllowed = false;
                        // Time is restored before the coroutine starts because WaitForSeconds uses
                        // scaled time and would never finish at a time scale of zero; clearing
                        // gameIsOver stops further menu input and hides the score boxes.
                        Time.timeScale = 1;
                        gameIsOver = false;
                        StartCoroutine("PlayAgain");
                    }

                    // The stick conditions mean x above 0.3 or below -0.3 with the latch open. For
                    // x = 0.5 the focus flips once and the latch closes until x returns inside
                    // ±0.1.
                    if (Input.GetKeyDown(KeyCode.LeftArrow)
                        || Input.GetKeyDown(KeyCode.RightArrow)
                        || !(gamepadLeftStick.x <= .3f) && gamepadMenuMoveXAllowed == true
                        || !(gamepadLeftStick.x >= -.3f) && gamepadMenuMoveXAllowed == true)
                    {
                        gamepadMenuMoveXAllowed = false;
                        playAgainFocus = PlayAgainFocus.Quit;
                    }
                    break;

                case PlayAgainFocus.Quit:
                    // Same confirm test as the other option, but here it leads back to the main
                    // menu.
                    if (Input.GetKeyDown(KeyCode.Return)
                        || Input.GetKeyDown(KeyCode.Space)
                        || buttonA == true && gamepadMenuPressAAllowed == true)
                    {
                        gamepadMenuPressAAllowed = false;
                        Time.timeScale = 1;
                        gameIsOver = false;
                        StartCoroutine("LoadMainMenu");
                    }

                    if (Input.GetKeyDown(KeyCode.LeftArrow)
                        || Input.GetKeyDown(KeyCode.RightArrow)
                        || !(gamepadLeftStick.x <= .3f) && gamepadMenuMoveXAllowed == true
                        || !(gamepadLeftStick.x >= -.3f) && gamepadMenuMoveXAllowed == true)
                    {
                        gamepadMenuMoveXAllowed = false;
                        playAgainFocus = PlayAgainFocus.PlayAgain;
                    }
                    break;
            }
        }
    }

    public virtual void OnGUI()
    {
        // The horizontal offset from AspectUtility is added to every area's x so the layout shifts
        // with the screen fit.
        int x = AspectUtility.xOffset;
        int y = AspectUtility.yOffset;
        guiScale.GUIScale();
        GUI.skin = customSkin;
        // A lower depth draws this script's GUI above the GUI of scripts with higher depth values.
        GUI.depth = -4600;

        // This banner depends only on the spawn manager's out-of-ships flags, not on gameIsOver.
        if ((spawnManager.player1IsOutOfShips == true) || (spawnManager.player2IsOutOfShips == true))
        {
            //BEGIN CENTER BOX
            GUILayout.BeginArea(new Rect(x + 540, 270, 200, 30), gameOverBKG);    //BUILD GAME OVER BOX
            GUILayout.EndArea();
            //END CENTER BOX
        }

        if (gameIsOver == true)
        {
            // The older layout lists every category for both players; the newer one shows the
            // detail rows only for the winner.
            if (!sm.usingNewWinScenario)
            {
                //BEGIN LEFT BOX
                //P1 SCORE
                GUILayout.BeginArea(new Rect(x + 120, 100, 400, 200), scoreBKG);
                GUILayout.BeginVertical();
                GUILayout.Space(10);
                // The name comes from ProfileSelectionMenu1 on this GameObject and is joined
                // directly to the label, for example a name followed straight by WINNER with no
                // space.
                GUILayout.Label(((ProfileSelectionMenu1)GetComponent(typeof(ProfileSelectionMenu1))).playerName + guiP1_WinLoseDraw, lit);
                GUILayout.Space(12);

                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Kills: ", litSmallLeft, GUILayout.Width(wA));
                // Kill, suicide and ships-left counts and point rates are read from sm on every
                // pass, while the row total comes from the string cached in GameOver.
                GUILayout.Label(sm.p1Kills + "   x   " + sm.ptsForKill, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p1KillScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Suicides: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(sm.p1Suicides + "   x   " + sm.ptsForSuicide, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p1SuicideScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Ships left: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(sm.p1ShipsLeft + "   x   " + sm.ptsForShipsLeft, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p1ShipsLeftScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Speed Run: ", litSmallLeft, GUILayout.Width(wA));
                // The speed-run values are shown only when the score is non-zero and are formatted
                // here on every pass rather than taken from a cached string; otherwise the row
                // shows just its label.
                if (sm.p1SpeedRunScore != 0)
                {
                    GUILayout.Label(sm.p1BestLapThisGame.ToString("f2"), litSmallMid, GUILayout.Width(wB));
                    GUILayout.Label(sm.p1SpeedRunScore.ToString("f1"), litSmallRight, GUILayout.Width(wC));
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.Space(16);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Total Score: ", litSmallLeft, GUILayout.Width(wA));
                // The total spans both right-hand columns, so it lines up with the right edge of
                // the three-column rows.
                GUILayout.Label(p1TotalScore, litSmallRight, GUILayout.Width(wB + wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.Space(12);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("RANKING SCORE: ", litSmallLeft, GUILayout.Width(wA));
                // The middle cell shows this player's total next to the opponent's; the right cell
                // holds the ranking score from sm.
                GUILayout.Label(p1TotalScore + "   -   " + p2TotalScore, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p1RankingScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.Space(16);
                GUILayout.EndVertical();
                GUILayout.EndArea();

                //END LEFT BOX
                //BEGIN RIGHT BOX
                //P2 SCORE
                GUILayout.BeginArea(new Rect(x + 640 + 120, 100, 400, 200), scoreBKG);
                GUILayout.BeginVertical();
                GUILayout.Space(10);
                GUILayout.Label(((ProfileSelectionMenu2)GetComponent(typeof(ProfileSelectionMenu2))).playerName + guiP2_WinLoseDraw, lit);
                GUILayout.Space(12);

                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Kills: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(sm.p2Kills + "   x   " + sm.ptsForKill, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p2KillScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Suicides: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(sm.p2Suicides + "   x   " + sm.ptsForSuicide, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p2SuicideScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Ships left: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(sm.p2ShipsLeft + "   x   " + sm.ptsForShipsLeft, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p2ShipsLeftScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Speed Run: ", litSmallLeft, GUILayout.Width(wA));
                if (sm.p2SpeedRunScore != 0)
                {
                    GUILayout.Label(sm.p2BestLapThisGame.ToString("f2"), litSmallMid, GUILayout.Width(wB));
                    GUILayout.Label(sm.p2SpeedRunScore.ToString("f1"), litSmallRight, GUILayout.Width(wC));
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.Space(16);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Total Score: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(p2TotalScore, litSmallRight, GUILayout.Width(wB + wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.Space(12);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("RANKING SCORE: ", litSmallLeft, GUILayout.Width(wA));
                // For player two the order is reversed, so each box lists its own total first.
                GUILayout.Label(p2TotalScore + "   -   " + p1TotalScore, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p2RankingScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.Space(16);
                GUILayout.EndVertical();
                GUILayout.EndArea();
                //END RIGHT BOX
            }
            else
            {
                //BEGIN LEFT BOX
                GUILayout.BeginArea(new Rect(x + 120, 100, 400, 200), scoreBKG);
                GUILayout.BeginVertical();
                GUILayout.Space(gui_LineSpacing2);
                // The newer layout shows only the result label here, without the player name.
                GUILayout.Label(guiP1_WinLoseDraw, lit);

                //only the player with a positive match winner will get this blig of data
                if (matchWinner == 1)
                {
                    // For the winner, the spacing of 8, the Winning line of 16, the spacing of 6
                    // and the Ships left line of 16, plus any optional lines and the fillout, add
                    // up to 90 whichever optional lines are shown.
                    GUILayout.Space(gui_LineSpacing3);
                    GUILayout.BeginHorizontal();
                    GUILayout.Space(xPosA);
                    GUILayout.Label("Winning: ", litSmallLeft, GUILayout.Width(wA));
                    GUILayout.Label(ptsForMatchWin, litSmallRight, GUILayout.Width(wB + wC));
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                    GUILayout.Space(gui_LineSpacing1);
                    GUILayout.BeginHorizontal();
                    GUILayout.Space(xPosA);
                    GUILayout.Label("Ships left: ", litSmallLeft, GUILayout.Width(wA));
                    GUILayout.Label(sm.p1ShipsLeft + "   x   " + sm.ptsForShipsLeft, litSmallMid, GUILayout.Width(wB));
                    GUILayout.Label(p1ShipsLeftScore, litSmallRight, GUILayout.Width(wC));
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                    if (guiShowLine_SpeedRunScore == true)
                    {
                        GUILayout.Space(gui_LineSpacing1);
                        GUILayout.BeginHorizontal();
                        GUILayout.Space(xPosA);
                        GUILayout.Label("Speed Run: ", litSmallLeft, GUILayout.Width(wA));
                        GUILayout.Label(p1BestLapThisGame, litSmallMid, GUILayout.Width(wB));
                        GUILayout.Label(p1SpeedRunScore, litSmallRight, GUILayout.Width(wC));
                        GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();
                    }

                    if (guiShowLine_Handicap == true)
                    {
                        GUILayout.Space(gui_LineSpacing1);
                        GUILayout.BeginHorizontal();
                        GUILayout.Space(xPosA);
                        GUILayout.Label("Handicap: ", litSmallLeft, GUILayout.Width(wA));
                        GUILayout.Label(gui_MatchWinnerHandicap, litSmallRight, GUILayout.Width(wB + wC));
                        GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();
                    }

                    // Uses the padding computed in New_GameOver, which has already been reduced by
                    // 22 for each optional line shown above.
                    GUILayout.Space(gui_LineSpacingFillout);
                }
                else
                    GUILayout.Space(gui_LosingPlayerSpacing);

                GUILayout.Space(gui_LineSpacing2);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Total Score: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(p1TotalScore, litSmallRight, GUILayout.Width(wB + wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                //RANKING SCORE
                GUILayout.Space(gui_LineSpacing3);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("RANKING SCORE: ", litSmallLeft, GUILayout.Width(wA));
                // Shows the former ranking, the sign and this match's total, for example "120.0
                // +   35.5", with the new ranking score in the right column.
                GUILayout.Label(p1FormerRankingScore + guiP1_PlusOrMinus + p1TotalScore, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p1RankingScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.EndVertical();
                GUILayout.EndArea();

                //END LEFT BOX
                //BEGIN RIGHT BOX
                GUILayout.BeginArea(new Rect(x + 640 + 120, 100, 400, 200), scoreBKG);
                GUILayout.BeginVertical();
                GUILayout.Space(gui_LineSpacing2);
                GUILayout.Label(guiP2_WinLoseDraw, lit);

                //only the player with a positive match winner will get this blig of data
                if (matchWinner == 2)
                {
                    GUILayout.Space(gui_LineSpacing3);
                    GUILayout.BeginHorizontal();
                    GUILayout.Space(xPosA);
                    GUILayout.Label("Winning: ", litSmallLeft, GUILayout.Width(wA));
                    GUILayout.Label(ptsForMatchWin, litSmallRight, GUILayout.Width(wB + wC));
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                    GUILayout.Space(gui_LineSpacing1);
                    GUILayout.BeginHorizontal();
                    GUILayout.Space(xPosA);
                    GUILayout.Label("Ships left: ", litSmallLeft, GUILayout.Width(wA));
                    GUILayout.Label(sm.p2ShipsLeft + "   x   " + sm.ptsForShipsLeft, litSmallMid, GUILayout.Width(wB));
                    GUILayout.Label(p2ShipsLeftScore, litSmallRight, GUILayout.Width(wC));
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();

                    if (guiShowLine_SpeedRunScore == true)
                    {
                        GUILayout.Space(gui_LineSpacing1);
                        GUILayout.BeginHorizontal();
                        GUILayout.Space(xPosA);
                        GUILayout.Label("Speed Run: ", litSmallLeft, GUILayout.Width(wA));
                        GUILayout.Label(p2BestLapThisGame, litSmallMid, GUILayout.Width(wB));
                        GUILayout.Label(p2SpeedRunScore, litSmallRight, GUILayout.Width(wC));
                        GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();
                    }

                    if (guiShowLine_Handicap == true)
                    {
                        GUILayout.Space(gui_LineSpacing1);
                        GUILayout.BeginHorizontal();
                        GUILayout.Space(xPosA);
                        GUILayout.Label("Handicap: ", litSmallLeft, GUILayout.Width(wA));
                        GUILayout.Label(gui_MatchWinnerHandicap, litSmallRight, GUILayout.Width(wB + wC));
                        GUILayout.FlexibleSpace();
                        GUILayout.EndHorizontal();
                    }

                    GUILayout.Space(gui_LineSpacingFillout);
                }
                else
                    GUILayout.Space(gui_LosingPlayerSpacing);
                GUILayout.Space(gui_LineSpacing2);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("Total Score: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(p2TotalScore, litSmallRight, GUILayout.Width(wB + wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                //RANKING SCORE
                GUILayout.Space(gui_LineSpacing3);
                GUILayout.BeginHorizontal();
                GUILayout.Space(xPosA);
                GUILayout.Label("RANKING SCORE: ", litSmallLeft, GUILayout.Width(wA));
                GUILayout.Label(p2FormerRankingScore + guiP2_PlusOrMinus + p2TotalScore, litSmallMid, GUILayout.Width(wB));
                GUILayout.Label(p2RankingScore, litSmallRight, GUILayout.Width(wC));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.EndVertical();
                GUILayout.EndArea();
                //END RIGHT BOX
            }

            //BEGIN PLAY AGAIN? BOX
            GUILayout.BeginArea(new Rect(x + 540, 120, 200, 75), playAgainBKG);
            GUILayout.BeginVertical();
            GUILayout.Space(10);
            GUILayout.Label("PLAY AGAIN?", litLarge);
            GUILayout.Space(20);

            GUILayout.EndVertical();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            // SetNextControlName names the button that follows, and the focused button is drawn in
            // litLarge while the other uses the skin's default button style. The check sees the
            // focus set by FocusControl on an earlier GUI pass, because that call comes after the
            // buttons.
            GUI.SetNextControlName("Yes");
            if (GUI.GetNameOfFocusedControl() == "Yes")
                GUILayout.Button("YES", litLarge);
            else
                GUILayout.Button("YES");
            GUILayout.Space(30);
            GUI.SetNextControlName("No");
            if (GUI.GetNameOfFocusedControl() == "No")
                GUILayout.Button("NO", litLarge);
            else
                GUILayout.Button("NO");
            GUILayout.FlexibleSpace();

            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            //END PLAY AGAIN? BOX
            switch (playAgainFocus)
            {
                case PlayAgainFocus.PlayAgain:
                    GUI.FocusControl("Yes");
                    break;

                case PlayAgainFocus.Quit:
                    GUI.FocusControl("No");
                    break;
            }
        }
    }

    // These are supplied & initialized from ScoreManager-GameOver
    public virtual void GameOver(int _matchWinner)
    {
        // Winner codes 1 and 2 name a player; the newer scenario treats any other value as a tie.
        matchWinner = _matchWinner;
        // Gui string conversions
        p1KillScore = sm.p1KillScore.ToString("f1");
        p2KillScore = sm.p2KillScore.ToString("f1");
        p1SuicideScore = sm.p1SuicideScore.ToString("f1");
        p2SuicideScore = sm.p2SuicideScore.ToString("f1");
        p1ShipsLeftScore = sm.p1ShipsLeftScore.ToString("f1");
        p2ShipsLeftScore = sm.p2ShipsLeftScore.ToString("f1");
        p1BestLapThisGame = sm.p1BestLapThisGame.ToString("f2");
        p2BestLapThisGame = sm.p2BestLapThisGame.ToString("f2");
        p1TotalScore = sm.p1TotalScore.ToString("f1");
        p2TotalScore = sm.p2TotalScore.ToString("f1");

        // Game over scenarios
        if (sm.usingNewWinScenario == true)
        {
            New_GameOver();
        }
        else
        {
            // The older path caches only the ranking scores; the strings that only the newer
            // layout uses are not filled in.
            p1RankingScore = (sm.p1RankingScore).ToString("f1");
            p2RankingScore = (sm.p2RankingScore).ToString("f1");

            // There is no tie branch here, so any other winner code leaves both labels as they
            // were.
            if (matchWinner == 1)
            {
                guiP1_WinLoseDraw = guiTxt_Winner;
                guiP2_WinLoseDraw = guiTxt_Loser;
            }
            else if (matchWinner == 2)
            {
                guiP2_WinLoseDraw = guiTxt_Winner;
                guiP1_WinLoseDraw = guiTxt_Loser;
            }
        }

        // Zero time scale freezes scaled time and gameplay, while Update and OnGUI keep running,
        // so the menu still responds.
        gameIsOver = true;
        Time.timeScale = 0.0F;
    }

    public virtual void New_GameOver()
    {
        // Caches the strings that only the newer layout draws: match-win points, handicap, former
        // and new rankings, and speed-run scores.
        ptsForMatchWin = sm.ptsForMatchWin.ToString("f1");
        gui_MatchWinnerHandicap = sm.matchWinnerHandicap.ToString("f1");
        p1RankingScore = sm.p1RankingScore.ToString("f1");
        p2RankingScore = sm.p2RankingScore.ToString("f1");
        p1FormerRankingScore = sm.p1FormerRankingScore.ToString("f1");
        p2FormerRankingScore = sm.p2FormerRankingScore.ToString("f1");
        p1SpeedRunScore = sm.p1SpeedRunScore.ToString("f1");
        p2SpeedRunScore = sm.p2SpeedRunScore.ToString("f1");

        // With these values the full padding is 16 × 2 + 6 × 2 = 44, and the losing gap is 17 × 4
        // + 6 × 3 + 8 = 94.
        gui_LineHeight = 16;
        gui_LineSpacing1 = 6;
        gui_LineSpacing2 = 16;
        gui_LineSpacing3 = 8;
        gui_LineSpacingFillout = gui_LineHeight * 2 + gui_LineSpacing1 * 2;
        gui_LosingPlayerSpacing = (gui_LineHeight + 1) * 4 + gui_LineSpacing1 * 3 + gui_LineSpacing3;

        if (matchWinner == 1)
        {
            guiP1_WinLoseDraw = guiTxt_Winner;
            guiP2_WinLoseDraw = guiTxt_Loser;
            guiP1_PlusOrMinus = guiTxt_Plus;
            guiP2_PlusOrMinus = guiTxt_Minus;

            //Lines
            if (sm.p1SpeedRunScore != 0)
            {
                guiShowLine_SpeedRunScore = true;
                gui_LineSpacingFillout -= gui_LineHeight + gui_LineSpacing1;
            }

            if (sm.matchWinnerHandicap != 0)
            {
                guiShowLine_Handicap = true;
                gui_LineSpacingFillout -= gui_LineHeight + gui_LineSpacing1;
            }
        }
        else if (matchWinner == 2)
        {
            guiP2_WinLoseDraw = guiTxt_Winner;
            guiP1_WinLoseDraw = guiTxt_Loser;
            guiP2_PlusOrMinus = guiTxt_Plus;
            guiP1_PlusOrMinus = guiTxt_Minus;

            //lines
            if (sm.p2SpeedRunScore != 0)
            {
                guiShowLine_SpeedRunScore = true;
                gui_LineSpacingFillout -= gui_LineHeight + gui_LineSpacing1;
            }

            if (sm.matchWinnerHandicap != 0)
            {
                guiShowLine_Handicap = true;
                gui_LineSpacingFillout -= gui_LineHeight + gui_LineSpacing1;
            }
        }
        else
        {
            // In a tie both boxes show the tie text and both rankings take the plus sign, and
            // neither box draws the winner detail block.
            guiP1_WinLoseDraw = guiTxt_Tie;
            guiP2_WinLoseDraw = guiTxt_Tie;
            guiP1_PlusOrMinus = guiTxt_Plus;
            guiP2_PlusOrMinus = guiTxt_Plus;
        }
    }

    /// <summary>
    /// Fades audio and screen over 1.5 seconds and waits the same time before loading the main menu
    /// scene by name; the wait counts only because Update has already set the time scale back to 1.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadMainMenu()
    {
        StartCoroutine(audioFade.FadeAllAudio(1.5f, Fade.Out));
        ((FadeWholeScreen)GetComponent(typeof(FadeWholeScreen))).fadeOut();
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Scene 0 - MainMenu");
    }

    /// <summary>
    /// Reloads the current scene by index, so the match restarts with the scene's objects in their
    /// starting state, after the same 1.5-second fade and wait as the main menu path.
    /// </summary>
    public virtual System.Collections.IEnumerator PlayAgain()
    {
        StartCoroutine(audioFade.FadeAllAudio(1.5f, Fade.Out));
        ((FadeWholeScreen)GetComponent(typeof(FadeWholeScreen))).fadeOut();
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(Application.loadedLevel);
    }
}
