/*
 * Holds inspector settings only: a prefab, a parent transform and two names.
 */
using UnityEngine;

[System.Serializable]
public class RePrefabbatorAssets : MonoBehaviour
{
	public GameObject DesiredPrefab;
	public Transform InSceneObjectsFather;
	public string InSceneObjectsName;
	public string NewObjectsName;

	public virtual void  Main ()
	{
	}
}
