/*
 * Drives a chat panel from KBEngine events: Start registers the handlers and requests history.
 * History replies and new messages are appended to textlist1 with their say tag localised, and
 * OnDestroy removes the same registrations.
 */
using UnityEngine;
using System.Collections;

public class Chat : MonoBehaviour {

    public UITextList textlist1;
    public UILabel inputTextLabel;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        KBEngine.Event.registerOut("onReqChatHistory", this, "onReqChatHistory");
        KBEngine.Event.registerOut("onAddAChatMsg", this, "onAddAChatMsg");
        initChatHistory();
    }

    private void initChatHistory()
    {
        KBEngine.Event.fireIn("reqChatHistory");
    }

    /// <summary>
    /// Rewrites the say tag after the closing bracket of a name in each of its three spellings;
    /// Arabic text gets just a colon, and other languages get the localised word.
    /// </summary>
    public static string convertSayTag(string cMsg)
    {
        if (GameConfig.isArabicLanguage())
        {
            cMsg = cMsg.Replace("]say: ", "]: ");
            cMsg = cMsg.Replace("]說: ", "]: ");
            cMsg = cMsg.Replace("]说: ", "]: ");
        }
        else
        {
            cMsg = cMsg.Replace("]say: ", "]" + I2.Loc.ScriptLocalization.say + ": ");
            cMsg = cMsg.Replace("]說: ", "]" + I2.Loc.ScriptLocalization.say + ": ");
            cMsg = cMsg.Replace("]说: ", "]" + I2.Loc.ScriptLocalization.say + ": ");
        }
        return cMsg;
    }

    public void onReqChatHistory(KBEngine.Entity entity, object oHistory)
    {
        System.Collections.Generic.List<object> oHist = (System.Collections.Generic.List<object>)oHistory;

        // Shows only the local player's history; an empty history leaves the current list
        // untouched.
        if (!entity.isPlayer())
            return;

        if(oHist.Count <= 0)
        {
            return;
        }

        textlist1.Clear();
        foreach (object item in oHist)
        {
            // A blank entry precedes every message as a spacer.
            textlist1.Add(" ");
            textlist1.Add(convertSayTag((string)item));
        }
    }

    public void onAddAChatMsg(KBEngine.Entity entity, object oMsg)
    {
        string msg = (string)oMsg;
        if (textlist1 == null)
            return;

        textlist1.Add(" ");

        textlist1.Add(convertSayTag(msg));
    }



    private void clickSendChatMsg()
    {
        // Empty input sends nothing; otherwise the text is sent with the bracketed player name and
        // the say tag that convertSayTag rewrites on display.
        if(inputTextLabel.text.ToString().Length <= 0)
        {
            return;
        }

        //加上玩家名称
        KBEngine.Event.fireIn("sendChatMsg", "[" + GameSaveData.cPlayerName + "]say:  " + inputTextLabel.text.ToString());
        inputTextLabel.text = string.Empty;
    }

    private void jumpBackMain()
    {
        StartCoroutine(backMain());
    }

    /// <summary>
    /// Waits 0.4 seconds before loading the main scene.
    /// </summary>
    private IEnumerator backMain()
    {
        yield return new WaitForSeconds(0.4f);
        ResourceMgr.getInstance().LoadScene("main");
    }

    void OnDestroy()
    {
        KBEngine.Event.deregisterOut("onReqChatHistory", this, "onReqChatHistory");
        KBEngine.Event.deregisterOut("onAddAChatMsg", this, "onAddAChatMsg");
    }
}
