/*
 * Static wrappers log Firebase Analytics events, each built from a list of Parameter values. Skin
 * events pair the skin ID under the standard item-id key with the skin name under the standard
 * character key, so reports can join them across events. The revive flow has its own events: stats
 * before the revive, a bare continue marker, and stats after it. The same stats also appear on the
 * round-end and high-score events. The class keeps no state, and nothing here enforces any call
 * order.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;
public class FireBaseManager : MonoBehaviour
{

    public static void GameStarts()
    {
        // Carries no parameters and differs from "GameplayStart", which GameplayStarts logs.
        FirebaseAnalytics.LogEvent("GameStarts");
    }

    public static void GameplayStarts(string skinName, int skinID, int totalStartedGameCount, int totalSessionStartedGameCount)
    {
        // Only this wrapper writes to the Unity console before logging.
        Debug.Log("----------------------------------- Firebase GameplayStart");
        // The event is named "GameplayStart" even though the method is GameplayStarts; the int
        // counts pass to Firebase as integer parameters.
        FirebaseAnalytics.LogEvent("GameplayStart",
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter("totalStartedGameCount", totalStartedGameCount),
            new Parameter("totalSessionStartedGameCount", totalSessionStartedGameCount)
        );
    }

    /// <summary>
    /// gameRevived is sent as text, not as a boolean, so its values reach Firebase as given; the
    /// float roundDuration is sent as a floating-point parameter.
    /// </summary>
    public static void GameplayEnd(string skinName, int skinID, int score, int starCollected, float roundDuration, int currencyCollected, int totalFinishedGameCount, int totalSessionFinishedGameCount, string gameRevived, int satelliteOrbited)
    {
        // Score goes under Firebase's standard score key; the other stats use the custom
        // camel-case keys that the revive events reuse.
        FirebaseAnalytics.LogEvent("GameplayEnd",
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter(FirebaseAnalytics.ParameterScore, score),
            new Parameter("starCollected", starCollected),
            new Parameter("roundDuration", roundDuration),
            new Parameter("currencyCollected", currencyCollected),
            new Parameter("totalFinishedGameCount", totalFinishedGameCount),
            new Parameter("totalSessionFinishedGameCount", totalSessionFinishedGameCount),
            new Parameter("gameRevived", gameRevived),
            new Parameter("satelliteOrbited", satelliteOrbited)
        );
    }
    /// <summary>
    /// Holds the same round stats as GameplayEnd, without the finished-game counts or the revive
    /// flag, so each round's state can be read at the point where a revive is offered.
    /// </summary>
    public static void GameplayBeforeRevive(string skinName, int skinID, int score, int starCollected, float roundDuration, int currencyCollected, int satelliteOrbited)
    {
        FirebaseAnalytics.LogEvent("GameplayBeforeRevive",
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter(FirebaseAnalytics.ParameterScore, score),
            new Parameter("starCollected", starCollected),
            new Parameter("roundDuration", roundDuration),
            new Parameter("currencyCollected", currencyCollected),
            new Parameter("satelliteOrbited", satelliteOrbited)
        );
    }

    public static void GameplayContinue()
    {
        // A marker with no parameters; the round stats are on the events around it.
        FirebaseAnalytics.LogEvent("GameplayContinue");
    }

    /// <summary>
    /// Carries fewer stats than the before-revive event, with no duration or currency.
    /// </summary>
    public static void GameplayAfterRevive(string skinName, int skinID, int score, int starCollected, int satelliteOrbited)
    {
        FirebaseAnalytics.LogEvent("GameplayAfterRevive",
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter(FirebaseAnalytics.ParameterScore, score),
            new Parameter("starCollected", starCollected),
            new Parameter("satelliteOrbited", satelliteOrbited)
        );
    }

    /// <summary>
    /// The two time totals and the game count since the last high score are passed in; none are
    /// computed here.
    /// </summary>
    public static void newHighScore(string skinName, int skinID, int score, float roundDuration, float totalGameTimeSinceInstall, float totalGameTimeSinceLastHighScore, int totalGameCountSinceLastHighScore, int starCollected, int satelliteOrbited)
    {
        FirebaseAnalytics.LogEvent("newHighScore",
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter(FirebaseAnalytics.ParameterScore, score),
            new Parameter("roundDuration", roundDuration),
            new Parameter("totalGameTimeSinceInstall", totalGameTimeSinceInstall),
            new Parameter("totalGameTimeSinceLastHighScore", totalGameTimeSinceLastHighScore),
            new Parameter("totalGameCountSinceLastHighScore", totalGameCountSinceLastHighScore),
            new Parameter("starCollected", starCollected),
            new Parameter("satelliteOrbited", satelliteOrbited)
        );
    }

    /// <summary>
    /// Both a price-format string and the numeric price under the standard price key are sent, so
    /// the two can be read together.
    /// </summary>
    public static void skinUnlocked(string skinName, int skinID, string priceFormat, float price, int totalUnlockedSkins, int currencyRemaining)
    {
        FirebaseAnalytics.LogEvent("skinUnlocked",
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter("priceFormat", priceFormat),
            new Parameter(FirebaseAnalytics.ParameterPrice, price),
            new Parameter("totalUnlockedSkins", totalUnlockedSkins),
            new Parameter("currencyRemaining", currencyRemaining)
        );
    }

    public static void skinSelected(string skinName, int skinID, int totalSelectedSkins)
    {
        // Uses Firebase's predefined select-content event name rather than a custom name like the
        // other wrappers.
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent,
            new Parameter(FirebaseAnalytics.ParameterItemId, skinID),
            new Parameter(FirebaseAnalytics.ParameterCharacter, skinName),
            new Parameter("totalSelectedSkins",totalSelectedSkins)
        );
    }

    public static void IAPStart(string IAPType)
    {
        // The purchase type is logged as a string.
        FirebaseAnalytics.LogEvent("IAPStart", new Parameter("IAPType", IAPType));
    }


    public static void NewCollectible(int totalCurrencyCollected)
    {
        // The count passed in is a running total, not the amount collected this time.
        FirebaseAnalytics.LogEvent("NewCollectible", new Parameter("totalCurrencyCollected", totalCurrencyCollected));
    }
}
