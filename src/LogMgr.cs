/*
 * Static passthrough that writes a message to the Unity console.
 */
using UnityEngine;

public class LogMgr : MonoBehaviour {

	static public void debugInfo(string cMsg)
    {
        Debug.Log(cMsg);
    }
}
