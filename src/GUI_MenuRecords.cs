/*
 * Records menu that builds a statistics text from PlayerPrefs on every OnGUI pass and shows it
 * beside a column of two buttons that open the rankings or achievements menu. Start fills the
 * base-class arrays sized by BTN_NUM, sets the back action to the main menu and loads the labels.
 * getLocalizedString runs again on each OnEnable, so labels and focus names follow the current
 * language. Each OnGUI pass records button rects on repaint, runs buttonAnimationUpdate with the
 * mouse-over texture, and then gives keyboard focus to the selected button by its label.
 */
using UnityEngine;
using System;

/// <summary>
/// Records screen: lifetime statistics from PlayerPrefs and links to rankings and achievements.
/// </summary>
public class GUI_MenuRecords : GUI_MenuBase {

	/// <summary>
	/// These indexes address buttonRect, clickAction and buttonLabels alike, and BTN_NUM sizes all
	/// three, so a new button needs a constant below BTN_NUM and a matching label.
	/// </summary>
	const int BTN_ONLINE = 0;
	const int BTN_ACHIEVEMENTS = 1;
	const int BTN_NUM = 2;

	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public Texture hintTexture;


	string[] buttonLabels;

	// Use this for initialization
	void Start () {
		backAction = delegate { MenuManager.SetMenu(MenuManager.Menu.MAIN); };
		
		buttonRect = new Rect[BTN_NUM];
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];
		InputManager.updateControllerList = true;



		// Click actions only switch menus through MenuManager; they keep no state here.
		clickAction[BTN_ONLINE] =  delegate {
			MenuManager.SetMenu(MenuManager.Menu.RANKINGS);
		};

		clickAction[BTN_ACHIEVEMENTS] = delegate {
			MenuManager.SetMenu(MenuManager.Menu.ACHIEVEMENTS);
		};

		getLocalizedString();
	}
	
	void getLocalizedString() {
		// Entry order must match BTN_ONLINE and BTN_ACHIEVEMENTS, because OnGUI and the focus call
		// index this array with those constants.
		buttonLabels = new string[] { GUI_Service.getString(GUI_Service.StringEnum.RANKINGS), GUI_Service.getString(GUI_Service.StringEnum.CHECK_ACHIEVEMENTS) };
		
	}

	void OnEnable() {
		getLocalizedString();
	}

	void OnGUI () {
		GUI.skin = guiSkin;
		
		menuButtonWidth = GUI_Service.getMenuButtonWidth();
		int menuWidth = GUI_Service.getMenuWidth();



		GUILayout.BeginArea(GUI_Service.getMenuRect(7));

		GUILayout.Label(GUI_Service.getString(GUI_Service.StringEnum.STATISTICS), "newscore");


		GUILayout.BeginHorizontal();


		// Stats absent from PlayerPrefs read as 0, so a new player sees zero-padded zeros such as
		// 0000000.
		string stats = GUI_Service.getString(GUI_Service.StringEnum.TOTAL_DISTANCE) + " " + PlayerPrefs.GetInt("stat_totalDistance").ToString("0000000") + " " + GUI_Service.getString(GUI_Service.StringEnum.METERS) + "\n\n" +
			 				GUI_Service.getString(GUI_Service.StringEnum.MAX_SPEED) + " " + PlayerPrefs.GetFloat("stat_topSpeed").ToString("000.0") + " " + GUI_Service.getString(GUI_Service.StringEnum.METERS_PER_SECOND) + "\n\n" +
			 				GUI_Service.getString(GUI_Service.StringEnum.FALLEN) + " " + PlayerPrefs.GetInt("stat_fallen").ToString("0") + " " + GUI_Service.getString(GUI_Service.StringEnum.TIMES) + "\n\n" +
			 				GUI_Service.getString(GUI_Service.StringEnum.TOTAL_DOTS) + " " + PlayerPrefs.GetInt("stat_totalDots").ToString("0000") + " " + GUI_Service.getString(GUI_Service.StringEnum.COLLECTED) + "\n\n" +
			                        GUI_Service.getString(GUI_Service.StringEnum.MAX_GOLD) + " " + PlayerPrefs.GetInt("stat_bestGold").ToString("0000") + " " + GUI_Service.getString(GUI_Service.StringEnum.FOILS) + "\n\n" + 
			                        GUI_Service.getString(GUI_Service.StringEnum.TOTAL_GOLD) + " " + PlayerPrefs.GetInt("stat_totalGold").ToString("0000") + " " + GUI_Service.getString(GUI_Service.StringEnum.FOILS);
					


		// Label width leaves room for the button column plus one button margin.
		int labelWidth = menuWidth - menuButtonWidth - GUI.skin.button.margin.top;
		// Label height equals six stacked buttons with five gaps, matching the six stat lines.
		float labelHeight = GUI.skin.button.fixedHeight * 6 + GUI.skin.button.margin.top * 5;
		// The statistics label sits left of the button column inside the same horizontal group.
		GUILayout.Label(stats, "statistics", GUILayout.MaxWidth(labelWidth), GUILayout.Height(labelHeight));


		GUILayout.BeginVertical();


		// Focus names are the localized labels, refreshed in OnEnable along with the text.
		GUI.SetNextControlName(buttonLabels[BTN_ONLINE]);
		if (GUILayout.Button(buttonLabels[BTN_ONLINE], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_ONLINE, false);
		}
		getButtonPos(BTN_ONLINE);

		GUI.SetNextControlName(buttonLabels[BTN_ACHIEVEMENTS]);
		if (GUILayout.Button(buttonLabels[BTN_ACHIEVEMENTS], GUILayout.MaxWidth(menuButtonWidth))) {
			onClick(BTN_ACHIEVEMENTS, false);
		}
		getButtonPos(BTN_ACHIEVEMENTS);
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
		
		addHint(true, true);

		// Runs after both getButtonPos calls, so it gets the rects stored on this repaint.
		buttonAnimationUpdate(this.mouseOverTexture, BTN_NUM);
		


		GUILayout.EndArea();

		// -1 means no button is selected; any other value must be 0 or 1 to index buttonLabels.
		if (selectedButtonInt != -1 ) {
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
		}
	}
	
	void getButtonPos (int btn) {
		
		// Outside repaint, buttonRect keeps the rect from the last repaint.
		if (Event.current.type == EventType.repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
