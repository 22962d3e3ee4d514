/*
 * Runs games through the GameTest helpers to check what happens when the death zone reaches the
 * craft: the one free revive early in a run, the end screen and saved bests when no video is
 * loaded, and the video revive offer with its countdown, refusal, timeout and failure. Each test
 * starts the scene, plays a few seconds, and moves the zone onto the craft with ZoneCatchesCraft.
 * It then checks menus by name through Active and the game state through App.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests : GameTest
{
    [Fact]
    public void ADeathInTheFirstSecondsGetsTheFreeReviveOnce()
    {
        Start();
        PlayFor(1);
        ZoneCatchesCraft();
        Assert.True(App.GameOn);
        Assert.True(Active("GM_NoobSaveText"));
        Host.Wait(1.5f);
        Assert.False(Active("GM_NoobSaveText"));

        // A second catch in the same run ends it, because the first catch used up the free revive.
        ZoneCatchesCraft();
        Assert.False(App.GameOn);
    }

    [Fact]
    public void ALateDeathWithoutVideoEndsTheRunKeepsTheBestsAndReportsTheScore()
    {
        Start();
        PlayFor(4);
        BringToCraft("Currency");
        Engine.Frame();
        // With no video loaded, SaveMe is not offered and the run goes straight to the end screen.
        XMediateManager.Instance.IsRwdVideoLoaded = false;
        float score = App.ScoreActual;
        Player.transform.position += Vector3.up * 100;
        ZoneCatchesCraft();
        Assert.False(App.GameOn);
        Assert.False(Active("SaveMe"));
        Host.Wait(2);
        Assert.True(Active("EndGame"));
        Assert.False(Active("GameMenu"));
        Assert.Equal(score, App.ScoreBest, 0);
        Assert.Equal(App.ScoreBest.ToString("F0"), Host.Find("BestScoreTextEM").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1, App.CurrencyBest);
        // The score is looked up as a whole number paired with the leaderboard id string, as
        // Social records each report.
        Assert.Contains(((long)App.ScoreActual, "YOUR_LEADERBOARD_ID"), Social.Scores);

        Run("key Escape");
        Assert.True(Active("MainMenu"));
        Assert.True(Player.Orbiting);
        Assert.Equal(0f, App.ScoreActual);
        Assert.True(Engine.Objects.Count(o => o.activeInHierarchy && o.tag == "Planet") > 5);
        Run("click MM_PlayButton", "wait 0.5");
        Assert.True(App.GameOn);

        float best = App.ScoreBest;
        // This starts a new host on the same save folder and leaves the terms unaccepted, so the
        // bests can only come from what the first run saved.
        Start(false);
        Assert.Equal(best, App.ScoreBest);
        Assert.Equal(1, App.CurrencyBest);
    }

    [Fact]
    public void AVideoRevivesAfterTheCountdown()
    {
        Start();
        PlayFor(4);
        Assert.True(XMediateManager.Instance.IsRwdVideoLoaded);
        ZoneCatchesCraft();
        Assert.True(Active("SaveMe"));
        Run("click SM_OmcButton", "wait 0.5");
        Assert.True(Active("SM_SaveMeConfirmationContainer"));
        Assert.False(App.GameOn);

        Run("click SM_ConfirmationButton", "wait 1");
        // One second after confirming, the countdown reads 2. The further 2.5 seconds let it run
        // out and the game resume.
        Assert.Equal("2", Host.Find("SM_CountDownBeforeReplay").GetComponent<UnityEngine.UI.Text>().text);
        Host.Wait(2.5f);
        Assert.True(App.GameOn);
        Assert.False(Active("SaveMe"));
        Assert.False(Player.Orbiting);
        Assert.True(Player.transform.position.y > App.DeathZoneScript.transform.position.y);
        Host.Wait(3);
        // A new rewarded video has to be loaded again within three seconds of the revive.
        Assert.True(XMediateManager.Instance.IsRwdVideoLoaded);
    }

    [Fact]
    public void NoThanksOrTheTimeoutLeadToTheEndScreenAndHoldingOutsideSpeedsTheCountdown()
    {
        Start();
        PlayFor(4);
        ZoneCatchesCraft();
        Run("click SM_NoThanksButton", "wait 2");
        Assert.True(Active("EndGame"));

        Run("click EGM_RestartButton");
        PlayFor(4);
        // Zeroing the best makes the current score at least as high as it, which the offer needs
        // (see the last test).
        App.ScoreBest = 0;
        ZoneCatchesCraft();
        Assert.True(Active("SaveMe"));
        Run("press left", "wait 1");
        // Held for a second, the timer falls to about 0.4. Released, the next second only takes it
        // to about 0.2, so holding outside runs the countdown faster.
        Assert.InRange(Ui.SM_Timer.fillAmount, 0.35f, 0.45f);
        Run("release", "wait 1");
        Assert.InRange(Ui.SM_Timer.fillAmount, 0.15f, 0.25f);
        Host.Wait(3);
        Assert.True(Active("EndGame"));
    }

    [Fact]
    public void AVideoThatFailsEndsTheRunOnceWithANotice()
    {
        Start();
        PlayFor(4);
        ZoneCatchesCraft();
        int ends = Firebase.Analytics.FirebaseAnalytics.Logged.Count(e => e.name == "GameplayEnd");
        // The network goes off before the offer is taken. The run must end with the end screen, a
        // notice and exactly one more GameplayEnd event, not two.
        Run("net off", "click SM_OmcButton", "wait 4");
        Assert.True(Active("EndGame"));
        Assert.True(Active("NotificationMenu"));
        Assert.Equal(ends + 1, Firebase.Analytics.FirebaseAnalytics.Logged.Count(e => e.name == "GameplayEnd"));
    }

    [Fact]
    public void TheReviveOfferNeedsAScoreAsHighAsTheBest()
    {
        Start();
        // A best far above anything four seconds of play can score means the offer must not
        // appear.
        App.ScoreBest = 1000000;
        PlayFor(4);
        ZoneCatchesCraft();
        Assert.False(Active("SaveMe"));
    }
}
