using UnityEngine;

/// <summary>
/// Android's own input features.
/// </summary>
public static class InputManager_Android
{
	public static void Vibrate()
	{
		Handheld.Vibrate();
	}
}
