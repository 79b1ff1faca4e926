/*
 * A component with no behaviour; Main has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class NewScore : MonoBehaviour
{
	public virtual void  Main ()
	{
	}
}
