/*
 * Builds the two-player versus setup menu, with buttons that cycle the level, the difficulty and
 * the number of victories to win, plus start and back. Each setting is an index into parallel
 * arrays of display names and stored values, which getLocalizedString rebuilds in Start and
 * OnEnable. The index fields are static, so the choices persist across instances. OnGUI draws each
 * setting as a value button and a label button that both advance the same index. The start button
 * writes the choices to PlayerPrefs, and StartVersus then sets up the player slots, turns ALL or
 * RANDOM into a concrete level and fades to loading.
 */
using UnityEngine;
using System;
using Steamworks;

public class Mobile_MenuMulti : GUI_MenuBase {
	public GUISkin guiSkin;
	public Texture mouseOverTexture;

	private static int currentLevel;
	private static int currentDifficulty;
	/// <summary>
	/// This is an index, not a count: the default 2 selects victoryPrefs[2], which is 3 wins.
	/// </summary>
	private static int currentVictories = 2;

	private static string[] levelNames;
	private static string[] difficultyNames;
	private static string[] victoryNames;

	/// <summary>
	/// Parallel to levelNames: the same index gives the stored level key instead of the display
	/// text. victoryPrefs maps victoryNames indices to win counts in the same way.
	/// </summary>
	private static string[] levelPrefs;
	private static int[] victoryPrefs;

	private string[] buttonLabels;

	private const int BTN_LEVEL = 0;
	private const int BTN_DIFFICULTY = 1;
	private const int BTN_VICTORIES = 2;
	private const int BTN_CONFIRM = 3;
	private const int BTN_BACK = 4;
	private const int BTN_NUM = 5;
	
	void Start() {
		currentPage = 0;
		
		backAction = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		
		clickAction = new Action[BTN_NUM];
		
		// Only the difficulty is restored from PlayerPrefs; the level and victories keep their
		// static values.
		currentDifficulty = PlayerPrefs.GetInt("MultiDifficulty");

		// Must run before any click, because the cycle actions compare against the array lengths
		// that it sets.
		getLocalizedString();

		// Wraps to 0 at the list length: with the ten-entry bonus list, index 9 becomes 10 and
		// resets to 0.
		clickAction[BTN_LEVEL] = delegate() {
			currentLevel++;
			if(currentLevel == levelNames.Length) {
				currentLevel = 0;
			}
		};

		clickAction[BTN_DIFFICULTY] = delegate() {
			currentDifficulty++;
			if(currentDifficulty == difficultyNames.Length) {
				currentDifficulty = 0;
			}
			PlayerPrefs.SetInt("MultiDifficulty", currentDifficulty);

		};
		clickAction[BTN_VICTORIES] = delegate() {
			currentVictories++;
			if(currentVictories == victoryNames.Length) {
				currentVictories = 0;
			}
			
		};


		// Stores the level key, the difficulty under both keys, and the actual win count rather
		// than its index; StartVersus then reads MultiLevel back.
		clickAction[BTN_CONFIRM] = delegate() {
			PlayerPrefs.SetString("MultiLevel", levelPrefs[currentLevel]);
			PlayerPrefs.SetInt("MultiDifficulty", currentDifficulty);
			PlayerPrefs.SetInt("Difficulty", currentDifficulty);
			PlayerPrefs.SetInt("MultiVictories", victoryPrefs[currentVictories]);
			StartVersus();
		};
		
		clickAction[BTN_BACK] = delegate() {
			ChangeMenu(MenuManager.Menu.MAIN);
		};
	}

	void OnEnable() {
		getLocalizedString();
		entered = false;
	}

	private void getLocalizedString () {

		// When the bonus level is unlocked, both arrays gain a tenth entry that pairs the ENDLESS
		// display name with the BONUS key.
		bool bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked();
		// livelli
		if(bonusLevelUnlocked){
			levelNames = new string[]{GUI_Service.getString(GUI_Service.StringEnum.ALL),
				GUI_Service.getString(GUI_Service.StringEnum.RANDOM),
				GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
				GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
				GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
				GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
				GUI_Service.getString(GUI_Service.StringEnum.CARDUCCI),
				GUI_Service.getString(GUI_Service.StringEnum.BANDENERE),
				GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA),
				GUI_Service.getString(GUI_Service.StringEnum.ENDLESS)};

			levelPrefs = new string[]{"ALL", 
				"RANDOM", 
				"COSENZ",
				"CAVOUR",
				"CAIROLI",
				"CADORNA",
				"CARDUCCI",
				"BANDENERE",
				"MOSCOVA",
				"BONUS"};
		}else{
			levelNames = new string[]{GUI_Service.getString(GUI_Service.StringEnum.ALL),
				GUI_Service.getString(GUI_Service.StringEnum.RANDOM),
				GUI_Service.getString(GUI_Service.StringEnum.COSENZ),
				GUI_Service.getString(GUI_Service.StringEnum.CAVOUR),
				GUI_Service.getString(GUI_Service.StringEnum.CAIROLI),
				GUI_Service.getString(GUI_Service.StringEnum.CADORNA),
				GUI_Service.getString(GUI_Service.StringEnum.CARDUCCI),
				GUI_Service.getString(GUI_Service.StringEnum.BANDENERE),
				GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA)};

