/*
 * Wraps an IRwdVideoClient in a Unity component with plain C# events. The lowercase initialize
 * finds the factory by reflection, has it build the client, creates the video view and subscribes
 * to the client's ten events, re-raising each under the same name. LoadAd, Show and Destroy pass
 * straight to the client and throw NullReferenceException if called before initialize. The public
 * ...Callback methods raise the same events from a string, a second route besides the client
 * subscriptions.
 */
using System;
using System.Reflection;
using UnityEngine;
using XMediateAds.Api.AdSettings;
using XMediateAds.Common;

namespace XMediateAds.Api
{
    public class RwdVideoView : MonoBehaviour
    {
        private IRwdVideoClient client;

        /// <summary>
        /// Only the load and play failure delegates take an argument, an error string; completion
        /// passes no Reward or amount.
        /// </summary>
        public delegate void OnRwdVideoLoadedDelegate();

        public delegate void OnRwdVideoFailedToLoadDelegate(string errorCode);

        public delegate void OnRwdVideoOpenedDelegate();

        public delegate void OnRwdVideoStartedPlayingDelegate();

        public delegate void OnRwdVideoFailedToPlayDelegate(string errorCode);

        public delegate void OnRwdVideoClickedDelegate();

        public delegate void OnRwdVideoCompleteDelegate();

        public delegate void OnRwdVideoClosedDelegate();

        public delegate void OnRwdVideoLeftApplicationDelegate();

        public delegate void OnRwdVideoExpiringDelegate();

        public event OnRwdVideoLoadedDelegate OnRwdVideoLoaded;

        public event OnRwdVideoFailedToLoadDelegate OnRwdVideoFailedToLoad;

        public event OnRwdVideoOpenedDelegate OnRwdVideoOpened;

        public event OnRwdVideoStartedPlayingDelegate OnRwdVideoStartedPlaying;

        public event OnRwdVideoFailedToPlayDelegate OnRwdVideoFailedToPlay;

        public event OnRwdVideoClickedDelegate OnRwdVideoClicked;

        public event OnRwdVideoCompleteDelegate OnRwdVideoComplete;

        public event OnRwdVideoClosedDelegate OnRwdVideoClosed;

        public event OnRwdVideoLeftApplicationDelegate OnRwdVideoLeftApplication;

        public event OnRwdVideoExpiringDelegate OnRwdVideoExpiring;

