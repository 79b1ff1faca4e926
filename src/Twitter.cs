/*
 * Sends a fixed status message to Twitter when an on-screen button is pressed, posts it as a form
 * field and prints whether it failed.
 */
using UnityEngine;
using System.Collections;

public class Twitter : MonoBehaviour {
		void OnGUI () {
    if (GUI.Button (new Rect(10,150,160,40), "Twitter Send")){
         // Twitter login info goes here
         StartCoroutine(TwitterSend("sample_user","YOUR_PASSWORD","Testing twitter high score for #fotonica"));
    }
	}
	
	public IEnumerator TwitterSend(string username, string password ,string message)
	{
    	// The username and password go into the URL's user-info part for HTTP basic
    	// authentication.
    	var twitterURL = "http://"+username+":" +password+ "@twitter.com/statuses/update.json";
   		WWWForm twitterForm = new WWWForm();     
   		twitterForm.AddField("status", message);
    		WWW WWWpost = new WWW(twitterURL, twitterForm);

	    yield return WWWpost;

   		 if (!string.IsNullOrEmpty(WWWpost.error)) {
			print("Twitter posting error");
        } else {
			print ("http://"+username+"@twitter.com/statuses/update.json");
        }
	}
}
