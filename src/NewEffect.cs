/*
 * Disables the grayscale effect on the camera named nomecamera while player1's forward z velocity
 * exceeds bnspeed, and re-enables it otherwise. bnchanged makes enabled change only when the
 * threshold is crossed.
 */
using UnityEngine;

[System.Serializable]
public class NewEffect : MonoBehaviour
{
	public CharacterController player1;
	public GrayscaleEffect bn;
	[System.NonSerialized]
	public static int bnspeed=700;
	public string nomecamera;
	public bool bnchanged;
	public virtual void  Start ()
	{
		bn=GameObject.Find(nomecamera).GetComponent(typeof(GrayscaleEffect)) as GrayscaleEffect;
	}

	public virtual void  Update ()
	{
		if (player1.velocity.z>bnspeed)
		{
			if (bnchanged==false)
			{
				bnchanged=true;
				bn.enabled=false;
			}
		}
		else
		{
			if (bnchanged==true)
			{
				bnchanged=false;
				bn.enabled=true;
			}
		}
	}
	public virtual void  Main ()
	{
	}
	public NewEffect ()
	{
		nomecamera = "CAMERABNP1";
	}
}
