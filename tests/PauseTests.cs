/*
 * Checks pausing from the player's side. The pause button must freeze time, sound and the craft,
 * and a second click must undo all three. Losing focus must write the backup file on the menu and
 * pause a run. Once off a run, a key or a tap must resume, and a banner tap must pause a run.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void ThePauseButtonStopsTimeAndSoundAndResumes()
    {
        Start();
        PlayFor(1);
        // The path is read once before pausing, so the same channel is checked at 0 while paused
        // and at 1 after resuming.
        string sfx = SoundManager.instance.Sfx_VCAPath;
        Run("click GM_PauseButton");
        // The position is taken after the click, so any movement during the one-second wait fails
        // the equality.
        Vector3 at = Player.transform.position;
        Run("wait 1");
        Assert.True(App.PauseOn);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("GM_PauseText"));
        Assert.Equal(0f, Volume(sfx));
        Assert.Equal(at, Player.transform.position);

        Run("click GM_PauseButton", "wait 0.5");
        Assert.False(App.PauseOn);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("GM_PauseText"));
        Assert.Equal(1f, Volume(sfx));
        Assert.NotEqual(at, Player.transform.position);
    }

    [Fact]
    public void LosingFocusPausesARunAndSavesOnTheMenu()
    {
        Start();
        // The backup is deleted first, so Exists can only pass if the focus loss on the menu wrote
        // it again.
        File.Delete(BackupFile);
        Run("focus off");
        Assert.True(File.Exists(BackupFile));
        PlayFor(1);
        Run("focus off");
        Assert.True(App.PauseOn);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void OffARunAKeyOrATapResumes()
    {
        Start();
        PlayFor(4);
        ZoneCatchesCraft();
        Run("click SM_OmcButton", "wait 0.5", "click SM_ConfirmationButton", "click GM_PauseButton", "wait 1");
        Assert.True(App.PauseOn);
        Run("key Space");
        Assert.False(App.PauseOn);
        Run("click GM_PauseButton", "tap left");
        Assert.False(App.PauseOn);
    }

    [Fact]
    public void ABannerTapPausesARun()
    {
        Start();
        PlayFor(1);
        Run("click BannerAd");
        Assert.True(App.PauseOn);
        Assert.Contains("[AppsFlyer] BannerClicked", Printed);
    }
}
