/*
 * Plays jump and falling voice sounds for a character controller through the scene's SFXManager.
 * Awake reads the control scheme and multiplayer setting and picks a random voice. Update plays
 * one falling sound each time the player leaves the ground without jumping. LateUpdate plays a
 * jump sound, on release or on press depending on the control scheme.
 */
using UnityEngine;

public class SaltoOK : MonoBehaviour {

	public CharacterController player;
	public NewCon NewCon;
	public bool multiFemale;

	private SFXManager sfx;
	private int control;
	private bool multiplayer;
	private FPSInputControllerOneButton inputController;
	private bool fallingPlayed = true;
	private bool female;

	void Awake (){
		// Setting up references.
		control = PlayerPrefs.GetInt("Controls");
		multiplayer = PlayerPrefs.GetInt("Multiplayer", 0)==1;
		inputController = player.GetComponent(typeof(FPSInputControllerOneButton)) as FPSInputControllerOneButton;
		female = UnityEngine.Random.value > 0.5f;
		sfx = FindObjectOfType(typeof(SFXManager)) as SFXManager;

	}


	void Update (){
		
		if (player.isGrounded) {
			fallingPlayed = false;
		}
		else if (!fallingPlayed){
			if (!inputController.IsJumping()) {
				// Single player uses the random voice chosen in Awake, while multiplayer uses the
				// inspector flag multiFemale.
				if (!multiplayer&&female||(multiplayer&&multiFemale)) {
					sfx.PlaySound(SFX.FallingFemale);
				} else {
					sfx.PlaySound(SFX.FallingMale);
				}
				fallingPlayed = true;
			} else {
				fallingPlayed = true;
			}
			
		}
	}

	void LateUpdate (){

		if (control == 0) {
			if (NewCon.actionup && player.isGrounded) {
				PlayAudio();
			}
		}
		else if (NewCon.actiondown && player.isGrounded) {
			PlayAudio();
		}
		
	}
	
	public void PlayAudio(){

		if (!multiplayer&&female||(multiplayer&&multiFemale)) {
			sfx.PlaySound(SFX.JumpFemale);
		} else {
			sfx.PlaySound(SFX.JumpMale);
		}
	}
}
