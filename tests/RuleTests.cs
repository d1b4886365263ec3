/*
 * Checks the rules the game's jobs rest on. These are which status changes LevelControl accepts
 * and how the time scale and saved progress follow them, which levels each mode locks, and when
 * shots, triggers and the jet count. Each test loads a scene through Play before acting, because
 * engine state is shared.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases together.
/// </summary>
public class RuleTests
{
    [Fact]
    public void StatusRequestsAreIgnoredWhenUnchangedOrWhileASceneLoads()
    {
        Play.Load(2);
        LevelControl level = LevelControl.Instance;
        // Asking for the status already in force prints no ad request.
        Assert.DoesNotContain("ShowAd", Play.Output(() => level.GameStatusChange(GameStatus.Playing)));
        // Restart leaves the status at defaultStatus while the scene reloads, so the following
        // Pause is ignored and time keeps its scale of 1.
        level.GameStatusChange(GameStatus.Restart);
        level.GameStatusChange(GameStatus.Pause);
        Assert.Equal(GameStatus.defaultStatus, level.gameStatus);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ResumeBringsBackTheTimeScaleFromBeforeThePause()
    {
        Play.Load(2);
        // The scale from before the pause, 0.5, is what Resume restores, not a fixed 1.
        Time.timeScale = 0.5f;
        LevelControl.Instance.GameStatusChange(GameStatus.Pause);
        Assert.Equal(0f, Time.timeScale);
        LevelControl.Instance.GameStatusChange(GameStatus.Resume);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void ProgressMovesOnlyFromTheModesHighestOpenLevelAndEachModeKeepsItsOwn()
    {
        Play.Fresh();
        // Clearing scene 2 with currentLevel at 2 leaves it at 2, since only clearing the mode's
        // highest open level moves progress on.
        PlayerPrefs.SetInt("currentLevel", 2);
        Play.Open(2);
        LevelControl.Instance.GameStatusChange(GameStatus.Clear);
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
        Play.Fresh();
        // In mode 1 the same clear writes 1 under currentLevel_2 and leaves the key of mode 0 at
        // 0.
        PlayerPrefs.SetInt("Mode", 1);
        Play.Open(2);
        LevelControl.Instance.GameStatusChange(GameStatus.Clear);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void LocksFollowTheModeAndALockedLevelDoesNotLoad()
    {
        Play.Fresh();
        // Jungle progress of 3 opens nothing in Desert: only its first lock is hidden, and asking
        // for its level 1 stays in scene 1 with no loading bar.
        PlayerPrefs.SetInt("currentLevel", 3);
        Play.Open(1);
        Play.Get<MenuGUIManager>().MOdeToLoevels("Desert");
        Assert.True(!Play.Active("Lock0") && Play.Active("Lock1"));
        Play.Get<MyLevels>().LoadLevelFunction(1);
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Play.Active("Loading"));
    }

    [Fact]
    public void AShotThatMissesThePlayerCostsNoHitPoints()
    {
        Play.Load(2);
        // Moved to 5, 0, 20, the player is not hit: the shot spends one of 30 bullets but no hit
        // points.
        GameObject.Find("Player").transform.position = new Vector3(5, 0, 20);
        EnemyAttack enemy = GameObject.Find("Enemy1").GetComponent<EnemyAttack>();
        Engine.Run(1f, () => enemy.Fire());
        Assert.Equal(29f, enemy.bulletsLeft);
        Assert.Equal(100f, FPSPlayer.instance.hitPoints);
    }

    [Fact]
    public void OnlyThePlayerCompletesATriggerMissionAndOnlyWhenTriggerIsSet()
    {
        Play.Load(2);
        // An untagged player at the clearing spot does nothing, and neither does the tagged player
        // once trigger is false.
        GameObject.Find("Player").tag = "Untagged";
        Play.Move("Player", 0, 0, 40);
        Assert.Equal(GameStatus.Playing, Play.Status);
        Play.Load(2);
        Play.Get<MissionCompletionHandler>().trigger = false;
        Play.Move("Player", 0, 0, 40);
        Assert.Equal(GameStatus.Playing, Play.Status);
    }

    [Fact]
    public void ASoldierGuardAtTheDockFailsTheLevel()
    {
        Play.Load(4);
        // A guard reaching the dock at 0, 0, 50 fails the level within one frame.
        Play.Move("SoldierGuard", 0, 0, 50);
        Assert.Equal(GameStatus.Failed, Play.Status);
    }

    [Fact]
    public void ASecondJetHurtDoesNothingMore()
    {
        Play.Load(5);
        // The first JetHurt clears the level; after the status is set back to Resume, a second one
        // neither clears again nor spawns another JetBlast.
        JetScript.instance.JetHurt();
        LevelControl.Instance.GameStatusChange(GameStatus.Resume);
        JetScript.instance.JetHurt();
        Assert.Equal(GameStatus.Resume, Play.Status);
        Assert.Single(Engine.objects, o => o.name == "JetBlast(Clone)");
    }

    [Fact]
    public void EscapeOpensTheQuitPanelFromTheMainPanelAndGoesBackFromTheOthers()
    {
        Play.Load(1);
        GUIEvents events = Play.Get<GUIEvents>();
        // Each Escape is a key press followed by one frame.
        void Escape()
        {
            Engine.Press(KeyCode.Escape);
            Engine.Frame();
        }
        // From the main panel Escape opens the quit panel; from the quit, level and settings
        // panels it goes back to the main panel.
        Escape();
        Assert.True(Play.Active("QuitPanel") && !Play.Active("MainPanel"));
        Escape();
        Assert.True(Play.Active("MainPanel") && !Play.Active("QuitPanel"));
        events.MenuStartButton_Click();
        Escape();
        Assert.True(Play.Active("MainPanel") && !Play.Active("LevelPanel"));
        events.MenuSettings_click();
        Escape();
        Assert.True(Play.Active("MainPanel") && !Play.Active("SettingsPanel") && !Play.Active("QuitPanel"));
    }
}
