/*
 * Drives short runs to check flight and scoring. It covers launching, steering while fuel drains,
 * gravity bending the course, orbiting and tapping off, landing and slingshot rules, fuel limits,
 * pickups, beacons raising the level, planet generation and the zone, camera and sky following the
 * craft. Most tests start a game, play briefly, then move the craft or objects directly and step
 * frames or wait. The planet field is shared within a test, so LandAt and the orbit test land on
 * one chosen planet.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void PlayLaunchesAndTheThrustersTurnTheCraftWhileFuelDrains()
    {
        Start();
        // Clicking the play text must launch at once: within 0.3 s the craft is off any planet and
        // the score is above 0.
        Run("click MM_PlayText", "wait 0.3");
        Assert.True(App.GameOn);
        Assert.False(Player.Orbiting);
        Assert.True(App.ScoreActual > 0);

        Vector3 heading = Player.MovementDirection;
        // Holding right for half a second must turn the heading by more than 10 degrees and take
        // fuel from the jet pack gauge.
        Run("press right", "wait 0.5");
        Assert.True(Vector3.Angle(heading, Player.MovementDirection) > 10);
        Assert.True(App.JetPackSlider.fillAmount < 1);

        Run("release", "wait 2");
        Assert.True(Engine.Objects.Count(o => o.activeInHierarchy && o.tag == "Planet") > 5);
    }

    [Fact]
    public void GravityBendsTheCourseReleaseEasesTheTurnOutAndPropsFollow()
    {
        Start();
        PlayFor(0.3f);
        // The craft is jumped 500 units right, which later lets the prop check show that props
        // moved with it.
        Player.transform.position += Vector3.right * 500;
        Host.Wait(0.5f);
        Vector3 heading = Player.MovementDirection;
        // side is the heading turned 90 degrees counterclockwise in the x-y plane: for a heading
        // of (1,0,0) it is (0,1,0).
        Vector3 side = new Vector3(-heading.y, heading.x, 0);
        PlanetManager[] planets = Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "Planet").Select(o => o.GetComponent<PlanetManager>()).ToArray();
        // Every planet gets NoGravityTime 10 and only the chosen one gets 0, so during the 0.3 s
        // wait only that planet can pull the craft.
        Array.ForEach(planets, p => p.NoGravityTime = 10);
        // The first planet away from the origin is put 3 units ahead and 3 to the side. Its pull
        // must turn the heading toward side (dot above 0.01) without capturing the craft.
        GameObject planet = planets.First(p => p.transform.position.magnitude > 0).gameObject;
        planet.GetComponent<PlanetManager>().NoGravityTime = 0;
        planet.transform.position = Player.transform.position + side * 3 + heading * 3;
        Host.Wait(0.3f);
        Assert.False(Player.Orbiting);
        Assert.True(Vector3.Dot(Player.MovementDirection, side) > 0.01f);

        // With the planet gone, a 0.3 s turn and release must still change the heading by over 0.5
        // degrees in the next frame. After 1.2 s the change per frame must be under 0.2 degrees,
        // so the turn eases out.
        planet.SetActive(false);
        Run("press right", "wait 0.3", "release");
        heading = Player.MovementDirection;
        Engine.Frame();
        Assert.True(Vector3.Angle(heading, Player.MovementDirection) > 0.5f);
        Host.Wait(1.2f);
        heading = Player.MovementDirection;
        Engine.Frame();
        Assert.True(Vector3.Angle(heading, Player.MovementDirection) < 0.2f);

        // Every prop must be within 40 units of the craft after the 500-unit jump.
        foreach (Prop prop in App.PlanetGeneratorScript.Props)
        {
            Assert.True(Vector3.Distance(prop.PropRenderer.transform.position, Player.transform.position) < 40);
        }
    }

    [Fact]
    public void ATapOnTheUiDoesNotLaunchButATapOutsideDoesAndTheCraftLeaves()
    {
        Start();
        PlayFor(1);
        // Ordering by negative y picks the highest active planet. Storing it in the shared field
        // lets its size, set to 1.1, apply in every pass.
        planet = Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "Planet").OrderBy(o => -o.transform.position.y).First().GetComponent<PlanetManager>();
        planet.SetPlanetSize(1.1f);
        // The craft flies into the planet, then taps off it at another point of each orbit.
        for (int orbit = 0; orbit < 6; orbit++)
        {
            Player.Orbiting = false;
            // Each pass frees the craft at 1.15 planet sizes right of and 3 units below the
            // centre, heading up. It then steps up to 60 frames until the craft is captured.
            Player.transform.position = planet.transform.position + Vector3.right * planet.Size * 1.15f + Vector3.down * 3;
            Set(Player, "movementDirection", Vector3.up);
            for (int frame = 0; frame < 60 && !Player.Orbiting; frame++)
            {
                Engine.Frame();
            }
            Assert.Equal(planet, Player.OrbitingPlanet);
            // Waiting 0.4 s more on each pass (0 to 2 s) puts the tap at a different point of the
            // orbit. The two pause clicks are taps on the UI and must leave the craft orbiting.
            // Only the later tap off the UI sends it beyond two planet sizes.
            Host.Wait(0.4f * orbit);
            Run("click GM_PauseButton", "click GM_PauseButton");
            Assert.True(Player.Orbiting);
            Run("tap left", "wait 0.3");
            Assert.False(Player.Orbiting);
            Assert.True(Vector3.Distance(Player.transform.position, planet.transform.position) > 2 * planet.Size);
        }
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so this starts null every time. LandAt picks the
    /// first active planet only if the test has not set one.
    /// </summary>
    PlanetManager planet;

    // The craft arrives on a planet at that distance (in planet sizes) with that heading.
    void LandAt(float distance, Vector3 heading)
    {
        planet = planet ?? Engine.Objects.First(o => o.activeInHierarchy && o.tag == "Planet").GetComponent<PlanetManager>();
        Player.transform.position = planet.transform.position + Vector3.right * planet.Size * distance;
        Set(Player, "movementDirection", heading);
        Player.OrbitingPlanet = planet;
        // Position, heading and OrbitingPlanet are all set first, so the landing is judged from
        // this chosen approach.
        Call(Player, "LandingToPlanet");
    }

    [Fact]
    public void LandingsArePerfectWhenTangentAndBadWhenHeadOn()
    {
        Start();
        PlayFor(0.5f);
        // A tangent approach (heading up, 1.2 sizes to the right) must be perfect and leave the
        // craft at 1.5 planet sizes from the centre, to three decimals.
        LandAt(1.2f, Vector3.up);
        Assert.True((bool)Get(Player, "PerfectLanding"));
        Assert.Equal(1.5f * planet.Size, Vector3.Distance(Player.transform.position, planet.transform.position), 3);

        // After a launch, a head-on approach (heading left, straight at the centre) must not be
        // perfect. The boost preset to 1 must drop to 0, and the speed must return to
        // PlayerSpeedConstante.
        Player.LaunchFromPlanet();
        Set(Player, "BoostActual", 1f);
        LandAt(1, Vector3.left);
        Assert.False((bool)Get(Player, "PerfectLanding"));
        Assert.Equal(0f, (float)Get(Player, "BoostActual"));
        Assert.Equal(Player.PlayerSpeedConstante, Player.MovementSpeedActual);
    }

    [Fact]
    public void AFullChargeSlingshotsWithTheBoostAndAShortOneDoesNot()
    {
        Start();
        PlayFor(0.5f);
        LandAt(2, Vector3.up);
        // At an AngleAccumulated of 360 the launch must set BoostActual to PerfectBoost, to one
        // decimal. At 100 it must leave the boost at the 0 set just before.
        Set(Player, "AngleAccumulated", 360f);
        Player.LaunchFromPlanet();
        Assert.Equal((float)Get(Player, "PerfectBoost"), (float)Get(Player, "BoostActual"), 1);

        Set(Player, "BoostActual", 0f);
        LandAt(2, Vector3.up);
        Set(Player, "AngleAccumulated", 100f);
        Player.LaunchFromPlanet();
        Assert.Equal(0f, (float)Get(Player, "BoostActual"));
    }

    [Fact]
    public void FuelStaysBetweenEmptyAndFull()
    {
        Start();
        PlayFor(0.2f);
        // Consuming 5 and gaining 5 both overshoot, so FuelReserve must stop at 0 and then at 1,
        // and the gauge must show 1 half a second later.
        Player.ConsumeFuel(5);
        Assert.Equal(0f, (float)Get(Player, "FuelReserve"));
        Player.GainFuel(5);
        Assert.Equal(1f, (float)Get(Player, "FuelReserve"));
        Host.Wait(0.5f);
        Assert.Equal(1f, App.JetPackSlider.fillAmount);
    }

    [Fact]
    public void PickupsGiveFuelCrystalsScoreAndBoost()
    {
        Start();
        PlayFor(0.3f);
        // From a full tank, using 0.5 leaves 0.5, so a reading of 0.8 after the pickup means a
        // fuel pickup adds 0.3.
        Player.ConsumeFuel(0.5f);
        BringToCraft("Fuel");
        Engine.Frame();
        Assert.Equal(0.8f, (float)Get(Player, "FuelReserve"), 3);

        float score = App.ScoreActual;
        BringToCraft("Currency");
        Engine.Frame();
        Assert.Equal(1, App.SoftCurrency);
        // One crystal must add 1 to the balance and at least 10 to the score.
        Assert.True(App.ScoreActual >= score + 10);

        // A collectible and a meteor are generated 20 units above the craft, so objects with these
        // tags exist before they are brought over. The star must be gone within a second and
        // counted once.
        App.PlanetGeneratorScript.GenerateCollectibleAtPosition(5, 2, Player.transform.position + Vector3.up * 20);
        App.PlanetGeneratorScript.GenerateMeteorAtPosition(5, 2, Player.transform.position + Vector3.up * 20);
        GameObject star = BringToCraft("Collectible");
        Host.Wait(1);
        Assert.False(star.activeSelf);
        Assert.Equal(1, App.starCollected);

        BringToCraft("Meteor");
        Engine.Frame();
        // No active meteor may stay within one unit of the craft after the frame in which it
        // arrived.
        Assert.DoesNotContain(Engine.Objects, o => o.activeInHierarchy && o.tag == "Meteor" && Vector3.Distance(o.transform.position, Player.transform.position) < 1);
    }

    [Fact]
    public void AReachedBeaconRepelsTheZoneRaisesTheLevelAndRefuels()
    {
        Start();
        PlayFor(0.3f);
        // Fuel is drawn down to 0.1, so a reading of exactly 1 afterwards shows the beacon
        // refuels. The level becomes 2 and the zone's top speed rises. Within two seconds the zone
        // is below where it was, the beacon state is off and one satellite is counted.
        Player.ConsumeFuel(0.9f);
        float zone = App.DeathZoneScript.transform.position.y;
        float speedMax = App.DeathZoneScript.ActualSpeedMax;
        BringToCraft("Beacon");
        Engine.Frame();
        Assert.Equal(2, App.BeaconsManagerScript.ActualLevel);
        Assert.True(App.BeaconOn);
        Assert.Equal(1f, (float)Get(Player, "FuelReserve"));
        Assert.True(App.DeathZoneScript.ActualSpeedMax > speedMax);
        Host.Wait(2);
        Assert.True(App.DeathZoneScript.transform.position.y < zone);
        Assert.False(App.BeaconOn);
        Assert.Equal(1, App.satelliteOrbited);
    }

    // The craft is put on the beacon the game waits for; the next frame reaches it.
    PlanetManager FlyOntoNextBeacon()
    {
        // Reads BeaconActual from the beacons manager, then clears Orbiting before placing the
        // craft at the beacon's centre.
        PlanetManager next = (PlanetManager)Get(App.BeaconsManagerScript, "BeaconActual");
        Player.Orbiting = false;
        Player.transform.position = next.transform.position;
        return next;
    }

    [Fact]
    public void BeaconsKeepComingAsTheCraftClimbs()
    {
        Start();
        PlayFor(0.3f);
        for (int level = 2; level <= 9; level++)
        {
            PlanetManager next = FlyOntoNextBeacon();
            // The beacon must not be marked reached at the moment of the move. Two seconds later
            // the level equals the loop counter, 2 up to 9. The zone is then put 20 units below
            // that beacon before the next pass.
            Assert.False(next.PlayerReachBeacon);
            Host.Wait(2);
            Assert.Equal(level, App.BeaconsManagerScript.ActualLevel);
            App.DeathZoneScript.transform.position = next.transform.position + Vector3.down * 20;
        }
    }

    [Fact]
    public void BeaconsWorkAgainAfterARestart()
    {
        Start();
        for (int run = 0; run < 2; run++)
        {
            PlayFor(0.3f);
            PlanetManager next = FlyOntoNextBeacon();
            // In both runs the first beacon must give level 2 and a new BeaconActual.
            // IsRwdVideoLoaded is cleared before the zone catches the craft, and Escape follows
            // three seconds later, so the second pass checks the same rule in a new run.
            Host.Wait(4);
            Assert.Equal(2, App.BeaconsManagerScript.ActualLevel);
            Assert.NotEqual(next, Get(App.BeaconsManagerScript, "BeaconActual"));
            XMediateManager.Instance.IsRwdVideoLoaded = false;
            ZoneCatchesCraft();
            Run("wait 3", "key Escape");
        }
    }

    [Fact]
    public void AMissedBeaconIsReplacedAndTheLevelStillRises()
    {
        Start();
        PlayFor(0.3f);
        GameObject beacon = Engine.Objects.First(o => o.activeInHierarchy && o.tag == "Beacon");
        // A beacon put one unit below the zone is never reached. In the next frame the level must
        // still reach 2, and exactly one active beacon must remain not BeaconDesactivate.
        beacon.transform.position = App.DeathZoneScript.transform.position + Vector3.down;
        Engine.Frame();
        Assert.Equal(2, App.BeaconsManagerScript.ActualLevel);
        Assert.Single(Engine.Objects, o => o.activeInHierarchy && o.tag == "Beacon" && !o.GetComponent<PlanetManager>().BeaconDesactivate);
    }

    [Fact]
    public void NothingIsGeneratedBelowTheZone()
    {
        Start();
        PlayFor(0.3f);
        int planets = Engine.Objects.Count(o => o.activeInHierarchy && o.tag == "Planet");
        // Asking for planets 50 units below the zone must leave the count of active planets
        // unchanged.
        App.PlanetGeneratorScript.GeneratePlanetsAtPosition(5, 10, App.DeathZoneScript.transform.position + Vector3.down * 50);
        Assert.Equal(planets, Engine.Objects.Count(o => o.activeInHierarchy && o.tag == "Planet"));
    }

    [Fact]
    public void PlanetsAreStillMadeWhenNoFuelOrCrystalIsLeftInThePools()
    {
        Start();
        PlayFor(0.3f);
        // Every fuel and crystal pool object is activated and the bonus chance is set to 1, so
        // every new planet asks for a bonus from an empty pool. Planets must still be added.
        foreach (string pool in new[] { "FuelPool", "CurrencyPool" })
        {
            ((EZObjectPools.EZObjectPool)Get(App.PlanetGeneratorScript, pool)).ObjectList.ForEach(o => o.SetActive(true));
        }
        App.PlanetGeneratorScript.ChanceToGenerateBonusAroundPlanet = 1;
        int planets = Engine.Objects.Count(o => o.activeInHierarchy && o.tag == "Planet");
        App.PlanetGeneratorScript.GeneratePlanetsAtPosition(10, 5, Player.transform.position + Vector3.up * 60);
        Assert.True(Engine.Objects.Count(o => o.activeInHierarchy && o.tag == "Planet") > planets);
    }

    [Fact]
    public void TheZoneSlowsNearTheCraftAndCatchesUpFromFarBehind()
    {
        Start();
        PlayFor(0.3f);
        DeathZoneManager zone = App.DeathZoneScript;
        zone.transform.position = new Vector3(zone.transform.position.x, Player.transform.position.y - 10);
        // With the zone 10 units below the craft, DistanceSpeedModifier must lie between 0.5 and
        // 0.55. When the zone is 500 units below, one frame must bring it within
        // OutOfVisionDistance plus 1.
        Engine.Frame();
        Assert.InRange((float)Get(zone, "DistanceSpeedModifier"), 0.5f, 0.55f);

        zone.transform.position = new Vector3(zone.transform.position.x, Player.transform.position.y - 500);
        Engine.Frame();
        Assert.True(Player.transform.position.y - zone.transform.position.y <= zone.OutOfVisionDistance + 1);
    }

    [Fact]
    public void TheCameraAndTheSkyFollowTheCraft()
    {
        Start();
        PlayFor(0.3f);
        Transform rig = App.CameraManagerScript.CameraParent;
        SkyManager sky = App.SkyManagerScript;
        // Jumping the craft 100 units up must bring both the camera rig and the sky above y 50
        // within two seconds.
        Player.transform.position += Vector3.up * 100;
        Host.Wait(2);
        Assert.True(rig.position.y > 50);
        Assert.True(sky.transform.position.y > 50);
    }
}
