/*
 * Below boost, pitch follows speed as z/600 (300 gives 0.5) and volume is 0.5. At or above boost,
 * pitch is 0.8, or 1 once speed reaches gold.
 */
using UnityEngine;

[System.Serializable]
public class SpeedMusicBase : MonoBehaviour {
	
	public CharacterController player1;
	public int boost = 400;
	public int gold = 600;
	
		public void Update (){
		if (player1.velocity.z < boost){			
			this.GetComponent<AudioSource>().pitch = player1.velocity.z/600;
			this.GetComponent<AudioSource>().volume = 0.5f;
		}
		if (player1.velocity.z >= boost){
			if (player1.velocity.z>=gold) this.GetComponent<AudioSource>().pitch = 1;
			if (player1.velocity.z<gold) this.GetComponent<AudioSource>().pitch = 0.8f;
			
		}	
	}
}
