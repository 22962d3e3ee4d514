/*
 * Checks how crystals are paid by rewards. The daily gift pays 50, and its timer and button state
 * last across a restart in another culture. A rewarded video pays only after it completes, and a
 * skin reward is served before crystals. Ads follow the connection, and an interstitial shows
 * between games once its time has come.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void TheDailyGiftPaysFiftyThenWaitsAcrossRestarts()
    {
        Start();
        RectTransform icon = (RectTransform)Ui.HarvestIcon.transform.parent;
        Assert.Equal(new Vector2(100, 239), icon.anchoredPosition);
        float y = icon.anchoredPosition.y;
        Host.Wait(1.3f);
        Assert.True(icon.anchoredPosition.y > y);
        // The claim runs under en-US and the restart under de-DE, so the stored gift time must
        // read back the same under both number and date formats.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Run("click MM_RewardDailyButton", "wait 2");
        Assert.Equal(50, App.SoftCurrency);
        Assert.True(Active("NotificationMenu"));
        Assert.Equal("+50", Host.Find("NotificationTextMain").GetComponent<Text>().text);
        Run("tap left");
        Assert.False(Active("NotificationMenu"));
        Assert.False(Ui.MM_RewardDailyButton.interactable);
        // Right after the claim the timer reads 05:59 and some seconds. For the next 100 frames
        // the icon must rest at y 239, where before the claim it rose within 1.3 s.
        Assert.Matches("^05:59:[0-9]{2}$", Host.Find("HarvestTimerText").GetComponent<Text>().text);
        for (int frame = 0; frame < 100; frame++)
        {
            Engine.Frame();
            Assert.Equal(239f, icon.anchoredPosition.y);
        }

        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Start();
        Assert.False(Ui.MM_RewardDailyButton.interactable);
        Assert.True(Active("HarvestTimerText"));
        Assert.Equal(50, App.SoftCurrency);

        // Moving the last gift seven hours back, written in the invariant culture, must be enough
        // for one frame to re-enable the button and hide the timer.
        Ui.lastTimePlayHarvestCurrency = Convert.ToString(DateTime.Now.AddHours(-7), CultureInfo.InvariantCulture);
        Engine.Frame();
        Assert.True(Ui.MM_RewardDailyButton.interactable);
        Assert.False(Active("HarvestTimerText"));
        icon = (RectTransform)Ui.HarvestIcon.transform.parent;
        y = icon.anchoredPosition.y;
        Host.Wait(2.2f);
        Assert.True(icon.anchoredPosition.y > y);
    }

    [Fact]
    public void ARewardIsPaidOnlyAfterTheVideoCompletes()
    {
        Start();
        Ui.RewardedVideoForCurrency = true;
        // A close with no completion pays nothing. OnRewardComplete then pays 50, and a later
        // close on its own adds nothing, so the balance stays at 50.
        Ui.OnRewardVideoClosed();
        Assert.Equal(0, App.SoftCurrency);

        Ui.OnRewardComplete();
        Run("tap left");
        Assert.Equal(50, App.SoftCurrency);
        Ui.OnRewardVideoClosed();
        Run("tap left");
        Assert.Equal(50, App.SoftCurrency);
    }

    [Fact]
    public void ASkinRewardComesBeforeCrystals()
    {
        Start();
        // With both flags set, the first complete-and-close must advance skin 3 by one video and
        // pay no crystals. Only the second pair pays 50.
        Shop.ActualSkinSelected = 3;
        Ui.RewardedVideoForUnlockingSkin = true;
        Ui.RewardedVideoForCurrency = true;
        Ui.OnRewardComplete();
        Ui.OnRewardVideoClosed();
        Assert.Equal(1, Shop.AllSkins[3].ValueReachedByPlayer);
        Assert.Equal(0, App.SoftCurrency);
        Ui.OnRewardComplete();
        Ui.OnRewardVideoClosed();
        Assert.Equal(50, App.SoftCurrency);
    }

    [Fact]
    public void AdsLoadAfterTheTermsAndFollowTheInternet()
    {
        Start();
        Assert.True(XMediateManager.Instance.IsBannerLoaded);
        Assert.True(XMediateManager.Instance.IsFullscreenLoaded);
        Assert.True(XMediateManager.Instance.IsRwdVideoLoaded);
        Assert.True(Active("BannerAd"));

        // With the network off the banner hides, and the daily gift pays nothing but still shows a
        // notification. Once back on, the rewarded video reloads and the gift pays 50.
        Run("net off", "wait 0.5");
        Assert.False(Active("BannerAd"));
        Run("click MM_RewardDailyButton", "wait 1");
        Assert.Equal(0, App.SoftCurrency);
        Assert.True(Active("NotificationMenu"));

        Run("wait 1", "tap left", "net on", "wait 3");
        Assert.True(Active("BannerAd"));
        Assert.True(XMediateManager.Instance.IsRwdVideoLoaded);
        Run("click MM_RewardDailyButton", "wait 2");
        Assert.Equal(50, App.SoftCurrency);
    }

    [Fact]
    public void AnInterstitialShowsBetweenGamesOnceItsTimeHasCome()
    {
        Start();
        PlayFor(4);
        ZoneCatchesCraft();
        // TimeFromLastShownAd at 61 lets the interstitial show on leaving the end screen. It must
        // be used up at once and loaded again within three seconds.
        Ui.TimeFromLastShownAd = 61;
        Run("click SM_NoThanksButton", "wait 1");
        Assert.Contains("[AppsFlyer] InterstitialViewed", Printed);
        Assert.False(XMediateManager.Instance.IsFullscreenLoaded);
        Host.Wait(3);
        Assert.True(XMediateManager.Instance.IsFullscreenLoaded);
    }
}
