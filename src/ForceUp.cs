/*
 * Pushes the attached rigidbody upward with a force of 5 every rendered frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ForceUp : MonoBehaviour
{
	public ForceUp()
	{
	}

	public virtual void Update()
	{
		rigidbody.AddForce(Vector3.up * 5);
	}
}
