/*
 * Hides the system cursor and draws cursorImage at the mouse position instead.
 */
using UnityEngine;

[System.Serializable]
public class YesCursor : MonoBehaviour {
  public Texture2D cursorImage;

	public YesCursor (){}

	public virtual void  Start (){
		Screen.showCursor=false;
	}
	public virtual void  OnGUI (){
    // Mouse y counts up from the bottom while GUI y counts down from the top, hence the
    // subtraction from Screen.height. The side uses integer division, so a 720 pixel high screen
    // gives 7 pixels.
    GUI.DrawTexture (new Rect (Input.mousePosition.x, Screen.height - Input.mousePosition.y, Screen.height/100, Screen.height/100), cursorImage);
	}
	public virtual void  Main (){}
}
