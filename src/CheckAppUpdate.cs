/*
 * Runs the startup screen. On its first Start it hides the confirm and exit buttons, initializes
 * asset bundles, calls the Lua loader and switches to the main scene, recording progress in a
 * static state that outlives the scene. A separate path sizes a pending download and either starts
 * it directly or waits for confirm. While the download runs, each frame shows its percent until
 * the update manager calls back.
 */
using UnityEngine;
using System.Collections;

public class CheckAppUpdate : MonoBehaviour {
    public enum AppUpdate {
        defaultState,
        startCheck,
        finishCheck,
        startUpdate,
        finishUpdate
    }

    public UILabel noticeMsgLabel;
    public GameObject confirmUpdateButton;
    public GameObject exitGameButton;

    private HiAssetBundle.FileUpdateMgr mgr = new HiAssetBundle.FileUpdateMgr();
    /// <summary>
    /// Static so it survives scene reloads; it holds an AppUpdate value cast to int, and Start only
    /// acts while it is still defaultState, so returning to this scene does not rerun startup.
    /// </summary>
    public static int iCheckUpdateState = 0;

    void Start() {
        string tmpNotice = string.Empty;

        if (iCheckUpdateState == (int)AppUpdate.defaultState) {
            confirmUpdateButton.SetActive(false);
            exitGameButton.SetActive(false);
            iCheckUpdateState = (int)AppUpdate.startCheck;
            noticeMsgLabel.text = I2.Loc.ScriptLocalization.Loading;
            HiAssetBundle.AssetBundleMgr.Init();
            UpdateFinish();
        }
    }

    /// <summary>
    /// param is treated as bytes and compared with 1048576 (1024 × 1024). Below it the update
    /// starts without asking; otherwise the size is shown rounded to the nearest M, e.g. 3,500,000
    /// gives 3.34 + 0.5 = 3.84, shown as 3.
    /// </summary>
    void CheckFinish(float param) {
        iCheckUpdateState = (int)AppUpdate.finishCheck;
        if (param < 1048576) { //没用更新的资源,不需要用户confirm，没必要点UI上的确定按钮
            noticeMsgLabel.text = "暂时没有需要更新的资源";
            confirmUpdate();
        } else { //需要更新资源,需要用户confirm确定
            noticeMsgLabel.text = "需要立即更新 " + (int)((param / 1048576) + 0.5f) + "M 资源";
            confirmUpdateButton.SetActive(true);
            exitGameButton.SetActive(true);
        }
    }

    void UpdateFinish() {
        iCheckUpdateState = (int)AppUpdate.finishUpdate;
        noticeMsgLabel.text = I2.Loc.ScriptLocalization.Loading;
        jumpMainMenu();
    }
    void jumpMainMenu() {
        LuaLoadMgr.loadAllLuaFile();
		// Without a resource manager the scene cannot change, so the player is told to restart
		// instead.
		if(ResourceMgr.getInstance() == null) {
			noticeMsgLabel.text = "发现异常,请重新启动";
			return;
		}
        ResourceMgr.getInstance().LoadScene("main");
    }

    void Update() {
        // The percent label is refreshed only while a download runs; mgr.progress is scaled by 100
        // and truncated, so 0.999 shows 99.
        if (iCheckUpdateState!=(int)AppUpdate.startUpdate) {
            return;
        }
        //update the percent display
        noticeMsgLabel.text = "已经下载更新 " + (int)(mgr.progress * 100) + " %.......";
    }

    //update res
    void confirmUpdate() {
        // Any state other than finishCheck, such as a second press or a press before the size
        // check, just asks for a restart.
        if (iCheckUpdateState!=(int)AppUpdate.finishCheck) {
            noticeMsgLabel.text = "请重新启动应用";
            return;
        }
        iCheckUpdateState = (int)AppUpdate.startUpdate;
        confirmUpdateButton.SetActive(false);
        exitGameButton.SetActive(false);

        noticeMsgLabel.text = "正在下载数据......";
        // UpdateFinish is the completion callback, which moves the state on and loads the main
        // scene.
        mgr.StartUpdate(UpdateFinish);
    }
    void Exit() {
        StartCoroutine(exitGame());
    }

    /// <summary>
    /// Waits 0.6 seconds, then saves game data before Application.Quit.
    /// </summary>
    IEnumerator exitGame() {
        yield return new WaitForSeconds(0.6f);
        GameSaveData.Save();
        Application.Quit();
    }
}
