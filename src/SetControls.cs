//http://answers.unity3d.com/questions/354430/setting-the-keyboard-controls-in-the-options-menu-.html

using UnityEngine;
using System.Collections;
//'using' == 'import'

public class SetControls : MonoBehaviour
{
	private string[] buttonNames; 
		
	/// <summary>
	/// Waits frame by frame until some key is held, then stores that frame's typed characters at
	/// index i, growing the array if needed.
	/// </summary>
	public IEnumerator SetButtonByInput (int i)
	{
		while(!Input.anyKey)
			yield return null;
			
		if (buttonNames == null || i >= buttonNames.Length) System.Array.Resize(ref buttonNames, i + 1);
		buttonNames[i] = Input.inputString;
				
	}
}
