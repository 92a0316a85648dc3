/*
 * Builds the end-of-match screen from the static results left in FightManager and reports them.
 * Start switches between the royale layout and the ordinary layout by toggling two object lists,
 * fills the labels and grants gold through a KBEngine event. It then updates the local best
 * records in GameSaveData for the current mode and fires record events that carry the player's
 * name. It also starts a repeating call that removes leftover body effects from the scene. The
 * return and restart handlers close the ad banner, force that same removal, wait 0.05 seconds, and
 * then load the main scene or start a new fight in the same mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class GameOver : MonoBehaviour {

    // 长度
    public UILabel lengthLabel;
    // 击杀
    public UILabel killLabel;
    // 全服历史最高长度
    public UILabel maxLengthLabel;
    //通用模式 获得的金币
    public UILabel commMoneyNumLabel;
    //创造新记录图标
    public GameObject newRecordObj;

    //大逃杀提示
    public UILabel royaleTipsLabel;
    //排名
    public UILabel royaleRankNumLabel;
    //获得金币
    public UILabel royaleMoneyNumLabel;

    //大逃杀隐藏的物体
    public List<GameObject> arrRoyaleHideObj = new List<GameObject>();
    //大逃杀显示的物体
    public List<GameObject> arrRoyaleShowObj = new List<GameObject>();

    // Use this for initialization
	private void Start () {

        // Royale mode shows only the objects in arrRoyaleShowObj and hides those in
        // arrRoyaleHideObj. Other modes do the reverse. Null entries in either list are skipped.
        if(FightManager.mode == GameConfig.pveRoyaleMode)
        {
            foreach(GameObject obj in arrRoyaleShowObj)
            {
                if(obj != null)
                {
                    obj.SetActive(true);
                }
            }
            foreach (GameObject obj in arrRoyaleHideObj)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }

            //显示排名
            royaleRankNumLabel.text = FightManager.royaleRank.ToString();
            //排名奖励 = EnemyNum + 2 - 排名，然后除以3
            int iGetMoney = (GameConfig.pveRoyaleEnemyNum + 2 - FightManager.royaleRank) / 3;
            // The reward uses integer division, so the remainder is dropped. For example, with an
            // enemy count of 10 and rank 3, (10 + 2 - 3) / 3 = 3. Rank 1 gives 11 / 3 = 3, which
            // is then doubled to 6 here. Any rank of 1 or less counts as a win.
            if (FightManager.royaleRank <= 1)// 第一名
            {
                royaleTipsLabel.text = ScriptLocalization.WINNER_WINNER__CHICKEN_DINNER_;
                iGetMoney = iGetMoney * 2;
            }
            else
            {
                royaleTipsLabel.text = ScriptLocalization.don_t_give_up__keep_on_going_;
            }

            // The gold is granted through a KBEngine event aimed at the cell part of the avatar
            // and passed as a string. The label shows the same amount.
            KBEngine.Event.fireIn("publicAvatarRPC", "addGoldMoney", iGetMoney.ToString(), "cell");
            royaleMoneyNumLabel.text = "+" + iGetMoney.ToString();
        }
        else
        {
            foreach (GameObject obj in arrRoyaleShowObj)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }
            foreach (GameObject obj in arrRoyaleHideObj)
            {
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
            //长度小于10的情况下，按10记录
            lengthLabel.text = FightManager.playerLength.ToString();
            // The label above already holds the raw length, so only the value used for the records
            // below is raised to at least 10.
            if (FightManager.playerLength < 10)
            {
                FightManager.playerLength = 10;
            }
            // A negative collected gold amount is treated as zero, so the event never asks for
            // gold to be taken away.
            if (FightManager.collectGoldNum < 0)
            {
                FightManager.collectGoldNum = 0;
            }
            KBEngine.Event.fireIn("publicAvatarRPC", "addGoldMoney", FightManager.collectGoldNum.ToString(), "cell");
            commMoneyNumLabel.text = "+" + FightManager.collectGoldNum.ToString();
        }
        
        //移出场景身上图标
        InvokeRepeating("clean_unload_body", 0.2f, 0.05f);

        //发送记录到服务器
        string temStr = string.Empty;
        // temStr and iValue are reused for each record key and value pair sent below.
        int iValue = 0;
        //游戏击杀数
        killLabel.text = FightManager.kill.ToString();
        // Each ordinary mode follows the same steps: keep the higher kill count locally, send the
        // kill record, then compare the length. The kill record is sent even when it is not a new
        // best.
        if (FightManager.mode == GameConfig.classicMode)
        {
            if (GameSaveData.maxClassicKill < FightManager.kill)
            {
                GameSaveData.maxClassicKill = FightManager.kill;
            }
            temStr = "classicKill";
            iValue = FightManager.kill;
            KBEngine.Event.fireIn("sendUserRecord", temStr, iValue); 
            KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);

            // Only a strictly greater length counts as a new record and shows newRecordObj, while
            // an equal length hides it. The label then shows the stored best, which becomes the
            // new length when the old best was beaten.
            if (GameSaveData.maxClassicLength < FightManager.playerLength)
            {
                GameSaveData.maxClassicLength = FightManager.playerLength;
                newRecordObj.gameObject.SetActive(true);
            }
            else
            {
                newRecordObj.gameObject.SetActive(false);
            }
            maxLengthLabel.text = GameSaveData.maxClassicLength.ToString();
            temStr = "classicLength";
            // The length sent is the clamped value, so a match that ended below 10 is reported as
            // 10.
            iValue = FightManager.playerLength;
            KBEngine.Event.fireIn("sendUserRecord", temStr, iValue); 
            KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);
        }
        else if (FightManager.mode == GameConfig.limitMode)
        {
            
            if (GameSaveData.maxLimitKill < FightManager.kill)
            {
                GameSaveData.maxLimitKill = FightManager.kill;
            }
            temStr = "limitKill";
            iValue = FightManager.kill;
            KBEngine.Event.fireIn("sendUserRecord", temStr, iValue); 
            KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);

            if (GameSaveData.maxLimitLength < FightManager.playerLength)
            {
                GameSaveData.maxLimitLength = FightManager.playerLength;
                newRecordObj.gameObject.SetActive(true);
            }
            else
            {
                newRecordObj.gameObject.SetActive(false);
            }
            maxLengthLabel.text = GameSaveData.maxLimitLength.ToString();
            temStr = "limitLength";
            iValue = FightManager.playerLength;
            KBEngine.Event.fireIn("sendUserRecord", temStr, iValue);
            KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);
        }
        else if (FightManager.mode == GameConfig.pvpFreeMode)
        {
            if (GameSaveData.maxPvpFreeKill < FightManager.kill)
            {
                GameSaveData.maxPvpFreeKill = FightManager.kill;
            }
            temStr = "pvpFreeKill";
            iValue = FightManager.kill;
            KBEngine.Event.fireIn("sendUserRecord", temStr, iValue); 
            KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);

            if (GameSaveData.maxPvpFreeLength < FightManager.playerLength)
            {
                GameSaveData.maxPvpFreeLength = FightManager.playerLength;
                newRecordObj.gameObject.SetActive(true);
            }
            else
            {
                newRecordObj.gameObject.SetActive(false);
            }
            maxLengthLabel.text = GameSaveData.maxPvpFreeLength.ToString();
            temStr = "pvpFreeLength";
            iValue = FightManager.playerLength;
            KBEngine.Event.fireIn("sendUserRecord", temStr, iValue); 
            KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);
        }else if(FightManager.mode == GameConfig.pveRoyaleMode)//大逃杀模式
        {
            //大逃杀模式排名
            KBEngine.Event.fireIn("sendUserRecord", "pveRoyaleModeRank", FightManager.royaleRank);
            // In royale mode the rank goes only to sendUserRecord. A win sends the stored chicken
            // count plus one under pveRoyaleChicken. This code does not raise the local counter
            // itself.
            if(FightManager.royaleRank <= 1)
            {
                temStr = "pveRoyaleChicken";
                iValue = GameSaveData.maxPveRoyaleChicken + 1;
                KBEngine.Event.fireIn("sendUserRecord", temStr, iValue);
                KBEngine.Event.fireIn("sendUserRecordToBase", temStr, iValue, GameSaveData.cPlayerName);
            }
        }

        // Ads are shown only when the SDK singleton exists.
        if (XiaoMiSDK._instance != null)
        {
            XiaoMiSDK._instance.showAllAd();
        }
    }

    //清除场景的身上特效
    private void clean_unload_body()
    {
        FightManager.remove_unload_body();
    }

    // Update is called once per frame
    private void Update () {
        
	}

    //点击回复血包按钮 （暂无）
    void clickLookVideoButton()
    {
    }

    //返回主场景
    void jumpBackMain()
    {
        // The loading screen is started, if present, before the scene change begins.
        if (LoadingFightMgr._instance != null)
        {
            LoadingFightMgr._instance.beginLoad();
        }

        if (XiaoMiSDK._instance != null)
        {
            XiaoMiSDK._instance.closeBanner();
        }

        StartCoroutine(backMain());
    }

    IEnumerator backMain()
    {
        // Leftover body effects are force-removed first, and a single 0.05 second wait passes
        // before the main scene loads.
        FightManager.force_remove_unload_body();
        yield return new WaitForSeconds(0.05f);
        ResourceMgr.getInstance().LoadScene("main");
        yield break;
    }

    //重来一局按钮
    private void RestartButton()
    {
        if (XiaoMiSDK._instance != null)
        {
            XiaoMiSDK._instance.closeBanner();
        }

        StartCoroutine(RestartScene());
    }

    //重来一局
    IEnumerator RestartScene()
    {
        FightManager.force_remove_unload_body();
        yield return new WaitForSeconds(0.05f);
        // A new fight starts with the mode still stored in FightManager.mode, so the player
        // replays the mode just finished.
        SceneMgr.GetInstance().startFight(FightManager.mode);
        yield break;
    }

    /// <summary>
    /// Sends one record pair through both record events, the same pair of calls Start makes for
    /// each record.
    /// </summary>
    public static void testSendData(string cKey,int iValue)
    {
        KBEngine.Event.fireIn("sendUserRecord", cKey, iValue);
        KBEngine.Event.fireIn("sendUserRecordToBase", cKey, iValue, GameSaveData.cPlayerName);
    }
}
