/*
 * Checks settings, the tutorial, the leaderboard, analytics, menu animation and scene reactions.
 * It drives a GameHost through the GameTest helpers, reads what the stubs record (logged events,
 * printed lines, achievement progress), and inspects UI components directly. The last test checks
 * MultiKeyDictionary on its own, without a host.
 */
using System.Linq;
using com.appsflyer;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SettingsSwitchTheSoundAndAreSavedOnClosing()
    {
        Start();
        Run("click MM_OpenSettingsButton");
        Assert.True(Active("SettingMenu"));
        Run("click GM_FXToggle");
        Assert.Equal(0f, Volume(SoundManager.instance.Amb_VCAPath));
        Run("key Escape");
        Assert.False(Active("SettingMenu"));

        // A second Start reopens the same save folder. The toggle still being off shows that the
        // setting was saved when the menu closed.
        Start();
        Assert.False(Ui.GM_FXToggle.isOn);
        Run("click MM_OpenCreditButton");
        Assert.True(Active("CreditMenu"));
        Run("click MM_CloseCreditButton");
        Assert.False(Active("CreditMenu"));
    }

    [Fact]
    public void TheTutorialHidesEachHintOnceDoneAndStartsOverWhenUnfinished()
    {
        Start();
        Run("click MM_PlayButton", "wait 0.2");
        Assert.True(Ui.doTuto);
        Assert.True(Active("tutoMenu"));
        Assert.True(Active("leftThrusterTuto"));
        // Using the right thruster hides only its own hint. The left hint stays until the left
        // thruster is used too.
        Run("press right", "wait 0.3", "release");
        Assert.False(Active("rightThrusterTuto"));
        Assert.True(Active("leftThrusterTuto"));
        // The first catch uses the free revive and the second ends the run, so the tutorial is
        // left unfinished.
        ZoneCatchesCraft();
        Host.Wait(2);
        ZoneCatchesCraft();
        Host.Wait(8);
        Assert.True(Active("EndGame"));

        // After a restart the unfinished tutorial starts over, showing the right hint again.
        Run("click EGM_RestartButton", "click MM_PlayButton", "wait 0.2");
        Assert.True(Active("rightThrusterTuto"));
        Run("press right", "wait 0.2", "release", "press left", "wait 0.2", "release");
        Assert.True(Ui.doTuto);
        // With both thrusters done, the craft is put straight onto a live planet so the take-off
        // hint shows without flying there.
        Player.OrbitingPlanet = Engine.Objects.First(o => o.activeInHierarchy && o.tag == "Planet").GetComponent<PlanetManager>();
        Player.SetPlayerOnPlanetSurface(Player.OrbitingPlanet.transform.position);
        Engine.Frame();
        Assert.True(Active("takeOffTuto"));
        // A tap from the planet finishes the tutorial, clears the first-tutorial flag and sends
        // TutoEnded to AppsFlyer.
        Run("tap left");
        Assert.False(Ui.doTuto);
        Assert.False(Active("tutoMenu"));
        Assert.False(App.firstTutorialEver);
        Assert.Contains(AppsFlyer.Events, e => e.name == "TutoEnded");
    }

    [Fact]
    public void TheTutorialToggleStartsATutorialRun()
    {
        Start();
        // With the first-tutorial flag already off, the tutorial run here can only come from the
        // toggle.
        App.firstTutorialEver = false;
        Run("click MM_OpenSettingsButton", "click GM_TutorialToggle", "wait 0.5");
        Assert.False(Active("SettingMenu"));
        Assert.True(App.GameOn);
        Assert.True(Ui.doTuto);
        Assert.True(Active("tutoMenu"));
    }

    [Fact]
    public void TheLeaderboardSignsInFirstWhenNeeded()
    {
        Start();
        Run("click MM_GPGLeaderboardButton");
        Assert.Contains("[Social] leaderboard", Printed);

        // This second host starts offline, so signing in fails. After the network comes back, a
        // single click both signs in and shows the leaderboard.
        Start(true, false);
        Run("click MM_GPGLeaderboardButton");
        Assert.Contains("Failed to log", Printed);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Split gives one piece more than the number of matches, so leaderboard counts are
        // compared by difference. Three pieces for sign-ins means two in all, one per host.
        int shown = Printed.Split("[Social] leaderboard").Length;
        Run("click MM_GPGLeaderboardButton");
        Assert.Equal(shown + 1, Printed.Split("[Social] leaderboard").Length);
        Assert.Equal(3, Printed.Split("[Social] signed in").Length);

        GooglePlayManager.UnlockAchievement("first");
        GooglePlayManager.IncrementAchievement("steps", 2);
        GooglePlayManager.IncrementAchievement("steps", 3);
        // An unlocked achievement reads 100 percent, and increments add up: 2 + 3 = 5 steps.
        Assert.Equal(100, Social.Progress["first"]);
        Assert.Equal(5, GooglePlayGames.PlayGamesPlatform.Steps["steps"]);
    }

    [Fact]
    public void GameEventsReachTheAnalytics()
    {
        Start();
        PlayFor(1);
        Assert.Contains(FirebaseAnalytics.Logged, e => e.name == "GameplayStart" && System.Convert.ToInt32(e.parameters["item_id"]) == 0);
        Assert.Contains(AppsFlyer.Events, e => e.name == "TutoInit");
        AnalyticsManager.OneMoreChance_Shown(true, false);
        AnalyticsManager.Game_Start("Skin0", 0, 1, 1);
        AnalyticsManager.Gift_Shown(true, false);
        // This takes the last three Unity Analytics events, which are the three calls just made,
        // in order.
        var last = UnityEngine.Analytics.Analytics.Logged.Skip(UnityEngine.Analytics.Analytics.Logged.Count - 3).ToList();
        Assert.Equal("omc_shown", last[0].name);
        Assert.Equal(true, last[0].data["omc_launched"]);
        Assert.Equal("Skin0", last[1].data["skin_name"]);
        Assert.Equal("gift_shown", last[2].name);
        Assert.Equal(true, last[2].data["gift_launched"]);
    }

    [Fact]
    public void MenusAnimateTheirEntryAndTextsBlink()
    {
        Start();
        Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        Text blinking = Host.Find("MainMenu").GetComponentsInChildren<BlinkingUIAnimation>()[0].GetComponent<Text>();
        float faintest = 1;
        // Over thirty frames the blinking text's alpha has to dip below 0.5 at least once.
        for (int frame = 0; frame < 30; frame++)
        {
            Engine.Frame();
            faintest = Mathf.Min(faintest, blinking.color.a);
        }
        Assert.True(faintest < 0.5f);
        MenuManager.CloseMenu(MenuManager.Menu.MainMenu);
        Assert.False(Active("MainMenu"));
        MenuManager.OpenMenu(MenuManager.Menu.MainMenu);
        Assert.True(Active("MainMenu"));
        Run("click MM_OpenSettingsButton", "click GM_TutorialToggle", "wait 0.1");
        // Once the menu is left for a tutorial run, the blinking text is back at full alpha.
        Assert.Equal(1f, blinking.color.a);

        Host.Wait(4);
        XMediateManager.Instance.IsRwdVideoLoaded = false;
        ZoneCatchesCraft();
        // Stepping frame by frame rather than waiting catches the first frame EndGame is active,
        // before its title has started growing.
        while (!Active("EndGame"))
        {
            Engine.Frame();
        }
        Transform title = Host.Find("GameOverText").transform;
        Assert.Equal(Vector3.zero, title.localScale);
        Host.Wait(0.8f);
        // 0.8 seconds after the end screen opens, the title has grown from zero to full scale.
        Assert.Equal(Vector3.one, title.localScale);
    }

    [Fact]
    public void ScenePartsReactToClicksLogsAndPickups()
    {
        Start();
        Run("click Decor", "show");
        Assert.Contains("Decor clicked", Printed);
        Assert.Contains("[Reporter] Decor clicked", Printed);
        Transform decor = Host.Find("Decor").transform;
        float turn = decor.eulerAngles.y;
        Host.Wait(0.5f);
        // Decor turns 50 degrees in half a second. The modulo handles the wrap: a start of 340
        // must read 30. The check compares to 0 decimal places.
        Assert.Equal((turn + 50) % 360, decor.eulerAngles.y, 0);

        PlayFor(0.5f);
        int icons = GameMenu.instance.transform.childCount;
        // The fuel item's viewport position is read before the pickup frame, which adds one icon
        // to the game menu.
        Vector3 onScreen = Camera.main.WorldToViewportPoint(BringToCraft("Fuel").transform.position);
        Engine.Frame();
        Assert.Equal(icons + 1, GameMenu.instance.transform.childCount);
        Vector2 icon = ((RectTransform)GameMenu.instance.transform.GetChild(icons).transform).anchoredPosition;
        // Viewport coordinates are scaled to a 1080 by 1920 canvas, so (0.5, 0.5) maps to (540,
        // 960). The new icon must start within 60 units of that point.
        Assert.True((new Vector2(onScreen.x * 1080, onScreen.y * 1920) - icon).magnitude < 60);
        Host.Wait(1.5f);
        // After 1.5 seconds the icon is gone again.
        Assert.Equal(icons, GameMenu.instance.transform.childCount);
    }

    [Fact]
    public void MultiKeyDictionaryReadsAnEmptyInnerForAMissingKeyAndNeverAddsOnContains()
    {
        MultiKeyDictionary<string, int, string> d = new MultiKeyDictionary<string, int, string>();
        // ContainsKey on a missing outer key leaves the dictionary empty.
        Assert.False(d.ContainsKey("a", 1));
        Assert.Empty(d);
        d["a"][1] = "x";
        Assert.True(d.ContainsKey("a", 1));
        Assert.False(d.ContainsKey("a", 2));
        // Reading d["b"] gives an empty inner dictionary and adds it. The count is therefore 2,
        // one entry each for "a" and "b".
        Assert.Empty(d["b"]);
        Assert.Equal(2, d.Count);
    }
}
