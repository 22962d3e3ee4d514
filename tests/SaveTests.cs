/*
 * Checks the backup file that keeps progress across restarts. It covers a save after a played run,
 * loading older backup versions, deleting a damaged file to start as a new player, and taking over
 * older PlayerPrefs once. WriteBackup writes files by hand as a version number followed by the
 * data object, and the game is then started again to load them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    /// <summary>
    /// Both objects go through one BinaryFormatter into the same stream, so the int version comes
    /// first and the data follows. The folder is created first because File.Create does not create
    /// directories.
    /// </summary>
    void WriteBackup(int version, object data)
    {
        Directory.CreateDirectory(Folder);
        using (FileStream stream = File.Create(BackupFile))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, version);
            formatter.Serialize(stream, data);
        }
    }

    [Fact]
    public void ProgressComesBackAfterARestart()
    {
        Start();
        PlayFor(4);
        BringToCraft("Currency");
        Engine.Frame();
        ZoneCatchesCraft();
        Run("click SM_NoThanksButton", "wait 2");
        float best = App.ScoreBest;
        Shop.SkinUnlocked.Add(4);
        Shop.AllSkins[3].ValueReachedByPlayer = 2;
        // Escape leaves the end screen, then the daily gift is claimed and the FX toggle is turned
        // off. The reload must therefore show 51 crystals: 1 from the pickup plus 50.
        Run("key Escape", "click MM_RewardDailyButton", "wait 2", "tap left", "click MM_OpenSettingsButton", "click GM_FXToggle", "click MM_CloseSettingsButton");

        Start(false);
        Assert.Null(MNPopup.Showing);
        Assert.Equal(best, App.ScoreBest);
        Assert.Equal(51, App.SoftCurrency);
        Assert.Equal(1, App.CurrencyBest);
        Assert.Contains(4, Shop.SkinUnlocked);
        Assert.Equal(2, Shop.AllSkins[3].ValueReachedByPlayer);
        Assert.False(Ui.GM_FXToggle.isOn);
        Assert.False(Ui.MM_RewardDailyButton.interactable);
        Assert.Equal(1, Ui.NumberOfGames);
        Assert.Equal(1, Ui.totalnumberofGameFinished);
        Assert.Equal(1, App.totalCurrencyCollected);
    }

    [Fact]
    public void OlderVersionsLoadWhatTheyHold()
    {
        // Version 0 data must come back with a popup showing. The version 3 file, with
        // termsAccepted set, must load with no popup, ads removed, skin 3 at one video and today's
        // gift already taken.
        WriteBackup(0, new BackUpVersion0 { bestScore = 120, currency = 30, bestCurrency = 40, fxOn = false, skinUnlocked = new[] { 0, 2 }, skinSelected = 2, gameNumber = 7 });
        Start(false);
        Assert.Equal(120, App.ScoreBest);
        Assert.Equal(30, App.SoftCurrency);
        Assert.Equal(2, Player.ActualSkin.SkinID);
        Assert.Equal(7, Ui.NumberOfGames);
        Assert.NotNull(MNPopup.Showing);

        WriteBackup(3, new BackUpVersion3 { bestScore = 5, skinUnlocked = new[] { 0 }, fxOn = true, skinProgressIDs = new[] { 3 }, skinProgressValues = new[] { 1 },
            termsAccepted = true, lastGiftTime = Convert.ToString(DateTime.Now, CultureInfo.InvariantCulture), noAds = true });
        Start(false);
        Assert.Null(MNPopup.Showing);
        Assert.True(App.NoAdsValue);
        Assert.Equal(1, Shop.AllSkins[3].ValueReachedByPlayer);
        Assert.False(Ui.MM_RewardDailyButton.interactable);
        Assert.True(App.firstTutorialEver);
    }

    [Fact]
    public void ADamagedFileIsDeletedAndTheGameStartsAsANewPlayer()
    {
        WriteBackup(5, new BackUpVersion5 { bestScore = 99, skinUnlocked = new[] { 0 } });
        byte[] data = File.ReadAllBytes(BackupFile);
        // Dropping the last 40 bytes cuts the data object short. This file and a plain-text one
        // must both be deleted, and the game must start with score 0, a popup and no printed
        // error.
        File.WriteAllBytes(BackupFile, data[..(data.Length - 40)]);
        Start(false);
        Assert.Equal(0, App.ScoreBest);
        Assert.NotNull(MNPopup.Showing);
        Assert.False(File.Exists(BackupFile));

        File.WriteAllText(BackupFile, "garbage");
        Start(false);
        Assert.False(File.Exists(BackupFile));
        Assert.DoesNotContain("Error:", Printed);
    }

    [Fact]
    public void OlderPlayerPrefsAreTakenOverOnce()
    {
        Directory.CreateDirectory(Folder);
        // PlayerPrefs are filled after a reset and before any backup exists. After Start their
        // values must be in the game and GameNumber must be gone, so they are taken over only
        // once.
        Engine.Reset();
        Application.persistentDataPath = Folder;
        PlayerPrefs.SetInt("GameNumber", 4);
        PlayerPrefs.SetFloat("BestScore", 77);
        PlayerPrefs.SetInt("Currency", 12);
        PlayerPrefs.SetInt("BestCurrency", 15);
        PlayerPrefsX.SetBool("FxOn", false);
        PlayerPrefsX.SetIntArray("SkinUnlocked", new[] { 0, 1 });
        PlayerPrefs.SetInt("SkinSelected", 1);

        Start();
        Assert.Equal(77, App.ScoreBest);
        Assert.Equal(12, App.SoftCurrency);
        Assert.Equal(4, Ui.NumberOfGames);
        Assert.Equal(1, Player.ActualSkin.SkinID);
        Assert.False(Ui.GM_FXToggle.isOn);
        Assert.False(PlayerPrefs.HasKey("GameNumber"));
    }
}
