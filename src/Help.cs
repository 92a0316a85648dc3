/*
 * Forwards banner, interstitial and UI ad calls to the XiaoMiSDK singleton, and returns to the
 * main scene after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class Help : MonoBehaviour {

	// Use this for initialization
	private void Start () {
    }
	
	// Update is called once per frame
	private void Update () {
	}

    //横幅
    private void initBanner()
    {
        // Each wrapper calls the SDK singleton directly, so XiaoMiSDK._instance must already be
        // set when it runs.
        XiaoMiSDK._instance.initBanner();
    }

    private void UILoadAndShow()
    {
        XiaoMiSDK._instance.UILoadAndShow();
    }

    private void loadAndShow()
    {
        XiaoMiSDK._instance.loadAndShow();
    }

    private void UIInit()
    {
        XiaoMiSDK._instance.UIInit();
    }

    //插屏
    private void initInsert()
    {
        XiaoMiSDK._instance.initInsert();
    }

    private void showInsert()
    {
        XiaoMiSDK._instance.showInsert();
    }

    //返回主场景
    void jumpBackMain()
    {
        StartCoroutine(backMain());
    }

    IEnumerator backMain()
    {
        // Waits 0.4 seconds before loading the main scene. Unlike GameOver, this path removes no
        // body effects first.
        yield return new WaitForSeconds(0.4f);
        ResourceMgr.getInstance().LoadScene("main");
        yield break;
    }
}
