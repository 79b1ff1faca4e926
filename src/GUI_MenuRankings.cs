/*
 * Shows the online rankings menu: a three-column score table with a page indicator, and beside it
 * three buttons that cycle level, difficulty and time frame. Each button advances a static index,
 * wraps it at the length of its localized name list, hands it to GUIScoreOnline.Instance and
 * requests the leaderboard again, so the filters and the fetched data stay in step. Start sets all
 * three filters before the first request. OnGUI reads the table text from GUIscore on every pass,
 * stores button rects during repaint and focuses the selected button by its control name.
 */
using UnityEngine;
using System;

public class GUI_MenuRankings : GUI_MenuBase {
	
	
	// buttons
	const int BTN_LEVEL = 0;
	const int BTN_DIFFICULTY = 1;
	const int BTN_TIMEFRAME = 2;
	const int BTN_NUM = 3;

	/// <summary>
	/// Statics keep the filters across visits; 3 is the TODAY entry of timeFrameNames and 1 is the
	/// second difficulty name.
	/// </summary>
	static int currTimeFrame = 3;
	static int currDifficulty = 1;

	static int currLevel = 0;
	static string[] timeFrameNames;
	static string[] levelNames;
	static string[] difficultyNames;
	
	
	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public Texture hintTexture;
	
	public GUIScoreOnline GUIscore;
	
	string[] buttonLabels;
	
	// Use this for initialization
	void Start () {
		
		backAction = delegate { MenuManager.SetMenu(MenuManager.Menu.RECORDS); };
		
		InputManager.updateControllerList = true;
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];
		
	
		// All three cycling buttons follow one pattern: step, wrap to 0 at the list length, push
		// the new value, refetch. With four time frames, 3 steps to 4 and wraps to 0.
		clickAction[BTN_TIMEFRAME] =  delegate {
			currTimeFrame++;
			if (currTimeFrame == timeFrameNames.Length) {
				currTimeFrame = 0;	
			}
			GUIScoreOnline.Instance.SetRankType(currTimeFrame);
			
			GUIScoreOnline.Instance.GetLeaderboard();
		};

		clickAction[BTN_LEVEL] = delegate {
			currLevel++;

			// levelNames has 8 entries when the bonus level is unlocked and 7 otherwise, so the
			// wrap point depends on that.
			if (currLevel == levelNames.Length) {
				currLevel = 0;
			}
			GUIScoreOnline.Instance.SetLevel(currLevel);

			GUIScoreOnline.Instance.GetLeaderboard();
		};

		clickAction[BTN_DIFFICULTY] = delegate {
			currDifficulty++;

			if (currDifficulty == difficultyNames.Length) {
				currDifficulty = 0;
			}
			GUIScoreOnline.Instance.SetDifficulty(currDifficulty);

			GUIScoreOnline.Instance.GetLeaderboard();

		};

		// Fixed control names used for focus, separate from the localized text shown on the
		// buttons.
		buttonLabels = new string[] { "level", "difficulty", "timeframe" };


		
		prevPageAction = delegate {
			// Page 0 is the first page, so going back stops there; the next-page action below has
			// no upper check.
			if (GUIscore.page > 0) {
				Music_Script.Play(audio);
				GUIscore.page--;
				GUIScoreOnline.Instance.GetLeaderboard();
			}
			
		};
		
		nextPageAction = delegate {
			GUIscore.page++;
			Music_Script.Play(audio);
			GUIScoreOnline.Instance.GetLeaderboard();
			
		};
		
		// Placeholder result text before the first fetch. All three filters are set first so the
		// request matches the buttons.
		GUIscore.results = "loading scores...";
		GUIScoreOnline.Instance.SetLevel(currLevel); GUIScoreOnline.Instance.SetDifficulty(currDifficulty); GUIScoreOnline.Instance.SetRankType(currTimeFrame);
		GUIScoreOnline.Instance.GetLeaderboard();


