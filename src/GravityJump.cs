/*
 * Each physics step sets CharacterMotor.gravity1 to 150 normally or to 30000 while airborne, with
 * the particle effect emitting during the heavy gravity. Control type 0 applies heavy gravity
 * while action is held.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityJump : MonoBehaviour
{
	public ParticleEmitter effect;
	public CharacterController check;
	public NewCon NewCon;
	private CharacterMotor characterMotor;
	private int controlType;

	public virtual void Start()
	{
		characterMotor = GetComponent<CharacterMotor>();
		controlType = PlayerPrefs.GetInt("Controls");
	}

	public virtual void FixedUpdate()
	{
		if (check.isGrounded)
		{
			characterMotor.gravity1 = 150;
			effect.emit = false;
		}
		if (controlType == 0)
		{
			if (!NewCon.action)
			{
				characterMotor.gravity1 = 150;
				effect.emit = false;
			}
			else if (!check.isGrounded)
			{
				characterMotor.gravity1 = 30000;
				effect.emit = true;
			}
		}
		else
		{
			// Control types other than 0 invert the input: heavy gravity applies while airborne
			// and action is not held.
			if (NewCon.action == true)
			{
				characterMotor.gravity1 = 150;
				effect.emit = false;
			}
			else if (!check.isGrounded)
			{
				characterMotor.gravity1 = 30000;
				effect.emit = true;
			}
		}
	}
}
