/*
 * Runs sky mode's screens and round flow, switching four panels and a video-reward panel through
 * CanvasGroups. Start shows the menu; SetGame starts the snake and sets PLAYING.
 * checkAddLenByVideo may offer a relive: it pauses the game and counts down. Either a watched
 * video resumes play, or the countdown or give-up leads to playerWillDie, which sets GAMEOVER and,
 * two seconds later, resets the level, records the score, grants gold and may offer a doubled
 * video reward. gameStatus and bPause are static and are also read by the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkyModeGameManager : MonoBehaviour
{
    public static SkyModeGameManager _instance;
    /// <summary>
    /// static instance define 
    /// </summary>
    [Header("Canvas Groups")]
    public CanvasGroup MENU_CG;
    public CanvasGroup GAME_CG;
    public CanvasGroup GAMEOVER_CG;
    public CanvasGroup RELIVE_CG;
    [Header("Score Management")]
    public Text ScoreText;
    public Text MenuScoreText;
    public Text BestScoreText;
    public Text GameBestScoreText;
    /// <summary>
    /// Reset to 0 in Start and in SetGame; raised elsewhere during play.
    /// </summary>
    public static int SCORE = 0;
    public static int BESTSCORE = 0;
    public static GameStatus gameStatus = GameStatus.READY;
    /// <summary>
    /// Seconds after SetGame before a relive can be offered.
    /// </summary>
    private static int iMinShowVideoTime = 10;
    public Text AddGoldText;
    [Header("Some Bool")]
    bool speedAdded = false;

    [Header("Relive Management")]
    public int reliveCountdownTime = GameConfig.maxReliveCountdownTime;
    /// <summary>
    /// Raised on each startReliveCountDown call, even while already paused, and set to
    /// GameConfig.iGiveupReliveCnt on give-up; GameConfig.haveReliveChance checks it.
    /// </summary>
    public int iUsedReliveChance;
    public Text reliveCountdownText;
    private float fBeginTime;

    public CanvasGroup VIDEOREWARD_CG;
    public GameObject waitShowObj;
    public GameObject videoOverObj;
    public Text rewardMoneyNumText;
    [Header("VideoReward Management")]
    public static int iVideoRewardGoldBaseCnt = 0;
    public static int iDoubleCnt = 3;
    /// <summary>
    /// bVideoRewardSucc is set from showVideoOverReward, which may be called off the main thread by
    /// the ad callback; the reward time is taken and the reward panel is shown in Update instead.
    /// </summary>
    private static float fVideoRewardTime = 0;
    private static bool bVideoRewardSucc = false;
    /// <summary>
    /// While true, the camera stops following and a second relive countdown cannot start.
    /// </summary>
    public static bool bPause = false;
    /// <summary>
    /// main loop in game 
    /// </summary>
    #region MonoBehaviors

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        SetMenu();
        SCORE = 0;
        // The best score is only written back to this key in delayReadyAgain.
        BESTSCORE = PlayerPrefs.GetInt("SKYBESTSCORE");
    }

    // Update is called once per frame
    void Update()
    {
        // Show Values on Texts
        ScoreText.text = "" + SCORE;
        MenuScoreText.text = "" + SCORE;

        // If we have better score, save it.
        if (SCORE > BESTSCORE)
            BESTSCORE = SCORE;

        // Show Score on texts
        BestScoreText.text = "" + BESTSCORE;
        GameBestScoreText.text = "" + BESTSCORE;
        // The flag is cleared before the panel is shown, so each ad callback shows the panel once.
        if(bVideoRewardSucc)
        {
            bVideoRewardSucc = false;
            fVideoRewardTime = Time.time;
            doshowVideoOverReward();
        }
        // A nonzero fVideoRewardTime means a reward panel was shown; five seconds later the next
        // video is requested once and the timer goes back to idle.
        if(fVideoRewardTime>0&& fVideoRewardTime+5 < Time.time)
        {
            fVideoRewardTime = 0;
            if (AdmobDlg._instance)
            {
                AdmobDlg._instance.checkLoadVideo();
            }
        }
    }

    void FixedUpdate()
    {
        calMove();
        
    }

    void calMove()
    {

    }
    #endregion

    #region Game Event Methods

    public void SetMenu()
    {
        // Enable the MenuPanel
        gameStatus = GameStatus.READY;
        EnableCG(MENU_CG);

        // Disable the others
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        DisableCG(RELIVE_CG);
        DisableCG(VIDEOREWARD_CG); 
    }

    public void SetGame()
    {
        // While the reward panel is open, starting a round is ignored, so that panel has to be
        // closed first.
        if (VIDEOREWARD_CG.blocksRaycasts)
            return;
        SkyModeSnakeMove._instance.startGame();
        // Set gamestatus to playing
        if (gameStatus == GameStatus.READY ||
	            gameStatus == GameStatus.GAMEOVER)
            gameStatus = GameStatus.PLAYING;

        EnableCG(GAME_CG);

        DisableCG(MENU_CG);
        DisableCG(GAMEOVER_CG);
        DisableCG(RELIVE_CG);
        DisableCG(VIDEOREWARD_CG);

        SCORE = 0;
        if (AdmobDlg._instance!=null)
        {
            AdmobDlg._instance.checkLoadVideo();
        }
        iUsedReliveChance = 0;
        bPause = false;

        // checkCanRelive measures iMinShowVideoTime from this moment.
        fBeginTime = Time.time;
    }

    public void ReturnMain()
    {
        if (VIDEOREWARD_CG.blocksRaycasts)
            return;
        if(AdmobDlg._instance != null)
        {
            AdmobDlg._instance.removeBanner();
        }
        // The 0.1 s delay in backMain comes after the banner is removed and before the main scene
        // loads.
        StartCoroutine(backMain());
    }
    IEnumerator backMain()
    {
        yield return new WaitForSeconds(0.1f);
        ResourceMgr.getInstance().LoadScene("main");
    }

    // When Player dies
    public void SetGameover()
    {
        gameStatus = GameStatus.GAMEOVER;
        // The two-second delay leaves time for the camera's game-over drift before the level
        // resets.
        Invoke("delayReadyAgain",2.0f);
    }

    void delayReadyAgain()
    {
        // Enable gameover panel, and others to false
        SetMenu();
        // The generator and snake are reset before the score is sent, and SCORE is not cleared
        // until the next SetGame, so the finished round's score is the one reported.
        SkyModeGenerator._instance.readyAgain();
        SkyModeSnakeMove._instance.resetSnakeToBeginPos();

        PlayerPrefs.SetInt("SKYBESTSCORE", BESTSCORE);

        string strKey = "pveSkyScore";
        int iVal = SCORE;
        KBEngine.Event.fireIn("sendUserRecord", strKey, iVal);

        KBEngine.Event.fireIn("sendUserRecordToBase", strKey, iVal, GameSaveData.cPlayerName);

        // One gold per five points, capped at 40: SCORE 73 gives 14 and SCORE 250 gives 40.
        int iRet = SCORE / 5;
        if (iRet < 0) iRet = 0;
        else if (iRet > 40)
            iRet = 40;
        AddGoldText.text = "+" + iRet.ToString();


        iVideoRewardGoldBaseCnt = iRet;
        if (AdmobDlg._instance != null)
        {
            AdmobDlg._instance.showAllAd();
            if (AdmobDlg._instance.isVideoReady())
            {
                // When a video is ready the base is raised to at least 8, so a 3-gold round shows
                // 8 * 3 = 24 on the reward panel.
                if(iVideoRewardGoldBaseCnt<=8)
                {
                    iVideoRewardGoldBaseCnt = 8;
                }
                Invoke("showWaitReward", 0.1f);
            }
        }
        // The server is credited with the amount shown above; the raised base is only for the
        // video reward.
        KBEngine.Event.fireIn("publicAvatarRPC", "addGoldMoney", iRet.ToString(), "cell");
        // NewbeeControl._instance must already exist here; it is set by that component's Awake.
        NewbeeControl._instance.addPlayerScore(GameConfig.pveSkyMode, SCORE);
    }

    #endregion

    #region Other Methods


    public void EnableCG(CanvasGroup cg)
    {
        cg.alpha = 1;
        cg.blocksRaycasts = true;
        cg.interactable = true;
    }
    public void DisableCG(CanvasGroup cg)
    {
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    public void clickLookVideoButton()
    {
        // The countdown is stopped before the video starts, so it cannot run out while the player
        // is watching.
        stopReliveCountDown();
        if (AdmobDlg._instance == null)
        {
            Debug.Log("can't find AdmobDlg");
            return;
        }
        AdmobDlg._instance.startRewardVideo(AdmobDlg.skyType);

    }

    private void reliveCountDownRepeat()
    {
        // Counting down from GameConfig.maxReliveCountdownTime, the tick that reaches zero ends
        // the round and hides the relive panel.
        reliveCountdownTime--;
        if (reliveCountdownTime <= 0)
        {
            reliveCountdownTime = 0;
            stopReliveCountDown();
            playerWillDie();
            DisableCG(RELIVE_CG);
        }
        reliveCountdownText.text = (reliveCountdownTime).ToString();
    }

    public void startReliveCountDown()
    {
        iUsedReliveChance++;
        // When already paused, only the chance is counted; no second countdown starts.
        if (bPause)
            return;
		
		
        bPause = true;
        EnableCG(RELIVE_CG);
        reliveCountdownTime = GameConfig.maxReliveCountdownTime;
        reliveCountdownText.text = reliveCountdownTime.ToString();
        // The first tick comes one second after the panel opens, then one every second.
        InvokeRepeating("reliveCountDownRepeat", 1.0f, 1.0f);
    }
    public void stopReliveCountDown()
    {
        CancelInvoke("reliveCountDownRepeat");
    }

    public void playerWillDie()
    {
        bPause = false;
        _instance.SetGameover();
        SkyModeCameraManager._instance.gameOver();
    }

    public void clickGiveUpButton()
    {
        // Give-up records GameConfig.iGiveupReliveCnt as the used chances before ending the round.
        iUsedReliveChance = GameConfig.iGiveupReliveCnt;
        DisableCG(RELIVE_CG);

        stopReliveCountDown();
        playerWillDie();
    }

    public void onLookRewardedVideoEnd()
    {
        // Obstacles are cleared for the relive, then play resumes from where it stopped.
        SkyModeGenerator._instance.checkDetroyObjForRelive();
        stopReliveCountDown();
        DisableCG(RELIVE_CG);

        bPause = false;
    }

    public void checkAddLenByVideo()
    {
        if (checkCanRelive())
        {
            startReliveCountDown();
        }
    }

    /// <summary>
    /// A relive is offered only when a video is ready, the mode still has a chance left and at
    /// least iMinShowVideoTime seconds have passed; eight seconds into a round it returns false.
    /// </summary>
    public bool checkCanRelive()
    {
        if (AdmobDlg._instance == null || !AdmobDlg._instance.isVideoReady())
        {
            return false;
        }

        if (!GameConfig.haveReliveChance(FightManager.mode, iUsedReliveChance))
        {
            return false;
        }

        if (Time.time < fBeginTime + iMinShowVideoTime)
        {
            return false;
        }
        return true;
    }

    private void showWaitReward()
    {
        // The panel opens in its waiting state; doshowVideoOverReward later switches it to the
        // finished state.
        EnableCG(VIDEOREWARD_CG);

        waitShowObj.SetActive(true);
        videoOverObj.SetActive(false);

    }

    public void showVideoOverReward()
    {
        bVideoRewardSucc = true;
    }

    void doshowVideoOverReward()
    {
        EnableCG(VIDEOREWARD_CG);

        waitShowObj.SetActive(false);
        videoOverObj.SetActive(true);


        updateJinBiText();

        // The reward panel closes on its own after ten seconds if no button closes it first.
        Invoke("closeRewardDlg", 10);
    }

    void updateJinBiText()
    {

        // AddGoldText is overwritten with the doubled amount, without the "+" used at game over.
        AddGoldText.text = (iVideoRewardGoldBaseCnt * iDoubleCnt).ToString();
        rewardMoneyNumText.text = "+" + (iVideoRewardGoldBaseCnt * iDoubleCnt).ToString();
    }
    void closeRewardDlg()
    {
        DisableCG(VIDEOREWARD_CG);
    }

    public void giveUpRewardButton()
    {
        closeRewardDlg();
    }

    public void lookRewardVideoButton()
    {
        // Uses skyRewardType, while the relive video uses skyType.
        AdmobDlg._instance.startRewardVideo(AdmobDlg.skyRewardType);
    }

    public void closeRewardButton()
    {
        closeRewardDlg();
    }
    #endregion
}
