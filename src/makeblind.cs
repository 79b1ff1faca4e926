using UnityEngine;

[System.Serializable]
public class makeblind : MonoBehaviour {
	
	//Variabile sul transform del game object del player
	public Transform Player1;
	
	
	public virtual void Update ()
	{
		//Finche' il player non supera la posizione z 34000
		if(Player1.position.z < 34000)
		{
			//il gameobject sta 417 davanti al player
			var yNew = Player1.position.z + 417;
			//creo un vettore 3d uguale a quello del transform
			Vector3 v3Temp = transform.position;
			//assegno alle posizione di z il valore di yNew
			v3Temp.z = yNew;
			// Only z changes; x and y keep the object's own values.
			transform.position = v3Temp;
		}
	}
	
	//Metodo passivo
	public virtual void Main () { }
}
