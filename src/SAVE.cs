/*
 * Declares a MonoBehaviour component with no fields or methods.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random=UnityEngine.Random;

public class SAVE : MonoBehaviour 
{
}
