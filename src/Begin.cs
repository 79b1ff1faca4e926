using UnityEngine;
using System.Collections;
using System.Text;
using UnityEngine.UI;

public class Begin : MonoBehaviour
{
	public Texture intro;
	public GUISkin mySkin;
	public int logintrials = 0;
	private string secretKey = "YOUR_LOGIN_SECRET_KEY";
	private string loginIdUrl = "login.php?"; //be sure to add a ? to your url
	private string GlobalUrl = "http://www.scoreserver.example/";

	void OnGUI ()
	{
		GUI.skin = mySkin;
		GUI.Box(new Rect(0,0,Screen.width,Screen.height), intro, "faccia");
	}

	void Start()
	{
	// Only fills in the server address when none is stored, so a saved address survives restarts.
	if (string.IsNullOrEmpty(PlayerPrefs.GetString("GlobalUrl"))) 
		PlayerPrefs.SetString("GlobalUrl", "http://www.scoreserver.example/");
	PlayerPrefs.SetFloat("Volume", 1);
	    StartCoroutine(login());   
	    // Runs beside login, so the main menu loads after ten seconds whatever the login outcome.
	    StartCoroutine(loadiffail());   
	}
	
	void Update ()
	{
		if (!IsInvoking("login")) 
    		{
    		}
	}
	
	IEnumerator loadiffail() {
		yield return new WaitForSeconds(10);
	Application.LoadLevel("MAIN_MENU");
	}
   IEnumerator goToMenu() {
    		// Go to the menu after a second
    		yield return new WaitForSeconds (1);
    		Application.LoadLevel ("MAIN_MENU");
    	}
 
 	IEnumerator login() {
    	// Encrypt with MD5. This is used to validate that the login is legitimate
    	string hash = Md5.Md5Sum(PlayerPrefs.GetString("name")+PlayerPrefs.GetString("password")+secretKey);

    	// Build the URL used to retrieve the user_id from the account; the password goes in the posted form, not the URL
    	string my_url = PlayerPrefs.GetString("GlobalUrl") + loginIdUrl + "name=" + WWW.EscapeURL(PlayerPrefs.GetString("name")) + 
		"&email=" + WWW.EscapeURL(PlayerPrefs.GetString("email")) + "&hash=" + hash;
		WWWForm form = new WWWForm();
		// Adding a form field makes this request a POST.
		form.AddField("password", PlayerPrefs.GetString("password"));
		
    	// Post the URL to the site and create a download object to get the result
    	WWW hs_get = new WWW(my_url, form);
    	yield return hs_get;
    	
    	if (!string.IsNullOrEmpty(hs_get.error) ) {
    		//there was an error getting the Id
    		Debug.Log("There was an error getting the user ID: " + hs_get.error);
    		StartCoroutine(goToMenu());
    	} else if (!string.IsNullOrEmpty(hs_get.text)) {
    		//save the Id; a reply that is not a number gives none
    		int.TryParse(hs_get.text, out login_script.user_id_volatile);
    		StartCoroutine(goToMenu());
    	}
    	else if (logintrials<4) getUser_id_Retry();
    	else Debug.Log("Unable to connect to server");
}
 
   public void getUser_id_Retry() {
    	//a connection retry was sent
    	StartCoroutine(login());
    	// The count rises after the new attempt starts but is read only after its reply, so counts
    	// 0 to 3 allow four retries, five requests in all.
    	logintrials=logintrials+1;
    }
}
