/*
 * Keeps one music player alive across scene loads and plays sound effects at volumes scaled by the
 * music and effects settings stored in PlayerPrefs. Start decides which instance survives. The
 * static methods act on effects passed in from any script and on the surviving music source.
 */
using UnityEngine;

public class Music_Script : MonoBehaviour 
{
	
	
	public static Music_Script Instance 
	{
		get { return instance; }
	}
	
	void Awake()
	{
		
		if (FindObjectsOfType(typeof(Music_Script)).Length > 1 && instance==null) {
			Destroy(gameObject);}
		
	}
	private static Music_Script instance;
	
	static float musicVolume = 1.0f;
	static float sfxVolume = 1.0f;
	
	static float musicOriginalVolume = 1.0f;
	void Start() {
		musicVolume = PlayerPrefs.GetFloat("MusicVolume",1.0f);
		sfxVolume = PlayerPrefs.GetFloat("SfxVolume",1.0f);
		
		// A later copy, such as one from a reloaded scene, destroys itself, so the music keeps
		// playing without restarting.
		if (instance != null && instance != this) {
			
			
			Destroy(gameObject);
			return;
		}
		instance = this;
		// The source's own volume is kept so that setting changes scale from it instead of
		// compounding: 0.8 with a music setting of 0.5 gives 0.4 every time.
		musicOriginalVolume = audio.volume;
		audio.volume = musicOriginalVolume*musicVolume;
		
		audio.Play();
		DontDestroyOnLoad(gameObject);
	}
	
	
	static bool mute=false;
	
	public static bool IsMute()
	{
		return mute;
	}
	
	/// <summary>
	/// Zeroes the global listener volume, which silences music and effects together, and sets it
	/// back to full on the next toggle.
	/// </summary>
	public static void ToggleMute()
	{
		if (mute)
			AudioListener.volume=1;
		else
			AudioListener.volume=0;	
		
		mute=!mute;
	}
	
	public static void UpdateVolumes() {
		musicVolume = PlayerPrefs.GetFloat("MusicVolume",1.0f);
		sfxVolume = PlayerPrefs.GetFloat("SfxVolume",1.0f);
		if(Instance) Instance.audio.volume=musicOriginalVolume*musicVolume;
	}
	
	// Each effect's own volume, taken the first time it plays: the sound keeps playing at it times
	// the effects volume.
	static System.Collections.Generic.Dictionary<AudioSource, float> originalVolumes = new System.Collections.Generic.Dictionary<AudioSource, float>();
	
	static float OriginalVolume(AudioSource sfx) {
		if (!originalVolumes.ContainsKey(sfx)) originalVolumes[sfx] = sfx.volume;
		return originalVolumes[sfx];
	}
	
	public static void PlayOneShot(AudioSource sfx) {
		float ori_vol = OriginalVolume(sfx);
		sfx.volume = ori_vol * sfxVolume;
		// An effect whose scaled volume is zero is not started at all.
		if(sfx.volume>0)
			sfx.PlayOneShot(sfx.clip);
		
	}
	
	public static void Play(AudioSource sfx) {
		float ori_vol = OriginalVolume(sfx);
		sfx.volume = ori_vol * sfxVolume;
		if(sfx.volume>0)
			sfx.Play();
		
	}
	
	public static void Stop(AudioSource sfx) {
		if(sfx.volume>0)
			sfx.Stop();
		
	}
}
