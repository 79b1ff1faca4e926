using UnityEngine;

/// <summary>
/// The player's login to the game's web server.
/// </summary>
public class LoginManager : MonoBehaviour
{
	/// <summary>Every status past STATUS_LOGGED is an error.</summary>
	public enum LoginStatus { STATUS_NONE, STATUS_CONNECTING, STATUS_LOGGED, STATUS_ERROR, STATUS_TIMEOUT }

	public static LoginStatus status = LoginStatus.STATUS_NONE;
	public static string loginName = string.Empty;
}
