/*
 * Wraps a banner client in a Unity component that exposes plain C# events. Initialize obtains the
 * client from a factory found by reflection, creates the banner at the given type and position,
 * then subscribes to the client's (sender, args) events and re-raises each as this class's
 * matching event. LoadAd and Destroy pass straight to the client, so both need Initialize to have
 * run, since client stays null until then. The public ...Callback methods raise the same events
 * from a string argument, a second route besides the client subscriptions.
 */
using System;
using XMediateAds.Api.AdSettings;
using XMediateAds.Common;
using UnityEngine;
using System.Reflection;

namespace XMediateAds.Api
{
    public class BannerView : MonoBehaviour
    {
        private IBannerClient client;

        public delegate void OnBannerLoadedDelegate();

        public delegate void OnBannerFailedToLoadDelegate(string errorCode);

        public delegate void OnBannerExpandedDelegate();

        public delegate void OnBannerClickedDelegate();

        public delegate void OnBannerCollapsedDelegate();

        public delegate void OnLeaveApplicationDelegate();

        public event OnBannerLoadedDelegate OnBannerLoaded;

        public event OnBannerFailedToLoadDelegate OnBannerFailedToLoad;

        public event OnBannerExpandedDelegate OnBannerExpanded;

        public event OnBannerClickedDelegate OnBannerClicked;

        public event OnBannerCollapsedDelegate OnBannerCollapsed;

        public event OnLeaveApplicationDelegate OnLeaveApplication;

        public void Awake()
        {
            // Marks the host GameObject to survive scene loads, so the banner and its event
            // handlers outlive the scene that made them.
            DontDestroyOnLoad(this);
        }

        public void Initialize(XmBannerType bannerType, AdPosition position)
        {
            // Type.GetType returns null when the name does not resolve in Assembly-CSharp, and
            // then GetMethod below throws NullReferenceException.
            Type type = Type.GetType("XMediateAds.XMediateAdsClientFactory,Assembly-CSharp");
            MethodInfo InitMethod = type.GetMethod("BuildBannerClient", BindingFlags.Public | BindingFlags.Static);
            // A null target invokes the static BuildBannerClient with no arguments; the cast
            // throws InvalidCastException if it returns something that is not an IBannerClient.
            client = (IBannerClient) InitMethod.Invoke(null, null);

            client.CreateBannerView(bannerType, position);
            // Handlers attach only after CreateBannerView returns, so any event the client raises
            // during creation is not forwarded.
            ConfigureEvents();
        }

        public void LoadAd(XmAdSettings adSettings)
        {
            client.LoadAd(adSettings);
        }

        public void Destroy()
        {
            client.DestroyBannerView();
        }

        /// <summary>
        /// The message argument is ignored; of these callbacks only the failure one passes its
        /// string on.
        /// </summary>
        public void OnBannerLoadedCallback(string message)
        {
            if (OnBannerLoaded != null)
            {
                OnBannerLoaded();
            }
        }

        public void OnBannerFailedToLoadCallback(string errorCode)
        {
            if (OnBannerFailedToLoad != null)
            {
                OnBannerFailedToLoad(errorCode);
            }
        }

        public void OnBannerExpandedCallback(string message)
        {
            if (OnBannerExpanded != null)
            {
                OnBannerExpanded();
            }
        }

        public void OnBannerClickedCallback(string message)
        {
            if (OnBannerClicked != null)
            {
                OnBannerClicked();
            }
        }

        public void OnBannerCollapsedCallback(string message)
        {
            if (OnBannerCollapsed != null)
            {
                OnBannerCollapsed();
            }
        }

        public void OnLeaveApplicationCallback(string message)
        {
            if (OnLeaveApplication != null)
            {
                OnLeaveApplication();
            }
        }

        private void ConfigureEvents()
        {
            // Each handler reads the public event at the moment the client fires, so listeners
            // added after Initialize still receive it.
            client.OnBannerLoaded += (sender, args) => {
                if (OnBannerLoaded != null)
                {
                    OnBannerLoaded();
                }
            };
            
            // Only this handler uses the arguments: args.Message becomes the errorCode given to
            // subscribers.
            client.OnBannerFailedToLoad += (sender, args) => {
                if (OnBannerFailedToLoad != null)
                {
                    OnBannerFailedToLoad(args.Message);
                }
            };
            
            client.OnBannerExpanded += (sender, args) => {
                if (OnBannerExpanded != null)
                {
                    OnBannerExpanded();
                }
            };
            
            client.OnBannerClicked += (sender, args) => {
                if (OnBannerClicked != null)
                {
                    OnBannerClicked();
                }
            };
            
            client.OnBannerCollapsed += (sender, args) => {
                if (OnBannerCollapsed != null)
                {
                    OnBannerCollapsed();
                }
            };
            
            client.OnLeaveApplication += (sender, args) => {
                if (OnLeaveApplication != null)
                {
                    OnLeaveApplication();
                }
            };
        }
    }
}
