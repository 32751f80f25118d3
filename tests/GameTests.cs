/*
 * Plays the game end to end through Example, which turns text commands into waits, clicks, drags
 * and releases on named canvases and widgets. Each test opens a scene, drives it with Play and
 * checks the live objects, UI labels and GameData values. Play captures the console, so the game's
 * printed sounds and JniInit calls can be asserted as text. The tests share static state (the
 * GameControler instance's data, Master.masterNumber, Boss.bossNumber, Application.quitting), so
 * the assembly attribute runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game, played through the example's scenes and typed commands.</summary>
public class GameTests
{
    /// <summary>
    /// Read through the singleton on every use, so a test always sees the data of the current
    /// GameControler.Instance.
    /// </summary>
    static GameData Data { get { return GameControler.Instance.data; } }
    /// <summary>
    /// The scene name comes from the active build index looked up in Engine.sceneNames.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>Types the lines and returns what they print.</summary>
    static string Play(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Every command's output goes into the writer until the finally block puts the old writer
        // back, even when a command throws.
        Console.SetOut(output);
        try { foreach (var line in lines) Example.Run(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static void Open(string scene)
    {
        Example.Start();
        // LoadScene only records the wanted index, so the frame that follows is what actually
        // switches the scene.
        SceneManager.LoadScene(scene);
        Engine.Frame(Example.FrameTime);
    }

    /// <summary>The game scene with its spawner off and its first enemies gone.</summary>
    static void OpenGame()
    {
        Open("Game");
        Example.Find("Spawner").SetActive(false);
        // The first master and boss from the scene are removed so that each test counts only the
        // enemies it spawns itself.
        foreach (var enemy in Tagged("master").Concat(Tagged("boss"))) UnityEngine.Object.Destroy(enemy);
        // One more frame is run after the Destroy calls, so the test starts from a scene that is
        // already past them.
        Engine.Frame(Example.FrameTime);
    }

    static List<GameObject> Tagged(string tag) { return Engine.Objects.Where(g => g.tag == tag).ToList(); }
    static string Label(string name) { return Example.Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// The prefab is placed z units along the z axis, with no rotation.
    /// </summary>
    static GameObject Spawn(GameObject prefab, float z) { return UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, z), Quaternion.identity); }
    /// <summary>
    /// Returns the combined output of all the shots, so callers can count or search the sounds they
    /// print.
    /// </summary>
    static string Fire(int shots) { return Play(Enumerable.Repeat("click GameCanvas Fire", shots).ToArray()); }

    [Fact]
    public void HealthAdviceGivesWayToTheStartMenuAfterTwoSeconds()
    {
        Example.Start();
        // At 1.9 s the two-second advice scene is still showing; the next 0.2 s takes it past two
        // seconds.
        Play("wait 1.9");
        Assert.Equal("HealthGameAdvice", Scene);
        Play("wait 0.2");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void MusicLivesOnAcrossScenesAndStaysSingle()
    {
        Open("Start");
        var music = Example.Find("Music");
        Open("Game");
        Assert.Same(music, Example.Find("Music"));
        Open("Start");
        // Single also fails if returning to Start has created a second Music object.
        Assert.Same(music, Engine.Objects.Single(g => g.name == "Music"));
    }

    [Fact]
    public void StartMenuReportsToAndroidAndQuitAsksFirst()
    {
        Open("Start");
        Assert.Contains("JniInit(LoadStore)", Play("click StartCanvas LoadStore"));
        Assert.Equal("Store", Scene);
        Open("Start");
        Assert.Contains("JniInit(LoadGame)", Play("click StartCanvas LoadGame"));
        Assert.Equal("Game", Scene);
        Open("Start");
        bool quit = false;
        // The handler is unsubscribed before the final assertion because Application.quitting is
        // static and would otherwise hold this closure into later tests.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Assert.Contains("JniInit(Quit)", Play("click StartCanvas Quit"));
        Assert.NotNull(Example.Find("CancelCanvas"));
        Play("click CancelCanvas Cancel");
        Assert.Null(Example.Find("CancelCanvas"));
        Assert.False(quit);
        Play("click StartCanvas Quit", "click CancelCanvas Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void GameStartsWithFullHealthAndNoScore()
    {
        // Stale values are set before opening Game, so the assertions show that the scene resets
        // health to 100 and the score label to 0.
        Data.blood.value = 40;
        Data.score.value = 9;
        Open("Game");
        Assert.Equal(100, Example.Find("Blood").GetComponent<Slider>().value);
        Assert.Equal("0", Label("Score"));
    }

    [Fact]
    public void JoystickMovesThePlayerWithinItsPadAndReleaseStops()
    {
        OpenGame();
        var player = Example.Find("Player");
        var animator = player.GetComponent<Animator>();
        var knob = Example.Find("Knob").GetComponent<RectTransform>();
        // A 300-unit drag still leaves the knob at 100, the edge of its pad.
        Play("drag Joystick 0 300", "wait 1");
        Assert.Equal(new Vector2(0, 100), knob.anchoredPosition);
        Assert.True(animator.GetBool("Run"));
        Assert.Equal(31 * 5 * Example.FrameTime, player.transform.position.z, 3);
        Assert.Equal(0, player.transform.position.y);
        Play("drag Joystick 300 -600");
        Assert.Equal(new Vector2(1, -0.5f), Data.movement.value);
        Assert.True(animator.GetBool("Walk"));
        // After release, half a second passes with no movement, the Stay state is set and the knob
        // is back at the centre.
        Play("release Joystick");
        var stopped = player.transform.position;
        Play("wait 0.5");
        Assert.Equal(stopped, player.transform.position);
        Assert.True(animator.GetBool("Stay"));
        Assert.Equal(Vector2.zero, knob.anchoredPosition);
    }

    [Fact]
    public void LookTurnsTheBodyAndPitchesTheCameraWithinLimits()
    {
        OpenGame();
        var body = Example.Find("Player").transform;
        var camera = Example.Find("Camera").transform;
        // The asserted numbers work out as yaw += 0.5 × dx and pitch += −0.3 × dy: 180 gives 90,
        // and −100 gives 30, which tilts the camera down to forward.y −0.5.
        Play("drag ViewPad 180 -100");
        Assert.Equal(new Vector2(90, 30), Data.view.value);
        Assert.Equal(1, body.forward.x, 3);
        Assert.Equal(0, body.forward.y, 3);
        Assert.Equal(-0.5f, camera.forward.y, 3);
        // Yaw keeps growing without wrapping (90 + 900 = 990), while pitch would reach 30 − 90 =
        // −60 and is held at −40, so the camera looks up by sin 40°.
        Play("drag ViewPad 1800 300");
        Assert.Equal(new Vector2(990, -40), Data.view.value);
        Assert.Equal(0, body.forward.y, 3);
        Assert.Equal(MathF.Sin(40 * MathF.PI / 180), camera.forward.y, 3);
    }

    [Fact]
    public void ShotsDamageTheEnemyInFrontUntilItDies()
    {
        OpenGame();
        int masters = Master.masterNumber;
        Play("click GameCanvas ChangeWeapon 1");
        var master = Spawn(Example.MasterPrefab, 5);
        // Splitting on the sound text gives one more piece than there are matches, so subtracting
        // 1 counts the shots fired.
        Assert.Equal(4, Fire(4).Split("sound gun").Length - 1);
        Assert.Contains(master, Engine.Objects);
        Assert.NotNull(Example.Find("BloodEffect"));
        Assert.Null(Example.Find("DeathEffect"));
        Fire(1);
        Assert.Equal(1, Data.score.value);
        Assert.NotNull(Example.Find("DeathEffect"));
        Assert.DoesNotContain(master, Engine.Objects);
        // The master count is back to its value from before the spawn, so a killed master has left
        // the count.
        Assert.Equal(masters, Master.masterNumber);
        Play("wait 1.1");
        Assert.Null(Example.Find("BloodEffect"));
    }

    [Fact]
    public void ShotsMissTargetsOutOfRangeOrOfAnotherTag()
    {
        OpenGame();
        Play("click GameCanvas ChangeWeapon 1");
        // The master at 60 stays in the scene during the second volley; no BloodEffect shows that
        // neither target was hit.
        Spawn(Example.MasterPrefab, 60);
        Fire(5);
        Spawn(Example.MasterPrefab, 5).tag = "Untagged";
        Fire(5);
        Assert.Null(Example.Find("BloodEffect"));
        Assert.Equal(0, Data.score.value);
    }

    [Fact]
    public void TheSniperIsChosenOnlyOnceBought()
    {
        Data.sniper.value = 0;
        OpenGame();
        // The sniper is not owned, so choosing weapon 3 leaves weapon 1 selected.
        Play("click GameCanvas ChangeWeapon 1", "click GameCanvas ChangeWeapon 3");
        Assert.Equal(1, Data.attackWeapon.value);
        Data.sniper.value = 1;
        Spawn(Example.MasterPrefab, 60);
        Play("click GameCanvas ChangeWeapon 3");
        // One sniper shot kills a master at 60, a distance the default weapon did not reach in the
        // previous test.
        Assert.Contains("sound sniper", Fire(1));
        Assert.Equal(1, Data.score.value);
    }

    [Fact]
    public void SpawnerPutsEnemiesOnTheTerrainAtIntervalsThatGrowWithTheLiveOnes()
    {
        // The live count is raised by 10 to lengthen the spawn interval, and finally lowers it
        // again because the count is static and shared with other tests.
        Master.masterNumber += 10;
        try
        {
            Open("Game");
            Play("wait 1.8");
            // 1.8 s in, one boss and one master exist, and the master stands on the terrain at
            // height 0.
            Assert.Single(Tagged("boss"));
            Assert.Equal(0, Tagged("master").Single().transform.position.y);
            Play("wait 0.4");
            Assert.Equal(2, Tagged("master").Count);
        }
        finally
        {
            Master.masterNumber -= 10;
        }
    }

    [Fact]
    public void SpawnerNeedsTheTerrainAndStopsAtZeroHealth()
    {
        Open("Game");
        // With no object named Terrain, no new master appears; health at 0 then stops spawning
        // even after the terrain is back.
        Example.Find("Terrain").name = "Rock";
        Play("wait 1.5");
        Assert.Single(Tagged("master"));
        Example.Find("Rock").name = "Terrain";
        Data.blood.value = 0;
        Play("wait 1.5");
        Assert.Single(Tagged("master"));
    }

    [Fact]
    public void EnemiesInContactTakeHealthEverySecond()
    {
        OpenGame();
        var master = Spawn(Example.MasterPrefab, 0);
        Play("wait 1.1");
        // About one second of contact costs between 5 and 9 health.
        Assert.InRange(Data.blood.value, 91, 95);
        master.transform.position = new Vector3(0, 0, 50);
        int blood = Data.blood.value;
        Play("wait 2");
        Assert.Equal(blood, Data.blood.value);
        var boss = Spawn(Example.BossPrefab, 30);
        var animator = boss.GetComponent<Animator>();
        Play("wait 0.1");
        Assert.True(animator.GetBool("walk"));
        boss.transform.position = Vector3.zero;
        Play("wait 1.1");
        // The boss takes between 30 and 59 in the same time, and its animator leaves walk for
        // attack_01.
        Assert.InRange(blood - Data.blood.value, 30, 59);
        Assert.True(animator.GetBool("attack_01"));
        Assert.False(animator.GetBool("walk"));
    }

    [Fact]
    public void KillingABossScoresThirtyAndRemovesIt()
    {
        OpenGame();
        int bosses = Boss.bossNumber;
        var boss = Spawn(Example.BossPrefab, 30);
        // 4999 damage leaves the boss alive with only a BloodEffect; one more point kills it and
        // scores 30.
        boss.GetComponent<Boss>().Damage(Vector3.zero, 4999);
        Play("wait 0.1");
        Assert.Equal(bosses + 1, Boss.bossNumber);
        Assert.NotNull(Example.Find("BloodEffect"));
        Assert.Null(Example.Find("DeathEffect"));
        boss.GetComponent<Boss>().Damage(Vector3.zero, 1);
        Play("wait 0.1");
        Assert.Equal(30, Data.score.value);
        Assert.DoesNotContain(boss, Engine.Objects);
        Assert.Equal(bosses, Boss.bossNumber);
    }

    [Fact]
    public void DeathShowsOneResultsScreenWithTenCoinsAPointAndABestThatNeverFalls()
    {
        OpenGame();
        Data.maxScore.value = 2;
        Data.coin.value = 5;
        Data.score.value = 3;
        Data.blood.value = 0;
        // A second drop below zero must not open another results screen.
        Data.blood.value = -20;
        Play("wait 0.1");
        Assert.Single(Engine.Objects, g => g.name == "DeathCanvas");
        Assert.Equal("得分：3", Label("ScoreText"));
        Assert.Equal("最高得分：3", Label("MaxScoreText"));
        Assert.Equal("奖励：30", Label("CoinText"));
        // The reward is 3 points × 10 = 30 coins, added to the 5 already held.
        Assert.Equal(35, Data.coin.value);
        Assert.Contains("JniInit(LoadGame)", Play("click DeathCanvas LoadGame"));
        Assert.Equal("Game", Scene);
        Data.maxScore.value = 10;
        Data.score.value = 3;
        Data.blood.value = 0;
        Play("wait 0.1");
        // A score of 3 under a best of 10 leaves the best at 10.
        Assert.Equal("最高得分：10", Label("MaxScoreText"));
        Assert.Equal(10, Data.maxScore.value);
        Assert.Contains("JniInit(LoadStart)", Play("click DeathCanvas LoadStart"));
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void GameMenuTogglesAndLeadsBackToTheStartMenu()
    {
        Open("Game");
        Play("click GameCanvas changeAnim");
        Assert.NotNull(Example.Find("Menu"));
        Play("click GameCanvas changeAnim");
        Assert.Null(Example.Find("Menu"));
        Play("click GameCanvas LoadStart");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void StoreSellsTheDoubleGunOnlyForEnoughCoins()
    {
        Data.coin.value = 50;
        Data.doubleGun.value = 0;
        Data.doubleGunDamage.value = 0;
        Open("Store");
        // With only 50 coins, the purchase changes nothing and shows the tip.
        Play("click StoreCanvas updateTwoGun");
        Assert.Equal(50, Data.coin.value);
        Assert.Equal(0, Data.doubleGun.value);
        Assert.Equal("金币不足！", Label("Tip"));
        Play("click TipCanvas Quit");
        Assert.Null(Example.Find("TipCanvas"));
        Play("click StoreCanvas getCoin", "click StoreCanvas updateTwoGun");
        Assert.Equal("金币:450", Label("Coin"));
        Assert.Equal(1, Data.doubleGun.value);
        Assert.Equal("升级 200", Label("Buy2"));
        Play("click StoreCanvas updateTwoGun");
        // The double gun's next upgrade costs 200: 450 − 200 = 250.
        Assert.Equal(250, Data.coin.value);
        Assert.Equal("1", Label("Grade2"));
        Assert.Contains("JniInit(LoadStart)", Play("click StoreCanvas LoadStart"));
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void StoreRefusalsKeepTheCoinsAndShowATip()
    {
        Data.coin.value = 350;
        Data.doubleGun.value = 1;
        Data.sniper.value = 0;
        Open("Store");
        Assert.Equal("升级200", Label("Buy2"));
        Assert.Equal("购买 300", Label("Buy3"));
        // The sniper costs 300, leaving 350 − 300 = 50, and its button then offers an upgrade for
        // 400.
        Play("click StoreCanvas updateSniperGun");
        Assert.Equal("升级 400", Label("Buy3"));
        Assert.Equal(50, Data.coin.value);
        foreach (var button in new[] { "updateOneGun", "updateTwoGun", "updateSniperGun" })
        {
            // With 50 coins, each upgrade is refused, the coins are kept and a TipCanvas opens,
            // which must be closed before the next click.
            Play("click StoreCanvas " + button);
            Assert.Equal(50, Data.coin.value);
            Assert.NotNull(Example.Find("TipCanvas"));
            Play("click TipCanvas Quit");
        }
        Data.coin.value = 100;
        Data.gunDamage.value = 4;
        // At damage level 4 the upgrade costs all 100 coins, and the grade label then reads 5.
        Play("click StoreCanvas updateOneGun");
        Assert.Equal("金币:0", Label("Coin"));
        Assert.Equal("5", Label("Grade1"));
    }
}
