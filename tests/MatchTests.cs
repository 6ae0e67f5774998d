/*
 * Plays the mission scenes by forcing outcomes: deactivating Flesh-tagged enemies ends waves, and
 * PlayerPrefs seeded before Load set gold, level and tutorial mode. After each load the tests read
 * the GUIInGame and GamePlay singletons. Assertions follow the economy through stored prefs and
 * labels, the legs and waves of a mission, the tutorial steps, and smaller scene behaviours such
 * as the walker, spawner and death camera. Load, Restart and Next replace the scene, so references
 * such as gui must be fetched again afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    static void KillAll()
    {
        // Deactivating every Flesh-tagged object counts as killing the current wave, which is how
        // these tests end waves without combat.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Flesh")) enemy.SetActive(false);
    }

    [Fact]
    public void MatchStartsTheTutorialWithHelpAndTheMissionLevelWithout()
    {
        // Help turns on the tutorial. The seeded gold and volume must appear as the gold label and
        // the main camera volume, and firstWeapon 2 selects the asserted gun sprite.
        PlayerPrefs.SetInt("Help", 1);
        PlayerPrefs.SetInt("Gold", 70);
        PlayerPrefs.SetString("VolumeGame", "0.5");
        PlayerWeapons.firstWeapon = 2;
        Load(2);
        Assert.NotNull(Find("Tutorial(Clone)"));
        Assert.NotNull(Find("Help"));
        GUIInGame gui = GUIInGame.GUIGame;
        Assert.Equal(("1", "70"), (gui.LableHealth.text, gui.LableGold.text));
        Assert.Equal(0.5f, Find<AudioSource>("Main Camera").volume);
        Assert.Equal("dot kich sat thu 2-53", gui.GUIsung.spriteName);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Flesh").Length);

        // With Help removed and GameLevel at 3, the level prefab 13(Clone) appears and neither
        // tutorial object does.
        PlayerPrefs.DeleteKey("Help");
        PlayerPrefs.SetInt("GameLevel", 3);
        Load(2);
        Assert.NotNull(Find("13(Clone)"));
        Assert.Null(Find("Tutorial(Clone)"));
        Assert.Null(Find("Help"));
    }

    [Fact]
    public void LegsAndWavesRunToTheWinPanelAndAFlaggedEnemyRespawnsOnce()
    {
        Load(2);
        Transform player = Find("Player").transform;
        GamePlay game = GamePlay.Game;
        KillAll();
        // Two seconds after the first wave dies, the player has walked to the first target and a
        // new wave of two is up.
        Engine.Run(2);
        Near(game.TargetPosition[0].position, player.position);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Flesh").Length);

        // Moving the player away and setting checkForce sends it back to the same target within a
        // second.
        player.position = new Vector3(5, 0, 10);
        game.checkForce = true;
        Engine.Run(1);
        Near(game.TargetPosition[0].position, player.position);

        // One enemy of this wave is flagged to respawn. Killing all brings back a single Flesh
        // object at ENEMY[0].PosEnemy, and only once, because the next KillAll lets the leg go on
        // to the third target with four enemies.
        KillAll();
        Engine.Frame();
        GameObject respawned = GameObject.FindGameObjectsWithTag("Flesh").Single();
        Near(game.ENEMY[0].PosEnemy.position, respawned.transform.position);
        KillAll();
        Engine.Run(3);
        Near(game.TargetPosition[2].position, player.position);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Flesh").Length);
        Assert.False(GUIInGame.GUIGame.WinLostWindow.activeSelf);

        // The last wave also holds a respawn, so two kills are needed before the win panel opens.
        // Opening it stops time with timeScale 0.
        KillAll();
        Engine.Frame();
        KillAll();
        Engine.Run(0.5f);
        Assert.True(GUIInGame.GUIGame.WinLostWindow.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseResumeRestartAndExit()
    {
        Load(3);
        GUIInGame gui = GUIInGame.GUIGame;
        // Pausing prints the banner message, stops time and shows the pause window. Resume
        // restores timeScale 1 and hides the window.
        string printed = Printed(() => gui.PauseGame());
        Assert.Contains("AdMob: banner shown", printed);
        Assert.Equal(0, Time.timeScale);
        Assert.True(gui.PauseWindow.activeSelf);
        Program.Step("Player.ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(gui.PauseWindow.activeSelf);
        Program.Step("Player.PauseGame");
        // Restart reloads scene 3 with a new GUIInGame, so the old gui reference is stale from
        // here on.
        Program.Step("Player.RestartGame");
        Assert.Equal(3, Application.loadedLevel);
        Assert.NotSame(gui, GUIInGame.GUIGame);
        KillAll();
        Engine.Run(2);
        Near(GamePlay.Game.TargetPosition[0].position, Find("Player").transform.position);
        Program.Step("Player.ExitGame");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void KillStreakClimbsWithEachKillAndIsCutAfterSevenQuietSeconds()
    {
        Load(2);
        GUIInGame gui = GUIInGame.GUIGame;
        // Each ShowMark raises the streak: two kills give multi2 on Mark1. Gaps of 5 seconds keep
        // the streak alive, so the fourth kill shows multi4 on Mark2.
        gui.ShowMark();
        gui.ShowMark();
        Assert.Equal(("badge_multi2", "multi2_fx"), (gui.Mark1.spriteName, gui.MarkEffect1.spriteName));
        Engine.Run(5);
        gui.ShowMark();
        Engine.Run(5);
        gui.ShowMark();
        Assert.Equal("badge_multi4", gui.Mark2.spriteName);
        // 7.1 quiet seconds pass the seven-second cut and reset checkMarkStar to 1. The next kill
        // then starts again at multi1 with no effect sprite.
        Engine.Run(7.1f);
        Assert.Equal(1, gui.checkMarkStar);
        gui.ShowMark();
        Assert.Equal("badge_multi1", gui.Mark1.spriteName);
        Assert.Null(gui.MarkEffect1.spriteName);
    }

    [Fact]
    public void WinAndLossPayTheGoldShownAndNextGoesToTheNextMissionsScene()
    {
        PlayerPrefs.SetInt("Gold", 100);
        PlayerPrefs.SetInt("GameLevel", 9);
        PlayerPrefs.SetInt("Mis", 9);
        Load(2);
        GUIInGame gui = GUIInGame.GUIGame;
        (gui.totalKill, gui.goldKill) = (7, 12.6f);
        // Worked numbers: 7 kills print as "07", and 12.6 gold rounds to 13, so gold goes from 100
        // to 113. GameLevel equals Mis at 9, so the win unlocks Mis 10.
        gui.ShowWIN();
        Assert.Equal(("07", "13$", "113"), (gui.TotalKillLabel.text, gui.GoldKillLabel.text, gui.LableGold.text));
        Assert.Equal(113, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(10, PlayerPrefs.GetInt("Mis"));
        Assert.True(gui.WinButtonGird.activeSelf);
        // Next raises GameLevel to 10 and, for that mission, loads scene 3.
        gui.Next();
        Assert.Equal((10, 3), (PlayerPrefs.GetInt("GameLevel"), Application.loadedLevel));
        KillAll();
        Engine.Run(2);
        Near(GamePlay.Game.TargetPosition[0].position, Find("Player").transform.position);

        gui = GUIInGame.GUIGame;
        (gui.totalKill, gui.goldKill) = (12, 2.5f);
        // On a loss, 12 kills and 2.5 gold give "2$", so this half is not rounded up. Gold goes
        // from 113 to 115, and Mis stays at 10.
        gui.ShowLOST();
        Assert.Equal(("12", "2$"), (gui.TotalKillLabel.text, gui.GoldKillLabel.text));
        Assert.Equal(115, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(10, PlayerPrefs.GetInt("Mis"));
        Assert.True(gui.LostButtonGird.activeSelf);

        // In tutorial mode a win unlocks no mission. Next then clears Help and loads scene 2.
        PlayerPrefs.SetInt("Help", 1);
        gui.ShowWIN();
        Assert.Equal(10, PlayerPrefs.GetInt("Mis"));
        gui.Next();
        Assert.False(PlayerPrefs.HasKey("Help"));
        Assert.Equal(2, Application.loadedLevel);

        // At GameLevel and Mis 27, a win leaves Mis unchanged and hides the Next button.
        PlayerPrefs.SetInt("GameLevel", 27);
        PlayerPrefs.SetInt("Mis", 27);
        GUIInGame.GUIGame.ShowWIN();
        Assert.Equal(27, PlayerPrefs.GetInt("Mis"));
        Assert.False(GUIInGame.GUIGame.NextButton.activeSelf);
    }

    [Fact]
    public void SuppliesComeFromStockThenGoldThenAreRefused()
    {
        PlayerPrefs.SetInt("Bullet", 1);
        PlayerPrefs.SetInt("Gold", 150);
        Load(2);
        GUIInGame gui = GUIInGame.GUIGame;
        // The first buy draws on the stored bullet: Bullet goes from 1 to 0, one is equipped, and
        // gold stays at 150.
        gui.BuyBulletButton();
        Assert.Equal((0, 1, 150), (PlayerPrefs.GetInt("Bullet"), PlayerPrefs.GetInt("Bullet_equip"), PlayerPrefs.GetInt("Gold")));
        // With no stock left, the second buy costs 100 gold, taking it from 150 to 50.
        gui.BuyBulletButton();
        Assert.Equal((2, 50), (PlayerPrefs.GetInt("Bullet_equip"), PlayerPrefs.GetInt("Gold")));
        Assert.Equal("2", gui.EquipBullet.text);
        // Health is then refused with only 50 gold, and nothing is equipped.
        gui.BuyHealthButton();
        Assert.Equal("Not enough gold!", gui.TexNoti.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Health_equip"));
    }

    [Fact]
    public void TutorialStepsThroughToKillEnemyAndIsRemovedWithoutHelp()
    {
        PlayerPrefs.SetInt("Help", 1);
        Load(2);
        var help = Find<HelpGame>("Help");
        var input = Find<InputControl>("Player");
        // The tutorial starts the player at 80 hit points, so the health step has something to
        // restore.
        Assert.Equal(80, help.Player.hitPoints);
        // Fire moves the tutorial past its first step to the zoom prompt.
        input.fireButton = true;
        Engine.Frame();
        Assert.Equal("to Zoom", help.LabelHelp.text);
        // Holding the four other inputs together runs through to step 5 within 0.1 seconds and
        // shows the health button.
        input.zoomHold = input.reloadPress = input.selectNextPress = input.crouchHold = true;
        Engine.Run(0.1f);
        Assert.Equal(("to add health", 5), (help.LabelHelp.text, help.StepHelp));
        Assert.True(help.HealthButton.gameObject.activeSelf);
        // Raising hit points from 80 to 100 completes the health step and switches the main prompt
        // to Kill Enemy, with no Flesh enemies in the scene at that point.
        help.Player.hitPoints = 100;
        Engine.Frame();
        Assert.Equal("Kill Enemy", help.LabelHelpMain.text);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Flesh"));

        // Without Help, both tutorial objects are removed when the scene loads.
        PlayerPrefs.DeleteKey("Help");
        Load(2);
        Assert.Null(Find("Help"));
        Assert.Null(Find("HelpMain"));
    }

    [Fact]
    public void WalkerPatrolsItsWaypointsUnlessItsSpawnChanceRemovesIt()
    {
        Load(2);
        var walker = Find<AI_NEW>("Walker");
        Vector3 start = walker.transform.position;
        Engine.Run(4);
        Assert.True(Vector3.Distance(start, walker.transform.position) > 1);
        Assert.True(walker.animation.IsPlaying("walk"));
        Assert.Equal(WrapMode.Loop, walker.animation.wrapMode);

        GameObject last = Find("WayPoint3");
        walker.transform.position = last.transform.position;
        (walker.firstWayPoint, walker.patrolOnce) = (last.GetComponent<AutoWayPoint>(), true);
        // Closing and reopening restarts the walker from WayPoint3 with patrolOnce set, so it
        // stays at the last point instead of moving on.
        Program.Step("close:Walker");
        Program.Step("open:Walker");
        Engine.Run(2);
        Near(last.transform.position, walker.transform.position);

        AutoWayPoint first = Find<AutoWayPoint>("WayPoint1"), second = Find<AutoWayPoint>("WayPoint2");
        // Two waypoints at the same spot, each connected only to the other, give zero-length legs.
        // The walker must restart on them without logging errors.
        second.transform.position = walker.transform.position = first.transform.position;
        (first.connected, second.connected) = (new() { second }, new() { first });
        (walker.firstWayPoint, walker.patrolOnce) = (first, false);
        Program.Step("close:Walker");
        Program.Step("open:Walker");
        Assert.Empty(Engine.errors);

        // With a spawn chance of 0, the walker removes itself when enabled.
        walker.randomSpawnChance = 0;
        Program.Step("close:Walker");
        Program.Step("open:Walker");
        Assert.Null(Find("Walker"));
    }

    [Fact]
    public void DeathCameraFliesAtItsTargetAndEasesSlowMotion()
    {
        Load(2);
        // Slow motion starts at 0.2 and the death camera eases it upward: still at most 0.5 after
        // 0.3 seconds, and exactly 0.5 after two more. Over the same time the camera closes to
        // within 5 units of TargetDie.
        Time.timeScale = 0.2f;
        GameObject death = Find("DeathCamera");
        death.SetActive(true);
        Engine.Run(0.3f);
        Assert.InRange(Time.timeScale, 0.2f, 0.5f);
        Assert.True(death.transform.position.z > 0);
        Engine.Run(2);
        Assert.True(Vector3.Distance(death.transform.position, Find("TargetDie").transform.position) <= 5);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void BillboardFacesTheMainCamera()
    {
        Load(2);
        Transform board = Find("Billboard").transform, camera = Find("Main Camera").transform;
        Assert.True(Vector3.Dot(board.forward, (camera.position - board.position).normalized) > 0.999f);
    }

    [Fact]
    public void MoverKeepsPlayingWalk()
    {
        Load(2);
        var mover = Find<Animation>("Mover");
        // Stopping the animation is undone within one frame, so Walk plays again.
        mover.Stop();
        Engine.Frame();
        Assert.True(mover.IsPlaying("Walk"));
    }

    [Fact]
    public void EnemySkinsTakeOneOfTheirTwoMaterials()
    {
        Load(2);
        // The mission starts with four enemies, and each one picks either Skin1 or Skin2.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Flesh");
        Assert.Equal(4, enemies.Length);
        foreach (GameObject enemy in enemies)
            Assert.Contains(enemy.GetComponent<SkinnedMeshRenderer>().material.name, new[] { "Skin1", "Skin2" });
    }

    [Fact]
    public void SpawnerAddsARunningCopyOfItsPrefabEachTimeItIsEnabled()
    {
        Load(2);
        GameObject spawner = Find("Spawner");
        // Toggling the spawner enables it a second time, and two copies result, one for the enable
        // at load and one for this re-enable.
        spawner.SetActive(false);
        spawner.SetActive(true);
        Engine.Run(0.1f);
        var copies = Engine.FindAll("Crate(Clone)");
        Assert.Equal(2, copies.Count);
        Assert.All(copies, c => Assert.True(c.GetComponent<Animation>().IsPlaying("Walk")));
    }
}
