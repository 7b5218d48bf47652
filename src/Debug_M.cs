/*
 * Static wrapper that forwards a message to Unity's Debug.Log.
 */
using UnityEngine;

public class Debug_M : MonoBehaviour {

    public static void Log(string _message)
    {
        Debug.Log(_message);
    }
}
