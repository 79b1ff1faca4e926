/*
 * Turns the player's forward (z) speed into sound each frame. Wind pitch rises with speed up to a
 * cap of 1.5, the running sound is muted while airborne, and a forest ambience can fade in once
 * after a long stop. Whether extra wind plays depends on NewCon.action and the control scheme
 * stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EffettiVelocita : MonoBehaviour {

	public CharacterController giocatore;
	private NewCon newCon;
	public Transform texturemani;
	public float texturemaniy;
	public AudioSource startSound;
	public AudioSource running;
	public AudioSource wind;
	public AudioSource extraWind;
	public AudioSource foresta;
	public int first;
	public int second;
	private int forestaplayed;
	private float sfxVolume;
	private int controlType;

	public void Awake(){
		Music_Script.Play(startSound);
		newCon = giocatore.GetComponentInChildren(typeof(NewCon)) as NewCon;
	}

	public void Start(){
		sfxVolume = PlayerPrefs.GetFloat("SfxVolume", 1f);
		controlType = PlayerPrefs.GetInt("Controls");
		wind.volume = wind.volume * sfxVolume;
		extraWind.volume = extraWind.volume * sfxVolume;
	}
			
		
	public void Update () {
		if (!wind.isPlaying)
			wind.Play ();

		// At z = 300 the pitch is 1, and from z = 450 it is capped at 1.5.
		wind.pitch = giocatore.velocity.z / 300;
		if (wind.pitch > 1.5f)
			wind.pitch = 1.5f;

		// Scheme 0 plays extra wind while action is true, and any other scheme plays it while
		// action is false.
		if (controlType == 0) {
			if (newCon.action)
				extraWind.pitch = 0.5f + giocatore.velocity.z / 600;
			else
				extraWind.pitch = 0;
		} else {
			if (!newCon.action)
				extraWind.pitch = 0.5f + giocatore.velocity.z / 600;
			else 
				extraWind.pitch = 0;
		}	

		if (extraWind.pitch > 1.5f)
			extraWind.pitch = 1.5f;
		
		running.pitch = 0 + giocatore.velocity.z / 500;
		if (giocatore.isGrounded)
			running.volume = sfxVolume;

		if (!giocatore.isGrounded)
			running.volume = 0;

		if (giocatore.velocity.z == 0 && giocatore.isGrounded) {
			running.volume = 0;
			// This starts on every frame spent stopped on the ground, so many coroutines may be
			// waiting at once; forestaplayed limits the effect to one time.
			StartCoroutine (vocinellaforesta ());
			}

		if (giocatore.velocity.z > 0)
			if (giocatore.velocity.z > first && giocatore.isGrounded)
				foresta.volume = 0;

	}
			
	public IEnumerator vocinellaforesta(){
		yield return new WaitForSeconds (240);
		if (giocatore.velocity.z == 0&& forestaplayed == 0){
			PlayerPrefs.SetInt ("nature", 1);
			foresta.volume = 0.4f * sfxVolume;
			forestaplayed = 1;
		}
	}
}
