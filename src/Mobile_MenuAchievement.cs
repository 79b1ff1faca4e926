/*
 * Shows every achievement as a scrolling two-column list of names with icons, plus a back button
 * that returns to the records menu. Start snapshots CheckAchievements.unlocked into
 * currAchTextures, choosing each trophy's own texture or the achievEmpty placeholder. OnEnable
 * refreshes only the strings, so the icons keep the state read in Start. OnGUI switches to
 * guiSkinStandalone just for BeginScrollView, which styles the scrollbars, and uses guiSkin for
 * everything else.
 */
using System;
using UnityEngine;

public class Mobile_MenuAchievement : GUI_MenuBase 
{
	private const int BTN_BACK = 0;
	private const int BTN_NUM = 1;

	public GUISkin guiSkin;
	public GUISkin guiSkinStandalone;
	public Texture aTexture;
	public Texture2D achievEmpty;
	public Texture2D[] achTextures;
	
	private string[] buttonLabels;
	public Texture2D[] currAchTextures;

	void Start()
	{
		backAction = delegate{ChangeMenu(MenuManager.Menu.RECORDS);};
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		
		clickAction = new Action[]{
			delegate{	
				ChangeMenu(MenuManager.Menu.RECORDS);
			}};
		
		// The trophy count is tied to CheckAchievements.unlocked, achTextures and the string enum;
		// all of them need at least that many entries.
		currAchTextures = new Texture2D[(int)CheckAchievements.ID.ACH_COUNT];
		for(int i = 0; i < currAchTextures.Length; i++){
			if(CheckAchievements.unlocked[i]){
				currAchTextures[i] = achTextures[i];
			}else{
				currAchTextures[i] = achievEmpty;
			}
		}
		
		// With currentPage at 0, the guard keeps this from doing anything at all, including
		// playing the click sound.
		prevPageAction = delegate {
			if (currentPage > 0){
				MenuManager.PlayButtonDown();
				currentPage--;
				if (currentPage < 0){
					currentPage = PAGE_NUM - 1;
				}
			}
		};
		
		// With PAGE_NUM = 1, going forward from page 0 raises currentPage to 1, which equals
		// PAGE_NUM and wraps back to 0. The click sound still plays.
		nextPageAction = delegate {
			if (currentPage < 1){
				MenuManager.PlayButtonDown();
				currentPage++;
				if (currentPage == PAGE_NUM){
					currentPage = 0;
				}
			}
		};
		
		currentPage = 0;
		PAGE_NUM = 1;
		
		getLocalizedString ();
	}
	
	void OnEnable(){
		entered = false;
		getLocalizedString ();
	}
	
	private void getLocalizedString(){
		title = GUI_Service.getString (GUI_Service.StringEnum.CHECK_ACHIEVEMENTS);
		buttonLabels = new string[BTN_NUM]{
			GUI_Service.getString(GUI_Service.StringEnum.BACK)};
	}
	
	void OnGUI()
	{
		GUI.skin = guiSkin;
		
		if(!entered){
			MenuEnter();
			entered = true;
		}
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		menuRect = GUI_Service.getMenuRect();


		GUILayout.BeginArea (menuRect);
		GUILayout.Label(title, "standaloneTitle");
			
		// The list's visible height is five button heights plus six large margins.
		int wholeHeight = GUI_Service.getMenuButtonHeight() * 5 + GUI_Service.getMarginLarge() * 6;

		GUI.skin = guiSkinStandalone;
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false, GUILayout.Height(wholeHeight));

		GUI.skin = guiSkin;
		// Each row holds two trophies, so each label gets half the area width once the standalone
		// skin's vertical scrollbar width is set aside.
		float trophyWidth = (menuRect.width - guiSkinStandalone.verticalScrollbar.fixedWidth) / 2;
		
		GUILayout.BeginVertical ();
		
		for(int i = 0; i < (int)CheckAchievements.ID.ACH_COUNT; i++){
			
			GUILayout.BeginHorizontal ();
				
			// Achievement name strings follow one another in the StringEnum starting at
			// ACH_UNSPOKENRUNNER, so adding the index picks the matching name.
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_UNSPOKENRUNNER + i),
				currAchTextures[i]), "trophynames", GUILayout.MaxWidth (trophyWidth));
			// The index is also advanced inside the body, so each row uses i and i + 1 and the
			// loop's own increment then moves on to the next pair.
			i += 1;
			GUILayout.Label(new GUIContent(GUI_Service.getString(GUI_Service.StringEnum.ACH_UNSPOKENRUNNER + i),
				currAchTextures[i]), "trophynames", GUILayout.MaxWidth (trophyWidth));

			GUILayout.EndHorizontal ();

		}
		GUILayout.EndVertical ();
		
		GUILayout.EndScrollView();
		
		GUILayout.FlexibleSpace ();
		
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button (buttonLabels [BTN_BACK], "bottom_right")) {
			onClick(BTN_BACK);
		}
		getButtonPos (BTN_BACK);
		GUILayout.EndHorizontal ();

		GUILayout.Space (GUI_Service.getMargin ());
		
		buttonAnimationUpdate (aTexture, BTN_NUM); 
		
		GUILayout.EndArea ();
	}

	private void getButtonPos (int btn) {
		// No y offset is added here, so the rectangle stays in the coordinates of the menuRect
		// area.
		if(Event.current.type == EventType.Repaint){
			buttonRect [btn] = GUILayoutUtility.GetLastRect ();
		}
	}
}
