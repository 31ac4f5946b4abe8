/*
 * Scene-level tests that start a world through World.Start with a setup callback and optional
 * start level, drive input and time through Host, and assert on positions, active flags, levels
 * and shown text. Small helpers build objects and wrap input. Key holds or releases a key for a
 * span of seconds, At teleports the hero and lets two frames pass, and Reloads checks that the
 * hero object was replaced. Plate, Stage28 and Msg assemble pressure plates, a stage-28 button
 * target and elevator messages for the tests that need them.
 */
using System;
using static UnityEngine.KeyCode;
using UnityEngine;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// Read from World on every use, so after a reload it yields the new hero object.
    /// </summary>
    static HeroScr H => World.Hero;
    static Vector3 Cam => Camera.main.transform.position;
    static GameObject G(string n, float x = 0, float y = 0, Transform p = null, bool a = true) => Build.Go(n, x, y, p, a);
    static GameObject Tr(string n, float x) => Build.Trigger(n, x, 0);

    /// <summary>
    /// Sets the key state and then advances the given number of seconds, so a call with down true
    /// both presses and holds.
    /// </summary>
    static void Key(KeyCode k, bool down, float s)
    {
        Host.Key(k, down);
        Host.Seconds(s);
    }
    static Vector3 Px(Vector3 w) => Camera.main.WorldToScreenPoint(w);
    static Touch T(Vector3 p, TouchPhase ph) => new Touch { position = p, phase = ph };

    /// <summary>
    /// Teleports the hero, then runs two frames so triggers entered at the new place can react
    /// before the asserts.
    /// </summary>
    static void At(float x, float y = 0.5f)
    {
        H.setPlace(x, y);
        Host.Frames(2);
    }

    /// <summary>
    /// Keeps the old hero reference and asserts that a new one exists after moving to x. This is
    /// how a restart, loss or shape reset shows up.
    /// </summary>
    static void Reloads(float x)
    {
        var h = H;
        At(x);
        Assert.NotSame(h, H);
    }

    /// <summary>
    /// The plate is a 1 by 0.4 trigger at height 0.2. Its "base" child is added before "top", so
    /// GetChild(1) is the top that the tests watch sink.
    /// </summary>
    static GameObject PlateBody(float x)
    {
        var g = Build.Trigger("plate", x, 0.2f, 1, 0.4f);
        G("base", 0, 0, g.transform);
        G("top", 0, 0.1f, g.transform);
        g.Add<AudioSource>();
        return g;
    }

    /// <summary>
    /// The plate component is dynamic so both GameButtonScr and GameButton2Scr can be given a
    /// layerMask and dson. The mask 1 &lt;&lt; layer sets a single bit, for example 256 for layer
    /// 8.
    /// </summary>
    static GameObject Plate<P>(float x, int layer, params DoSmthOnScr[] ds) where P : Component, new()
    {
        var g = PlateBody(x);
        dynamic b = g.Add<P>();
        b.layerMask = (LayerMask)(1 << layer);
        b.dson = ds;
        return g;
    }

    /// <summary>
    /// Adds part28scr to stage 28 and returns a GameButtonDoThisScr whose level field is 28. The
    /// plate tests use it to see the level advance only when the current level matches.
    /// </summary>
    static GameButtonDoThisScr Stage28()
    {
        World.Stage(28).Add<part28scr>().go1 = G("g1");
        var gd = G("gd").Add<GameButtonDoThisScr>();
        gd.level = 28;
        return gd;
    }

    /// <summary>
    /// Puts a message trigger at x whose target is a fresh elevator, sending "doThis" with the
    /// given once and lastLevel guards.
    /// </summary>
    static void Msg(float x, bool once, int last)
    {
        var m = Tr("msg", x).Add<SendMassageScr>();
        (m.go, m.massage, m.once, m.lastLevel) = (G("lift").Add<ElevatorScr>().gameObject, "doThis", once, last);
    }

    [Fact] // GameUIScr keys: D/A walk until released, W jumps.
    public void KeyboardWalksAndJumps()
    {
        World.Start(() => { });
        Key(D, true, 1);
        // One second of walking puts the hero between 4 and 6, and half a second back covers 2 to
        // 3. This keeps the walk near 4 to 6 units per second both ways.
        float x = H.getX();
        Assert.InRange(x, 4, 6);
        Key(D, false, 0.5f);
        Assert.InRange(H.getX(), x, x + 0.2f);
        Key(A, true, 0.5f);
        Assert.InRange(H.getX(), x - 3, x - 2);
        Key(A, false, 0.02f);
        x = H.getX();
        Host.Seconds(0.5f);
        // After releasing A and a 0.02 s settle, half a second more must leave x unchanged to two
        // decimals, so the hero does not slide.
        Assert.Equal(x, H.getX(), 2);
        Key(W, true, 0.3f);
        Assert.True(H.getY() > 1.5f);
    }

    [Fact] // The right arrow walks the hero while held by the pointer or by part2's touch hit test.
    public void ArrowWalksByPointerAndTouches()
    {
        World.Start(() =>
        {
            var p = G("p2").Add<part2scr>();
            p.txt1 = World.Text("t");
            p.pauseStuff = G("pause", 50, 50, null, false);
            for (int i = 0; i < 4; i++) G("c" + i, 0, 0, p.pauseStuff.transform);
            // Child 3 of the pause group gets the Animator and the ButtonInGameScr child, so the
            // setup needs at least four children there.
            var c3 = p.pauseStuff.transform.GetChild(3).gameObject;
            c3.Add<Animator>();
            G("b", 0, 0, c3.transform).Add<ButtonInGameScr>();
        });
        var ar = StartStory.instance.arR;
        var b = ar.GetComponent<ButtonInGameScr>();
        var p = Px(ar.transform.position);
        Host.Pointer(p.x, p.y, true);
        Host.Seconds(0.5f);
        Assert.True(b.isPressed && H.getX() > 2);
        Host.Pointer(p.x, p.y, false);
        Host.Frame();
        Assert.False(b.isPressed);
        float x = H.getX();
        // The first touch is at the screen origin and the second is on the arrow. The press must
        // therefore come from testing each touch, not only the first.
        Host.Touches(T(Vector3.zero, TouchPhase.Began), T(Px(ar.transform.position), TouchPhase.Began));
        Host.Seconds(0.5f);
        Assert.True(b.isPressed && H.getX() > x + 2);
        Host.Touches(T(Px(ar.transform.position), TouchPhase.Ended));
        Host.Frame();
        Assert.False(b.isPressed);
    }

    [Fact] // The camera tracks the hero in its margin within bounds; an area sends it away.
    public void CameraTracksWithinBoundsAndAreaSendsIt()
    {
        World.Start(() => Tr("area", -6).Add<CamSendAreaScr>().newPlace = new Vector2(-20, 6));
        // Caps the camera's x at 3 while leaving the other bounds at ±1000, so the later check can
        // see the camera stop at 3.
        CameraFollowScr.instance.changeMinMax(-1000, 3, -1000, 1000);
        Key(D, true, 0.6f);
        // While the hero walks right, it stays ahead of the camera by 0 to about 2 units.
        Assert.InRange(H.getX() - Cam.x, 0, 2.01f);
        Host.Seconds(1.4f);
        Assert.Equal(3, Cam.x, 3);
        At(-6);
        // Entering the area at x -6 snaps the camera straight to the area's newPlace (-20, 6),
        // keeping z at -10, within the two frames At runs.
        Assert.True(Cam == new Vector3(-20, 6, -10));
    }

    [Fact] // The camera glides back, moves to a place, shakes, eases its width and tilts.
    public void CameraGlidesMovesShakesZoomsAndTilts()
    {
        World.Start(() => { });
        var cam = CameraFollowScr.instance;
        cam.setPlace(-20, 6);
        // Starting from (-20, 6), comeAndFollow must bring the camera back to follow state 1
        // within 2.5 s, ending within about 2 units of the hero.
        cam.comeAndFollow(10);
        Host.Seconds(2.5f);
        Assert.True(cam.state == 1 && Cam.x < 2.01f);
        cam.moveToPlace(30, 4, 20);
        Host.Seconds(2);
        var place = new Vector3(30, 4, -10);
        Assert.True(Cam == place);
        cam.startShake(0.3f, 5, 0.5f);
        Host.Frames(8);
        // Eight frames into a 0.3 s shake, both the position and the z rotation differ from the
        // resting place. After the shake they return exactly.
        Assert.True(Cam != place && cam.transform.eulerAngles.z != 0);
        Host.Seconds(0.3f);
        Assert.True(Cam == place && cam.transform.eulerAngles.z == 0);
        cam.changeScale(20);
        Host.Seconds(1);
        // After one second the orthographic size is 17 × 0.5625 = 9.5625. After five seconds it
        // reaches the full 20 × 0.5625 = 11.25.
        Assert.Equal(17 * 0.5625f, Camera.main.orthographicSize, 2);
        Host.Seconds(4);
        Assert.Equal(20 * 0.5625f, Camera.main.orthographicSize, 3);
        cam.isAcs = true;
        cam.minMaxAcs = new Vector2(2, 2);
        Host.Tilt(1, 0.5f, 0);
        Host.Seconds(3);
        // With tilt (1, 0.5) and minMaxAcs (2, 2), the camera settles at x = 30 + 2 = 32 and y = 4
        // + 2 × 0.5 × 5 / 3.5 ≈ 5.43.
        Assert.True(Cam == new Vector3(32, 4 + 2 * 0.5f * 5 / 3.5f, -10));
    }

    [Fact] // Plates pressed by the hero tell doors, walls, the stage and StartGame02scr.
    public void PlatesNotifyTheirTargets()
    {
        GameObject door = null, wall = null, door2 = null, plate = null;
        LocTextScr lt = null;
        World.Start(() =>
        {
            (door, wall, door2) = (G("door"), G("wall"), G("door2"));
            var sg = (lt = World.Text("lt")).gameObject.Add<StartGame02scr>();
            sg.lt = lt;
            // One plate at x 3 on layer 8 drives a door, a wall disabler, the stage-28 button and
            // the StartGame02scr. The world starts at level 28 so the stage button's level check
            // passes.
            plate = Plate<GameButtonScr>(3, 8, door.Add<DoorScr>(), wall.Add<DSDisableScr>(), Stage28(), sg);
            Plate<GameButton2Scr>(6, 8, door2.Add<DoorScr>());
        }, 28);
        Key(D, true, 0.5f);
        // Half a second of walking reaches only the first plate. It hides the door and wall,
        // advances the level and shelf to 29, shows "..." and plays the plate sound once.
        Assert.True(!door.activeSelf && !wall.activeSelf && World.Level == 29 && StoryScr.shelf == 29);
        Assert.Equal("...", World.Shown(lt));
        Assert.Single(plate.GetComponent<AudioSource>().played);
        Assert.Equal(0, plate.transform.GetChild(1).localPosition.y, 3);
        Host.Seconds(0.4f);
        // Once the hero has walked past, the door is back, the disabled wall stays off, the shelf
        // is cleared to 0 and the second plate's door is still up. The next 0.4 s brings the hero
        // onto the second plate.
        Assert.True(door.activeSelf && !wall.activeSelf && StoryScr.shelf == 0 && door2.activeSelf);
        Host.Seconds(0.4f);
        Assert.False(door2.activeSelf);
    }

    [Fact] // Plate rules: layer mask, revert, type-1 door once, level check before once, wake contact.
    public void PlateRules()
    {
        GameObject doorA = null, doorB = null, doorC = null;
        World.Start(() =>
        {
            (doorA, doorB, doorC) = (G("a"), G("b"), G("c", 0, 0, null, false));
            var b = doorB.Add<DoorScr>();
            b.type = 1;
            // The world starts at 27, so the stage-28 target on this plate fails its level check
            // on the first press, while the type-1 door still reacts.
            Plate<GameButtonScr>(3, 8, b, Stage28());
            Plate<GameButtonScr>(6, 8, doorC.Add<DoorScr>()).GetComponent<GameButtonScr>().revert = true;
            Plate<GameButtonScr>(9, 9, doorA.Add<DoorScr>());
        }, 27);
        At(3);
        Assert.True(!doorB.activeSelf && World.Level == 27);
        At(0);
        // Stepping off does not bring doorB back. A type-1 door reacts to the plate only once.
        Assert.False(doorB.activeSelf);
        StoryScr.instance.save(28);
        StoryScr.instance.activ(28);
        At(3);
        // With the level set to 28, the same plate now advances to 29. The earlier failed check
        // did not use up the stage target.
        Assert.Equal(29, World.Level);
        StoryScr.instance.save(28);
        At(0);
        At(3);
        // After a successful press the stage target stays spent. Stepping off and on at level 28
        // leaves the level at 28.
        Assert.Equal(28, World.Level);
        At(6);
        // doorC starts inactive on a revert plate: pressing turns it on and leaving turns it off.
        Assert.True(doorC.activeSelf);
        At(0);
        Assert.False(doorC.activeSelf);
        At(9);
        // This plate listens only to layer 9, so the hero does not trigger it and doorA stays
        // active.
        Assert.True(doorA.activeSelf);
        var crate = Build.Solid("crate", 12, 0.3f, 0.5f, 0.5f); // off the mask, on the plate as it wakes
        crate.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        var pl = PlateBody(12);
        Host.Frame();
        var once = G("once").Add<DoorScr>();
        once.type = 1;
        var gb = pl.Add<GameButtonScr>();
        (gb.layerMask, gb.dson) = ((LayerMask)(1 << 8), new DoSmthOnScr[] { once });
        // The crate already rests on the plate when its GameButtonScr is added, but the crate is
        // outside the layer-8 mask. The hero stepping on afterwards must still fire the type-1
        // door.
        At(12.45f);
        Assert.False(once.gameObject.activeSelf);
    }

    [Fact] // A checkpoint switches and saves; a reload starts at its stage with it applied.
    public void CheckpointSavesAndReloadRestoresIt()
    {
        GameObject wall = null, bridge = null, cp = null, stage = null;
        World.Start(() =>
        {
            stage = World.Stage(5);
            (wall, bridge, cp) = (G("wall"), G("bridge", 0, 0, null, false), Tr("cp", 3));
            var c = cp.Add<CheckPointScr>();
            (c.pointId, c.toDis, c.toEnab) = (5, new[] { wall }, new[] { bridge });
        });
        Host.Frame();
        // Before anything is touched, stage 5 is inactive and the wall and checkpoint are active.
        Assert.True(wall.activeSelf && cp.activeSelf && !stage.activeSelf);
        At(3);
        Assert.True(World.Level == 5 && !wall.activeSelf && bridge.activeSelf && !cp.activeSelf);
        StoryUIscr.instance.clkRestart();
        Host.Frames(2);
        // The restart brings back stage 5 with the wall off, the bridge on and the checkpoint
        // gone, matching the state saved at the checkpoint.
        Assert.True(stage.activeSelf && !wall.activeSelf && bridge.activeSelf && !cp.activeSelf);
    }

    [Fact] // KillScr respawns, restarts or loses; shapeGame2scr loses; destroyers remove.
    public void HazardsRespawnRestartLoseAndDestroy()
    {
        GameObject crate = null, far = null;
        World.Start(() =>
        {
            World.Stage(0).Add<part0scr>();
            Tr("kill", 10).Add<KillScr>().respawn_place = new Vector2(-5, 1);
            Build.Solid("spikes", 15, 1, 1, 1).Add<KillScr>().respawn_place = new Vector2(-8, 1);
            Tr("restart", 20).Add<KillScr>().goRestart = true;
            Tr("lose", 30).Add<KillScr>().goLose = true;
            Tr("shape", 40).Add<shapeGame2scr>();
            Build.Solid("destroyer", 50, 1, 2, 1).Add<DestroyerScr>();
            Build.Box(crate = G("crate", 50, 4)).gameObject.Add<Rigidbody2D>();
            (far = G("far")).Add<DestroyPosScr>();
        });
        Host.Seconds(1);
        // The crate falls from y 4 onto the destroyer at x 50 and is destroyed within a second.
        // Comparing with null uses Unity's destroyed-object equality.
        Assert.True(crate == null);
        // Moving the object to y 150 makes DestroyPosScr remove it on the next frame.
        far.transform.position = new Vector3(0, 150, 0);
        Host.Frame();
        Assert.True(far == null);
        At(10);
        Assert.Equal(-5, H.getX(), 3);
        // The spikes are a solid block at height 1, so the hero is placed at y 1.5 to touch them
        // from above.
        At(15, 1.5f);
        Assert.Equal(-8, H.getX(), 3);
        // The restart, lose and shape hazards are each checked only by the hero object being
        // replaced.
        Reloads(20);
        Reloads(30);
        Reloads(40);
    }

    [Fact] // Movers ping-pong, drift, scale; a drag keeps bounds, turns a gear, emits; a platform rides and hides.
    public void MovingThings()
    {
        GameObject plat = null, pong = null, drift = null, grow = null, panel = null, gear = null;
        ParticleSystem ps = null;
        World.Start(() =>
        {
            (plat = Tr("plat", 3)).Add<MovingPlatformScr>();
            pong = G("pong", 0, 20);
            var mt = pong.Add<MoveTransformScr>();
            (mt.speed, mt.minMaxX) = (new Vector2(0.1f, 0), new Vector2(-1, 1));
            (drift = G("drift", 0, 30)).Add<RevertedObjScr>().spd = new Vector2(0.1f, 0);
            grow = G("grow", 0, 40);
            var ta = grow.Add<TransformAnimScr>();
            (ta.scaleSpeed, ta.endScale) = (0.1f, new Vector3(2, 2, 1));
            Build.Box(panel = G("panel", -5, 3));
            var d = panel.Add<DragPlaftorm>();
            (d.isX, d.minMaxY, d.gear, d.ps) = (false, new Vector2(2, 4), (gear = G("gear")).transform, ps = G("ps").Add<ParticleSystem>());
        });
        CameraFollowScr.instance.free();
        float lo = 9, hi = -9;
        for (int i = 0; i < 50; i++, Host.Frame())
            (lo, hi) = (Math.Min(lo, pong.transform.position.x), Math.Max(hi, pong.transform.position.x));
        Assert.True(lo == -1 && hi == 1 && grow.transform.localScale == new Vector3(2, 2, 1));
        // Drifting 0.1 per frame for 50 frames gives x = 50 × 0.1 = 5.
        Assert.Equal(5, drift.transform.position.x, 2);
        Host.Pointer(660, 720, true);
        Host.Frame();
        // Dragging from screen y 720 to 900 would lift the panel past 4, so it stops at the top of
        // minMaxY (2, 4). Only y changes because isX is false.
        Host.Pointer(660, 900);
        Host.Frame();
        Assert.True(panel.transform.position == new Vector3(-5, 4, 0) && ps.emission.rateOverTime.constant == 20);
        // The drag turns the gear to 120 degrees and sets emission to 20 on the frame of movement.
        // The next still frame drops emission back to 0.
        Assert.Equal(120, gear.transform.eulerAngles.z, 2);
        Host.Frame();
        Assert.Equal(0, ps.emission.rateOverTime.constant);
        Host.Pointer(600, 660);
        Host.Frame();
        // Dragging down to screen y 660 stops the panel at the bottom bound of 2.
        Assert.True(panel.transform.position == new Vector3(-5, 2, 0));
        Host.Pointer(600, 660, false);
        Host.Frame();
        Assert.Equal(0, ps.emission.rateOverTime.constant);
        At(3);
        Host.Frames(10);
        // Ten frames after the hero steps on at x 3, the platform has risen to 5.5 and played
        // sound15 through the SoundBarScr source.
        Assert.Equal(5.5f, plat.transform.position.y, 3);
        Assert.Contains(SoundBarScr.instance.GetComponent<AudioSource>().played, c => c.name == "sound15");
        Host.Seconds(5);
        Assert.False(plat.activeSelf);
        // After five seconds the platform hides itself. refresh makes it active again at its start
        // height 0.
        plat.GetComponent<MovingPlatformScr>().refresh();
        Assert.True(plat.activeSelf && plat.transform.position.y == 0);
    }

    [Fact] // Action button to the street; a win loads the next scene unless paused; menu.
    public void DoitPauseWinAndMenu()
    {
        World.Start(() =>
        {
            Tr("lift", -10).Add<ElevatorScr>();
            Tr("win", 10).Add<triggerWinScr>();
        });
        var ui = GameUIScr.instance;
        Func<string, bool> shown = n => ui.transform.Find(n).gameObject.activeSelf;
        At(-10);
        Assert.True(shown("doit"));
        ui.clkDoit();
        // clkDoit at the lift puts the hero at y 39.15 and the camera at (0, 40, -10) at once. The
        // button hides on the next frame.
        Assert.True(H.getY() == 39.15f && Cam == new Vector3(0, 40, -10));
        Host.Frame();
        Assert.False(shown("doit"));
        At(10);
        Assert.True(shown("winGO"));
        ui.clkPause();
        Assert.True(shown("pause_block"));
        Key(D, true, 1);
        // While paused, a second of D moves neither the hero nor the scene. The win's scene change
        // waits for resume and lands on scene 3 within half a second.
        Assert.True(Host.scene == World.Scene && H.getX() == 10);
        ui.clkResume();
        Assert.False(shown("pause_block"));
        Host.Seconds(0.5f);
        Assert.Equal(3, Host.scene);
        World.Start(() => { });
        GameUIScr.instance.clkPause();
        GameUIScr.instance.clkMenu();
        Host.Frame();
        // Choosing menu from pause loads scene 1 and restores the time scale to 1.
        Assert.True(Host.scene == 1 && Time.timeScale == 1);
    }

    [Fact] // Tumbler, message, music, secret way, text timer and the star camera.
    public void SceneHelpersReactToTheHero()
    {
        GameObject on = null, off = null, target = null, star = null;
        SpriteRenderer wall = null, light = null;
        LocTextScr txt = null;
        World.Start(() =>
        {
            (on, off, target) = (G("on", 0, 0, null, false), G("off"), G("target"));
            var t = Tr("tumbler", 10).Add<TumblerScr>();
            (t.toEnab, t.toDis) = (new[] { on }, new[] { off });
            target.Add<TimerScr>().type = 2;
            var m = Tr("msg", 20).Add<SendMassageScr>();
            (m.go, m.massage) = (target, "disapear");
            Tr("music", 30).Add<MusicChangerScr>().id = 2;
            var sw = Tr("secret", 40);
            wall = sw.Add<SpriteRenderer>();
            sw.Add<AudioSource>();
            sw.Add<SicretWayScr>();
            var tt = (txt = World.Text("txt")).gameObject.Add<TextTimerScr>();
            (tt.cd, tt.keys) = (1, new[] { "text1_5", "3dot" });
            Build.Box(star = G("star", 60, 5), 1, 1, true);
            star.Add<Rigidbody2D>().gravityScale = 0;
            var head = G("head", 0, 0, star.transform);
            light = G("l", 0, 0, G("a", 0, 0, head.transform).transform).Add<SpriteRenderer>();
            star.Add<StarCamScr>().id = 7;
        });
        Host.Seconds(1.1f);
        // Over the same span, the star's light is off at 1.1 s and on at 2.1 s.
        Assert.True(!light.enabled && World.Shown(txt) == "Good. You touched nothing.");
        Host.Seconds(1);
        Assert.True(light.enabled && World.Shown(txt) == "...");
        At(10);
        Assert.True(on.activeSelf && !off.activeSelf);
        At(20);
        Assert.False(target.activeSelf);
        At(30);
        Assert.Contains(setMusicOLevelScr.instance.GetComponent<AudioSource>().played, c => c.name == "music2");
        At(40);
        Host.Frames(25);
        // Twenty-five frames after the hero enters the secret way, the wall is fully transparent
        // and its sound has played once. Leaving for x 0 makes it opaque again.
        Assert.True(wall.color.a == 0 && wall.GetComponent<AudioSource>().played.Count == 1);
        At(0);
        Host.Frames(25);
        Assert.True(wall.color.a == 1);
        var hd = star.transform.GetChild(0);
        // The head is the star's first child. It flips its x scale toward the hero's side and
        // turns by the asserted angles.
        At(70); // 24.23 degrees below the head, to the right and to the left
        Assert.True(hd.localScale.x == -1 && Mathf.Abs(hd.eulerAngles.z + 24.23f) < 0.01f);
        At(50);
        Assert.True(hd.localScale.x == 1 && Mathf.Abs(hd.eulerAngles.z - 29.23f) < 0.01f);
        H.setPlace(60, 5);
        Host.Seconds(0.5f);
        // Landing on the star at (60, 5) stores cam7 = 1 in PlayerPrefs, and the star drops below
        // y 4 within half a second.
        Assert.True(PlayerPrefs.GetInt("cam7") == 1 && star.transform.position.y < 4);
    }

    [Fact] // Timers hide, destroy and fade; messages keep once and lastLevel.
    public void MessageGuardsAndTimers()
    {
        GameObject hide = null, kill = null, late = null, fade = null;
        World.Start(() =>
        {
            // The world starts at level 5. The first elevator message fires only once, and the
            // second carries lastLevel 4.
            Msg(10, true, 0);
            Msg(20, false, 4);
            (hide = G("hide")).Add<TimerScr>().time = 1;
            var t = (kill = G("kill")).Add<TimerScr>();
            (t.time, t.type) = (1, 1);
            (late = G("late")).Add<DestroyTimerScr>().destr(0.5f);
            (fade = World.Text("fade").gameObject).Add<DestroyTimerScr>().disapper();
        }, 5);
        Host.Seconds(0.6f);
        Assert.True(late == null);
        // At 0.6 s the timer object destroyed after 0.5 s is gone and the fading text is partly
        // transparent, with alpha between 0.6 and 0.8.
        Assert.InRange(fade.GetComponent<TextMesh>().color.a, 0.6f, 0.8f);
        Assert.True(hide.activeSelf && kill != null);
        Host.Seconds(0.5f);
        // Both timers with time 1 act between 0.6 and 1.1 s. Type 0 hides the object and type 1
        // destroys it.
        Assert.True(!hide.activeSelf && kill == null);
        Host.Seconds(1);
        Assert.True(fade == null);
        At(10);
        Assert.True(H.getY() > 30);
        At(10);
        // Returning to x 10 does not lift the hero again, because that message had once set.
        Assert.True(H.getY() < 1);
        At(20);
        // At level 5 the message with lastLevel 4 does nothing. After saving level 4 it lifts the
        // hero.
        Assert.True(H.getY() < 1);
        StoryScr.instance.save(4);
        At(0);
        At(20);
        Assert.True(H.getY() > 30);
    }
}
