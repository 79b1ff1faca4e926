/*
 * Shows one page of an online leaderboard next to three buttons that cycle level, difficulty and
 * rank type, plus a back button. OnEnable loads the localized labels, reads the saved difficulty
 * and pushes level, rank type and difficulty into the shared GUIScoreOnline instance before asking
 * it for a leaderboard. Unity calls OnEnable before Start, so the label arrays already exist when
 * Start wires the click actions that index them. Each selector click advances a static index,
 * wraps it, hands the new value to GUIScoreOnline and fetches again. OnGUI draws either the
 * fetched columns or the error text, and stores button rectangles only during Repaint.
 */
using UnityEngine;
using System;

public class Mobile_MenuRankings : GUI_MenuBase
{
	
	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public Texture hintTexture;
	enum Button
	{
		LEVEL,
		DIFFICULTY,
		RANKTYPE,
		BACK,
		LOGIN,
		NUM
	}
	string[] buttonLabels;
	/// <summary>
	/// These selections are static, so they survive the menu being disabled and re-enabled.
	/// currRankType starts at 1, and currDifficulty is overwritten from PlayerPrefs in every
	/// OnEnable.
	/// </summary>
	static int currLevel = 0;
	static int currRankType = 1;
	static int currDifficulty = 1;
	/// <summary>
	/// The name arrays are static and are rebuilt in every OnEnable, so a language change shows up
	/// the next time the menu opens.
	/// </summary>
	static string[] rankTypeNames;
	static string[] levelNames;
	static string[] difficultyNames;
	
