/*
 * Keeps the object carrying this component alive when new scenes load.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuCheck : MonoBehaviour
{
	public virtual void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
