/*
 * Each frame, shows this object's renderer only while the RAYCASTER object is within 1000 units
 * and no collider on layersToCheck lies on the straight line between them.
 */
using UnityEngine;

[System.Serializable]
public class RaycastCheck : MonoBehaviour
{
	private GameObject player1;
	
	public LayerMask layersToCheck;
	
	public virtual void  Start ()
	{
		player1 = GameObject.Find("RAYCASTER");
	}
	
	public virtual void  Update ()
	{
		if ((Vector3.Distance(transform.position, player1.transform.position) < 1000) && !Physics.Linecast(transform.position, player1.transform.position, layersToCheck))
		{
			renderer.enabled = true;
			Debug.DrawLine(transform.position, player1.transform.position, Color.green);
		}
		else
		{
			renderer.enabled = false;
		}
	}
	
	public virtual void  Main ()
	{
	}
}
