// Stand-in for the XMediate ads SDK: the client factory and plain clients whose ads load on a later frame while online.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using XMediateAds.Api;
using XMediateAds.Api.AdSettings;
using XMediateAds.Common;

namespace XMediateAds
{
    public static class XMediateAdsClientFactory
    {
        public static IBannerClient BuildBannerClient()
        {
            return new BannerClient();
        }

        public static IFullscreenClient BuildFullscreenClient()
        {
            return new FullscreenClient();
        }

        public static IRwdVideoClient BuildRwdVideoClient()
        {
            return new RwdVideoClient();
        }

        /// <summary>
        /// Both ids are ignored and nothing is set up; the stub only prints a line. Ads here load
        /// whether or not this was called first.
        /// </summary>
        public static void InitXMediate(string pubId, string appId)
        {
            Console.WriteLine("[Ads] initialized");
        }

        public static void UpdateGDPRSettings(bool isGDPRCountry, bool wasGDPRAccepted)
        {
            Console.WriteLine("[Ads] GDPR country " + isGDPRCountry + ", accepted " + wasGDPRAccepted);
        }
    }

    class AdsStandIn : MonoBehaviour
    {
        static AdsStandIn runner;
        readonly List<(int due, Action action)> queue = new List<(int due, Action action)>();
        int frame;

        public static void Later(int frames, Action action)
        {
            if (runner == null)
            {
                runner = new GameObject("AdsStandIn").AddComponent<AdsStandIn>();
            }
            runner.queue.Add((runner.frame + frames, action));
        }

        void Update()
        {
            List<(int due, Action action)> due = queue.FindAll(e => e.due <= frame);
            queue.RemoveAll(e => e.due <= frame);
            due.ForEach(e => e.action());
        }

        void LateUpdate()
        {
            frame++;
        }
    }

    abstract class StandInClient
    {
        readonly string kind;
        bool loaded;
        int view;

        protected StandInClient(string kind)
        {
            this.kind = kind;
        }

        void After(int frames, string what, Action raise)
        {
            int current = view;
            AdsStandIn.Later(frames, () =>
            {
                if (current == view)
                {
                    Console.WriteLine("[Ads] " + kind + " " + what);
                    raise();
                }
            });
        }

        protected void Load(Action loadedEvent, Action<AdFailedToLoadEventArgs> failedEvent)
        {
            int current = view;
            AdsStandIn.Later(1, () =>
            {
                if (current != view)
                {
                    return;
                }
                // The outcome rests only on Application.internetReachability one frame after the
                // call, and the ad settings are never read. While online every load succeeds, so a
                // failure can only be forced by going offline.
                loaded = Application.internetReachability != NetworkReachability.NotReachable;
                Console.WriteLine("[Ads] " + kind + (loaded ? " loaded" : " failed to load: No fill: offline"));
                if (loaded)
                {
                    loadedEvent();
                }
                else
                {
                    failedEvent(new AdFailedToLoadEventArgs { Message = "No fill: offline" });
                }
            });
        }

        protected void Show(Action<AdFailedToLoadEventArgs> failedEvent, params (string what, Action raise)[] steps)
        {
            if (!loaded)
            {
                After(1, "failed to play: not loaded", () => failedEvent(new AdFailedToLoadEventArgs { Message = "Not loaded" }));
                return;
            }
            loaded = false;
            for (int i = 0; i < steps.Length; i++)
            {
                // Each step fires on its own later frame. For an interstitial, shown comes after 1
                // frame, started playing after 2 and dismissed after 3. A Destroy in between bumps
                // view, so After drops the remaining steps.
                After(i + 1, steps[i].what, steps[i].raise);
            }
        }

        protected void Destroy()
        {
            view++;
            loaded = false;
            Console.WriteLine("[Ads] " + kind + " view destroyed");
        }
    }

    class BannerClient : StandInClient, IBannerClient
    {
        public event EventHandler<EventArgs> OnBannerLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnBannerFailedToLoad;
        public event EventHandler<EventArgs> OnBannerExpanded;
        public event EventHandler<EventArgs> OnBannerClicked;
        public event EventHandler<EventArgs> OnBannerCollapsed;
        public event EventHandler<EventArgs> OnLeaveApplication;
        GameObject shown;

        public BannerClient() : base("banner")
        {
        }

        /// <summary>
        /// Empty: the type and position are ignored. No banner object exists until a load succeeds,
        /// when LoadAd builds a bare clickable BannerAd.
        /// </summary>
        public void CreateBannerView(XmBannerType bannerType, AdPosition position)
        {
        }

