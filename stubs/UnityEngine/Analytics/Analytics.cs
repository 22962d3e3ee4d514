// Stand-in for Unity Analytics: custom and standard events are printed and kept in order.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Holds only Ok, the one value returned here; the Unity enum has further results for failures.
    /// </summary>
    public enum AnalyticsResult
    {
        Ok
    }

    public enum StoreType
    {
        Soft,
        Premium
    }

    public enum AdvertisingNetwork
    {
        None
    }

    public static class Analytics
    {
        public static readonly List<(string name, Dictionary<string, object> data)> Logged = new List<(string name, Dictionary<string, object> data)>();

        /// <summary>
        /// Always returns Ok: Unity Analytics checks limits such as the number of parameters and
        /// can return other results, but here the data is only copied, printed and kept in Logged.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            Dictionary<string, object> data = new Dictionary<string, object>(eventData ?? new Dictionary<string, object>());
            string line = "[Analytics] " + customEventName;
            foreach (KeyValuePair<string, object> pair in data)
            {
                line += " " + pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
            Logged.Add((customEventName, data));
            Console.WriteLine(line);
            return AnalyticsResult.Ok;
        }
    }

    public static class AnalyticsEvent
    {
        static AnalyticsResult Send(string name, IDictionary<string, object> eventData, params (string key, object value)[] standard)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            foreach ((string key, object value) in standard)
            {
                data[key] = value;
            }
            foreach (KeyValuePair<string, object> pair in eventData ?? new Dictionary<string, object>())
            {
                data[pair.Key] = pair.Value;
            }
            return Analytics.CustomEvent(name, data);
        }

        public static AnalyticsResult ScreenVisit(string screenName)
        {
            return Send("screen_visit", null, ("screen_name", screenName));
        }

        public static AnalyticsResult GameStart(IDictionary<string, object> eventData)
        {
            return Send("game_start", eventData);
        }

        public static AnalyticsResult GameOver(string levelName, IDictionary<string, object> eventData)
        {
            return Send("game_over", eventData, ("level_name", levelName));
        }

        public static AnalyticsResult FirstInteraction()
        {
            return Send("first_interaction", null);
        }

        public static AnalyticsResult TutorialStart()
        {
            return Send("tutorial_start", null);
        }

        public static AnalyticsResult TutorialStep(int stepIndex, string tutorialId)
        {
            return Send("tutorial_step", null, ("step_index", stepIndex), ("tutorial_id", tutorialId));
        }

        public static AnalyticsResult TutorialComplete()
        {
            return Send("tutorial_complete", null);
        }

        public static AnalyticsResult TutorialSkip()
        {
            return Send("tutorial_skip", null);
        }

        public static AnalyticsResult StoreOpened(StoreType storeType)
        {
            return Send("store_opened", null, ("type", storeType));
        }

        public static AnalyticsResult StoreItemClick(StoreType storeType, string itemId, string itemName)
        {
            return Send("store_item_click", null, ("type", storeType), ("item_id", itemId), ("item_name", itemName));
        }

        public static AnalyticsResult IAPTransaction(string transactionContext, float price, string itemId, string itemType)
        {
            return Send("iap_transaction", null, ("transaction_context", transactionContext), ("price", price), ("item_id", itemId), ("item_type", itemType));
        }

        public static AnalyticsResult AdOffer(bool rewarded, AdvertisingNetwork network)
        {
            return Send("ad_offer", null, ("rewarded", rewarded), ("network", network));
        }
    }
}
