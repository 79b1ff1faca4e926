using UnityEngine;

public class AnimazioneSalto : MonoBehaviour {

	//il CharacterController del giocatore
	public CharacterController giocatore;

	//la clip di salto ( in modo da recupare il suo nome )
	public AnimationClip salto;

	//flag di volo
	private int volo = 1;
	
	// Update is called once per frame
	void Update ()
	{
		//if player is on the ground
		if (giocatore.isGrounded) volo = 0;
		else if (!animation.isPlaying && volo == 0) //in caso di caduta nel vuoto
		{
			//riproduce la clip di salto
			animation.Play(salto.name);
			// Set to 1 so the clip plays once per fall; starting at 1 skips it until the first
			// landing.
			volo = 1;
		}
	}
}
