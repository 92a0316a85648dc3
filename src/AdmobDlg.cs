/*
 * Shows AdMob interstitial and rewarded-video ads, and skips interstitials when the Lua
 * userGameData module reports a positive remove-ad value. Timing and game-count state are static,
 * so every instance shares them. startInterstitialAd counts a finished game, then runs the load
 * check and then the show check. The rewarded-video callback grants the reward picked by
 * lastRewardVideoType, notifies the server through a KBEngine event and shows a message. A later
 * close event ends a pending relive.
 */
using UnityEngine;
using KBEngine;
using XLua;

public class AdmobDlg : MonoBehaviour
{
    [CSharpCallLua]
    public interface IuserGameData
    {
        int getRemovead();
        void addGoldMoneybyVideo();
    }

    public static float fLastRequestAdmobTime = 0;
    public static float lastShowAdmobTime = 0;
    public static int iAllGameCnt = 0;
    public static int lastShowAdmobGameCnt = 0;
    /// <summary>
    /// Minimum seconds between shown interstitials, 300 by default; setInterstitialInterval
    /// replaces it.
    /// </summary>
    static int iShowInterstitialInterval = 5 * 60;

    public static AdmobDlg _instance;

    public admob.Admob ad;

    /// <summary>
    /// Zero means no reward is pending; otherwise it holds realiveType, jinbiType or blockType.
    /// </summary>
    public static int lastRewardVideoType = 0;
    public static int realiveType = 1;
    public static int jinbiType = 2;
    public static int blockType = 3;
    /// <summary>
    /// Set when a relive or block reward is granted, so the following onAdClosed knows to finish
    /// it.
    /// </summary>
    public static bool bFinishVideoForRelive = false;

    static float fLastLoadVideoTime = 0;


    /// <summary>
    /// Runs the Lua require and fetches the userGameData table on every call, then returns its
    /// remove-ad value.
    /// </summary>
    private int getRemovead()
    {
        int removeAd = 0;

        XLua.LuaEnv luaenv = LuaEnvMgr.get_instance();
        luaenv.DoString("require('userGameData')");
        IuserGameData userGameData = luaenv.Global.Get<IuserGameData>("userGameData");
        removeAd = userGameData.getRemovead();

        return removeAd;
    }

    public bool userRemoveAd()
    {
        if (getRemovead() > 0)
            return true;

        return false;
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;

            if (userRemoveAd())
                return;
        }
    }


    public void loadVideo()
    {
        if (ad == null)
		{
			Debug.Log("ad is null, please check setting for admob");
			return;
		}

        // Allows at most one load per 60 seconds: after a load at time 100, calls before 160
        // return early.
        if (Time.time < fLastLoadVideoTime + 60.0f)
            return;

        fLastLoadVideoTime = Time.time;
        ad.loadRewardedVideo("YOUR_REWARDED_VIDEO_AD_UNIT_ID");
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public void checkLoadInterstitialAd()
    {
        // A zero timestamp means no request has been made yet, so the first call always passes.
        // The timestamp is updated even when the ad is already ready.
        if (fLastRequestAdmobTime > 0 && Time.time <= 60 + fLastRequestAdmobTime)
            return;

        fLastRequestAdmobTime = Time.time;

        if (ad.isInterstitialReady() == false)
        {
            ad.loadInterstitial();
        }
    }

    public static void setInterstitialInterval(int iInterval)
    {
        // Zero or negative values are ignored, and the current interval is kept.
        if (iInterval <= 0)
            return;

        iShowInterstitialInterval = iInterval;
    }

    public void checkShowInterstitialAd()
    {
        if (lastShowAdmobTime > 0 && Time.time <= iShowInterstitialInterval + lastShowAdmobTime)
            return;

        // Requires more than three games since the last show. If the last show was at game 4, game
        // 7 is blocked (4+3>=7) and game 8 may show.
        if (lastShowAdmobGameCnt + 3 >= iAllGameCnt)
            return;

        if(ad.isInterstitialReady() == false)
            return;

        // Both markers are updated only when an ad is actually shown.
        lastShowAdmobTime = Time.time;
        lastShowAdmobGameCnt = iAllGameCnt;

        ad.showInterstitial();
    }

    public void startInterstitialAd()
    {
        if (userRemoveAd())
            return;

        // The game is counted before the checks, so it counts even when no ad appears. Loading
        // runs before showing so that an ad which isn't ready gets requested.
        iAllGameCnt++;
        checkLoadInterstitialAd();
        checkShowInterstitialAd();
    }

    public void startRewardVideo(int fromType)
    {
    }

    public bool isVideoReady()
    {
        return false;
    }

    public void checkLoadVideo()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnGUI()
    {
    }

    void onInterstitialEvent(string eventName, string msg)
    {
        if (eventName == admob.AdmobEvent.onAdLoaded)
        {
        }
    }

    void addVideoGoldMoney()
    {
        XLua.LuaEnv luaenv = LuaEnvMgr.get_instance();
        luaenv.DoString("require('userGameData')");
        IuserGameData userGameData = luaenv.Global.Get<IuserGameData>("userGameData");
        userGameData.addGoldMoneybyVideo();
    }

    void noticeMsg()
    {
        if (lastRewardVideoType == realiveType || lastRewardVideoType == blockType)
        {
            Login._instance.info(I2.Loc.ScriptLocalization.Congratulation__Relive);
        }
        else if(lastRewardVideoType == jinbiType)
        {
            Login._instance.info(I2.Loc.ScriptLocalization.Add_10_gold);
        }
    }

    void onRewardedVideoEvent(string eventName, string msg)
    {
        if (eventName == admob.AdmobEvent.onRewarded)
        {
            if (lastRewardVideoType == 0)           // 已经给过对战币
                return;

            if (lastRewardVideoType == realiveType || lastRewardVideoType == blockType)
            {
                KBEngine.Event.fireIn("publicAvatarRPC", new object[] { "onFinishRewardedVideo", "realiveType", "cell" });
                bFinishVideoForRelive = true;
            }
            else if(lastRewardVideoType == jinbiType)
            {
                addVideoGoldMoney();
                KBEngine.Event.fireIn("publicAvatarRPC", new object[] { "onFinishRewardedVideo", "jinbiType", "cell" });
                // The gold type is cleared at once, while relive and block keep their type until
                // onAdClosed.
                lastRewardVideoType = 0;
            }
            noticeMsg();
        }
        else if (eventName == admob.AdmobEvent.onAdClosed && bFinishVideoForRelive)
        {
            // Only the relive type calls FightManager; the block type only resets the shared
            // state.
            if (lastRewardVideoType == realiveType)
            {
                FightManager._instance.onLookRewardedVideoEnd();
            }
            // blockType has no relive to end here: the SnakeVsBlock game's controller is not in this source.
            bFinishVideoForRelive = false;
            lastRewardVideoType = 0;
        }
        else
        {
        }
    }

}
