/*
 * Builds the endless-mode menu: three level rows, a button that cycles the difficulty, and a back
 * button, all drawn each frame with Unity's immediate-mode GUILayout. Start reads the saved
 * difficulty, loads best scores and completion flags for every difficulty into two 4-by-3 tables,
 * and sets one click action per button index. OnGUI draws each row through addLevel, which reads
 * both tables at [currentDifficulty][level], and records each button's rect on repaint so the
 * inherited hover animation can follow it. A level click starts that level only when it is
 * unlocked at the current difficulty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Mobile_MenuEndless : GUI_MenuBase {
	public GUISkin guiSkin;

	public Texture voidTexture;
	public Texture voidTextureLarge;
	public Texture completeTexture;
	public Texture completeTextureLarge;
	public Texture bestTexture;
	public Texture bestTextureLarge;
	public Texture voidTexturePC;
	public Texture completeTexturePC;
	public Texture bestTexturePC;
	public Texture aTexture;

	private static string[] difficultyNames;
	private string[] buttonLabels;
	private bool bonusLevelUnlocked;
	/// <summary>
	/// Static, so the value outlives this instance; it indexes difficultyNames and the outer
	/// dimension of both matrices.
	/// </summary>
	private static int currentDifficulty;

	/// <summary>
	/// Indices 0 to 2 also serve as the column index into scoreMatrix and completeMatrix, and
	/// BTN_NUM sizes buttonRect, selectTextureWidht and clickAction.
	/// </summary>
	private const int BTN_ENDLESS1 = 0;
	private const int BTN_ENDLESS2 = 1;
	private const int BTN_ENDLESS3 = 2;
	private const int BTN_DIFFICULTY = 3;
	private const int BTN_BACK = 4;
	private const int BTN_NUM = 5;

	/// <summary>
	/// The outer index is the difficulty (0 to 3, from key suffixes -1 to -4) and the inner index
	/// is the level (0 to 2, from Endless1 to Endless3); it is filled once in Start.
	/// </summary>
	private int[][] scoreMatrix; 
	private int[][] completeMatrix;

	/// <summary>
	/// Holds the level keys unlocked at the current difficulty, reloaded in Start and in
	/// getLocalizedString.
	/// </summary>
	private List<string> unlockedLevels;


	void Start() {
		currentPage = 0;
		PAGE_NUM = 1;
		
		backAction = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};
		
		// Copies the saved single-player difficulty into the shared Difficulty key before any
		// level can be started.
		currentDifficulty = PlayerPrefs.GetInt ("SingleDifficulty");
		PlayerPrefs.SetInt("Difficulty", currentDifficulty);
		
		// Plays the music only when the music singleton exists and is silent, so a track that is
		// already playing is not restarted.
		if(Music_Script.Instance && !Music_Script.Instance.audio.isPlaying) {
			Music_Script.Instance.audio.Play();
		}
		
		unlockedLevels = GUI_Service.getUnlockedLevels(currentDifficulty);
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		
		clickAction = new Action[BTN_NUM];

		// A locked level does nothing; an unlocked one stops the music, stores its key as
		// CurrentLevel and fades to the LOADING scene.
		clickAction[BTN_ENDLESS1] = delegate() {
			if(unlockedLevels.Contains("ENDLESS1")) {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "ENDLESS1");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction[BTN_ENDLESS2] = delegate() {
			if(unlockedLevels.Contains("ENDLESS2")) {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "ENDLESS2");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction[BTN_ENDLESS3] = delegate() {
			if(unlockedLevels.Contains("ENDLESS3")) {
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "ENDLESS3");
				Fade.FadeOut("LOADING");
			}
		};

		// Wraps to 0 after the last name: with four names, 3 becomes 4, which equals Length, so it
		// resets to 0; both difficulty keys are then saved.
		clickAction[BTN_DIFFICULTY] = delegate() {
			currentDifficulty++;
			if(currentDifficulty == difficultyNames.Length) {
				currentDifficulty = 0;
			}
			PlayerPrefs.SetInt("SingleDifficulty", currentDifficulty);
			PlayerPrefs.SetInt("Difficulty", currentDifficulty);
		};
		clickAction[BTN_BACK] = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};

		// A missing PlayerPrefs key reads as 0, so a level never played shows 00000 and counts as
		// not complete.
		scoreMatrix = new int[][]{new int[]{PlayerPrefs.GetInt("scoreEndless1-1"), PlayerPrefs.GetInt("scoreEndless2-1"), PlayerPrefs.GetInt("scoreEndless3-1")},
			new int[]{PlayerPrefs.GetInt("scoreEndless1-2"), PlayerPrefs.GetInt("scoreEndless2-2"), PlayerPrefs.GetInt("scoreEndless3-2")},
			new int[]{PlayerPrefs.GetInt("scoreEndless1-3"), PlayerPrefs.GetInt("scoreEndless2-3"), PlayerPrefs.GetInt("scoreEndless3-3")},
			new int[]{PlayerPrefs.GetInt("scoreEndless1-4"), PlayerPrefs.GetInt("scoreEndless2-4"), PlayerPrefs.GetInt("scoreEndless3-4")}};

		completeMatrix = new int[][]{new int[]{PlayerPrefs.GetInt("completeEndless1-1"), PlayerPrefs.GetInt("completeEndless2-1"), PlayerPrefs.GetInt("completeEndless3-1")},
			new int[]{PlayerPrefs.GetInt("completeEndless1-2"), PlayerPrefs.GetInt("completeEndless2-2"), PlayerPrefs.GetInt("completeEndless3-2")},
			new int[]{PlayerPrefs.GetInt("completeEndless1-3"), PlayerPrefs.GetInt("completeEndless2-3"), PlayerPrefs.GetInt("completeEndless3-3")},
			new int[]{PlayerPrefs.GetInt("completeEndless1-4"), PlayerPrefs.GetInt("completeEndless2-4"), PlayerPrefs.GetInt("completeEndless3-4")}};

		// Fills title and buttonLabels, which OnGUI indexes on every pass.
		getLocalizedString ();
		// Marks the coming session as single-player.
		PlayerPrefs.SetInt ("Multiplayer", 0);
	}

	/// <summary>
	/// Re-reads the difficulty and labels each time the menu is re-enabled and clears entered, so
	/// the next OnGUI calls MenuEnter again.
	/// </summary>
	void OnEnable() {
		currentDifficulty = PlayerPrefs.GetInt ("SingleDifficulty");
		getLocalizedString ();
		entered = false;
	}

	/// <summary>
	/// A locked level's button shows the localized question-marks text instead of its name; the
	/// difficulty and back labels are always shown.
	/// </summary>
	private void getLocalizedString () {
		title = GUI_Service.getString(GUI_Service.StringEnum.ENDLESS);
		
		difficultyNames = new string[]{GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
				GUI_Service.getString(GUI_Service.StringEnum.DIFF_HARD),
				GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO)};

		unlockedLevels = GUI_Service.getUnlockedLevels(currentDifficulty);

		string labelLocked = GUI_Service.getString(GUI_Service.StringEnum.QUESTION_MARKS);
		buttonLabels = new string[]{
			(unlockedLevels.Contains("ENDLESS1") ? GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1) : labelLocked),
			(unlockedLevels.Contains("ENDLESS2") ? GUI_Service.getString(GUI_Service.StringEnum.ENDLESS2) : labelLocked),
			(unlockedLevels.Contains("ENDLESS3") ? GUI_Service.getString(GUI_Service.StringEnum.ENDLESS3) : labelLocked),
			GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY),
			GUI_Service.getString(GUI_Service.StringEnum.BACK)

		};
	}

	void OnGUI() {
		GUI.skin = guiSkin;
		
		// Calls MenuEnter once, on the first OnGUI pass after the menu is enabled.
		if(!entered) {
			MenuEnter ();
			entered = true;
		}
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea (menuRect);
		GUILayout.Label (title, "standaloneTitle");

		GUILayout.BeginHorizontal ();
		GUILayout.BeginVertical ();
		
		addLevel(BTN_ENDLESS1, buttonLabels[BTN_ENDLESS1]);
		addLevel(BTN_ENDLESS2, buttonLabels[BTN_ENDLESS2]);
		addLevel(BTN_ENDLESS3, buttonLabels[BTN_ENDLESS3]);
		
		GUILayout.FlexibleSpace ();
		GUILayout.EndVertical ();
		GUILayout.EndHorizontal();
		string diffButtonContent = "";

		// In landscape the difficulty and back buttons share the horizontal group opened here. In
		// portrait the group opens only before the back button, so the difficulty button gets its
		// own line. In both cases one BeginHorizontal matches the EndHorizontal after the back
		// button.
		if (GUI_Service.isLandscape ()) {
			GUILayout.BeginHorizontal ();
		}

		// Portrait shows the label followed by the difficulty name; landscape shows the name
		// alone.
		diffButtonContent = buttonLabels[BTN_DIFFICULTY] + " " + difficultyNames[currentDifficulty];
		
		if (GUI_Service.isLandscape ()) {
			diffButtonContent = "" + difficultyNames[currentDifficulty];
		}
		
		var diffButtonType = "button_transp";
		if (GUI_Service.isLandscape ()) {
			diffButtonType = "bottom_left";
		}
		if(GUILayout.Button (diffButtonContent, diffButtonType)){
			onClick(BTN_DIFFICULTY);
		}
		getButtonPos(BTN_DIFFICULTY);
		
		var backButtonType = "bottom_right";
		
		if (!GUI_Service.isLandscape ()) {
			GUILayout.BeginHorizontal ();
		}
		
		GUILayout.FlexibleSpace ();
		if(GUILayout.Button (buttonLabels[BTN_BACK], backButtonType)){
			onClick(BTN_BACK);
		}
		getButtonPos(BTN_BACK);
		
		GUILayout.EndHorizontal ();
		
		GUILayout.Space(GUI_Service.getMargin());
		// Passes the hover texture and the button count to the base class, which works from the
		// rects that getButtonPos collects.
		buttonAnimationUpdate(aTexture, BTN_NUM);
		GUILayout.EndArea ();
	}

	/// <summary>
	/// Draws one row: a five-digit score, a flag drawn over the right part of the score label, then
	/// the level button. The flag is voidTexturePC when the level is not complete. A complete level
	/// below 20000 gets completeTexturePC, for example a score of 19999. A complete level at 20000
	/// or above gets bestTexturePC.
	/// </summary>
	void addLevel(int lvlNum, string levelName){
		GUILayout.BeginHorizontal ();
		int score = scoreMatrix[currentDifficulty][lvlNum];
		int complete = completeMatrix[currentDifficulty][lvlNum];

		// Aggiunta punteggio
		GUILayout.Label (score.ToString("00000"), "label_score");
		Rect punteggio = GUILayoutUtility.GetLastRect ();

		// Aggiunta bandierina

		Texture bandierina;

		if (complete == 1) {
			if (score < 20000) {
				bandierina = completeTexturePC;
			} else {
				bandierina = bestTexturePC;
			}
		} else {
			bandierina = voidTexturePC;
		}

		// The flag is a square the height of a menu button, placed 1.5 sizes left of the label's
		// right edge and centred vertically: with a label height of 60 and a size of 40, y moves
		// down by 10.
		int bandSize = GUI_Service.getMenuButtonHeight();
		float initialHeight = punteggio.height;
		punteggio.x = punteggio.xMax - bandSize * 1.5f;
		punteggio.width = bandSize;
		punteggio.height = bandSize;
		punteggio.y = punteggio.y + (initialHeight - bandSize) / 2;
		GUI.DrawTexture (punteggio, bandierina);

		// Level buttons pass true as a second argument to onClick; the other buttons pass only the
		// index.
		if(GUILayout.Button (levelName, GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(lvlNum, true);
		}
		getButtonPos(lvlNum);
		GUILayout.EndHorizontal ();
	}

	/// <summary>
	/// Stores the rect only during repaint, when GetLastRect returns real positions rather than
	/// layout placeholders.
	/// </summary>
	void getButtonPos(int btn){
		if(Event.current.type == EventType.repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
