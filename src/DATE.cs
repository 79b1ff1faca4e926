/*
 * Logs the current local time and date once, when the component starts.
 */
using UnityEngine;
using System;

public class DATE : MonoBehaviour
{
    // Get the current date.
    void Start()
    {
        // hh is a 12-hour clock with no AM/PM marker, so 14:05:09 logs as 02:05:09.
        string time=DateTime.Now.ToString("hh:mm:ss");
        string date=DateTime.Now.ToString("MM/dd/yyyy");
        Debug.Log(time+" - "+date);
   
    
    }
}
