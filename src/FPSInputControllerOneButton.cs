/*
 * Maps one-button NewCon input to CharacterMotor each frame. Depending on the "Controls" scheme,
 * action sets either a forward push of (0,0,1) or none, and it also drives the jump flag. The
 * movement is local and is rotated by the object's rotation before it is handed to the motor.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]
public class FPSInputControllerOneButton : MonoBehaviour {
	private CharacterMotor motor;
	int brake = 0;
	bool jump = false;
	public NewCon NewCon;
	private int controlType;

	public FPSInputControllerOneButton() {
		
	}

	public virtual bool IsJumping () {
		return jump;
	}

	public virtual void Awake () {
		motor =  this.GetComponent(typeof(CharacterMotor)) as CharacterMotor;
		controlType = PlayerPrefs.GetInt("Controls");
	}

	public virtual void Update () {
		// This is built before brake is updated, so it uses the previous frame's value.
		Vector3 directionVector = new Vector3(0, 0,brake);

		if (controlType == 0) {
			if (NewCon.action)
				brake = 1;
			else
				brake = 0;
		} else {
			if (NewCon.action)
				brake = 0;
			else
				brake = 1;
		}
			
		if (directionVector != Vector3.zero) {
			float directionLength = directionVector.magnitude;
			directionVector = directionVector / directionLength;
			directionLength = Mathf.Min(1, directionLength);
			directionLength = directionLength * directionLength;
			directionVector = directionVector * directionLength;
		}

		// Scheme 0 latches jump on actionup and holds it until actiondown, while other schemes
		// keep jump true only while action is true.
		if (controlType == 0) {
			if (NewCon.actionup)
				jump = true;
			if (NewCon.actiondown)
				jump = false;
		} else {
			if (NewCon.action)
				jump = true;
			if (NewCon.action == false)
				jump = false;
		}

		motor.inputMoveDirection = (transform.rotation * directionVector);
		motor.inputJump = jump;
	}
}