	static string username;
	/// <summary>Each label's level and rank type as GUIScoreOnline names them, in this menu's order.</summary>
	static readonly string[] LEVEL_IDS = { "ENDLESS1", "ENDLESS2", "ENDLESS3", "COSENZ", "CAVOUR", "CADORNA", "CAIROLI", "CARDUCCI", "BANDENERE", "MOSCOVA", "BONUS" };
	/// <summary>
	/// Index-aligned with rankTypeNames: overall, friends, all.
	/// </summary>
	static readonly string[] RANK_TYPE_IDS = { "overall", "friends", "all" };
	/// <summary>
	/// Translates a menu index into GUIScoreOnline's own index, so the menu order does not have to
	/// match GUIScoreOnline's order. For example, currLevel 3 gives "COSENZ", and the result is
	/// that ID's position in GUIScoreOnline.LEVELS. Array.IndexOf returns -1 when the ID is absent.
	/// </summary>
	static int Level { get { return Array.IndexOf(GUIScoreOnline.LEVELS, LEVEL_IDS[currLevel]); } }
	static int RankType { get { return Array.IndexOf(GUIScoreOnline.RANK_TYPES, RANK_TYPE_IDS[currRankType]); } }
	
	
	// Use this for initialization
	void Start ()
	{
		backAction = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.RECORDS);
		});
		
		buttonRect = new Rect[(int)Button.NUM];
		selectTextureWidht = new float[(int)Button.NUM];
		clickAction = new Action[(int)Button.NUM];
		
		clickAction[(int)Button.RANKTYPE] = new Action(delegate()
		{
			// Advance and wrap: with three rank types, index 2 becomes 3, which equals the length,
			// so it returns to 0. The new value is sent before GetLeaderboard, so the fetch uses
			// it.
			currRankType++;
			if(currRankType == rankTypeNames.Length)
				currRankType = 0;
			GUIScoreOnline.Instance.SetRankType(RankType);
			GUIScoreOnline.Instance.GetLeaderboard();
		});
		
		clickAction[(int)Button.LEVEL] = new Action(delegate()
		{
			currLevel++;
			if(currLevel == levelNames.Length)
				currLevel = 0;
			GUIScoreOnline.Instance.SetLevel(Level);
			GUIScoreOnline.Instance.GetLeaderboard();
		});
		
		clickAction[(int)Button.DIFFICULTY] = new Action(delegate()
		{
			currDifficulty++;
			if(currDifficulty == difficultyNames.Length)
				currDifficulty = 0;
			// Difficulty is passed as the raw menu index, with no ID lookup as Level and RankType
			// use.
			GUIScoreOnline.Instance.SetDifficulty(currDifficulty);
			GUIScoreOnline.Instance.GetLeaderboard();
		});
		
		clickAction[(int)Button.BACK] = new Action(delegate()
		{
			ChangeMenu(MenuManager.Menu.RECORDS);
		});
		clickAction[(int) Button.LOGIN] = new Action(delegate() {
			ChangeMenu(MenuManager.Menu.LOGIN);
		});
		
		// The paging actions only refetch when PrevPage or NextPage returns true.
		prevPageAction = new Action(delegate()
		{
			if(GUIScoreOnline.Instance.PrevPage())
				GUIScoreOnline.Instance.GetLeaderboard();
		});
		
		nextPageAction = new Action(delegate()
		{
			if(GUIScoreOnline.Instance.NextPage())
				GUIScoreOnline.Instance.GetLeaderboard();
		});
		canMenuBack = false;
	}
	void getLocalizedString() {
		// Apart from BACK, these strings are fixed keys used as control names, not shown text, so
		// the names stay the same in every language. The empty fifth entry belongs to LOGIN.
		buttonLabels = new string[] {"level","difficulty","ranktype", GUI_Service.getString(GUI_Service.StringEnum.BACK), ""};
		difficultyNames= new string[]{ GUI_Service.getString(GUI_Service.StringEnum.DIFF_AGILE), GUI_Service.getString(GUI_Service.StringEnum.DIFF_ENERGICO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_FURIOSO), GUI_Service.getString(GUI_Service.StringEnum.DIFF_IMPETUOSO) };
		rankTypeNames = new string[] { GUI_Service.getString(GUI_Service.StringEnum.OVERALL), GUI_Service.getString(GUI_Service.StringEnum.FRIENDS), GUI_Service.getString(GUI_Service.StringEnum.ALL_TIME) };
		
		levelNames = new string[] {  GUI_Service.getString(GUI_Service.StringEnum.ENDLESS1), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS2), GUI_Service.getString(GUI_Service.StringEnum.ENDLESS3), GUI_Service.getString(GUI_Service.StringEnum.COSENZ), GUI_Service.getString(GUI_Service.StringEnum.CAVOUR), GUI_Service.getString(GUI_Service.StringEnum.CADORNA), GUI_Service.getString(GUI_Service.StringEnum.CAIROLI), GUI_Service.getString (GUI_Service.StringEnum.CARDUCCI), GUI_Service.getString(GUI_Service.StringEnum.BANDENERE), GUI_Service.getString(GUI_Service.StringEnum.MOSCOVA), GUI_Service.getString(GUI_Service.StringEnum.BONUS)};
		title = GUI_Service.getString(GUI_Service.StringEnum.RANKINGS);
	}
	void OnEnable() {
		getLocalizedString();
		entered = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first difficulty is used until
		// one is saved. OnGUI indexes difficultyNames with this value, so it must be 0–3.
		currDifficulty=PlayerPrefs.GetInt("Difficulty");
		GUIScoreOnline.Instance.SetRankType(RankType);
		GUIScoreOnline.Instance.SetDifficulty(currDifficulty);
		GUIScoreOnline.Instance.SetLevel(Level);
		GUIScoreOnline.Instance.GetLeaderboard();
	}
	
	
	void OnGUI()
	{
		// Caps the selection at BACK, so LOGIN (index 4) can never be selected, since it has no
		// drawn button.
		if(selectedButtonInt >= (int)Button.BACK)
		selectedButtonInt = (int)Button.BACK;
		
		GUI.skin = guiSkin;
		if(!entered)
		{
			MenuEnter();
			entered = true;
		}
		
		// The platform back input goes through the same onClick path as pressing the back button.
		if(InputManager.IsMenuBack())
		{
			onClick((int) Button.BACK);
		}
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuWidth= GUI_Service.getMenuWidth(); 
		float margin=GUI_Service.getMargin();
		float buttonheight=GUI_Service.getMenuButtonHeight();
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea(menuRect);
		
		GUILayout.Label(title, "standaloneTitle");

		GUILayout.BeginHorizontal();
		// The ranking column takes what the button column and one margin leave. For example, a
		// menu width of 800, a button width of 200 and a margin of 20 give 580.
		int rankingWidth=menuWidth-menuButtonWidth-((int)margin);
		// Sized as if the buttons were stacked: NUM (5) button heights plus 4 margins. For
		// example, a height of 60 and a margin of 20 give 380.
		float rankingHeight=buttonheight*(int)Button.NUM+margin*((int)Button.NUM-1);
		GUILayout.BeginVertical();
		// Any non-empty error replaces the three result columns for the full ranking area.
		if(GUIScoreOnline.Instance.error!=string.Empty){
			GUILayout.Label(GUIScoreOnline.Instance.error, "rankings", GUILayout.Height(rankingHeight),GUILayout.Width(rankingWidth));
		}
		else{
			GUILayout.BeginHorizontal();
			// Columns split the width 10/60/30: with 580 that gives 58 for position, 348 for name
			// and 174 for score.
			GUILayout.Label(GUIScoreOnline.Instance.results_pos, "rankings", GUILayout.Height(rankingHeight),GUILayout.Width(rankingWidth*0.1f));
			GUILayout.Label(GUIScoreOnline.Instance.results_name, "rankings", GUILayout.Height(rankingHeight),GUILayout.Width(rankingWidth*0.6f));
			GUILayout.Label(GUIScoreOnline.Instance.results_score, "rankings", GUILayout.Height(rankingHeight),GUILayout.Width(rankingWidth*0.3f));
			GUILayout.EndHorizontal();
		}
		int curr_page=GUIScoreOnline.Instance.page;
		// The previous-page button is always laid out, but its text is blank on page 0. A click
		// there still calls prevPageAction.
		GUILayout.BeginHorizontal();
			//Prev button
		if(GUILayout.Button((curr_page>0)? "   <" : " ","rankings",GUILayout.Width(rankingWidth*0.3f)))
			{	prevPageAction();	}
		// The page is zero-based and shown plus one. The next-page test relies on &&
		// short-circuiting, so the button is only laid out when more entries follow. With a
		// PAGE_SIZE of 10 and 25 entries, it appears on pages 0 and 1 but not on page 2.
		GUILayout.Label("PAGE: "+ (curr_page+1),"rankings",GUILayout.Width(rankingWidth*0.4f));
			//Next button
		if(((curr_page+1)*GUIScoreOnline.PAGE_SIZE)<GUIScoreOnline.Instance.leaderboardEntryCount  &&
		GUILayout.Button("   >","rankings",GUILayout.Width(rankingWidth*0.3f)))
			{	nextPageAction();	}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		
		GUI.SetNextControlName(buttonLabels[(int)Button.LEVEL]);
		if(GUILayout.Button(levelNames[currLevel], GUILayout.MaxWidth(menuButtonWidth)))
			onClick((int)Button.LEVEL);
			// Despite the indent, this runs on every pass; the if governs only onClick.
			getButtonPos((int)Button.LEVEL);
		GUI.SetNextControlName(buttonLabels[(int)Button.DIFFICULTY]);
		if(GUILayout.Button(difficultyNames[currDifficulty], GUILayout.MaxWidth(menuButtonWidth)))
			onClick((int)Button.DIFFICULTY);
			getButtonPos((int)Button.DIFFICULTY);
		GUI.SetNextControlName(buttonLabels[(int)Button.RANKTYPE]);
		if(GUILayout.Button(rankTypeNames[currRankType], GUILayout.MaxWidth(menuButtonWidth)))
			onClick((int)Button.RANKTYPE);
			getButtonPos((int)Button.RANKTYPE);
		
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(new GUIContent(buttonLabels[(int)Button.BACK]),"bottom_right"))
			onClick((int)Button.BACK);
			getButtonPos((int)Button.BACK);
		
		GUILayout.EndHorizontal();
		
		addHint(true, true);
		
		buttonAnimationUpdate(mouseOverTexture, (int)Button.NUM);
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// GUILayoutUtility.GetLastRect only returns the real laid-out rectangle during Repaint, so
	/// other event passes leave the stored rectangle unchanged.
	/// </summary>
	void getButtonPos(int btn)
	{
		if(Event.current.type == EventType.Repaint)
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
	}
}