        public void Awake()
        {
            // Keeps the host GameObject across scene loads, so the view and the handlers it
            // registers on the client are not destroyed with the scene that created it.
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Named initialize in lowercase, unlike the other views' Initialize, and
        /// XMediate.createRewardedAdView calls it by that name.
        /// </summary>
        public void initialize()
        {
            // GetType returns null when the name does not resolve in Assembly-CSharp, and
            // GetMethod then throws NullReferenceException; a missing BuildRwdVideoClient leaves
            // InitMethod null with the same result.
            Type type = Type.GetType("XMediateAds.XMediateAdsClientFactory,Assembly-CSharp");
            MethodInfo InitMethod = type.GetMethod("BuildRwdVideoClient", BindingFlags.Public | BindingFlags.Static);
            // Static method invoked with no target and no arguments; a result that is not an
            // IRwdVideoClient makes the cast throw InvalidCastException.
            client = (IRwdVideoClient) InitMethod.Invoke(null, null);

            client.CreateRwdVideoView();
            // Handlers attach only after CreateRwdVideoView returns, so events fired during
            // creation are not forwarded.
            ConfigureEvents();
        }

        public void LoadAd(XmAdSettings adSettings)
        {
            client.LoadAd(adSettings);
        }

        /// <summary>
        /// No check here that a load has finished; that is left to the client.
        /// </summary>
        public void Show()
        {
            client.ShowRwdVideoView();
        }

        public void Destroy()
        {
            client.DestroyRwdVideoView();
        }

        /// <summary>
        /// Callbacks ignore their message string except the two failure ones, which pass it on as
        /// errorCode.
        /// </summary>
        public void OnRwdVideoLoadedCallback(string message)
        {
            if (OnRwdVideoLoaded != null)
            {
                OnRwdVideoLoaded();
            }
        }

        public void OnRwdVideoFailedToLoadCallback(string errorCode)
        {
            if (OnRwdVideoFailedToLoad != null)
            {
                OnRwdVideoFailedToLoad(errorCode);
            }
        }

        public void OnRwdVideoOpenedCallback(string message)
        {
            if (OnRwdVideoOpened != null)
            {
                OnRwdVideoOpened();
            }
        }

        public void OnRwdVideoStartedPlayingCallback(string message)
        {
            if (OnRwdVideoStartedPlaying != null)
            {
                OnRwdVideoStartedPlaying();
            }
        }

        public void OnRwdVideoFailedToPlayCallback(string errorCode)
        {
            if (OnRwdVideoFailedToPlay != null)
            {
                OnRwdVideoFailedToPlay(errorCode);
            }
        }

        public void OnRwdVideoClickedCallback(string message)
        {
            if (OnRwdVideoClicked != null)
            {
                OnRwdVideoClicked();
            }
        }

        /// <summary>
        /// Raises completion with no reward details; no event in this class passes a Reward.
        /// </summary>
        public void OnRwdVideoCompleteCallback(string message)
        {
            if (OnRwdVideoComplete != null)
            {
                OnRwdVideoComplete();
            }
        }

        public void OnRwdVideoClosedCallback(string message)
        {
            if (OnRwdVideoClosed != null)
            {
                OnRwdVideoClosed();
            }
        }

        public void OnRwdVideoLeftApplicationCallback(string message)
        {
            if (OnRwdVideoLeftApplication != null)
            {
                OnRwdVideoLeftApplication();
            }
        }

        public void OnRwdVideoExpiringCallback(string message)
        {
            if (OnRwdVideoExpiring != null)
            {
                OnRwdVideoExpiring();
            }
        }

        /// <summary>
        /// All ten client events are bridged; each handler reads the public event when the client
        /// fires, so listeners added after initialize still run.
        /// </summary>
        private void ConfigureEvents()
        {
            client.OnRwdVideoLoaded += (sender, args) => {
                if (OnRwdVideoLoaded != null)
                {
                    OnRwdVideoLoaded();
                }
            };
            
            // args.Message becomes the errorCode; the play failure handler below does the same.
            client.OnRwdVideoFailedToLoad += (sender, args) => {
                if (OnRwdVideoFailedToLoad != null)
                {
                    OnRwdVideoFailedToLoad(args.Message);
                }
            };
            
            client.OnRwdVideoOpened += (sender, args) => {
                if (OnRwdVideoOpened != null)
                {
                    OnRwdVideoOpened();
                }
            };

            client.OnRwdVideoStartedPlaying += (sender, args) => {
                if (OnRwdVideoStartedPlaying != null)
                {
                    OnRwdVideoStartedPlaying();
                }
            };
            
            client.OnRwdVideoFailedToPlay += (sender, args) => {
                if (OnRwdVideoFailedToPlay != null)
                {
                    OnRwdVideoFailedToPlay(args.Message);
                }
            };

            client.OnRwdVideoClicked += (sender, args) => {
                if (OnRwdVideoClicked != null)
                {
                    OnRwdVideoClicked();
                }
            };
            
            client.OnRwdVideoComplete += (sender, args) => {
                if (OnRwdVideoComplete != null)
                {
                    OnRwdVideoComplete();
                }
            };
            
            client.OnRwdVideoClosed += (sender, args) => {
                if (OnRwdVideoClosed != null)
                {
                    OnRwdVideoClosed();
                }
            };

            client.OnRwdVideoLeftApplication += (sender, args) => {
                if (OnRwdVideoLeftApplication != null)
                {
                    OnRwdVideoLeftApplication();
                }
            };
            
            client.OnRwdVideoExpiring += (sender, args) => {
                if (OnRwdVideoExpiring != null)
                {
                    OnRwdVideoExpiring();
                }
            };
        }
    }
}
