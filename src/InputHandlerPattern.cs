/*
 * Configures the OuyaInput controller library from the inspector fields once in Start. Each frame
 * it refreshes the controllers and reads sticks, deadzone-filtered vectors, triggers and buttons
 * for the chosen player into locals, showing the library's query calls side by side.
 */
using UnityEngine;

[System.Serializable] public class InputHandlerPattern : MonoBehaviour {
	/// <summary>
	/// Passed to SetContinuousScanning in Start, and also checked each frame to decide whether the
	/// down and up queries run.
	/// </summary>
	public bool continuousScan = true;
	/// <summary>
	/// Chooses the controller that every per-player read in Update targets.
	/// </summary>
	public OuyaPlayer player = OuyaPlayer.one;
	public DeadzoneType deadzoneType = DeadzoneType.Cartesian;
	/// <summary>
	/// Used in two ways: applied once in Start through SetDeadzone, and passed directly to the
	/// CheckDeadzone calls every frame. An inspector change after Start therefore reaches only the
	/// direct calls.
	/// </summary>
	public float deadzone = 0.25F;
	/// <summary>
	/// Applied only in Start, so later changes to this field are not passed to the library.
	/// </summary>
	public float triggerThreshold = 0.2F;

	/// <summary>
	/// The scanning mode, deadzone and trigger threshold are all set before this method's first
	/// UpdateControllers call.
	/// </summary>
	public virtual void  Start (){
		// Enable/Disable continous scanning
		OuyaInput.SetContinuousScanning(continuousScan);
		
		// Set the deadzone type and value
		OuyaInput.SetDeadzone(deadzoneType, deadzone);
		
		// Set the trigger threshold
		OuyaInput.SetTriggerThreshold(triggerThreshold);
		
		// Update Ouya controllers immediately
		OuyaInput.UpdateControllers();
	}
	/// <summary>
	/// The refresh comes before every query in this method, so all reads in the frame follow the
	/// same update.
	/// </summary>
	public virtual void  Update (){
		// Update connected Ouya controllers every frame
		OuyaInput.UpdateControllers();
		
		#region GETAXIS
		// Get axis raw values:
		float stickX = OuyaInput.GetAxis ( OuyaAxis.LSX, player );
		// Every axis read uses the same player field, so retargeting player moves all of these
		// reads to another controller together.
		float stickY = OuyaInput.GetAxis ( OuyaAxis.LSY, player );
		float stickCX = OuyaInput.GetAxis ( OuyaAxis.RSX, player );
		float stickCY = OuyaInput.GetAxis ( OuyaAxis.RSY, player );
		float r2x = OuyaInput.GetAxis ( OuyaAxis.R2X, player );
		float r2y = OuyaInput.GetAxis ( OuyaAxis.R2Y, player );
		float trigr = OuyaInput.GetAxis ( OuyaAxis.R2, player );
		float trigl = OuyaInput.GetAxis ( OuyaAxis.L2, player );
		#endregion
		
		#region DEADZONES
		// Get 2D vector of axis with deadzone
		Vector2 leftStick = OuyaInput.CheckDeadzoneCircular (stickX, stickY, deadzone);
		
		// Get 2D vector of axis with deadzone
		Vector2 rightStick = OuyaInput.CheckDeadzoneRescaled (stickCX, stickCY, deadzone);
		
		// Get 2D vector of axis with deadzone
		Vector2 right2Stick = OuyaInput.CheckDeadzoneRescaled (r2x, r2y, deadzone);
		#endregion
		
		#region JOYSTICKS
		// Get left joystick Vector2 (uses controller index)
		Vector2 lsPlayer = OuyaInput.GetJoystick ( OuyaJoystick.joystickL, player );
		
		// Get right joystick Vector2 (uses controller index)
		Vector2 rsPlayer = OuyaInput.GetJoystick ( OuyaJoystick.joystickR, player );
		
		// Get other right joystick Vector2 (uses controller index)
		Vector2 r2sPlayer = OuyaInput.GetJoystick ( OuyaJoystick.joystickR2, player );
		#endregion
		
		#region TRIGGERS
		// Get each trigger raw value
		float R2 = OuyaInput.GetTrigger ( OuyaTrigger.R2, player );
		// These trigger reads go through GetTrigger, separately from the R2 and L2 axis reads
		// above.
		float L2 = OuyaInput.GetTrigger ( OuyaTrigger.L2, player );
		#endregion
		
		#region GETBUTTON
		// Check each button
		bool a = OuyaInput.GetButton ( OuyaButton.O, player );
		// The local names do not follow the enum members: a reads OuyaButton.O, b reads
		// OuyaButton.A and x reads OuyaButton.U.
		bool b = OuyaInput.GetButton ( OuyaButton.A, player );
		bool x = OuyaInput.GetButton ( OuyaButton.U, player );
		bool y = OuyaInput.GetButton ( OuyaButton.Y, player );
		bool dux = OuyaInput.GetButton ( OuyaButton.dU, player );
		bool ddx = OuyaInput.GetButton ( OuyaButton.dD, player );
		bool dlx = OuyaInput.GetButton ( OuyaButton.dL, player );
		bool drx = OuyaInput.GetButton ( OuyaButton.dR, player );
		bool l1 = OuyaInput.GetButton ( OuyaButton.L1, player );
		bool r1 = OuyaInput.GetButton ( OuyaButton.R1, player );
		// lr, mr and rr read the Left, System and Right buttons.
		bool lr = OuyaInput.GetButton ( OuyaButton.Left, player );
		bool mr = OuyaInput.GetButton ( OuyaButton.System, player );
		bool rr = OuyaInput.GetButton ( OuyaButton.Right, player );
		#endregion
		
		#region GETBUTTONDOWN
		// Down queries run only when continuousScan is on. With it off, only the held-state reads
		// above are made.
		if (continuousScan)
		{
			// Check each button
			bool aDown = OuyaInput.GetButtonDown ( OuyaButton.O, player );
			// As with b, bDown reads OuyaButton.A.
			bool bDown = OuyaInput.GetButtonDown ( OuyaButton.A, player );
			bool xDown = OuyaInput.GetButtonDown ( OuyaButton.U, player );
			bool yDown = OuyaInput.GetButtonDown ( OuyaButton.Y, player );
			bool dupDown = OuyaInput.GetButtonDown ( OuyaButton.dU, player );
			bool ddpDown = OuyaInput.GetButtonDown ( OuyaButton.dD, player );
			bool dlpDown = OuyaInput.GetButtonDown ( OuyaButton.dL, player );
			bool drpDown = OuyaInput.GetButtonDown ( OuyaButton.dR, player );
			bool l1Down = OuyaInput.GetButtonDown ( OuyaButton.L1, player );
			bool r1Down = OuyaInput.GetButtonDown ( OuyaButton.R1, player );
			bool lrDown = OuyaInput.GetButtonDown ( OuyaButton.Left, player );
			bool mrDown = OuyaInput.GetButtonDown ( OuyaButton.System, player );
			bool rrDown = OuyaInput.GetButtonDown ( OuyaButton.Right, player );
		}
		#endregion
		
		#region GETBUTTONUP
		// The same flag gates the up queries. They follow the down queries within the one refresh
		// made at the top of Update.
		if (continuousScan)
		{
			// Check each button
			bool aUp = OuyaInput.GetButtonUp ( OuyaButton.O, player );
			// As with b, bUp reads OuyaButton.A.
			bool bUp = OuyaInput.GetButtonUp ( OuyaButton.A, player );
			bool xUp = OuyaInput.GetButtonUp ( OuyaButton.U, player );
			bool yUp = OuyaInput.GetButtonUp ( OuyaButton.Y, player );
			bool dupUp = OuyaInput.GetButtonUp ( OuyaButton.dU, player );
			bool ddpUp = OuyaInput.GetButtonUp ( OuyaButton.dD, player );
			bool dlpUp = OuyaInput.GetButtonUp ( OuyaButton.dL, player );
			bool drpUp = OuyaInput.GetButtonUp ( OuyaButton.dR, player );
			bool l1Up = OuyaInput.GetButtonUp ( OuyaButton.L1, player );
			bool r1Up = OuyaInput.GetButtonUp ( OuyaButton.R1, player );
			bool lrUp = OuyaInput.GetButtonUp ( OuyaButton.Left, player );
			bool mrUp = OuyaInput.GetButtonUp ( OuyaButton.System, player );
			bool rrUp = OuyaInput.GetButtonUp ( OuyaButton.Right, player );
		}
		#endregion
	}
	public virtual void  Main (){}
}
