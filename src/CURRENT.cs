/*
 * Holds an inspector reference to a slug component; its Update does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CURRENT : MonoBehaviour
{
	public slug script;

	public virtual void Update()
	{
	}
}
