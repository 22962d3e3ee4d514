/*
 * Static wrappers send the game's ad, gameplay, tutorial and store events to Unity Analytics, so
 * callers never build payloads themselves. Ad events go through Analytics.CustomEvent with
 * hand-built dictionaries, while gameplay, tutorial and store events use the typed AnalyticsEvent
 * standard events. No method reads or keeps any state, so none depends on another having run
 * first. Every member is static, so callers need no instance of this MonoBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    #region Ad
    public static void Banner_Shown()
    {
        // Sends only the event name, with no parameters.
        Analytics.CustomEvent("banner_shown");
    }
    public static void Banner_Clicked()
    {
        Analytics.CustomEvent("banner_clicked");
    }
    /// <summary>
    /// One event per interstitial shown; whether the player clicked it is a boolean parameter on
    /// that event, not a separate event.
    /// </summary>
    public static void Ad_Shown_Interstitial(bool interstitial_clicked)
    {
        Analytics.CustomEvent("ad_shown_interstitial", new Dictionary<string, object>()
            {
              { "interstitial_clicked", interstitial_clicked }
            });
    }
    /// <summary>
    /// Both flags travel on one event, so "shown" is always counted, and launched and ad-clicked
    /// can be filtered separately.
    /// </summary>
    public static void OneMoreChance_Shown(bool omc_launched, bool omc_ad_clicked)
    {
        Analytics.CustomEvent("omc_shown", new Dictionary<string, object>()
            {
              { "omc_launched", omc_launched },
              { "omc_ad_clicked", omc_ad_clicked }
            });
    }
    public static void Gift_Shown(bool gift_launched, bool gift_ad_clicked)
    {
        Analytics.CustomEvent("gift_shown", new Dictionary<string, object>()
            {
              { "gift_launched", gift_launched },
              { "gift_ad_clicked", gift_ad_clicked }
            });
    }
    #endregion

    #region Gameplay - Launch, over
    public static void Screen_Visit(string ScreenName)
    {
        AnalyticsEvent.ScreenVisit(ScreenName);
    }
    public static void Game_Start(string SkinName, int SkinID, int TotalStartedGameCount, int SessionStartedGame)
    {
        // Dictionary.Add throws on a repeated key, so each key added below must stay distinct.
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("skin_name", SkinName);
        eventData.Add("skin_ID", SkinID);
        eventData.Add("total_started_game", TotalStartedGameCount);
        eventData.Add("session_started_game", SessionStartedGame);
        AnalyticsEvent.GameStart(eventData);
    }
    public static void End_Game(int currency, float gameLength, int score, int starcollected, int satelliteorbited, bool OMC_taken)
    {
        // GameOver takes this custom name as its level name, so every game end is reported under
        // the same label.
        string eventName = "end_game_basic_stats";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("score", score);
        eventData.Add("currency", currency);
        eventData.Add("game_length", gameLength);
        eventData.Add("star_collected", starcollected);
        eventData.Add("satellite_orbited", satelliteorbited);
        // The one-more-chance flag is reported under the key "second_chance_taken".
        eventData.Add("second_chance_taken", OMC_taken);

        AnalyticsEvent.GameOver(eventName, eventData);
    }
    #endregion

    #region Tutorial
    public static void First_Interaction()
    {
        AnalyticsEvent.FirstInteraction();
    }
    public static void tutorial_start()
    {
        AnalyticsEvent.TutorialStart();
    }
    public static void tutorial_step(int step_index, string step_designation)
    {
        AnalyticsEvent.TutorialStep(step_index, step_designation);
    }
    public static void tutorial_complete()
    {
        AnalyticsEvent.TutorialComplete();
    }
    public static void tutorial_skip()
    {
        AnalyticsEvent.TutorialSkip();
    }
    #endregion

    #region Store
    public static void store_opened(string StoreType)
    {
        // The match is exact and case-sensitive, so "premium", null or any other string falls to
        // the Soft store type.
        if(StoreType == "Premium")
        {
            AnalyticsEvent.StoreOpened(UnityEngine.Analytics.StoreType.Premium);
        }
        else
        {
            AnalyticsEvent.StoreOpened(UnityEngine.Analytics.StoreType.Soft);
        }
    }

    public static void store_item_click(string StoreType, string skin_name, int skin_index)
    {
        // Same Premium/Soft mapping as store_opened; the skin index becomes the item ID as text (3
        // becomes "3") and the skin name becomes the item name.
        if(StoreType == "Premium")
        {
            AnalyticsEvent.StoreItemClick(UnityEngine.Analytics.StoreType.Premium, skin_index.ToString(),skin_name);
        }
        else
        {
            AnalyticsEvent.StoreItemClick(UnityEngine.Analytics.StoreType.Soft, skin_index.ToString(), skin_name);
        }
    }

    public static void iap_transaction(string transactionContext, float price, string IAPname, string itemType)
    {
        // Arguments are forwarded in order, with no checks or conversion.
        AnalyticsEvent.IAPTransaction(transactionContext, price,IAPname,itemType);
    }

    public static void ad_offer(bool rewarded, AdvertisingNetwork network)
    {
        // Forwarded unchanged; the network value is taken as given.
        AnalyticsEvent.AdOffer(rewarded, network);
    }
    #endregion
}
