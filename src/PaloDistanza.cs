/*
 * At Start, shows in testo the z gap to giocatore divided by Valori.misura, truncated to an int.
 */
using UnityEngine;

[System.Serializable]
public class PaloDistanza : MonoBehaviour
{
	public Transform giocatore;
	public TextMesh testo;
	private int distanza;
	public virtual void  Start ()
	{
		distanza= (int) ((transform.position.z-giocatore.position.z)/Valori.misura);
		testo.text=distanza.ToString();
	}

	public virtual void  Main ()
	{
	}
}
