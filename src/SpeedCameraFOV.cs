/*
 * Widens the camera's field of view with forward speed. While the player is grounded, LateUpdate
 * starts FOVset or FOVReset. With control preference 0 it widens while newCon.action is true; with
 * any other preference it widens while it is false. Both coroutines share the newFOV flag. FOVset
 * keeps running while the flag is true, and FOVReset clears it, which ends FOVset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpeedCameraFOV : MonoBehaviour {
	
	public CharacterController giocatore;
	
	private float maxSpeed = 700f;
	
	public NewCon newCon;
	
	private float baseFOVportrait = 100f;
	private float maxFOVportrait = 130f;
	
	private float baseFOVlandscape = 70f;
	private float maxFOVlandscape = 100f;

	private bool newFOV;
	
	private int controlPref;
	
	public void Start ()
	{
		
		if (GUI_Service.isLandscape()){
			camera.fieldOfView = baseFOVlandscape;
		}else camera.fieldOfView = baseFOVportrait;
		
		controlPref = PlayerPrefs.GetInt("Controls");
		
		}
	
	
	public void LateUpdate(){
	
		if (giocatore.isGrounded){
			if (controlPref == 0){

				if (newCon.action){	
						if (!newFOV)
							StartCoroutine(FOVset());

				}else {
					if (newFOV)
							StartCoroutine(FOVReset());
				
				}
		}else {
			
			if (!newCon.action){	
						if (!newFOV)
							StartCoroutine(FOVset());

				}else {
					
					if (newFOV)
							StartCoroutine(FOVReset());
					
					
				}
			
			}
			
		}
	
		
	}
	
	public IEnumerator FOVset() {
	 

	newFOV = true;
		
		float t = 0;
		float duration = 5.0f;
		
		float actualMaxFov = 0;
		float actualBaseFov = 0;

		float factor = 0;
		
		if (GUI_Service.isLandscape()){
			actualMaxFov = maxFOVlandscape;
			actualBaseFov = baseFOVlandscape;
		}else{
			actualMaxFov = maxFOVportrait;
			actualBaseFov = baseFOVportrait;
		}

		
			while (t < duration) {
			
				t+=Time.deltaTime;
				
				if (newFOV){
					
					// Speed maps linearly onto the FOV range. In portrait (100 to 130), a speed of
					// 350 gives a factor of 0.5 and a FOV of 115.
					factor = Mathf.Clamp(giocatore.velocity.z/maxSpeed, 0f, 1f);
					
					float newFOVvalue = actualBaseFov + (actualMaxFov-actualBaseFov)*factor;

					// For the first 5 s the view eases toward the target; after that it tracks the
					// target directly.
					camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, newFOVvalue, t/duration);
					
				}else {
					yield break;
				}
				yield return null;
			}
		
		while (newFOV){
			
				factor = Mathf.Clamp(giocatore.velocity.z/maxSpeed, 0f, 1f);
				
				camera.fieldOfView = actualBaseFov + (actualMaxFov-actualBaseFov)*factor;
				
				yield return null;
		
		}
	

	}
	
	public IEnumerator FOVReset() {
	 	
		newFOV = false;
		// Waiting one frame lets a running FOVset see the cleared flag and exit.
		yield return null;
		
		float t = 0;
		float duration = 5.0f;
		
		float actualBaseFov = 0;
		
		if (GUI_Service.isLandscape()){
			actualBaseFov = baseFOVlandscape;
		}else actualBaseFov = baseFOVportrait;


		while (t < duration) {
			// The easing timer advances only while the player is grounded.
			if (giocatore.isGrounded){
				t+=Time.deltaTime;
				
				// If FOVset has set the flag again, easing back stops.
				if (newFOV==false){
					
						camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, actualBaseFov, t/duration);
					
						yield return null;
					
					}else{
						newFOV = true;
						break;
					}
				
			}else yield return null;
		}


	}

}
