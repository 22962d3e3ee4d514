/*
 * Scripted commands check startup: a terms popup blocks play until accepted and is not shown
 * again, its link and dismiss buttons behave, and the main menu shows zero bests while the craft
 * orbits.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests : GameTest
{
    [Fact]
    public void TermsCoverTheGameUntilAcceptedAndAreNotAskedAgain()
    {
        Start(false);
        Assert.NotNull(MNPopup.Showing);
        Assert.True(Active("HideGameForTUPP"));
        // Network, focus and input events sent while the popup shows must neither start the game
        // nor show a banner.
        Run("net off", "net on", "focus off", "focus on", "click MM_PlayButton", "tap left", "wait 1");
        Assert.False(Active("BannerAd"));
        Assert.False(App.GameOn);

        Run("popup Ok", "wait 1");
        Assert.False(Active("HideGameForTUPP"));
        Assert.True(File.Exists(BackupFile));
        Assert.True(XMediateManager.Instance.IsBannerLoaded);

        // No popup on a second start means the acceptance persisted.
        Start(false);
        Assert.Null(MNPopup.Showing);
        Assert.False(Active("HideGameForTUPP"));
    }

    [Fact]
    public void TermsAddressComesBackToThePopupAndDismissQuits()
    {
        Start(false);
        Run("popup \"Terms of services\"");
        // The link prints an OpenURL line but leaves the popup up.
        Assert.Contains("OpenURL http", Printed);
        Assert.NotNull(MNPopup.Showing);
        Assert.True(Active("HideGameForTUPP"));

        Run("popup dismiss");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void MainMenuShowsBestsAndTheCraftCirclesTheStartPlanet()
    {
        Start();
        Assert.True(Active("MainMenu"));
        Assert.Equal("0", Host.Find("BestScoreTextMM").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("0", Host.Find("currencyTextMM").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Player.Orbiting);
        Assert.Equal(Vector3.zero, Player.OrbitingPlanet.transform.position);

        Vector3 before = Player.transform.position;
        float radius = before.magnitude;
        Host.Wait(0.5f);
        Assert.NotEqual(before, Player.transform.position);
        // The position changed but its distance from the origin planet matches to two decimals, so
        // the orbit is circular.
        Assert.Equal(radius, Player.transform.position.magnitude, 2);
        Assert.Equal(1.5f * Player.OrbitingPlanet.Size, radius, 2);
    }
}
