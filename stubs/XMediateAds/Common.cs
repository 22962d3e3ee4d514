// Stand-in for the XMediate ads SDK: the client interfaces the ad views drive and the ad enums.
using System;
using XMediateAds.Api;
using XMediateAds.Api.AdSettings;

namespace XMediateAds.Api
{
    public enum XmBannerType
    {
        BANNER
    }

    public enum AdPosition
    {
        BOTTOM
    }
}

namespace XMediateAds.Api.AdSettings
{
    public enum XmGender
    {
        MALE
    }

    public enum XmMaritalStatus
    {
        SINGLE
    }

    public enum XmSexualOrientation
    {
        STRAIGHT
    }
}

namespace XMediateAds.Common
{
    public interface IBannerClient
    {
        event EventHandler<EventArgs> OnBannerLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnBannerFailedToLoad;
        event EventHandler<EventArgs> OnBannerExpanded;
        event EventHandler<EventArgs> OnBannerClicked;
        event EventHandler<EventArgs> OnBannerCollapsed;
        event EventHandler<EventArgs> OnLeaveApplication;

        void CreateBannerView(XmBannerType bannerType, AdPosition position);

        void LoadAd(XmAdSettings adSettings);

        void DestroyBannerView();
    }

    public interface IFullscreenClient
    {
        event EventHandler<EventArgs> OnFullScreenAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnFullScreenAdFailedToLoad;
        event EventHandler<EventArgs> OnFullScreenAdShown;
        event EventHandler<EventArgs> OnFullScreenAdDismissed;
        event EventHandler<EventArgs> OnFullScreenAdClicked;
        event EventHandler<EventArgs> OnFullScreenAdLeaveApplication;
        event EventHandler<EventArgs> OnFullScreenAdExpiring;
        event EventHandler<EventArgs> OnFullScreenAdStartedPlaying;
        event EventHandler<AdFailedToLoadEventArgs> OnFullScreenAdFailedToPlay;

        void CreateFullscreenAdView();

        void LoadAd(XmAdSettings adSettings);

        void ShowFullscreenAdView();

        void DestroyFullscreenAdView();
    }

    public interface IRwdVideoClient
    {
        event EventHandler<EventArgs> OnRwdVideoLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnRwdVideoFailedToLoad;
        event EventHandler<EventArgs> OnRwdVideoOpened;
        event EventHandler<EventArgs> OnRwdVideoStartedPlaying;
        event EventHandler<AdFailedToLoadEventArgs> OnRwdVideoFailedToPlay;
        event EventHandler<EventArgs> OnRwdVideoClicked;
        event EventHandler<EventArgs> OnRwdVideoComplete;
        event EventHandler<EventArgs> OnRwdVideoClosed;
        event EventHandler<EventArgs> OnRwdVideoLeftApplication;
        event EventHandler<EventArgs> OnRwdVideoExpiring;

        void CreateRwdVideoView();

        void LoadAd(XmAdSettings adSettings);

        void ShowRwdVideoView();

        void DestroyRwdVideoView();
    }
}
