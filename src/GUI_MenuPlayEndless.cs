/*
 * Shows the endless-mode menu: one row per endless level with its saved score for the chosen
 * difficulty, a trophy icon and a start button, plus a button that cycles the difficulty. Start
 * wires the click actions into index-based arrays and reads scores and completion flags from
 * PlayerPrefs into difficulty-by-level tables. OnEnable restores the static difficulty from
 * PlayerPrefs and reloads the localized text. OnGUI draws each row through addLevel, which looks
 * up both tables by the current difficulty, and stores each button's rect in buttonRect during
 * repaint.
 */
using UnityEngine;
using System;

public class GUI_MenuPlayEndless : GUI_MenuBase {

	/// <summary>
	/// Button indices index buttonRect, clickAction and buttonLabels alike, so buttonLabels must
	/// list the same four entries in this order.
	/// </summary>
	const int BTN_ENDLESS1 = 0;
	const int BTN_ENDLESS2 = 1;
	const int BTN_ENDLESS3 = 2;
	const int BTN_DIFFICULTY = 3;
	const int BTN_NUM = 4;

	public GUISkin guiSkin;
	public Texture voidTexture;
	public Texture completeTexture;
	public Texture bestTexture;
	public Texture mouseOverTexture;


	static string[] difficultyNames;
	/// <summary>
	/// Static, so the chosen difficulty outlasts this component; it indexes difficultyNames and the
	/// rows of both matrices, all four long, so it stays in 0..3.
	/// </summary>
	static int currentDifficulty = 0;
	/// <summary>
	/// Rows are difficulties (key suffix -1 to -4) and columns are endless levels 1 to 3; missing
	/// PlayerPrefs keys read as 0.
	/// </summary>
	private int[][] scoreMatrix;
	private int[][] completeMatrix;
	
	private string[] buttonLabels;



	// Use this for initialization
	void Start () {
		currentPage = 0;
		PAGE_NUM = 1;
		
		backAction = delegate { MenuManager.SetMenu(MenuManager.Menu.MAIN); };
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];
		// Each level button stops the music, stores its level key in PlayerPrefs and loads the
		// LOADING scene.
		clickAction[BTN_ENDLESS1] = delegate {
			Music_Script.Instance.audio.Stop();
			PlayerPrefs.SetString("CurrentLevel", "ENDLESS1");
			Application.LoadLevel("LOADING");
		};

		clickAction[BTN_ENDLESS2] = delegate {
			Music_Script.Instance.audio.Stop();
			PlayerPrefs.SetString("CurrentLevel", "ENDLESS2");
			Application.LoadLevel("LOADING");
		};

		clickAction[BTN_ENDLESS3] = delegate {
			Music_Script.Instance.audio.Stop();
			PlayerPrefs.SetString("CurrentLevel", "ENDLESS3");
			Application.LoadLevel("LOADING");
		};

		clickAction[BTN_DIFFICULTY] = delegate {
			// Cycles through the names: with four names, 3 steps up to 4 and wraps to 0. Both keys
			// get the same value, and OnEnable reads SingleDifficulty back.
			currentDifficulty++;
			if (currentDifficulty == difficultyNames.Length) {
				currentDifficulty = 0;	
			}
			PlayerPrefs.SetInt("SingleDifficulty", currentDifficulty);
			PlayerPrefs.SetInt("Difficulty", currentDifficulty);
		};

		// Read once here; rows follow difficulty order, so scoreMatrix[2][0] is scoreEndless1-3.
		scoreMatrix = new int[][] { 
			new int[]{PlayerPrefs.GetInt("scoreEndless1-1"), PlayerPrefs.GetInt("scoreEndless2-1"), PlayerPrefs.GetInt("scoreEndless3-1")},
			new int[]{PlayerPrefs.GetInt("scoreEndless1-2"), PlayerPrefs.GetInt("scoreEndless2-2"), PlayerPrefs.GetInt("scoreEndless3-2")},
			new int[]{PlayerPrefs.GetInt("scoreEndless1-3"), PlayerPrefs.GetInt("scoreEndless2-3"), PlayerPrefs.GetInt("scoreEndless3-3")},
			new int[]{PlayerPrefs.GetInt("scoreEndless1-4"), PlayerPrefs.GetInt("scoreEndless2-4"), PlayerPrefs.GetInt("scoreEndless3-4")}
		};
		
