/*
 * Ten seconds after start, once a player avatar exists, compares the hash of the app's first
 * signing signature, fetched through Android JNI calls, with a stored constant. On a mismatch it
 * shows a message, reports the client to the server through the avatar RPC event, and quits one
 * second later after saving.
 */
using UnityEngine;
using System.Collections;
using Login = KBEngine.Login;

public class CheckSignature : MonoBehaviour {
	private static int myHash = (int)-1629321395;

	// Use this for initialization
	void Start () {
		// Invoked by method name, so renaming delayCheckAppValid silently stops the check.
		Invoke("delayCheckAppValid",10.0f);
	}

	void delayCheckAppValid() {
		// With no avatar yet the check is skipped and not rescheduled.
		if(Login.playerAatar == null) {
			return;	
		}
		if(IsCorrect()) {
			return;
		}
		Login._instance.info("Invalid Client,Please download Game From GooglePlay");
		KBEngine.Event.fireIn("publicAvatarRPC", new System.Object[]{"reportInvalidClient",string.Empty,"cell"});
		Exit();     
	}

	void Exit() {
		StartCoroutine(exitGame());
	}

	IEnumerator exitGame() {
		yield return new WaitForSeconds(1.0f);
		GameSaveData.Save();
		Application.Quit();
	}
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Goes from UnityPlayer.currentActivity to its PackageManager, requests package info with
    /// GET_SIGNATURES, and returns true only when the first signature's Java hashCode equals
    /// myHash; a null or empty signature array gives false.
    /// </summary>
    public static bool IsCorrect()
    {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = currentActivity.Call<string>("getPackageName");
        int flags = packageManager.GetStatic<int>("GET_SIGNATURES");
        AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, flags);
        AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");

        if (signatures != null && signatures.Length > 0)
        {
            int hashCode = signatures[0].Call<int>("hashCode");
            return hashCode == myHash;
        }
        return false;
    }
}