			levelPrefs = new string[]{"ALL", 
				"RANDOM", 
				"COSENZ",
				"CAVOUR",
				"CAIROLI",
				"CADORNA",
				"CARDUCCI",
				"BANDENERE",
				"MOSCOVA"};
		}


		// difficoltà 
		difficultyNames = new string[]{GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_HARD),
			GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO)};


		// vittorie
		victoryNames = new string[]{GUI_Service.getString(GUI_Service.StringEnum.ONE),
			GUI_Service.getString(GUI_Service.StringEnum.TWO),
			GUI_Service.getString(GUI_Service.StringEnum.THREE),
			GUI_Service.getString(GUI_Service.StringEnum.FOUR),
			GUI_Service.getString(GUI_Service.StringEnum.FIVE),
			GUI_Service.getString(GUI_Service.StringEnum.SIX),
			GUI_Service.getString(GUI_Service.StringEnum.SEVEN),
			GUI_Service.getString(GUI_Service.StringEnum.EIGHT)};

		// Index i holds the win count i + 1.
		victoryPrefs = new int[]{1, 2, 3, 4, 5, 6, 7, 8};

		// labels
		buttonLabels = new string[]{GUI_Service.getString(GUI_Service.StringEnum.LEVEL), 
			GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY),
			GUI_Service.getString(GUI_Service.StringEnum.VICTORIES),
			GUI_Service.getString(GUI_Service.StringEnum.START),
			GUI_Service.getString(GUI_Service.StringEnum.BACK)};

		title = GUI_Service.getString(GUI_Service.StringEnum.MULTIPLAYER);
	}
	
	/// <summary>
	/// Fills four player slots for a two-player match. Slots 0 and 1 are active with colors 0 and
	/// 1, slots 2 and 3 are inactive, and every victory count is zero.
	/// </summary>
	void StartVersus() {
		int playersNum = 4;
		
		PlayerPrefs.SetInt("Multiplayer", 1);
		PlayerPrefs.SetInt("MultiPlayerNum", 2);

		// Slots 2 and 3 keep the array default of 0.
		int[] colors = new int[playersNum];
		colors[0] = 0;
		colors[1] = 1;
		PlayerPrefsX.SetIntArray("PlayersColor", colors);
		
		bool[] activePlayers = new bool[playersNum];
		activePlayers[0] = true;
		activePlayers[1] = true;
		activePlayers[2] = false;
		activePlayers[3] = false;
		PlayerPrefsX.SetBoolArray("ActivePlayers", activePlayers);
		
		int[] playersVictories = new int[playersNum];
		for(int i = 0; i < playersNum; i++) {
			playersVictories[i] = 0;
		}
		
		PlayerPrefsX.SetIntArray("PlayersVictories", playersVictories);
		
		Music_Script.Instance.audio.Stop();
		
		// ALL starts the match at COSENZ. RANDOM asks getRandomLevel for a level, passing the
		// previous CurrentLevel. Any other key is used as it is.
		string newLevel = PlayerPrefs.GetString("MultiLevel");
		if(newLevel == "ALL") {
			newLevel = "COSENZ";
		} else if(newLevel == "RANDOM") {
			string lastLevel = PlayerPrefs.GetString("CurrentLevel");

			newLevel = GUI_Service.getRandomLevel (lastLevel);
		}
		
		PlayerPrefs.SetString("CurrentLevel", newLevel);
		
		Fade.FadeOut("LOADING");
	}
	
	void OnGUI() {
		GUI.skin = guiSkin;
		
		if(!entered) {
			MenuEnter();
			entered = true;
		}
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea(menuRect);
		GUILayout.BeginHorizontal ();
		GUILayout.Label (title, "standaloneTitle");
		GUILayout.EndHorizontal ();
		GUILayout.BeginHorizontal ();
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();

		// Both the value button and the label button trigger the same action. getButtonPos records
		// only the label button, because it is the last control drawn.
		if(GUILayout.Button(levelNames[currentLevel], "optionsToggleLarge")){
			onClick(BTN_LEVEL);
		}
		if(GUILayout.Button(buttonLabels[BTN_LEVEL], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_LEVEL);
		}
		getButtonPos(BTN_LEVEL);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();

		if(GUILayout.Button (difficultyNames[currentDifficulty], "optionsToggleLarge")){
			onClick(BTN_DIFFICULTY);
		}
		if(GUILayout.Button(buttonLabels[BTN_DIFFICULTY], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_DIFFICULTY);
		}
		getButtonPos(BTN_DIFFICULTY);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button (victoryNames[currentVictories], "optionsToggleLarge")){
			onClick(BTN_VICTORIES);
		}
		if(GUILayout.Button(buttonLabels[BTN_VICTORIES], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_VICTORIES);
		}
		getButtonPos(BTN_VICTORIES);
		GUILayout.EndHorizontal();
		
		// Names the start control with its own label text.
		GUI.SetNextControlName(buttonLabels[BTN_CONFIRM]);
		if(GUILayout.Button(buttonLabels[BTN_CONFIRM], GUILayout.MaxWidth(menuRect.width))) {
			onClick(BTN_CONFIRM);
		}
		getButtonPos(BTN_CONFIRM);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(new GUIContent(buttonLabels[BTN_BACK]), "bottom_right")) {
			onClick(BTN_BACK);
		}
		getButtonPos(BTN_BACK);
		GUILayout.EndHorizontal();
		
		// Passes the hover texture to the base class, which animates it over the rects collected
		// below.
		GUILayout.Space(GUI_Service.getMargin());
		buttonAnimationUpdate(mouseOverTexture, BTN_NUM);
		
		GUILayout.EndArea ();
	}

	/// <summary>
	/// Records the rect only on repaint, the pass in which GetLastRect holds real layout positions.
	/// </summary>
	void getButtonPos(int btn){
		if(Event.current.type == EventType.repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
