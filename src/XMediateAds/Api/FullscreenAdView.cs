/*
 * Wraps a fullscreen ad client in a Unity component with plain C# events, following the banner
 * view's shape plus a Show step. Initialize finds the factory by reflection, has it build the
 * client, creates the ad view and then subscribes to the client's events. LoadAd, Show and Destroy
 * pass straight to the client and throw NullReferenceException if called before Initialize. Client
 * events spelled OnFullScreenAd... are re-raised as OnFullscreenAd... events, and the public
 * ...Callback methods offer a second way to raise each event from a string.
 */
using System;
using System.Reflection;
using UnityEngine;
using XMediateAds.Api.AdSettings;
using XMediateAds.Common;

namespace XMediateAds.Api
{
    public class FullscreenAdView : MonoBehaviour
    {
        private IFullscreenClient client;

        /// <summary>
        /// Every delegate takes no arguments except the two failure ones, load and play, which pass
        /// an error string.
        /// </summary>
        public delegate void OnFullscreenAdLoadedDelegate();

        public delegate void OnFullscreenAdFailedToLoadDelegate(string errorCode);

        public delegate void OnFullscreenAdShownDelegate();

        public delegate void OnFullscreenAdStartedPlayingDelegate();

        public delegate void OnFullscreenAdFailedToPlayDelegate(string errorCode);

        public delegate void OnFullscreenAdClickedDelegate();

        public delegate void OnFullscreenAdCompleteDelegate();

        public delegate void OnFullscreenAdDismissedDelegate();

        public delegate void OnFullscreenAdLeftApplicationDelegate();

        public delegate void OnFullscreenAdExpiringDelegate();

        public event OnFullscreenAdLoadedDelegate OnFullscreenAdLoaded;

        public event OnFullscreenAdFailedToLoadDelegate OnFullscreenAdFailedToLoad;

        public event OnFullscreenAdShownDelegate OnFullscreenAdShown;

        public event OnFullscreenAdStartedPlayingDelegate OnFullscreenAdStartedPlaying;

        public event OnFullscreenAdFailedToPlayDelegate OnFullscreenAdFailedToPlay;

        public event OnFullscreenAdClickedDelegate OnFullscreenAdClicked;

        public event OnFullscreenAdCompleteDelegate OnFullscreenAdComplete;

        public event OnFullscreenAdDismissedDelegate OnFullscreenAdDismissed;

        public event OnFullscreenAdLeftApplicationDelegate OnFullscreenAdLeftApplication;

        public event OnFullscreenAdExpiringDelegate OnFullscreenAdExpiring;

        public void Awake()
        {
            // Keeps the host GameObject across scene loads, so the view and the handlers it
            // registers on the client are not destroyed when the scene that created it unloads.
            DontDestroyOnLoad(this);
        }

        public void Initialize()
        {
            // If the type name does not resolve, GetType returns null and GetMethod throws
            // NullReferenceException; a missing BuildFullscreenClient method leaves InitMethod
            // null, so Invoke throws the same way.
            Type type = Type.GetType("XMediateAds.XMediateAdsClientFactory,Assembly-CSharp");
            MethodInfo InitMethod = type.GetMethod("BuildFullscreenClient", BindingFlags.Public | BindingFlags.Static);
            // The static method is invoked with no target and no arguments, and its result must
            // implement IFullscreenClient or the cast throws.
            client = (IFullscreenClient) InitMethod.Invoke(null, null);

            client.CreateFullscreenAdView();
            // Subscribing only after CreateFullscreenAdView means events raised during creation
            // reach no handler.
            ConfigureEvents();
        }

        public void LoadAd(XmAdSettings adSettings)
        {
            client.LoadAd(adSettings);
        }

        /// <summary>
        /// Passes straight to the client; this class does not check that a load succeeded first.
        /// </summary>
        public void Show()
        {
            client.ShowFullscreenAdView();
        }

        public void Destroy()
        {
            client.DestroyFullscreenAdView();
        }

        /// <summary>
        /// The message string is ignored here and in every other non-failure callback.
        /// </summary>
        public void OnFullscreenAdLoadedCallback(string message)
        {
            if (OnFullscreenAdLoaded != null)
            {
                OnFullscreenAdLoaded();
            }
        }

