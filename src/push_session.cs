using UnityEngine;
using System.Collections;
using System;

public class push_session : MonoBehaviour {
	
// this is the secret key. It is the added on to the end of the main string. It has to match your server key
	private string secretKey = "YOUR_SECRET_KEY";
	// Push session url is the server script that records play sessions
	
	private string pushSessionUrl = "fotonica_push_session.php?"; //be sure to add a ? to your url
	
	/// <summary>
	/// Set at Start; PushSession's parameter of the same name hides this field, so the method sends
	/// the caller's value.
	/// </summary>
	DateTime session_start_local;

	
	
	// Use this for initialization
	void Start(){
		session_start_local = DateTime.Now;
	}
	
	// This pushes information to our server.
	public IEnumerator PushSession(DateTime session_start_local,
	object GraphicDeviceName, 
	object GraphicShadersLevel,
	object isHighQuality, 
	object isPure,
	object user_id, 
	object control_id,
	object level_id,
	object difficulty_id,
	object isHandsOn, 
	object isLevelComplete, 
	object score, 
	object max_speed, 
	object run_distance, 
	object gold, 
	object dots, 
	DateTime session_end_local) { 


		// Encrypt with MD5. This is used to validate the high score.
		string hash = Md5.Md5Sum(user_id + secretKey);
		
		// This is where we create the information to send to the server. Namely the name username and score.
		// score is converted to a string with the ToString() function. hash is the md5 string * note, most list create WWW form objects but the 
		// result is the same as your simply creating a string that begins with a ? and uses & to append new variables. 
		string my_url = PlayerPrefs.GetString("GlobalUrl") + pushSessionUrl + 
		"session_start_local=" + WWW.EscapeURL ( session_start_local.ToString("yyyy/MM/dd HH:mm:ss") ) + 
		"&GraphicDeviceName=" + WWW.EscapeURL ( (string) GraphicDeviceName ) +  
		"&GraphicShadersLevel=" + GraphicShadersLevel + 
		"&isHighQuality=" + isHighQuality + 
		"&isPure=" + isPure +  
		"&user_id="+ user_id + 
		"&control_id="+ control_id + 
		"&level_id="+ level_id + 
		"&difficulty_id="+ difficulty_id +
		"&isHandsOn="+ isHandsOn +
		"&isLevelComplete="+ isLevelComplete +
		"&score="+score+
		"&max_speed="+max_speed+
		"&run_distance="+run_distance+
		"&gold="+gold + 
		"&dots="+dots + 
        "&session_end_local=" + WWW.EscapeURL ( session_end_local.ToString("yyyy/MM/dd HH:mm:ss") );
        
        // Dates use the 24-hour HH format and are escaped for their space and slashes.
        // GraphicDeviceName must be a string or null; the other values go in by their default
        // string form, unescaped.
        Debug.Log ("Push to "+my_url);
		// The hash covers only user_id and the key, and is added after the log line so the logged
		// URL leaves it out.
		my_url = my_url + "&hash=" + hash;

		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW( my_url );
		// Only the error field is checked; the reply body is not read.
		yield return hs_post; // Wait until the download is done
		
		if(!String.IsNullOrEmpty(hs_post.error)) {
			print("There was an error posting the high score: " + hs_post.error);
		}else{
			print ("Push ok");
		}
		
	}
}
