/*
 * Sends fixed-name in-app events to AppsFlyer. Each public method is static, takes no arguments
 * and passes a string equal to its own name to SendEvent, which forwards it with an empty value
 * dictionary. Nothing is stored and no call order is needed, so callers use the class without an
 * instance although it derives from MonoBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using com.appsflyer;

public class AppsFlyerManager : MonoBehaviour
{
    static void SendEvent(string eventName)
    {
        // A new empty dictionary per call attaches no values; the string is the event name
        // AppsFlyer records, so editing one reports the event under a new name.
        AppsFlyer.sendEvent(eventName, new Dictionary<string, string>());
    }

    public static void TutoInit()
    {
        SendEvent("TutoInit");
    }

    public static void TutoLaunchFromPlanet()
    {
        SendEvent("TutoLaunchFromPlanet");
    }

    public static void TutoJetpackLeft()
    {
        SendEvent("TutoJetpackLeft");
    }

    public static void TutoJetpackRight()
    {
        SendEvent("TutoJetpackRight");
    }

    public static void TutoEnded()
    {
        SendEvent("TutoEnded");
    }

    public static void RewardedVideoForCurrency()
    {
        SendEvent("RewardedVideoForCurrency");
    }

    public static void RewardedVideoForSkin()
    {
        SendEvent("RewardedVideoForSkin");
    }

    public static void RewardedVideoForSecondChance()
    {
        SendEvent("RewardedVideoForSecondChance");
    }

    public static void InterstitialViewed()
    {
        SendEvent("InterstitialViewed");
    }

    public static void InterstitialClicked()
    {
        SendEvent("InterstitialClicked");
    }

    public static void BannerViewed()
    {
        SendEvent("BannerViewed");
    }

    public static void BannerClicked()
    {
        SendEvent("BannerClicked");
    }

    public static void NoAdsBought()
    {
        SendEvent("NoAdsBought");
    }

    public static void IAPSkinPack1()
    {
        SendEvent("IAPSkinPack1");
    }

    public static void IAPSkinPack2()
    {
        SendEvent("IAPSkinPack2");
    }

    public static void IAPSkinPack3()
    {
        SendEvent("IAPSkinPack3");
    }

    public static void GoodPlayer()
    {
        SendEvent("GoodPlayer");
    }
}
