/*
 * Holds an inspector-editable list that pairs each mesh with separate mobile and PC integers.
 */
using UnityEngine;

[System.Serializable]
public class NormalsImportValues : MonoBehaviour
{
	public NormalValuesArray[] normalValuesArray;
	public virtual void  Main ()
	{
	}
}
[System.Serializable]
public class NormalValuesArray
{
	public Mesh model;
	public int mobileValue;
	public int pcValue;
}
