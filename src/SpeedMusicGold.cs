/*
 * Below boost, pitch follows speed as z/600 and volume eases toward 1. At or above boost, pitch is
 * 1, and volume eases toward 1 at or above gold but toward 0 between boost and gold.
 */
using UnityEngine;

[System.Serializable]
public class SpeedMusicGold : MonoBehaviour {
	
	public CharacterController player1;
	public int boost = 400;
	public int gold = 600;
	
	// Update is called once per frame
	public void Update () {
		
		if (player1.velocity.z < boost){			
			this.GetComponent<AudioSource>().pitch = player1.velocity.z/600;
			
			// Each Update closes 1% of the remaining volume gap, so the fade speed depends on
			// frame rate.
			this.GetComponent<AudioSource>().volume = Mathf.Lerp(this.GetComponent<AudioSource>().volume, 1.0f ,0.01f);
	}
		
		if (player1.velocity.z >= boost){
			this.GetComponent<AudioSource>().pitch = 1.0f;
					
			if (player1.velocity.z>=gold) this.GetComponent<AudioSource>().volume = Mathf.Lerp(this.GetComponent<AudioSource>().volume, 1.0f ,0.01f);
		
			if (player1.velocity.z<gold) this.GetComponent<AudioSource>().volume = Mathf.Lerp(this.GetComponent<AudioSource>().volume, 0.0f ,0.01f);
			
		}	
	}
}