        public void LoadAd(XmAdSettings adSettings)
        {
            Load(() =>
            {
                if (shown == null)
                {
                    shown = new GameObject("BannerAd", typeof(RectTransform));
                    shown.AddComponent<BannerAd>().client = this;
                }
                OnBannerLoaded?.Invoke(this, EventArgs.Empty);
            }, e => OnBannerFailedToLoad?.Invoke(this, e));
        }

        public void Click()
        {
            Console.WriteLine("[Ads] banner clicked");
            OnBannerClicked?.Invoke(this, EventArgs.Empty);
        }

        public void DestroyBannerView()
        {
            Destroy();
            if (shown != null)
            {
                UnityEngine.Object.Destroy(shown);
            }
            shown = null;
        }
    }

    class BannerAd : MonoBehaviour, IPointerClickHandler
    {
        public BannerClient client;

        public void OnPointerClick(PointerEventData eventData)
        {
            client.Click();
        }
    }

    class FullscreenClient : StandInClient, IFullscreenClient
    {
        public event EventHandler<EventArgs> OnFullScreenAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnFullScreenAdFailedToLoad;
        public event EventHandler<EventArgs> OnFullScreenAdShown;
        public event EventHandler<EventArgs> OnFullScreenAdDismissed;
        public event EventHandler<EventArgs> OnFullScreenAdClicked;
        public event EventHandler<EventArgs> OnFullScreenAdLeaveApplication;
        public event EventHandler<EventArgs> OnFullScreenAdExpiring;
        public event EventHandler<EventArgs> OnFullScreenAdStartedPlaying;
        public event EventHandler<AdFailedToLoadEventArgs> OnFullScreenAdFailedToPlay;

        public FullscreenClient() : base("interstitial")
        {
        }

        public void CreateFullscreenAdView()
        {
        }

        public void LoadAd(XmAdSettings adSettings)
        {
            Load(() => OnFullScreenAdLoaded?.Invoke(this, EventArgs.Empty), e => OnFullScreenAdFailedToLoad?.Invoke(this, e));
        }

        public void ShowFullscreenAdView()
        {
            Show(e => OnFullScreenAdFailedToPlay?.Invoke(this, e),
                ("shown", () => OnFullScreenAdShown?.Invoke(this, EventArgs.Empty)),
                ("started playing", () => OnFullScreenAdStartedPlaying?.Invoke(this, EventArgs.Empty)),
                ("dismissed", () => OnFullScreenAdDismissed?.Invoke(this, EventArgs.Empty)));
        }

        public void DestroyFullscreenAdView()
        {
            Destroy();
        }
    }

    class RwdVideoClient : StandInClient, IRwdVideoClient
    {
        public event EventHandler<EventArgs> OnRwdVideoLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnRwdVideoFailedToLoad;
        public event EventHandler<EventArgs> OnRwdVideoOpened;
        public event EventHandler<EventArgs> OnRwdVideoStartedPlaying;
        public event EventHandler<AdFailedToLoadEventArgs> OnRwdVideoFailedToPlay;
        public event EventHandler<EventArgs> OnRwdVideoClicked;
        public event EventHandler<EventArgs> OnRwdVideoComplete;
        public event EventHandler<EventArgs> OnRwdVideoClosed;
        public event EventHandler<EventArgs> OnRwdVideoLeftApplication;
        public event EventHandler<EventArgs> OnRwdVideoExpiring;

        public RwdVideoClient() : base("rewarded video")
        {
        }

        public void CreateRwdVideoView()
        {
        }

        public void LoadAd(XmAdSettings adSettings)
        {
            Load(() => OnRwdVideoLoaded?.Invoke(this, EventArgs.Empty), e => OnRwdVideoFailedToLoad?.Invoke(this, e));
        }

        public void ShowRwdVideoView()
        {
            Show(e => OnRwdVideoFailedToPlay?.Invoke(this, e),
                ("opened", () => OnRwdVideoOpened?.Invoke(this, EventArgs.Empty)),
                ("started playing", () => OnRwdVideoStartedPlaying?.Invoke(this, EventArgs.Empty)),
                ("complete", () => OnRwdVideoComplete?.Invoke(this, EventArgs.Empty)),
                ("closed", () => OnRwdVideoClosed?.Invoke(this, EventArgs.Empty)));
        }

        public void DestroyRwdVideoView()
        {
            Destroy();
        }
    }
}
