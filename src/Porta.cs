/*
 * On each physics step, the first time player1 comes closer than attiva (100 by default), plays
 * this object's audio through Music_Script. played blocks any repeat.
 */
using UnityEngine;

[System.Serializable]
public class Porta : MonoBehaviour
{
	public Transform player1;
	private float distanza;
	public int attiva;
	private bool played;
	
	public Porta ()
	{
		attiva = 100;
	}
	
	public virtual void  FixedUpdate ()
	{
		distanza = Vector3.Distance(player1.position, transform.position);
		if (distanza < attiva && !played)
		{
			Music_Script.Play(audio);
			played = true;
		}
	}
	
	public virtual void  Main ()
	{
	}
}
