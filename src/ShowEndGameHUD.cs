/*
 * Draws the end-of-run screen, animates the score tally, and handles what happens next: retry,
 * menu, next level, sharing, replay, and an optional arcade high-score entry. Show resets the
 * state and loads the run's results from static game values. Update then counts the score up in
 * three phases: distance, dot bonus, gold. LateUpdate stops the replay recording once the tally
 * ends. OnGUI reveals one stats row per finished phase, then the share icon, the replay button and
 * the navigation buttons. The clicked flag is shared by every action, so the 5-second timeout
 * coroutines do nothing once the player has already chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class ShowEndGameHUD : BaseMenu
{
    public GUISkin mySkin;
    public bool endLevel;
    public LoadAndScore_mysql gameManager;
    public Texture restartButton;
    public Texture aTexture;
    public Texture aTextureWhite;
    public Texture shareBlack;
    public Texture shareBlackLarge;
    public Texture shareWhite;
    public Texture shareWhiteLarge;
    public Texture replayWhite;
    public Texture replayWhiteLarge;
    public Texture replayBlack;
    public Texture replayBlackLarge;
    private string METERS_PER_SECOND_ABBR;
    private string METERS_ABBR;
    private string DOTS;
    private string GOLD;
    private string POINTS_ABBR;
    private string TAP_ANYWHERE_TO_RETRY;
    private string PRESS_O_TO_RETRY;
    private string PRESS_R_TO_RETRY;
    private string MAX_SPEED;
    /// <summary>
    /// Indices into the button arrays from BaseMenu; BTN_NUM is their length, so a new button needs
    /// a new index below it and a larger BTN_NUM.
    /// </summary>
    private int BTN_SHARE = 0;
    private int BTN_MENU = 1;
    private int BTN_RESTART = 2;
    private int BTN_NEXTLEVEL = 3;
    private int BTN_NUM = 4;
    private string currentLevel = string.Empty;
    private string speed = string.Empty;
    private string dist = string.Empty;
    private string bonus = string.Empty;
    private string bonusPoints = string.Empty;
    private string gold = string.Empty;
    private int finalScore;
    /// <summary>
    /// Float so the tally can grow by fractions per frame; it is rounded only when drawn.
    /// </summary>
    private float scoreCounter;
    private bool clicked;
    private bool hasTouchBegan;
    /// <summary>
    /// Rectangle of the score label in GUI coordinates, stored by OnGUI so Update can exclude taps
    /// on the share icon next to it.
    /// </summary>
    private Rect shareRect = new Rect(0, 0, 0, 0);
    private float scrollingSeconds = 0.7f;
    /// <summary>
    /// Tally phase: 0 to 2 count distance, bonus and gold, 3 means counting is done, and 4 means
    /// recording has been stopped and the share and replay controls may appear.
    /// </summary>
    private int scrollingIndex;
    private float scrollingTimer;
    /// <summary>
    /// Running totals the counter must reach at the end of each phase.
    /// </summary>
    private int[] scoreReference = new int[3];
    /// <summary>
    /// Amount added during each phase, so each phase spreads its amount over scrollingSeconds.
    /// </summary>
    private int[] scoreDelta = new int[3];
    private string targetScore = string.Empty;
    private string levelName = string.Empty;
    private string difficulty = string.Empty;
    private string screenshotName = "FOTONICA_screen.png";
    private bool haveScreenshot;
    private Diffusion sharePlugin;
    private ReturnToMenu fantasticObject;

    /// <summary>
    /// Deletes any earlier capture first, so the wait loop below cannot end early on a stale file.
    /// haveScreenshot stays false until the new file exists, which keeps the share icon hidden.
    /// </summary>
    public override IEnumerator CaptureScreenshot()
    {
        haveScreenshot = false;
        string path = Application.persistentDataPath + "/" + screenshotName;
        if (File.Exists(path))
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception)
            {
            }
        }
        // In the editor the full path is passed. On devices Unity writes a bare file name under
        // persistentDataPath, so both cases produce the file at path.
        if (Application.isEditor)
        {
            Application.CaptureScreenshot(path);
        }
        else
        {
            Application.CaptureScreenshot(screenshotName);
        }
        // Polls once per frame; if the capture never gets written, this coroutine never finishes
        // and sharing stays off.
        while (!File.Exists(path))
        {
            yield return null;
        }
        haveScreenshot = true;
    }

    public override IEnumerator StopRecording()
    {
        // The one-second delay lets the recording run briefly past the end of the tally. Metadata
        // is attached before stopping, so it belongs to this clip.
        yield return new WaitForSeconds(1f);
        if (Everyplay.IsRecording())
        {
            Everyplay.SetMetadata("level", levelName);
            Everyplay.SetMetadata("difficulty", difficulty);
            Everyplay.SetMetadata("score", finalScore);
            Debug.Log("Everyplay.StopRecording");
            Everyplay.StopRecording();
        }
    }

    public override void Awake()
    {
        // ReturnToMenu exists only in the arcade cabinet setup; when it is null, Show skips the
        // high-score flow.
        fantasticObject = FindObjectOfType(typeof(ReturnToMenu)) as ReturnToMenu;
        currentLevel = PlayerPrefs.GetString("CurrentLevel");
        GameObject sharePluginObject = GameObject.Find("SharePluginIOS");
        // The share plugin is optional; without it, the share action only marks the screen as
        // clicked.
        if (sharePluginObject)
        {
            sharePlugin = (Diffusion)sharePluginObject.GetComponent(typeof(Diffusion));
        }
        // The share slot uses a fixed internal label rather than a translated string, because
        // OnGUI uses it only as a control name.
        buttonLabels = new string[]
			{
				"_share",
				GUI_Service.getString(GUI_Service.StringEnum.BACK_TO_MENU),
				GUI_Service.getString(GUI_Service.StringEnum.RESTART),
				GUI_Service.getString(GUI_Service.StringEnum.NEXT_LEVEL)
			};
        buttonRect = new Rect[BTN_NUM];
        selectTextureWidht = new float[BTN_NUM];
        clickAction = new Action[BTN_NUM];
        // Produces text such as "LevelName 12345pts - Difficulty #FOTONICAgame" and attaches the
        // screenshot saved by CaptureScreenshot.
        clickAction[BTN_SHARE] = delegate
        {
            if (sharePlugin)
            {
                string shareText = levelName + " " + finalScore + "pts - " + difficulty + " #FOTONICAgame";
                sharePlugin.Share(shareText, Application.persistentDataPath + "/" + screenshotName);
            }
            clicked = true;
        };
        clickAction[BTN_MENU] = delegate
        {
            clicked = true;
            MenuManager.firstMenu = MenuManager.Menu.PLAY;
            Fade.FadeOut("MENU_MOBILE");
        };
        // When the level has something to unlock, restart moves on to the next level instead of
        // replaying this one.
        clickAction[BTN_RESTART] = delegate
        {
            clicked = true;
            if (gameManager.IsLevelToUnlock())
            {
                gameManager.NextLevel();
            }
            else
            {
                gameManager.resetLevel();
            }
        };
        clickAction[BTN_NEXTLEVEL] = delegate
        {
            clicked = true;
            gameManager.NextLevel();
        };
        // Target appended to the counter in the score label; for example, "4321/10k " is followed
        // by the points abbreviation. Levels whose name contains ENDLESS show 20k instead.
        targetScore = "/10k ";
        if (currentLevel.Contains("ENDLESS"))
        {
            targetScore = "/20k ";
        }
        // Recording starts when the HUD wakes, so the clip covers the run until StopRecording ends
        // it after the tally.
        if (GUI_Service.ShareReplay() && Everyplay.IsRecordingSupported())
        {
            Debug.Log("Everyplay.StartRecording");
            Everyplay.StartRecording();
        }
        try
        {
            // The level key from PlayerPrefs is parsed as a string-enum name. If parsing fails,
            // the exception is swallowed and levelName stays empty, which affects the title, share
            // text and recording metadata.
            levelName = GUI_Service.getString((GUI_Service.StringEnum)Enum.Parse(typeof(GUI_Service.StringEnum), currentLevel));
        }
        catch (Exception)
        {
        }
        // PlayerPrefs.GetInt returns 0 when the key is missing, so the first difficulty name is
        // the default; the index is expected to be 0 to 3.
        int difficultyIndex = PlayerPrefs.GetInt("Difficulty");
        string[] difficultyNames = new string[]
			{
				GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE),
				GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
				GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO),
				GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO)
			};
        difficulty = difficultyNames[difficultyIndex];
    }

    public override void Start()
    {
        METERS_PER_SECOND_ABBR = GUI_Service.getString(GUI_Service.StringEnum.METERS_PER_SECOND_ABBR);
        METERS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.METERS_ABBR);
        DOTS = GUI_Service.getString(GUI_Service.StringEnum.DOTS);
        GOLD = GUI_Service.getString(GUI_Service.StringEnum.GOLD);
        POINTS_ABBR = GUI_Service.getString(GUI_Service.StringEnum.POINTS_ABBR);
        TAP_ANYWHERE_TO_RETRY = GUI_Service.getString(GUI_Service.StringEnum.TAP_ANYWHERE_TO_RETRY);
        PRESS_O_TO_RETRY = GUI_Service.getString(GUI_Service.StringEnum.PRESS_O_TO_RETRY);
        PRESS_R_TO_RETRY = GUI_Service.getString(GUI_Service.StringEnum.PRESS_R_TO_RETRY);
        MAX_SPEED = GUI_Service.getString(GUI_Service.StringEnum.MAX_SPEED);
    }

    public override void Update()
    {
        if (PauseTime.paused) return;
        base.Update();
        // Latches true once any touch is seen after Show clears it, so a restart input only counts
        // after a fresh touch on this screen.
        this.hasTouchBegan = hasTouchBegan || InputManager.HasTouched();
        // Turns the stored GUI rectangle (top-left origin) into mouse coordinates (bottom-left
        // origin) by flipping its y range against Screen.height.
        Rect shareArea = shareRect;
        shareArea.yMax = Screen.height - shareRect.y;
        shareArea.yMin = shareArea.yMax - shareRect.height;
        Rect replayArea = new Rect(0, 0, 0, 0);
        if (GUI_Service.ShareReplay())
        {
            // Square covering the top-right fifth of the screen width in mouse coordinates, which
            // matches where OnGUI draws the replay button.
            replayArea = new Rect(Screen.width * 0.8f, Screen.height - Screen.width * 0.2f, Screen.width * 0.2f, Screen.width * 0.2f);
        }
        // Retry input applies only on the failure screen (endLevel false), and not when the press
        // falls on the share label or the replay corner.
        if (!endLevel && hasTouchBegan && InputManager.RestartLevel() && !shareArea.Contains(Input.mousePosition) && !replayArea.Contains(Input.mousePosition))
        {
            clicked = true;
            gameManager.resetLevel();
        }
        if (scrollingIndex < 3)
        {
            // Each frame adds delta × deltaTime / scrollingSeconds, so a nonzero delta takes 0.7 s
            // to count. For example, 700 m at 0.07 s per frame adds 70 per frame. The timer grows
            // by deltaTime / 0.7 and is compared with 0.7, so every phase lasts at least about
            // 0.49 s, even when its delta is zero.
            if (scoreCounter < scoreReference[scrollingIndex] || scrollingTimer < scrollingSeconds)
            {
                float step = scoreDelta[scrollingIndex] * (Time.deltaTime / scrollingSeconds);
                scoreCounter += step;
                scrollingTimer += Time.deltaTime / scrollingSeconds;
                // Clamps overshoot from the last frame, so the counter stops exactly on the phase
                // total.
                if (scoreCounter > scoreReference[scrollingIndex])
                {
                    scoreCounter = scoreReference[scrollingIndex];
                }
            }
            else
            {
                scrollingIndex++;
                scrollingTimer = 0;
            }
        }
        else
        {
            // Once all phases are done, the counter is pinned to the exact final score.
            scoreCounter = finalScore;
        }
    }

    public override void LateUpdate()
    {
        // Runs one frame after the tally finishes; moving to 4 ensures StopRecording starts only
        // once and turns on the phase-4 controls.
        if (scrollingIndex == 3)
        {
            StartCoroutine(StopRecording());
            scrollingIndex = 4;
        }
    }

    public override void Show()
    {
        selectedButtonInt = -1;
        scrollingIndex = 0;
        scoreCounter = 0;
        // Results come from static values left by the run: max speed with one decimal, distance,
        // dot bonus and gold.
        speed = Valori.maxSpeed.ToString("0.0");
        dist = Valori.distanza.ToString("0");
        float bonusValue = LoadAndScore_mysql.bonus;
        bonus = bonusValue.ToString("0");
        // Dot bonus is worth 10 × bonus²; for example, 5 dots give 250 points.
        int bonusScore = (int)(10 * bonusValue * bonusValue);
        bonusPoints = bonusScore.ToString("0");
        gold = SonicBoom.gold.ToString("0");
        finalScore = LoadAndScore_mysql.punteggio;
        // Only failed runs (not endLevel) increase the fall statistic, both locally and through
        // the stats service.
        if (!endLevel)
        {
            PlayerPrefs.SetInt("stat_fallen", PlayerPrefs.GetInt("stat_fallen") + 1);
            FotonicaSteamStats.AddFallen(1);
        }
        scoreDelta = new int[]
			{
				Valori.distanza,
				bonusScore,
				SonicBoom.gold
			};
        // Cumulative targets. With distance 700, bonus 250 and gold 50, the totals are 700 and
        // 950, and the last is the stored final score rather than 1000.
        scoreReference = new int[]
			{
				Valori.distanza,
				Valori.distanza + bonusScore,
				finalScore
			};
        clicked = false;
        hasTouchBegan = false;
        haveScreenshot = false;
        // Clears the button rectangles from the previous showing before OnGUI fills them again.
        cleanButtonRect(BTN_NUM);

        // On the cabinet, a failed run moves on to high-score entry or back to the menu without
        // waiting for input.
        if (!endLevel && fantasticObject != null)
            StartCoroutine(ReturnToCabinetMenu());
    }

    public override IEnumerator ReturnToMenuTimeout()
    {
        yield return new WaitForSeconds(5);
        // Follows the same path as pressing the menu button, but only if nothing was chosen within
        // 5 seconds.
        if (!clicked) clickAction[BTN_MENU].Invoke();
    }

    public override IEnumerator ResetLevelTimeout()
    {
        // The tutorial scene never restarts by itself.
        if (Application.loadedLevelName != "TUTORIAL")
        {
            yield return new WaitForSeconds(5);
            if (!clicked)
            {
                gameManager.resetLevel();
            }
        }
    }

    public override IEnumerator ReturnToCabinetMenu()
    {
        int pos=0;

        // Scores are compared from the top, and the first entry the new score beats becomes its
        // position. With [900, 500, 100] and 600, pos is 1; a score beating none leaves pos equal
        // to the length, so nothing is entered.
        int[] FAScoresListArray = PlayerPrefsX.GetIntArray("FAScores");

        for (; pos < FAScoresListArray.Length; pos++)
            if (finalScore > FAScoresListArray[pos])
            {
                break;
            }

        if (pos < FAScoresListArray.Length)
        {
            // The ReturnToMenu countdown is set to infinity during entry so it cannot fire, then
            // restored to its saved value afterwards.
            float wait = fantasticObject.timeToWait;
            fantasticObject.timeToWait = Mathf.Infinity;
            fantasticObject.initialsText.gameObject.SetActive(true);
            string[] alpha = new string[] {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z"};
            float timeout = 15f;
            int i1 =0;
            int i2=0;
            int i3=0;
            while(timeout > 0)
            {

                // The first three player buttons each cycle one initial through A to Z, wrapping
                // back to A after Z.
                if (Input.GetButtonDown("Player1"))
                {

                    i1++;
                    if (i1> alpha.Length-1)
                        i1 = 0;
                }
                if (Input.GetButtonDown("Player2"))
                {
                    i2++;
                     if (i2 > alpha.Length-1)
                        i2 = 0;
                }
                if (Input.GetButtonDown("Player3"))
                {
                    i3++;
                    if (i3 > alpha.Length-1)
                        i3 = 0;
                }
                // The fourth button takes an extra second off the 15-second window, so holding or
                // repeating it speeds up the end of entry.
                if (Input.GetButtonDown("Player4"))
                    timeout--;
                
                timeout -= Time.deltaTime;
                fantasticObject.initialsText.text = "ENTER YOUR INITIALS\n" + alpha[i1]+alpha[i2]+alpha[i3] + "\n\nRETURNING TO MENU IN " + timeout.ToString ("0");
                    
                yield return null;
            }

            // Names and scores are copied in pairs, walked by the length of the names array, so
            // both keys are expected to hold the same number of entries.
            string[] FANamesListArray = PlayerPrefsX.GetStringArray("FANames");
            ArrayList FANamesList = new ArrayList();
            ArrayList FAScoresList = new ArrayList();

            for (int i=0;i<FANamesListArray.Length;i++)
            {
                FANamesList.Add(FANamesListArray[i]);
                FAScoresList.Add(FAScoresListArray[i]);
            }
             // Saved initials are spaced ("A B C"), while the prompt shows them joined.
             string nameToSave = alpha[i1] + " " + alpha[i2]+ " " + alpha[i3];
            FANamesList.Insert(pos, nameToSave);
            FAScoresList.Insert(pos, finalScore);
            // Removing the last entry after inserting keeps the table the same size. For example,
            // [900, 500, 100] with 600 at position 1 becomes [900, 600, 500].
            FANamesList.RemoveAt(FANamesList.Count - 1);
            FAScoresList.RemoveAt(FAScoresList.Count - 1);

            FANamesListArray = (string[])FANamesList.ToArray(typeof(string));
            FAScoresListArray = (int[])FAScoresList.ToArray(typeof(int));
            PlayerPrefsX.SetStringArray("FANames", FANamesListArray);
            PlayerPrefsX.SetIntArray("FAScores", FAScoresListArray);
            fantasticObject.initialsText.gameObject.SetActive(false);
            fantasticObject.timeToWait = wait;
            fantasticObject.Return();
        }
        else
        {
            yield return new WaitForSeconds(4);
            fantasticObject.Return();
        }
    }

    public override void OnGUI()
    {
        if (PauseTime.paused) return;
        GUI.skin = mySkin;
        bool unlockAvailable = gameManager.IsLevelToUnlock();
        // Keyboard or controller selection may not rest on the share slot, so it moves to the menu
        // button.
        if (selectedButtonInt == BTN_SHARE)
        {
            selectedButtonInt = BTN_MENU;
        }
        float menuButtonWidth = GUI_Service.getMenuButtonWidth() * 1.5f;
        float buttonHeight = GUI.skin.button.fixedHeight;
        // Every row is laid out at sectionSettingsY + row × (buttonHeight + margin), horizontally
        // centred. The end-level screen starts lower, at menu row 9 instead of 7.
        float x = Screen.width / 2 - menuButtonWidth / 2;
        float sectionSettingsY = GUI_Service.getMenuRect(7).y;
        int margin = GUI_Service.margin;
        if (endLevel) sectionSettingsY = GUI_Service.getMenuRect(9).y;
        int row = 0;
        float shareIconOffset = 0.8f;
        string highlightStyle = string.Empty;
        // The end-level screen draws black text and icons; the failure screen uses white. The skin
        // styles are changed in place each frame before anything is drawn.
        if (endLevel)
        {
            GUI.skin.GetStyle("button3").normal.textColor = Color.black;
            GUI.skin.GetStyle("endstats").normal.textColor = Color.black;
            highlightStyle = "button_highlight";
        }
        else
        {
            GUI.skin.GetStyle("button3").normal.textColor = Color.white;
            GUI.skin.GetStyle("endstats").normal.textColor = Color.white;
            highlightStyle = "button_highlight_on_black";
        }
        GUI.Label(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), levelName + " - " + difficulty, "button3");
        row++;
        GUI.Label(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), MAX_SPEED + " " + speed + " " + METERS_PER_SECOND_ABBR, "button3");
        // Stats rows appear one per finished tally phase. The bonus row is never drawn on ENDLESS
        // levels.
        if (scrollingIndex > -1)
        {
            row++;
            GUI.Button(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), dist + " " + METERS_ABBR, "endstats");
        }
        if (scrollingIndex > 0 && !currentLevel.Contains("ENDLESS"))
        {
            row++;
            GUI.Button(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), "+ " + bonusPoints + " [" + bonus + " " + DOTS + "]", "endstats");
        }
        if (scrollingIndex > 1)
        {
            row++;
            GUI.Button(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), "+ " + gold + " " + GOLD + " =", "endstats");
        }
        row++;
        // Share needs the tally finished, recording stopped and a screenshot on disk. Its icon
        // sits 80% of the way across the score label, whose rectangle Update also uses.
        bool showShare = scrollingIndex > 3 && haveScreenshot;
        if (showShare)
        {
            GUI.SetNextControlName(buttonLabels[BTN_SHARE]);
        }
        shareRect = new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight);
        // Rich-text colour tag around the live counter, the target and the points abbreviation.
        GUI.Label(shareRect, "<color=#F8155F>" + scoreCounter.ToString("0") + targetScore + POINTS_ABBR + "</color>", "endstats");
        if (showShare)
        {
            Texture shareIcon = null;
            if (endLevel)
            {
                shareIcon = ((!GUI_Service.largeTexture) ? shareBlack : shareBlackLarge);
            }
            else
            {
                shareIcon = ((!GUI_Service.largeTexture) ? shareWhite : shareWhiteLarge);
            }
            int shareIconSize = shareIcon.width;
            // halfTexture draws the icon at half its pixel width, and the offset keeps it
            // vertically centred in the row.
            if (GUI_Service.halfTexture)
            {
                shareIconSize /= 2;
            }
            GUI.DrawTexture(new Rect(x + menuButtonWidth * shareIconOffset, sectionSettingsY + row * buttonHeight + row * margin + (buttonHeight - shareIconSize) / 2, shareIconSize, shareIconSize), shareIcon);
        }
        Texture replayIcon = null;
        if (endLevel)
        {
            replayIcon = ((!GUI_Service.largeTexture) ? replayBlack : replayBlackLarge);
        }
        else
        {
            replayIcon = ((!GUI_Service.largeTexture) ? replayWhite : replayWhiteLarge);
        }
        int width = replayIcon.width;
        // Replay appears in the top-right corner only after recording has stopped (phase 4), and
        // pressing it marks the screen as clicked so timeouts do nothing.
        if (GUI_Service.ShareReplay() && scrollingIndex >= 4 && GUI.Button(new Rect(Screen.width * 0.95f - width, Screen.width * 0.05f, width, width), replayIcon, "page_circles"))
        {
            Debug.Log("REPLAY");
            Everyplay.PlayLastRecording();
            clicked = true;
        }
        if (endLevel)
        {
            // Navigation buttons appear only after the gold phase ends; the BONUS level has no
            // next-level button.
            if (scrollingIndex > 2)
            {
                row++;
                GUI.SetNextControlName(buttonLabels[BTN_MENU]);
                buttonRect[BTN_MENU] = new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight);
                if (GUI.Button(buttonRect[BTN_MENU], buttonLabels[BTN_MENU], highlightStyle))
                {
                    onClick(BTN_MENU);
                }
                row++;
                GUI.SetNextControlName(buttonLabels[BTN_RESTART]);
                buttonRect[BTN_RESTART] = new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight);
                if (GUI.Button(buttonRect[BTN_RESTART], buttonLabels[BTN_RESTART], highlightStyle))
                {
                    onClick(BTN_RESTART);
                }
                if (currentLevel != "BONUS")
                {
                    row++;
                    GUI.SetNextControlName(buttonLabels[BTN_NEXTLEVEL]);
                    buttonRect[BTN_NEXTLEVEL] = new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight);
                    if (GUI.Button(buttonRect[BTN_NEXTLEVEL], buttonLabels[BTN_NEXTLEVEL], highlightStyle))
                    {
                        onClick(BTN_NEXTLEVEL);
                    }
                }
                buttonAnimationUpdate(aTexture, BTN_NUM);
            }
        }
        else
        {
            // On the failure screen, only a platform-specific retry hint is shown. The actual
            // retry comes from the input check in Update, and the hint rows are passive.
            if (GUI_Service.isOuya())
            {
                row++;
                GUI.Button(new Rect(x + 50, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth / 8, buttonHeight), this.restartButton, "back_label");
                GUI.Button(new Rect(x + buttonHeight / 4, sectionSettingsY + row * buttonHeight + row * margin + 10, menuButtonWidth, buttonHeight), GUI_Service.getString(GUI_Service.StringEnum.PRESS_O_TO_RETRY), "button3");
            }
            else if (GUI_Service.isMobilePlatform())
            {
                row++;
                GUI.Button(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), TAP_ANYWHERE_TO_RETRY, "button3");
            }
            else
            {
                row++;
                GUI.Button(new Rect(x, sectionSettingsY + row * buttonHeight + row * margin, menuButtonWidth, buttonHeight), PRESS_R_TO_RETRY, "button3");
            }
            if (showShare)
            {
                buttonAnimationUpdate(aTextureWhite, 1);
            }
        }
    }

}
