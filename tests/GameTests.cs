/*
 * Plays the whole game through xUnit, one fresh scene per test. Moves and waits go as text to
 * Game.Play, then each test checks which windows under the UI root are active, where the bike is,
 * what PlayerPrefs holds and which lines were written to the console. Console output is redirected
 * into a StringWriter for the test's lifetime so Count can assert on logged events such as
 * interstitial shows and opened addresses. Tests share Instance singletons, PlayerPrefs,
 * Console.Out and settings like SystemInfo.supportsImageEffects, which is why parallel runs are
 * disabled for the assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the start's scene, built anew with saved progress cleared, by the player's moves.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects every console line from construction on, so counts include anything logged while
    /// the scene was built and are cumulative over the whole test.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Console.Out as it was before this test, put back in Dispose so later tests and the runner do
    /// not keep writing into this test's log.
    /// </summary>
    readonly TextWriter console = Console.Out;

    /// <summary>
    /// xUnit makes a new instance per test, so this runs before each one. Capture comes first so
    /// start-up logging is caught, and PlayerPrefs is cleared before building so no progress leaks
    /// in from an earlier test.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        NewGame();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// Runs one frame after building so start-up code has run and the main menu is up before the
    /// first move. Tests that set SavedLevel call this again so a new scene reads the value.
    /// </summary>
    static void NewGame()
    {
        Game.BuildScene();
        Engine.Frame(Game.FrameTime);
    }

    /// <summary>
    /// Moves used below take the forms "Type.Method", "Type.Method arg", "wait seconds" and "key
    /// Name"; carrying them out is left to Game.Play.
    /// </summary>
    static void Play(params string[] moves)
    {
        foreach (string move in moves) Game.Play(move);
    }

    /// <summary>
    /// Level numbers here count from 1, as on the list labels, while LevelsList and LevelPoint
    /// count from 0, so StartLevel(1) pairs with LevelPoint(0, …).
    /// </summary>
    static void StartLevel(int n)
    {
        Play("WndMainMenu.StartClicked", "LevelListLevelClick.LevelSelectedClick " + n);
    }

    /// <summary>
    /// Joins the names of the UI root's direct children whose own active flag is set, in child
    /// order; with the quit dialog open over the menu this gives "MainMenu PreClose".
    /// </summary>
    static string Shown()
    {
        return string.Join(" ", UIRootCtrl.Instance.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
    }

    /// <summary>
    /// Read anew on each use because a level load may change the instance; the last-level test
    /// compares two reads.
    /// </summary>
    static Motorcycle_Controller Bike { get { return Motorcycle_Controller.Instance; } }

    /// <summary>
    /// Returns world positions, so any parent offsets are already added in.
    /// </summary>
    static Vector3 LevelPoint(int level, bool finish)
    {
        OneLevel one = LevelCtrl.Instance.LevelsList[level];
        return (finish ? one.FinishPlayerPoint : one.StartPlayerPoint).position;
    }

    /// <summary>
    /// Counts whole-line matches after trimming trailing whitespace, which also drops a '\r'; a
    /// line that merely contains the text is not counted.
    /// </summary>
    int Count(string line)
    {
        return log.ToString().Split('\n').Count(l => l.TrimEnd() == line);
    }

    /// <summary>
    /// Returns as soon as play stops, before the end-of-level delay has shown any window; callers
    /// wait about one second for that.
    /// </summary>
    static void WinLevel()
    {
        Play("WndGameplay.AcceleratePressed");
        while (LevelCtrl.Instance.IsNowPlaying()) Engine.Frame(Game.FrameTime);
    }

    // Select level, Main menu and More games of a level-end window, each from the window shown anew.
    void CheckLeaveButtons(string wnd, Action show)
    {
        // More games leaves the window in place, so the same window is used for the next button;
        // the count of 1 assumes nothing was opened earlier in the test.
        Play(wnd + ".MoreGamesClicked");
        Assert.Equal(1, Count("Application.OpenURL https://games.example/more"));
        Play(wnd + ".SelectLevelClicked");
        Assert.Equal("LevelSelect", Shown());
        // Leaving hid the window, so it is shown again before the next button is tried.
        show();
        Play(wnd + ".MainMenuClicked");
        Assert.Equal("MainMenu", Shown());
        show();
    }

    [Fact]
    public void StartOpensMainMenuWithMenuMusic()
    {
        Assert.Equal("MainMenu", Shown());
        Assert.True(SoundCtrl.Instance.MenuMusic.isPlaying);
        Assert.False(SoundCtrl.Instance.GameMusic.isPlaying);
    }

    [Fact]
    public void StartGoesToLevelSelectAndBackReturns()
    {
        Play("WndMainMenu.StartClicked");
        Assert.Equal("LevelSelect", Shown());
        Play("LevelSelectWnd.BackPressed");
        Assert.Equal("MainMenu", Shown());
    }

    [Fact]
    public void LevelSelectListsLevelsAndLocksThoseBeyondProgress()
    {
        Play("WndMainMenu.StartClicked");
        // With progress cleared only level 1 is open: its blocked sprite is off and its button
        // enabled, while levels 2 and 3 are the reverse.
        var items = Engine.Showing(typeof(GridItemSetuper)).Cast<GridItemSetuper>().ToList();
        Assert.Equal(new[] { "1", "2", "3" }, items.Select(i => i.LevelNumLabel.text));
        Assert.Equal(new[] { false, true, true }, items.Select(i => i.BlockedSprite.activeSelf));
        Assert.Equal(new[] { true, false, false }, items.Select(i => i.ButtonToLoadLevel.enabled));
        Assert.False(AdMob_Manager.Instance.BannerShowing);
        // A locked level ignores the click: the list stays and no level starts.
        Play("LevelListLevelClick.LevelSelectedClick 2");
        Assert.Equal("LevelSelect", Shown());
        Assert.False(LevelCtrl.Instance.IsNowPlaying());
    }

    [Fact]
    public void PickingALevelLoadsIt()
    {
        StartLevel(1);
        Assert.Equal("GamePlay", Shown());
        Assert.Equal("1", LevelCtrl.Instance.CurrentLevelTextGUI.text);
        Assert.Equal(LevelPoint(0, false), Bike.transform.position);
        // In the yaw convention of Transform.LookAt, atan2(dx, dz), a yaw of 90 faces along +x,
        // the direction the ride advances.
        Assert.Equal(90f, Bike.transform.eulerAngles.y);
        Assert.Equal(LevelPoint(0, true), Engine.Showing(typeof(FinishLineListener)).Single().transform.position);
        Assert.True(SoundCtrl.Instance.GameMusic.isPlaying);
        Assert.True(AdMob_Manager.Instance.BannerLoaded && AdMob_Manager.Instance.BannerShowing);
        // One interstitial per level load; later tests count on top of this one.
        Assert.Equal(1, Count("AdMob: show interstitial"));
    }

    [Fact]
    public void RidingControlsMoveTheBikeAndTheCameraFollows()
    {
        StartLevel(1);
        Play("WndGameplay.AcceleratePressed", "wait 1", "WndGameplay.AcelerateReleased");
        float x = Bike.transform.position.x;
        Assert.True(x > 1f);
        Assert.Same(Bike.transform, CameraFollow2D.Instance.target);
        // The camera follows a bike that has moved to positive x, so its yaw toward it is above
        // zero.
        Assert.True(CameraFollow2D.Instance.transform.eulerAngles.y > 0f);
        Assert.True(CameraFollow2D.Instance.transform.position.x > 0f);
        Play("WndGameplay.BrakePressed", "wait 1");
        x = Bike.transform.position.x;
        // After a second of braking the bike has stopped, so a further second leaves x unchanged.
        Play("wait 1", "WndGameplay.BrakeReleased");
        Assert.Equal(x, Bike.transform.position.x);
        Play("WndGameplay.TorqLeftPressed", "wait 0.5", "WndGameplay.TorqLeftReleased");
        Assert.True(Bike.transform.eulerAngles.z > 10f);
        // Leaning right twice as long as the left lean carries the tilt past zero into negative z.
        Play("WndGameplay.TorqRightPressed", "wait 1", "WndGameplay.TorqRightReleased");
        Assert.True(Bike.transform.eulerAngles.z < -10f);
        Play("WndGameplay.JumpPressed", "wait 0.2", "WndGameplay.JumpReleased");
        Assert.True(Bike.transform.position.y > 0.5f);
        Play("wait 1");
        // A second after the jump the bike is back on the ground at y 0.
        Assert.Equal(0f, Bike.transform.position.y);
    }

    [Fact]
    public void ReachingTheFinishWinsAndUnlocksTheNextLevel()
    {
        StartLevel(1);
        WinLevel();
        // SavedLevel holds the zero-based index of the furthest open level: 0 with nothing saved,
        // 1 after winning level 1, which opens LevelsList[1].
        Assert.Equal(1, PlayerPrefs.GetInt("SavedLevel"));
        Assert.False(LevelCtrl.Instance.LevelsList[1].IsBlocked);
        // The win window waits a second after play ends: still gameplay at 0.9 s, the win window
        // at 1.0 s.
        Play("wait 0.9");
        Assert.Equal("GamePlay", Shown());
        Play("wait 0.1");
        Assert.Equal("LevelWin", Shown());
    }

    [Fact]
    public void LevelWinWindowButtons()
    {
        StartLevel(1);
        WinLevel();
        Play("wait 1");
        // The method group lets CheckLeaveButtons reopen the win window between buttons.
        CheckLeaveButtons("WndLevelWin", UIRootCtrl.Instance.ShowLevelWinWnd);
        Play("WndLevelWin.NextLevelClicked");
        Assert.Equal("GamePlay", Shown());
        Assert.Equal("2", LevelCtrl.Instance.CurrentLevelTextGUI.text);
        Assert.Equal(LevelPoint(1, false), Bike.transform.position);
        // Loading level 2 is the second load, hence the second interstitial.
        Assert.Equal(2, Count("AdMob: show interstitial"));
    }

    [Fact]
    public void LeaningTooFarCrashesAndFailsTheLevel()
    {
        StartLevel(1);
        // A two-second right lean ends play at once, but the fail window only appears after the
        // delay, by four seconds.
        Play("WndGameplay.TorqRightPressed", "wait 2");
        Assert.False(LevelCtrl.Instance.IsNowPlaying());
        Assert.Equal("GamePlay", Shown());
        Play("wait 2");
        Assert.Equal("LevelFail", Shown());
    }

    [Fact]
    public void LevelFailWindowButtons()
    {
        StartLevel(1);
        Play("WndGameplay.TorqLeftPressed", "wait 4");
        CheckLeaveButtons("WndLevelFail", UIRootCtrl.Instance.ShowLevelFailWnd);
        Play("WndLevelFail.RestartClicked");
        Assert.Equal("GamePlay", Shown());
        Assert.True(LevelCtrl.Instance.IsNowPlaying());
        Assert.Equal(LevelPoint(0, false), Bike.transform.position);
        // Restart puts back both the start point and a zero tilt.
        Assert.Equal(0f, Bike.transform.eulerAngles.z);
    }

    [Fact]
    public void ResetRestartsTheLevelWithAnInterstitialEveryFifthTime()
    {
        StartLevel(1);
        Play("WndGameplay.AcceleratePressed", "wait 1", "WndGameplay.ResetPressed");
        Assert.Equal(LevelPoint(0, false), Bike.transform.position);
        Play("WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed");
        // Counting from the level load: resets one to four add nothing, the fifth adds a show, six
        // to nine add nothing again.
        Assert.Equal(1, Count("AdMob: show interstitial"));
        Play("WndGameplay.ResetPressed");
        Assert.Equal(2, Count("AdMob: show interstitial"));
        Play("WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed");
        Assert.Equal(2, Count("AdMob: show interstitial"));
    }

    [Fact]
    public void PauseStopsTheRideUntilContinue()
    {
        StartLevel(1);
        // Pausing right after throttle is applied freezes the bike where it is.
        Play("WndGameplay.AcceleratePressed", "UIRootCtrl.ShowPauseWnd");
        float x = Bike.transform.position.x;
        Play("wait 1");
        Assert.Equal("Pause", Shown());
        Assert.Equal(x, Bike.transform.position.x);
        Assert.True(AudioListener.pause);
        Assert.False(AdMob_Manager.Instance.BannerShowing);
        Play("WndPause.MoreGamesPressed");
        Assert.Equal(1, Count("Application.OpenURL https://games.example/more"));
        Play("WndPause.ContinuePressed", "wait 1");
        Assert.Equal("GamePlay", Shown());
        Assert.True(Bike.transform.position.x > x);
        Assert.False(AudioListener.pause);
        // Leaving through pause hides the bike and switches back to menu music.
        Play("UIRootCtrl.ShowPauseWnd", "WndPause.LevelSelectPressed");
        Assert.Equal("LevelSelect", Shown());
        Assert.False(Bike.gameObject.activeSelf);
        Assert.True(SoundCtrl.Instance.MenuMusic.isPlaying);
        Play("LevelListLevelClick.LevelSelectedClick 1");
        // Winning first checks that pause still leads to the main menu after a finished level,
        // with time scale back at 1.
        WinLevel();
        Play("UIRootCtrl.ShowPauseWnd", "WndPause.MainMenuPressed", "wait 1");
        Assert.Equal("MainMenu", Shown());
        Assert.False(Bike.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BackKeyOpensAndClosesTheQuitDialog()
    {
        // Escape toggles the quit dialog over the main menu.
        Play("key Escape");
        Assert.Equal("MainMenu PreClose", Shown());
        Play("key Escape");
        Assert.Equal("MainMenu", Shown());
        Play("key Escape", "WndPreClose.RateClicked");
        Assert.Equal(1, Count("Application.OpenURL https://store.example/trials-bike"));
        Play("WndPreClose.NoClicked");
        Assert.Equal("MainMenu", Shown());
        // No and Rate only close the dialog or open the store; only Yes requests quitting.
        Assert.False(Engine.QuitRequested);
        Play("key Escape", "WndPreClose.YesClicked");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MoreGamesOpensTheAddressOrLogsWhenNoneIsSet()
    {
        Play("WndMainMenu.MoreGamesClicked");
        Assert.Equal(1, Count("Application.OpenURL https://games.example/more"));
        // With an empty address no further OpenURL line appears, so the total stays 1, and the
        // error line is logged instead.
        MoreGames.Instance.UrlToMoreGames = string.Empty;
        Play("WndMainMenu.MoreGamesClicked");
        Assert.Equal(1, log.ToString().Split('\n').Count(l => l.StartsWith("Application.OpenURL")));
        Assert.Equal(1, Count("ERROR: MOre games not seted in editor"));
    }

    [Fact]
    public void WaitScreenHidesTheBannerAndShowsItWhenClosed()
    {
        Play("WndMainMenu.StartClicked");
        // Starting play has hidden the banner; turning the wait screen off shows it and turning it
        // on hides it again.
        GameObject waitScreen = Engine.Showing(typeof(WaitScreeenOnDisable)).Single().gameObject;
        waitScreen.SetActive(false);
        Assert.True(AdMob_Manager.Instance.BannerLoaded && AdMob_Manager.Instance.BannerShowing);
        waitScreen.SetActive(true);
        Assert.False(AdMob_Manager.Instance.BannerShowing);
    }

    /// <summary>
    /// The material property is non-public, so it is read by reflection.
    /// </summary>
    static Material MaterialOf(ImageEffectBase effect)
    {
        return (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
    }

    [Fact]
    public void ImageEffectsPassTheirSettingsEveryFrameAndBlit()
    {
        GameObject camera = CameraFollow2D.Instance.gameObject;
        var edge = camera.GetComponent<EdgeDetectEffect>();
        var grayscale = camera.GetComponent<GrayscaleEffect>();
        edge.threshold = 0.5f;
        grayscale.rampOffset = 0.3f;
        edge.enabled = false;
        // Turning the edge effect off and on checks that its settings still reach the material
        // after re-enabling.
        edge.enabled = true;
        Play("wait 0.02");
        // A threshold of 0.5 arrives in the material as 0.25, and the blit line carrying that
        // value appears exactly once after the wait.
        Assert.Equal(0.25f, MaterialOf(edge).GetFloat("_Treshold"));
        Assert.Equal(0.3f, MaterialOf(grayscale).GetFloat("_RampOffset"));
        Assert.Same(grayscale.textureRamp, MaterialOf(grayscale).GetTexture("_RampTex"));
        var colorCorrection = camera.GetComponent<ColorCorrectionEffect>();
        Assert.Same(colorCorrection.textureRamp, MaterialOf(colorCorrection).GetTexture("_RampTex"));
        Assert.Equal(1, Count("Graphics.Blit through Hidden/Edge Detect Effect: _Treshold=0.25"));
    }

    [Fact]
    public void SavedProgressSurvivesARestart()
    {
        StartLevel(1);
        WinLevel();
        // Runs Example.dll from the test output folder in a second process. It shares no memory
        // with this one, so level 2 showing as open can only come from progress saved by the win
        // above.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process game = Process.Start(start))
        {
            game.StandardInput.WriteLine("WndMainMenu.StartClicked");
            // Closing input ends the moves, so the child can finish and ReadToEnd returns.
            game.StandardInput.Close();
            Assert.Contains("Item(Clone) Unlocked Number=\"2\" Item(Clone)(disabled) Locked", game.StandardOutput.ReadToEnd());
        }
    }

    [Fact]
    public void Progress_IsNeverLoweredAndLocksFollowIt()
    {
        // A saved 2 opens all three levels; winning level 1 would store 1, but the stored value is
        // never lowered.
        PlayerPrefs.SetInt("SavedLevel", 2);
        NewGame();
        Assert.DoesNotContain(LevelCtrl.Instance.LevelsList, l => l.IsBlocked);
        StartLevel(1);
        WinLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("SavedLevel"));
    }

    [Fact]
    public void LastLevel_WinShowsGameWinAndNoLevelLoadsPastIt()
    {
        PlayerPrefs.SetInt("SavedLevel", 2);
        NewGame();
        // Level 3 is the last one, so winning it shows GameWin, and Next loads nothing: the bike
        // stays the same and the error names load=3.
        StartLevel(3);
        WinLevel();
        Play("wait 1");
        Assert.Equal("GameWin", Shown());
        Motorcycle_Controller last = Bike;
        Play("WndLevelWin.NextLevelClicked");
        Assert.Same(last, Bike);
        Assert.Equal(1, Count("ERROR: LevelController: ERROR num to load > levels list count on load=3"));
    }

    [Fact]
    public void LevelEnd_OnceOverNeitherWinNorFailCounts()
    {
        StartLevel(1);
        Play("WndGameplay.TorqRightPressed", "wait 2");
        // Once a crash has ended play, a late finish neither wins nor raises progress.
        LevelCtrl.Instance.LevelFinished();
        Play("wait 2");
        Assert.Equal("LevelFail", Shown());
        Assert.Equal(0, PlayerPrefs.GetInt("SavedLevel"));
        Play("WndLevelFail.RestartClicked");
        WinLevel();
        // Likewise, a fail after a win leaves the win window in place.
        LevelCtrl.Instance.LevelFail();
        Play("wait 3");
        Assert.Equal("LevelWin", Shown());
    }

    [Fact]
    public void Restarts_CountAgainFromALevelPickedInTheList()
    {
        StartLevel(1);
        Play("WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed");
        Play("UIRootCtrl.ShowPauseWnd", "WndPause.LevelSelectPressed", "LevelListLevelClick.LevelSelectedClick 1");
        // Picking the level again is a new load, so its interstitial makes 2 and the reset count
        // starts over: four resets add nothing and the fifth makes 3.
        Play("WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed", "WndGameplay.ResetPressed");
        Assert.Equal(2, Count("AdMob: show interstitial"));
        Play("WndGameplay.ResetPressed");
        Assert.Equal(3, Count("AdMob: show interstitial"));
    }

    [Fact]
    public void Pause_HoldsTheLevelEndDelay()
    {
        StartLevel(1);
        // Pausing right after the crash, then waiting longer than the end delay, still shows
        // Pause; the delay resumes only after Continue.
        Play("WndGameplay.TorqRightPressed", "wait 2", "UIRootCtrl.ShowPauseWnd", "wait 5");
        Assert.Equal("Pause", Shown());
        Play("WndPause.ContinuePressed", "wait 2");
        Assert.Equal("LevelFail", Shown());
    }

    [Fact]
    public void ImageEffects_TurnOffWhereUnsupported()
    {
        // Builds its own camera object, apart from the scene's, so these effects start with only
        // the settings set here.
        var camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        var unsupported = camera.AddComponent<EdgeDetectEffect>();
        unsupported.shader = Shader.Find("Hidden/Edge Detect Effect");
        unsupported.shader.isSupported = false;
        var supported = camera.AddComponent<GrayscaleEffect>();
        supported.shader = Shader.Find("Hidden/Grayscale Effect");
        Play("wait 0.02");
        Assert.False(unsupported.enabled);
        Assert.True(supported.enabled);
        var noImageEffects = camera.AddComponent<ColorCorrectionEffect>();
        noImageEffects.shader = Shader.Find("Hidden/Color Correction Effect");
        SystemInfo.supportsImageEffects = false;
        try
        {
            Play("wait 0.02");
            Assert.False(noImageEffects.enabled);
        }
        finally
        {
            // supportsImageEffects is global, so it is restored even if an assertion fails,
            // leaving later tests with image effects on.
            SystemInfo.supportsImageEffects = true;
        }
    }
}
