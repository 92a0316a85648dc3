// Stand-ins for the ad SDKs (AdMob and XiaoMi): plain, nothing is shown or paid; each call is
// recorded in Calls and logged.
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
    public class Admob
    {
        public static readonly List<string> Calls = new List<string>();
        static void Record(string call) { Calls.Add(call); Debug.Log("Admob." + call); }
        public void loadRewardedVideo(string unitId) => Record("loadRewardedVideo " + unitId);
        /// <summary>
        /// Always false in this stub, which never loads an ad, while the AdMob plugin reports
        /// whether an interstitial has finished loading.
        /// </summary>
        public bool isInterstitialReady() { Record("isInterstitialReady"); return false; }
        public void loadInterstitial() => Record("loadInterstitial");
        public void showInterstitial() => Record("showInterstitial");
    }

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onRewarded = "onRewarded";
        public const string onAdClosed = "onAdClosed";
    }
}

public class XiaoMiSDK : MonoBehaviour
{
    public static XiaoMiSDK _instance;
    public static readonly List<string> Calls = new List<string>();
    static void Record(string call) { Calls.Add(call); Debug.Log("XiaoMiSDK." + call); }

    void Awake() { _instance = this; DontDestroyOnLoad(gameObject); }

    public void initBanner() => Record("initBanner");
    public void UILoadAndShow() => Record("UILoadAndShow");
    public void loadAndShow() => Record("loadAndShow");
    public void UIInit() => Record("UIInit");
    public void initInsert() => Record("initInsert");
    public void showInsert() => Record("showInsert");
    public void showAllAd() => Record("showAllAd");
    public void closeBanner() => Record("closeBanner");
    public static void setInterstitialInterval(int seconds) => Record("setInterstitialInterval " + seconds);
    public static void setBannerInterval(int seconds) => Record("setBannerInterval " + seconds);
}
