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
        Host.Register(Scene, () =>
        {
            if (core)
            {
                story = Build.Core();
                Build.Solid("ground", 0, -0.5f, 400, 1);
            }
            build();
        });
        Host.Load(Scene);
    }

    public static LocTextScr Text(string name, Transform parent = null)
    {
        var go = Build.Go(name, 0, 0, parent);
        go.Add<TextMesh>();
        return go.Add<LocTextScr>();
    }

    /// <summary>A stage object registered with StoryScr under its stage number.</summary>
    public static GameObject Stage(int n, bool active = false)
    {
        var go = Build.Go("part" + n, 0, 0, null, active);
        story.parts[n] = go;
        return go;
    }

    public static string Shown(LocTextScr t) => t.GetComponent<TextMesh>().text;
    public static HeroScr Hero => HeroScr.instance;
    public static int Level => PlayerPrefs.GetInt("nowLevel");
}
