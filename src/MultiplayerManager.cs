/*
 * Runs the local split-screen race. Start reads the player setup from PlayerPrefs, gives each
 * active slot a pair of cameras and a tinted trail, or turns the object off when there is only one
 * player. Update tracks the fastest forward speed and respawns players who fall too far through
 * ResetPlayerPosition. PlayerReachedTarget ranks finishers and stores round wins in PlayerPrefs.
 * When one racer is left it calls UpdateRank, then moves to the next level, replays this one with
 * ResetLevel, or leaves the final standings up. OnGUI picks its screen from showMenu, finalRank
 * and showMenuButtons.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MultiplayerManager : BaseMenu {
	public bool	debugActive;
	public int debugPlayerNum = 2;

	public GUISkin 				mySkin;
	public Transform[] 			players;
	public CharacterController[]playerControllers ;
	public Camera[] 			cameraBN;
	public Camera[]				cameraColori;
	public TrailRenderer[] 		trailRenderer;
	public Color[] 				colors;
	public Transform 			playerOneHands;
	public Transform 			playerOneTrail;
	public GameObject 			valoriHud;
	public Transform 			bonuses;

	public int 					minHeight 		= -200; //altezza sotto la quale tengo in vita
	public int 					deathHeight 	= -500; //altezza sotto la quale muore
	public int					respawnHeight	= 200;	//altezza di ricomparsa

	/// <summary>
	/// Static and shared by every instance. It is reset to 400 in Start and ResetLevel, and once a
	/// second Update sets it to the larger of 400 and the fastest active player's z velocity.
	/// </summary>
	[NonSerialized] public static float currentMaxSpeed = 400f;

	public Texture2D[] colorsTexture;

	private bool showMenu = false;
	private bool[] showMenuPlayer;
	private bool finalRank =false;
	private bool showMenuButtons = false;

	public Texture blackTexture;
	public Texture emptySquareTexture;
	public Texture fullSquareTexture;
	public Texture emptySquareTextureMobile;
	public Texture fullSquareTextureMobile;

	public int squaresPerLine = 4;

	/// <summary>
	/// Indices into clickAction and buttonLabels; BTN_NUM is the size of clickAction.
	/// </summary>
	private int BTN_REMATCH =0;
	private int BTN_MENU = 1;
	private int playerNum;
	private int targetVictories;
	private int BTN_NUM = 2;

	private string[] pnString ;
	private string[] posString;

	private int BTN_BUY = 1;

	/// <summary>
	/// Taken from slot 0 in Start; ResetLevel puts every active player back on this one point.
	/// </summary>
	private Vector3 playerStartPos;
	private bool[] activePlayers;
	private readonly int PLAYER_MAX = 4;
	private int[] playerVictories;
	/// <summary>
	/// Finishing position per slot, 0 for first. A value of -1 means not ranked yet, which the sort
	/// in UpdateRank relies on.
	/// </summary>
	private int[] playerRank;
	/// <summary>
	/// Slot numbers in final standing order, filled by UpdateRank; entry 0 is the match winner.
	/// </summary>
	private int[] playerOrder;

	private int[] playerColors;
	/// <summary>
	/// Last position seen above minHeight; a fallen player respawns above it.
	/// </summary>
	private Vector3[] playerLastPos;

	/// <summary>
	/// Trail time saved from slot 0 and truncated to whole seconds. It is put back on trails that
	/// were zeroed around respawns and resets.
	/// </summary>
	private int trailRendererTime;

	private bool timeOver=false;	//vero se il tempo per il buy unlock è scaduto
	private float secs=15f; //variabile dove tengo il tempo che mi interessa

	private string buyString;
	private string continueString;
	private string featureString;
	public Texture2D buyButton;
	public Texture2D continueButton;

	public Color lockedText;  // Color of text that indicates a choice is locked

	private float checkEvery; //uso per richiedere la velocità solo ogni tanto

	public override void Start () {
	
		currentMaxSpeed = 400f;

		PauseTime.canPause = true;

		// Single-player setups disable this object, so the rest of Start and later Updates do not
		// run.
		if((PlayerPrefs.GetInt("Multiplayer", 0) == 0) || 
		   (PlayerPrefs.GetInt("MultiPlayerNum") == 1) ) {
			//caso con giocatore singolo
			gameObject.SetActive(false);
		}
		else {
			playerNum = PlayerPrefs.GetInt("MultiPlayerNum", 2);
			
			//gestione grafica player specifica cosenz
			playerOneHands.gameObject.SetActive(false);
			playerOneTrail.gameObject.SetActive(true);

			valoriHud.SetActive(false);
		
			// Indexed by slot; the loops below read PLAYER_MAX entries, so the stored array must
			// hold at least four values.
			activePlayers = PlayerPrefsX.GetBoolArray("ActivePlayers"); 
			
			bonuses.gameObject.SetActive(false);
			
			if(Application.isEditor && debugActive)
				playerNum = debugPlayerNum;
			
			playerColors = PlayerPrefsX.GetIntArray("PlayersColor");
			
			playerStartPos = players[0].position;
			
			playerLastPos = new Vector3[PLAYER_MAX];

			trailRendererTime = (int)trailRenderer[0].time;

			playerRank = new int[PLAYER_MAX];
			playerControllers = new CharacterController[PLAYER_MAX];

			// i counts only active slots, so viewports are packed in order with no gap for
			// inactive slots. screenDim assumes playerNum equals that count; for example, three
			// players get width 1/3 at x = 0, 1/3 and 2/3.
			int i =0;
			Camera c = null;
			float screenDim = 1.0f/playerNum;
			bool horizontalSplit = true;
			
			// Mobile platforms other than Ouya stack the views top to bottom instead of side by
			// side.
			if((GUI_Service.isMobilePlatform() && !GUI_Service.isOuya()))
				horizontalSplit = false;

			for(int p=0; p< PLAYER_MAX; p++) {
				if(activePlayers[p]) {
					 
					players[p].gameObject.SetActive(true);

					playerControllers[p] = (CharacterController)players[p].gameObject.GetComponent(typeof(CharacterController));

					if(horizontalSplit) {
						//divido orizzontalmente

						c = cameraBN[p];
						c.rect = new Rect(screenDim * i, 0.0f, screenDim, 1.0f);
						
						c = cameraColori[p];
						c.rect = new Rect(screenDim *i , 0.0f, screenDim, 1.0f);
					}
					else {
						//divido verticalmente

						c = cameraBN[p];
						c.rect = new Rect(0.0f,screenDim *i , 1.0f , screenDim);
						// In the stacked layout, both of slot 1's cameras also get FlipCamera
						// enabled.
						if(p==1)
						    ((FlipCamera) c.GetComponent(typeof(FlipCamera))).enabled= true;
						
						c = cameraColori[p];
						c.rect = new Rect(0.0f,screenDim *i , 1.0f , screenDim);
						if(p==1)
						    ((FlipCamera) c.GetComponent(typeof(FlipCamera))).enabled= true;
					}  

					// playerColors maps each slot to an index into colors; OnGUI uses the same
					// index into colorsTexture.
					trailRenderer[p].material.color = colors[playerColors[p]];
					trailRenderer[p].material.SetColor("_Emission", colors[playerColors[p]]);
					i++;
				}
				else
					players[p].gameObject.SetActive(false);

				// Every slot, active or not, starts unranked.
				playerRank[p] = -1;
			}
			
			targetVictories = PlayerPrefs.GetInt("MultiVictories");
		
			buttonLabels = new String[]{
				GUI_Service.getString(GUI_Service.StringEnum.RESTART  ),
				GUI_Service.getString(GUI_Service.StringEnum.MENU)
			};

			buyString = GUI_Service.getString(GUI_Service.StringEnum.BUYNOW );
			continueString = GUI_Service.getString(GUI_Service.StringEnum.CONTINUE);
	
			featureString = GUI_Service.getString(GUI_Service.StringEnum.FEATURES) + Notification.price;

			pnString = new String[] {
				GUI_Service.getString(GUI_Service.StringEnum.P1),
				GUI_Service.getString(GUI_Service.StringEnum.P2),
				GUI_Service.getString(GUI_Service.StringEnum.P3),
				GUI_Service.getString(GUI_Service.StringEnum.P4)
			};
		  	
			posString = new String[] {
				GUI_Service.getString(GUI_Service.StringEnum._1ST),
				GUI_Service.getString(GUI_Service.StringEnum._2ND),
				GUI_Service.getString(GUI_Service.StringEnum._3RD),
				GUI_Service.getString(GUI_Service.StringEnum._4TH)
			};

		    clickAction = new Action[BTN_NUM];
			// Rematch zeroes the saved win counts for all four slots before resetting the level,
			// so the new match starts from zero.
			clickAction[BTN_REMATCH] = delegate {
				
				int[] vic = new int[PLAYER_MAX];
				for(int j=0;  j< PLAYER_MAX; j++)
					vic[j] = 0;
				
				PlayerPrefsX.SetIntArray("PlayersVictories", vic);
				
				StartCoroutine(ResetLevel());
				
			};
			clickAction[BTN_MENU] = delegate {

				MenuManager.firstMenu = MenuManager.Menu.MULTI;
				Fade.FadeOut("MENU_MOBILE");
				
			};

			// showMenuPlayer[p] turns true once slot p has finished or been ranked last; it blocks
			// both respawns and repeat finishes.
			showMenuPlayer = new bool[PLAYER_MAX];
			for(int p=0; p <PLAYER_MAX; p++)
				showMenuPlayer[p]=false;
			//resetto il tempo per dire sto aspettando che mi comprino la Level
			secs = 15.0f; 
		}
	}
	
	public override void Update () {

		// This block runs before the pause check, so the speed keeps updating while paused.
		checkEvery +=  Time.deltaTime;
		if(checkEvery > 1.0f) {
			//ogni secondo

			//calcolo speed in caso di AD fallito
			checkEvery=0.0f;
			currentMaxSpeed = 400f;
			for(int i=0; i< PLAYER_MAX; i++) 
				if(activePlayers[i] && (playerControllers[i].velocity.z > currentMaxSpeed))
					currentMaxSpeed = playerControllers[i].velocity.z;
		}
		if(PauseTime.paused)
			return;

		unlocked = true;

		if(showMenuButtons)
			base.Update();		

		// finalRank is set by UpdateRank once some slot reaches targetVictories.
		if(finalRank) {
			if(InputManager.GetConfirmAnyPlayer()) {
				//torna al menu se premi un pulsante
				clickAction[BTN_MENU].Invoke();
			}
				
			if(unlocked || timeOver) {	
				//caso comprato o finito il tempo
				if(InputManager.IsBuyButton() ) {
						//appare menu per livelli di bonus toccando A su pc
						showMenuButtons= true;
				}
			}
			else  {
				//caso si è ancora in tempo per comprarla
				secs-= Time.deltaTime;

				// Continue is accepted only after secs has counted down from 15 to zero.
				if(InputManager.IsContinueButton() && secs <= 0) {
					timeOver = true;
					showMenuButtons = true;
				}
			}
		}

		for(int i=0; i<PLAYER_MAX; i++) {
			if(activePlayers[i]) {
				Vector3 pos = players[i].position;
				
				// Between minHeight and deathHeight the last position stays frozen, so a respawn
				// starts from the last point above minHeight.
				if(pos.y > minHeight) {
					//sopra al minimo
					playerLastPos[i]= pos;
				}
				else { 
					
					//sotto il MinHeight
					if(pos.y < deathHeight) { 
						//MORTO
						
						if(!showMenuPlayer[i]) { 
							//se non ho ancora mostrato il menu e il player muore sometto
							
							//bug #650 workaround
							trailRenderer[i].time = 0.0f;
							
							// StartCoroutine runs ResetPlayerPosition up to its first yield at
							// once, lifting the player to respawnHeight, so the next frame does
							// not start a second reset.
							StartCoroutine(ResetPlayerPosition(i));
							
						}
					}
				}
			}
			
		} //for GameObject player
	}
	
	public override IEnumerator PlayerReachedTarget(Transform player) {
		// Stays -1 if the transform matches none of players, so callers must pass one of the
		// player transforms.
		int playerIndex=-1 ;

		for(int i=0; i< PLAYER_MAX; i++) {
			if(player==players[i]) {
				playerIndex = i;
				break;
			}
		}

		// Repeat calls for a player who already finished do nothing.
		if(showMenuPlayer[playerIndex])
			yield break;   //il giocatore ha già raggiunto il goal

		showMenu = true;		
		showMenuPlayer[playerIndex] = true;
	
		int finishedPlayers =0;
		for(int p=0; p< PLAYER_MAX; p++)
			if(activePlayers[p] && showMenuPlayer[p])
				finishedPlayers++;

		// Finished active players minus one gives a 0-based place: the first finisher gets 0, the
		// second 1.
		playerRank[playerIndex] = finishedPlayers - 1;
	
		playerVictories= PlayerPrefsX.GetIntArray("PlayersVictories"); //ottengo le vittorie

		//incremento vittorie per il giocatore, -> me per ma 
		int wins=0;

		// Only the first finisher of a round earns a win, and it is written back to PlayerPrefs at
		// once.
		if(finishedPlayers==1) {
			playerVictories[playerIndex] ++;
			PlayerPrefsX.SetIntArray("PlayersVictories", playerVictories);
		}

		//ripristino il trail time di tutti
		for(int p=0; p< PLAYER_MAX; p++)
			trailRenderer[p].time = 0.0f;
		
		//Check if all the players have reached the target
		if(finishedPlayers == playerNum - 1) {

			// The round ends when one racer is left, who is marked finished and ranked last. With
			// three players, the second finisher makes finishedPlayers 2, so the third gets rank
			// 2; with two players, the first finisher ends the round.
			for(int p=0; p< PLAYER_MAX; p++) {
				if(activePlayers[p] && !showMenuPlayer[p] ) {
					showMenuPlayer[p] = true;
					playerRank[p] = finishedPlayers;
				}
			}
		
			// Pausing stays blocked through the 5-second wait; ResetLevel turns it back on.
			PauseTime.canPause = false;
			
			//Wait for the other players to reach the target
			yield return new WaitForSeconds(5.0f);

			UpdateRank();
			
			if(finalRank == false) {
				//resetto per la prossima
				bool bonusLevelUnlocked = GUI_Service.isBonusLevelUnlocked();
			  
			  	// nextLevel starts as COSENZ, so a current level missing from the switch also
			  	// leads there.
			  	string current = PlayerPrefs.GetString("CurrentLevel");
				string nextLevel = "COSENZ";

				// ALL walks a fixed order and goes past MOSCOVA to BONUS only when it is unlocked.
				// RANDOM asks GUI_Service for a level. Any other value replays the same level in
				// place through ResetLevel and keeps the saved wins.
				string level = PlayerPrefs.GetString("MultiLevel");

				if(level == "ALL") {
					//modalita "Tutti i livelli"
	
	
					switch(current) {
					case "COSENZ":
						nextLevel = "CAVOUR";
						break;
					case "CAVOUR":
						nextLevel = "CAIROLI";
						break;
					case "CAIROLI":
						nextLevel = "CADORNA";
						break;
					case "CADORNA":
						nextLevel = "CARDUCCI";
						break;
					case "CARDUCCI":
						nextLevel = "BANDENERE";
						break;
					case "BANDENERE":
						nextLevel = "MOSCOVA";
						break;
					case "MOSCOVA":
					  	if(bonusLevelUnlocked) {
							nextLevel = "BONUS";
						}
						else {
							//level attuale è l'ultimo
							nextLevel = "COSENZ";
						}
						break;
					case "BONUS" : 
						nextLevel = "COSENZ";
						break;
					}
					
					PlayerPrefs.SetString("CurrentLevel", nextLevel);

					Fade.FadeOut("LOADING");
				}
				else if(level == "RANDOM") {
					//modalità random
					nextLevel = GUI_Service.getRandomLevel(current);
					PlayerPrefs.SetString("CurrentLevel", nextLevel);
					
					Fade.FadeOut("LOADING");
				}
				else 
					StartCoroutine(ResetLevel());
			}
		}
	}
	
	/// <summary>
	/// Waits 3 seconds before listening, then checks every frame until any player confirms.
	/// </summary>
	public override IEnumerator ReturnToMenu() {
		yield return new WaitForSeconds (3.0f);
		
		while(true) {
			
			if(InputManager.GetConfirmAnyPlayer()) {
				Fade.FadeOut("MENU_MOBILE");
				break;
			}
			
			yield return null;
		}
	}


	public override void UpdateRank() {
		finalRank = false;
		
		playerOrder = new int[PLAYER_MAX];

		// Every slot, active or not, is checked, so a targetVictories of 0 or less ends the match
		// on the first round.
		for(int pl=0; pl< PLAYER_MAX; pl++)
			if(playerVictories[pl] >= targetVictories)
				finalRank = true;
		
		if(finalRank) {
			PlayerPrefs.SetInt("multiComplete", 1);
			// Ranks are cleared so that the sort below can find unplaced slots by their -1.
			for(int pl=0; pl< PLAYER_MAX; pl++)
				playerRank[pl]=-1;

			PauseTime.canPause = false;
			
			//Ordina array per capire chi ha vinto
			UnityScript.Lang.Array playerVictoriesCopy = new UnityScript.Lang.Array( playerVictories);
			// Sorted ascending, so reading from the end gives win counts from highest down.
			playerVictoriesCopy.Sort();
			
			//Sort players for rank
			int posIndex = 0;
			// For each of the playerNum highest counts, every unranked active slot with that count
			// takes the same position, and posIndex moves past them. Ties therefore share a rank
			// but get separate entries in playerOrder. Example: wins {3,1,3,0}, slots 0-2 active,
			// playerNum 3. The sorted copy is {0,1,3,3}. The first 3 places slots 0 and 2 at rank
			// 0, the second 3 finds none left, and 1 places slot 1 at rank 2, so the order is
			// {0,2,1}.
			for(int i =0; i< playerNum; i++) {
				object value = playerVictoriesCopy[PLAYER_MAX -1-i];
				int position = posIndex;
				for(int p=0; p < PLAYER_MAX ; p++) {
					if(activePlayers[p] && object.Equals(value, playerVictories[p]) &&playerRank[p]==-1) {
						playerRank[p] = position;
						playerOrder[posIndex] = p;
						posIndex++;
					}
				}
				
			}
	   }
	}
	
	public override IEnumerator ResetPlayerPosition(int index) {
		GameObject player = players[index].gameObject;	
		
		// Clears velocity and jump state and sets gravity1 to 150, the same reset that ResetLevel
		// applies.
		CharacterMotor motor = (CharacterMotor)player.GetComponent(typeof(CharacterMotor));
		
		motor.gravity1 = 150;
		motor.SetVelocity(Vector3.zero);
		motor.jumping.jumping = false;
		motor.jumping.holdingJumpButton = false;
		
		Transform playerTransform = player.transform;
		playerTransform.position = playerLastPos[index];
		
		Vector3 position = playerTransform.position;
		position.y = respawnHeight;
		playerTransform.position = position;
		
		//va giù fino a fermarsi su un ostacolo
		int layerMask = 1<<LayerMask.NameToLayer("BONUS");
		layerMask|=1<<LayerMask.NameToLayer("COMPLEX");
		layerMask|= (1<<2); //ignore raycast
		layerMask = ~layerMask;
		RaycastHit hit= new RaycastHit();

		// With no ground within 1000 units below, the player moves 100 units forward along z and
		// casts again, all within this frame.
		while(! Physics.Raycast(playerTransform.position, Vector3.down,out hit, 1000, layerMask)) {
			position = playerTransform.position;
			position.z = playerTransform.position.z + 100;
			playerTransform.position = position;
		}
		
		position = playerTransform.position;
		// Leaves the player 100 units above the surface that was hit.
		position.y = hit.point.y + 100;
		playerTransform.position = position;
		
		if(SonicBoom.lastSpeed != null)
			SonicBoom.lastSpeed[index] = 0;

		Camera camera = cameraBN[index];
		if(camera != null) {
			// Rewind, Sample and Stop leave the camera animation posed at its first frame and not
			// playing.
			camera.animation.Rewind();
			camera.animation.Sample();
			camera.animation.Stop();
		}
		
		// The trail keeps zero time until the frame after the move, so the jump is not drawn as
		// part of the trail.
		yield return null;
		
		//Mostro scia
		trailRenderer[index].time = trailRendererTime;
	}
	
	public override IEnumerator ResetLevel() {

		// Clears the countdown and all menu flags, so OnGUI draws nothing until the next finish.
		timeOver = false;
		secs=15.0f;

		showMenu = false;
		finalRank = false;
		showMenuButtons = false;
		
		currentMaxSpeed = 400f;
		
		
		for(int p =0; p< PLAYER_MAX; p++) {  
			if(activePlayers[p]) {
				showMenuPlayer[p] = false;
				
				cameraBN[p].enabled = true;
				cameraColori[p].enabled = true;
			
				GameObject player = players[p].gameObject;	
			
				CharacterMotor motor = (CharacterMotor)player.GetComponent(typeof(CharacterMotor));
			
				motor.gravity1 = 150;
				motor.SetVelocity(Vector3.zero);
				motor.jumping.jumping = false;
				motor.jumping.holdingJumpButton = false;
				
				player.transform.position = playerStartPos;

				Camera camera = cameraBN[p];
				if(camera != null) {
					camera.animation.Rewind();
					camera.animation.Sample();
					camera.animation.Stop();
				}
				// SonicBoom.gold is a single static value, cleared once per active slot.
				SonicBoom.gold = 0;
				players[p].gameObject.SetActive(true);
			}
		}
		
		yield return null;
		
		//support invisible bug
	    for(int p =0; p< PLAYER_MAX; p++) {
		
			if(activePlayers[p])
				trailRenderer[p].time = trailRendererTime;		
		}

		// Re-enables the pausing that PlayerReachedTarget and UpdateRank switched off.
		PauseTime.canPause = true;
	}
	
	public override void OnGUI()
	{	
		
		// Three screens, checked in order: rematch and menu buttons, final standings, then
		// per-round results.
		if(showMenu && !PauseTime.paused)
		{	
			GUI.skin = mySkin;

			int buttonWidth = GUI_Service.getMenuButtonWidth();
			float buttonHeight = GUI.skin.button.fixedHeight;

			int lefter = (Screen.width/2) - (buttonWidth/2); 
			float menuTop = GUI_Service.getMenuRect(8).y;
			float topMargin = GUI_Service.getMargin();
			int currentLine = 0;
			
			if(showMenuButtons) {
				// Naming each button by its label lets the focus call below select it by the same
				// string.
				GUI.SetNextControlName(buttonLabels[BTN_REMATCH]);
				if(GUI.Button(new Rect(lefter, menuTop +currentLine* buttonHeight + currentLine*topMargin, buttonWidth, buttonHeight), buttonLabels[BTN_REMATCH], "button_white") )
					clickAction[BTN_REMATCH]();
				
				currentLine ++;
				
				GUI.SetNextControlName(buttonLabels[BTN_MENU]);
				if(GUI.Button(new Rect(lefter, menuTop +currentLine* buttonHeight + currentLine*topMargin, buttonWidth, buttonHeight), buttonLabels[BTN_MENU], "button_white")) 
					clickAction[BTN_MENU]();
				

				// selectedButtonInt indexes buttonLabels; -1 leaves focus unchanged.
				if(selectedButtonInt != -1)
					GUI.FocusControl(buttonLabels[selectedButtonInt]);

			}
			else if(finalRank) {
				// Final standings use wider buttons, one row per place, spaced two button heights
				// apart.
				buttonWidth =(int)(buttonWidth * 1.5f);
				lefter = (Screen.width/2) - (buttonWidth/2); 
				GUIStyle gs = GUI.skin.GetStyle("newscore"); 
				// The shared newscore style is changed in place, so its background and text colour
				// are saved here and restored after the last row.
				Texture2D originalTexture = gs.normal.background;
				Color originalTextColor = gs.normal.textColor;
				gs.normal.textColor = Color.black;

				// playerOrder holds player slots: the name comes from the slot, the colour texture
				// from the colour that slot's player chose.
				gs.normal.background = colorsTexture[playerColors[playerOrder[0]]];
				GUI.Button(new Rect(lefter,menuTop,buttonWidth, buttonHeight), pnString[playerOrder[0] ] + " " + GUI_Service.getString(GUI_Service.StringEnum.WINNER), "newscore" );
			
				currentLine=2;

				gs.normal.background = colorsTexture[playerColors[playerOrder[1]]];
				GUI.Button(new Rect(lefter,menuTop + currentLine*buttonHeight + currentLine*topMargin,buttonWidth, buttonHeight), pnString[playerOrder[1] ] + " " 
				           + GUI_Service.getString(GUI_Service.StringEnum._2ND) + " " + GUI_Service.getString(GUI_Service.StringEnum.PLACE), "newscore" );
			
				currentLine +=2;

				// The third and fourth rows appear only with three or four players.
				if(playerNum >2) {
					gs.normal.background = colorsTexture[playerColors[playerOrder[2]]];
					GUI.Button(new Rect(lefter,menuTop + currentLine*buttonHeight + currentLine*topMargin,buttonWidth, buttonHeight), pnString[playerOrder[2] ] + " " 
					           + GUI_Service.getString(GUI_Service.StringEnum._3RD ) + " " + GUI_Service.getString(GUI_Service.StringEnum.PLACE), "newscore" );
				
					currentLine +=2;
				}
				
				if(playerNum >3) {
					gs.normal.background = colorsTexture[playerColors[playerOrder[3]]];
					GUI.Button(new Rect(lefter,menuTop + currentLine*buttonHeight + currentLine*topMargin,buttonWidth, buttonHeight), pnString[playerOrder[3] ] + " " 
					           + GUI_Service.getString(GUI_Service.StringEnum._4TH) + " " + GUI_Service.getString(GUI_Service.StringEnum.PLACE), "newscore" );
					
					currentLine +=2;
				}
				gs.normal.background = originalTexture;
				gs.normal.textColor = originalTextColor;
			}
			else {
				
				//mostro menù di sistesa

				squaresPerLine = 8;

				GUIStyle gs = GUI.skin.GetStyle("newscore"); 
				Texture2D originalTexture = gs.normal.background;
				Color originalTextColor = gs.normal.textColor;
				
				buttonWidth = GUI_Service.getMenuButtonWidth();
				// Each active slot gets a column Screen.width/playerNum wide, and lefter centres a
				// button in the first column. For example, at 1280 wide with two players and a 300
				// button, columns are 640 and lefter is 320 - 150 = 170.
				int slotWidth = Screen.width/playerNum;
				lefter =  (Screen.width/(2*playerNum)) - (buttonWidth/2); 
				// Eight squares plus seven gaps fill the button width; with width 300 and margin
				// 10, each square is (300 - 70)/8 = 28.75.
				float squareWidth = (buttonWidth - topMargin* (squaresPerLine-1))/squaresPerLine;
				
				int pn=0;

				for(int p=0; p< PLAYER_MAX; p++) {
					if(activePlayers[p]) { 
						if(showMenuPlayer[p]) {
							currentLine = playerRank[p];
							GUI.Button(new Rect(lefter + slotWidth*pn ,menuTop+currentLine*buttonHeight+currentLine*topMargin,buttonWidth,buttonHeight), posString[playerRank[p] ] + " " +pnString[p]);
							
							gs.normal.background = colorsTexture[playerColors[p]];
							gs.normal.textColor = Color.black;
							GUI.Label(new Rect(lefter + slotWidth*pn,menuTop+4*buttonHeight+4*topMargin,buttonWidth,buttonHeight), currentLine == 0 ? GUI_Service.getString(GUI_Service.StringEnum.YOU_WIN ) : GUI_Service.getString(GUI_Service.StringEnum.YOU_LOSE ), "newscore");
								
							
							gs.normal.background = originalTexture;
							gs.normal.textColor = originalTextColor;

							// Centres one row of targetVictories squares. With the numbers above
							// and 3 wins needed, the row is 3*38.75 - 10 = 106.25 wide, leaving
							// about 96.9 on each side.
							float spaceMargin = buttonWidth - ((squareWidth + topMargin)*targetVictories - topMargin);
							spaceMargin /=2; //centro
							
							for(int k=0; k< targetVictories; k++) {
								
								// Square k goes to row 6 + k/8, column k%8, and is drawn full when
								// the slot's wins exceed k.
								int line = 6+ k/squaresPerLine;

								GUI.Label(new Rect(spaceMargin + lefter + slotWidth*pn + (topMargin + squareWidth)*(k%squaresPerLine) ,  menuTop + line  *buttonHeight+line*topMargin,squareWidth,squareWidth), playerVictories[p] <= k ? emptySquareTextureMobile : fullSquareTextureMobile, "multiplayerSquare");
							}
						}
						
						// pn advances for every active slot, finished or not, so each slot keeps
						// its own column.
						pn= pn+1;
					}
				
				} //for playerSpawned
			 } //else showMenuPlayer
		   } //if showMenu
		} //function
	
	}
