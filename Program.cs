// The start: does the host's part. It builds the three scenes (what the engine's scene files would
// hold), loads scene 0, runs frames on the commands read from standard input and prints the screen.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps a name given to the click command to its handler; Build refills it for each scene, so
    /// only the current scene's buttons answer.
    /// </summary>
    static Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    public static void Main(string[] args)
    {
        // Any first argument other than android runs as the Linux player.
        Start(args.Length > 0 && args[0] == "android");
        string line;
        // Reads one command per line until input ends or Engine.quit is set, which
        // Application.Quit does.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
        // Destroys whatever is still loaded, sending each object OnDestroy, also when input simply
        // ran out.
        Application.Quit();
    }

    /// <summary>
    /// Engine.buildScene must be set before Engine.Load, which calls it to create the scene; tests
    /// call this directly instead of Main.
    /// </summary>
    public static void Start(bool android)
    {
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Engine.buildScene = Build;
        Engine.Load(0);
    }

    public static void Command(string line)
    {
        // The first word picks the command and the rest are its arguments; two spaces in a row
        // give an empty argument.
        string[] word = line.Split(' ');
        switch (word[0])
        {
            case "frames":
                // Counts down from the given number and stops early if a frame quits the game.
                for (int i = int.Parse(word[1]); i > 0 && !Engine.quit; i--)
                {
                    Engine.Frame();
                }
                break;
            case "touch":
                // Puts one finger down and falls through to move the mouse, since GetTouch reports
                // the mouse position; release lifts the finger but leaves the mouse where it was.
                Input.touchCount = 1;
                goto case "mouse";
            case "mouse":
                // Coordinates are screen pixels; on the 480 by 800 screen, 240 400 is the centre,
                // which the camera maps to world 0,0.
                Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0f);
                break;
            case "release":
                Input.touchCount = 0;
                break;
            case "key":
                // The key counts as pressed only during the next frame, which clears it at its
                // end.
                Input.keyDown = Enum.Parse<KeyCode>(word[1]);
                break;
            case "click":
                // Names not registered by Build are ignored. The handler runs outside any frame,
                // and one frame follows so that what it queued, such as a scene change that
                // Engine.Frame performs at its end, takes effect.
                if (buttons.TryGetValue(word[1], out Action press))
                {
                    press();
                    Engine.Frame();
                }
                break;
            case "show":
                Console.WriteLine("scene " + Engine.scene);
                foreach (GameObject go in Engine.objects)
                {
                    Text text = go.GetComponent<Text>();
                    Canvas canvas = go.GetComponent<Canvas>();
                    // Prints name, tag and position with at most two decimals (0.756 gives 0.76,
                    // −3 gives −3), then any text in quotes with line breaks as |, and on or off
                    // for a canvas.
                    Console.WriteLine(go.name + " " + go.tag + " " + go.transform.position.x.ToString("0.##") + " " + go.transform.position.y.ToString("0.##")
                        + (text != null ? " \"" + text.text.Replace("\n", "|") + "\"" : "") + (canvas != null ? (canvas.enabled ? " on" : " off") : ""));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Called by Engine.Load after the previous scene's objects are gone; every object made by Add
    /// gets Awake once Build returns.
    /// </summary>
    static void Build(int scene)
    {
        buttons.Clear();
        if (scene == 0)
        {
            GameObject splash = Add("Splash");
            splash.AddComponent<GUITexture>().texture = new Texture { width = 1024, height = 512 };
            splash.AddComponent<SplashScreen>();
        }
        else if (scene == 1)
        {
            SaveData saveData = Add("SaveData").AddComponent<SaveData>();
            saveData.Score = Add("Score").AddComponent<Text>();
            saveData.BestScore = Add("BestScore").AddComponent<Text>();
            // Made without Add, so it stays out of the scene; it is only the pattern that copies
            // named Clear(Clone) come from.
            saveData.Clear = new GameObject("Clear");
            buttons["MainSceneStart"] = Add("TitleManager").AddComponent<TitleManager>().MainSceneStart;
        }
        else
        {
            // Prefabs are wired before the scene objects that hold them: plain enemies and both
            // boss bolt kinds fire copies of the same enemy bolt, and the boss fires the two boss
            // bolt kinds.
            GameObject enemyBolt = Prefab<EnemyBoltMove>("EnemyBolt", "EnemyBolt").gameObject;
            BossBoltMove1 bossBolt1 = Prefab<BossBoltMove1>("BossBolt1", "EnemyBolt");
            bossBolt1.LaserPrefab1 = enemyBolt;
            BossBoltMove2 bossBolt2 = Prefab<BossBoltMove2>("BossBolt2", "EnemyBolt");
            bossBolt2.LaserPrefab2 = enemyBolt;
            Boss boss = Prefab<Boss>("Boss", "Enemy");
            boss.LaserPrefab1 = bossBolt1.gameObject;
            boss.LaserPrefab2 = bossBolt2.gameObject;
            Enemy enemy = Prefab<Enemy>("Enemy", "Enemy");
            enemy.LaserPrefab = enemyBolt;

            Add("GameManager").AddComponent<GameManager>().Score = Add("Score").AddComponent<Text>();
            // The ship stands on the row y = −3 with a 0.3 collider, the same size as every
            // prefab's.
            GameObject player = Add("Player", "Player", -3f);
            player.AddComponent<Collider2D>().radius = 0.3f;
            player.AddComponent<Player>().LaserPrefab = Prefab<BoltMove>("Bolt", "Bolt").gameObject;
            // The spawner sits on the row y = 4.5; SpawnManager changes only its x.
            SpawnManager spawnManager = Add("SpawnManager", y: 4.5f).AddComponent<SpawnManager>();
            spawnManager.EnemyPrefab = enemy.gameObject;
            spawnManager.BossPrefab = boss.gameObject;
            spawnManager.LifePrefab = Prefab<BossLifeMove>("Life", "Life").gameObject;
            spawnManager.PowerPrefab = Prefab<BossLifeMove>("Power", "Power").gameObject;
            Pause pause = Add("Pause").AddComponent<Pause>();
            pause.pauseCanvas = Add("PauseCanvas").AddComponent<Canvas>();
            pause.pauseCanvas.enabled = false;
            buttons["PanelOpen"] = pause.PanelOpen;
            buttons["GoMain"] = pause.GoMain;
            buttons["YES"] = pause.YES;
        }
    }

    /// <summary>
    /// A scene object, registered in Engine.objects, so it gets frames, collisions and a line in
    /// show.
    /// </summary>
    static GameObject Add(string name, string tag = "Untagged", float y = 0f)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(0f, y, 0f);
        Engine.objects.Add(go);
        return go;
    }

    /// <summary>
    /// Unlike Add, the object is not registered, so it stays inert until Instantiate copies it,
    /// with its tag and 0.3 collider, into the scene.
    /// </summary>
    static T Prefab<T>(string name, string tag) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<Collider2D>().radius = 0.3f;
        return go.AddComponent<T>();
    }
}
