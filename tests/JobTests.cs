/*
 * Drives the host through each job of the game, one test per job, by sending the same text
 * commands a player would type. Each test then checks scene objects, saved PlayerPrefs, static
 * script fields, and the lines printed for ads and banners. Saved values a test starts from are
 * set before its first command. Most taps are followed by a short run, because a tap runs no frame
 * and the scripts apply many changes in Update.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md, in its order.
public class JobTests : Played
{
    [Fact]
    public void ChoosingAPaintWrapsAndSelectsIt()
    {
        // With three paints, Previous from the first wraps to Paint2, Next from there wraps to
        // Paint0, and one more Next picks index 1, which Select saves before loading Scene1.
        PlayerPrefs.SetInt("Amount", 2600);
        Play("load BusSelection", "tap BusSelectionManager Previous", "run 0.05");
        Assert.Equal("Paint2", Paint("Bus"));
        Play("tap BusSelectionManager Next", "run 0.05");
        Assert.Equal("Paint0", Paint("Bus"));
        Play("tap BusSelectionManager Next", "run 0.05", "tap BusSelectionManager Select");
        Assert.Equal(1, PlayerPrefs.GetInt("TextureIndex"));
        Assert.Equal("Scene1", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeAsksToQuitInTheMenuAndInALevel()
    {
        // The same escape dialogue is checked in a menu and in a level: Escape stops time and
        // shows QuitPanel, No hides it and restores time scale 1, and Yes quits.
        foreach (var (scene, menu, no, yes) in new[] {
            ("BusSelection", "BusSelectionManager", "OnNo", "OnYes"), ("Scene2", "LevelController", "onQuitNo", "onQuitYes") })
        {
            // quitting is static and Yes sets it, so it is cleared before each pass.
            Application.quitting = false;
            // A frame runs before the key, so the scripts have woken when Escape is held.
            Play("load " + scene, "run 0.05", "key Escape");
            Assert.True(Shown("QuitPanel"));
            Assert.Equal(0, Time.timeScale);
            Play("tap " + menu + " " + no);
            Assert.False(Shown("QuitPanel"));
            Assert.Equal(1, Time.timeScale);
            Play("key Escape", "tap " + menu + " " + yes);
            Assert.True(Application.quitting);
        }
    }

    [Fact]
    public void TheShowroomSlidesTheBusesAndTheCameraFollows()
    {
        // One OnNext and 20 frames move Bus1 to Point2 at x 50 and Bus2 to x 0, with the camera
        // within half a unit of it.
        Play("load BusShowroom", "run 0.05", "tap BusSelection OnNext", "run 1");
        Assert.Equal(50, At("Bus1").x, 3);
        Assert.Equal(0, At("Bus2").x, 3);
        Assert.InRange(At("Main Camera").x, -0.5f, 0.5f);
        Assert.True(Shown("Bus2Price") && Shown("Back"));
        Play("tap BusSelection OnNext", "run 0.05");
        Assert.Equal(0, At("Bus3").x, 3);
        Assert.True(Shown("Bus3Price") && !Shown("Bus2Price") && !Shown("Next"));
        // onBack sends Bus3 back to Point1 at x -50 and restores Bus2's price and the Next button.
        Play("tap BusSelection onBack", "run 0.05");
        Assert.Equal(-50, At("Bus3").x, 3);
        Assert.True(Shown("Bus2Price") && !Shown("Bus3Price") && Shown("Next"));
        Play("tap BusSelection onSelectBus");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void CarsAreBoughtWithCoinsAndChosen()
    {
        // 1200 coins with car 0 free: Previous wraps to car 3 (Buy1500), and two Nexts go 3, 0, 1,
        // where the camera settles near Car1 at x 10.
        PlayerPrefs.SetInt("totalScore", 1200);
        Play("load CarSelection", "run 0.05");
        Assert.True(Shown("Select") && !Shown("Purchase"));
        Play("tap CarSelectionManager Previous", "run 0.05");
        Assert.True(Shown("Buy1500") && !Shown("Select"));
        Play("tap CarSelectionManager Next", "tap CarSelectionManager Next", "run 1");
        Assert.InRange(At("Main Camera").x, 9.5f, 10.5f);
        Assert.True(Shown("Buy500") && !Shown("Buy1000") && !Shown("Select"));
        // Buying car 1 leaves 1200 - 500 = 700; car 2 costs 1000, more than 700, so a second
        // purchase changes nothing.
        Play("tap CarSelectionManager Purchase", "run 0.05");
        Assert.Equal(700, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car01Purchased"));
        Play("tap CarSelectionManager Next", "run 0.05", "tap CarSelectionManager Purchase", "run 0.05");
        Assert.Equal(700, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car02Purchased"));
        // R clears the saved coins and purchases, and the coins text shows 0.
        Play("key R");
        Assert.Equal(0, PlayerPrefs.GetInt("Car01Purchased"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalScore"));
        Assert.Equal("0", Object("CoinsText").GetComponent<UnityEngine.UI.Text>().text);

        PlayerPrefs.SetInt("Car02Purchased", 1);
        // These taps reach the manager before its Awake and Start; with car 2 marked bought,
        // Select saves 2 and loads BusSelection.
        Play("load CarSelection", "tap CarSelectionManager Next", "tap CarSelectionManager Next", "run 0.05",
            "tap CarSelectionManager Select");
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));
        Assert.Equal("BusSelection", Application.loadedLevelName);
    }

    [Fact]
    public void TheBusWearsItsPaintAndIsHeldWhileAChildBoards()
    {
        // Paint index 2 is saved before the level loads, so the body wears Paint2.
        PlayerPrefs.SetInt("TextureIndex", 2);
        Play("load Scene2", "run 0.05");
        var body = Object("Bus").GetComponent<Rigidbody>();
        Assert.Equal("Paint2", Paint("BusBody"));
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(Shown("BusObjects"));
        Play("drive BusStop1");
        Assert.Equal(RigidbodyConstraints.FreezePosition, body.constraints);
        // While a child boards the bus is frozen, so driving on to BusStop2 is refused and the bus
        // stays at z 20; five seconds later it is free and BusObjects is hidden again.
        Play("run 0.5", "drive BusStop2");
        Assert.Equal(RigidbodyConstraints.FreezePosition, body.constraints);
        Assert.True(Shown("BusObjects"));
        Assert.Equal(20, At("Bus").z);
        Play("run 5");
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(Shown("BusObjects"));
    }

    [Fact]
    public void AChildWalksIntoTheBusAtItsStop()
    {
        // Ten frames after stop 1, the door opens, the stop object is gone, Kid1 has left x 6 for
        // the door and Kid2 waits at x 6.
        Play("load Scene2", "run 0.05", "drive BusStop1", "run 0.5");
        var door = Object("Door");
        Assert.Equal(1, BusMovements.CountStopNo);
        Assert.Equal("DoorOpen", door.GetComponent<Animation>().playing);
        Assert.DoesNotContain(PlayerLoop.Objects, o => o.name == "BusStop1");
        Assert.True(At("Kid1").x < 6);
        Assert.Equal(6, At("Kid2").x);
        // After boarding, Kid1 is hidden and parented to the bus, and the door closes with its
        // sound.
        Play("run 5");
        var kid = Object("Kid1");
        Assert.False(kid.activeSelf);
        Assert.Same(Object("Bus").transform, kid.transform.parent);
        Assert.Equal("DoorClose", door.GetComponent<Animation>().playing);
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        // Moving the bus from z 20 to z 40 carries the parented child to z 40.
        Play("drive BusStop2");
        Assert.Equal(40, At("Kid1").z, 3);
    }

    [Fact]
    public void EachStopAndTheSchoolPay()
    {
        // One frame after the stop is enough for reward.Update to pay once; the school pays the
        // third share.
        Play("load Scene2", "run 0.05", "drive BusStop1", "run 0.05");
        int dollars = Object("Reward").GetComponent<reward>().dollarsPerStop;
        Assert.Equal(dollars, reward.DollarsCount);
        Play("run 5", "drive BusStop2", "run 5");
        Assert.Equal(2 * dollars, reward.DollarsCount);
        Play("drive School", "run 0.05");
        Assert.Equal(3 * dollars, reward.DollarsCount);
    }

    [Fact]
    public void AtSchoolTheChildrenGetOffAndTheMissionIsComplete()
    {
        // Amount 40 is saved first; completion adds the whole DollarsCount to it and marks
        // Level02.
        PlayerPrefs.SetInt("Amount", 40);
        string screen = Play(ThroughScene2);
        foreach (var kid in new[] { "Kid1", "Kid2" })
        {
            Assert.True(Shown(kid));
            // Both children end within 0.6 units of the last drop point.
            Assert.InRange(Vector3.Distance(At(kid), At(kid + "Drop5")), 0, 0.6f);
        }
        Assert.True(Shown("MissionComplete"));
        Play("run 1");
        // A further second of play must log no exception from KidAnimMovement.Update, which
        // PlayerLoop would write as the type, method and message.
        Assert.DoesNotContain("KidAnimMovement.Update:", Log.ToString());
        Assert.Equal(40 + reward.DollarsCount, PlayerPrefs.GetInt("Amount"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level02"));
        Assert.Contains("banner up: com1", screen);
        Assert.Contains("banner up: com2", screen);
        // Exactly one line for that ad network is printed on the way through the level.
        Assert.Single(screen.Split('\n'), line => line == "ad: Unity Ads");
    }

    [Fact]
    public void TheMissionCompleteButtons()
    {
        Play(ThroughScene2);
        // onLater hides the rating prompt and takes every banner down.
        Play("tap LevelController onLater");
        Assert.False(Shown("RateUs"));
        Assert.Empty(admob.Admob.Instance().banners);
        // onReplay clears the dollars, sets restart, and reloads Scene2 with the bus back at z 0.
        Play("tap LevelController onReplay");
        Assert.Equal(0, reward.DollarsCount);
        Assert.True(levelSelection.restart);
        Assert.Equal("Scene2", Application.loadedLevelName);
        Assert.Equal(0, At("Bus").z);

        // The route runs again without its first step, in the Scene2 that onReplay has already
        // loaded.
        Play(ThroughScene2.Skip(1).ToArray());
        // Saying yes to rating records the address opened and hides the prompt; onNext then goes
        // to LevelSelection.
        Play("tap LevelController onRateUsYes");
        Assert.Equal("market://details?id=com.example.pickup.app", Application.openedURL);
        Assert.False(Shown("RateUs"));
        Play("tap LevelController onNext");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void TheCountdownFailsTheMission()
    {
        // The two-minute timer reads 2 :59 after half a second and 2 :09 fifty seconds later, one
        // unit a second.
        Play("load Scene2", "run 0.5");
        var timer = Object("TimerText").GetComponent<UnityEngine.UI.Text>();
        Assert.Equal("2 :59", timer.text);
        Play("run 50");
        Assert.Equal("2 :09", timer.text);
        Assert.False(Shown("MissionFailed"));
        // 130 more seconds pass the end of the countdown: the failure panel shows, time stops, and
        // banners and an ad appear.
        string screen = Play("run 130");
        Assert.True(Shown("MissionFailed"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("banner up: fail1", screen);
        Assert.Contains("banner up: fail2", screen);
        Assert.Contains("ad: Heyzap", screen);
    }

    [Fact]
    public void TheLoadingScreenAndThePauseMenu()
    {
        // The first frame shows an interstitial and hides the loading screen.
        string screen = Play("load Scene2", "run 0.05");
        Assert.Contains("ad: AdMob interstitial", screen);
        Assert.False(Shown("Loading"));
        screen = Play("drive BusStop1", "run 0.5", "tap PausePannel OnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseMenu"));
        // Pausing prints two banners and one ad, in this order and nothing else.
        Assert.Equal("banner up: pause1\nbanner up: pause2\nad: Unity Ads\n", screen.Replace("\r", ""));
        screen = Play("tap PausePannel OnResume", "tap PausePannel OnPause");
        // A second pause shows an ad from another network.
        Assert.Contains("ad: StartApp", screen);
        // onReplay restores time scale 1 at once; the reloaded level skips its interstitial and
        // keeps Loading up for under six seconds.
        Play("tap PausePannel onReplay");
        Assert.True(KidAnimMovement.MoveBus);
        Assert.Equal(1, Time.timeScale);
        screen = Play("run 0.05");
        Assert.DoesNotContain("interstitial", screen);
        Assert.True(Shown("Loading"));
        Play("run 6");
        Assert.False(Shown("Loading"));
        // The pause menu's rating button also opens a market address, and Home goes to
        // LevelSelection.
        Play("tap PausePannel OnPause", "tap PausePannel onRateUs");
        Assert.StartsWith("market://", Application.openedURL);
        Play("tap PausePannel onHome");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void TheTutorialStepsInOrderAndLetsPlayStart()
    {
        // Pedal then Reverse leave the arrow at (2.5, 2, 0) with only Brake shown.
        Play("load Scene1", "run 0.05", "tap GamesInstruction Padel", "tap GamesInstruction Reverse");
        Assert.Equal(new Vector3(2.5f, 2, 0), At("Arrow"));
        Assert.True(Shown("BrakeButton") && !Shown("ReverseButton") && !Shown("PedalButton"));
        // Brake does nothing right away; after three seconds it moves the arrow to x 11.5 and
        // shows Navigation.
        Play("tap GamesInstruction Brake");
        Assert.Equal(2.5f, At("Arrow").x);
        Assert.False(Shown("NavigationButton"));
        Play("run 3", "tap GamesInstruction Brake");
        Assert.Equal(11.5f, At("Arrow").x);
        Assert.True(Shown("NavigationButton") && !Shown("BrakeButton"));
        Assert.False(GamesInstruction.LetsStart);
        // Play may start only after Navigation is tapped and a frame runs.
        Play("tap GamesInstruction Navigation", "run 0.05");
        Assert.False(Shown("Instructions"));
        Assert.True(GamesInstruction.LetsStart);
    }

    [Fact]
    public void TheBirdCirclesItsPoint()
    {
        // The bird and its centre share a height, so only x and z enter the angle, and both
        // offsets are 10 long, hence the division by 10 * 10. After 20 frames the bird has turned
        // 20 degrees, one a frame, at the same radius.
        Play("load Scene2", "run 0.05");
        var from = At("Bird") - At("BirdCentre");
        Play("run 1");
        var to = At("Bird") - At("BirdCentre");
        double degrees = Math.Acos((from.x * to.x + from.z * to.z) / (10.0 * 10.0)) * 180 / Math.PI;
        Assert.Equal(10, Vector3.Distance(At("Bird"), At("BirdCentre")), 3);
        Assert.Equal(20, degrees, 1);
    }
}
