/*
 * Turns keyboard, mouse and touch input into per-frame action flags for one player. actiondown is
 * set on a fresh press, action while input is held and the game is not paused, and actionup for
 * one frame after a hold ends. Start picks single or split mode from stored preferences and
 * computes this player's half of the screen. Update then reads input through InputManager, and in
 * split touch mode it also reads touches inside that half. Mouse or touch presses on the pause
 * button rect are ignored, and autorun overrides everything with a permanent hold.
 */
using UnityEngine;

[System.Serializable]
public class NewCon : MonoBehaviour
{
	public bool actionup;
	public bool actiondown;
	public bool action;
	/// <summary>
	/// checkdown remembers that action was true last frame, which is how actionup is detected.
	/// </summary>
	public bool checkdown;
	public bool menu;

	public bool autorun;

	public int playerNum;

	private bool singleplayer=true;

	private Rect pauseRect;
	private bool isTouchScreen;

	public Rect playerTouchArea;

	public virtual void  Start ()
	{
		// Single mode applies when Multiplayer is 0 (also the default) or when MultiPlayerNum is
		// 1.
		singleplayer=PlayerPrefs.GetInt("Multiplayer",0)==0 || PlayerPrefs.GetInt("MultiPlayerNum")==1;

		isTouchScreen = GUI_Service.isMobilePlatform() && !GUI_Service.isOuya();
		// Screen input uses a bottom-left origin, so playerNum 0 gets the lower half and 1 the
		// upper half. In landscape the rect uses Screen.height as its width and Screen.width/2 as
		// its height; for example, with width 1920, player 1 starts at y 960.
		if (GUI_Service.isLandscape()) playerTouchArea = new Rect(0, (Screen.width/2) * playerNum, Screen.height, Screen.width/2);
		else playerTouchArea = new Rect(0, (Screen.height/2) * playerNum, Screen.width, Screen.height/2);
	}

	public virtual void  Update ()
	{
		// While any of these buttons is held, the flags keep last frame's values; only autorun
		// below still applies.
		if (!Input.GetButton("Restart") && !Input.GetButton("Pause") && !Input.GetButton("Mute") && !Input.GetButton("Quit")) {
			bool touched = false;
			bool isPressed = false;
			bool isKeyboard = false;

			if (singleplayer)
			{
				touched = InputManager.anyKeyDown(0);
				isPressed = InputManager.anyKey(0);
				// isKeyboard here marks a mouse click, so the pause-rect filter below applies to
				// it.
				isKeyboard = Input.GetMouseButtonDown(0);
			}
			else
			{
				touched = InputManager.isKeyDown(playerNum);
				isPressed = InputManager.isKeyPressed(playerNum);

				if (isTouchScreen)
				{
					// In the editor the mouse stands in for a finger, but only inside this
					// player's area.
					if (Application.isEditor)
					{
						Vector2 posMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

						if (playerTouchArea.Contains(posMousePos))
						{
							isKeyboard = Input.GetMouseButtonDown(0);
							touched = isKeyboard;
							isPressed = Input.GetMouseButton(0);
						}
					}
					else if (Input.touchCount > 0) {
						foreach (Touch currentTouch in Input.touches) 
						{
							Vector2 posTouch = currentTouch.position;

							// Touch positions with x below zero are shifted right by Screen.width,
							// and those above the screen are shifted down by Screen.height, before
							// the area test.
							if (posTouch.x < 0) posTouch.x += Screen.width;
							if (posTouch.y > Screen.height) posTouch.y -= Screen.height;

							if (playerTouchArea.Contains(posTouch)) 
							{
								isKeyboard = true;
								// A touch beginning this frame counts as a new press; any other
								// phase inside the area counts as held.
								if (currentTouch.phase == TouchPhase.Began) touched = true;
								else isPressed = true;
							}
						}
					}
				}
			}

			// If the player pressed the pause button he 
			// cannot generate an input even if he touches
			// the pause button. When he releases the "pause finger"
			// he won't generate an input even if releases it
			// on the left or on the right side
			bool pauseInput = false;
			if (touched)
			{
				if (isKeyboard)
				{
					if(Input.touchCount > 0)
					{
						// The pause test reads the first touch in the list, whichever player's
						// area it lies in.
						Vector2 posTouch = Input.touches[0].position;
						pauseRect = GUI_Service.getPauseButtonRect();
						if (!pauseRect.Contains(posTouch)) pauseInput = true;
					}
					else
					{
						Vector3 posMouse = Input.mousePosition;
						pauseRect = GUI_Service.getPauseButtonRect();
						if (!pauseRect.Contains(posMouse)) pauseInput = true;
					}
				}
				else pauseInput = true;
			}

			// If the mouse/finger left/right input is allowed
			// check that it is FIRST touch/mouse.
			bool otherInput = false;
			if (isPressed)
			{
				if (isKeyboard)
				{
					if(Input.touchCount > 0)
					{
						Vector2 posTouch = Input.touches[0].position;
						// This reuses pauseRect as last fetched by the press check above.
						if (!pauseRect.Contains(posTouch)) otherInput = true;
					}
					else
					{
						Vector3 posMouse = Input.mousePosition;
						if (!pauseRect.Contains(posMouse)) otherInput = true;
					}
				}
				else otherInput = true;
			}

			// This is true only on a frame with a qualifying new press, and is set even while
			// paused.
			if (pauseInput) actiondown=true; else actiondown=false;
			// For example, input held on frames 1 to 3 and released on frame 4 gives action on
			// frames 1 to 3 and actionup only on frame 4. Pausing ends a hold the same way.
			if (!PauseTime.paused && otherInput!=false) 
			{
				action=true;
				checkdown=true;
			}
			else 
			{
				action=false; 
				if (checkdown) 
				{
					actionup=true; 
					checkdown=false;
				}
				else actionup=false;
			}
		}
		// autorun runs after input handling so it wins: action stays true and actiondown and
		// actionup never fire.
		if  (autorun)
		{
			actiondown=false;
			actionup=false;

			action=true; 
			checkdown=true;

		}
	}
	public virtual void  Main ()
	{
	}
	public NewCon ()
	{
		singleplayer = true;
	}
}
