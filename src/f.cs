/*
 * Once player1 falls below a height of -600, stores a level name under the CurrentLevel
 * PlayerPrefs key according to the loaded scene index, then loads the LOADING scene.
 */
using UnityEngine;
 
 [System.Serializable]
 public class f : MonoBehaviour {
	public Transform player1;


	public f (){}

	public virtual void  Update (){
	if(player1.position.y < -600){

	  // Scene indices 1 to 6 each map to one name, and any other index does nothing. The check
	  // repeats every frame while the player stays below -600, until the scene load takes effect.
	  if(Application.loadedLevel==1){ PlayerPrefs.SetString( "CurrentLevel", "CAVOUR"); Application.LoadLevel ( "LOADING");}
	if(Application.loadedLevel==2){ PlayerPrefs.SetString( "CurrentLevel", "CAIROLI"); Application.LoadLevel ( "LOADING");}
	if(Application.loadedLevel==3){ PlayerPrefs.SetString( "CurrentLevel", "CADORNA"); Application.LoadLevel ( "LOADING");}
	if(Application.loadedLevel==4){ PlayerPrefs.SetString( "CurrentLevel", "ENDLESS1"); Application.LoadLevel ( "LOADING");}
	if(Application.loadedLevel==5){ PlayerPrefs.SetString( "CurrentLevel", "BONUS"); Application.LoadLevel ( "LOADING");}
	if(Application.loadedLevel==6){ PlayerPrefs.SetString( "CurrentLevel", "COSENZ"); Application.LoadLevel ( "LOADING");}

	}
	}

	public virtual void  Main (){}
}
