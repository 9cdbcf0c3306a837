// Does for the game what the Unity editor's scenes and player would: builds the scenes, with named
// placeholders for art and sound, and plays one frame of 0.1 s per line typed.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Runs until the game calls Application.Quit, which sets Player.HasQuit, or until standard
    /// input ends and ReadLine gives null; each line read is played as one frame and its summary
    /// printed.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Player.HasQuit && (line = Console.ReadLine()) != null) Console.WriteLine(Play(line));
    }

    // Registers the scenes and loads the menu.
    public static void Start()
    {
        // No scene is being built yet, so these two objects stay out of Player's scene list and
        // get no frames themselves; they serve only as the templates handed to the spawners as
        // bubblePrefab.
        var upper = new GameObject("Bubble");
        var bubble = upper.AddComponent<Bubble>();
        bubble.sprites = Named<Sprite>("A", "A paired", "T", "T paired", "G", "G paired", "C", "C paired");
        bubble.inputStartCoordinate = -1.5f;
        bubble.inputStopCoordinate = 1.5f;
        upper.AddComponent<SpriteRenderer>();
        upper.AddComponent<Rigidbody2D>();

        var lower = new GameObject("BubbleLower");
        var lowerBubble = lower.AddComponent<BubbleLower>();
        lowerBubble.sprites = Named<Sprite>("hidden", "A wrong", "A right", "T wrong", "T right", "C wrong", "C right",
            "G wrong", "G right", "failed");
        lowerBubble.audioClips = Named<AudioClip>("T right", "T wrong", "A right", "A wrong", "G right", "G wrong",
            "C right", "C wrong", "failed");
        lowerBubble.inputStartCoordinate = -1.5f;
        lowerBubble.inputStopCoordinate = 1.5f;
        lower.AddComponent<SpriteRenderer>();
        lower.AddComponent<AudioSource>();
        lower.AddComponent<Rigidbody2D>();

        // Each builder runs again on every load, so a scene's objects are always new ones; menu
        // and GameOver get only the music object and a LevelManager.
        Player.AddScene("menu", () => Common());
        Player.AddScene("GameOver", () => Common());
        Player.AddScene("SampleScene", () => Level(upper, lower));
        Player.AddScene("Tutorial", () => Level(upper, lower));
        Player.Load("menu");
    }

    // Plays one line: a button in the menu and GameOver, the keys pressed in a level.
    public static string Play(string line)
    {
        var levelManager = Object.FindObjectOfType<LevelManager>();
        // In the menu and GameOver a line is a button, either "quit" or the name of a scene to
        // load, and it is then blanked so that no key reaches the frame.
        if (levelManager.getScene() is "menu" or "GameOver")
        {
            if (line == "quit") levelManager.Quit();
            else if (line != "") levelManager.LoadScene(line);
            line = "";
        }
        Player.Frame(0.1f, line);

        // Looked up after the frame, so the summary shows the scene now loaded; in the menu both
        // are null, and manager?. makes the whole score field null, which concatenates as empty
        // text.
        var manager = Object.FindObjectOfType<MyGameManager>();
        var scenery = Object.FindObjectOfType<MapSpriteEditor>();
        var shown = scenery == null ? Array.Empty<GameObject>() : scenery.HumanObjects.Concat(scenery.LightObjects);
        // The summary reads scene | score text | active human and light objects | sprite of the
        // bubble in each input window.
        return Object.FindObjectOfType<LevelManager>().getScene() + " | " + manager?.scoreText.text + " | "
            + string.Join(" ", shown.Where(o => o.activeSelf).Select(o => o.name))
            + " | upper: " + InWindow<Bubble>(b => b.isAccessible) + " | lower: " + InWindow<BubbleLower>(b => b.isAccessible);
    }

    /// <summary>
    /// Takes the first bubble of type T, in scene order, that passes the accessible test and gives
    /// its sprite name, or "-" when none does.
    /// </summary>
    static string InWindow<T>(Func<T, bool> accessible) where T : Component =>
        Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(accessible)
            .Select(b => b.GetComponent<SpriteRenderer>().sprite.name).FirstOrDefault() ?? "-";

    static T[] Named<T>(params string[] names) where T : Object, new() =>
        names.Select(name => new T { name = name }).ToArray();

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static LevelManager Common()
    {
        var music = new GameObject("Music");
        music.AddComponent<AudioManager>();
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
        return Add<LevelManager>("LevelManager");
    }

    static void Level(GameObject upper, GameObject lower)
    {
        var manager = Add<MyGameManager>("GameManager");
        manager.levelManager = Common();
        manager.scoreText = Add<Text>("Score");
        var scenery = Add<MapSpriteEditor>("Scenery");
        // Four humans and eight lights, numbered from 1; names such as "Human 1" and "Light 2"
        // appear in the summary while active.
        scenery.HumanObjects = Objects("Human", 4);
        scenery.LightObjects = Objects("Light", 8);
        manager.upperSpawner = Spawner(upper, 1);
        manager.lowerSpawner = Spawner(lower, -1);
    }

    static GameObject[] Objects(string name, int count) =>
        Enumerable.Range(1, count).Select(i => new GameObject(name + " " + i)).ToArray();

    // A spawner left of the camera's view (x from -8.9 to 8.9), sending bubbles right across it.
    static Spawner Spawner(GameObject prefab, float y)
    {
        var spawner = Add<Spawner>("Spawner");
        // xpos and ypos mirror the position: y is 1 for upper bubbles and -1 for lower ones.
        spawner.transform.position = new Vector3(spawner.xpos = -10, spawner.ypos = y);
        spawner.bubbleSpeed = 3;
        spawner.spawnDistance = 6;
        // bubblePrefab is private, so it is set by reflection; the name must match Spawner's field
        // exactly, or GetField gives null and SetValue throws.
        typeof(Spawner).GetField("bubblePrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(spawner, prefab);
        return spawner;
    }
}
