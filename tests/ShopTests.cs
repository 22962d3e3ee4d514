/*
 * Checks the skin shop and the store. It covers unlocking with crystals, videos or challenges,
 * tabs sorting skins by how they unlock, unlocking only once, skipping packs and store prices and
 * purchases. Skin maps an id to its place in AllSkins through GetPlaceInList, and TextOf reads the
 * Text on a named object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    SkinScriptableObjectClass Skin(int id)
    {
        return Shop.AllSkins[Shop.GetPlaceInList(id)];
    }

    string TextOf(string name)
    {
        return Host.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void CrystalsUnlockASkinThatIsWornAndSavedOnClosing()
    {
        Start();
        Run("click MM_SkinSelectMenuButton", "wait 0.5");
        Assert.True(Active("SkinSelectMenu"));
        Assert.False(Active("MainMenu"));
        // Opening the shop must move the craft to within 3 units of (1000,1000,1000). Escape must
        // bring it back near the origin wearing the bought skin.
        Assert.True(Vector3.Distance(Player.transform.position, Vector3.one * 1000) < 3);

        Click(Skin(1).SkinButton);
        // Skin 1 costs 100. With no crystals the buy shows the notification and unlocks nothing.
        // After adding 150, the buy leaves 50 and selects the skin.
        Assert.Equal("100", TextOf("SSM_UnlockSkinCurrencyText"));
        Run("click SSM_UnlockSkinCurrencyButton");
        Assert.Equal("Not enough crystals", TextOf("NotificationTextTitle"));
        Assert.DoesNotContain(1, Shop.SkinUnlocked);

        App.CurrencyUp(150);
        Run("wait 1.5", "tap left", "click SSM_UnlockSkinCurrencyButton");
        Assert.Contains(1, Shop.SkinUnlocked);
        Assert.Equal(50, App.SoftCurrency);
        Assert.Equal(1, Shop.SkinSelected);

        Run("key Escape");
        Assert.True(Active("MainMenu"));
        Assert.Equal(1, Player.ActualSkin.SkinID);
        Assert.True(Player.transform.position.magnitude < 3);

        // Restarting checks that the selection and the balance were saved when the shop closed.
        Start();
        Assert.Equal(1, Shop.SkinSelected);
        Assert.Equal(1, Player.ActualSkin.SkinID);
        Assert.Equal(50, App.SoftCurrency);
    }

    [Fact]
    public void TabsSwitchPanelsAndShowEachWayOfUnlocking()
    {
        Start();
        // MM_CurrencyHack is clicked before opening the shop. Skin 3 must ask for 3 videos, and
        // skin 4 must show its challenge as 0 of 10.
        Run("click MM_CurrencyHack", "click MM_SkinSelectMenuButton", "click SSM_GoToVideosSkinsButton");
        Assert.True(Active("SkinSelectionPanel02"));
        Assert.False(Active("SkinSelectionPanel01"));
        Click(Skin(3).SkinButton);
        Assert.Equal("3", TextOf("SSM_UnlockSkinVideoText"));

        Run("click SSM_GoToChallengesSkinsButton");
        Assert.True(Active("SkinSelectionPanel03"));
        Click(Skin(4).SkinButton);
        Assert.Equal("Do challenge ♦0/10", TextOf("SSM_UnlockSkinChallengeText"));

        Run("click SSM_GoToPacksButton");
        Assert.True(Active("SkinSelectionPanel04"));
        // Selecting pack skin 7 changes ActualSkinSelected but leaves SkinSelected at 0. Going to
        // the crystals tab must set ActualSkinSelected back to 0.
        Assert.Equal(0, Shop.SkinSelected);
        Click(Skin(7).SkinButton);
        Assert.Equal(7, Shop.ActualSkinSelected);
        Assert.True(Active("SelectionFeedBackPack"));

        Run("click SSM_GoToCurrenciesSkinsButton");
        Assert.Equal(0, Shop.ActualSkinSelected);
    }

    [Fact]
    public void EachVideoCountsAndTheLastUnlocksTheSkin()
    {
        Start();
        Run("click MM_SkinSelectMenuButton", "click SSM_GoToVideosSkinsButton");
        Click(Skin(3).SkinButton);
        for (int video = 1; video <= 3; video++)
        {
            // Each video adds one to skin 3's count, and the third must both unlock and select it.
            Run("click SSM_RewardedVideoSkinButton", "wait 3");
            Assert.Equal(video, Skin(3).ValueReachedByPlayer);
        }
        Assert.Contains(3, Shop.SkinUnlocked);
        Assert.Equal(3, Shop.SkinSelected);
    }

    [Fact]
    public void TheTenthSkinUnlockedByPlayingMarksAGoodPlayer()
    {
        Start();
        // Six skins are bought with the 6000 crystals, and skins 3, 13 and 14 are watched
        // objectWayOfBuyingValue times each. That is nine unlocks, so reaching 10 counts the skin
        // owned from the start, and the good-player line must be printed exactly once.
        App.CurrencyUp(6000);
        Run("click MM_SkinSelectMenuButton");
        foreach (int id in new[] { 1, 2, 9, 10, 11, 12 })
        {
            Click(Skin(id).SkinButton);
            Run("click SSM_UnlockSkinCurrencyButton", "wait 1.5", "tap left");
        }
        Run("click SSM_GoToVideosSkinsButton");
        foreach (int id in new[] { 3, 13, 14 })
        {
            Click(Skin(id).SkinButton);
            for (int video = 0; video < Skin(id).objectWayOfBuyingValue; video++)
            {
                Run("click SSM_RewardedVideoSkinButton", "wait 3");
            }
        }
        Assert.Equal(10, Shop.SkinUnlocked.Count);
        Assert.Single(Printed.Split('\n'), line => line.Contains("[AppsFlyer] GoodPlayer"));
    }

    [Fact]
    public void SkinsAreSortedIntoTabsByPrice()
    {
        Start();
        Transform crystals = Ui.SkinSelectionButtonContainer01;
        // Skins 0 to 2 must be the first three children of the crystals container, in id order.
        // Skin 3 must sit under the video container, skin 4 under the challenge container, and the
        // packs container must hold three children.
        Assert.Equal(new[] { Skin(0).SkinButton.transform, Skin(1).SkinButton.transform, Skin(2).SkinButton.transform },
            Enumerable.Range(0, 3).Select(i => crystals.GetChild(i)));
        Assert.Equal(Skin(3).SkinButton.transform.parent, Ui.SkinSelectionButtonContainer02);
        Assert.Equal(Skin(4).SkinButton.transform.parent, Ui.SkinSelectionButtonContainer03);
        Assert.Equal(3, Ui.SkinSelectionButtonContainer04.childCount);
    }

    [Fact]
    public void ASkinIsUnlockedOnceAndAPackWithAnOwnedSkinIsSkipped()
    {
        Start();
        // The skinUnlocked event count is taken first, so only the change is compared: two unlocks
        // of skin 5 must add it once and log once.
        int events = Firebase.Analytics.FirebaseAnalytics.Logged.Count(e => e.name == "skinUnlocked");
        Shop.ActualSkinSelected = 5;
        Shop.UnlockSkin(5);
        Shop.UnlockSkin(5);
        Assert.Single(Shop.SkinUnlocked, 5);
        Assert.Equal(events + 1, Firebase.Analytics.FirebaseAnalytics.Logged.Count(e => e.name == "skinUnlocked"));

        // With skin 5 now owned, UnlockPack(0) must not add skin 6 and must hide pack 0's purchase
        // button.
        Shop.UnlockPack(0);
        Assert.DoesNotContain(6, Shop.SkinUnlocked);
        Assert.False(Shop.AllPacks[0].PackPurchaseButton.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void StorePricesShowOnceOnlineAndABuyIsAskedButNotPaid()
    {
        // After the popup is answered, the no-ads price must read - until the network is on and
        // then 2.99 USD. Pack 0 must show 1.99 USD, while pack 2 still shows -.
        Start(false, false);
        Run("popup Ok", "wait 1");
        Assert.Equal("-", TextOf("MM_NoAdPrice"));
        Run("net on", "wait 0.5");
        Assert.Equal("2.99 USD", TextOf("MM_NoAdPrice"));
        Assert.Equal("1.99 USD", Shop.AllPackManagers[0].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("-", Shop.AllPackManagers[2].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text);

        // A purchase attempt is printed as not paid and leaves ads on. Offline, the same button
        // must show the no-connection notification instead.
        Run("click MM_NoAd", "wait 0.5");
        Assert.Contains("[Store] purchase of NOADS: not paid", Printed);
        Assert.False(App.NoAdsValue);
        Assert.True(Active("MM_NoAd"));

        Run("net off", "click MM_NoAd");
        Assert.Equal("No internet connection", TextOf("NotificationTextTitle"));
    }

    [Fact]
    public void ACompletedPurchaseRemovesTheAdsOrUnlocksAPack()
    {
        Start();
        Host.Wait(0.5f);
        Vector3 buttons = Host.Find("MM_ButtonsHolder").transform.localPosition;
        // Completing NOADS must hide the no-ads button and the banner and lower MM_ButtonsHolder.
        // The daily gift must then pay 50 with no wait.
        UnityPurchasing.CompletePurchase("NOADS");
        Engine.Frame();
        Assert.True(App.NoAdsValue);
        Assert.False(Active("MM_NoAd"));
        Assert.False(Active("BannerAd"));
        Assert.True(Host.Find("MM_ButtonsHolder").transform.localPosition.y < buttons.y);
        Run("click MM_RewardDailyButton");
        Assert.Equal(50, App.SoftCurrency);

        // Completing PACKSEAWORLD must unlock skins 7 and 8 and hide pack 1's button. After a
        // restart NoAdsValue and skin 8 must both still be there.
        UnityPurchasing.CompletePurchase("PACKSEAWORLD");
        Assert.Contains(7, Shop.SkinUnlocked);
        Assert.Contains(8, Shop.SkinUnlocked);
        Assert.False(Shop.AllPacks[1].PackPurchaseButton.transform.parent.gameObject.activeSelf);

        Start();
        Assert.True(App.NoAdsValue);
        Assert.Contains(8, Shop.SkinUnlocked);
    }
}
