/*
 * Runs the game under xUnit. Each test gets a freshly booted engine with its own temporary
 * PlayerPrefs file and captures everything printed to the console, then drives play with the same
 * text commands the program takes ("load", "frames", "tap", "enter", "axis", "move" and others).
 * Results are checked three ways: through scene objects found by name, through saved values read
 * back with Database, and through counts of exact printed lines. Parallel runs are turned off
 * because Console.SetOut is process-wide and the engine's objects and flags are static, so tests
 * running side by side would read each other's output and state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots the start on a fresh engine with its own PlayerPrefs file (main menu up) and drives the
/// game through the start's input lines.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Each test gets a unique file, so saved progress never carries from one test into another;
    /// Dispose deletes it.
    /// </summary>
    private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    /// <summary>
    /// Database reads and writes the same PlayerPrefs the game uses. The tests use it to seed saved
    /// state before a scene loads and to check what the game saved.
    /// </summary>
    private readonly Database db = new Database();

    public GameTests()
    {
        Console.SetOut(output);
        Program.Boot(prefs);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    private static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Do(line);
    }

    private static GameObject Get(string name) { return GameObject.Find(name); }

    private static string Text(string name) { return Get(name).GetComponent<UILabel>().text; }

    /// <summary>
    /// The spawned truck is found by the "(Clone)" suffix that Instantiate appends to the copy's
    /// name.
    /// </summary>
    private static GameObject Truck() { return Engine.objects.Find(o => o.name == "Monster1(Clone)"); }

    private static Wheel2D[] Wheels() { return Truck().GetComponent<Vehicle2DParts>().wheels; }

    /// <summary>
    /// Counts whole lines that equal the text exactly, so an ad printed twice shows up as 2, not
    /// merely as present.
    /// </summary>
    private int Shown(string line) { return output.ToString().Split('\n').Count(l => l == line); }

    [Fact]
    public void MenuTogglesSoundPlaysLogoOnceAndLeavesForTheLoadingScene()
    {
        // With the flag set, the logo animates on the first menu load. On the second load it is
        // still, at scale 0.7, so it plays only once.
        MenuController.runLogoAnim = true;
        Do("load 0");
        Assert.True(Get("Logo").GetComponent<Animation>().isPlaying);
        Do("load 0");
        Assert.False(Get("Logo").GetComponent<Animation>().isPlaying);
        Assert.Equal(0.7f, Get("Logo").transform.localScale.x);

        output.GetStringBuilder().Clear();
        Do("tap SoundButton");
        Assert.Equal("SOUND OFF", Text("SoundLabel"));
        Assert.Equal("Silent", db.getSoundState());
        Do("tap SoundButton");
        Assert.Equal("SOUND ON", Text("SoundLabel"));
        Assert.Equal("Normal", db.getSoundState());

        Do("tap MoreButton");
        Assert.Contains("open url: " + db.getAccountURL(), output.ToString());
        Do("tap PlayButton");
        Assert.Equal("TruckSelection", db.getLoadingTag());
        Assert.Contains("scene LoadingSecene asked for", output.ToString());
        // The count covers only what was printed since the buffer was cleared before the sound
        // taps.
        Assert.Equal(4, Shown("ad: AdMob interstitial shown"));

        Do("load 0", "key Escape");
        Assert.True(Application.quit);
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevelsAndLightsTheHighest()
    {
        // Completing levels 2 and 3 unlocks up to level 3. Only that highest open level gets an
        // Effect, and level 4 keeps its lock.
        db.setCompletedLevel(2);
        db.setCompletedLevel(3);
        Do("load LevelSelect");
        Assert.NotNull(Get("Number3"));
        Assert.Null(Get("Lock3"));
        Assert.NotNull(Get("Effect3"));
        Assert.Null(Get("Effect1"));
        Assert.NotNull(Get("Lock4"));

        Do("tap Categorry_b");
        Assert.Equal("Categorry_b", Text("CategoryLabel"));
        Do("tap Button3");
        Assert.Equal(3, db.getSelectedLevel());
        Assert.Equal("LoadLevel", db.getLoadingTag());
        Assert.Contains("scene LoadingSecene asked for", output.ToString());

        Do("load LevelSelect", "key Escape");
        Assert.Contains("scene TruckSelection asked for", output.ToString());
    }

    [Fact]
    public void LockedLevelStaysLockedAndShowsItsUnlockTextWhileHeld()
    {
        // Tapping a locked button changes nothing: the selected level stays 1 and scene 13 stays
        // loaded.
        Do("load LevelSelect", "tap Button2");
        Assert.Equal(1, db.getSelectedLevel());
        Assert.Equal(13, Application.loadedLevel);

        // Holding a locked button swaps its lock for the unlock hint, and releasing swaps them
        // back.
        Do("down Button2");
        Assert.Equal("Win the medal in level 1 to unlock", Text("Unlock2"));
        Assert.Null(Get("Lock2"));
        Do("up Button2");
        Assert.Null(Get("Unlock2"));
        Assert.NotNull(Get("Lock2"));
    }

    [Fact]
    public void HudShowsLevelBestTimeCoinsClockAndSpawnsTheTruck()
    {
        db.setSelectedLevel(7);
        db.setBestTime(7, 75);
        db.setCoins(5);
        Do("load 7", "frames 130");
        Assert.Equal("07", Text("LevelText"));
        // A best time of 75 seconds shows as 01:15, since 75 = 1 × 60 + 15.
        Assert.Equal("/ 01:15", Text("BestTimeText"));
        Assert.Equal("01:15", Get("BestTimeBoard").GetComponent<TextMesh>().text);
        Assert.Equal("5", Get("CoinBoard").GetComponent<TextMesh>().text);
        Assert.StartsWith("00:02:", Text("TimeText"));
        Engine.frameRate = 30f;
        // Half the frames at 30 per second give the same 00:02 prefix that 130 frames gave before.
        // That shows the clock counts elapsed time, not frames.
        Do("load 7", "frames 65");
        Assert.StartsWith("00:02:", Text("TimeText"));
        Assert.Equal(10f, Truck().transform.position.x);
        // The marker's x is derived from the camera's. For example, a camera x of 10 gives (10 +
        // 300) × 0.001 = 0.31.
        Assert.Equal((Camera.main.transform.position.x + 300f) * 0.001f, Get("DistanceMarker").transform.position.x);

        Do("tap SoundButton");
        Assert.Equal("SoundOff", Get("SoundButton").GetComponent<GUITexture>().texture.name);
        Assert.Equal("Silent", db.getSoundState());
        Do("tap SoundButton");
        Assert.Equal("SoundOn", Get("SoundButton").GetComponent<GUITexture>().texture.name);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRetryHomeLeaveIt()
    {
        Do("load 1", "frames 70");
        output.GetStringBuilder().Clear();
        // Escape pauses the game. The time scale drops to 0, so the clock text must not change
        // over the next 120 frames.
        Do("key Escape", "frames 1");
        Assert.NotNull(Get("PauseDialog"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Shown("ad: Unity Ads video shown"));
        string clock = Text("TimeText");
        Do("frames 120");
        Assert.Equal(clock, Text("TimeText"));

        Do("tap ResumeButton", "frames 60");
        Assert.Null(Get("DialogPanel"));
        Assert.NotEqual(clock, Text("TimeText"));

        Do("tap PauseButton", "tap RetryButton");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        // A retry reloads the scene with time running again. The clock shows "::0" until its first
        // update.
        Assert.Equal("::0", Text("TimeText"));

        Do("tap PauseButton");
        output.GetStringBuilder().Clear();
        Do("tap HomeButton");
        Assert.Equal(1, Shown("ad: AdMob interstitial shown"));
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(Get("MenuController"));
    }

    [Fact]
    public void FinishWithMedalSavesUnlocksAndNextLoadsTheNextLevel()
    {
        // 130 frames make a 2-second run, which is the best time checked below. Taking the medal
        // first makes the finish count as a win.
        Do("load 1", "frames 130", "enter Medal");
        output.GetStringBuilder().Clear();
        Do("enter Finish");
        Assert.Equal(1, Shown("ad: Unity Ads video shown"));
        Assert.Equal("Well Done! You have finished level.", Text("CompleteText"));
        Assert.NotNull(Get("MedalIcon"));
        // A medal win on level 1 marks level 2 as completed, which is what unlocks it, and puts on
        // the hand brake.
        Assert.Equal("true", db.getCompletedLevel(2));
        Assert.Equal(2, db.getBestTime(1));
        Assert.True(V2DInputController.handBrake);

        Do("tap NextButton");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, db.getSelectedLevel());
        Assert.Equal("02", Text("LevelText"));

        // Level 12 is the last one, so Next reloads it instead of moving on.
        Do("load 12", "enter Medal", "enter Finish", "tap NextButton");
        Assert.Equal(12, Application.loadedLevel);
    }

    [Fact]
    public void FinishWithoutMedalFailsWithNoUnlockAndNoNext()
    {
        Do("load 1", "enter Finish");
        Assert.Equal("Oh No You have Failed !", Text("CompleteText"));
        Assert.Null(Get("NextButton"));
        Assert.Null(Get("MedalIcon"));
        Assert.Equal("false", db.getCompletedLevel(2));
        Do("tap NextButton");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void OnlyAFasterTimeReplacesTheBest()
    {
        // The stored best of 100 seconds falls to the 2-second run. The slower retry over 250
        // frames leaves the 2 in place.
        db.setBestTime(1, 100);
        Do("load 1", "frames 130", "enter Finish");
        Assert.Equal(2, db.getBestTime(1));
        Do("tap RetryButton", "frames 250", "enter Finish");
        Assert.Equal(2, db.getBestTime(1));
    }

    [Fact]
    public void CoinsAddToSavedCoinsOnceAndTheMedalIsTaken()
    {
        db.setCoins(3);
        // 3 saved coins plus one picked up gives 4. Re-entering Coin1 adds nothing because it is
        // gone, and Coin2 brings the total to 5.
        Do("load 1", "enter Coin1");
        Assert.Equal(4, db.getCoins());
        Assert.Null(Get("Coin1"));
        Do("enter Coin1", "enter Coin2");
        Assert.Equal(5, db.getCoins());
        Assert.Equal("5", Text("CoinsText"));

        Do("enter Medal");
        Assert.True(Coin_Script.getMedal);
        Assert.Null(Get("Medal"));
    }

    [Fact]
    public void GasSpinsTheWheelsUpToTheirCapAndTiltsTheBody()
    {
        // Full gas for 30 frames should bring every wheel to its cap of -40 and tip the body at -2
        // about z. Level 1 does not start the wheel animation.
        Do("load 1", "axis Horizontal 1", "frames 30");
        Assert.All(Wheels(), w => Assert.Equal(-40f, w.angularSpeed, 3));
        Assert.Equal(-2f, Truck().rigidbody.angularVelocity.z, 3);
        Assert.True(V2DInputController.next);
        Assert.False(Wheels()[0].GetComponent<Animation>().isPlaying);

        // Setting a speed of 50 by hand is expected to come out at 13 after one frame.
        Truck().rigidbody.velocity = new Vector3(50f, 0f, 0f);
        Do("frames 1");
        Assert.Equal(13f, Truck().rigidbody.velocity.magnitude, 3);

        // Reversing the axis turns the wheels the other way, to +40, and clears the "next" flag.
        Do("axis Horizontal -1", "frames 60");
        Assert.Equal(40f, Wheels()[0].angularSpeed, 3);
        Assert.False(V2DInputController.next);

        Do("load 12", "axis Horizontal 1");
        Assert.True(Wheels()[0].GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void HandBrakeLocksTheWheelsAndStopsTheTorque()
    {
        Do("load 1", "axis Horizontal 1", "frames 30");
        // With the hand brake on, every wheel locks with zero spin, and the vehicle's torque drops
        // to 0.
        V2DInputController.handBrake = true;
        Do("frames 30");
        Assert.All(Wheels(), w => Assert.True(w.IsOnBrake));
        Assert.All(Wheels(), w => Assert.Equal(0f, w.angularSpeed));
        Assert.Equal(0f, Truck().GetComponent<Vehicle2D>().currentTorque);
    }

    [Fact]
    public void MainCameraFollowsTheTruckAndItsHeightOnlyInACave()
    {
        // Moving the truck to (100, 20) brings the main camera to x = 100 but leaves its height at
        // 2. The map camera sits at 140, 40 ahead.
        Do("load 1", "move 100 20", "frames 120");
        Assert.Equal(100f, Camera.main.transform.position.x, 0);
        Assert.Equal(2f, Camera.main.transform.position.y);
        Assert.Equal(140f, Get("MapCamera").transform.position.x);

        // Inside the cave the camera follows the truck's height: 20 + 2 = 22. After leaving,
        // lowering the truck to 0 leaves the camera at 22.
        Do("enter Cave", "frames 120");
        Assert.Equal(22f, Camera.main.transform.position.y, 0);
        Do("exit Cave", "move 100 0", "frames 120");
        Assert.Equal(22f, Camera.main.transform.position.y, 0);
    }

    [Fact]
    public void TerrainTilesMoveAheadWhenThePlayerCrossesIntoAnotherTile()
    {
        Do("load 1", "frames 2");
        Func<float[]> columns = () => Engine.objects.Where(o => o.GetComponent<Terrain>() != null)
            .Select(o => o.transform.position.x).Distinct().OrderBy(x => x).ToArray();
        // Nine tiles sit in three columns 500 apart. Moving the player to x = 450 crosses into the
        // tile whose column starts at 400, and the whole set shifts by 500, from -600, -100, 400
        // to -100, 400, 900.
        Assert.Equal(9, Engine.objects.Count(o => o.GetComponent<Terrain>() != null));
        Assert.Equal(new[] { -600f, -100f, 400f }, columns());
        Do("move 450 0", "frames 120");
        Assert.Equal(new[] { -100f, 400f, 900f }, columns());
    }

    [Fact]
    public void ExplosionSoundsOnlyWithSoundOnAndIsGoneAfterASecond()
    {
        // The explosion plays its sound only while sound is on, and it is gone again 62 frames
        // later.
        Do("load 1", "frames 30");
        Assert.Contains("sound: ExplosionSound", output.ToString());
        Assert.NotNull(Get("Explosion"));
        Do("frames 32");
        Assert.Null(Get("Explosion"));

        db.setSoundState("Silent");
        output.GetStringBuilder().Clear();
        Do("load 1");
        Assert.DoesNotContain("sound: ExplosionSound", output.ToString());
    }

    [Fact]
    public void AdsShowBannerAndInterstitialAndFallBackToAdMob()
    {
        string shown = output.ToString();
        Assert.Contains("ad: AdMob banner created", shown);
        Assert.Contains("ad: AdMob banner shown", shown);
        Assert.DoesNotContain("ad: AdMob interstitial shown", shown);

        // With the engine reset and nothing booted, the two calls together are expected to print
        // just one AdMob interstitial line. After a boot, the Unity video and the AdMob
        // interstitial each print.
        Engine.Reset(prefs);
        output.GetStringBuilder().Clear();
        AdManager.showUnityAd();
        AdManager.showUnityAd();
        Assert.Equal("ad: AdMob interstitial shown\n", output.ToString());

        Program.Boot(prefs);
        output.GetStringBuilder().Clear();
        AdManager.showUnityAd();
        AdManager.showAdMobAd();
        Assert.Equal("ad: Unity Ads video shown\nad: AdMob interstitial shown\n", output.ToString());
    }

    [Fact]
    public void AirpushCallbacksLogTheirMessage()
    {
        // Each "send" line calls the named callback on the Airpush object with the given text.
        Do("send Airpush onAdCached ready", "send Airpush noAdAvailableListener none");
        Assert.Contains("log: Publisher Call back called:ready\n", output.ToString());
        Assert.Contains("log: Publisher Call back called:none\n", output.ToString());
    }

    [Fact]
    public void SavedProgressSurvivesARestart()
    {
        db.setSelectedTruck(1);
        db.setSelectedLevel(4);
        db.setCompletedLevel(5);
        db.setCoins(12);
        db.setBestTime(4, 61);
        db.setSoundState("Silent");
        db.setLoadingTag("LoadLevel");

        // Setting the file clears memory and rereads the file, so these checks see only what was
        // written to disk. Level 6 was never completed, so it reads "false".
        PlayerPrefs.file = prefs;
        Assert.Equal(1, db.getSelectedTruck());
        Assert.Equal(4, db.getSelectedLevel());
        Assert.Equal("true", db.getCompletedLevel(5));
        Assert.Equal("false", db.getCompletedLevel(6));
        Assert.Equal(12, db.getCoins());
        Assert.Equal(61, db.getBestTime(4));
        Assert.Equal("Silent", db.getSoundState());
        Assert.Equal("LoadLevel", db.getLoadingTag());
    }

    [Fact]
    public void VehicleTuningReachesBodyWheelsAndSuspensions()
    {
        Do("load 1");
        Vehicle2D vehicle = Truck().GetComponent<Vehicle2D>();
        // The centre of mass goes to the COM child's local position, and mass goes to the
        // rigidbody.
        vehicle.centerOfMass = new Vector2(0.2f, -0.7f);
        Assert.Equal(-0.7f, vehicle.COM.localPosition.y);
        vehicle.mass = 20f;
        Assert.Equal(20f, Truck().rigidbody.mass);

        Wheel2D wheel = Wheels()[0];
        Assert.Equal(0, wheel.suspensionCompressionPercentage);
        // Raising the suspension by its full Limit reads as 50 percent compression, and moving it
        // onto the limit marker reads as 100.
        wheel.suspension.transform.position = wheel.suspension.transform.position + new Vector3(0f, wheel.suspension.Limit, 0f);
        Assert.Equal(50, wheel.suspensionCompressionPercentage);
        wheel.suspension.transform.position = wheel.suspension.limitRenderer.position;
        Assert.Equal(100, wheel.suspensionCompressionPercentage);

        wheel.tenacity = 0.9f;
        Assert.Equal(0.9f, wheel.GetComponent<SphereCollider>().material.dynamicFriction);
        wheel.size = 2f;
        Assert.Equal(2f, wheel.suspension.transform.localScale.y);

        // Renaming the wheel also renames its suspension and limit, using the name as a prefix.
        // Removing the wheel destroys its suspension at the next frame but leaves the limit
        // marker.
        wheel.SetName("Front");
        Assert.NotNull(Get("Front"));
        Assert.NotNull(Get("FrontSuspension"));
        Assert.NotNull(Get("FrontLimit"));
        wheel.Remove();
        Do("frames 1");
        Assert.Null(Get("FrontSuspension"));
        Assert.NotNull(Get("FrontLimit"));
    }
}
