using UnityEngine;

[System.Serializable]
public class TutorialHoldRelease : MonoBehaviour
{
	public bool hold = true;
	private GameObject circle;
	private GameObject testo;
	
	public virtual void Start () {
	
		//Cerca nella scena il cerchio e il testo del tutorial
		circle = GameObject.Find("TUTORIAL");
		// testo is looked up but never read in this class.
		testo = GameObject.Find ("txtHOLD/RELEASE");
	}
	
	//la variabile hold mi dice quale combinazione di colore devo emettere
	//se è in hold true emetto luce rossa, se è false quella blu
	//la variabile hold sta su true nel prefab.
	//posso creare un nuovo prefab e metterlo false per switchare tra holdrelease.
	
	public virtual void OnDrawGizmos ()
	{
		// Exactly one of the two colors is chosen.
		if(hold)
			//emetti GIZMO rosso nell'editor
			Gizmos.color = Color.red;
		
		//come sopra ma blu
		if(!hold)
			Gizmos.color = Color.blue;
		
		//Oggetto gizmos in questo caso rettangolare (cube) da mostrare in area editor
	 	Gizmos.DrawCube(transform.position,new Vector3(10, 60,10*transform.localScale.z));
	}
	
	public virtual void OnTriggerEnter ()
	{
		if(hold)
			//emetti luce rossa
			circle.renderer.material.SetColor("_Emission", Color.red);
		
		//come sopra ma blu
		if(!hold)
			circle.renderer.material.SetColor("_Emission", Color.blue);
			
	}
	
	//Metodo passivo
	public virtual void Main () { }
	
	//Spiegazione script: cosa fa?
	/*
	Questo script colora l'emissione del cerchio del tutorial di rosso (hold) o di blu (release)
	quando il player entra nel trigger. Grazie a un gizmo dello stesso colore l'area viene mostrata
	nell'editor di unity.
	*/
}
