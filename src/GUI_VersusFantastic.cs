/*
 * Runs a join-and-hold lobby for up to four players and then launches a match. Update polls
 * InputManager every frame. Releasing the button joins an inactive player, holding fills that
 * player's counter until the player is ready, and five idle seconds drop an active player. When
 * nobody is merely active and at least one player is ready, a countdown runs and NextLevel writes
 * the match settings to PlayerPrefs and loads the LOADING scene; a single ready player gets
 * ENDLESS1 instead. OnGUI draws an overlay from the state Update leaves, and the overlay hides
 * itself after a stretch with no presses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUI_VersusFantastic : GUI_MenuBase {
	public GUISkin guiSkin;
	public string startingIn = "STARTING GAME IN";
	public string starting1PlayerIn = "STARTING SINGLE PLAYER GAME IN";

	public int startInSeconds = 3;
	public int menuDisappearCounter = 10;

	/// <summary>
	/// GUI styles indexed by playerColor, so index 0 is for a player with no color and 1 to 4
	/// belong to joined players.
	/// </summary>
	private string[] arrowStyle = { "versus_arrow0", "versus_arrow1", "versus_arrow2", "versus_arrow3", "versus_arrow4"};

	/// <summary>
	/// Per-player hold gauge: rises by COUNTER_SPEED per second while held, falls back to
	/// COUNTER_MIN when released, and a value at or above COUNTER_MAX means READY.
	/// </summary>
	private float[] playerCounter;
	private PlayerState[] playerState;
	private int[] playerColor;
	private float[] playerTimer;
	/// <summary>
	/// Colors of players currently READY; Update adds a color when a player reaches READY and
	/// removes it when that player drops back to ACTIVE.
	/// </summary>
	private List<int> takenColors;
	private string[] playerLabel;

	private bool isEveryoneReady = false;

	private const int PLAYER_NUM = 4;
	private const int COLOR_NUM = 5;
	private const int BTN_NUM = 0;
	
	/// <summary>
	/// At 10 per second, climbing from the floor of 5 to the ceiling of 10 takes about half a
	/// second of holding.
	/// </summary>
	private const float COUNTER_MAX = 10;
	private const float COUNTER_MIN = 5;
	private const float COUNTER_SPEED = 10;

	private string howto = "- Hold one button to start single player\n- Hold multiple to start versus\n- Don't touch any button to return to menu";
	private string instructions = "\n+ Hold to run\n+ Release to jump\n+ Hold again to land";
	public GameObject fotonicaLogo;

	public GUI_Service guiService;
	
	void Start ()
	{
		selectedButtonInt = -1;
		// Clears the saved level rotation so getRandomLevel begins a fresh cycle each time this
		// menu starts.
		PlayerPrefs.DeleteKey("randomLevels");
		
		backAction = ()=>{ 
			MenuManager.SetMenu(MenuManager.Menu.MAIN) ;};
		playerCounter = new float[PLAYER_NUM];
		playerState = new PlayerState[PLAYER_NUM];
		playerState[0] = PlayerState.INACTIVE;
		playerState[1] = PlayerState.INACTIVE;
		playerState[2] = PlayerState.INACTIVE;
		playerState[3] = PlayerState.INACTIVE;
		lastPressed = new float[PLAYER_NUM];
		playerColor = new int[PLAYER_NUM];
			for(int i = 0; i < PLAYER_NUM; i++) {
			playerColor[i] = 0;
		}
		playerTimer = new float[PLAYER_NUM];

		// BTN_NUM is 0, so these button arrays are empty and this menu has no clickable buttons.
		buttonRect = new Rect[BTN_NUM];
		
		
		selectTextureWidht = new float[BTN_NUM];
		clickAction = new Action[BTN_NUM];
		menuButtonWidth = GUI_Service.getMenuButtonWidth();

		takenColors = new List<int>();
		playerLabel = new string[] {
			GUI_Service.getString(GUI_Service.StringEnum.P1),
			GUI_Service.getString(GUI_Service.StringEnum.P2),
			GUI_Service.getString(GUI_Service.StringEnum.P3),
			GUI_Service.getString(GUI_Service.StringEnum.P4)
			};

		for(int i = 0; i < BTN_NUM; i++) {
			selectTextureWidht[i] = 0;
		}
		clickAction = new Action[BTN_NUM];
		// Forces a fixed versus setup on every start: random levels, difficulty 1, three
		// victories, and English text through guiService. NextLevel later reads MultiLevel back.
		PlayerPrefs.SetInt("Multiplayer", 1);
		PlayerPrefs.SetString("MultiLevel", "RANDOM");
		PlayerPrefs.SetInt("MultiDifficulty", 1);
		PlayerPrefs.SetInt("Difficulty", 1);
		PlayerPrefs.SetInt("MultiVictories", 3);
		PlayerPrefs.SetInt("FAMenuShow", 1);
		PlayerPrefs.SetInt("Language", (int)SystemLanguage.English);
		guiService.changeLanguage(SystemLanguage.English);

		upperLabel = howto;
		startInCounter = startInSeconds;

	}
	/// <summary>
	/// Static, so one value is shared by every instance and survives scene loads; Update toggles it
	/// and OnGUI draws nothing while it is false.
	/// </summary>
	private static bool showPlayerGUI;

	private enum PlayerState {
		INACTIVE = 0,
		ACTIVE = 1,
		READY = 2
	}
	private float[] lastPressed;

	private int playersReady;
	private int playersActive;
	private float startInCounter;
	private string upperLabel;

	public Texture2D shadeTexture;
	public float shadeAlpha = 0.7f;

	void Update() {
		base.Update();
	
		// The first confirm from any player reveals the overlay and restarts every player's idle
		// clock, so the hide check at the end of Update does not fire at once.
		if (!showPlayerGUI && InputManager.GetConfirmAnyPlayer()) {
			lastPressed[0] = Time.realtimeSinceStartup;
			lastPressed[1] = Time.realtimeSinceStartup;
			lastPressed[2] = Time.realtimeSinceStartup;
			lastPressed[3] = Time.realtimeSinceStartup;
			showPlayerGUI = true;
			PlayerPrefs.SetInt("FAMenuShow", 0); 
		}


		playersReady = 0;
		playersActive = 0;
		// Smallest idle time over all four players this frame; it stays infinite once
		// isEveryoneReady freezes the loop.
		float timeSinceLastPress = Mathf.Infinity;
		for(int i = 0; i < PLAYER_NUM; i++) {

			// After the countdown finishes, isEveryoneReady freezes all per-player state, while
			// the tally below still counts the final READY set.
			if (!isEveryoneReady) {
				if (playerState[i] != PlayerState.INACTIVE  && InputManager.GetConfirm(i)) {
					lastPressed[i] = Time.realtimeSinceStartup;
					// The counter can overshoot COUNTER_MAX by one frame's step; for example 9.9
					// plus 0.16 gives 10.06, which still counts as full.
					if (playerCounter[i] < COUNTER_MAX) {
						playerCounter[i] += COUNTER_SPEED * Time.deltaTime;
					}
				} else {
					// Released or inactive players decay to COUNTER_MIN; a fresh counter of 0 is
					// snapped straight up to 5 on its first frame.
					if (playerCounter[i] > COUNTER_MIN) {
						playerCounter[i] -= COUNTER_SPEED * Time.deltaTime;
					} else {
						playerCounter[i] = COUNTER_MIN;
					}
				}


				if (playerState[i] != PlayerState.INACTIVE) {	// se attivo
					// READY lasts only while the button is held: the first released frame takes
					// the counter below COUNTER_MAX and the player is ACTIVE again.
					if (playerCounter[i] < COUNTER_MAX) {	// e il contatore < max
						if (playerState[i] == PlayerState.READY) {	// ed era pronto
							takenColors.Remove(playerColor[i]);
						}
						playerState[i] = PlayerState.ACTIVE;	// è attivo 
					} else {		// se il contatore è a max
						playerState[i] = PlayerState.READY;	// è pronto
						if(!takenColors.Contains(playerColor[i])) {
							takenColors.Add(playerColor[i]);
						}
					}
				}
				// Joining happens on button release, after the counter step has already run, so
				// the join press never fills the gauge. Color i+1 gives player 0 color 1, and so
				// on.
				if (playerState[i] == PlayerState.INACTIVE && InputManager.GetConfirmUp(i)) {
					lastPressed[i] = Time.realtimeSinceStartup;
					playerState[i] = PlayerState.ACTIVE;
					playerColor[i] = i + 1;
				}
				// Only ACTIVE players time out, because READY players are holding and keep
				// refreshing lastPressed.
				if (playerState[i] == PlayerState.ACTIVE && Time.realtimeSinceStartup - lastPressed[i] > 5) {
					playerState[i] = PlayerState.INACTIVE;
					playerColor[i] = 0;
				}

				if(Time.realtimeSinceStartup - lastPressed[i] < timeSinceLastPress) {
					timeSinceLastPress = Time.realtimeSinceStartup - lastPressed[i];
				}
			} 
			if (playerState[i] == PlayerState.READY) {
				playersReady++;
			} else if (playerState[i] == PlayerState.ACTIVE) { 
				playersActive++;
			}
		}
		// The countdown needs every joined player to be READY, and any ACTIVE player resets it.
		// Example: with 3 seconds and 0.6 elapsed, CeilToInt(2.4) shows 3.
		if (playersActive == 0 && playersReady > 0) {
			if (playersReady == 1) {
				upperLabel = starting1PlayerIn + " " + Mathf.CeilToInt(startInCounter);
			} else {
				upperLabel =  startingIn + " " + Mathf.CeilToInt(startInCounter);
			}
			startInCounter -= Time.deltaTime;
			if (startInCounter <= 0) {
				startInCounter = 0;
				// This guard makes NextLevel run once, even though this branch is reached again on
				// later frames.
				if (!isEveryoneReady) {
					NextLevel(playersReady);
				}
				isEveryoneReady = true;
			}
		} else {
			upperLabel = howto;
			startInCounter = startInSeconds;
		}
		// Hides the overlay after menuDisappearCounter seconds with no press from anyone, which is
		// more than 10 seconds with the default.
		if(timeSinceLastPress > menuDisappearCounter && !isEveryoneReady) {
			showPlayerGUI = false;
			PlayerPrefs.SetInt("FAMenuShow", 1); 
		}
	}
	
	/// <summary>
	/// Publishes the lobby result to PlayerPrefs and loads the LOADING scene. Colors are stored
	/// zero-based, so player 0 with color 1 is saved as 0 and an unjoined player as -1. With
	/// forceReady, the first playersReady slots count as active along with any READY ones.
	/// Victories start at zero for all four slots.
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


		string nextLevel = PlayerPrefs.GetString("MultiLevel");
		// ALL begins at COSENZ, RANDOM draws from the saved rotation, and any other value is used
		// unchanged as a level name.
		if (nextLevel == "ALL") {
			nextLevel = "COSENZ";
		} else if (nextLevel == "RANDOM") {
			string lastLevel = PlayerPrefs.GetString("CurrentLevel");
			nextLevel = getRandomLevel(lastLevel);
		}
		// A lone ready player gets ENDLESS1 regardless of the level chosen above, though a RANDOM
		// draw has already advanced the saved rotation.
		if (playersReady == 1) {
			nextLevel = "ENDLESS1";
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
	/// Draws one player's column: a name header a quarter of menuRect wide (rounded up), a box
	/// holding a vertical gauge, and a status line.
	/// </summary>
	private void AddPlayerColumn(int playerNum) {
		int margin = GUI_Service.getMargin();
		string label = string.Empty;

		GUILayout.BeginVertical();
		GUILayout.Label(playerLabel[playerNum], "button_overlay", GUILayout.Width(Mathf.Ceil(menuRect.width / PLAYER_NUM)));

		string boxLabel = "           ";
		int stateColumn = 0;
		// READY players also show the hold text while startInCounter is above zero, which stays
		// true until the countdown runs out. The one-player hint appears when exactly one player
		// has joined.
		if (playerState[playerNum] == PlayerState.INACTIVE) {
			if (!isEveryoneReady) {
				label = "join";
				stateColumn = 1;
			}
		} else if (playerState[playerNum] == PlayerState.ACTIVE || startInCounter > 0) {

		if (playersActive + playersReady == 1) {
				label = GUI_Service.getString(GUI_Service.StringEnum.HOLD_O) + " (1 player)";
			} else {
				label = GUI_Service.getString(GUI_Service.StringEnum.HOLD_O);
				stateColumn = 2;
			}
		} else if (playerState[playerNum] == PlayerState.READY) {
			label = GUI_Service.getString(GUI_Service.StringEnum.READY);
		}


		float boxHeight = GUI_Service.getMenuButtonHeight() * 6;
		GUILayout.Label(boxLabel, "versus_middle", GUILayout.MaxHeight(boxHeight));
		
		Rect box = GUILayoutUtility.GetLastRect();
		Rect gauge = new Rect();
		
		gauge.x = box.x + box.width * 0.4f;
		gauge.y = box.y;
		
		
		gauge.width = box.width * 0.2f;		
		// Gauge height scales with the counter and is anchored to the bottom of the box: at the
		// floor of 5 it is half the box less the margin, and at 10 it is the full box less the
		// margin.
		gauge.height = box.height * (playerCounter[playerNum] / COUNTER_MAX) - margin;
		
		gauge.y = box.yMax - gauge.height;
		
		// The player's color picks the arrow style; an unjoined player uses index 0.
		GUI.Label(gauge, string.Empty, arrowStyle[playerColor[playerNum]]);
		GUILayout.Label(label, "button_overlay");
		GUILayout.EndVertical();

	}
	
	
	/// <summary>
	/// Draws only while showPlayerGUI is set. The shade is drawn at reduced alpha, and alpha is
	/// then set back to 1 so later controls are opaque.
	/// </summary>
	private void OnGUI() {
		if(showPlayerGUI) {
			int margin = GUI_Service.getMargin();
			int menuButtonHeight = GUI_Service.getMenuButtonHeight();

			Color c = GUI.color;
			c.a = shadeAlpha;
			GUI.color = c;
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), shadeTexture);
			c.a = 1f;
			GUI.color = c;
			
			GUI.skin = guiSkin;
			
			// menuRect is recomputed on every GUI pass, and AddPlayerColumn reads it for column
			// widths, so this must come before the columns.
			menuRect = GUI_Service.getMenuRect(8);
			
			GUILayout.BeginArea(menuRect);
			GUILayout.Label(upperLabel,"button_overlay", GUILayout.Height(menuButtonHeight * 2));
			GUILayout.BeginHorizontal();
			GUILayout.EndHorizontal();		
			GUILayout.Space(margin);
			
			GUILayout.BeginHorizontal();
			AddPlayerColumn(0);
			AddPlayerColumn(1);
			AddPlayerColumn(2);
			AddPlayerColumn(3);
			GUILayout.EndHorizontal();
			
			GUILayout.Label(instructions ,"button_overlay", GUILayout.Height(menuButtonHeight * 2));
			GUILayout.EndArea();
		}
	}


	
	private void getButtonPos(int btn) {
		if (Event.current.type == EventType.Repaint) {
			buttonRect[btn] = GUILayoutUtility.GetLastRect();

			buttonRect[btn].x += menuRect.xMin;
			buttonRect[btn].y += menuRect.yMin;
		}
	}
	
	
	/// <summary>
	/// Picks the next level from a rotation saved under randomLevels; each call removes its pick,
	/// and later calls draw from what is left. With no saved rotation, it builds the six-level list
	/// without last, picks one, then puts last back so it can come up later. Example: last is
	/// CAVOUR, five remain, one is picked, CAVOUR is added back and five are saved. Once the list
	/// empties, the key is deleted and the next call starts over.
	/// </summary>
	private static string getRandomLevel(string last) {
		ArrayList allLevels = new ArrayList();
		
		string[] rotation = PlayerPrefsX.GetStringArray("randomLevels");
		if (rotation.Length == 0) {
			allLevels.Add("COSENZ");
			allLevels.Add("CAIROLI");
			allLevels.Add("CADORNA");
			allLevels.Add("CAVOUR");
			allLevels.Add("BANDENERE");
			allLevels.Add("MOSCOVA");
			allLevels.Remove(last);
		} else {
			for (int i = 0; i < rotation.Length; i++) {
				allLevels.Add(rotation[i]);	
			}
		}
		// Random.Range with int arguments excludes the upper bound, so the index is valid for a
		// non-empty list.
		int index = UnityEngine.Random.Range(0, allLevels.Count);
		
		string nextLevel = allLevels[index] as string;
		
		allLevels.Remove(nextLevel);
		if(rotation.Length == 0){
			allLevels.Add(last);
		}
		
		rotation = allLevels.ToArray(typeof(string)) as string[];
		

		
		if (allLevels.Count == 0) {
			PlayerPrefs.DeleteKey("randomLevels");
		} else {
			PlayerPrefsX.SetStringArray("randomLevels", rotation);
		}
		
		
		return nextLevel;
	}
}
