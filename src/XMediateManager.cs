/*
 * Creates one banner, one fullscreen and one rewarded-video view in Start, subscribes handlers to
 * each view's events, and tracks whether each has an ad ready in the IsBannerLoaded,
 * IsFullscreenLoaded and IsRwdVideoLoaded flags. Request and load methods clear a flag and ask the
 * SDK for an ad; loaded events set it, and shown, opened, expiring and failure events clear it.
 * Failures, expiry, dismissal and closing start a coroutine that reloads after TimeBeforeReloading
 * seconds, so ads keep being refetched. Several events are forwarded to the UiManagerScript
 * reached through ApplicationManager.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XMediateAds.Api;
using XMediateAds.Api.AdSettings;

public class XMediateManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null until this component has started;
    /// other scripts reading it in their own Start may see null depending on execution order.
    /// </summary>
    public static XMediateManager Instance;
    public static string OutputMessage
    {
        set { outputMessage = value; }
    }
    static string outputMessage = string.Empty;

    [HideInInspector]
    public BannerView banner;

    [HideInInspector]
    public FullscreenAdView fullscreenView;

    [HideInInspector]
    public RwdVideoView rwdVideoView;

    public bool IsBannerLoaded;
    public bool IsFullscreenLoaded;
    public bool IsRwdVideoLoaded;

    /// <summary>
    /// Delay in seconds, passed to WaitForSeconds, before every automatic reload of any of the
    /// three ad types.
    /// </summary>
    float TimeBeforeReloading = 2.0f;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;

        string[] permissions = new string[] { 
             "android.permission.ACCESS_COARSE_LOCATION",
             "android.permission.WRITE_EXTERNAL_STORAGE"
             };

        AndroidRuntimePermissions.RequestPermissions(permissions);

        // The three view fields are assigned only here, so calling any Request or Load method
        // before Start has run dereferences null.
        banner = XMediate.createBannerAdView(XmBannerType.BANNER, AdPosition.BOTTOM);
        banner.OnBannerLoaded += HandleBannerLoaded;
        banner.OnBannerFailedToLoad += HandleBannerFailedToLoad;
        banner.OnBannerExpanded += HandleBannerExpanded;
        banner.OnBannerClicked += HandleBannerClicked;
        banner.OnBannerCollapsed += HandleBannerCollapsed;
        banner.OnLeaveApplication += HandleBannerLeftApplication;
        fullscreenView = XMediate.createFullscreenAdView();
        fullscreenView.OnFullscreenAdLoaded += HandleFullscreenLoaded;
        fullscreenView.OnFullscreenAdFailedToLoad += HandleFullscreenFailedToLoad;
        fullscreenView.OnFullscreenAdShown += HandleFullscreenShown;
        fullscreenView.OnFullscreenAdStartedPlaying += HandleFullscreenStartedPlaying;
        fullscreenView.OnFullscreenAdFailedToPlay += HandleFullscreenFailedToPlay;
        fullscreenView.OnFullscreenAdClicked += HandleFullscreenClicked;
        fullscreenView.OnFullscreenAdComplete += HandleFullscreenComplete;
        fullscreenView.OnFullscreenAdDismissed += HandleFullscreenDismissed;
        fullscreenView.OnFullscreenAdLeftApplication += HandleFullscreenLeftApplication;
        fullscreenView.OnFullscreenAdExpiring += HandleFullscreenExpiring;
        rwdVideoView = XMediate.createRewardedAdView();
        rwdVideoView.OnRwdVideoLoaded += HandleRwdVideoLoaded;
        rwdVideoView.OnRwdVideoFailedToLoad += HandleRwdVideoFailedToLoad;
        rwdVideoView.OnRwdVideoOpened += HandleRwdVideoOpened;
        rwdVideoView.OnRwdVideoStartedPlaying += HandleRwdVideoStartedPlaying;
        rwdVideoView.OnRwdVideoFailedToPlay += HandleRwdVideoFailedToPlay;
        rwdVideoView.OnRwdVideoClicked += HandleRwdVideoClicked;
        rwdVideoView.OnRwdVideoComplete += HandleRwdVideoComplete;
        rwdVideoView.OnRwdVideoClosed += HandleRwdVideoClosed;
        rwdVideoView.OnRwdVideoLeftApplication += HandleRwdVideoLeftApplication;
        rwdVideoView.OnRwdVideoExpiring += HandleRwdVideoExpiring;
    }

    /// <summary>
    /// Delegates to LoadAVideoAd, which always reloads even when a video is already loaded, unlike
    /// LoadBannerAd and LoadFullScreenAd.
    /// </summary>
    public void RequestRewardedVideo()
    {
        LoadAVideoAd();
    }


    public void RequestFullScreen()
    {
        // Cleared first so the flag stays false until HandleFullscreenLoaded confirms the new ad.
        IsFullscreenLoaded = false;
        fullscreenView.LoadAd(new XmAdSettings());
    }

    public void RequestBanner()
    {
        // Banners are requested only once the UI manager's userSeeTUPP is true; otherwise the call
        // does nothing and IsBannerLoaded keeps its value.
        if (ApplicationManager.instance.UiManagerScript.userSeeTUPP)
        {
            IsBannerLoaded = false;
            banner.LoadAd(new XmAdSettings());
        }
    }



    public void HandleBannerLoaded()
    {
        IsBannerLoaded = true;
        ApplicationManager.instance.UiManagerScript.OnBannerLoaded();
    }

    public void HandleBannerFailedToLoad(string errorCode)
    {
        IsBannerLoaded = false;
        // Each failure schedules one retry, and a failed retry lands here again, so a banner keeps
        // retrying every 2 seconds until one loads.
        StartCoroutine(WaitBeforeLoadingBanner());
    }

    /// <summary>
    /// Calls banner.LoadAd directly instead of RequestBanner, so the retry neither checks
    /// userSeeTUPP nor clears IsBannerLoaded, which the failure handler already set to false.
    /// </summary>
    public IEnumerator WaitBeforeLoadingBanner()
    {
        yield return new WaitForSeconds(TimeBeforeReloading);
        XmAdSettings adSettings = new XmAdSettings();
        banner.LoadAd(adSettings);
    }

    public void HandleBannerExpanded()
    {
     
    }

    public void HandleBannerClicked()
    {
        ApplicationManager.instance.UiManagerScript.OnBannerClicked();
    }

    public void HandleBannerCollapsed()
    {
      
    }

    public void HandleBannerLeftApplication()
    {
      
    }


    public void LoadBannerAd()
    {
        // With IsBannerLoaded true the call does nothing, so a banner already loaded is not
        // replaced.
        if (!IsBannerLoaded)
        {
            RequestBanner();
        }
    }




    public void HandleFullscreenLoaded()
    {
        IsFullscreenLoaded = true;
    }

    public void HandleFullscreenFailedToLoad(string errorCode)
    {
        IsFullscreenLoaded = false;
        StartCoroutine(WaitBeforeLoadingInterstitial());
    }

    /// <summary>
    /// Shared by the failed-to-load, failed-to-play, dismissed and expiring handlers; it leaves
    /// IsFullscreenLoaded untouched, relying on the callers or HandleFullscreenShown to have
    /// cleared it.
    /// </summary>
    public IEnumerator WaitBeforeLoadingInterstitial()
    {
        yield return new WaitForSeconds(TimeBeforeReloading);
        XmAdSettings adSettings = new XmAdSettings();
        fullscreenView.LoadAd(adSettings);
      
    }

    public void LoadFullScreenAd()
    {
        if (!IsFullscreenLoaded)
        {
            RequestFullScreen();
        }
    }

    public void HandleFullscreenShown()
    {
        // Cleared as soon as the ad shows so LoadFullScreenAd will request a fresh one; the
        // automatic reload only starts on dismissal.
        IsFullscreenLoaded = false;
        ApplicationManager.instance.UiManagerScript.OnInterstitialShown();
    }

    public void HandleFullscreenStartedPlaying()
    {
       
    }

    public void HandleFullscreenFailedToPlay(string errorCode)
    {
        IsFullscreenLoaded = false;
        StartCoroutine(WaitBeforeLoadingInterstitial());
    }

    public void HandleFullscreenClicked()
    {
        ApplicationManager.instance.UiManagerScript.OnInterstitialClicked();
    }

    public void HandleFullscreenComplete()
    {
    }

    public void HandleFullscreenDismissed()
    {
        // Does not reset IsFullscreenLoaded; that happens in HandleFullscreenShown.
        StartCoroutine(WaitBeforeLoadingInterstitial());
    }

    public void HandleFullscreenLeftApplication()
    {
     
    }

    public void HandleFullscreenExpiring()
    {
        IsFullscreenLoaded = false;
        StartCoroutine(WaitBeforeLoadingInterstitial());
    }



    public void HandleRwdVideoLoaded()
    {
        IsRwdVideoLoaded = true;
    }

    public void HandleRwdVideoFailedToLoad(string errorCode)
    {
        IsRwdVideoLoaded = false;
        StartCoroutine(WaitBeforeLoadingRewardedVideo());
    }

    /// <summary>
    /// Reloads through LoadAVideoAd, which clears IsRwdVideoLoaded before loading, unlike the
    /// banner and fullscreen retries.
    /// </summary>
    public IEnumerator WaitBeforeLoadingRewardedVideo()
    {
        Debug.Log("----- WaitBeforeLoadingRewardedVideo ----");
        yield return new WaitForSeconds(TimeBeforeReloading);
        LoadAVideoAd();
    }

    public void HandleRwdVideoOpened()
    {
        // Opening consumes the loaded video, so the flag drops to false; the next one is fetched
        // when HandleRwdVideoClosed fires.
        IsRwdVideoLoaded = false;
    }

    public void HandleRwdVideoStartedPlaying()
    {
        ApplicationManager.instance.UiManagerScript.RewardedVideoStart();
    }

    public void HandleRwdVideoFailedToPlay(string errorCode)
    {
        IsRwdVideoLoaded = false;
        // The error code reaches the UI before the retry is scheduled.
        ApplicationManager.instance.UiManagerScript.OnRewardError(errorCode);
        StartCoroutine(WaitBeforeLoadingRewardedVideo());
    }

    public void HandleRwdVideoClicked()
    {
        ApplicationManager.instance.UiManagerScript.OnRewardClicked();
    }

    public void HandleRwdVideoComplete()
    {
        ApplicationManager.instance.UiManagerScript.OnRewardComplete();
    }

    public void HandleRwdVideoClosed()
    {
        // Completion is reported separately by HandleRwdVideoComplete, so this only signals the
        // close and then schedules the next load.
        ApplicationManager.instance.UiManagerScript.OnRewardVideoClosed();
        StartCoroutine(WaitBeforeLoadingRewardedVideo());
    }

    public void LoadAVideoAd(){
        IsRwdVideoLoaded = false;
        rwdVideoView.LoadAd(new XmAdSettings());
    }

    public void HandleRwdVideoLeftApplication()
    {
       
    }

    public void HandleRwdVideoExpiring()
    {
        // Expiry invalidates the loaded video, so the flag is cleared and a reload follows after
        // the delay.
        IsRwdVideoLoaded = false;
        StartCoroutine(WaitBeforeLoadingRewardedVideo());
    }
}
