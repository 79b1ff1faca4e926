/*
 * Keeps its GameObject alive across scene loads unless disableInStandalone deactivates it.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	public bool disableInStandalone;

	void Awake(){
		if (disableInStandalone){
			gameObject.SetActive(false);
			return;
		}else{
			DontDestroyOnLoad(this.gameObject);
	}
}
}
