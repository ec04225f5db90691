/*
 * Drives the game end to end through Program.Command and the stub engine, checking the title, ads,
 * ship control, firing, enemies, boss, lives, scoring, pause and spawn order. All tests share the
 * engine's static state, so each one begins with NewGame or Play, which tears down the previous
 * game and starts again from the splash scene. Meet and Shoot make collisions happen on demand by
 * placing a copy of a prefab on a target and running one frame. Positions, frame counts and scores
 * in the assertions follow from the stub's fixed 0.02 second step and its 480 by 800 screen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests, which share the engine's static state, run one at a time.
public class GameTests
{
    /// <summary>
    /// Application.Quit kills every object, kept ones too, and the resets that follow keep time
    /// scale, touches and mouse from leaking between tests. The mouse starts at the screen centre,
    /// world 0,0, and BestScore is zeroed only in the in-memory prefs, after Start.
    /// </summary>
    static void NewGame(bool android = false)
    {
        Application.Quit();
        Engine.quit = false;
        Time.timeScale = 1f;
        Input.touchCount = 0;
        Input.mousePosition = new Vector3(240f, 400f, 0f);
        Program.Start(android);
        PlayerPrefs.SetInt("BestScore", 0);
    }

    static void Play(bool android = false)
    {
        NewGame(android);
        // Presses start straight from the splash, so scene 2 is running when Play returns.
        Run("frames 1", "click MainSceneStart");
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    static GameObject[] Live(string name) => Engine.objects.Where(o => o.name == name).ToArray();

    /// <summary>
    /// Reads the first live object of that name, which must exist and carry a Text.
    /// </summary>
    static string Shown(string name) => Live(name)[0].GetComponent<Text>().text;

    static int Score => GameManager.instance.getScore();

    static float ShipX => Player.instance.transform.position.x;

    /// <summary>
    /// The copy lands on the target's position, so their colliders overlap and the next frame sends
    /// OnTriggerEnter2D to both sides.
    /// </summary>
    static void Meet(GameObject prefab, GameObject target)
    {
        Object.Instantiate(prefab, target.transform.position, Quaternion.identity);
        Run("frames 1");
    }

    static void Shoot(GameObject target) => Meet(Player.instance.LaserPrefab, target);

    [Fact]
    public void SplashKeepsAspectAndLoadsTitleOnce()
    {
        NewGame();
        SplashScreen splash = SplashScreen.me;
        Run("frames 3");
        Assert.Equal(1f, splash.transform.localScale.x);
        Assert.Equal(0.3f, splash.transform.localScale.y, 4);
        Assert.Equal(1, Engine.scene);
        Assert.Single(Live("SaveData"));
    }

    [Fact]
    public void TitleShowsLastScoreAndBestFromPlayerPrefs()
    {
        NewGame();
        PlayerPrefs.SetInt("BestScore", 700);
        Run("frames 1", "click MainSceneStart");
        GameManager.instance.AddScore(250);
        Run("click GoMain", "frames 1");
        Assert.Equal("Score\n250", Shown("Score"));
        Assert.Equal("Best Score\n700", Shown("BestScore"));
    }

    [Theory]
    [InlineData(59999, false)]
    [InlineData(60000, true)]
    public void ClearShowsOnlyFromBestOf60000(int best, bool clear)
    {
        NewGame();
        PlayerPrefs.SetInt("BestScore", best);
        Run("frames 2");
        // The title copies its Clear pattern only when BestScore is at least 60000.
        Assert.Equal(clear, Live("Clear(Clone)").Length == 1);
    }

    [Fact]
    public void AdShowsOnEveryFifthTitleVisitAndNeverOffline()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // An ad is detected as any console output during a visit, since the stub's Show only
        // prints a line starting with "ad".
        Console.SetOut(output);
        NewGame();
        Run("frames 1");
        List<bool> ads = new List<bool>();
        for (int visit = 0; visit < 11; visit++)
        {
            // Visits 0 to 5 are online and 6 to 10 offline; the assertions expect exactly one ad
            // in the first five, visit 5 to repeat visit 0, and none offline.
            Application.internetReachability = visit < 6 ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            int before = output.ToString().Length;
            Run("click MainSceneStart", "click GoMain");
            ads.Add(output.ToString().Length > before);
        }
        Console.SetOut(console);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Single(ads.Take(5), true);
        Assert.Equal(ads[0], ads[5]);
        Assert.DoesNotContain(true, ads.Skip(6));
        Assert.Contains("ad video", output.ToString());
    }

    [Fact]
    public void StartButtonOpensTheGameWithAFreshHud()
    {
        NewGame();
        Run("frames 1", "click MainSceneStart");
        Assert.Equal(2, Engine.scene);
        Assert.Equal("Stage 1\nScore 0\nLife 10", Shown("Score"));
    }

    [Fact]
    public void ShipFollowsTheMouseFromWhereItBeganClampedOnItsRow()
    {
        Play();
        Run("frames 1", "mouse 300 400", "frames 1");
        // x 300 maps to (2 × 300 / 480 − 1) × 5 × 480 / 800 = 0.75. At 480 the point is 3 and at 0
        // it is −3, so 2.5 and −2.5 show the clamp.
        Assert.Equal(0.75f, ShipX, 4);
        Assert.Equal(-3f, Player.instance.transform.position.y);
        Run("mouse 480 400", "frames 1");
        Assert.Equal(2.5f, ShipX);
        Run("mouse 0 400", "frames 1");
        Assert.Equal(-2.5f, ShipX);
    }

    [Fact]
    public void OnAndroidEachOneFingerDragMovesTheShipOnFromWhereItWas()
    {
        Play(true);
        Run("mouse 300 400", "frames 1");
        // On Android the mouse alone does not move the ship.
        Assert.Equal(0f, ShipX);
        Run("touch 240 400", "frames 1", "touch 300 400", "frames 1", "release", "frames 1", "touch 100 400", "frames 1", "touch 160 400", "frames 1");
        // Each pixel is 0.0125 world units, so each 60 pixel drag adds 0.75: 0.75 + 0.75 = 1.5,
        // not −1, the world x of pixel 160.
        Assert.Equal(1.5f, ShipX, 4);
    }

    [Fact]
    public void ShipFiresLasersUpAndPowerShortensTheDelay()
    {
        Play();
        // 45 frames are 0.9 seconds. Bolts climb 0.1 per frame, so a gap of 1.9 to 2.3 means shots
        // about 0.4 seconds apart, and 1.3 to 1.5 after the Power item about 0.28 seconds.
        Run("frames 45");
        float[] bolts = Live("Bolt(Clone)").Select(b => b.transform.position.y).ToArray();
        Assert.Equal(2, bolts.Length);
        Assert.InRange(bolts[0] - bolts[1], 1.9f, 2.3f);
        Meet(SpawnManager.instance.PowerPrefab, Player.instance.gameObject);
        Assert.Empty(Live("Power(Clone)"));
        Run("frames 40");
        bolts = Live("Bolt(Clone)").Select(b => b.transform.position.y).TakeLast(2).ToArray();
        Assert.InRange(bolts[0] - bolts[1], 1.3f, 1.5f);
    }

    [Fact]
    public void EnemiesComeFallAndFireAtTheShip()
    {
        Play();
        // Steps one frame at a time so the first enemy bolt is caught just after it is fired.
        for (int frame = 0; frame < 300 && Live("EnemyBolt(Clone)").Length == 0; frame++)
        {
            Run("frames 1");
        }
        GameObject bolt = Live("EnemyBolt(Clone)").Single();
        Assert.InRange(Live("Enemy(Clone)").Single().transform.position.y, 3.6f, 3.75f);
        float aim = ShipX - SpawnManager.instance.getPosition(), x = bolt.transform.position.x;
        Run("frames 10");
        // Over ten frames the bolt drifts by 0.2 times the ship's offset from the spawner's x,
        // that is 0.02 of it per frame.
        Assert.Equal(x + aim * 0.2f, bolt.transform.position.x, 4);
    }

    [Fact]
    public void EnemyLifeGrowsEvery12000PointsAndAKillScores100More()
    {
        Play();
        // An inactive spawner gets no FixedUpdate, so no other spawns disturb the test.
        SpawnManager.instance.gameObject.SetActive(false);
        GameObject enemy = Object.Instantiate(SpawnManager.instance.EnemyPrefab, new Vector3(2f, 0f, 0f), Quaternion.identity);
        Shoot(enemy);
        Assert.True(enemy == null);
        // The totals read as one point per hit plus 100 per kill: 0 + 1 + 100 = 101, then 12000 +
        // 1 + 1 + 100 = 12102, the second enemy needing two hits.
        Assert.Equal(101, Score);
        GameManager.instance.AddScore(11899);
        enemy = Object.Instantiate(SpawnManager.instance.EnemyPrefab, new Vector3(2f, 0f, 0f), Quaternion.identity);
        Shoot(enemy);
        Assert.False(enemy == null);
        Shoot(enemy);
        Assert.True(enemy == null);
        Assert.Equal(12102, Score);
    }

    [Fact]
    public void BossFiresDriftingBoltsAndTakesScoreOver1000HitsThenScores500More()
    {
        Play();
        SpawnManager.instance.gameObject.SetActive(false);
        GameManager.instance.AddScore(3000);
        GameObject boss = Object.Instantiate(SpawnManager.instance.BossPrefab, new Vector3(2f, 3f, 0f), Quaternion.identity);
        // 180 frames are 3.6 seconds, during which the boss must sink from 3 to 1.2 and fire one
        // bolt of each boss kind.
        Run("frames 180");
        Assert.Equal(1.2f, boss.transform.position.y, 4);
        GameObject bolt1 = Live("BossBolt1(Clone)").Single(), bolt2 = Live("BossBolt2(Clone)").Single();
        Assert.True(bolt1.transform.position.x > 2f && bolt2.transform.position.x < 2f);
        Assert.Equal(2, Live("EnemyBolt(Clone)").Length);
        Shoot(bolt1);
        Assert.True(bolt1 == null);
        // Destroying a boss bolt adds nothing to the score.
        Assert.Equal(3000, Score);
        Shoot(boss);
        Shoot(boss);
        Assert.False(boss == null);
        Shoot(boss);
        Assert.True(boss == null);
        // 3000 + 3 hits + 500 = 3503.
        Assert.Equal(3503, Score);
    }

    [Fact]
    public void HitsCostLivesALifeItemGivesOneBackAndTheLastEndsTheRun()
    {
        Play();
        SpawnManager.instance.gameObject.SetActive(false);
        GameObject enemyBolt = SpawnManager.instance.EnemyPrefab.GetComponent<Enemy>().LaserPrefab;
        // The enemy's bolt prefab placed on the ship counts as one hit.
        Meet(enemyBolt, Player.instance.gameObject);
        Assert.Equal("Stage 1\nScore 0\nLife 9", Shown("Score"));
        Meet(SpawnManager.instance.LifePrefab, Player.instance.gameObject);
        Assert.Equal("Stage 1\nScore 0\nLife 10", Shown("Score"));
        for (int hit = 0; hit < 10; hit++)
        {
            Assert.Equal(2, Engine.scene);
            Meet(enemyBolt, Player.instance.gameObject);
        }
        // With 10 lives restored, the tenth hit sends the game back to the title.
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void ScoreOf60000EndsTheRunAndTheBestOutlivesARestart()
    {
        Play();
        // Removes the prefs file so the child process sees only what this run saves.
        File.Delete("PlayerPrefs.txt");
        GameManager.instance.AddScore(12000);
        Assert.Equal("Stage 2\nScore 12000\nLife 10", Shown("Score"));
        GameManager.instance.AddScore(48000);
        Run("frames 1");
        Assert.Equal(1, Engine.scene);
        // A fresh process starts from the splash and reads BestScore from the file, so the best
        // must have been saved before the run ended; show prints text line breaks as |.
        Process game = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true });
        game.StandardInput.Write("frames 2\nshow\n");
        game.StandardInput.Close();
        string screen = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        Assert.Contains("\"Best Score|60000\"", screen);
    }

    [Fact]
    public void PauseFreezesPlayUntilToggledAndLeadsToTitleOrQuits()
    {
        Play();
        Run("frames 40", "key Escape", "frames 1");
        Canvas panel = Live("PauseCanvas")[0].GetComponent<Canvas>();
        Assert.True(panel.enabled);
        // A snapshot of every name and y; 60 paused frames must leave it unchanged.
        string screen = string.Join(" ", Engine.objects.Select(o => o.name + o.transform.position.y));
        Run("frames 60");
        Assert.Equal(screen, string.Join(" ", Engine.objects.Select(o => o.name + o.transform.position.y)));
        Run("click PanelOpen", "frames 20");
        Assert.False(panel.enabled);
        // 20 unpaused frames after the earlier 40 bring the spawner's time past one second, which
        // gives one spawn.
        Assert.Single(Live("Enemy(Clone)"));
        Run("click GoMain");
        Assert.Equal(1, Engine.scene);
        Run("click MainSceneStart", "click YES");
        Assert.True(Engine.quit);
        // YES quits: Application.Quit empties the scene and sets Engine.quit.
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void SpawnerSendsALifeEvery5thAPowerEvery10thAndTheBossEvery20th()
    {
        Play();
        // An inactive ship cannot be hit, so the run lasts long enough for 20 spawns.
        Player.instance.gameObject.SetActive(false);
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<string> spawned = new List<string>();
        // Each spawn waits a little over 50 frames of 0.02 seconds, so 20 spawns fit in about 1020
        // frames.
        for (int frame = 0; frame < 1100; frame++)
        {
            Run("frames 1");
            // Enemy bolts are left out, and the seen set counts each clone once.
            spawned.AddRange(Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o.tag != "EnemyBolt" && seen.Add(o)).Select(o => o.name));
        }
        string[] expected = Enumerable.Range(1, 20).Select(n => n % 20 == 0 ? "Boss(Clone)" : n % 10 == 0 ? "Power(Clone)" : n % 5 == 0 ? "Life(Clone)" : "Enemy(Clone)").ToArray();
        Assert.Equal(expected, spawned.Take(20));
    }
}
