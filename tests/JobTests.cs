/*
 * Runs each job of the game through the scenes that Play registers and checks what the player
 * would see. Each test starts from Play.Fresh or Play.Load, which reset the engine and open a
 * scene. It then calls the game's scripts or button handlers directly and moves time on with
 * Engine.Run or Engine.Frame. Last, it reads back active objects by name, PlayerPrefs keys,
 * Time.timeScale, LevelControl's status and text the scripts print, captured by Play.Output.
 * Engine state is static and shared between tests, so every test begins by resetting it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, run through the example's scenes.
/// </summary>
public class JobTests
{
    [Fact]
    public void SplashAsksForABannerFillsTheBarAndOpensTheMenu()
    {
        Play.Fresh();
        // The banner request is printed while scene 0 opens, so it is read from the output of that
        // first frame.
        Assert.Contains("ShowBanner", Play.Output(() => Play.Open(0)));
        Slider bar = GameObject.Find("Loading").GetComponent<Slider>();
        // Half a second is enough for the splash to fill the bar to 1 and load scene 1, whose main
        // panel replaces the splash.
        Engine.Run(0.5f);
        Assert.Equal(1f, bar.value);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Play.Active("MainPanel"));
        Assert.False(Play.Active("Splash"));
    }

    [Fact]
    public void MenuStepsThroughItsPanelsEachAskingForItsAd()
    {
        Play.Load(1);
        MenuGUIManager menu = Play.Get<MenuGUIManager>();
        GUIEvents events = Play.Get<GUIEvents>();
        // Every step below runs inside one capture, so each panel's ShowAd request lands in the
        // same log.
        string log = Play.Output(() =>
        {
            menu.MainToMode();
            Assert.True(Play.Active("ModeView"));
            menu.MOdeToLoevels("Desert");
            Assert.True(Play.Active("LevelPanel") && Play.Active("TerrainDesert") && !Play.Active("TerrainJungle"));
            Assert.Equal("DesertLevels", menu.LevelPanel.GetComponent<Image>().sprite.name);
            menu.back();
            events.MenuStartButton_Click();
            Assert.True(Play.Active("LevelPanel"));
            events.MenuBackButton_Click();
            menu.showmap();
            Assert.True(Play.Active("Help"));
            menu.Helpback();
            events.MenuSettings_click();
            Assert.True(Play.Active("SettingsPanel"));
            events.MenuBackButton_Click();
            menu.MenuQuitButton_Click();
            Assert.True(Play.Active("QuitPanel"));
            events.MenuQuitNo_click();
        });
        Assert.True(Play.Active("MainPanel") && !Play.Active("QuitPanel") && !Play.Active("Help"));
        // The digits of all ShowAd(n) lines are joined in order, so the walk must request ads 0,
        // 1, 0, 1, 1, 0 and 2 in that sequence.
        Assert.Equal("0101102", string.Concat(Regex.Matches(log, @"ShowAd\((\d)\)").Select(m => m.Groups[1].Value)));
    }

    [Fact]
    public void SoundAndMusicSwitchesAreSavedAndObeyed()
    {
        Play.Load(1);
        GUIEvents events = Play.Get<GUIEvents>();
        Assert.True(Play.Music.isPlaying);
        events.MenuSettings_click();
        events.MenuSound_click(false);
        events.MenuMusic_click(false);
        Assert.True(Play.Active("SoundOff") && !Play.Active("SoundOn") && Play.Active("MusicOff") && !Play.Active("MusicOn"));
        // GetInt is given 1 as the fallback, so a sum of 0 proves both keys were written as 0 and
        // not merely left missing.
        Assert.Equal(0, PlayerPrefs.GetInt("soundEffects", 1) + PlayerPrefs.GetInt("background", 1));
        Assert.False(Play.Music.isPlaying);
        // With sound effects off the button sound prints nothing containing click; once switched
        // back on it does.
        Assert.DoesNotContain("click", Play.Output(PlaySound.Click.PlayButtonSound));
        events.MenuSound_click(true);
        events.MenuMusic_click(true);
        Assert.Equal(2, PlayerPrefs.GetInt("soundEffects") + PlayerPrefs.GetInt("background"));
        Assert.True(Play.Music.isPlaying);
        Assert.Contains("click", Play.Output(PlaySound.Click.PlayButtonSound));
    }

    [Fact]
    public void LocksFollowTheModesProgressAndAnOpenLevelLoads()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("currentLevel", 1);
        Play.Open(1);
        Play.Get<MenuGUIManager>().MOdeToLoevels("Jungle");
        // With currentLevel at 1 the first two Jungle locks are hidden and the last two shown, so
        // levels 0 and 1 are open.
        Assert.Equal(new[] { false, false, true, true }, Enumerable.Range(0, 4).Select(i => Play.Active("Lock" + i)));
        // Opening level 1 of this panel takes one more frame and ends in scene 3.
        Play.Get<MyLevels>().LoadLevelFunction(1);
        Engine.Frame();
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void LevelStartsPlaying()
    {
        Play.Fresh();
        // Scene 2 is opened inside the capture so that the ad request of its first frame is seen.
        string log = Play.Output(() => Play.Open(2));
        Assert.Equal(GameStatus.Playing, Play.Status);
        Assert.True(Play.Active("PlayDialog") && Play.Active("Joystick"));
        Assert.True(Play.Music.isPlaying);
        Assert.Contains("ShowAd(0)", log);
    }

    [Fact]
    public void PauseStopsTimeMusicAndRadioAndEscapeResumes()
    {
        Play.Load(2);
        AudioSource radio = GameObject.Find("GHQ").GetComponent<AudioSource>();
        Assert.Contains("ShowAd(2)", Play.Output(Play.Get<GUIEvents>().Pause));
        Assert.True(Play.Active("PauseDialog") && !Play.Active("PlayDialog"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Play.Music.isPlaying || radio.isPlaying);
        // Escape is handled in the next frame, which undoes every effect of the pause and puts the
        // scale back to 1.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Play.Active("PlayDialog") && !Play.Active("PauseDialog"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Music.isPlaying && radio.isPlaying);
    }

    [Fact]
    public void MapLocksControlsAndAClickClosesIt()
    {
        Play.Load(2);
        Play.Get<GUIEvents>().ShowMap(true);
        Assert.True(Play.Active("Map") && !Play.Active("PlayDialog") && InputControl.lockControls);
        // A left click in the next frame closes the map and clears both static flags, and it
        // leaves the level in Resume rather than Playing.
        Engine.Press(KeyCode.Mouse0);
        Engine.Frame();
        Assert.True(!Play.Active("Map") && Play.Active("PlayDialog"));
        Assert.False(InputControl.lockControls || IndicatorDistance.isShowingMap);
        Assert.Equal(GameStatus.Resume, Play.Status);
    }

    [Fact]
    public void RestartShowsTheLoadingBarAndLoadsTheSameLevel()
    {
        Play.Load(3);
        // The old LevelControl is kept so that the reload can be shown to create a new instance.
        LevelControl before = LevelControl.Instance;
        Play.Get<GUIEvents>().Restart();
        Assert.True(Play.Active("LevelLoading"));
        // 0.3 s covers the loading bar, after which scene 3 is running again in Playing.
        Engine.Run(0.3f);
        Assert.Equal(3, Application.loadedLevel);
        Assert.NotSame(before, LevelControl.Instance);
        Assert.Equal(GameStatus.Playing, Play.Status);
    }

    [Fact]
    public void GotoMenuWithTrueOpensTheSavedModesLevelPanel()
    {
        Play.Fresh();
        // Mode 1 is saved before scene 2 opens, so going to the menu with true lands on the Desert
        // level panel instead of the main panel.
        PlayerPrefs.SetInt("Mode", 1);
        Play.Open(2);
        Play.Get<GUIEvents>().GotoMenu(true);
        Engine.Run(0.3f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Play.Active("LevelPanel") && Play.Active("TerrainDesert") && !Play.Active("MainPanel"));
        // GetInt gives 0 both when next was set to 0 and when it is missing, so this check does
        // not tell the two apart.
        Assert.Equal(0, PlayerPrefs.GetInt("next"));
    }

    [Fact]
    public void ClearWritesKillsShowsTheDialogLaterAndMovesProgressOn()
    {
        // From a fresh start a Clear must leave currentLevel at 1.
        Result(GameStatus.Clear, "ClearDialog", () => GameScores.instance.clearKills, 1);
    }

    [Fact]
    public void FailedWritesKillsShowsTheDialogLaterAndSavesNoProgress()
    {
        // A Failed result must leave currentLevel at 0.
        Result(GameStatus.Failed, "FailedDialog", () => GameScores.instance.failedKills, 0);
    }

    /// <summary>
    /// Kills are written at once, the dialog shows and time stops 3.1 s later, and the Jungle
    /// progress of scene 2 ends as given.
    /// </summary>
    static void Result(GameStatus status, string dialog, System.Func<Text> kills, int progress)
    {
        Play.Load(2);
        // Kills are set just before the status change, so the result text can be checked for the
        // same count, 7.
        GameScores.instance.kills = 7;
        LevelControl.Instance.GameStatusChange(status);
        Assert.Equal("7", kills().text);
        // 3 s is short of the 3.1 s delay and 3.2 s in total is past it, which pins the dialog's
        // timing between the two.
        Engine.Run(3f);
        Assert.False(Play.Active(dialog));
        Engine.Run(0.2f);
        Assert.True(Play.Active(dialog));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(progress, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void EnemyFiresOncePerDelayHitsForTenAndReloads()
    {
        Play.Load(2);
        EnemyAttack enemy = GameObject.Find("Enemy1").GetComponent<EnemyAttack>();
        enemy.bulletsLeft = 2;
        // With two bullets loaded, the first 10-point hit lands between 0.8 and 0.9 s and the
        // second within the next 0.83 s, taking hit points from 100 to 90 to 80.
        Engine.Run(0.8f, () => enemy.Fire());
        Assert.Equal(100f, FPSPlayer.instance.hitPoints);
        Engine.Run(0.1f, () => enemy.Fire());
        Assert.Equal(90f, FPSPlayer.instance.hitPoints);
        Engine.Run(0.83f, () => enemy.Fire());
        Assert.Equal(80f, FPSPlayer.instance.hitPoints);
        // The empty magazine stays at 0 for 2.1 s more and is back at 30 within another 0.2 s.
        Engine.Run(2.1f, () => enemy.Fire());
        Assert.Equal(0f, enemy.bulletsLeft);
        Engine.Run(0.2f, () => enemy.Fire());
        Assert.Equal(30f, enemy.bulletsLeft);
    }

    [Fact]
    public void DeathRunsTheDeathCameraAndFailsTheLevel()
    {
        Play.Load(2);
        // A hit of 100 empties the 100 hit points a level starts with, so the death camera and the
        // failure follow at once.
        FPSPlayer.instance.ApplyDamage(100f);
        GameObject rig = GameObject.Find("CameraRig");
        Assert.Equal("Camera Parent", rig.transform.parent.name);
        Assert.True(rig.GetComponent<Animator>().enabled);
        Assert.True(GameObject.Find("Main Camera").GetComponent<MotionBlur>().enabled);
        Assert.Equal(GameStatus.Failed, Play.Status);
    }

    [Fact]
    public void MissionClearsWhenEveryEnemyIsGoneOrThePlayerReachesTheZone()
    {
        Play.Load(2);
        // Destroy takes effect at the end of a frame, so time is run before the status is read;
        // with one enemy left the level stays in Playing.
        Object.Destroy(GameObject.Find("Enemy1"));
        Engine.Run(0.3f);
        Assert.Equal(GameStatus.Playing, Play.Status);
        Object.Destroy(GameObject.Find("Enemy2"));
        Engine.Run(0.3f);
        Assert.Equal(GameStatus.Clear, Play.Status);
        // Scene 2 is loaded again so the second way to clear starts with both enemies alive;
        // moving the player to 0, 0, 40 clears it within one frame.
        Play.Load(2);
        Play.Move("Player", 0, 0, 40);
        Assert.Equal(GameStatus.Clear, Play.Status);
    }

    [Fact]
    public void HelicopterFireBurnsAndHitsBringItDown()
    {
        Play.Load(3);
        // The instruction is gone by 5.1 s, and 15 s later the helicopter's fire has hurt the
        // player.
        Engine.Run(5.1f);
        Assert.False(Play.Active("Instruction"));
        Engine.Run(15f);
        Assert.True(Play.Active("HeliFire"));
        Assert.True(FPSPlayer.instance.hitPoints < 100f);
        Image bar = GameObject.Find("HeliBar").GetComponent<Image>();
        // The first hit takes the bar from 1 to 0.995; at that rate 200 more take it down to 0,
        // where fillAmount is clamped, and the helicopter explodes.
        HeliMission.instance.HeliHurt();
        Assert.Equal(0.995f, bar.fillAmount, 4);
        for (int i = 0; i < 200; i++) HeliMission.instance.HeliHurt();
        Assert.True(Play.Active("Explosion") && !Play.Active("HeliFire"));
        Engine.Run(1.1f);
        Assert.True(GameObject.Find("Helicopter").transform.position.y < 30f);
        Assert.Equal(GameStatus.Clear, Play.Status);
    }

    [Fact]
    public void BoatsArriveOnTimeDockedBoatsGoInOrderAndTwelveKillsClear()
    {
        Play.Load(4);
        GameObject[] boats = Play.Get<BoatMission>().Boat;
        // Boats come 10 s apart: boat 1 appears between 9.9 and 10.1 s, boat 2 by 20.1 s and boat
        // 3 by 30.1 s, each only after the one before.
        Engine.Run(9.9f);
        Assert.False(boats[1].activeSelf);
        Engine.Run(0.2f);
        Assert.True(boats[1].activeSelf && !boats[2].activeSelf);
        Engine.Run(10f);
        Assert.True(boats[2].activeSelf && !boats[3].activeSelf);
        Engine.Run(10f);
        Assert.True(boats[3].activeSelf);
        // Moving boat 2 to the dock at 0, 0, 50 for one frame destroys boat 0 and keeps boat 2;
        // the bool checks rely on a destroyed object being false.
        boats[2].transform.position = new Vector3(0, 0, 50);
        Engine.Frame();
        Assert.True(!boats[0] && boats[2]);
        GameScores.instance.kills = 12;
        Engine.Frame();
        Assert.Equal(GameStatus.Clear, Play.Status);
    }

    [Fact]
    public void JetAtTheWaypointLightsAFireThatBurnsAndJetHurtClears()
    {
        Play.Load(5);
        Engine.Run(2.1f);
        Assert.False(Play.Active("Instruction"));
        // Reaching the waypoint at height 50 lights the fire, which takes 10 hit points over the
        // next 2.1 s.
        Play.Move("Jet", 0, 50, 0);
        Assert.True(Play.Active("Fire"));
        Engine.Run(2.1f);
        Assert.Equal(90f, FPSPlayer.instance.hitPoints);
        // JetHurt hides the jet, disables the waypoint collider and clears the level at once, and
        // the fire is gone within 1 s.
        JetScript.instance.JetHurt();
        Assert.False(Play.Active("Jet"));
        Assert.False(GameObject.Find("WayPoint").GetComponent<WayPointCollider>().enabled);
        Assert.Equal(GameStatus.Clear, Play.Status);
        Engine.Run(1f);
        Assert.False(Play.Active("Fire"));
    }

    [Fact]
    public void LinksOpenTheirPagesShareHandsOnAndQuitQuits()
    {
        Play.Load(1);
        GUIEvents events = Play.Get<GUIEvents>();
        string log = Play.Output(() =>
        {
            events.More_Click();
            events.MenuQuit_TryMe(1);
            events.MenuQuit_TryMe(2);
            events.MenuQuit_TryMe(3);
            Play.Get<MenuGUIManager>().GameLink("https://example.com/game");
            Play.Get<PromotionScript>().OpenURl("https://example.com/promo");
            events.Share_Click();
        });
        // Of the six link calls, five print an OpenURL line, among them the two given addresses;
        // sharing prints a Share line that carries an address.
        Assert.Equal(5, Regex.Matches(log, "OpenURL: https://").Count);
        Assert.Contains("example.com/game", log);
        Assert.Contains("example.com/promo", log);
        Assert.Matches("Share: .+ https://", log);
        // Engine.quit is cleared between the two quit paths so the second check can only pass
        // through PromotionScript.Exit.
        events.MenuQuitYes_click();
        Assert.True(Engine.quit);
        Engine.quit = false;
        Play.Get<PromotionScript>().Exit();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ClimbRaisesTheClimbFlag()
    {
        Play.Load(2);
        // climbNow is static and may be left set by an earlier test, so it is cleared first.
        CameraClimber.climbNow = false;
        Play.Get<GUIEvents>().ClimbNow();
        Assert.True(CameraClimber.climbNow);
    }
}
