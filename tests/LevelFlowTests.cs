/*
 * Drives the level scene through Play.Level, which stores a saved level index under the Level key,
 * loads CrazyLevelScene and returns LevelScene.Current. It then checks the start, pause, success,
 * failure, rating and ad flows by calling the master object's button methods. Time.timeScale is
 * read as the freeze signal: 0 while a panel holds the game and 1 once play resumes. LevelState
 * keeps the current level, the cleared flag and the fail counter across scene loads, so some facts
 * reset it first. CurrentLevel is one more than the saved index.
 */
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Utiltiy;
using Xunit;

public class LevelFlowTests
{
    /// <summary>
    /// Runs 2.1 s, just past the point where the start panel appears, then presses OK so play is
    /// running and unfrozen.
    /// </summary>
    static LevelScene Started(int savedIndex)
    {
        LevelScene scene = Play.Level(savedIndex);
        Engine.Run(2.1f);
        scene.master.startok();
        return scene;
    }

    [Fact]
    public void SavedIndexSetsUpItsLevelAndTheStartPanelFreezesUntilStartok()
    {
        LevelScene scene = Play.Level(2);
        // The saved index counts from 0 and CurrentLevel from 1, so index 2 gives level 3 and
        // turns on levels[2].
        Assert.Equal(3, LevelState.CurrentLevel);
        Assert.True(scene.levelManager.levels[2].activeSelf);
        Assert.False(scene.levelManager.levels[0].activeSelf);
        Assert.False(scene.master.pausebutton.activeSelf);

        // The start panel must appear between about 1.5 s and 2.1 s after load, and it freezes
        // time.
        Engine.Run(1.5f);
        Assert.False(scene.master.start.activeSelf);
        Engine.Run(0.6f);
        Assert.True(scene.master.start.activeSelf);
        Assert.Equal(0, Time.timeScale);

        scene.master.startok();
        Assert.False(scene.master.start.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.master.pausebutton.activeSelf);
        Assert.True(scene.master.m_UpButton.activeSelf);
    }

    [Fact]
    public void SavedIndexOutsideTheLevelsSetsNothingUp()
    {
        // CurrentLevel is set to 0 first so the check proves that index 10 leaves it untouched,
        // rather than reading a value left over from an earlier fact.
        LevelState.CurrentLevel = 0;
        LevelScene scene = Play.Level(10);
        Engine.Run(3);
        Assert.Equal(0, LevelState.CurrentLevel);
        Assert.False(scene.master.start.activeSelf);
        Assert.All(scene.levelManager.levels, level => Assert.True(level.activeSelf));
    }