        public void OnFullscreenAdFailedToLoadCallback(string errorCode)
        {
            if (OnFullscreenAdFailedToLoad != null)
            {
                OnFullscreenAdFailedToLoad(errorCode);
            }
        }

        public void OnFullscreenAdShownCallback(string message)
        {
            if (OnFullscreenAdShown != null)
            {
                OnFullscreenAdShown();
            }
        }

        public void OnFullscreenAdStartedPlayingCallback(string message)
        {
            if (OnFullscreenAdStartedPlaying != null)
            {
                OnFullscreenAdStartedPlaying();
            }
        }

        public void OnFullscreenAdFailedToPlayCallback(string errorCode)
        {
            if (OnFullscreenAdFailedToPlay != null)
            {
                OnFullscreenAdFailedToPlay(errorCode);
            }
        }

        public void OnFullscreenAdClickedCallback(string message)
        {
            if (OnFullscreenAdClicked != null)
            {
                OnFullscreenAdClicked();
            }
        }

        /// <summary>
        /// OnFullscreenAdComplete is raised only through this method, because ConfigureEvents
        /// subscribes to no completion event on the client.
        /// </summary>
        public void OnFullscreenAdCompleteCallback(string message)
        {
            if (OnFullscreenAdComplete != null)
            {
                OnFullscreenAdComplete();
            }
        }

        public void OnFullscreenAdDismissedCallback(string message)
        {
            if (OnFullscreenAdDismissed != null)
            {
                OnFullscreenAdDismissed();
            }
        }

        public void OnFullscreenAdLeftApplicationCallback(string message)
        {
            if (OnFullscreenAdLeftApplication != null)
            {
                OnFullscreenAdLeftApplication();
            }
        }

        public void OnFullscreenAdExpiringCallback(string message)
        {
            if (OnFullscreenAdExpiring != null)
            {
                OnFullscreenAdExpiring();
            }
        }

        /// <summary>
        /// Nine client events are bridged here; each handler reads the public event when the client
        /// fires, so listeners added after Initialize are still called.
        /// </summary>
        private void ConfigureEvents()
        {
            client.OnFullScreenAdLoaded += (sender, args) => {
                if (OnFullscreenAdLoaded != null)
                {
                    OnFullscreenAdLoaded();
                }
            };

            // args.Message supplies the errorCode; the play failure handler below works the same
            // way.
            client.OnFullScreenAdFailedToLoad += (sender, args) => {
                if (OnFullscreenAdFailedToLoad != null)
                {
                    OnFullscreenAdFailedToLoad(args.Message);
                }
            };

            client.OnFullScreenAdShown += (sender, args) => {
                if (OnFullscreenAdShown != null)
                {
                    OnFullscreenAdShown();
                }
            };

            client.OnFullScreenAdDismissed += (sender, args) => {
                if (OnFullscreenAdDismissed != null)
                {
                    OnFullscreenAdDismissed();
                }
            };

            client.OnFullScreenAdClicked += (sender, args) => {
                if (OnFullscreenAdClicked != null)
                {
                    OnFullscreenAdClicked();
                }
            };
            
            // The client's LeaveApplication event maps to the OnFullscreenAdLeftApplication event.
            client.OnFullScreenAdLeaveApplication += (sender, args) => {
                if (OnFullscreenAdLeftApplication != null)
                {
                    OnFullscreenAdLeftApplication();
                }
            };
            
            client.OnFullScreenAdExpiring += (sender, args) => {
                if (OnFullscreenAdExpiring != null)
                {
                    OnFullscreenAdExpiring();
                }
            };
            
            client.OnFullScreenAdStartedPlaying += (sender, args) => {
                if (OnFullscreenAdStartedPlaying != null)
                {
                    OnFullscreenAdStartedPlaying();
                }
            };
            
            client.OnFullScreenAdFailedToPlay += (sender, args) => {
                if (OnFullscreenAdFailedToPlay != null)
                {
                    OnFullscreenAdFailedToPlay(args.Message);
                }
            };
        }
    }
}
