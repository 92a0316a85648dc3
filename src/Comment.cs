/*
 * Rating-screen handlers: one reports the rating action to the server, posts a chat message at
 * most once a minute and opens the store page; the other loads the main scene after 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class Comment : MonoBehaviour {
    private float fLastCommentMsgTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void jumpComment() {
        KBEngine.Event.fireIn("publicAvatarRPC", new System.Object[] { "rateInGooglePlay", "1", "cell" });

        // The default 0 passes, so the first press always posts; after that, a post at time 100
        // blocks further posts until after time 160.
        if (this.fLastCommentMsgTime <= 0.1f
            || Time.time > this.fLastCommentMsgTime + 60.0f) {
                 KBEngine.Event.fireIn("sendChatMsg", new System.Object[] { "["+GameSaveData.cPlayerName+ "]say:  "
                     + I2.Loc.ScriptLocalization.Get("I give this game 5 stars in Google Play Store, And get 1000 Gold.", true) });
                 this.fLastCommentMsgTime = Time.time;
        }
        Application.OpenURL("market://details?id=com.example.tanchishelaizhan");
    }

    void jumpBackMain() {
        StartCoroutine(backMain());
    }

    IEnumerator backMain() {
        yield return new WaitForSeconds(0.1f);
        ResourceMgr.getInstance().LoadScene("main");
    }
}