    [Fact]
    public void PauseMenuAndEscapeFreezeAndResumeUndoesIt()
    {
        LevelScene scene = Started(0);
        CanvasGroup controls = scene.levelManager.RCC.GetComponent<CanvasGroup>();
        // Instructions are raised first so the pause can be seen hiding them.
        scene.master.InstructionsUp();

        scene.master.PauseMenu();
        Assert.True(scene.master.pause.activeSelf);
        Assert.False(controls.interactable);
        Assert.False(scene.master.m_InsPanel.activeSelf);
        Assert.False(scene.master.pausebutton.activeSelf);
        Assert.False(scene.master.m_UpButton.activeSelf);
        Assert.Equal(0, Time.timeScale);

        scene.master.resume();
        Assert.False(scene.master.pause.activeSelf);
        Assert.True(controls.interactable);
        Assert.True(scene.master.pausebutton.activeSelf);
        Assert.True(scene.master.m_UpButton.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Holding Escape for one frame opens the same pause as the button.
        Engine.HoldKey(KeyCode.Escape, true);
        Engine.Frame(0.1f);
        Engine.HoldKey(KeyCode.Escape, false);
        Assert.True(scene.master.pause.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ClearedLevelSavesProgressThenShowsSuccessOncePerScene()
    {
        LevelScene scene = Started(1);
        // Clearing level 2 (saved index 1) saves index 2 after one frame, but the success panel
        // waits about two seconds.
        LevelState.makeLevelCleared();
        Engine.Frame(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.False(scene.master.success.activeSelf);

        Engine.Run(2.1f);
        Assert.True(scene.master.success.activeSelf);
        Assert.False(scene.cameraObject.GetComponent<VehicleCamera>().enabled);
        Assert.Equal(0, Time.timeScale);

        // After aftersSuccess, a second clear in the same scene shows no panel, so success appears
        // once per scene.
        scene.master.aftersSuccess();
        Time.timeScale = 1;
        LevelState.makeLevelCleared();
        Engine.Run(2.1f);
        Assert.False(scene.master.success.activeSelf);

        // Restarting keeps level 2 rather than moving to the newly saved index 2.
        scene.master.SuccessRestart();
        Engine.Frame(0.1f);
        Assert.Equal(2, LevelState.CurrentLevel);

        LevelState.makeLevelCleared();
        Engine.Run(2.1f);
        // LevelScene.Current is used because the restart replaced the scene, and nextLevel moves
        // on to level 3.
        LevelScene.Current.master.nextLevel();
        Engine.Frame(0.1f);
        Assert.Equal("CrazyLevelScene", SceneManager.GetActiveScene().name);
        Assert.Equal(3, LevelState.CurrentLevel);
    }

    [Fact]
    public void LastLevelClearedSavesNoIndexPastIt()
    {
        // Clearing saved index 9, the last level, keeps 9 rather than saving 10.
        Started(9);
        LevelState.makeLevelCleared();
        Engine.Frame(0.1f);
        Assert.Equal(9, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void FailuresAlternateBetweenTheTwoFailPanels()
    {
        // Resetting the fail counter makes the first failure show the failed panel and the second
        // show the one-canvas panel.
        LevelState.resetfailCounter();
        LevelScene scene = Started(0);
        // Sounds are expected as "Sound: " lines on the console, which Play.Output captures.
        string output = Play.Output(() =>
        {
            scene.master.isfailed = true;
            // The failure panel appears between 0.9 s and 1.1 s after isfailed is set.
            Engine.Run(0.9f);
            Assert.False(scene.master.failed.activeSelf);
            Engine.Run(0.2f);
        });
        Assert.Contains("Sound: fail", output);
        Assert.True(scene.master.failed.activeSelf);
        Assert.False(scene.master.failOneCanvas.activeSelf);
        Assert.False(scene.levelManager.RCC.GetComponent<CanvasGroup>().interactable);
        Assert.Equal(0, Time.timeScale);

        scene.master.skip();
        Assert.False(scene.master.failed.activeSelf);
        Assert.Contains("Sound: ohno", Play.Output(scene.master.okdone));
        Assert.Equal(1, Time.timeScale);

        scene.master.isfailed = true;
        Engine.Run(1.1f);
        Assert.True(scene.master.failOneCanvas.activeSelf);
        Assert.False(scene.master.failed.activeSelf);

        // SkipNoButton on the one-canvas panel leads to the failed panel, and time stays frozen.
        scene.master.SkipNoButton();
        Assert.False(scene.master.failOneCanvas.activeSelf);
        Assert.True(scene.master.failed.activeSelf);
        Assert.Equal(0, Time.timeScale);
        scene.master.skip();
        scene.master.skipno();
        Assert.True(scene.master.failed.activeSelf);
        // Skipping level index 0 saves index 1.
        scene.master.SkipYesButton();
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void WatchedVideoAfterAFailureLoadsTheNextLevel()
    {
        LevelScene scene = Started(4);
        scene.master.isfailed = true;
        Engine.Run(1.1f);
        // From saved index 4 (level 5), skipping and then watching the video loads a new scene at
        // level 6.
        scene.master.SkipYesButton();
        scene.master.NextLevelWatchVideo();
        Engine.Frame(0.1f);
        Assert.NotSame(scene, LevelScene.Current);
        Assert.Equal(6, LevelState.CurrentLevel);
    }

    [Fact]
    public void LevelFourAsksForARatingAfterTenSecondsOfPlay()
    {
        LevelScene scene = Play.Level(3);
        // Twelve seconds with the start panel up never bring the rating prompt, because time is
        // frozen.
        Engine.Run(12);
        Assert.True(scene.master.start.activeSelf);
        Assert.False(scene.master.rateus.activeSelf);

        scene.master.startok();
        // About 2 s ran before the start panel froze time, so 7.5 s more after startok falls short
        // of ten seconds of play and 0.6 s more passes it.
        Engine.Run(7.5f);
        Assert.False(scene.master.rateus.activeSelf);
        Engine.Run(0.6f);
        Assert.True(scene.master.rateus.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Assert.Contains("OpenURL: market://details?id=" + Adpack.PACKAGE_NAME, Play.Output(scene.master.Rateus));
        Assert.False(scene.master.rateus.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // later and cargame are each tried from a freshly frozen prompt, and each must close it
        // and unfreeze.
        foreach (System.Action close in new System.Action[] { scene.master.later, scene.master.cargame })
        {
            scene.master.rateus.SetActive(true);
            Time.timeScale = 0;
            close();
            Assert.False(scene.master.rateus.activeSelf);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void RestartHomeAndInstructionsButtons()
    {
        LevelScene scene = Play.Level(0);
        scene.master.InstructionsDown();
        Assert.False(scene.master.m_InsPanel.activeSelf);
        Assert.True(scene.master.m_UpButton.activeSelf);
        scene.master.InstructionsUp();
        Assert.True(scene.master.m_InsPanel.activeSelf);
        Assert.False(scene.master.m_UpButton.activeSelf);

        // Restart builds a new LevelScene at build index 1, the same scene.
        scene.master.Restart();
        Engine.Frame(0.1f);
        Assert.NotSame(scene, LevelScene.Current);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        LevelScene.Current.master.Home();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnAndroidAdsArePreloadedAndOneShowsAfterAClearByTheLevelsRotation()
    {
        // The Android platform makes loading show the default banner and preload every ad
        // network's interstitial.
        string output = Play.Output(() => Play.Level(5, RuntimePlatform.Android));
        Assert.Contains("AdMob banner shown: defaultBanner", output);
        Assert.True(Advertisement.IsReady());
        Assert.True(HZInterstitialAd.IsAvailable());
        Assert.True(Admob.Instance().isInterstitialReady());
        Assert.True(AppLovin.HasPreloadedInterstitial(null));

        Engine.Run(2.1f);
        LevelScene.Current.master.startok();
        LevelState.makeLevelCleared();
        // After saved index 5 is cleared, 1.6 s brings one interstitial chosen by the levels'
        // rotation. It uses up that network's preload while the others stay ready.
        output = Play.Output(() => Engine.Run(1.6f));
        Assert.Contains("Interstitial shown by AppLovin", output);
        Assert.False(AppLovin.HasPreloadedInterstitial(null));
        Assert.True(Admob.Instance().isInterstitialReady());
        // Puts back the desktop platform that the other facts expect, since this fact leaves
        // Android set.
        Application.platform = RuntimePlatform.LinuxPlayer;
    }
}
