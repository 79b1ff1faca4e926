/*
 * Survives scene loads and holds a shared static user id.
 */
using UnityEngine;

public class login_script : MonoBehaviour {
    public static int user_id_volatile;
   
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
   
}
