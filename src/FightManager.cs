/*
 * Runs the in-match HUD and match state for a snake game. Each frame, Update copies the player's
 * length and kill count from the shared static playerHeadAll into labels, hides timed message
 * panels whose deadlines have passed, and in classic and limit modes recomputes the coin count.
 * Snakes are kept in allSortSnakeList with the longest first by add_last_snake_rank and
 * update_snake_rank, and showRankInfo writes the first ten to the leaderboard labels. Kill
 * announcements choose an audio clip and caption from the total and streak kill counts. The relive
 * flow goes from startReliveCountDown through a one-second countdown, and ends either in
 * playerWillDie or in a rewarded video whose end callback sets bNeedHideRestartPanel for Update to
 * act on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;
using XLua;

public class FightManager : MonoBehaviour
{
    /// <summary>
    /// There is one bridge per method, and each method checks its bridge first. When the bridge is
    /// non-null, the method passes its arguments to it, returns the bridge's result and skips the
    /// C# body. When it is null, the body below runs as written.
    /// </summary>
    private static XLua.DelegateBridge __Hotfix0_Start;
    private static XLua.DelegateBridge __Hotfix0_Awake;
    private static XLua.DelegateBridge __Hotfix0_Update;
    private static XLua.DelegateBridge __Hotfix0_showKillMsg;
    private static XLua.DelegateBridge __Hotfix0_showBattleRoyaleRichKill;
    private static XLua.DelegateBridge __Hotfix0_showWinLabel;
    private static XLua.DelegateBridge __Hotfix0_checkUpdateCollectGoldNum;
    private static XLua.DelegateBridge __Hotfix0_showCollectGoldNum;
    private static XLua.DelegateBridge __Hotfix0_jinBiiTweenStart;
    private static XLua.DelegateBridge __Hotfix0_jinBiiTweenStop;
    private static XLua.DelegateBridge __Hotfix0_showSimpleTextMsgOneName;
    private static XLua.DelegateBridge __Hotfix0_showArabicTextMsgOneName;
    private static XLua.DelegateBridge __Hotfix0_showSimpleTextMsgTwoName;
    private static XLua.DelegateBridge __Hotfix0_showSimpleTextMsg;
    private static XLua.DelegateBridge __Hotfix0_playContinueKillSoundFirst;
    private static XLua.DelegateBridge __Hotfix0_playAllKillSoundFirst;
    private static XLua.DelegateBridge __Hotfix0_playKillSound;
    private static XLua.DelegateBridge __Hotfix0_countPoisonZone;
    private static XLua.DelegateBridge __Hotfix0_countTimeRepeat;
    private static XLua.DelegateBridge __Hotfix0_useItemBtnPress;
    private static XLua.DelegateBridge __Hotfix0_useItemBtnRelease;
    private static XLua.DelegateBridge __Hotfix0_getItemUISpriteName;
    private static XLua.DelegateBridge __Hotfix0_refreshBtnCdRate;
    private static XLua.DelegateBridge __Hotfix0_refreshItemBtn;
    private static XLua.DelegateBridge __Hotfix0_speedButtonPress;
    private static XLua.DelegateBridge __Hotfix0_speedButtonRelease;
    private static XLua.DelegateBridge __Hotfix0_addSnake;
    private static XLua.DelegateBridge __Hotfix0_removeSnake;
    private static XLua.DelegateBridge __Hotfix0_updateRankInfo;
    private static XLua.DelegateBridge __Hotfix0_add_last_snake_rank;
    private static XLua.DelegateBridge __Hotfix0_update_snake_rank;
    private static XLua.DelegateBridge __Hotfix0_calSortRank;
    private static XLua.DelegateBridge __Hotfix0_check_rank_err;
    private static XLua.DelegateBridge __Hotfix0_showRankInfo;
    private static XLua.DelegateBridge __Hotfix0_add_can_move_length;
    private static XLua.DelegateBridge __Hotfix0_sub_can_move_length;
    private static XLua.DelegateBridge __Hotfix0_add_unload_body;
    private static XLua.DelegateBridge __Hotfix0_hide_all_body;
    private static XLua.DelegateBridge __Hotfix0_remove_unload_body;
    private static XLua.DelegateBridge __Hotfix0_force_remove_unload_body;
    private static XLua.DelegateBridge __Hotfix0_checkCanRelive;
    private static XLua.DelegateBridge __Hotfix0_reliveCountDownRepeat;
    private static XLua.DelegateBridge __Hotfix0_startReliveCountDown;
    private static XLua.DelegateBridge __Hotfix0_stopReliveCountDown;
    private static XLua.DelegateBridge __Hotfix0_playerWillDie;
    private static XLua.DelegateBridge __Hotfix0_clickGiveUpButton;
    private static XLua.DelegateBridge __Hotfix0_clickLookVideoButton;
    private static XLua.DelegateBridge __Hotfix0_onLookRewardedVideoEnd;
    private static XLua.DelegateBridge _c__Hotfix0_ctor;

	public bool run = false;

    public UILabel collectGoldNumLabel;
    public UISprite jinBiSprite;

    public UILabel lengthLabel;
    public UILabel killLabel;
    public UILabel timeLabel;

    /// <summary>
    /// showRankInfo indexes these three arrays from 0 to 9, so each must hold at least ten labels.
    /// numList only ever has its colour changed here; its text is never written.
    /// </summary>
    public UILabel[] nameList;
    public UILabel[] numList;
    public UILabel[] lengthList;

    /// <summary>
    /// 玩家头数据
    /// </summary>
    public static GameObject playerHeadAll = null;

    public UILabel reliveCountdownLabel;
    public UILabel reliveLengthNumLabel;
    public GameObject restartByAdmobVideoPanel;

    /// <summary>
    /// Reset from GameConfig on every startReliveCountDown, then lowered by one each second by
    /// reliveCountDownRepeat.
    /// </summary>
    public int reliveCountdownTime = GameConfig.maxReliveCountdownTime;

    /// <summary>
    /// Kept ordered by the bodyLen of each snake's "head" child, longest at index 0. Update also
    /// shows its Count as the number of snakes still alive.
    /// </summary>
    public List<GameObject> allSortSnakeList = new List<GameObject>();

    public static FightManager _instance = null;
    /// <summary>
    /// Used only by calSortRank.
    /// </summary>
    private MyLengthCompare myLenCompare = new MyLengthCompare();
    /// <summary>
    /// Seconds left in limit mode. countTimeRepeat lowers it by one per tick.
    /// </summary>
    private float countTime = GameConfig.limitModeTime;
    public static GameObject staticRestartByAdmobVideoPanel = null;

    public static int mode = GameConfig.classicMode;

    /// <summary>
    /// Changed in steps of 10 by add_can_move_length and sub_can_move_length, kept at 20 or above,
    /// and set back to 80 in Start.
    /// </summary>
    public static int iCanMoveLength = 80;

    /// <summary>
    /// Body objects waiting to be destroyed. remove_unload_body destroys them in batches of up to
    /// 20; force_remove_unload_body destroys all of them at once.
    /// </summary>
    public static List<GameObject> allUnloadBody = new List<GameObject>();
    public static int kill = 0;
    public static int playerLength = 0;
    /// <summary>
    /// Start sets this to the royale enemy count plus one, so with 9 enemies it starts at 10.
    /// </summary>
    public static int royaleRank = 0;
    public static int collectGoldNum = 0;

    /// <summary>
    /// Allows at most one video relive per match. clickLookVideoButton sets it and Start clears it.
    /// </summary>
    public static bool bUsedReliveChance = false;
    /// <summary>
    /// True while the relive panel is up. It pauses countTimeRepeat, and it makes a repeated
    /// startReliveCountDown call do nothing.
    /// </summary>
    public static bool bPlayerStopMoveFlag = false;
    /// <summary>
    /// Set by onLookRewardedVideoEnd and consumed by the next Update that finds playerHeadAll
    /// non-null.
    /// </summary>
    public static bool bNeedHideRestartPanel = false;
    public static List<string> arrUsedEnemyName = new List<string>();

    /// <summary>
    /// These are absolute Time.time deadlines, not durations. Because they are static, all
    /// instances share them; Update hides the matching panel once Time.time passes its deadline.
    /// </summary>
    private static float fShowSoundMsgTime = 0.0f;
    private static float fSimpleTextMsgTime = 0.0f;
    private static float fShowSoundRoyaleTime = 0.0f;

    public AudioClip firstBloodAC;
    public AudioClip doubleKillAC;
    public AudioClip tripleKillAC;
    public AudioClip quatreKillAC;
    public AudioClip pentaKillAC;
    public AudioClip killingSpreeAC;
    public AudioClip dominatingAC;
    public AudioClip rampageAC;
    public AudioClip unstoppableAC;
    public AudioClip godLikeAC;
    public AudioClip legendaryAC;

    /// <summary>
    /// Makes first blood play at most once per instance. Start clears it.
    /// </summary>
    private bool bFirstBlood = false;
    /// <summary>
    /// Start fetches this from this GameObject's AudioSource. Until it is set, both kill-sound
    /// methods return false.
    /// </summary>
    private AudioSource killSource;

    public UILabel loseNameLabel;
    public UILabel winNameLabel;
    public UILabel msgLabel;
    public GameObject showSoundMsgPanel;

    public UILabel simpleTextLabel;
    public GameObject protectBgObj;

    public UILabel royaleItemNumLabel;
    public UILabel royaleAliveNumLabel;

    public List<GameObject> arrRoyaleItemBag = new List<GameObject>();
    public List<GameObject> arrRoyaleHideObj = new List<GameObject>();
    public List<GameObject> arrRoyaleShowObj = new List<GameObject>();
    public GameObject royaleSceneObj;
    public GameObject classicSceneObj;
    public GameObject royaleSpawnObj;

    public GameObject cdRateObj;

    public GameObject soundMsgForRoyalePanel;
    public UILabel winNameForRoyaleLabel;
    public UILabel loseNameForRoyaleLabel;
    public UISprite itemRoyaleSprite;
    public AudioClip royaleBoomAC;

    public UILabel winRoyaleLabel;

    /// <summary>
    /// Highest coin count already shown. Only a rise above it refreshes the label and plays the
    /// coin effect.
    /// </summary>
    private int lastCollectGoldNum = 0;

    /// <summary>
    /// Orders snakes by the bodyLen of their "head" child. A null on either side counts as equal,
    /// and every non-null comparison writes two log lines.
    /// </summary>
    public class MyLengthCompare : IComparer<GameObject>
    {
        public MyLengthCompare()
        {

        }

        public int Compare(GameObject x, GameObject y)
        {
            if(x == null || y == null)
            {
                return 0;
            }

            Debug.Log("x name:" + x.name + "y name: " + y.name);

            Debug.Log("x head name: " + x.transform.Find("head").gameObject.name + " y head name: " + y.transform.Find("head").gameObject.name);

            int xNumber = x.transform.Find("head").GetComponent<BodyManager>().bodyLen;
            int yNumber = y.transform.Find("head").GetComponent<BodyManager>().bodyLen;

            // Returns a negative value when x is shorter, so List.Sort puts the shortest first.
            // For example, 30 against 50 gives -20, which places x ahead of y.
            return xNumber - yNumber;
        }
    }

    public FightManager()
    {
        // Field initializers have already run by this point. The bridge is called in addition to
        // them, and the body has no other work.
        if (_c__Hotfix0_ctor != null) {
            _c__Hotfix0_ctor.__Gen_Delegate_Imp0(this);
        }
    }

	// Use this for initialization
	void Start () 
	{
        if (__Hotfix0_Start != null) {
            __Hotfix0_Start.__Gen_Delegate_Imp0(this);
            return;
        }

        // These flags are static, so values left over from an earlier match would remain unless
        // they are cleared here.
        bUsedReliveChance = false;
        bPlayerStopMoveFlag = false;

        // Keeps a static reference so that the panel can be hidden through the class even when no
        // instance field is at hand.
        staticRestartByAdmobVideoPanel = this.restartByAdmobVideoPanel;
        this.restartByAdmobVideoPanel.SetActive(false);

        this.soundMsgForRoyalePanel.SetActive(false);
        this.showSoundMsgPanel.SetActive(false);

        this.simpleTextLabel.gameObject.SetActive(false);
        this.winRoyaleLabel.gameObject.SetActive(false);

        // The countdown label is hidden only for classic and pvpFree; every other mode, including
        // limit and royale, shows it.
        if (mode == GameConfig.classicMode || mode == GameConfig.pvpFreeMode) {
            this.timeLabel.gameObject.SetActive(false);
        } else {
            this.timeLabel.gameObject.SetActive(true);
        }

        if (mode == GameConfig.limitMode) {
            // The first tick comes after one second and then every second. Only limit mode runs
            // the match timer.
            InvokeRepeating("countTimeRepeat", 1, 1);
        } else if (mode == GameConfig.pveRoyaleMode) {
        }

        // The non-royale modes hide the royale-only objects and switch to the classic scene.
        // arrRoyaleHideObj is only touched in the royale branch.
        if (mode == GameConfig.classicMode || mode == GameConfig.limitMode || mode == GameConfig.pvpFreeMode) {
            AdmobDlg._instance.checkLoadVideo();

            foreach (GameObject tempObj in this.arrRoyaleShowObj) {
                if (tempObj != null) {
                    tempObj.SetActive(false);
                }
            }

            this.royaleSceneObj.SetActive(false);
            this.classicSceneObj.SetActive(true);
            this.royaleSpawnObj.SetActive(false);
        } else if (mode == GameConfig.pveRoyaleMode) {
            foreach (GameObject tempObj in this.arrRoyaleShowObj) {
                if (tempObj != null) {
                    tempObj.SetActive(true);
                }
            }

            foreach (GameObject tempObj in this.arrRoyaleHideObj) {
                if (tempObj != null) {
                    tempObj.SetActive(false);
                }
            }

            this.classicSceneObj.SetActive(false);
            this.royaleSceneObj.SetActive(true);

            // If playerHeadAll is not assigned yet, this returns early and the item slots keep
            // whatever state they had in the editor.
            this.refreshItemBtn();

            this.royaleSpawnObj.SetActive(true);

            AdmobDlg._instance.checkLoadVideo();
        }

        // Both kill-sound methods need this AudioSource and return false without it.
        this.killSource = this.transform.gameObject.GetComponent<AudioSource>();

        bFirstBlood = false;

        kill = 0;
        collectGoldNum = 0;
        this.lastCollectGoldNum = 0;

        // The coin sprite stays hidden until the first coin gain restarts its tweens.
        this.jinBiiTweenStop();

        playerLength = GameConfig.defaultBodyLen;
        iCanMoveLength = 80;

        royaleRank = GameConfig.pveRoyaleEnemyNum + 1;
    }

	// Awake is called when the script instance is being loaded
	void Awake () 
	{
        if (__Hotfix0_Awake != null) {
            __Hotfix0_Awake.__Gen_Delegate_Imp0(this);
            return;
        }

		// Awake runs before any Start, so other scripts can reach this instance through _instance
		// by the time Start runs.
		_instance = this;

        arrUsedEnemyName.Clear();
	}
	
	// Update is called once per frame
    void Update()
    {
        if (__Hotfix0_Update != null) {
            __Hotfix0_Update.__Gen_Delegate_Imp0(this);
            return;
        }

        // The player labels and the pending panel hide wait until a player head exists.
        if (playerHeadAll != null)
        {
            playerLength = playerHeadAll.transform.Find("head").GetComponent<BodyManager>().bodyLen;
            this.lengthLabel.text = playerLength.ToString();
            this.killLabel.text = kill.ToString();

            // The relive request is handled here rather than in the video callback. It gives the
            // player a protect background and hides the panel through all three references, which
            // may point at the same object.
            if (bNeedHideRestartPanel) {
                bNeedHideRestartPanel = false;

                playerHeadAll.transform.Find("head").GetComponent<head>().createProtectBg();

                if (staticRestartByAdmobVideoPanel != null) {
                    staticRestartByAdmobVideoPanel.SetActive(false);
                }

                if (restartByAdmobVideoPanel != null) {
                    restartByAdmobVideoPanel.SetActive(false);
                }

                if (_instance != null && _instance.restartByAdmobVideoPanel != null) {
                    _instance.restartByAdmobVideoPanel.SetActive(false);
                }
            }
        }

        // For example, showKillMsg at t=10 sets the deadline to 12, so the panel closes on the
        // first frame after t=12.
        if(fShowSoundMsgTime < Time.time && this.showSoundMsgPanel.active) {
            this.showSoundMsgPanel.SetActive(false);
        }

        if(fShowSoundRoyaleTime < Time.time && this.soundMsgForRoyalePanel.active) {
            this.soundMsgForRoyalePanel.SetActive(false);
        }

        // The text is cleared as well, so the next showSimpleTextMsg starts from an empty label
        // instead of stacking onto an old line.
        if(fSimpleTextMsgTime < Time.time && this.simpleTextLabel.gameObject.active) {
            this.simpleTextLabel.text = string.Empty;
            this.simpleTextLabel.gameObject.SetActive(false);
        }

        if(this.royaleAliveNumLabel != null) {
            if(_instance != null && _instance.allSortSnakeList != null) {
                this.royaleAliveNumLabel.text = _instance.allSortSnakeList.Count.ToString();
            }
        }

        // Coins are recomputed every frame, but only in classic and limit modes.
        if (mode == GameConfig.classicMode || mode == GameConfig.limitMode) {
            this.checkUpdateCollectGoldNum();
        }
	}

    /// <summary>
    /// Returns true only when a kill sound actually played and the panel was shown. Kills by other
    /// snakes are throttled, while the player's own kills always try.
    /// </summary>
    public bool showKillMsg(int iAllKill, int iContinueKill, string cWinName, string cLoseName, 
                            bool bPlayer) 
    {
        if (__Hotfix0_showKillMsg != null) {
            return __Hotfix0_showKillMsg.__Gen_Delegate_Imp35(this, iAllKill, iContinueKill, cWinName, cLoseName, bPlayer);
        }

        // don't play for other snake, less than 3 second
        if(!bPlayer && Time.time < (fShowSoundMsgTime + 3.0f)) {
            return false;
        }

        if (this.playKillSound(iAllKill, iContinueKill)) {
            fShowSoundMsgTime = Time.time + 2.0f;

            this.winNameLabel.text = cWinName;
            this.loseNameLabel.text = cLoseName;

            this.showSoundMsgPanel.SetActive(true);

            return true;
        }

        return false;
    }

    public void showBattleRoyaleRichKill(string cWinName, string cLoseName, bool bPlayer, string cTag) 
    {
        if (__Hotfix0_showBattleRoyaleRichKill != null) {
            __Hotfix0_showBattleRoyaleRichKill.__Gen_Delegate_Imp36(this, cWinName, cLoseName, bPlayer, cTag);
            return;
        }

        // The royale item-kill panel stays up for four seconds and has its own deadline, separate
        // from the normal kill panel.
        fShowSoundRoyaleTime = Time.time + 4.0f;

        winNameForRoyaleLabel.text = cWinName;
        loseNameForRoyaleLabel.text = cLoseName;

        // A tag outside the four known ones gives a null sprite name.
        string spriteName = this.getItemUISpriteName(cTag);
        this.itemRoyaleSprite.GetComponent<UISprite>().spriteName = spriteName;

        this.soundMsgForRoyalePanel.SetActive(true);

        this.killSource.clip = this.royaleBoomAC;
        this.killSource.Play();
    }

    public void showWinLabel() 
    {
        if (__Hotfix0_showWinLabel != null) {
            __Hotfix0_showWinLabel.__Gen_Delegate_Imp0(this);
            return;
        }

        this.winRoyaleLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Update calls this every frame in classic and limit modes.
    /// </summary>
    private void checkUpdateCollectGoldNum()
    {
        if (__Hotfix0_checkUpdateCollectGoldNum != null) {
            __Hotfix0_checkUpdateCollectGoldNum.__Gen_Delegate_Imp0(this);
            return;
        }

        // Coins are kills plus a length bonus of roughly log2(length / 50) + 1, e.g. length 200
        // gives 200/50 = 4, log2(4) = 2, 2 + 1.1 = 3.1, truncated to 3;
        // with 2 kills that makes 5 coins.
        collectGoldNum = kill + (int)(Mathf.Log10(playerLength / 50f) / Mathf.Log10(2) + 1.1);

        // Only increases are acted on; a lower count leaves both the label and lastCollectGoldNum
        // unchanged. Going from 4 to 5 updates the label to 5, replays the coin tweens and shows
        // the gold message.
        if(this.lastCollectGoldNum < collectGoldNum) {
            this.lastCollectGoldNum = collectGoldNum;

            this.showCollectGoldNum();

            this.showSimpleTextMsgOneName(ScriptLocalization.Gold, "+1");
        }
    }

    private void showCollectGoldNum()
    {
        if (__Hotfix0_showCollectGoldNum != null) {
            __Hotfix0_showCollectGoldNum.__Gen_Delegate_Imp0(this);
            return;
        }

        this.collectGoldNumLabel.text = collectGoldNum.ToString();
        this.jinBiiTweenStart();
    }

    /// <summary>
    /// Shows the coin sprite and restarts each position, rotation and scale tween it has from the
    /// beginning, so every coin gain replays the full animation. A missing tween is simply skipped.
    /// </summary>
    private void jinBiiTweenStart()
    {
        if (__Hotfix0_jinBiiTweenStart != null) {
            __Hotfix0_jinBiiTweenStart.__Gen_Delegate_Imp0(this);
            return;
        }

        if (this.jinBiSprite != null) {
            this.jinBiSprite.gameObject.SetActive(true);

            TweenPosition tempPosAni = this.jinBiSprite.GetComponent<TweenPosition>();
            if (tempPosAni != null) {
                tempPosAni.ResetToBeginning();
                tempPosAni.Play();
            }

            TweenRotation tempRotAni = this.jinBiSprite.GetComponent<TweenRotation>();
            if (tempRotAni != null) {
                tempRotAni.ResetToBeginning();
                tempRotAni.Play();
            }

            TweenScale tempScaleAni = this.jinBiSprite.GetComponent<TweenScale>();
            if (tempScaleAni != null) {
                tempScaleAni.ResetToBeginning();
                tempScaleAni.Play();
            }
        }
    }

    private void jinBiiTweenStop()
    {
        if (__Hotfix0_jinBiiTweenStop != null) {
            __Hotfix0_jinBiiTweenStop.__Gen_Delegate_Imp0(this);
            return;
        }

        if (this.jinBiSprite != null) {
            this.jinBiSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Joins the text with two spaces as text then message. For Arabic it puts the message first,
    /// joined by one space.
    /// </summary>
    public void showSimpleTextMsgOneName(string cBeforeName, string cMsg)
    {
        if (__Hotfix0_showSimpleTextMsgOneName != null) {
            __Hotfix0_showSimpleTextMsgOneName.__Gen_Delegate_Imp15(this, cBeforeName, cMsg);
            return;
        }

        if(GameConfig.isArabicLanguage()) {
            this.showSimpleTextMsg(cMsg + " " + cBeforeName);
        } else {
            this.showSimpleTextMsg(cBeforeName + "  " + cMsg);
        }
    }

    /// <summary>
    /// Sets the term on the label's Localize component, then appends two spaces and the name to
    /// whatever text the label holds at that point. This path skips the duplicate check and
    /// two-line stacking in showSimpleTextMsg.
    /// </summary>
    public void showArabicTextMsgOneName(string cBeforeName, string cMsg) 
    {
        if (__Hotfix0_showArabicTextMsgOneName != null) {
            __Hotfix0_showArabicTextMsgOneName.__Gen_Delegate_Imp15(this, cBeforeName, cMsg);
            return;
        }

        Localize tempLocal = simpleTextLabel.gameObject.GetComponent<Localize>();
        tempLocal.SetTerm(cMsg, null);

        fSimpleTextMsgTime = Time.time + 4.0f;
        simpleTextLabel.text = simpleTextLabel.text + "  " + cBeforeName;

        this.simpleTextLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// In Arabic, the order of the two names is reversed around the message.
    /// </summary>
    public void showSimpleTextMsgTwoName(string cBeforeName, string cMsg, string cAfterName)
    {
        if (__Hotfix0_showSimpleTextMsgTwoName != null) {
            __Hotfix0_showSimpleTextMsgTwoName.__Gen_Delegate_Imp21(this, cBeforeName, cMsg, cAfterName);
            return;
        }

        if(GameConfig.isArabicLanguage()) {
            this.showSimpleTextMsg(cAfterName + "  " + cMsg + "  " + cBeforeName);
        } else {
            this.showSimpleTextMsg(cBeforeName + "  " + cMsg + "  " + cAfterName);
        }
    }

    /// <summary>
    /// Keeps at most two lines: the current last line plus the new message. A label "A\nB" with new
    /// "C" becomes "B\nC". An empty label shows just the new message.
    /// </summary>
    public void showSimpleTextMsg(string cMsg)
    {
        if (__Hotfix0_showSimpleTextMsg != null) {
            __Hotfix0_showSimpleTextMsg.__Gen_Delegate_Imp11(this, cMsg);
            return;
        }

        string lastMsg = this.simpleTextLabel.text;
        if(lastMsg == null) {
            lastMsg = string.Empty;
        }

        int lastIndex = lastMsg.LastIndexOf("\n");
        if(lastIndex >= 0) {
            lastMsg = lastMsg.Substring(lastIndex);
        }

        lastMsg = lastMsg.Replace("\n", string.Empty);
        if(lastMsg.Length <= 0) {
            lastMsg = cMsg;
        } else {
            // When the new message equals the line already at the bottom, the method returns
            // without restarting the four-second timer.
            if(lastMsg == cMsg) {
                return;
            }
            lastMsg = lastMsg + "\n" + cMsg;
        }

        fSimpleTextMsgTime = Time.time + 4.0f;
        simpleTextLabel.text = lastMsg;

        this.simpleTextLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks first blood, then streaks of 2 to 5, then totals of 3 to 8. With iAllKill=3 and
    /// iContinueKill=2 this plays double kill, where playAllKillSoundFirst would play killing
    /// spree. Returns false when no case matches.
    /// </summary>
    public bool playContinueKillSoundFirst(int iAllKill, int iContinueKill)
    {
        if (__Hotfix0_playContinueKillSoundFirst != null) {
            return __Hotfix0_playContinueKillSoundFirst.__Gen_Delegate_Imp37(this, iAllKill, iContinueKill);
        }

        if (this.killSource == null) {
            return false;
        }
        
        // First blood needs a total of exactly one, and only the first such call on this instance
        // plays it.
        if(iAllKill == 1 && !bFirstBlood) {
            this.killSource.clip = this.firstBloodAC;
            this.msgLabel.text = ScriptLocalization.FIRST_BLOOD;
            bFirstBlood = true;
        } else if(iContinueKill == 2) {
            this.killSource.clip = this.doubleKillAC;
            this.msgLabel.text = ScriptLocalization.DOUBLE_KILL;
        } else if(iContinueKill == 3) {
            this.killSource.clip = this.tripleKillAC;
            this.msgLabel.text = ScriptLocalization.TRIPLE_KILL;
        } else if(iContinueKill == 4) {
            this.killSource.clip = this.quatreKillAC;
            this.msgLabel.text = ScriptLocalization.QUATRE_KILL;
        } else if(iContinueKill == 5) {
            this.killSource.clip = this.pentaKillAC;
            this.msgLabel.text = ScriptLocalization.PENTA_KILL;
        } else if(iAllKill == 3) {
            this.killSource.clip = this.killingSpreeAC;
            this.msgLabel.text = ScriptLocalization.KILLING_SPREE;
        } else if(iAllKill == 4) {
            this.killSource.clip = this.dominatingAC;
            this.msgLabel.text = ScriptLocalization.DOMINATING;
        } else if(iAllKill == 5) {
            this.killSource.clip = this.rampageAC;
            this.msgLabel.text = ScriptLocalization.RAMPAGE;
        } else if(iAllKill == 6) {
            this.killSource.clip = this.unstoppableAC;
            this.msgLabel.text = ScriptLocalization.UNSTOPPABLE;
        } else if(iAllKill == 7) {
            this.killSource.clip = this.godLikeAC;
            this.msgLabel.text = ScriptLocalization.GOD_LIKE;
        } else if(iAllKill == 8) {
            this.killSource.clip = this.legendaryAC;
            this.msgLabel.text = ScriptLocalization.LEGENDARY;
        } else {
            return false;
        }

        this.killSource.Play();

        return true;
    }

    /// <summary>
    /// Uses the same table as playContinueKillSoundFirst, but totals from 3 to 8 are checked before
    /// streaks.
    /// </summary>
    public bool playAllKillSoundFirst(int iAllKill, int iContinueKill)
    {
        if (__Hotfix0_playAllKillSoundFirst != null) {
            return __Hotfix0_playAllKillSoundFirst.__Gen_Delegate_Imp37(this, iAllKill, iContinueKill);
        }

        if (this.killSource == null) {
            return false;
        }

        if(iAllKill == 1 && !bFirstBlood) {
            this.killSource.clip = this.firstBloodAC;
            this.msgLabel.text = ScriptLocalization.FIRST_BLOOD;
            bFirstBlood = true;
        } else if(iAllKill == 3) {
            this.killSource.clip = this.killingSpreeAC;
            this.msgLabel.text = ScriptLocalization.KILLING_SPREE;
        } else if(iAllKill == 4) {
            this.killSource.clip = this.dominatingAC;
            this.msgLabel.text = ScriptLocalization.DOMINATING;
        } else if(iAllKill == 5) {
            this.killSource.clip = this.rampageAC;
            this.msgLabel.text = ScriptLocalization.RAMPAGE;
        } else if(iAllKill == 6) {
            this.killSource.clip = this.unstoppableAC;
            this.msgLabel.text = ScriptLocalization.UNSTOPPABLE;
        } else if(iAllKill == 7) {
            this.killSource.clip = this.godLikeAC;
            this.msgLabel.text = ScriptLocalization.GOD_LIKE;
        } else if(iAllKill == 8) {
            this.killSource.clip = this.legendaryAC;
            this.msgLabel.text = ScriptLocalization.LEGENDARY;
        } else if(iContinueKill == 2) {
            this.killSource.clip = this.doubleKillAC;
            this.msgLabel.text = ScriptLocalization.DOUBLE_KILL;
        } else if(iContinueKill == 3) {
            this.killSource.clip = this.tripleKillAC;
            this.msgLabel.text = ScriptLocalization.TRIPLE_KILL;
        } else if(iContinueKill == 4) {
            this.killSource.clip = this.quatreKillAC;
            this.msgLabel.text = ScriptLocalization.QUATRE_KILL;
        } else if(iContinueKill == 5) {
            this.killSource.clip = this.pentaKillAC;
            this.msgLabel.text = ScriptLocalization.PENTA_KILL;
        } else {
            return false;
        }

        this.killSource.Play();

        return true;
    }

    public bool playKillSound(int iAllKill, int iContinueKill)
    {
        if (__Hotfix0_playKillSound != null) {
            return __Hotfix0_playKillSound.__Gen_Delegate_Imp37(this, iAllKill, iContinueKill);
        }

        // Random.Range with int bounds returns 0 to 99. The values 0 to 50 are 51 of them, so
        // all-kill priority is chosen 51% of the time.
        if(UnityEngine.Random.Range(0, 100) <= 50) {
            return this.playAllKillSoundFirst(iAllKill, iContinueKill);
        }

        return this.playContinueKillSoundFirst(iAllKill, iContinueKill);
    }

    private void countPoisonZone() {
        if (__Hotfix0_countPoisonZone != null) {
            __Hotfix0_countPoisonZone.__Gen_Delegate_Imp0(this);
            return;
        }
    }

    /// <summary>
    /// Ticks once a second in limit mode and pauses while the relive panel holds
    /// bPlayerStopMoveFlag.
    /// </summary>
    private void countTimeRepeat()
    {
        if (__Hotfix0_countTimeRepeat != null) {
            __Hotfix0_countTimeRepeat.__Gen_Delegate_Imp0(this);
            return;
        }

        int hours = 0;
        int minutes = 0;

        if (bPlayerStopMoveFlag) {
            return;
        }

        // The label last shows 00:00. The next tick takes countTime to -1 and loads the "gameOver"
        // scene.
        countTime--;
        if (countTime < 0)
        {
            ResourceMgr.getInstance().LoadScene("gameOver");
            return;
        }
        // hours holds whole minutes and minutes holds leftover seconds. 125 seconds gives 2 and 5,
        // which show as "02:05".
        hours = (int)(countTime / 60);
        minutes = (int)countTime % 60;
        if (minutes <= 9)
        {
            this.timeLabel.text = "0" + hours.ToString() + ":0" + minutes.ToString();
        }
        else
        {
            this.timeLabel.text = "0" + hours.ToString() + ":" + minutes.ToString();
        }
    }

    /// <summary>
    /// Passes the press to the player's InputMgr.wantUseItem; the matching release calls
    /// confirmUseItem.
    /// </summary>
    private void useItemBtnPress() {
        if (__Hotfix0_useItemBtnPress != null) {
            __Hotfix0_useItemBtnPress.__Gen_Delegate_Imp0(this);
            return;
        }

        if (playerHeadAll != null) {
            playerHeadAll.transform.Find("head").transform.GetComponent<InputMgr>().wantUseItem();
        }
    }

    private void useItemBtnRelease() {
        if (__Hotfix0_useItemBtnRelease != null) {
            __Hotfix0_useItemBtnRelease.__Gen_Delegate_Imp0(this);
            return;
        }

        if (playerHeadAll != null) {
            playerHeadAll.transform.Find("head").transform.GetComponent<InputMgr>().confirmUseItem();
        }
    }

    /// <summary>
    /// Maps an item tag to its round icon sprite name. Any other tag returns null.
    /// </summary>
    private string getItemUISpriteName(string tag) {
        if (__Hotfix0_getItemUISpriteName != null) {
            return __Hotfix0_getItemUISpriteName.__Gen_Delegate_Imp38(this, tag);
        }

        string spriteName = null;
        
        if (tag == "bomb") {
            spriteName = "bombCircle";
        } else if (tag == "bat") {
            spriteName = "bianfuCircle";
        } else if (tag == "fire") {
            spriteName = "fireCircle";
        } else if (tag == "telescope") {
            spriteName = "wangYuanJingCircle";
        }

        return spriteName;
    }

    /// <summary>
    /// fRate is written straight to the sprite's fillAmount without clamping. The call does nothing
    /// when cdRateObj is null.
    /// </summary>
    public void refreshBtnCdRate(float fRate) {
        if (__Hotfix0_refreshBtnCdRate != null) {
            __Hotfix0_refreshBtnCdRate.__Gen_Delegate_Imp26(this, fRate);
            return;
        }

        if (cdRateObj == null) {
            return;
        }
        
        UISprite tempUISprite = cdRateObj.GetComponent<UISprite>();
        tempUISprite.fillAmount = fRate;
    }

    /// <summary>
    /// Shows the player's item count and the icons of the first three items. arrRoyaleItemBag must
    /// hold at least three slots. With 2 items, slots 0 and 1 are shown and slot 2 is hidden; items
    /// past the third are counted but not drawn.
    /// </summary>
    public void refreshItemBtn() {
        if (__Hotfix0_refreshItemBtn != null) {
            __Hotfix0_refreshItemBtn.__Gen_Delegate_Imp0(this);
            return;
        }

        int iItemCount = 0;

        if (playerHeadAll == null) {
            return;
        }

        Bag playerBag = playerHeadAll.transform.Find("head").transform.GetComponent<Bag>();
        if (playerBag == null) {
            return;
        }

        List<GameObject> arrItem = playerBag.arrItem;
        iItemCount = arrItem.Count;

        this.royaleItemNumLabel.text = iItemCount.ToString();

        for (int i = 0; i < 3; i++) {
            if (i < iItemCount) {
                string spriteName = this.getItemUISpriteName(arrItem[i].gameObject.tag);
                this.arrRoyaleItemBag[i].GetComponent<UISprite>().spriteName = spriteName;
                this.arrRoyaleItemBag[i].SetActive(true);
            } else {
                this.arrRoyaleItemBag[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts a speed run on the player's InputMgr; the release handler below calls stopRun.
    /// </summary>
    private void speedButtonPress() {
        if (__Hotfix0_speedButtonPress != null) {
            __Hotfix0_speedButtonPress.__Gen_Delegate_Imp0(this);
            return;
        }

        if (playerHeadAll != null) {
            playerHeadAll.transform.Find("head").transform.GetComponent<InputMgr>().startRun();
        }
    }
    
    private void speedButtonRelease() {
        if (__Hotfix0_speedButtonRelease != null) {
            __Hotfix0_speedButtonRelease.__Gen_Delegate_Imp0(this);
            return;
        }

        if (playerHeadAll != null) {
            playerHeadAll.transform.Find("head").transform.GetComponent<InputMgr>().stopRun();
        }
    }

    /// <summary>
    /// Inserts the snake at its length position, then redraws the leaderboard.
    /// </summary>
    public void addSnake(GameObject snake)  {
        if (__Hotfix0_addSnake != null) {
            __Hotfix0_addSnake.__Gen_Delegate_Imp11(this, snake);
            return;
        }

        this.add_last_snake_rank(snake);
        this.showRankInfo();
    }

    /// <summary>
    /// List.Remove drops only the first match and does nothing if the snake is absent. The board is
    /// redrawn either way.
    /// </summary>
    public void removeSnake(GameObject snake)  {
        if (__Hotfix0_removeSnake != null) {
            __Hotfix0_removeSnake.__Gen_Delegate_Imp11(this, snake);
            return;
        }

        this.allSortSnakeList.Remove(snake);
        this.showRankInfo();
    }

    private void updateRankInfo()
    {
        if (__Hotfix0_updateRankInfo != null) {
            __Hotfix0_updateRankInfo.__Gen_Delegate_Imp0(this);
            return;
        }

        this.showRankInfo();
    }

    /// <summary>
    /// Scans from the tail and inserts after the first entry at least as long, so ties go behind
    /// existing snakes. [90, 50, 30] with a new 50 stops at index 1 and gives [90, 50, 50, 30]. A
    /// snake longer than all of them ends the loop at -1.
    /// </summary>
    private void add_last_snake_rank(GameObject curSnake) {
        if (__Hotfix0_add_last_snake_rank != null) {
            __Hotfix0_add_last_snake_rank.__Gen_Delegate_Imp11(this, curSnake);
            return;
        }

        int i = 0;

        if(this.allSortSnakeList.Count <= 0) {
            this.allSortSnakeList.Add(curSnake);
            return;
        }

        int curVal = curSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;
        i = this.allSortSnakeList.Count - 1;

        for(; i >= 0; i--) {
            GameObject tempSnake = this.allSortSnakeList[i];
            int temVal = tempSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;

            if(curVal <= temVal) {
                this.allSortSnakeList.Insert(i + 1, curSnake);
                break;
            }
        }

        if(i == -1) {
            this.allSortSnakeList.Insert(0, curSnake);
        }
    }

    /// <summary>
    /// After one snake's length changes, this moves it toward the front while the entry before it
    /// is shorter, then toward the back while the entry after it is longer. It relies on the rest
    /// of the list already being in order.
    /// </summary>
    public void update_snake_rank(GameObject curSnake)
    {
        if (__Hotfix0_update_snake_rank != null) {
            __Hotfix0_update_snake_rank.__Gen_Delegate_Imp11(this, curSnake);
            return;
        }

        // A list of zero or one snakes cannot be out of order, so only the redraw runs.
        if (allSortSnakeList.Count <= 1)
        {
            this.showRankInfo();
            return;
        }

        GameObject tempSnake;
        int curVal = curSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;
        int i = allSortSnakeList.IndexOf(curSnake);
        // A snake not in the list is ignored, and the board is not redrawn.
        if (i < 0)
        {
            return;
        }
        int j = 0;
        
        for (j = i-1; j >= 0; j--)
        {
            tempSnake = allSortSnakeList[j];
            int temVal = tempSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;
            
            // [80, 60, 40] with the last snake grown to 70 swaps at j=1 to give [80, 70, 60], then
            // stops at j=0 because 80 is not shorter.
            if (temVal < curVal)
            {
                tempSnake = allSortSnakeList[j + 1];
                allSortSnakeList[j + 1] = allSortSnakeList[j];
                allSortSnakeList[j] = tempSnake;
            }
            else
            {
                break;
            }
        }
        
        for (j = i+1; j < allSortSnakeList.Count; j++)
        {
            tempSnake = allSortSnakeList[j];
            int temVal = tempSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;
           
            if (temVal > curVal)
            {
                tempSnake = allSortSnakeList[j - 1];
                allSortSnakeList[j - 1] = allSortSnakeList[j];
                allSortSnakeList[j] = tempSnake;
            }
            else
            {
                break;
            }
        }

        this.showRankInfo();
    }

    /// <summary>
    /// Uses MyLengthCompare, so the result runs from shortest to longest.
    /// </summary>
    private void calSortRank() {
        if (__Hotfix0_calSortRank != null) {
            __Hotfix0_calSortRank.__Gen_Delegate_Imp0(this);
            return;
        }

        allSortSnakeList.Sort(myLenCompare);
    }

    private void check_rank_err() {
        if (__Hotfix0_check_rank_err != null) {
            __Hotfix0_check_rank_err.__Gen_Delegate_Imp0(this);
            return;
        }

        // Checks adjacent pairs among the first ten entries for descending order. It only logs and
        // never reorders the list.
        for (int i = 0; i < 9 && i < this.allSortSnakeList.Count - 1; i++)
        {
            GameObject prevSnake = allSortSnakeList[i + 1];
            int prevVal = prevSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;

            GameObject tempSnake = allSortSnakeList[i];
            int tempVal = tempSnake.transform.Find("head").GetComponent<BodyManager>().bodyLen;
            if (tempVal < prevVal)
            {
                Debug.Log("rank err: " + allSortSnakeList.ToString());
            }
        }
    }

    /// <summary>
    /// Fills ten leaderboard rows from the sorted list, reading each name from the snake's "name"
    /// child and each length from its "head" child. Rows past the list's end are blanked and reset
    /// to white.
    /// </summary>
    private void showRankInfo() {
        if (__Hotfix0_showRankInfo != null) {
            __Hotfix0_showRankInfo.__Gen_Delegate_Imp0(this);
            return;
        }

        this.check_rank_err();

        for (int i = 0; i < 10; i++) {
            if (i < this.allSortSnakeList.Count) {
                this.nameList[i].text = this.allSortSnakeList[i].transform.Find("name").GetComponent<HeadName>().cName;
                // Names of 22 or more characters are cut to 20 plus "..", so a 25-character name
                // becomes 22 characters. A 21-character name is kept whole.
                if (this.nameList[i].text.Length >= 22) {
                    this.nameList[i].text = this.nameList[i].text.Substring(0, 20) + "..";
                }
                this.lengthList[i].text = this.allSortSnakeList[i].transform.Find("head").GetComponent<BodyManager>().bodyLen.ToString();

                // The player's own row is coloured yellow by comparing each entry against
                // playerHeadAll.
                if (this.allSortSnakeList[i].Equals(playerHeadAll)) {
                    this.nameList[i].color = Color.yellow;
                    this.lengthList[i].color = Color.yellow;
                    this.numList[i].color = Color.yellow;
                } else {
                    this.nameList[i].color = Color.white;
                    this.lengthList[i].color = Color.white;
                    this.numList[i].color = Color.white;
                }
            } else {
                this.nameList[i].text = string.Empty;
                this.lengthList[i].text = string.Empty;

                this.nameList[i].color = Color.white;
                this.lengthList[i].color = Color.white;
                this.numList[i].color = Color.white;
            }
        }
    }

    public static void add_can_move_length(int maxCanMoveLength) {
        if (__Hotfix0_add_can_move_length != null) {
            __Hotfix0_add_can_move_length.__Gen_Delegate_Imp39(maxCanMoveLength);
            return;
        }

        // The check comes before the add, so the value can end up 10 past the limit. With a
        // maximum of 100, the value 100 becomes 110 and then stays there.
        if (iCanMoveLength > maxCanMoveLength) {
            return;
        }

        iCanMoveLength += 10;
    }

    public static void sub_can_move_length() {
        if (__Hotfix0_sub_can_move_length != null) {
            __Hotfix0_sub_can_move_length.__Gen_Delegate_Imp7();
            return;
        }

        // 30 becomes 20; 20 would become 10 but is raised back to 20.
        iCanMoveLength -= 10;
        if (iCanMoveLength <= 20) {
            iCanMoveLength = 20;
        }
    }

    public static void add_unload_body(GameObject bodyObj) {
        if (__Hotfix0_add_unload_body != null) {
            __Hotfix0_add_unload_body.__Gen_Delegate_Imp0(bodyObj);
            return;
        }

        // Null entries may be queued; both removal methods skip them.
        allUnloadBody.Add(bodyObj);
    }

    public static void hide_all_body() {
        if (__Hotfix0_hide_all_body != null) {
            __Hotfix0_hide_all_body.__Gen_Delegate_Imp7();
            return;
        }

        if (allUnloadBody.Count <= 0) {
            return;
        }

        // Only deactivates the bodies; the list is kept for a later removal call.
        foreach (GameObject bodyObj in allUnloadBody) {
            if (bodyObj != null) {
                bodyObj.SetActive(false);
            }
        }
    }

    public static void remove_unload_body() {
        if (__Hotfix0_remove_unload_body != null) {
            __Hotfix0_remove_unload_body.__Gen_Delegate_Imp7();
            return;
        }

        int removeCount = 0;
        int maxRemoveCount = 20;

        if (allUnloadBody.Count <= 0) {
            return;
        }

        // Destroys at most 20 entries from the front, and null entries count toward the 20. With
        // 25 queued and 2 nulls among the first 20, 18 are destroyed, 20 are removed and 5 remain.
        foreach (GameObject bodyObj in allUnloadBody) {
            if (removeCount >= maxRemoveCount) {
                break;
            }
            removeCount++;

            if (bodyObj == null) {
                continue;
            }
            MonoBehaviour.Destroy(bodyObj);
        }

        // The list is trimmed after the loop because changing a List while a foreach walks it
        // throws an exception.
        allUnloadBody.RemoveRange(0, removeCount);
    }

    public static void force_remove_unload_body() {
        if (__Hotfix0_force_remove_unload_body != null) {
            __Hotfix0_force_remove_unload_body.__Gen_Delegate_Imp7();
            return;
        }

        if (allUnloadBody.Count <= 0) {
            return;
        }

        foreach (GameObject bodyObj in allUnloadBody) {
            if (bodyObj == null) {
                continue;
            }
            MonoBehaviour.Destroy(bodyObj);
        }

        // Clears the list after the loop for the same reason as in remove_unload_body.
        allUnloadBody.Clear();
    }

    /// <summary>
    /// A relive is offered only when a rewarded video is ready and this match's single relive has
    /// not been used.
    /// </summary>
    public bool checkCanRelive() {
        if (__Hotfix0_checkCanRelive != null) {
            return __Hotfix0_checkCanRelive.__Gen_Delegate_Imp29(this);
        }

        if (!AdmobDlg._instance.isVideoReady()) {
            return false;
        }

        if (bUsedReliveChance) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// With a maximum of 5, the label reads 4, 3, 2, 1 on the first four ticks. The fifth tick
    /// reaches 0, stops the repeat and ends the player's game.
    /// </summary>
    void reliveCountDownRepeat() {
        if (__Hotfix0_reliveCountDownRepeat != null) {
            __Hotfix0_reliveCountDownRepeat.__Gen_Delegate_Imp0(this);
            return;
        }

        reliveCountdownTime--;
        if (reliveCountdownTime <= 0) {
            reliveCountdownTime = 0;
            stopReliveCountDown();
            playerWillDie();
        }
        reliveCountdownLabel.text = reliveCountdownTime.ToString();
    }

    /// <summary>
    /// Runs once per stop: bPlayerStopMoveFlag guards it and also pauses the limit-mode timer. The
    /// panel copies the current length text, and the countdown ticks after one second and then
    /// every second.
    /// </summary>
    public void startReliveCountDown() {
        if (__Hotfix0_startReliveCountDown != null) {
            __Hotfix0_startReliveCountDown.__Gen_Delegate_Imp0(this);
            return;
        }

        if (bPlayerStopMoveFlag) {
            return;
        }

        bPlayerStopMoveFlag = true;
        restartByAdmobVideoPanel.SetActive(true);
        staticRestartByAdmobVideoPanel = restartByAdmobVideoPanel;

        reliveCountdownTime = GameConfig.maxReliveCountdownTime;
        reliveCountdownLabel.text = reliveCountdownTime.ToString();
        reliveLengthNumLabel.text = lengthLabel.text;
        InvokeRepeating("reliveCountDownRepeat", 1, 1);
    }

    public void stopReliveCountDown() {
        if (__Hotfix0_stopReliveCountDown != null) {
            __Hotfix0_stopReliveCountDown.__Gen_Delegate_Imp0(this);
            return;
        }

        // Cancels by method name, which must match the string passed to InvokeRepeating.
        CancelInvoke("reliveCountDownRepeat");
    }

    public void playerWillDie() {
        if (__Hotfix0_playerWillDie != null) {
            __Hotfix0_playerWillDie.__Gen_Delegate_Imp0(this);
            return;
        }

        // Ends the game through the player's head component, and does nothing if there is no
        // player.
        if (playerHeadAll != null) {
            playerHeadAll.transform.Find("head").GetComponent<head>().game_over();
        }
    }

    public void clickGiveUpButton() {
        if (__Hotfix0_clickGiveUpButton != null) {
            __Hotfix0_clickGiveUpButton.__Gen_Delegate_Imp0(this);
            return;
        }

        // Stopping first keeps a pending countdown tick from calling playerWillDie a second time.
        stopReliveCountDown();
        playerWillDie();
    }

    public void clickLookVideoButton() {
        if (__Hotfix0_clickLookVideoButton != null) {
            __Hotfix0_clickLookVideoButton.__Gen_Delegate_Imp0(this);
            return;
        }

        // The relive chance is spent before the video starts, so checkCanRelive returns false from
        // here on. The countdown is also stopped so it cannot end the game during the video.
        bUsedReliveChance = true;
        stopReliveCountDown();

        if (AdmobDlg._instance == null) {
            Debug.Log("can't find AdmobDlg");
            return;
        }

        AdmobDlg._instance.startRewardVideo(AdmobDlg.realiveType);
    }

    public void onLookRewardedVideoEnd() {
        if (__Hotfix0_onLookRewardedVideoEnd != null) {
            __Hotfix0_onLookRewardedVideoEnd.__Gen_Delegate_Imp0(this);
            return;
        }

        // Clearing the stop flag resumes the limit-mode timer. The panel hide and protect
        // background are left to Update through bNeedHideRestartPanel.
        bPlayerStopMoveFlag = false;
        bNeedHideRestartPanel = true;
    }
}
