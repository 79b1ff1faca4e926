using UnityEngine;

[System.Serializable]
public class TimeDestroy : MonoBehaviour {

	public void Start () {
	
		GetComponent<Camera>().enabled = true;
		Main();
		
	}

	public void Main () {
		// Destroys the object 8 s after Main is called, from Start.
		Destroy (this.gameObject, 8);
	}
}
