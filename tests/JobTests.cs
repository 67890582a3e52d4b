/*
 * Each fact plays one feature end to end through the Play helpers. Fresh resets the host and loads
 * a scene without running a frame, so each test runs frames before it reads state that start code
 * sets up. Clicks and swipes run frames of their own, so the frame counts written here come on top
 * of those. Checks read what is drawn (Shown), how many log lines contain a text (Printed), and
 * component fields found by tag. Tests never run in parallel because they share one static world.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

/// <summary>One test a job of ../shared/DESIGN.md, driven from the start's scenes.</summary>
public class JobTests
{
    [Fact]
    public void TitlePlayShowsLoadingPercentageThenGarage()
    {
        Fresh();
        // One frame lets the title's start code run, and the ad service must report initialising
        // exactly once.
        Frames();
        Assert.Equal(1, Printed("Unity Ads: initialised"));
        Click("Play");
        // Click has already run two frames, and at that point the loading view draws 30%.
        Assert.Contains("label   30%", Shown);
        Frames(2);
        Assert.Equal("garage", Application.loadedLevelName);
    }

    [Fact]
    public void GarageTogglesLeaderboardsAndCoinCounter()
    {
        Fresh();
        // Coins are stored before the garage loads so that its counter reads them on start.
        PlayerPrefs.SetInt("coins", 120);
        ToGarage();
        // The space after 120 makes the match exact, so a label of 1200 would fail it.
        Assert.Contains("label   120 ", Shown);
        Click("Musiconoff");
        // The extra frame after each toggle lets the components that watch the settings react.
        Frames();
        Assert.Equal(1, Printed("audio: stop levelmusic"));
        Click("Shadowonoff");
        Frames();
        Assert.Equal(LightShadows.None, GameObject.Find("Directional light").GetComponent<Light>().shadows);
        Click("Soundonoff");
        Assert.False(Find<Settings>("Settings").soundon);
        Click("Leaderboards");
        Assert.Equal(1, Printed("Leaderboards:"));
    }

    [Fact]
    public void GarageStartAdOncePerTimerInterval()
    {
        Fresh();
        Find<AdTimer>("AdTimer").showinterval = 1;
        ToGarage();
        // With an interval of 1, sixty frames in the garage show exactly one start ad.
        Frames(60);
        Assert.Equal(1, Printed("Unity Ads: showing defaultVideoAndPictureZone"));
        Host.Load("garage");
        Frames(20);
        // Twenty frames in the reloaded garage add no ad, so a reload alone does not trigger one.
        // Sixty frames after the reload bring the second ad.
        Assert.Equal(1, Printed("Unity Ads: showing defaultVideoAndPictureZone"));
        Frames(40);
        Assert.Equal(2, Printed("Unity Ads: showing defaultVideoAndPictureZone"));
    }

    [Fact]
    public void LevelSelectShowsBestTimeAndStartsWithCentreTap()
    {
        Fresh();
        PlayerPrefs.SetFloat("level02", 61.5f);
        ToGarage();
        // The stored 61.5 s prints as minutes, seconds and milliseconds: 1 min, 1 s, 500 ms gives
        // 01:01:500.
        Assert.Contains("Level02/TimeText: 01:01:500", Shown);
        Click("Play");
        // Dragging 160 px to the left moves the selection from level01 to level02, and the 5 px
        // drag that follows counts as a tap that starts it.
        Swipe(800, 640);
        Swipe(640, 645);
        Frames(5);
        Assert.Equal("level02", Application.loadedLevelName);
    }

    [Fact]
    public void CarSelectBuysWithCoinsAndCarThreeEndsAds()
    {
        Fresh();
        // 15000 is exactly the two coin prices, 5000 and 10000, so both buys leave zero coins.
        PlayerPrefs.SetInt("coins", 15000);
        ToGarage();
        Click("Carselect");
        Click("Right");
        Click("BuywCoins1");
        Click("Right");
        Click("BuywCoins2");
        Assert.Equal(0, Find<coinscomp>("Coins").coins);
        Assert.Equal(5, PlayerPrefs.GetInt("car02"));
        // A bought car is stored as 5 under its carNN key.
        Assert.Equal(5, PlayerPrefs.GetInt("car03"));
        Assert.True(Find<Purchases>("Settings").purchased);
        // Buying the third car sets purchased, and the banner is destroyed in the same step.
        Assert.Equal(1, Printed("AdMob banner YOUR_ADMOB_BANNER_AD_UNIT_ID: destroyed"));
        Click("Garage");
        // currentcar is zero-based, so 2 is the third car, and only that model stays active.
        Assert.Equal(2, Find<Settings>("Settings").currentcar);
        Assert.Equal(new[] { false, false, true }, Camera.main.GetComponent<GUI_garage>().CarModels.Select(m => m.activeSelf));
        Assert.Contains("render  carmodel03: carmodel03", Shown);
        ToLevel();
        // Exactly one Player render line proves that the level activates only the chosen car.
        Assert.Equal(1, Shown.Split('\n').Count(l => l.StartsWith("render  Player/")));
        Assert.Contains("render  Player/car03: car03", Shown);
    }

    [Fact]
    public void StoreRefusesAndRestoreReports()
    {
        Fresh();
        ToGarage();
        Click("Carselect");
        Click("Right");
        Click("Buy1");
        // Without a test allowance the store refuses the buy, and only the failure is logged.
        Assert.Equal(1, Printed("Purchase failed: 1050475574"));
        Assert.Equal(0, PlayerPrefs.GetInt("car02"));
        // A refused car keeps the default placard material, and its stored value stays 0.
        Assert.Contains("render  carplacard02: cardefmat", Shown);
        Find<Unibillmanage>("Unibill").RestoreTransactions();
        Assert.Equal(1, Printed("Transactions restored."));
        // Restoring reports completion but replays no purchase, because none succeeded.
        Assert.Equal(0, Printed("Purchase OK"));
    }

    [Fact]
    public void SteeringSelectChoosesAMode()
    {
        Fresh();
        ToGarage();
        Click("SteerSetup");
        Click("Right");
        Click("Right");
        Click("Garage");
        // Two Right clicks move the steering choice to mode 2, and leaving shows the garage's Play
        // button again.
        Assert.Equal(2, Find<Settings>("Settings").currentcontrol);
        Assert.Contains("button  Play", Shown);
    }

    [Fact]
    public void RewardedVideoPaysOnlyWhenFinished()
    {
        Fresh();
        ToGarage();
        Click("GetCoins");
        // A finished rewarded video pays 50 and stores the new total at once.
        Assert.Equal(50, Find<coinscomp>("Coins").coins);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Advertisement.NextResult = ShowResult.Skipped;
        Click("GetCoins");
        // A skipped video pays nothing and logs "Cheater" instead.
        Assert.Equal(50, Find<coinscomp>("Coins").coins);
        Assert.Equal(1, Printed("Cheater"));
    }

    [Fact]
    public void RaceFromStartLineToWinPanel()
    {
        Fresh();
        ToGarage();
        // ToLevel(3) clicks Right twice in the level menu before Play.
        ToLevel(3);
        Assert.Contains("TIME: 00:00:000", Shown);
        DriveToFinish();
        Assert.Contains("NEW RECORD: 00:03:", Shown);
        float saved = PlayerPrefs.GetFloat("level03");
        // A first run has no stored time, so the run is a record and is saved, somewhere between 3
        // and 4 seconds.
        Assert.InRange(saved, 3f, 4f);
        Frames();
        Assert.Equal(100, Find<coinscomp>("Coins").coins);
        // The leaderboard gets whole milliseconds, so a saved 3.25 s would be logged as 3250.
        Assert.Equal(1, Printed("Time added to Track: 3 Time:" + (long)(saved * 1000)));
        Host.Touch(1200, 650);
        Frames(750);
        Host.Release();
        // Holding the pedal for 750 frames after the win leaves the car at rest and never reports
        // that it left the level.
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Player").GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, Printed("Player left"));
        Click("Next");
        Assert.Equal("level04", Application.loadedLevelName);
    }

    [Fact]
    public void FinishCoinsWithSoundOff()
    {
        Fresh();
        ToGarage();
        Click("Soundonoff");
        ToLevel();
        DriveToFinish();
        Frames();
        // Turning sound off does not stop the record payout of 100 coins.
        Assert.Equal(100, Find<coinscomp>("Coins").coins);
    }

    [Fact]
    public void LevelWithoutTheTitlesObjectsWinsAndLeaves()
    {
        // level01 is loaded without the objects the title creates, and the win must still log no
        // error.
        Fresh("level01");
        Frames();
        DriveToFinish();
        Assert.Contains("button  Next", Shown);
        Assert.Equal(0, Printed("ERROR"));
        Click("Retry");
        Click("Pause");
        Click("Garage");
        Assert.Equal("garage", Application.loadedLevelName);
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        Fresh();
        // The title runs one frame first so that its objects exist before the level loads.
        Frames();
        Host.Load("level01");
        Host.Touch(1200, 650);
        Frames(30);
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        string frozen = Host.Draws.First(d => d.text.StartsWith("TIME")).text;
        Frames(20);
        // With timeScale at 0, the drawn time stays the same across twenty frames.
        Assert.Equal(frozen, Host.Draws.First(d => d.text.StartsWith("TIME")).text);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Click("Pause");
        Click("Retry");
        // Retry from the pause menu restores timeScale to 1, and the restarted race shows a zeroed
        // timer.
        Assert.Equal(1, Time.timeScale);
        Frames();
        Assert.Contains("TIME: 00:00:000", Shown);
        Click("Pause");
        Click("Garage");
        Assert.Equal("garage", Application.loadedLevelName);
    }

    [Fact]
    public void LeavingTheLevelLimitShowsFailMenu()
    {
        Fresh();
        Frames();
        Host.Load("level01");
        Host.Touch(1200, 650);
        Frames(90);
        // The finger leaves the pedal for 25 frames and comes back. After the release, 300 frames
        // let the car end up outside the level limit.
        Host.Move(400, 650);
        Frames(25);
        Host.Move(1200, 650);
        Frames(80);
        Host.Release();
        Frames(300);
        Assert.True(Camera.main.GetComponent<GUI_ingame>().failed);
        Assert.Contains("button  Retry", Shown);
        Assert.DoesNotContain("Next", Shown);
        Assert.DoesNotContain("RECORD", Shown);
        Assert.Equal(1, Printed("Player left"));
        Assert.Equal(0, Printed("Time added"));
        // A failed run shows no Next or record, adds no time and pays no coins.
        Assert.Equal(0, Find<coinscomp>("Coins").coins);
        Click("Retry");
        Assert.Equal("level01", Application.loadedLevelName);
        // Retry reloads the same level with failed cleared.
        Assert.False(Camera.main.GetComponent<GUI_ingame>().failed);
    }

    [Fact]
    public void LevelStartAdAndBannerFollowTheRace()
    {
        Fresh();
        Frames();
        // Setting timetoshow before the load makes the level show its start ad.
        Find<AdTimer>("AdTimer").timetoshow = true;
        Host.Load("level01");
        Host.Touch(1200, 650);
        Frames(50);
        Host.Release();
        Assert.Equal(1, Printed("Unity Ads: showing defaultVideoAndPictureZone"));
        Frames(400);
        // After 400 more frames the banner has been hidden once, and pressing q shows it again.
        Assert.Equal(1, Printed("banner YOUR_ADMOB_BANNER_AD_UNIT_ID: hidden"));
        Host.Key("q");
        Frames(2);
        Assert.Equal(1, Printed("banner YOUR_ADMOB_BANNER_AD_UNIT_ID: shown"));
    }

    [Fact]
    public void MusicFollowsSceneAndToggle()
    {
        Fresh();
        Frames();
        // The same AudioSource is read after each load, so the Music object survives scene
        // changes.
        var source = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.Equal("titlemusic", source.clip.name);
        Host.Load("level21");
        Frames();
        Assert.Equal("levelmusic", source.clip.name);
        Host.Load("level22");
        Frames();
        Assert.True(source.isPlaying);
        // level22 switches back to title music while level21 plays level music.
        Assert.Equal("titlemusic", source.clip.name);
        Find<Settings>("Settings").musicon = false;
        Frames();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void LevelShowsChosenCarAndWheelsSkidWhenBraking()
    {
        Fresh();
        Frames();
        Find<Settings>("Settings").currentcar = 1;
        Host.Load("level01");
        // The car choice is checked right after the load, with no frame run, so it is applied
        // while the level loads.
        Assert.Equal(new[] { false, true, false }, Find<CarSetup>("Player").CarModels.Select(m => m.activeSelf));
        var wheel = GameObject.Find("WheelFL").GetComponent<WheelInfo>();
        Host.Touch(1200, 650);
        Frames(60);
        Assert.InRange(wheel.skidcalc, 0, 0.05f);
        Host.Move(1100, 650);
        Frames(20);
        // Holding the pedal keeps skidcalc at 0.05 or below. Moving the finger to x 1100 for 20
        // frames, the braking case, pushes it above 0.5.
        Assert.True(wheel.skidcalc > 0.5f, "skid " + wheel.skidcalc);
    }

    [Fact]
    public void SwipeTestSceneReportsSwipesButtonsAndPreload()
    {
        Fresh("testscene");
        Swipe(100, 400);
        Assert.Contains("guiSwipe: Swipe Right", Shown);
        Swipe(400, 100);
        Assert.Contains("guiSwipe: Swipe Left", Shown);
        Host.Touch(300, 600);
        Frames();
        Host.Move(320, 100);
        Frames();
        Host.Release();
        Frames();
        // A mostly upward drag, with y going from 600 to 100, is reported as a jump.
        Assert.Contains("guiSwipe: Swipe Jump", Shown);
        // The test scene draws four touch textures.
        Assert.Equal(4, Host.Draws.Count(d => d.kind == "texture" && d.text.StartsWith("touch")));
        Host.Key("space");
        Frames(4);
        // Space starts a preload that draws 90% after four frames and reaches level02 two frames
        // later.
        Assert.Contains("label   90%", Shown);
        Frames(2);
        Assert.Equal("level02", Application.loadedLevelName);
    }

    [Fact]
    public void CallsOfferedToOtherCode()
    {
        Fresh();
        Frames();
        var coins = Find<coinscomp>("Coins");
        coins.AddCoins(30);
        coins.DecCoins(10);
        // 30 added and 10 taken away leaves 20, and the result is stored at once.
        Assert.Equal(20, PlayerPrefs.GetInt("coins"));
        coins.SetCoins(7);
        coins.AddCoins(1);
        // SetCoins(7) followed by AddCoins(1) stores 8, and GetCoins reads the same 8 back.
        Assert.Equal(8, PlayerPrefs.GetInt("coins"));
        coins.GetCoins();
        Assert.Equal(8, coins.coins);
        LoadingScreen.show();
        Assert.Contains("overlay LoadingScreen: texture", Shown);
        Frames();
        // The loading overlay lasts only until the next frame.
        Assert.DoesNotContain("overlay", Shown);
        Find<LeaderBoards>("LeaderBoards").AddTime(4321, 5);
        Find<LeaderBoards>("LeaderBoards").ShowLeaderboards();
        // AddTime takes the time first and the track number second, and the time is reported under
        // track 05.
        Assert.Equal(1, Printed("LEADERBOARD_ID_05: 4321"));
        ToGarage();
        Find<playerstats>("PlayerStats").DeleteStats();
        // DeleteStats clears the stored coins.
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
    }
}
