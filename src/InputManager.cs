using UnityEngine;

/// <summary>
/// The game's input. It reads Input once a frame (keyboard, mouse, touches, and one action button
/// per player, "Player1" to "Player4", with "Action" serving player one too), so every caller, the
/// OnGUI passes included, gets the same answer for the whole frame.
/// </summary>
public static class InputManager
{
	public const int PLAYER_MAX = 4;

	/// <summary>Set by the menus that list controllers; each player keeps its own fixed button here.</summary>
	public static bool updateControllerList = false;

	static int frame = -1;
	static bool[] held = new bool[PLAYER_MAX];
	static bool[] down = new bool[PLAYER_MAX];
	static bool[] up = new bool[PLAYER_MAX];
	static bool anyHeld, anyDown, anyUp, menuAction, menuBack, pauseDown, mouseActive;
	static bool upKey, downKey, leftKey, rightKey;
	static Vector3 lastMouse;

	static void Read()
	{
		if (frame == Time.frameCount) return;
		if (frame == -1) lastMouse = Input.mousePosition;
		frame = Time.frameCount;
		for (int p = 0; p < PLAYER_MAX; p++)
		{
			string button = "Player" + (p + 1);
			bool wasHeld = held[p];
			held[p] = Input.GetButton(button) || (p == 0 && Input.GetButton("Action"));
			down[p] = held[p] && !wasHeld;
			up[p] = !held[p] && wasHeld;
		}
		bool wasAny = anyHeld;
		anyHeld = Input.anyKey || Input.touchCount > 0;
		anyDown = anyHeld && !wasAny || Input.anyKeyDown;
		anyUp = !anyHeld && wasAny;
		upKey = Input.GetKey(KeyCode.UpArrow);
		downKey = Input.GetKey(KeyCode.DownArrow);
		leftKey = Input.GetKey(KeyCode.LeftArrow);
		rightKey = Input.GetKey(KeyCode.RightArrow);
		bool keyAction = Input.GetButtonDown("Action") || Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Return);
		menuAction = keyAction || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
		menuBack = Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace);
		pauseDown = Input.GetButtonDown("Pause");
		// The mouse takes over the selection when it moves or clicks, and gives it back to the
		// keys as soon as one of them moves or confirms.
		if (Input.mousePosition != lastMouse || Input.GetMouseButtonDown(0))
			mouseActive = true;
		else if (IsMovingDirection() || keyAction)
			mouseActive = false;
		lastMouse = Input.mousePosition;
	}

	/// <summary>Forgets this frame's presses, so a press that led here is not taken again.</summary>
	public static void ResetInput()
	{
		Read();
		for (int p = 0; p < PLAYER_MAX; p++)
			down[p] = up[p] = false;
		anyDown = anyUp = menuAction = menuBack = pauseDown = false;
	}

	public static bool IsMenuAction() { Read(); return menuAction; }
	public static bool IsMenuBack() { Read(); return menuBack; }
	public static bool IsMouseActive() { Read(); return mouseActive; }
	public static bool IsPauseDown() { Read(); return pauseDown; }

	public static bool IsUp(int player) { Read(); return player == 0 && upKey; }
	public static bool IsDown(int player) { Read(); return player == 0 && downKey; }
	public static bool IsLeft(int player) { Read(); return player == 0 && leftKey; }
	public static bool IsRight(int player) { Read(); return player == 0 && rightKey; }
	public static bool IsMovingDirection() { Read(); return upKey || downKey || leftKey || rightKey; }

	/// <summary>Confirm is held: the lobbies fill a player's gauge while it is.</summary>
	public static bool GetConfirm(int player) { Read(); return held[player]; }
	public static bool GetConfirmUp(int player) { Read(); return up[player]; }
	public static bool GetConfirmAnyPlayer()
	{
		for (int p = 0; p < PLAYER_MAX; p++)
			if (GetConfirm(p)) return true;
		return false;
	}

	/// <summary>Player one plays alone with any button; the others only with their own.</summary>
	public static bool anyKey(int player) { Read(); return player == 0 ? anyHeld : held[player]; }
	public static bool anyKeyDown(int player) { Read(); return player == 0 ? anyDown : down[player]; }
	public static bool anyKeyUp(int player) { Read(); return player == 0 ? anyUp : up[player]; }
	public static bool isKeyDown(int player) { Read(); return down[player]; }
	public static bool isKeyPressed(int player) { Read(); return held[player]; }

	public static bool HasTouched() { Read(); return anyDown; }
	/// <summary>A retry is asked with the Restart button (R), or by a tap on a touch screen.</summary>
	public static bool RestartLevel()
	{
		Read();
		return Input.GetButtonDown("Restart") || Input.GetKeyDown(KeyCode.R)
			|| Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
	}
	public static bool IsBuyButton() { Read(); return Input.GetButtonDown("Buy"); }
	public static bool IsContinueButton() { Read(); return anyDown; }
}
