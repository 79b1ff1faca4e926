using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerExplode : MonoBehaviour
{
	//Variabile che se true elimina e non fa partire le monete
	private bool distrutto;
	
	public virtual void Reset()
	{
		//Variabile Distrutto su false
		//Disabilito l'emettitore
		distrutto = false;
		// Emission starts off and only a pickup turns it on.
		particleEmitter.emit = false;
	}

	public virtual void OnTriggerEnter()
	{
			//eseguo animazione solo se non sono stato distrutto
			StartCoroutine(Animazione());
	}
	
	public virtual IEnumerator Animazione()
	{	
		// OnTriggerEnter always starts the coroutine, so only this check stops a second pickup
		// from counting again.
		if(!distrutto)
		{
			//Quando faccio partire le monete richiamo lo script ColorScore
			//Setto bonus su false e lo ricorro su True e faccio partire l'emettitore di monete
			ColorScore.bonus = false;
			// Setting bonus to false right before true makes it change on every coin, even when it
			// was already true.
			ColorScore.bonus = true;
			
			//do la modifica di colore per il bonus
			ColorScore.Color1 = 0;
			particleEmitter.emit = true;
			
			//Riproduco l'audio del bonus
			//Music_script.cs
			Music_Script.Play(audio);
			//Incremento la variabile bonuspoint e la uso per la risalita dei toni audio
			//Valori.cs
			Valori.bonusPoints++;
			
			//aumenta il pitch in base alle monete raccolte
			audio.pitch = 1 + Valori.bonusPoints/15;
			
			//Setto ora la variabile su true, e non faccio partire le monete una volta raccolte
			distrutto = true;
				
			// distrutto is already true here, so a new trigger during this second adds nothing and
			// only this run turns emission off.
			yield return new WaitForSeconds(1);
			
			//Disabilito il particle
			particleEmitter.emit = false;	
		}
	}
	
	//Metodo passivo
	public virtual void Main() {}
	
	//Spiegazione script: cosa fa?
	/*
	Questo script si occupa di emettere particelle nel momento in cui le monete vengono raccolte
	e di incrementare il contatore dei bonus.
	Tramite una coroutine, l'emissione delle particelle viene mantenuta per 1 secondo.
	Grazie alla variabile booleana "distrutto" il codice previene la possibilita di raccogliere
	nuovamente la moneta.
	
	Questo script si collega con i seguenti:
	Music_script: per la gestione del suono
	ColorScore: stato e colore del bonus
	Valori: Contatore bonus.
	*/
	
}
