using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Test panel that edits the fake values and both URLs on screen, then sends or loads scores on
/// button clicks.
/// </summary>
public class HSController : MonoBehaviour
{
	// this is the secret key. It is the added on to the end of the main string. It has to match your server key
	private string secretKey = "YOUR_SECRET_KEY";
	// Highscore url is the url to the server that processes new highscores in to the database
	public string addScoreUrl = "http://www.scoreserver.example/addscore.php?"; //be sure to add a ? to your url
	// hiscoreURL is the url to the file that gets the highscores from our server. See http://forum.unity3d.com/threads/97050-PHP-highscore-Help
	public string highscoreUrl = "http://www.scoreserver.example/display.php";
	/// <summary>
	/// With these defaults the score hash is taken over "110001" plus the key; the empty string in
	/// postScore keeps user_id and score from being added as numbers.
	/// </summary>
	public int fakeuser = 1;
	public int fakescore = 1000;
	public int fakedifficulty = 1;
	public string fakeurl = "dsfsdf";
	// Use this for initialization
	void Start(){
	}
	
	// This websites posts information to our server.
	IEnumerator postScore(int user_id, int score, int difficulty_id) { 
		
		// Encrypt with MD5. This is used to validate the high score.
		string hash = Md5.Md5Sum(user_id + "" + score + difficulty_id + secretKey);
		
		// This is where we create the information to send to the server. Namely the name username and score.
		// score is converted to a string with the ToString() function. hash is the md5 string * note, most list create WWW form objects but the 
		// result is the same as your simply creating a string that begins with a ? and uses & to append new variables. 
		string highscore_url = addScoreUrl + "user_id="+ user_id + "&score="+score+"&difficulty_id="+ difficulty_id +"&hash="+hash;

		// Shows the request URL, hash included, in the label drawn by OnGUI.
		fakeurl = highscore_url;
		
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(highscore_url);
		yield return hs_post; // Wait until the download is done
		
		// Only errors are reported; any reply body is ignored.
		if(!(String.IsNullOrEmpty(hs_post.error))) {
			print("There was an error posting the high score: " + hs_post.error);
		}
		
	}
	
	// Get the scores from the server
	IEnumerator getScores(){
		// Needs a GUIText on this object; this text stays if the request fails.
		guiText.text = "Loading Scores";
		WWW hs_get = new WWW(highscoreUrl);
		yield return hs_get;
		if(!(String.IsNullOrEmpty(hs_get.error))) {
			print("There was an error getting the high score: " + hs_get.error);
		} else {
			guiText.text = hs_get.text; // this is a GUIText that will display the scores in game.
		}
	}
	void OnGUI () {
		// TryParse writes 0 when the field holds no number, so an emptied field becomes 0. Number
		// fields cap at 25 characters, URLs at 256.
		int.TryParse( GUI.TextField (new Rect ( 10, 50, 200, 20), (fakeuser).ToString(),  25), out fakeuser);
		addScoreUrl  = GUI.TextField (new Rect ( 10, 10, 500, 20), addScoreUrl,  256);
		highscoreUrl = GUI.TextField (new Rect ( 10, 30, 500, 20), highscoreUrl, 256);
		int.TryParse( GUI.TextField (new Rect ( 10, 70, 200, 20), (fakescore).ToString(),  25), out fakescore);
		int.TryParse( GUI.TextField (new Rect ( 10, 90, 200, 20), (fakedifficulty).ToString(),  25), out fakedifficulty);
		GUI.Label(new Rect(500, 10, 1500, 20), fakeurl);

		// Each click starts a new request without waiting for earlier ones.
		if (GUI.Button(new Rect(10, 130, 100, 30), "SEND SCORE")){
			StartCoroutine(postScore(fakeuser, fakescore, fakedifficulty));
		}
		if (GUI.Button(new Rect(10, 160, 100, 30), "LOAD SCORE")){
			StartCoroutine(getScores());
		}
	}

}
