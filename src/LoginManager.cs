using UnityEngine;
using System.Collections;

/// <summary>
/// The player's login to the game's web server: login.php with name, password, email and the MD5
/// hash, as Begin sends it at boot. The name, password and email are kept in PlayerPrefs, where
/// Begin reads them.
/// </summary>
public class LoginManager : MonoBehaviour
{
	/// <summary>Every status past STATUS_LOGGED is an error.</summary>
	public enum LoginStatus { STATUS_NONE, STATUS_CONNECTING, STATUS_LOGGED, STATUS_ERROR, STATUS_TIMEOUT }

	public static LoginStatus status = LoginStatus.STATUS_NONE;
	public static string loginName = string.Empty;

	private string secretKey = "YOUR_LOGIN_SECRET_KEY";
	private string loginIdUrl = "login.php?";

	public static bool IsLoggedIn()
	{
		return status == LoginStatus.STATUS_LOGGED;
	}

	public void Login(string user, string pass, string email)
	{
		PlayerPrefs.SetString("name", user);
		PlayerPrefs.SetString("password", pass);
		PlayerPrefs.SetString("email", email);
		status = LoginStatus.STATUS_CONNECTING;
		StartCoroutine(login(user, pass, email));
	}

	public void Logoff()
	{
		status = LoginStatus.STATUS_NONE;
		loginName = string.Empty;
		login_script.user_id_volatile = 0;
		PlayerPrefs.SetString("password", string.Empty);
	}

	IEnumerator login(string user, string pass, string email)
	{
		string hash = Md5.Md5Sum(user + pass + secretKey);
		string my_url = PlayerPrefs.GetString("GlobalUrl") + loginIdUrl + "name=" + WWW.EscapeURL(user) +
			"&email=" + WWW.EscapeURL(email) + "&hash=" + hash;
		WWWForm form = new WWWForm();
		form.AddField("password", pass);
		WWW hs_get = new WWW(my_url, form);
		yield return hs_get;
		int id;
		if (hs_get.error != null && hs_get.text != string.Empty)
		{
			// The server answered and refused: a taken name or a wrong password.
			status = LoginStatus.STATUS_ERROR;
		}
		else if (hs_get.error != null || !int.TryParse(hs_get.text, out id))
		{
			status = LoginStatus.STATUS_TIMEOUT;
		}
		else
		{
			login_script.user_id_volatile = id;
			loginName = user;
			status = LoginStatus.STATUS_LOGGED;
		}
	}
}
