using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XMediateAds.Api;
using XMediateAds.Api.AdSettings;

/// <summary>
/// Holds the banner, fullscreen and rewarded video views with their loaded flags; other scripts
/// reach it through Instance.
/// </summary>
public class XMediateManager : MonoBehaviour
{
    public static XMediateManager Instance;
    /// <summary>
    /// Write-only; the value lands in a static field, so every instance shares it.
    /// </summary>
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
    /// Delay in seconds used by all three Wait coroutines before the next load.
    /// </summary>
    float TimeBeforeReloading = 2.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, not Awake, so Instance is still null for scripts that read it during their
        // own Awake.
        Instance = this;

        string[] permissions = new string[] { 
             "android.permission.ACCESS_COARSE_LOCATION",
             "android.permission.WRITE_EXTERNAL_STORAGE"
             };

        AndroidRuntimePermissions.RequestPermissions(permissions);
      
    }

    public void RequestRewardedVideo()
    {
        
    }


    public void RequestFullScreen()
    {

    }

    public void RequestBanner()
    {
       
    }



    public void HandleBannerLoaded()
    {
        
    }

    public void HandleBannerFailedToLoad(string errorCode)
    {
     
    }

    /// <summary>
    /// Run with StartCoroutine; banner must already be assigned when the delay ends, or LoadAd
    /// throws. Each load gets fresh settings.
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
       
    }

    public void HandleBannerCollapsed()
    {
      
    }

    public void HandleBannerLeftApplication()
    {
      
    }


    public void LoadBannerAd()
    {
        
    }




    public void HandleFullscreenLoaded()
    {
      
    }

    public void HandleFullscreenFailedToLoad(string errorCode)
    {
        
    }

    /// <summary>
    /// Same delayed reload as the banner, for fullscreenView.
    /// </summary>
    public IEnumerator WaitBeforeLoadingInterstitial()
    {
        yield return new WaitForSeconds(TimeBeforeReloading);
        XmAdSettings adSettings = new XmAdSettings();
        fullscreenView.LoadAd(adSettings);
      
    }

    public void LoadFullScreenAd()
    {
        
    }

    public void HandleFullscreenShown()
    {
      
    }

    public void HandleFullscreenStartedPlaying()
    {
       
    }

    public void HandleFullscreenFailedToPlay(string errorCode)
    {
       
    }

    public void HandleFullscreenClicked()
    {
      
    }

    public void HandleFullscreenComplete()
    {
    }

    public void HandleFullscreenDismissed()
    {
        
    }

    public void HandleFullscreenLeftApplication()
    {
     
    }

    public void HandleFullscreenExpiring()
    {

    }



    public void HandleRwdVideoLoaded()
    {
      
    }

    public void HandleRwdVideoFailedToLoad(string errorCode)
    {
        
    }

    /// <summary>
    /// Unlike the other two, this reloads through LoadAVideoAd rather than calling the view
    /// directly.
    /// </summary>
    public IEnumerator WaitBeforeLoadingRewardedVideo()
    {
        Debug.Log("----- WaitBeforeLoadingRewardedVideo ----");
        yield return new WaitForSeconds(TimeBeforeReloading);
        LoadAVideoAd();
    }

    public void HandleRwdVideoOpened()
    {
        
    }

    public void HandleRwdVideoStartedPlaying()
    {
      
    }

    public void HandleRwdVideoFailedToPlay(string errorCode)
    {
       
    }

    public void HandleRwdVideoClicked()
    {
       
    }

    public void HandleRwdVideoComplete()
    {
       
    }

    public void HandleRwdVideoClosed()
    {
       
    }

    public void LoadAVideoAd(){
       
    }

    public void HandleRwdVideoLeftApplication()
    {
       
    }

    public void HandleRwdVideoExpiring()
    {
      
    }
}
