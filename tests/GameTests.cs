/*
 * Tests a driving game end to end by rebuilding its scene through Host for every test and feeding
 * text commands to Host.Run, then asserting on the text that comes back. Each test's lines share
 * one world, so state from one Run call carries into the next. Game statics and saved values live
 * outside the test instance, so the constructor and Dispose reset them. Save writes player totals
 * before the game reads them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each test builds the scene through host/ in a new world and drives it with the host's commands.</summary>
public class GameTests : IDisposable {
    readonly string home = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// xUnit builds a new instance per test, but these statics survive between tests, so each one
    /// is reset to a known start before the scene is built.
    /// </summary>
    public GameTests() {
        // HOME points at this test's own temp directory, so anything the run resolves through HOME
        // is removed again in Dispose.
        Environment.SetEnvironmentVariable("HOME", home);
        Runtime.Reset();
        PlayerInfo.Init();
        PlayerInfo.speed = 0;
        vehicleSelectionScript.bikeFuel = false;
        ButtonSound.gameSoundFunCall = false;
        AudioListener.volume = 1;
        Host.Build();
    }

    public void Dispose() {
        Runtime.Reset();
        Directory.Delete(home, true);
    }

    /// <summary>
    /// Each command's output is joined with newlines, so assertions search the output of the whole
    /// sequence at once.
    /// </summary>
    static string Run(params string[] commands) => string.Join("\n", commands.Select(Host.Run));

    /// <summary>
    /// The tuple sets all five PlayerInfo fields at once, and SaveValues persists them. Unset
    /// arguments fall back to nothing unlocked, vehicle 0 and sound on.
    /// </summary>
    static void Save(int stars, float kilometers, int unlocked = 0, int vehicle = 0, bool sound = true) {
        (PlayerInfo.stars, PlayerInfo.kilometers, PlayerInfo.unlockedVehicles, PlayerInfo.currentVehicle, PlayerInfo.soundOnn) = (stars, kilometers, unlocked, vehicle, sound);
        PlayerInfo.SaveValues();
    }

    [Fact]
    public void AiCarSteersToItsWaypointAndWrapsTheLoop() {
        // Placing the car at a waypoint and giving it a frame moves its target index to 1. The
        // third sequence visits the later points and expects the index to return to 0 after the
        // last one.
        Assert.Contains("currentPathObj=1", Run("move AICar 0 0 40", "frames 1", "inspect AICar"));
        Assert.Contains("steerAngle=14.71", Run("frames 1", "inspect WheelFL"));
        Assert.Contains("currentPathObj=0", Run("move AICar 50 0 50", "frames 1", "move AICar 50 0 0", "frames 1", "move AICar 0 0 0", "frames 1", "inspect AICar"));
    }

    [Fact]
    public void AiCarDrivesUpToTopSpeedThenBrakesLightly() {
        string output = Run("rpm WheelRL 500", "frames 1", "inspect AICar");
        Assert.Contains("currentSpeed=94", output);
        Assert.Contains("motorTorque=50 brakeTorque=0 radius=0.5 rpm=500", output);
        // At 500 rpm the car still accelerates with motor torque 50. At 1000 rpm the motor is cut
        // and only a light brake of 10 is applied.
        Assert.Contains("motorTorque=0 brakeTorque=10", Run("rpm WheelRL 1000", "frames 1", "inspect WheelRL"));
    }

    [Fact]
    public void AiCarBrakesInAnObstacleAndReleasesOnLeaving() {
        Assert.Contains("brakeTorque=3000", Run("frames 1", "trigger AICar OnTriggerStay Obstacle", "frames 1", "inspect WheelRL"));
        // The release shows up without a further frame, so leaving the trigger resets the brake
        // immediately.
        Assert.Contains("brakeTorque=0", Run("trigger AICar OnTriggerExit Obstacle", "inspect WheelRL"));
        Assert.Contains("motorTorque=0 brakeTorque=10", Run("rpm WheelRL 1000", "frames 1", "inspect WheelRL"));
    }

    [Fact]
    public void RouteIsDrawnFromEachWaypointToTheOneBefore() {
        // Splitting the output into lines makes Contains on the array match one whole draw call
        // exactly.
        string[] draws = Run("screen").Split('\n');
        Assert.Contains("Line RGBA(1, 1, 1, 1) (50.00, 0.00, 50.00) (50.00, 0.00, 0.00)", draws);
        Assert.Equal(3, draws.Count(d => d.StartsWith("Line")));
        Assert.Equal(3, draws.Count(d => d.StartsWith("WireSphere")));
        Assert.DoesNotContain("WireSphere RGBA(1, 1, 1, 1) (0.00, 0.00, 50.00) 0.3", draws);
    }

    [Fact]
    public void WheelMeshSpinsTurnsAndRestsOnTheGroundOrHangs() {
        string output = Run("rpm WheelRL 500", "move AICar 0 0 40", "frames 2", "inspect AICar");
        Assert.Contains("MeshRL active=True position=(-1.00, 0.50, 38.50) rotation=(60.00,", output);
        Assert.Contains("MeshFL active=True position=(-1.00, 0.50, 41.50) rotation=(0.00, 14.71,", output);
        // Raising the car to y=2 leaves the front mesh at y=2.30, which checks that a wheel off
        // the ground hangs instead of resting at the ground height of 0.50.
        Assert.Contains("MeshFL active=True position=(-1.00, 2.30,", Run("move AICar 0 2 40", "frames 1", "inspect MeshFL"));
    }

    [Fact]
    public void BannerWaitsForItsAdThenOpensItsUrl() {
        // A new manager holds no ad, so the banner must stay undrawn and its click must open
        // nothing until SetAd supplies a texture and URL.
        IAS_Manager.Instance = new IAS_Manager();
        Assert.DoesNotContain("Image Banner", Run("frames 1", "click Banner OpenUrl", "screen"));
        Assert.DoesNotContain("OpenURL", Run("click Banner OpenUrl"));
        IAS_Manager.Instance.SetAd(1, new Texture2D(450, 450) { name = "ad1" }, "http://localhost/ad1");
        Assert.Contains("Image Banner: ad1 (0, 0, 450, 450)", Run("frames 1", "screen"));
        Assert.Contains("OpenURL http://localhost/ad1", Run("click Banner OpenUrl"));
    }

    [Fact]
    public void StarsAndDistanceAddToTheSavedTotals() {
        Save(2, 2);
        string output = Run("frames 2", "move VEHICLE 0 0 1500", "trigger VEHICLE OnTriggerEnter Star1", "frames 1", "screen", "inspect Star1");
        // 3.50 is the saved 2 km plus the 1500-unit move, and 3 stars is the saved 2 plus Star1.
        Assert.Contains("Text KilometersText: 3.50  KM", output);
        Assert.Contains("Text starsText: 3", output);
        Assert.Contains("Star1 active=False", output);
        // After each rebuild the same totals appear, so the earlier run wrote them back. Each pass
        // disables one of the two texts and checks that the other still renders.
        foreach (string absent in new[] { "KilometersText", "starsText" }) {
            Runtime.Reset();
            Host.Build();
            GameObject.Find(absent).SetActive(false);
            Assert.Contains(absent == "starsText" ? "Text KilometersText: 3.50  KM" : "Text starsText: 3", Run("frames 2", "screen"));
        }
    }

    [Theory]
    [InlineData(1, 1.99f, "Vehicles Unlocked: 0")]
    [InlineData(10, 5.99f, "Vehicles Unlocked: 1")]
    [InlineData(41, 30, "Vehicles Unlocked: 4")]
    public void UnlockTiersNeedBothStarsAndDistance(int stars, float kilometers, string unlocked) {
        Save(stars, kilometers);
        string output = Run("frames 3", "screen");
        Assert.Contains(unlocked, output);
        // This takes the last character of the label, so "Vehicles Unlocked: 4" gives 4 and leaves
        // 0 lock icons to expect. It only works for single-digit counts.
        int count = int.Parse(unlocked[^1..]);
        Assert.Equal(4 - count, output.Split('\n').Count(l => l.StartsWith("Image lockIcon")));
    }

    [Fact]
    public void EmptyTankRemovesTheVehicleUntilRefuelled() {
        Assert.Contains("barShiftGUI (710, 719, 99", Run("frames 1", "speed 40", "frames 50", "screen"));
        // The long run empties the tank. After that the vehicle clone is gone and the fuel window
        // shows instead.
        string output = Run("move VEHICLE 0 0 30", "frames 4910", "screen");
        Assert.Contains("no object VEHICLE-00(Clone)", Run("inspect VEHICLE-00(Clone)"));
        Assert.Contains("Text bikeFuelText", output);
        Assert.Contains("Image bannerFuelWindow: ad2 (0, 0, 300, 480)", output);
        Assert.DoesNotContain("AdNetwork: interstitial shown", output);
        // The interstitial appears only after a further 60 frames, and the continue button only
        // after 100 more.
        output = Run("frames 60", "screen");
        Assert.Contains("AdNetwork: interstitial shown", output);
        Assert.DoesNotContain("bikeFuelContinuButton", output);
        Assert.Contains("Text bikeFuelContinuButton: Continue", Run("frames 100", "screen"));
        // Continuing brings the same clone back at the (0, 0, 30) it had before it was removed.
        Assert.Contains("VEHICLE-00(Clone) active=True position=(0.00, 0.00, 30.00)", Run("click vehicleSelectionScript bikeFuelButtonContinue", "inspect VEHICLE-00(Clone)"));
    }

    [Fact]
    public void PauseStopsTimeAndKeepsAPauseCarriedIn() {
        Assert.Contains("pauseButton active=False", Run("frames 1", "click ButtonPause Pause", "inspect ButtonPause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("playButton active=False", Run("click ButtonPause Play", "inspect ButtonPause"));
        Assert.Equal(1, Time.timeScale);
        Runtime.Reset();
        Host.Build();
        // Setting timeScale to 0 before the first frame checks that a paused state already present
        // at start shows the play button.
        Time.timeScale = 0;
        Assert.Contains("pauseButton active=False", Run("frames 1", "inspect ButtonPause"));
        Run("click ButtonPause Play");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraFollowsItsTargetAtItsOwnHeight() {
        // The camera copies the target's x and z but keeps its own height of 100.
        Assert.Contains("SkyboxCamera active=True position=(5.00, 100.00, 7.00)", Run("frames 2", "move VEHICLE 5 0 7", "frames 1", "inspect SkyboxCamera"));
    }

    [Fact]
    public void KeysPickSizeHideShowSaveAndCapture() {
        // Capturing before F2 picks a size reports an empty area.
        Assert.Contains("Error : the area 0x0 is empty", Run("frames 1", "key Y", "frames 1"));
        string output = Run("key F2", "frames 1", "key Y", "frames 1");
        // The capture path is read from the single "Success : " line.
        string path = output.Split('\n').Single(l => l.StartsWith("Success : "))["Success : ".Length..];
        byte[] png = File.ReadAllBytes(path);
        // In a PNG, bytes 16 to 23 are the header's width and height fields, so this pins the size
        // that F2 picked.
        Assert.Equal(new byte[] { 0, 0, 4, 0, 0, 0, 2, 0x58 }, png[16..24]);
        Assert.Contains("guiControls active=False", Run("key H", "frames 1", "inspect guiControls"));
        Assert.Contains("guiControls active=True", Run("key U", "frames 1", "inspect guiControls"));
        Run("key L", "frames 1");
        // Re-reading with Init shows what key L saved.
        PlayerInfo.Init();
        Assert.Equal((41, 30f), (PlayerInfo.stars, PlayerInfo.kilometers));
    }

    [Fact]
    public void PoliceLightsAlternateAndGoDarkWithSoundOff() {
        // After 6 frames R1 and R2 are lit and L1 is dark. After 6 more frames the pattern flips.
        Assert.Matches("R1 .*\n.*intensity=1(.|\n)*R2 .*\n.*intensity=1\nPoliceLightL1 .*\n.*intensity=0", Run("frames 6", "inspect PoliceCar"));
        Assert.Matches("R1 .*\n.*intensity=0(.|\n)*R2 .*\n.*intensity=0\nPoliceLightL1 .*\n.*intensity=1", Run("frames 6", "inspect PoliceCar"));
        Run("frames 6");
        Save(0, 0, sound: false);
        Assert.DoesNotContain("intensity=1", Run("frames 1", "inspect PoliceCar"));
    }

    [Fact]
    public void GameStartsWithTheSavedVehicleAndSavesOnEnd() {
        Save(0, 0, 0, 3, false);
        Assert.Contains("AdNetwork: banner shown", Run("frames 2"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("VEHICLE-03(Clone) active=True", Run("inspect VEHICLE-03(Clone)"));
        // Quitting hides the banner and saves the star just collected, which the rebuilt world
        // then shows as 1.
        Assert.Contains("AdNetwork: banner hidden", Run("trigger VEHICLE OnTriggerEnter Star2", "quit"));
        Runtime.Reset();
        Host.Build();
        Assert.Contains("Text starsText: 1", Run("frames 2", "screen"));
    }

    [Fact]
    public void VehicleButtonsRefuseInUseAndLockedAndSaveASwitch() {
        Save(0, 0, unlocked: 2);
        Assert.Contains("Text messageText: Vehicle in use", Run("frames 2", "click vehicleSelectionScript vehicleZero", "screen"));
        Assert.Contains("Text messageText: Unlock vehicle by getting 25 stars & 15KM", Run("frames 100", "click vehicleSelectionScript vehicleThree", "screen"));
        // After 100 frames the message text is cleared to an empty line.
        Assert.Contains("Text messageText: \n", Run("frames 100", "screen"));
        Assert.Contains("no object VEHICLE-00(Clone)", Run("click vehicleSelectionScript vehicleTwo", "inspect VEHICLE-00(Clone)"));
        Assert.Contains("VEHICLE-02(Clone) active=True", Run("inspect VEHICLE-02(Clone)"));
        // The switch to vehicle two is persisted as currentVehicle.
        Assert.Equal(2, PlayerPrefs.GetInt("currentVehicle", 0));
    }
}
