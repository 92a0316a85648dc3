/*
 * Runs the color mode's screens and rules: it switches canvas groups between menu, game, relive
 * and video-reward views, tracks score and best score, and drives the relive countdown and the
 * post-game reward video. The static gameStatus and bPause are shared with other scripts, such as
 * the obstacle generator, which only spawns while gameStatus is PLAYING. On game over it clears
 * obstacles, stores the best score, sends the record and awards gold. The reward-video result
 * arrives through showVideoOverReward, which only sets a flag that the next Update turns into the
 * dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KBEngine;

public class ColorMainGameManager : MonoBehaviour
{
    [Header("Canvas Groups")]
    public CanvasGroup MENU_CG;
    public CanvasGroup GAME_CG, GAMEOVER_CG, RELIVE_CG;

    [Header("Score Management")]
    public Text ScoreText;
    public Text MenuScoreText;
    public Text BestScoreText;
    public Text GameBestScoreText;
    public static int SCORE, BESTSCORE;
    public Text AddGoldText;
    /// <summary>
    /// 1000 marks that no press is being tracked; a press stores the pointer's world x and a
    /// release restores 1000.
    /// </summary>
    float lastXmouse = 1000;

    [Header("Relive Management")]
    public int reliveCountdownTime = GameConfig.maxReliveCountdownTime;
    [Header("Some Bool")]
    private bool speedAdded;
    public int iUsedReliveChance = 0;
    public Text reliveCountdownText;

    float widthScreen = 6f;

    public static GameStatus gameStatus = GameStatus.READY;
    public static bool bPause = false;
    public static ColorMainGameManager _instance;

    /// <summary>
    /// Seconds after SetGame before checkCanRelive allows a relive.
    /// </summary>
    private static int iMinShowVideoTime = 10;

    [Header("VideoReward Management")]
    public static int iVideoRewardGoldBaseCnt = 0;
    public CanvasGroup VIDEOREWARD_CG;
    public GameObject waitShowObj;
    public GameObject videoOverObj;
    public Text rewardMoneyNumText;
    /// <summary>
    /// Multiplier applied to the base gold when the reward video finishes.
    /// </summary>
    public static int iDoubleCnt = 3;
    private float fBeginTime = 0;
    private static float fVideoRewardTime = 0;
    private static bool bVideoRewardSucc = false;

    private void Awake()
    {
        ColorMainGameManager._instance = this;
    }

    void Start()
    {
        SetMenu();
        SCORE = 0;
        BESTSCORE = PlayerPrefs.GetInt("COLORBESTSCORE");
        // Fixes the visible world width at widthScreen; for a 1080 by 1920 screen, 6 / 1080 * 1920
        // / 2 gives a half-height of about 5.33.
        Camera.main.orthographicSize = widthScreen / Screen.width * Screen.height / 2;
    }

    // Update is called once per frame
    void Update()
    {
        Camera.main.orthographicSize = widthScreen / Screen.width * Screen.height / 2;
        ScoreText.text = SCORE + "";
        MenuScoreText.text = SCORE + "";
        // The best score follows the live score, so it is already current when SetGameover saves
        // it.
        if (SCORE > BESTSCORE)
            BESTSCORE = SCORE;
        BestScoreText.text = BESTSCORE + "";

        GameBestScoreText.text = BESTSCORE + "";

        if (ColorMainGameManager.bVideoRewardSucc == true)
        {
            ColorMainGameManager.bVideoRewardSucc = false;
            ColorMainGameManager.fVideoRewardTime = Time.time;
            doshowVideoOverReward();
        }

        // Five seconds after a reward video finishes, the ad dialog is asked to check or load the
        // next video.
        if ((ColorMainGameManager.fVideoRewardTime > 0) && (ColorMainGameManager.fVideoRewardTime + 5 < Time.time))
        {
            ColorMainGameManager.fVideoRewardTime = 0;
            if (null != AdmobDlg._instance)
                AdmobDlg._instance.checkLoadVideo();
        }

        if (Input.GetMouseButtonDown(0))
            lastXmouse = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        if (Input.GetMouseButtonUp(0))
            lastXmouse = 1000;
    }

    void FixedUpdate()
    {
    }

    void calMove()
    {
        if (ColorMainGameManager.bPause)
            return;

        if (gameStatus != GameStatus.PLAYING)
            return;

        // The first child moves by the pointer's world-x change since the last sample and is
        // clamped to 0.1 inside each half of widthScreen, giving a range of -2.9 to 2.9.
        if (lastXmouse != 1000)
        {
            this.transform.GetChild(0).localPosition += new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - lastXmouse, 0, 0);
            lastXmouse = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            if (this.transform.GetChild(0).localPosition.x < -widthScreen / 2 + 0.1f)
                this.transform.GetChild(0).localPosition = new Vector3(-widthScreen / 2 + 0.1f, this.transform.GetChild(0).localPosition.y, this.transform.GetChild(0).localPosition.z);
            if (this.transform.GetChild(0).localPosition.x > widthScreen / 2 - 0.1f)
                this.transform.GetChild(0).localPosition = new Vector3(widthScreen / 2  - 0.1f, this.transform.GetChild(0).localPosition.y, this.transform.GetChild(0).localPosition.z);
        }
        // Vertical motion happens even without a press, at 2 units per second.
        this.transform.GetChild(0).localPosition += new Vector3(0, Time.deltaTime * 2, 0);
    }

    public void SetMenu()
    {
        gameStatus = GameStatus.READY;
        EnableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        DisableCG(RELIVE_CG);
        DisableCG(VIDEOREWARD_CG);
    }
    public void SetGame()
    {
        // An open reward dialog blocks raycasts, which this method and ReturnMain treat as a lock.
        if (VIDEOREWARD_CG.blocksRaycasts)
            return;

        // Starting from the current pointer makes the first drag delta zero.
        lastXmouse = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;

        if (gameStatus == GameStatus.READY || gameStatus == GameStatus.GAMEOVER)
            gameStatus = GameStatus.PLAYING;
        EnableCG(GAME_CG);
        DisableCG(MENU_CG);
        DisableCG(GAMEOVER_CG);
        DisableCG(RELIVE_CG);
        DisableCG(VIDEOREWARD_CG);
        SCORE = 0;

        if (AdmobDlg._instance != null)
        {
            AdmobDlg._instance.checkLoadVideo();
        }

        iUsedReliveChance = 0;
        ColorMainGameManager.bPause = false;
        // The start time gates relives in checkCanRelive.
        fBeginTime = Time.time;
    }

    public void ReturnMain()
    {
        if (VIDEOREWARD_CG.blocksRaycasts)
            return;

        if (AdmobDlg._instance != null)
        {
            AdmobDlg._instance.removeBanner();
        }
        StartCoroutine(backMain());
    }

    IEnumerator backMain()
    {
        // The short wait runs before the main scene loads.
        yield return new WaitForSeconds(0.1f);
        ResourceMgr.getInstance().LoadScene("main");
    }

    public void SetGameover()
    {
        ColorMainGameManager.gameStatus = GameStatus.GAMEOVER;
        // Game over shows the menu group, not GAMEOVER_CG.
        EnableCG(MENU_CG);
        DisableCG(GAME_CG);
        DisableCG(GAMEOVER_CG);
        DisableCG(RELIVE_CG);
        ColorGenerator._instance.destoryAllObstacle();
        Snake._instance.gameOver();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        PlayerPrefs.SetInt("COLORBESTSCORE", BESTSCORE);

        string recordName = "pveColorScore";
        int val = SCORE;
        KBEngine.Event.fireIn("sendUserRecord", new object[] { recordName, val });
        KBEngine.Event.fireIn("sendUserRecordToBase", new object[] { recordName, val, GameSaveData.cPlayerName });

        // Gold is a quarter of the score clamped to 0..40; a score of 90 gives 22 and 200 gives
        // 40.
        int addGold = SCORE/4;
        if (addGold < 0)
            addGold = 0;
        else if (addGold > 40)
            addGold = 40;
        AddGoldText.text = "+" + addGold.ToString();
        ColorMainGameManager.iVideoRewardGoldBaseCnt = addGold;

        if (AdmobDlg._instance != null)
        {
            AdmobDlg._instance.showAllAd();

            if (AdmobDlg._instance.isVideoReady())
            {
                // With a video ready, the base is raised to at least 8, so the reward shown is at
                // least 8 * iDoubleCnt, 24 with the default of 3.
                if (ColorMainGameManager.iVideoRewardGoldBaseCnt <= 8)
                    ColorMainGameManager.iVideoRewardGoldBaseCnt = 8;

                Invoke("showWaitReward", 0.1f);
            }
        }
        KBEngine.Event.fireIn("publicAvatarRPC", new object[] { "addGoldMoney", addGold.ToString(), "cell" });

        NewbeeControl._instance.addPlayerScore(GameConfig.pveColorMode, SCORE);
    }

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
        stopReliveCountDown();
        if (AdmobDlg._instance == null)
        {
            Debug.Log("can't find AdmobDlg");
            return;
        }
		AdmobDlg._instance.startRewardVideo(AdmobDlg.colorType);
    }

    void reliveCountDownRepeat()
    {
        // Runs each second; reaching zero stops the timer, unpauses and hides the relive view.
        reliveCountdownTime--;
        if (reliveCountdownTime <= 0)
        {
            reliveCountdownTime = 0;
            stopReliveCountDown();
            playerWillDie();
            DisableCG(RELIVE_CG);
        }

        this.reliveCountdownText.text = this.reliveCountdownTime.ToString();
    }

    public void startReliveCountDown()
    {
        // The count rises even when the call returns early because a relive is already running.
        iUsedReliveChance++;

        if (ColorMainGameManager.bPause == true)
            return;

        ColorMainGameManager.bPause = true;

        EnableCG(RELIVE_CG);
        reliveCountdownTime = GameConfig.maxReliveCountdownTime;
        reliveCountdownText.text = reliveCountdownTime.ToString();
        // First tick after one second, then every second.
        InvokeRepeating("reliveCountDownRepeat", 1, 1);
    }

    public void stopReliveCountDown()
    {
        CancelInvoke("reliveCountDownRepeat");
    }

    public void playerWillDie()
    {
        ColorMainGameManager.bPause = false;
    }

    public void clickGiveUpButton()
    {
        // Sets the used count to GameConfig.iGiveupReliveCnt, the value later passed to
        // haveReliveChance.
        iUsedReliveChance = GameConfig.iGiveupReliveCnt;
        DisableCG(RELIVE_CG);
        stopReliveCountDown();
        playerWillDie();
    }

    public void onLookRewardedVideoEnd()
    {
        ColorGenerator._instance.destroyReliveObstacle();
        stopReliveCountDown();
        DisableCG(RELIVE_CG);

        ColorMainGameManager.bPause = false;
    }

    public void checkAddLenByVideo()
    {
        if (checkCanRelive())
            startReliveCountDown();
    }

    public bool checkCanRelive()
    {
        // A relive needs a ready video, a remaining chance and at least iMinShowVideoTime seconds
        // since SetGame.
        if (AdmobDlg._instance == null || AdmobDlg._instance.isVideoReady() == false)
            return false;
        if (GameConfig.haveReliveChance(FightManager.mode, iUsedReliveChance) == false)
            return false;
        if (Time.time < fBeginTime + iMinShowVideoTime)
            return false;

        return true;
    }

    private void showWaitReward()
    {
        EnableCG(VIDEOREWARD_CG);
        waitShowObj.SetActive(true);
        videoOverObj.SetActive(false);
    }

    public void showVideoOverReward()
    {
        ColorMainGameManager.bVideoRewardSucc = true;
    }

    private void doshowVideoOverReward()
    {
        EnableCG(VIDEOREWARD_CG);
        waitShowObj.SetActive(false);
        videoOverObj.SetActive(true);
        updateJinBiText();
        // The reward dialog closes itself after 10 seconds.
        Invoke("closeRewardDlg", 10);
    }

    private void updateJinBiText()
    {
        this.AddGoldText.text = (iVideoRewardGoldBaseCnt * iDoubleCnt).ToString();
        this.rewardMoneyNumText.text = "+" + (iVideoRewardGoldBaseCnt * iDoubleCnt).ToString();
    }

    private void closeRewardDlg()
    {
        DisableCG(VIDEOREWARD_CG);
    }

    public void giveUpRewardButton()
    {
        closeRewardDlg();
    }

    public void lookRewardVideoButton()
    {
        AdmobDlg._instance.startRewardVideo(AdmobDlg.colorRewardType);
    }

    public void closeRewardButton()
    {
        closeRewardDlg();
    }
}
