/*
 * Runs a versus lobby where up to four players join by pressing, then hold to fill a gauge and
 * become ready; its back actions return to the MULTI menu. OnEnable resets the joined players,
 * colors and countdown, so each visit starts empty. Update applies the join, ready and five-second
 * timeout rules every frame. When at least two players are ready and none is merely active, a
 * countdown runs in the title, and NextLevel saves the match setup, stops the music and loads the
 * LOADING scene. OnGUI draws the four columns and the back button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUI_VersusPlayers : GUI_MenuBase {

	public GUISkin guiSkin;
	public Texture mouseOverTexture;
	public Texture hintTexture;
	public Texture confirmButton;
	public int startInSeconds = 3;
	/// <summary>
	/// Styles indexed by playerColor; index 0 is for players who have not joined.
	/// </summary>
	private string[] arrowStyle = { "versus_arrow0", "versus_arrow1", "versus_arrow2", "versus_arrow3", "versus_arrow4"};

	/// <summary>
	/// Hold gauge per player; at COUNTER_MAX or more the player counts as READY.
	/// </summary>
	private float[] playerCounter;
	private PlayerState[] playerState;
	private int[] playerColor;
	private float[] playerTimer;
	private List<int> takenColors;
	private string[] playerLabel;
	private string[] playerInputLabel;

	private bool isEveryoneReady = false;

	private const int PLAYER_NUM = 4;
	private const int COLOR_NUM = 5;
	private const int BTN_BACK = 0;
	private const int BTN_NUM = 1;

	private const float COUNTER_MAX = 10;
	private const float COUNTER_MIN = 5;
	private const float COUNTER_SPEED = 10;


	private string[] buttonLabels;
	
	void Start ()
	{
		selectedButtonInt = -1;
		defaultSelected = false;
		backAction = () => { MenuManager.SetMenu(MenuManager.Menu.MULTI); };
		playerCounter = new float[PLAYER_NUM];
		playerTimer = new float[PLAYER_NUM];

		buttonRect = new Rect[BTN_NUM];

		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];
		menuButtonWidth = GUI_Service.getMenuButtonWidth();

		takenColors = new List<int>();

		for(int i = 0; i < BTN_NUM; i++) {
			selectTextureWidht[i] = 0;
		}
		clickAction = new Action[BTN_NUM];
		// Both the back action and the BTN_BACK click lead to the MULTI menu.
		clickAction[BTN_BACK] = () => { ChangeMenu(MenuManager.Menu.MULTI); };

	}

	/// <summary>
	/// Reloads all displayed text from GUI_Service; OnEnable calls it, so the strings are refreshed
	/// on every visit.
	/// </summary>
	private void getLocalizedString() {
		title = GUI_Service.getString(GUI_Service.StringEnum.VERSUS);
		buttonLabels = new string[BTN_NUM] {
			GUI_Service.getString(GUI_Service.StringEnum.BACK)
		};

		playerLabel = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.P1),
			GUI_Service.getString(GUI_Service.StringEnum.P2),
			GUI_Service.getString(GUI_Service.StringEnum.P3),
			GUI_Service.getString(GUI_Service.StringEnum.P4)
		};

		playerInputLabel = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.HOLD_P1),
			GUI_Service.getString(GUI_Service.StringEnum.HOLD_P2),
			GUI_Service.getString(GUI_Service.StringEnum.HOLD_P3),
			GUI_Service.getString(GUI_Service.StringEnum.HOLD_P4)
		};
	}

	/// <summary>
	/// Runs on every enable, before Start on the first one. Clearing entered makes OnGUI call
	/// MenuEnter again.
	/// </summary>
	void OnEnable() {
		getLocalizedString();
		entered = false;
		PlayerPrefs.SetInt("Multiplayer", 1);
		playerState = new PlayerState[PLAYER_NUM];
		playerState[0] = PlayerState.INACTIVE;
		playerState[1] = PlayerState.INACTIVE;
		playerState[2] = PlayerState.INACTIVE;
		playerState[3] = PlayerState.INACTIVE;
		lastPressed = new float[PLAYER_NUM];
		lastPressed[0] = Time.realtimeSinceStartup;
		lastPressed[1] = Time.realtimeSinceStartup;
		lastPressed[2] = Time.realtimeSinceStartup;
		lastPressed[3] = Time.realtimeSinceStartup;
		playerColor = new int[PLAYER_NUM];
		for(int i = 0; i < PLAYER_NUM; i++) {
			playerColor[i] = 0;
		}
		startInCounter = startInSeconds;
	}

	private enum PlayerState {
		INACTIVE = 0,
		ACTIVE = 1,
		READY = 2
	}
	private float[] lastPressed;

	private float startInCounter;


	void Update() {
		base.Update();

		int playersReady = 0;
		int playersActive = 0;
		for(int i = 0; i < PLAYER_NUM; i++) {
			// Once the countdown ends, isEveryoneReady stops all state changes, while the tally
			// below still counts the final set.
			if (!isEveryoneReady) {
				if (playerState[i] != PlayerState.INACTIVE 
				    && InputManager.GetConfirm(i)) {
					lastPressed[i] = Time.realtimeSinceStartup;
					if (playerCounter[i] < COUNTER_MAX) {
						playerCounter[i] += COUNTER_SPEED * Time.deltaTime;
					}
				} else {
					// Released or inactive players fall back to COUNTER_MIN; a new counter of 0
					// jumps to 5 on its first frame.
					if (playerCounter[i] > COUNTER_MIN) {
						playerCounter[i] -= COUNTER_SPEED * Time.deltaTime;
					} else {
						playerCounter[i] = COUNTER_MIN;
					}
				}
				
				
				if (playerState[i] != PlayerState.INACTIVE) {
					// A player stays READY only while holding. Example: on release, 10.06 minus
					// 0.16 gives 9.9, so the player is ACTIVE again.
					if (playerCounter[i] < COUNTER_MAX) {
						if (playerState[i] == PlayerState.READY) {
							takenColors.Remove(playerColor[i]);
						}
						playerState[i] = PlayerState.ACTIVE;
					} else {
						playerState[i] = PlayerState.READY;
						if(!takenColors.Contains(playerColor[i])) {
							takenColors.Add(playerColor[i]);
						}
					}
				}
				// Joining happens on press. The counter step above ran while the player was still
				// INACTIVE, so filling starts next frame if the button stays down. Player i gets
				// color i+1.
				if (playerState[i] == PlayerState.INACTIVE && InputManager.GetConfirm(i)) {
					lastPressed[i] = Time.realtimeSinceStartup;
					playerState[i] = PlayerState.ACTIVE;
					playerColor[i] = i + 1;
				}
				// ACTIVE players idle for more than five seconds leave and lose their color.
				if (playerState[i] == PlayerState.ACTIVE
				    && Time.realtimeSinceStartup - lastPressed[i] > 5) {
					playerState[i] = PlayerState.INACTIVE;
					playerColor[i] = 0;
				}
			}
			if (playerState[i] == PlayerState.READY) {
				playersReady++;
			} else if (playerState[i] == PlayerState.ACTIVE) { 
				playersActive++;
			}
		}
		// A single ready player cannot start a match here: the countdown needs at least two READY
		// players and no ACTIVE ones. The title shows 3... until one second has passed, since
		// CeilToInt(2.5) is 3.
		if (playersActive == 0 && playersReady > 1) {
			title = Mathf.CeilToInt(startInCounter) + "...";
			startInCounter -= Time.deltaTime;
			if (startInCounter <= 0) {
				startInCounter = 0;
				// This guard makes the level setup and scene load happen only once.
				if (!isEveryoneReady) {
					NextLevel(playersReady);
				}
				isEveryoneReady = true;
			}
		} else {
			title = GUI_Service.getString(GUI_Service.StringEnum.VERSUS);
			startInCounter = startInSeconds;
		}
	}

	/// <summary>
	/// Writes the match setup: the player count, zero-based colors (-1 for an unjoined slot), ready
	/// flags and zeroed victories. forceReady also marks the first playersReady slots active. A
	/// RANDOM level goes through GUI_Service.getRandomLevel.
	/// </summary>
	private void NextLevel(int playersReady, bool forceReady = false) {
		PlayerPrefs.SetInt("MultiPlayerNum", playersReady);
		int[] colors = new int[PLAYER_NUM];
		for(int i = 0; i < PLAYER_NUM; i++) {
			colors[i] = playerColor[i] - 1;
		}
		PlayerPrefsX.SetIntArray("PlayersColor", colors );
		
		bool[] ready = new bool[PLAYER_NUM];
		for (int i = 0; i < PLAYER_NUM; i++) {
			ready[i] = playerState[i] == PlayerState.READY || (forceReady && i < playersReady);
		}
		PlayerPrefsX.SetBoolArray("ActivePlayers", ready );
		
		int[] victories = new int[PLAYER_NUM];
		for(int i = 0; i < PLAYER_NUM; i++) {
			victories[i] = 0;
		}
		PlayerPrefsX.SetIntArray("PlayersVictories", victories);

		Music_Script.Instance.audio.Stop();

		string nextLevel = PlayerPrefs.GetString("MultiLevel");
		// ALL starts at COSENZ; any value other than ALL or RANDOM is taken as the level name.
		if (nextLevel == "ALL") {
			nextLevel = "COSENZ";
		} else if (nextLevel == "RANDOM") {
			string lastLevel = PlayerPrefs.GetString("CurrentLevel");
			nextLevel = GUI_Service.getRandomLevel(lastLevel);
		}
		PlayerPrefs.SetString("CurrentLevel", nextLevel);
		Application.LoadLevel("LOADING");
	}


	private void DistributeColors(int takenColor) {
		List<int> usedColors = new List<int>();
		for(int i = 0; i < PLAYER_NUM; i++) {
			usedColors.Add(playerColor[i]);
		}
		for(int i = 0; i < PLAYER_NUM; i++) {
			if (playerState[i] == PlayerState.ACTIVE 
			    && takenColor == playerColor[i]) {
				for(int color = 1; color < COLOR_NUM; color++) {
					if(!usedColors.Contains(color)) {
						playerColor[i] = color;
						usedColors.Add(color);
						break;
					} 
				}
			}
		}
	}
	
	/// <summary>
	/// Builds one column: the name, a box with a bottom-anchored gauge, and a status line that
	/// shows the player's HOLD prompt until the player is READY.
	/// </summary>
	private void AddPlayerColumn(int playerNum) {
		int margin = GUI_Service.getMargin();
		int menuButtonHeight = GUI_Service.getMenuButtonHeight();
	
		string label = playerInputLabel[playerNum];

		GUILayout.BeginVertical();
		// The width leaves room for the three margin spaces OnGUI puts between columns; for
		// example, width 800 and margin 20 give (800 - 60) / 4 = 185.
		GUILayout.Label(playerLabel[playerNum], "versus", GUILayout.Width((menuRect.width - margin * 3) / PLAYER_NUM));
		
		string boxLabel = "           ";

		int stateColumn = 0;
		if (playerState[playerNum] == PlayerState.INACTIVE) {
			if (!isEveryoneReady) {
				stateColumn = 1;
			}
		} else if (playerState[playerNum] == PlayerState.ACTIVE) {
			if (playerNum == 0 
			    && playerState[1] == PlayerState.INACTIVE
			    && playerState[2] == PlayerState.INACTIVE
			    && playerState[3] == PlayerState.INACTIVE) {
			} else {
				stateColumn = 2;
			}
		} else if (playerState[playerNum] == PlayerState.READY) {
			label = GUI_Service.getString(GUI_Service.StringEnum.READY);
		}
		
		
		// The box is two button heights plus two margins, and no margin is taken off the gauge.
		float boxHeight = menuButtonHeight * 2 + margin * 2;
		
		GUILayout.Label(boxLabel, "versus_middle", GUILayout.Height(boxHeight));

		Rect box = GUILayoutUtility.GetLastRect();
		Rect gauge = new Rect();
		
		gauge.x = box.x + box.width * 0.4f;
		gauge.y = box.y;
		
		
		gauge.width = box.width * 0.2f;		
		// A counter of 5 fills half the box and 10 fills all of it.
		gauge.height = box.height * (playerCounter[playerNum] / COUNTER_MAX);
		
		gauge.y = box.yMax - gauge.height;
		
		GUI.Label(gauge, string.Empty, arrowStyle[playerColor[playerNum]]);
		GUILayout.Label(label, "versus");
		GUILayout.EndVertical();
		
	}
	
	
	/// <summary>
	/// Sets the skin on every pass; MenuEnter runs on the first GUI pass after each OnEnable.
	/// menuRect is refreshed before the columns read its width.
	/// </summary>
	private void OnGUI() {
		GUI.skin = guiSkin;
		
		if (!entered) {
			MenuEnter();
			entered = true;
		}
		
		int margin = GUI_Service.getMargin();
		
		menuRect = GUI_Service.getMenuRect();
		
		GUILayout.BeginArea(menuRect);
		GUILayout.Label(title, "standaloneTitle");
		
		// The two flexible spaces center the column row vertically between the title and the back
		// button.
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		AddPlayerColumn(0);
		GUILayout.Space(margin);
		AddPlayerColumn(1);
		GUILayout.Space(margin);
		AddPlayerColumn(2);
		GUILayout.Space(margin);
		AddPlayerColumn(3);
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(new GUIContent(buttonLabels[BTN_BACK]), "bottom_right")) {
			onClick(BTN_BACK);
		}
		// Must come directly after the button call, since it records the last layout rect.
		getButtonPos(BTN_BACK);

		GUILayout.EndHorizontal();
		addHint(false);
		buttonAnimationUpdate(mouseOverTexture, BTN_NUM);
		GUILayout.EndArea();
		
		if (selectedButtonInt != -1) {
			GUI.FocusControl(buttonLabels[selectedButtonInt]);
		}
	}
	/// <summary>
	/// GetLastRect gives the real rect only during Repaint, so other events leave buttonRect
	/// unchanged; no menuRect offset is added here.
	/// </summary>
	private void getButtonPos(int btn) {
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();
		}
	}
}
