/*
 * Awake creates a separate GameObject with an AudioSource for every clip in sounds and goldSounds.
 * In LateUpdate, whenever this object's own source is playing, it is stopped. A random clip with
 * random pitch then plays instead, taken from the gold set while SonicBoom.isSomeoneGold is true
 * and from the normal set otherwise. When that flag changes, the track last picked is stopped and
 * one from the other set starts, resuming at the same time if matchTime is set. randomPick and
 * inGoldSounds carry the current track and set between frames.
 */
using UnityEngine;

[System.Serializable]
public class RandomSound : MonoBehaviour
{
	public AudioClip[] sounds;
	public AudioClip[] goldSounds;
	public Vector2 randomPitch;
	public bool matchTime;
	public bool pickNewRandomWhenGold;

	public int customVolume;

	private AudioSource[] soundObjects;
	private AudioSource[] soundObjectsGold;
	
	private bool inGoldSounds=false;
	
	private int randomPick;
	private float currentTime;

	public RandomSound ()
	{
		randomPitch = Vector2.one;
		matchTime = true;
		customVolume = 1;
	}
	
	public virtual void  Awake ()
	{
		soundObjects = new AudioSource[sounds.Length];
		int i = 0;
		GameObject soundObject = null;
		for(i = 0; i < sounds.Length; i++)
		{
			soundObject = new GameObject((gameObject.name + "_sound_")+i);
			soundObject.AddComponent(typeof(AudioSource));
			soundObjects[i] = soundObject.audio;
			soundObjects[i].playOnAwake = false;
			// customVolume is an int, so only whole values reach the volume; the default is 1.
			soundObjects[i].volume = customVolume;
			soundObjects[i].clip = sounds[i];
		}
		
		soundObjectsGold = new AudioSource[goldSounds.Length];
		for(i = 0; i < goldSounds.Length; i++)
		{
			soundObject = new GameObject((gameObject.name + "_soundGold_")+i);
			soundObject.AddComponent(typeof(AudioSource));
			soundObjectsGold[i] = soundObject.audio;
			soundObjectsGold[i].playOnAwake = false;
			soundObjectsGold[i].volume = customVolume;
			soundObjectsGold[i].clip = goldSounds[i];
		}
	}
	
	public virtual void  LateUpdate ()
	{
		// when the own source plays, stop it and play a random sound instead
		if (audio.isPlaying) 
		{
			audio.Stop();

			// Is a player picked the gold?
			randomPick = Random.Range(0, sounds.Length);
			if (SonicBoom.isSomeoneGold==true) 
			{
				randomPick = Random.Range(0, goldSounds.Length);
				// Pitch is drawn between randomPitch.x and randomPitch.y; the default of (1, 1)
				// keeps pitch at 1.
				soundObjectsGold[randomPick].pitch = Random.Range(randomPitch.x,randomPitch.y);
				soundObjectsGold[randomPick].Play();
			}
			else 
			{
				randomPick = Random.Range(0, sounds.Length);
				soundObjects[randomPick].pitch = Random.Range(randomPitch.x,randomPitch.y);
				soundObjects[randomPick].Play();	
			}
		}
		
		if (SonicBoom.isSomeoneGold==true && inGoldSounds==false)
		{
			inGoldSounds=true;
			
			// Match time thing: the normal track playing now stops and gives its time
			currentTime = soundObjects[randomPick].time;
			soundObjects[randomPick].Stop();
			
			//random pick if wanted
			if (pickNewRandomWhenGold) randomPick = Random.Range(0, goldSounds.Length);
			else if (randomPick > goldSounds.Length-1) randomPick = Random.Range(0, goldSounds.Length);
			
			soundObjectsGold[randomPick].Play();
			// time is set after Play so the new track continues from where the old one stopped.
			if (matchTime) soundObjectsGold[randomPick].time = currentTime;
		}
		
		if (SonicBoom.isSomeoneGold==false && inGoldSounds==true)
		{
			inGoldSounds=false;
			
			// Match time thing: the gold track playing now stops and gives its time
			currentTime = soundObjectsGold[randomPick].time;
			soundObjectsGold[randomPick].Stop();
			
			// Pick new random thing if wanted
			if (pickNewRandomWhenGold) randomPick = Random.Range(0, sounds.Length);
			else if (randomPick > sounds.Length-1) randomPick = Random.Range(0, sounds.Length);  
			
			soundObjects[randomPick].Play();
			if (matchTime) soundObjects[randomPick].time = currentTime;
			
		}
	}
	
	public virtual void  Main ()
	{
	}
}