		completeMatrix = new int[][] { 
			new int[]{PlayerPrefs.GetInt("completeEndless1-1"), PlayerPrefs.GetInt("completeEndless2-1"), PlayerPrefs.GetInt("completeEndless3-1")},
			new int[]{PlayerPrefs.GetInt("completeEndless1-2"), PlayerPrefs.GetInt("completeEndless2-2"), PlayerPrefs.GetInt("completeEndless3-2")},
			new int[]{PlayerPrefs.GetInt("completeEndless1-3"), PlayerPrefs.GetInt("completeEndless2-3"), PlayerPrefs.GetInt("completeEndless3-3")},
			new int[]{PlayerPrefs.GetInt("completeEndless1-4"), PlayerPrefs.GetInt("completeEndless2-4"), PlayerPrefs.GetInt("completeEndless3-4")}
		};

		getLocalizedString();

		PlayerPrefs.SetInt("Multiplayer", 0);

		// This menu adds no extra selection movement, because the handler is empty.
		customSelection = CustomMoveSelection;
	}
	
	/// <summary>
	/// Runs on each activation, and in Unity before the first Start, so difficultyNames exists
	/// before any difficulty click.
	/// </summary>
	void OnEnable() {
		// current difficulty can change when you play a level
		currentDifficulty = PlayerPrefs.GetInt("SingleDifficulty");

		getLocalizedString();
	}
	
	void getLocalizedString() {
		title = GUI_Service.getString(GUI_Service.StringEnum.ENDLESS);
		difficultyNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO) };
		buttonLabels = new string[] { GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS2), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS3), GUI_Service.getString(GUI_Service.StringEnum.DIFFICULTY) };
	}

	public void CustomMoveSelection(bool up, bool down, bool left, bool right) {
	}

	void OnGUI () {
		
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		
		
		GUILayout.BeginArea(GUI_Service.getMenuRect(7));
		GUILayout.BeginHorizontal();
		GUILayout.Label(title, "newscore");
		GUILayout.EndHorizontal();

		// Levels
		addLevel(BTN_ENDLESS1);
		addLevel(BTN_ENDLESS2);
		addLevel(BTN_ENDLESS3);
		
		
		
		GUILayout.FlexibleSpace();
		
		// The DIFFICULTY label, a space, then the current difficulty name.
		string difficultyString = buttonLabels[BTN_DIFFICULTY] + " " + difficultyNames[currentDifficulty];
			
		// Control names equal buttonLabels entries so that the FocusControl call below can find
		// the selected button.
		GUI.SetNextControlName(buttonLabels[BTN_DIFFICULTY]);
		if (GUILayout.Button(difficultyString, "button_transp")) {
			onClick(BTN_DIFFICULTY, false);
		}
		
		getButtonPos(BTN_DIFFICULTY);
		GUI_Service.debugText = "" + currentDifficulty;
		

		
		buttonAnimationUpdate(this.mouseOverTexture, BTN_NUM);
		
		
		GUILayout.EndArea();
		
		// -1 means no button is selected, so focus is left alone.
		if (selectedButtonInt != -1 ) {
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
		}
	}
	

			
	void addLevel (int lvlNum) {
		GUILayout.BeginHorizontal();

		int score = scoreMatrix[currentDifficulty][lvlNum];
		int complete = completeMatrix[currentDifficulty][lvlNum];
		// Zero-padded to five digits, e.g. 42 shows as 00042.
		GUILayout.Label(score.ToString("00000"));
		Rect rectTrophy = GUILayoutUtility.GetLastRect();

		Texture trohpyTexture = voidTexture;
		// An incomplete level keeps the empty icon; a completed one gets completeTexture below
		// 10000 points and bestTexture from 10000 up, e.g. 12000 gives bestTexture.
		if (complete == 1) {
			if (score < 10000) {
				trohpyTexture = completeTexture;
			} else {
				trohpyTexture = bestTexture;
			}
		}

		// Takes a square of the label's height at its right end, then insets it by 8 on each side:
		// a label at x 0, width 200, height 40 gives a square at x 160 and a 24 by 24 icon at x
		// 168, y plus 8.
		rectTrophy.x = rectTrophy.xMax - rectTrophy.height;
		rectTrophy.width = rectTrophy.height;
		int padding = 8; 
		rectTrophy.x += padding;
		rectTrophy.width -= padding * 2;
		rectTrophy.y += padding;
		rectTrophy.height -= padding * 2;
		GUI.DrawTexture(rectTrophy, trohpyTexture);

		GUI.SetNextControlName(buttonLabels[lvlNum]);
		if (GUILayout.Button (buttonLabels[lvlNum], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(lvlNum, false);
		}
		
		getButtonPos(lvlNum);
		GUILayout.EndHorizontal();
	}

	void getButtonPos (int btn) {
		
		// GUILayoutUtility.GetLastRect only gives real positions during repaint, so other events
		// leave the stored rect unchanged.
		if (Event.current.type == EventType.repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
