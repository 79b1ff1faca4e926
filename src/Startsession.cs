using System;
using UnityEngine;
using System.Collections;


public class Startsession : MonoBehaviour
{
	//Get answer from PhP via a cypted key
	private string secretKey = "YOUR_SECRET_KEY"; 
	
	private string addSessionUrl = "addsession.php?"; //be sure to add a ? to your url
	private string closeSessionUrl = "add_session_results.php?";
	private string getSessionIdUrl = "get_session_id.php?";
	
	private int fakeuser = 1;
	private int fakescore = 1000;
	private int fakedifficulty = 1;
	private string fakeurl = "dsfsdf";
	
	/// <summary>
	/// Static, so every instance and later scene sees the same session id.
	/// </summary>
	public static int current_sessionid;
	public static int current_userid = 1;
	private int sessiontrials = 0;
	
	void  Start (){
		DateTime session_start_local = DateTime.Now;
		// Both requests start in the same frame, so the ID lookup can reach the server before the
		// new session is stored.
		StartCoroutine(initSession(session_start_local,SystemInfo.graphicsDeviceName,SystemInfo.graphicsShaderLevel,"1","1",current_userid,1,1,1,1));
		StartCoroutine(getSessionID(current_userid,session_start_local));
	}
	
	/// <summary>
	/// The session is found by user id plus the start time text, which must match what initSession
	/// sent; both come from the same DateTime.
	/// </summary>
	public IEnumerator getSessionID(object user_id, object session_start_local  ){
        string my_url = PlayerPrefs.GetString("GlobalUrl") + getSessionIdUrl +
        	"user_id=" + user_id + 
        	"&session_start_local=" + WWW.EscapeURL(session_start_local.ToString());
        
        WWW hs_get = new WWW(my_url);
        yield return hs_get;
     
        if(!string.IsNullOrEmpty(hs_get.error)) {        	
            Debug.Log("There was an error getting the session ID: " + hs_get.error);
            // 0 marks no session; OnGUI only closes a session when the id is nonzero.
            current_sessionid = 0;
        }
        else {
            string queryResult = hs_get.text;
            if(!string.IsNullOrEmpty(queryResult)) {
                // A reply that is not a number gives no session id.
                System.Int32.TryParse(queryResult, out current_sessionid);
            }
            else{
            	current_sessionid = 0;
            	// The session may not be stored yet: ask again half a second later, a few times at most.
            	yield return new WaitForSeconds(0.5f);
            	// The counter is shared and never reset: checks at 0, 1, 2 and 3 pass, so up to
            	// four retries, five requests in all.
            	if (sessiontrials++ < 4) getSessionID_Retry(user_id, session_start_local);	
            }
        }
    }
    
    public void getSessionID_Retry(object user_id, object session_start_local  ){
    	 StartCoroutine(getSessionID(user_id, session_start_local  ));
    }
    
	public IEnumerator initSession(object session_start_local, object GraphicDeviceName, object GraphicShadersLevel
		, object isHighQuality, object isPure, object user_id, object control_id, object level_id, object difficulty_id, object isHandsOn) {
    	
    	// The hash covers only the user id followed by the key, not the other fields.
    	string hash = Md5.Md5Sum(user_id+secretKey);
    	
    	string my_url = PlayerPrefs.GetString("GlobalUrl") + addSessionUrl + 
    	"session_start_local=" + WWW.EscapeURL(session_start_local.ToString()) +    		
    	"&GraphicDeviceName=" + WWW.EscapeURL(Convert.ToString(GraphicDeviceName))  + 
    	"&GraphicShadersLevel=" + GraphicShadersLevel +    	
    	"&isHighQuality=" + (isHighQuality) +
    	"&isPure=" + (isPure) +
    	"&user_id=" + user_id + 
    	"&control_id=" + control_id +
    	"&level_id=" + level_id +
    	"&difficulty_id=" + difficulty_id + 
    	"&isHandsOn=" + isHandsOn +
    	"&hash=" + hash;
    	
    	// Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(my_url);
        yield return hs_post; // Wait until the download is done
     
        if(!string.IsNullOrEmpty(hs_post.error))
        {
            print("There was an error posting the high score: " + hs_post.error);            
        }
    }
    
    public  IEnumerator closeSession(object id,object isLevelComplete,object score,object max_speed
    ,object run_distance,object gold,object dots,object session_end_local) {
    	// Here the hash is built from the session id instead of the user id.
    	string hash = Md5.Md5Sum(id + secretKey);

    	string my_url = PlayerPrefs.GetString("GlobalUrl") + closeSessionUrl + 
    	"id=" + id +
    	"&isLevelComplete=" + isLevelComplete +
    	"&score=" + score +    	
    	"&max_speed=" + max_speed +    	 
    	"&run_distance=" + run_distance +
    	"&gold=" + gold +
    	"&dots=" + dots + 
    	"&session_end_local=" + WWW.EscapeURL(session_end_local.ToString()) +
    	"&hash=" + hash;
    	
    	Debug.Log(my_url);
    	
    	// Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(my_url);
        yield return hs_post; // Wait until the download is done
     
        if(!string.IsNullOrEmpty(hs_post.error))
        {
            print("There was an error posting the high score: " + hs_post.error);
        }
    }
    void OnGUI(){
    	
    	if (GUI.Button(new Rect(10,70,50,30), "Click"))
        if(current_sessionid != 0)
    	StartCoroutine(closeSession(current_sessionid,1,98,34,54,10,20,DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));	
    
    }
    
}
