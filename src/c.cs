/*
 * Five seconds after starting, stores COSENZ under the CurrentLevel PlayerPrefs key, then loads
 * the LOADING scene.
 */
using UnityEngine;
 using System.Collections;
 
 [System.Serializable]
 public class c : MonoBehaviour {

	public c (){}

	public virtual void  Start (){StartCoroutine ( loading ());}
	public virtual IEnumerator  loading (){
		yield return new WaitForSeconds (5);
		 PlayerPrefs.SetString( "CurrentLevel", "COSENZ"); Application.LoadLevel ( "LOADING");
	}
	public virtual void  Main (){}
}
