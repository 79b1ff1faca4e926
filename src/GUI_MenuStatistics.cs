using UnityEngine;

/// <summary>
/// Empty behaviour; it has no effect on the menus.
/// </summary>
public class GUI_MenuStatistics : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