		getLocalizedString();
		
	}

	void getLocalizedString() {
		difficultyNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO) };

		bool bonusUnlocked = GUI_Service.isBonusLevelUnlocked();
		timeFrameNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.ALL_TIME), GUI_Service.getString(GUI_Service.StringEnum.MONTH ), GUI_Service.getString(GUI_Service.StringEnum.WEEK), GUI_Service.getString(GUI_Service.StringEnum.TODAY) };
		
		// The bonus level name is appended only when GUI_Service reports it unlocked.
		if (bonusUnlocked) {
			levelNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.COSENZ), GUI_Service.getString(GUI_Service.StringEnum.CAVOUR), GUI_Service.getString(GUI_Service.StringEnum.CAIROLI), GUI_Service.getString(GUI_Service.StringEnum.CADORNA), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS2), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS3), GUI_Service.getString(GUI_Service.StringEnum.BONUS) };
		} else {
			levelNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.COSENZ), GUI_Service.getString(GUI_Service.StringEnum.CAVOUR), GUI_Service.getString(GUI_Service.StringEnum.CAIROLI), GUI_Service.getString(GUI_Service.StringEnum.CADORNA), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS2), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS3) };
		}
	}

	/// <summary>
	/// Rebuilds the name lists on each activation so the bonus entry and the localized text follow
	/// the current state.
	/// </summary>
	void OnEnable() {
		getLocalizedString();
	}
	
	void OnGUI () {
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuWidth = GUI_Service.getMenuWidth();
		int margin = GUI_Service.getMargin();
		int btnHeight = GUI_Service.getMenuButtonHeight();
		float separation = btnHeight + margin;
		
		
		GUILayout.BeginArea(GUI_Service.getMenuRect(7));


		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.RANKINGS), "newscore");

		GUILayout.BeginHorizontal();
		
		// The table takes the width left beside the button column: menuWidth 800, button width 300
		// and margin 20 leave 480, split 20/50/30 into 96, 240 and 144 for position, name and
		// score.
		int scoresWidth = menuWidth - menuButtonWidth - margin;

		// Five button heights plus five margins, the height of five button rows.
		float scoreHeight = btnHeight * 5 + margin * 5;


		GUILayout.BeginVertical();
		GUILayout.Space(margin);
		GUILayout.BeginHorizontal();
		GUILayout.Label(GUIscore.results_pos, "rankings", GUILayout.Height(scoreHeight), GUILayout.Width(scoresWidth*0.2f));
		GUILayout.Label(GUIscore.results_name, "rankings", GUILayout.Height(scoreHeight), GUILayout.Width(scoresWidth*0.5f));
		GUILayout.Label(GUIscore.results_score, "rankings", GUILayout.Height(scoreHeight),  GUILayout.Width(scoresWidth*0.3f));
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		// The back arrow shows only past page 0, and the page number is shown 1-based.
		GUILayout.Label(GUIscore.page > 0 ? "<" : " ", "rankings", GUILayout.Width(scoresWidth*0.35f));
		GUILayout.Label("PAGE: " + (GUIscore.page+1), "rankings", GUILayout.Width(scoresWidth*0.55f));
		GUILayout.Label (">", "rankings", GUILayout.Width(scoresWidth*0.1f));
		GUILayout.EndHorizontal();

		GUILayout.EndVertical();

		// level, difficulty and time frame
		GUILayout.Space(margin);
		GUILayout.BeginVertical();

		GUI.SetNextControlName(buttonLabels[BTN_LEVEL]);
		if (GUILayout.Button(levelNames[currLevel], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_LEVEL, false);
		}
		getButtonPos(BTN_LEVEL);


		GUI.SetNextControlName(buttonLabels[BTN_DIFFICULTY]);
		if (GUILayout.Button(difficultyNames[currDifficulty], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_DIFFICULTY, false);
		}
		getButtonPos(BTN_DIFFICULTY);

		GUI.SetNextControlName(buttonLabels[BTN_TIMEFRAME]);
		if (GUILayout.Button(timeFrameNames[currTimeFrame], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_TIMEFRAME, false);
		}
		getButtonPos(BTN_TIMEFRAME);

		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
		
		// One button height plus one margin.
		GUILayout.Space(separation);
		addHint(true, true);

		buttonAnimationUpdate(this.mouseOverTexture, BTN_NUM);
		
		GUILayout.Space(btnHeight);
		
		GUILayout.EndArea();
		
		if (selectedButtonInt != -1 ) {
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
		}
	}
		
	void getButtonPos (int btn) {
		
		// GUILayoutUtility.GetLastRect only gives real positions during repaint, so other events
		// keep the previous rect.
		if (Event.current.type == EventType.repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
