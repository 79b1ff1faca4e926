using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartGameAnyButton : MonoBehaviour {

	public Renderer pianofade; //use a null object with particle emitter to be fade out
	public Color colore = Color.white;
	public Color colore2 = Color.white;
	public float fade = 0.1f;
	
	public int carica;
	
	public void Update () {
	
		// nextLevel-style guard is absent, so each key press starts another load coroutine.
		if (Input.anyKeyDown){
				StartCoroutine(caricamento());
				carica = 1;
		}		

		if (carica == 1){		
			// Each frame moves colore 10% (fade) toward colore2.
			colore = Color.Lerp(colore, colore2, fade);
			pianofade.material.SetColor("_TintColor", colore); //set the alpha at the material with shader "Particles/Alpha Blended"

}	

	}
	
	public IEnumerator caricamento(){
		// Wait of 0.5 s lets the fade show before the scene changes.
		yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(1); //whatever the next level is, also in streaming assets menu
	
	}
}
