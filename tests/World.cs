using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scenes of the real classes in the engine stand-in, as a level would hold them.</summary>
static class World
{
    public const int Scene = 2;
    static StoryScr story;

    /// <summary>Forgets all, registers build as scene 2 (after the story core) and loads it.</summary>
    public static void Start(Action build, int level = -1, bool core = true)
    {
        Host.Reset();
        MyConst.isSound = true;
        StoryScr.shelf = 0;
        if (level >= 0) PlayerPrefs.SetInt("nowLevel", level);
        Host.Register(Scene, () => { if (core) Core(); build(); });
        Host.Load(Scene);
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

    /// <summary>The story's core: StoryScr, the hero on ground at (0, 0.5), the main camera following it,
    /// the sound bar, the music, the story UI and StartStory with its right arrow.</summary>
    public static void Core()
    {
        Go("game").Add<GameScr>();
        var gameUi = Go("gameUi");
        foreach (string child in new[] { "winGO", "pause_block", "doit" }) Go(child, 0, 0, gameUi.transform, false);
        gameUi.Add<GameUIScr>();
        story = Go("story").Add<StoryScr>();
        story.parts = new GameObject[40];
        var hero = Go("hero", 0, 0.5f);
        hero.tag = "Player";
        hero.layer = 8;
        hero.Add<Rigidbody2D>();
        Box(hero);
        hero.Add<HeroScr>().key = Go("key", 0, 0, hero.transform, false);
        Solid("ground", 0, -0.5f, 400, 1);
        var cam = Go("camera", 0, 0);
        cam.transform.position = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        cam.Add<CameraScr>().needWidth = 16;
        var follow = cam.Add<CameraFollowScr>();
        follow.target = hero.transform;
        follow.minXAndY = new Vector2(-1000, -1000);
        follow.maxXAndY = new Vector2(1000, 1000);
        var sound = Go("sound");
        sound.Add<AudioSource>();
        sound.Add<SoundBarScr>().clips = Clips("sound", 25);
        var music = Go("music");
        music.Add<AudioSource>();
        music.Add<setMusicOLevelScr>().music = Clips("music", 5);
        var ui = Go("ui").Add<StoryUIscr>();
        var start = ui.gameObject.Add<StartStory>();
        start.arHelp = Go("arHelp", -5, 3, ui.transform);
        start.arR = Go("arR", 5, -3, ui.transform);
        start.arR.Add<ButtonInGameScr>();
        Box(start.arR, 1, 1, true);
        start.arPause = Go("arPause", 7, 4, ui.transform);
        Go("andbri").Add<AndBri>();
    }

    public static AudioClip[] Clips(string name, int n)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = new AudioClip(name + i);
        return clips;
    }

    public static LocTextScr Text(string name, Transform parent = null)
    {
        var go = Go(name, 0, 0, parent);
        go.Add<TextMesh>();
        return go.Add<LocTextScr>();
    }

    /// <summary>A stage object registered with StoryScr under its stage number.</summary>
    public static GameObject Stage(int n, bool active = false)
    {
        var go = Go("part" + n, 0, 0, null, active);
        story.parts[n] = go;
        return go;
    }

    public static string Shown(LocTextScr t) => t.GetComponent<TextMesh>().text;
    public static HeroScr Hero => HeroScr.instance;
    public static int Level => PlayerPrefs.GetInt("nowLevel");
}
