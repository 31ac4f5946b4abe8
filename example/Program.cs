// The start: plays Unity's part for one story level scene, driven by commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    const string Usage = "commands: key A|D|W down|up, pointer X Y [down|up], tilt X Y Z, frames N, focus on|off, light LUX, screen off|on";
    static GameObject door;

    static void Main()
    {
        // Scene 2 is the level; the win goes on to scene 3, the same level again.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Host.Register(2, () => door = Build.LevelScene());
        Host.Register(3, () => door = Build.LevelScene());
        Host.Load(2);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length > 0) Console.WriteLine(Run(a) ? State() : Usage);
        }
    }

    // One command; false when it is unknown or malformed.
    static bool Run(string[] a)
    {
        var n = new float[4];
        bool Num(int count) => Enumerable.Range(1, count).All(i => float.TryParse(a[i], NumberStyles.Float, null, out n[i]));
        bool? On(int i, string on, string off) => a[i] == on ? true : a[i] == off ? false : null;
        switch (a[0], a.Length)
        {
            case ("key", 3) when Enum.TryParse(a[1], out KeyCode k) && Enum.IsDefined(k) && k.ToString() == a[1] && On(2, "down", "up") is bool kd: Host.Key(k, kd); break;
            case ("pointer", 3) when Num(2): Host.Pointer(n[1], n[2]); break;
            case ("pointer", 4) when Num(2) && On(3, "down", "up") is bool pd: Host.Pointer(n[1], n[2], pd); break;
            case ("tilt", 4) when Num(3): Host.Tilt(n[1], n[2], n[3]); break;
            case ("frames", 2) when int.TryParse(a[1], out int f) && f >= 0: Host.Frames(f); break;
            case ("focus", 2) when On(1, "on", "off") is bool fo: Host.Focus(fo); break;
            case ("light", 2) when Num(1): AndroidDevice.SetLight(n[1]); break;
            case ("screen", 2) when On(1, "on", "off") is bool so: if (so) AndroidDevice.ScreenOn(); else AndroidDevice.ScreenOff(); break;
            default: return false;
        }
        return true;
    }

    // The state line; a scene with no builder has no hero.
    static string State()
    {
        if (!HeroScr.instance) return $"frame {Host.frame} scene {Host.scene}: empty scene";
        Vector3 h = HeroScr.instance.getPlace(), c = Camera.main.transform.position;
        return $"frame {Host.frame} scene {Host.scene} level {StoryScr.instance.nowLevel} hero ({h.x:0.00}, {h.y:0.00}) " +
            $"camera ({c.x:0.00}, {c.y:0.00}) door {(door.activeSelf ? "shown" : "hidden")}";
    }
}

/// <summary>Builds a story level scene of the real classes, as the engine would load it.</summary>
public static class Build
{
    public const int HeroLayer = 8;

    /// <summary>The story's core: game, story, the hero (no ground), the camera following it, sound,
    /// music, the story UI with its arrows and the Android bridge.</summary>
    public static StoryScr Core()
    {
        // Game and story, in this order: StoryScr's Awake overrides the level GameScr's writes.
        Go("game").Add<GameScr>();
        var gameUi = Go("gameUi");
        foreach (string child in new[] { "winGO", "pause_block", "doit" }) Go(child, 0, 0, gameUi.transform, false);
        gameUi.Add<GameUIScr>();
        var story = Go("story").Add<StoryScr>();
        story.parts = new GameObject[40];

        // The hero on the ground, and the camera following it.
        var hero = Go("hero", 0, 0.5f);
        hero.tag = "Player";
        hero.layer = HeroLayer;
        hero.Add<Rigidbody2D>();
        Box(hero);
        hero.Add<HeroScr>().key = Go("key", 0, 0, hero.transform, false);
        var cam = Go("camera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        cam.Add<CameraScr>().needWidth = 16;
        var follow = cam.Add<CameraFollowScr>();
        follow.target = hero.transform;
        follow.minXAndY = new Vector2(-1000, -1000);
        follow.maxXAndY = new Vector2(1000, 1000);

        // Sound, music, the story UI and its arrows (under the camera, so they stay on screen).
        var sound = Go("sound");
        sound.Add<AudioSource>();
        sound.Add<SoundBarScr>().clips = Clips("sound", 25);
        var music = Go("music");
        music.Add<AudioSource>();
        music.Add<setMusicOLevelScr>().music = Clips("music", 5);
        var ui = Go("ui", 0, 0, cam.transform).Add<StoryUIscr>();
        var start = ui.gameObject.Add<StartStory>();
        start.arHelp = Go("arHelp", -5, 3, ui.transform);
        start.arR = Go("arR", 5, -3, ui.transform);
        start.arR.Add<ButtonInGameScr>();
        Box(start.arR, 1, 1, true);
        start.arPause = Go("arPause", 7, 4, ui.transform);
        Go("andbri").Add<AndBri>();
        return story;
    }

    /// <summary>The level: ground with a pit to the left; to the right a plate opening a door, a
    /// checkpoint and the win. Returns the door.</summary>
    public static GameObject LevelScene()
    {
        Core();
        Solid("ground", 40, -0.5f, 100, 1);

        // The plate, flush with the ground, opens the door wall behind it once.
        var door = Solid("door", 6, 1.5f, 0.5f, 3);
        var doorScr = door.Add<DoorScr>();
        doorScr.type = 1;
        var plate = Go("plate", 3, -0.05f);
        Go("base", 0, 0, plate.transform);
        Go("top", 0, 0.05f, plate.transform);
        Box(plate, 1, 0.1f);
        plate.Add<AudioSource>();
        var button = plate.Add<GameButtonScr>();
        button.layerMask = 1 << HeroLayer;
        button.dson = new DoSmthOnScr[] { doorScr };

        // The checkpoint saves story level 5 and keeps the door open when the level is loaded again.
        var check = Trigger("checkpoint", 9, 1).Add<CheckPointScr>();
        check.pointId = 5;
        check.toDis = new[] { door };
        check.toEnab = new GameObject[0];

        // The pit to the left sends the hero back to the start; the win lies to the right.
        Solid("pitFloor", -14, -3.5f, 6, 1);
        Trigger("pit", -14, -2, 6, 2).Add<KillScr>().respawn_place = new Vector2(0, 0.5f);
        Trigger("win", 13, 1).Add<triggerWinScr>();
        return door;
    }

    public static GameObject Go(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component, new() => go.AddComponent<T>();

    public static BoxCollider2D Box(GameObject go, float w = 1, float h = 1, bool trigger = false)
    {
        var bc = go.AddComponent<BoxCollider2D>();
        bc.size = new Vector2(w, h);
        bc.isTrigger = trigger;
        return bc;
    }

    public static GameObject Solid(string name, float x, float y, float w, float h) { var g = Go(name, x, y); Box(g, w, h); return g; }

    public static GameObject Trigger(string name, float x, float y, float w = 1, float h = 2)
    {
        var g = Go(name, x, y);
        Box(g, w, h, true);
        return g;
    }

    public static AudioClip[] Clips(string name, int n)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = new AudioClip(name + i);
        return clips;
    }
}
