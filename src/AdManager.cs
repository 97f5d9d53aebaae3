using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Guarantees the GetComponent call in Start finds the plugin.
/// </summary>
[RequireComponent(typeof(AdMobPlugin))]
public class AdManager : MonoBehaviour
{
    #region STATIC

    private const string AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private const string INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    #endregion

    #region FIELDS

    //定义显示广告或者隐藏广告按钮的矩形区域
    private Rect buttonPositionShowAds;
    private Rect buttonPositionHideAds;
    private Rect buttonPositionShowInterstitial;

    //定义广告按钮宽度和高度
    private static Vector2 BUTTON_SIZE = new Vector2(100, 50);

    //定义AdMobPlugin类指针类型的字段
    public static AdMobPlugin admob;

    // Set by showAdMobAd, so that only the interstitial it asks for is shown on loading; the one
    // preloaded in Start stays cached for the fallback in showUnityAd.
    private static bool showInterstitialOnLoad;

    #endregion

    #region UNITY

    void Start () {

        admob = GetComponent<AdMobPlugin>();

        //Create the banner
        admob.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.SMART_BANNER, false, INTERSTITIAL_ID, false);

        //Request an ad to be shown in the banner that is created we just created.
        admob.RequestAd();

        //定义显示广告或者隐藏广告按钮的矩形区域
        buttonPositionShowAds = new Rect((Screen.width - BUTTON_SIZE.x) / 2,
                                            (Screen.height - BUTTON_SIZE.y) / 2, BUTTON_SIZE.x, BUTTON_SIZE.y);
        // Each button sits 1.5 heights below the one above. With a height of 50 that is a 75
        // offset, leaving a 25 gap.
        buttonPositionHideAds = new Rect(buttonPositionShowAds.x,
                                            buttonPositionShowAds.y + BUTTON_SIZE.y * 3 / 2, buttonPositionShowAds.width, buttonPositionShowAds.height);
        buttonPositionShowInterstitial = new Rect(buttonPositionHideAds.x,
                                            buttonPositionHideAds.y + BUTTON_SIZE.y * 3 / 2, buttonPositionHideAds.width, buttonPositionHideAds.height);

        //初始化Unity 广告组件
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        //为了能播放Google video 广告，这里将预加载插页式广告
        admob.RequestInterstitial();

    }



    void OnEnable() {
        AdMobPlugin.AdClosed += delegate() {

        };
        AdMobPlugin.AdFailedToLoad += delegate() {

        };
        AdMobPlugin.AdLeftApplication += delegate() {
            Debug.Log("AdLeftApplication");
        };
        AdMobPlugin.AdOpened += delegate() {
            Debug.Log("AdOpened");
        };
        AdMobPlugin.InterstitialClosed += delegate() {

        };
        AdMobPlugin.InterstitialFailedToLoad += delegate() {

        };
        AdMobPlugin.InterstitialLeftApplication += delegate() {
            Debug.Log("InterstitialLeftApplication");
        };
        AdMobPlugin.InterstitialOpened += delegate() {
            Debug.Log("InterstitialOpened");
        };
        AdMobPlugin.AdLoaded += HandleAdLoaded;
        AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
        
    }

    /// <summary>
    /// Only the two named handlers are removed, matching their addition in OnEnable.
    /// </summary>
    void OnDisable() {
        AdMobPlugin.AdLoaded -= HandleAdLoaded;
        AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
        
    }


    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Uses the static admob field, so Start must have run first. When Unity Ads has nothing ready,
    /// this falls back to the AdMob interstitial.
    /// </summary>
    public static void showUnityAd() {
        if (Advertisement.IsReady()) {
            Advertisement.Show();
        } else {
            admob.ShowInterstitial();
        }
    }
    
    /// <summary>
    /// This only requests the ad. Showing it happens later in HandleInterstitialLoaded.
    /// </summary>
    public static void showAdMobAd() {
        showInterstitialOnLoad = true;
        admob.RequestInterstitial();
    }

    #endregion

    #region PRIVATE METHODS

    private void HandleAdLoaded() {
        admob.ShowBanner();
    }

    /// <summary>
    /// Interstitial 加载完毕，显示interstitial
    /// </summary>
    private void HandleInterstitialLoaded() {
        // Only an interstitial asked for by showAdMobAd is shown as soon as it loads.
        if (showInterstitialOnLoad) {
            showInterstitialOnLoad = false;
            admob.ShowInterstitial();
        }
    }
    #endregion
}
