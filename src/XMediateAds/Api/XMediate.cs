/*
 * Static entry point: init and updateGDPRSettings pass straight to XMediateAdsClientFactory, and
 * each create method makes a new named GameObject, adds the matching view and initializes it
 * before returning. AddComponent runs the view's Awake first, so the view is already kept across
 * scene loads when its client is built.
 */
using UnityEngine;
using XMediateAds.Api.AdSettings;

namespace XMediateAds.Api
{
    public class XMediate
    {
        public static void init(string pubId, string appId)
        {
            XMediateAdsClientFactory.InitXMediate(pubId, appId);
        }

        public static void updateGDPRSettings(bool isGDPRCountry, bool wasGDPRAccepted)
        {
            XMediateAdsClientFactory.UpdateGDPRSettings(isGDPRCountry, wasGDPRAccepted);
        }
        
        public static BannerView createBannerAdView(XmBannerType xmBannerType, AdPosition adPosition)
        {
            BannerView bannerView = new GameObject("BannerView").AddComponent<BannerView>();
            bannerView.Initialize(xmBannerType, adPosition);
            return bannerView;
        }

        public static FullscreenAdView createFullscreenAdView()
        {
            FullscreenAdView fullscreenView = new GameObject("FullscreenAdView").AddComponent<FullscreenAdView>();
            fullscreenView.Initialize();
            return fullscreenView;
        }

        /// <summary>
        /// Each call makes another GameObject; a view's Destroy releases only its client, not this
        /// GameObject.
        /// </summary>
        public static RwdVideoView createRewardedAdView()
        {
            RwdVideoView rwdVideoView = new GameObject("RwdVideoView").AddComponent<RwdVideoView>();
            rwdVideoView.initialize();
            return rwdVideoView;
        }
    }
}
