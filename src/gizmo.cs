using UnityEngine;

[System.Serializable]
public class gizmo : MonoBehaviour {
	
	public virtual void OnDrawGizmos ()
	{
		// Red sphere of radius 30 marks this object only in the editor.
		Gizmos.color = Color.red;
		
		//Gizmo in questo caso una sfera
	    Gizmos.DrawSphere(transform.position,30f);
	}
	
	
	//Metodo passivo
	public virtual void Main () { }
}
