using UnityEngine;

/// <summary>
/// iOS's own input features.
/// </summary>
public static class InputManager_IOS
{
	public static void Vibrate()
	{
		Handheld.Vibrate();
	}
}
