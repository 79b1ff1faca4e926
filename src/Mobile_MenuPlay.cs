/*
 * Drives the single-player level-select menu. It shows eight level rows, each with a saved score
 * and a completion badge, plus a difficulty toggle and a back button. Unity calls OnEnable before
 * Start, so getLocalizedString fills buttonLabels, difficultyNames and unlockedLevels before Start
 * wires up clickAction. Start then reads every score and completion flag from PlayerPrefs into two
 * matrices, indexed by difficulty and then by button. OnGUI lays out the rows each frame, and
 * records button rects during Repaint for the base class's hit-testing and highlight animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mobile_MenuPlay : GUI_MenuBase {
	/// <summary>
	/// Each button index is used the same way in buttonRect, clickAction, selectTextureWidht and
	/// buttonLabels, and the level indices double as column indices in scoreMatrix and
	/// completeMatrix.
	/// </summary>
	private const int BTN_COSENZ = 0;
	private const int BTN_CAVOUR = 1;
	private const int BTN_CAIROLI = 2;
	private const int BTN_CADORNA = 3;
	private const int LEVEL_PER_PAGE = 4;
	/// <summary>
	/// Indices 4 to 7 form the second page of levels, which getPage maps to page 1.
	/// </summary>
	private const int BTN_CARDUCCI = LEVEL_PER_PAGE + 0; 
	private const int BTN_BANDENERE = LEVEL_PER_PAGE + 1;
	private const int BTN_MOSCOVA = LEVEL_PER_PAGE + 2;
	private const int BTN_BONUS = LEVEL_PER_PAGE + 3; 
	/// <summary>
	/// Difficulty (8) and back (9) come after both level pages, and BTN_NUM (10) sizes every
	/// per-button array.
	/// </summary>
	private const int BTN_DIFFICULTY = (LEVEL_PER_PAGE * 2); 
	private const int BTN_BACK = (LEVEL_PER_PAGE * 2) + 1;
	private const int BTN_NUM = (LEVEL_PER_PAGE * 2) + 2;
	
	public GUISkin guiSkin;
	public GUISkin guiSkinStandalone;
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
	public Texture[] cirleTextures;

	/// <summary>
	/// These hold the base class's lastBtn separately for the two animation groups in OnGUI: level
	/// rows, and difficulty plus back.
	/// </summary>
	private int lastBtn1 = -1;
	private int lastBtn2 = -1;

	[Header("Debug")]
	public bool resetLevelComplete = false;

	/// <summary>
	/// Static, so the difficulty names and the current difficulty are shared by every instance and
	/// survive when the menu is disabled.
	/// </summary>
	private static string[] difficultyNames;

	private string [] buttonLabels;

	private static int currentDifficulty;

	/// <summary>
	/// Rows are difficulty 0 to 3, read from the key suffixes -1 to -4, and columns follow the
	/// button indices, so the BONUS column reads the Memorie keys; both matrices are filled only in
	/// Start.
	/// </summary>
	private int[][] scoreMatrix;
	private int[][] completeMatrix;

	private List<String> unlockedLevels;

	// Use this for initialization
	void Start () {
		backAction = () => {ChangeMenu(MenuManager.Menu.MAIN);};
		// Mirrors the single-player difficulty into "Difficulty" so both keys agree; the
		// difficulty button writes both keys as well.
		currentDifficulty = PlayerPrefs.GetInt ("SingleDifficulty");
		PlayerPrefs.SetInt ("Difficulty", currentDifficulty);
		// Starts the track only when it is not already playing, so coming back from another menu
		// does not restart it.
		if (Music_Script.Instance && !Music_Script.Instance.audio.isPlaying) {
			Music_Script.Instance.audio.Play ();
		}
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];

		// Clears the completion flags only when the inspector flag is set and the build is a debug
		// build.
		if(resetLevelComplete && Debug.isDebugBuild)
			ResetLevelComplete ();

		// The level actions below test this field when they are clicked, not when they are
		// created, so a later refresh by getLocalizedString is picked up.
		unlockedLevels = GUI_Service.getUnlockedLevels (currentDifficulty);

		// Every level action follows one pattern: a locked level does nothing, while an unlocked
		// one stops the music, stores its id in "CurrentLevel" and fades out to the loading scene.
		clickAction [BTN_COSENZ] = () => {
			if(unlockedLevels.Contains("COSENZ")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "COSENZ");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction [BTN_CAVOUR] = () => {
			if(unlockedLevels.Contains("CAVOUR")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "CAVOUR");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction [BTN_MOSCOVA] = () => {
			if(unlockedLevels.Contains("MOSCOVA")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "MOSCOVA");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction [BTN_CAIROLI] = () => {
			if(unlockedLevels.Contains("CAIROLI")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "CAIROLI");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction [BTN_CARDUCCI] = () => {
			if(unlockedLevels.Contains("CARDUCCI")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "CARDUCCI");
				Fade.FadeOut("LOADING");
			}
		};

		// Cycles through the difficulties with wrap-around, for example 3 becomes 4, which equals
		// the four names, and so resets to 0. It then rebuilds the labels and the unlocked list
		// for the new difficulty before saving it.
		clickAction[BTN_DIFFICULTY] = () => {
			currentDifficulty++;
			if(currentDifficulty == difficultyNames.Length){
				currentDifficulty = 0;
			}
			getLocalizedString();

			PlayerPrefs.SetInt("SingleDifficulty", currentDifficulty);
			PlayerPrefs.SetInt("Difficulty", currentDifficulty);
		};

		clickAction [BTN_BACK] = () => {
			ChangeMenu(MenuManager.Menu.MAIN);
		};

		clickAction[BTN_BANDENERE] = () => {
			if(unlockedLevels.Contains("BANDENERE")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "BANDENERE");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction[BTN_CADORNA] = () => {
			if(unlockedLevels.Contains("CADORNA")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "CADORNA");
				Fade.FadeOut("LOADING");
			}
		};

		clickAction[BTN_BONUS] = () => {
			if(unlockedLevels.Contains("BONUS")){
				Music_Script.Instance.audio.Stop();
				PlayerPrefs.SetString("CurrentLevel", "BONUS");
				Fade.FadeOut("LOADING");
			}
		};

		/*  SCORE
		 * 
		 * [
		 * 	[ COS    CAV     CAI     CAD     CAR     Ban     MOS   MEM ]
		 *  [ 		 ]
		 *  [ 		 ]
		 *  [ 		 ]
		 * ]
		 */
		scoreMatrix = new int[][]{
			new int[]{PlayerPrefs.GetInt("scoreCosenz-1"), 
					PlayerPrefs.GetInt ("scoreCavour-1"),
					PlayerPrefs.GetInt ("scoreCairoli-1"),
					PlayerPrefs.GetInt ("scoreCadorna-1"),
					PlayerPrefs.GetInt ("scoreCarducci-1"),
					PlayerPrefs.GetInt ("scoreBandeNere-1"),
					PlayerPrefs.GetInt ("scoreMoscova-1"),
					PlayerPrefs.GetInt ("scoreMemorie-1")},
			
			new int[]{
					PlayerPrefs.GetInt ("scoreCosenz-2"),
					PlayerPrefs.GetInt ("scoreCavour-2"),
					PlayerPrefs.GetInt ("scoreCairoli-2"),
					PlayerPrefs.GetInt ("scoreCadorna-2"),
					PlayerPrefs.GetInt ("scoreCarducci-2"),
					PlayerPrefs.GetInt ("scoreBandeNere-2"),
					PlayerPrefs.GetInt ("scoreMoscova-2"),
					PlayerPrefs.GetInt ("scoreMemorie-2")},
			
			new int[]{
					PlayerPrefs.GetInt ("scoreCosenz-3"),
					PlayerPrefs.GetInt ("scoreCavour-3"),
					PlayerPrefs.GetInt ("scoreCairoli-3"),
					PlayerPrefs.GetInt ("scoreCadorna-3"),
					PlayerPrefs.GetInt ("scoreCarducci-3"),
					PlayerPrefs.GetInt ("scoreBandeNere-3"),
					PlayerPrefs.GetInt ("scoreMoscova-3"),
					PlayerPrefs.GetInt ("scoreMemorie-3")},
			
			new int[]{
					PlayerPrefs.GetInt ("scoreCosenz-4"),
					PlayerPrefs.GetInt ("scoreCavour-4"),
					PlayerPrefs.GetInt ("scoreCairoli-4"),
					PlayerPrefs.GetInt ("scoreCadorna-4"),
					PlayerPrefs.GetInt ("scoreCarducci-4"),
					PlayerPrefs.GetInt ("scoreBandeNere-4"),
					PlayerPrefs.GetInt ("scoreMoscova-4"),
					PlayerPrefs.GetInt ("scoreMemorie-4")},
		};

		
		/*  compleate
		 * 
		 * [
		 * 	[ COS    CAV     CAI     CAD     CAR     Ban     MOS   MEM ]
		 *  [ 		 ]
		 *  [ 		 ]
		 *  [ 		 ]
		 * ]
		 */
		completeMatrix = new int[][]{
					new int[]{PlayerPrefs.GetInt("completeCosenz-1"), 
						PlayerPrefs.GetInt ("completeCavour-1"),
						PlayerPrefs.GetInt ("completeCairoli-1"),
						PlayerPrefs.GetInt ("completeCadorna-1"),
						PlayerPrefs.GetInt ("completeCarducci-1"),
						PlayerPrefs.GetInt ("completeBandeNere-1"),
						PlayerPrefs.GetInt ("completeMoscova-1"),
						PlayerPrefs.GetInt ("completeMemorie-1")},
				
				new int[]{
						PlayerPrefs.GetInt ("completeCosenz-2"),
						PlayerPrefs.GetInt ("completeCavour-2"),
						PlayerPrefs.GetInt ("completeCairoli-2"),
						PlayerPrefs.GetInt ("completeCadorna-2"),
						PlayerPrefs.GetInt ("completeCarducci-2"),
						PlayerPrefs.GetInt ("completeBandeNere-2"),
						PlayerPrefs.GetInt ("completeMoscova-2"),
						PlayerPrefs.GetInt ("completeMemorie-2")},
				
				new int[]{
						PlayerPrefs.GetInt ("completeCosenz-3"),
						PlayerPrefs.GetInt ("completeCavour-3"),
						PlayerPrefs.GetInt ("completeCairoli-3"),
						PlayerPrefs.GetInt ("completeCadorna-3"),
						PlayerPrefs.GetInt ("completeCarducci-3"),
						PlayerPrefs.GetInt ("completeBandeNere-3"),
						PlayerPrefs.GetInt ("completeMoscova-3"),
						PlayerPrefs.GetInt ("completeMemorie-3")},
				
				new int[]{
						PlayerPrefs.GetInt ("completeCosenz-4"),
						PlayerPrefs.GetInt ("completeCavour-4"),
						PlayerPrefs.GetInt ("completeCairoli-4"),
						PlayerPrefs.GetInt ("completeCadorna-4"),
						PlayerPrefs.GetInt ("completeCarducci-4"),
						PlayerPrefs.GetInt ("completeBandeNere-4"),
						PlayerPrefs.GetInt ("completeMoscova-4"),
						PlayerPrefs.GetInt ("completeMemorie-4")},
		};
		
		// With "Resolution" set to 1, the page selection runs again one frame later, taking
		// Screen.width and the menu rect as they are then.
		if(PlayerPrefs.GetInt("Resolution") == 1)
			StartCoroutine("WaitResetScrolling");

	}

	/// <summary>
	/// Yielding null defers SelectPage to the next frame.
	/// </summary>
	IEnumerator WaitResetScrolling(){
		yield return null;
		SelectPage();
	}

	/// <summary>
	/// Puts the scroll on page 0 with no slide, since position and goal are both equal to the
	/// margin.
	/// </summary>
	void ResetScrolling(){
		scrollMargin = Screen.width / 3f;
		scrollPosition = new Vector2(scrollMargin, 0);
		scrollGoal = scrollMargin;
		currentPage = 0;
	}

	/// <summary>
	/// Runs on every enable, so returning to this menu re-reads the difficulty, rebuilds the
	/// strings, repositions the page, re-arms the entry animation and clears multiplayer mode.
	/// </summary>
	void OnEnable() {
		currentDifficulty = PlayerPrefs.GetInt ("SingleDifficulty");

		getLocalizedString ();
		SelectPage();
		entered = false;
		PlayerPrefs.SetInt ("Multiplayer", 0);
	}

	/// <summary>
	/// Second-page levels return 1; anything else returns 0, including an unknown id or the default
	/// empty "CurrentLevel".
	/// </summary>
	int getPage(string level){
		switch(level){
		case "MOSCOVA":
		case "BANDENERE":
		case "CARDUCCI":
		case "BONUS":
			return 1;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Opens on the page of the last played level and starts the scroll one menu width away from
	/// scrollGoal. For example, with Screen.width 1200 and a menu width of 600, page 1 starts at
	/// 400 with a goal of 1000, and page 0 starts at 1000 with a goal of 400.
	/// </summary>
	void SelectPage(){

		scrollMargin = Screen.width / 3f;


		// Always true here, so only the first branch of each pair runs.
		bool slideIn = true;

		string level = PlayerPrefs.GetString ("CurrentLevel");
		int page = getPage (level);

		if (page == 1) {
			currentPage = 1;
			if(slideIn){
				scrollPosition = new Vector2(scrollMargin, 0);
				scrollGoal = scrollMargin + GUI_Service.getMenuRect().width;
			}else{
				scrollGoal = scrollMargin + GUI_Service.getMenuRect().width;		
				scrollPosition = new Vector2(scrollMargin + GUI_Service.getMenuRect().width, 0);
			}

		} else {
			currentPage = 0;
			if(slideIn){
				scrollGoal = scrollMargin;
				scrollPosition = new Vector2(scrollMargin + GUI_Service.getMenuRect().width, 0);
			}else{
				scrollGoal = scrollMargin;
				scrollPosition = new Vector2(scrollMargin, 0);
			}
		}
	}

	/// <summary>
	/// Zeroes the completion flag for the eight levels and the three Endless entries on all four
	/// difficulty suffixes; score keys are left as they are.
	/// </summary>
	void ResetLevelComplete(){
		Debug.Log ("ResetLevelCompletePlayerPrefs");
		PlayerPrefs.SetInt ("completeCosenz-1", 0);
		PlayerPrefs.SetInt ("completeCavour-1", 0);
		PlayerPrefs.SetInt ("completeMoscova-1", 0);
		PlayerPrefs.SetInt ("completeCairoli-1", 0);
		PlayerPrefs.SetInt ("completeCarducci-1", 0);
		PlayerPrefs.SetInt ("completeBandeNere-1", 0);
		PlayerPrefs.SetInt ("completeCadorna-1", 0);
		PlayerPrefs.SetInt ("completeMemorie-1", 0);
		PlayerPrefs.SetInt ("completeCosenz-2", 0);
		PlayerPrefs.SetInt ("completeCavour-2", 0);
		PlayerPrefs.SetInt ("completeMoscova-2", 0);
		PlayerPrefs.SetInt ("completeCairoli-2", 0);
		PlayerPrefs.SetInt ("completeCarducci-2", 0);
		PlayerPrefs.SetInt ("completeBandeNere-2", 0);
		PlayerPrefs.SetInt ("completeCadorna-2", 0);
		PlayerPrefs.SetInt ("completeMemorie-2", 0);
		PlayerPrefs.SetInt ("completeCosenz-3", 0);
		PlayerPrefs.SetInt ("completeCavour-3", 0);
		PlayerPrefs.SetInt ("completeMoscova-3", 0);
		PlayerPrefs.SetInt ("completeCairoli-3", 0);
		PlayerPrefs.SetInt ("completeCarducci-3", 0);
		PlayerPrefs.SetInt ("completeBandeNere-3", 0);
		PlayerPrefs.SetInt ("completeCadorna-3", 0);
		PlayerPrefs.SetInt ("completeMemorie-3", 0);
		PlayerPrefs.SetInt ("completeCosenz-4", 0);
		PlayerPrefs.SetInt ("completeCavour-4", 0);
		PlayerPrefs.SetInt ("completeMoscova-4", 0);
		PlayerPrefs.SetInt ("completeCairoli-4", 0);
		PlayerPrefs.SetInt ("completeCarducci-4", 0);
		PlayerPrefs.SetInt ("completeBandeNere-4", 0);
		PlayerPrefs.SetInt ("completeCadorna-4", 0);
		PlayerPrefs.SetInt ("completeMemorie-4", 0);
		PlayerPrefs.SetInt ("completeEndless1-1", 0);
		PlayerPrefs.SetInt ("completeEndless2-1", 0);
		PlayerPrefs.SetInt ("completeEndless3-1", 0);
		PlayerPrefs.SetInt ("completeEndless1-2", 0);
		PlayerPrefs.SetInt ("completeEndless2-2", 0);
		PlayerPrefs.SetInt ("completeEndless3-2", 0);
		PlayerPrefs.SetInt ("completeEndless1-3", 0);
		PlayerPrefs.SetInt ("completeEndless2-3", 0);
		PlayerPrefs.SetInt ("completeEndless3-3", 0);
		PlayerPrefs.SetInt ("completeEndless1-4", 0);
		PlayerPrefs.SetInt ("completeEndless2-4", 0);
		PlayerPrefs.SetInt ("completeEndless3-4", 0);	
	}


	/// <summary>
	/// Rebuilds every string the menu shows. A level that is locked on the current difficulty gets
	/// the lock string instead of its name.
	/// </summary>
	private void getLocalizedString(){

		title = GUI_Service.getString(GUI_Service.StringEnum.PLAY);
		
		string lock_string = GUI_Service.getString (GUI_Service.StringEnum.QUESTION_MARKS);

		unlockedLevels = GUI_Service.getUnlockedLevels (currentDifficulty);

		// The order must match the button indices: eight levels, then the options label at
		// BTN_DIFFICULTY and the back label at BTN_BACK.
		buttonLabels = new string[]{unlockedLevels.Contains("COSENZ") ? GUI_Service.getString(GUI_Service.StringEnum.COSENZ) : lock_string,
				unlockedLevels.Contains("CAVOUR") ? GUI_Service.getString(GUI_Service.StringEnum.CAVOUR) :lock_string,
				unlockedLevels.Contains("CAIROLI") ?  GUI_Service.getString(GUI_Service.StringEnum.CAIROLI) : lock_string ,
				unlockedLevels.Contains("CADORNA") ? GUI_Service.getString(GUI_Service.StringEnum.CADORNA) : lock_string ,
				unlockedLevels.Contains("CARDUCCI") ? GUI_Service.getString(GUI_Service.StringEnum.CARDUCCI) : lock_string ,
				unlockedLevels.Contains("BANDENERE") ? GUI_Service.getString(GUI_Service.StringEnum.BANDENERE) : lock_string ,
				unlockedLevels.Contains("MOSCOVA") ? GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA) : lock_string ,
				unlockedLevels.Contains("BONUS") ? GUI_Service.getString(GUI_Service.StringEnum.BONUS) : lock_string ,

				GUI_Service.getString(GUI_Service.StringEnum.OPTIONS),
				GUI_Service.getString(GUI_Service.StringEnum.BACK)};


		// Four names, one per matrix row; the length of this array sets where the difficulty
		// button wraps around.
		difficultyNames = new string[]{GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), 
									   GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO), 
									   GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), 
									   GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO)};
	}
	
	/// <summary>
	/// OnGUI can run several times per frame for the layout, input and repaint events, so rects and
	/// animations are only updated on Repaint.
	/// </summary>
	void OnGUI(){
		GUI.skin = guiSkin;

		// Perform entry animation and reset animation flags
		if(!entered){
			// Plays the entry animation once per enable, because OnEnable sets entered back to
			// false.
			MenuEnter();
			entered = true;
		}

		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		menuRect = GUI_Service.getMenuRect();

		// The visible scroll height fits five buttons and six large margins.
		int scrollMenuHeiht = GUI_Service.getMenuButtonHeight()* 5 + GUI_Service.getMarginLarge()*6;

		// With keyboard or controller input, the view eases toward the selected row. For example,
		// with a button height of 80 and a margin of 20 the height is 520, and selecting row 4
		// gives a target of 100 × 6 − 520 = 80. A 0.1 lerp step is applied on each OnGUI call.
		if (!InputManager.IsMouseActive ()) {

			float buttonAndMargin = GUI_Service.getMenuButtonHeight() + GUI_Service.getMarginLarge();
			scrollPosition.y = Mathf.Lerp(scrollPosition.y, Mathf.Max (0, ((buttonAndMargin) *(selectedButtonInt + 2))- scrollMenuHeiht),0.1f);
		}

		
		GUILayout.BeginArea(menuRect);
		
		GUILayout.Label(title, "standaloneTitle");

		// Uses the difficulty button's top as recorded on the previous repaint, since its rect for
		// this pass has not been laid out yet.
		verticalTouchLimit = buttonRect [BTN_DIFFICULTY].yMin;

		// The standalone skin applies only to the scroll view itself; the rows inside use the main
		// skin.
		GUI.skin = guiSkinStandalone;
		scrollPosition = GUILayout.BeginScrollView (scrollPosition, false, false, GUILayout.Height (scrollMenuHeiht));
		GUI.skin = guiSkin;
		GUILayout.BeginVertical ();
	
		//BTN 1
		addLevel (BTN_COSENZ);

		//BTN 2
		addLevel (BTN_CAVOUR);

		//BTN 3
		addLevel (BTN_CAIROLI);

		//BTN 4
		addLevel (BTN_CADORNA);

		//BTN 5
		addLevel (BTN_CARDUCCI);

		//BTN 6
		addLevel (BTN_BANDENERE);

		//BTN 7
		addLevel (BTN_MOSCOVA);

		//BTN 8
		addLevel (BTN_BONUS);

		GUILayout.EndVertical ();


		if (Event.current.type == EventType.Repaint) {
			// Animates the eight level buttons inside the scroll view, so the rects recorded there
			// share its coordinates; lastBtn is then read back to keep this group's own previous
			// button.
			buttonAnimationUpdate(aTexture, BTN_COSENZ, BTN_DIFFICULTY, lastBtn1); lastBtn1 = lastBtn;
		}

		GUILayout.EndScrollView ();
		
		GUILayout.FlexibleSpace ();

		// Landscape puts difficulty and back on one row, while portrait starts the row only for
		// back. In both cases exactly one BeginHorizontal pairs with the EndHorizontal below.
		if(GUI_Service.isLandscape ())
			GUILayout.BeginHorizontal ();

		// Portrait shows the options label plus the difficulty name; landscape shows the name
		// alone.
		string difficulty = buttonLabels[BTN_DIFFICULTY] +" " + difficultyNames[currentDifficulty];
		if(GUI_Service.isLandscape ())
			difficulty = difficultyNames[currentDifficulty];

		string difStyle = "button_transp";
		if(GUI_Service.isLandscape ())
			difStyle = "bottom_left";
		if (GUILayout.Button (difficulty, difStyle))
			onClick (BTN_DIFFICULTY, false);
		getButtonPos (BTN_DIFFICULTY);

		string btnStyle = "bottom_right";
		if(!GUI_Service.isLandscape ())
			GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button (buttonLabels[BTN_BACK], btnStyle))
			onClick (BTN_BACK, false);
		getButtonPos (BTN_BACK);
		GUILayout.EndHorizontal ();

		GUILayout.Space (GUI_Service.getMargin ());

		
		if (Event.current.type == EventType.Repaint) {
			// Animates the difficulty and back buttons, the index range from BTN_DIFFICULTY up to
			// BTN_NUM, with their own previous-button value.
			buttonAnimationUpdate(aTexture, BTN_DIFFICULTY, BTN_NUM, lastBtn2); lastBtn2 = lastBtn;
		}
		
		GUILayout.EndArea();
	}



	/// <summary>
	/// Draws one row: a zero-padded score (420 shows as "00420"), a badge over the right part of
	/// the score label, and the level button.
	/// </summary>
	void addLevel(int lvlNum){

		GUILayout.BeginHorizontal ();

		int score = scoreMatrix[currentDifficulty][lvlNum];
		int complete = completeMatrix[currentDifficulty][lvlNum];

		//arrivato a questo punto siamo sicuri che score e complete hanno un valore valido
		GUILayout.Label (score.ToString ("00000"), "label_score");
		Rect labelRect = GUILayoutUtility.GetLastRect ();
		Texture badge;
		// A completed level gets completeTexturePC below 10000 points and bestTexturePC from 10000
		// up; any other completion value shows the empty badge.
		if (complete == 1)
			if (score < 10000)
				badge = completeTexturePC;
			else
				badge = bestTexturePC;
			
		else
			badge = voidTexturePC;
		
		
		// The badge is a square as tall as a menu button. It sits 1.5 icon widths in from the
		// label's right edge and is centred vertically, so a 60-high label with a 40 icon shifts
		// down by 10. DrawTexture paints only on Repaint, when GetLastRect holds the laid-out
		// rect.
		int iconSide = GUI_Service.getMenuButtonHeight ();
		float height = labelRect.height;
		labelRect.x = labelRect.xMax - (iconSide*1.5f); //sposto la x della corona
		labelRect.width = iconSide;
		labelRect.height = iconSide;
		labelRect.y = labelRect.y + ((height - iconSide)/2f);//sposto la y della corona
		
		GUI.DrawTexture (labelRect, badge);
		
		
		if (GUILayout.Button (buttonLabels[lvlNum], GUILayout.Width (menuButtonWidth))){
			onClick (lvlNum, true);
		}
		getButtonPos (lvlNum);
		GUILayout.EndHorizontal ();
	}

	/// <summary>
	/// GetLastRect returns a real rect only on Repaint, so recording only then keeps the
	/// layout-pass placeholder out of buttonRect.
	/// </summary>
	void getButtonPos(int btn){
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}

}
