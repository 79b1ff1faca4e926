/*
 * Requests a notice from a web server at Start and splits the reply by lines into static fields
 * that other scripts read. These are the notice text, its link, a global URL stored in PlayerPrefs
 * under GlobalUrl, and a price string.
 */
using UnityEngine;
using System.Collections;


using System.Collections.Generic;
using System;


public class Notification : MonoBehaviour {

	private string NotificationUrl="http://notifications.example/NTF/FTNC/notification_ftnc_1.php?";
	
	public static string notification=string.Empty;
	public static string notificationLink=string.Empty;
	public static string price="[ $4.99 ]";
	
	void Start () {
		GetNotification();
	}
	
	public void GetNotification(){
		
		WWW hs_get = new WWW(NotificationUrl);
		
		StartCoroutine(WaitForRequest(hs_get));
		
	}
	
	IEnumerator WaitForRequest(WWW hs_get)
	{
		yield return hs_get;
		
		// check for errors
		if (hs_get.error != null)
		{
			Debug.Log("There was an error getting the notification"+hs_get.error);
			// A failed request sets only GlobalUrl, to a fixed fallback; the other fields keep
			// their values.
			PlayerPrefs.SetString("GlobalUrl","http://scores.example/scoreshumble/");
		}else {
			
			// Split keeps any carriage returns, and an empty reply still yields one empty line, so
			// values[0] always exists.
			string[] values = hs_get.text.Split('\n');
			
			notification=values[0];
			Debug.Log("notification: "+values[0]);
			// A shorter reply leaves the values it lacks as they were.
			if (values.Length > 1) notificationLink = values[1];
			if (values.Length > 2) {
				Debug.Log("GlobalUrl: "+values[2]);
				PlayerPrefs.SetString("GlobalUrl",values[2]);
			}
			if (values.Length > 3) price = values[3];
		}
		
	}
}
