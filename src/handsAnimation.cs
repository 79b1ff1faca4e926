/*
 * Plays a hands model's idle, run and jump animations from player1's CharacterController. It
 * deactivates its object at start when the Hands preference is nonzero.
 */
using UnityEngine;

[System.Serializable]
public class handsAnimation : MonoBehaviour {
	public CharacterController player1;
	public bool hands = true;
	private int maxSpeed = 10;
	
	public handsAnimation (){}
	
	public virtual void  Start (){
		if(PlayerPrefs.GetInt("Hands")==0){hands= true;}
		else{hands = false;
		gameObject.SetActive(false);}
	}
	
	public virtual void  Update (){
		if(hands){
			if(player1.velocity.z > 0){
			// Playback speed follows forward speed: 300 units per second gives 2, and 1500 or more
			// hits the maxSpeed cap of 10. The speed is updated only while moving forward.
			animation["run hands"].speed = player1.velocity.z / 150;}
			
			if(animation["run hands"].speed > maxSpeed){
				animation["run hands"].speed = maxSpeed;
			}
			
			if(player1.isGrounded){
				if (player1.velocity.z == 0){
				animation.CrossFade("idle hands", 0.1f);}
				else {
				animation.CrossFade("run hands", 0.1f);}
			}
			else {
				animation.CrossFade("jump hands", 0.1f);}
			
		}
	}
	public virtual void  Main (){}
}
