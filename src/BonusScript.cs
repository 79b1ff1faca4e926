/*
 * Shows a collectible only while it is uncollected, within 1000 units of the object named
 * RAYCASTER and in its line of sight; touching it runs Explode once, which counts the bonus, plays
 * its sound and emits particles for one second.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BonusScript : MonoBehaviour {
	public LayerMask layersToCheck;
	GameObject player1;
	bool collected = false;

	public void Start(){
		player1 = GameObject.Find ("RAYCASTER");
	}
	
	public void Update(){		
				// Linecast is true when a collider on layersToCheck lies between bonus and player,
				// so a blocked view hides the bonus.
				if(!collected && Vector3.Distance(this.transform.position, player1.transform.position) < 1000 && !Physics.Linecast(this.transform.position, player1.transform.position, layersToCheck)){
					this.renderer.enabled = true;
					Debug.DrawLine(this.transform.position, player1.transform.position, Color.green);
				} else 
					this.renderer.enabled = false;
	}

	public bool IsCollected() {
		return collected;
	}

	public void Reset() {
		collected = false;
		this.particleEmitter.emit = false;
	}

	public void OnTriggerEnter() {
		StartCoroutine ("Explode");
	}
	
	public IEnumerator Explode() {

		if (!collected)
		{
			ColorScore.bonus = false;
			ColorScore.bonus = true;
			ColorScore.Color1 = 0;
			
			this.particleEmitter.emit = true;
			
			Music_Script.Play(audio);

			Valori.bonusPoints++;

			audio.pitch = 1 + Valori.bonusPoints/15;
			
			collected = true;
			
			yield return new WaitForSeconds(1);
			
			this.particleEmitter.emit = false;
		}
	}
}
