/*
 * Plays animationFile once, on the first trigger entry. Reset rewinds and samples the default
 * animation, stops it, and rearms the trigger.
 */
using UnityEngine;

[System.Serializable]
public class TriggerAnimation : MonoBehaviour {

public AnimationClip animationFile;

private string animationName;

private bool played;

public void Start () {
		animationName = animationFile.name;

	}
	
	public void OnTriggerEnter() {
		
		if (!played){
			
			// Forcing WrapMode.Once stops the clip after one pass.
			GetComponent<Animation>()[animationName].wrapMode = WrapMode.Once;
			GetComponent<Animation>().Play(animationName);
			played = true;
		
		}
		
	}

	public void Reset(){
		GetComponent<Animation>().Rewind();
		GetComponent<Animation>().Play();
		GetComponent<Animation>().Sample();
		GetComponent<Animation>().Stop();
		
		played = false;
	}
}
