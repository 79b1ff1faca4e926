/*
 * Defines a Unity component whose only method, Main, does nothing.
 */
using UnityEngine;

public class AutoScrittura : MonoBehaviour {
	void Main () {}
} 
