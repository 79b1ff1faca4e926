using UnityEngine;

/// <summary>
/// Marks the player's object that holds the impact (somersault) Animation.
/// </summary>
public class Capriola : MonoBehaviour
{
}
