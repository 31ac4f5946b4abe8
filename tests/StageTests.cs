/*
 * Stage-by-stage tests for levels 27 to 37. Each test builds the stage's objects inside
 * World.Start at a chosen level, then drives pointer, keys, tilt, light and screen events and
 * checks the level, active flags, text and sounds. Builders such as Btn, P30, P31, P33, Dop, P34
 * and Arcade return the stage script and fill shared static fields that the asserts read. Rec
 * stands in as a stage script that only records the argument of each doThis call, and Did reads
 * that list back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;
using static Build;

public class StageTests
{
    /// <summary>
    /// Awake registers this object as partScr.instance, so stage buttons and blocks that report
    /// through that instance are recorded in did.
    /// </summary>
    public class Rec : partScr
    {
        public List<int> did = new List<int>();
        void Awake() => instance = this;
        public override void doThis(int d = 0) => did.Add(d);
    }

    static GameObject s32, s33, s34, go32, en32;
    static GameObject[] keys;
    /// <summary>
    /// The cast succeeds only in tests that added a Rec to a stage. Anywhere else it throws.
    /// </summary>
    static List<int> Did => ((Rec)partScr.instance).did;
    static List<AudioClip> Sounds => SoundBarScr.instance.GetComponent<AudioSource>().played;
    static GameObject Off(string name) => Go(name, 0, 0, null, false);

    /// <summary>
    /// Turns the object's world position into screen coordinates, sets the pointer there up or
    /// down, and runs one frame.
    /// </summary>
    static void Press(GameObject g, bool down = true)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(g.transform.position);
        Host.Pointer(s.x, s.y, down);
        Host.Frame();
    }

    static void Tap(GameObject g) { Press(g); Press(g, false); }
    /// <summary>
    /// Each note maps to a key by its place in "EFGA": E is keys[0] and A is keys[3]. Play only
    /// works after P33 has filled keys.
    /// </summary>
    static void Play(string notes) { foreach (char c in notes) Tap(keys["EFGA".IndexOf(c)]); }

    static Button30scr Btn(float x, float y)
    {
        var b = Go("button30", x, y);
        b.Add<AudioSource>();
        Go("top", 0, 0, b.transform);
        // "top" is added before "plate", so GetChild(1) is the plate whose height the stage-30
        // test watches.
        Box(Go("plate", 0, 0, b.transform), 1, 1.2f, true);
        var s = b.Add<Button30scr>();
        (s.layerMask, s.lt) = (1 << 8, Text("lt30"));
        return s;
    }

    static part30scr P30(Button30scr btn)
    {
        var p = Stage(30).Add<part30scr>();
        (p.btn, p.dis30, p.enab30) = (btn, Go("dis30"), Go("enab30"));
        // An inactive child under enab30 lets the stage-30 test see it become active when the
        // stage finishes.
        Go("e", 0, 0, p.enab30.transform, false);
        return p;
    }

    [Fact] // Stage 28: the screen off and on again saves 29 and activates stage 29.
    public void Stage28ScreenBackSaves29()
    {
        GameObject s28 = null, s29 = null;
        Start(() => { (s28 = Stage(28)).Add<part28scr>().go1 = Off("go1"); s29 = Stage(29); }, 28);
        Host.Frames(3);
        Assert.Equal(87, Camera.main.transform.position.x, 3);
        AndroidDevice.ScreenOff();
        AndroidDevice.ScreenOn();
        Assert.Equal(29, Level);
        Assert.True(s29.activeSelf && !s28.activeSelf);
    }

    [Fact] // Stage 29 -> 30 past win; 30 sinks/raises the pressed button; sunk -> 31.
    public void Stage29ClimbAndStage30ButtonSinks()
    {
        part30scr p = null;
        GameObject s31 = null;
        Start(() =>
        {
            var q = Stage(29).Add<part29scr>();
            q.go1 = Go("go1");
            q.win = Go("win", 0, 4).transform;
            p = P30(Btn(3, 0));
            s31 = Stage(31);
        }, 29);
        Host.Frames(2);
        // Dropping the hero from (3, 5) onto the button at x 3 moves the level from 29 to 30
        // within one frame.
        Hero.setPlace(3, 5);
        Host.Frame();
        Assert.Equal(30, Level);
        Host.Seconds(1.5f);
        Transform plate = p.btn.transform.GetChild(1);
        // Standing on the button for 1.5 s sinks its plate to -0.1 and shows the hint. doThis(0)
        // followed by doThis(1) sinks it further to -0.2.
        Assert.Equal(-0.1f, plate.localPosition.y, 3);
        Assert.Equal("Keep the button pressed.", Shown(p.btn.lt));
        p.doThis(0);
        Host.Frames(20);
        p.doThis(1);
        Host.Frames(2);
        Assert.Equal(-0.2f, plate.localPosition.y, 3);
        Hero.setPlace(-3, 0.5f);
        Host.Frames(30);
        // With the hero off the button, the plate rises back to 0 within 30 frames.
        Assert.Equal(0, plate.localPosition.y, 3);
        Hero.setPlace(3, 0.5f);
        p.doThis(0);
        Host.Seconds(1);
        Assert.Equal(31, Level);
        Assert.True(s31.activeSelf && !p.dis30.activeSelf);
        Assert.True(p.enab30.transform.GetChild(0).gameObject.activeSelf);
    }

    static part31scr P31(float place2)
    {
        var p = Stage(31).Add<part31scr>();
        (p.btn, p.scorgo, p.lt) = (Btn(91, 123), Off("score"), Text("lt31"));
        Go("n", 0, 0, p.scorgo.transform).Add<TextMesh>();
        (p.place1, p.place2) = (Go("place1", 0, 120).transform, Go("place2", place2, 0).transform);
        var q = (s32 = Stage(32)).Add<part32scr>();
        (q.go, q.toEnab) = (go32 = Go("go32"), en32 = Off("en32"));
        s33 = Stage(33);
        return p;
    }

    [Fact] // Stages 31-32: launch, score, tilt flight, drop -> 32, swap past x 98.1, below y 36 -> 33.
    public void Stage31RocketFlightTo33()
    {
        part31scr p = null;
        Start(() => p = P31(20), 31);
        Host.Frame();
        p.doThis(0);
        Host.Seconds(0.6f);
        Assert.Equal("Tilt the phone to steer.", Shown(p.lt));
        Assert.Equal("13", p.scorgo.transform.GetChild(0).GetComponent<TextMesh>().text);
        // After launch the score shows "13" and its object sits 9.7 units left of the camera's x.
        Assert.Equal(Camera.main.transform.position.x - 9.7f, p.scorgo.transform.position.x, 3);
        Host.Tilt(1, 0, 0);
        Host.Seconds(0.4f);
        Assert.Equal(32, Level);
        Assert.True(s32.activeSelf);
        Host.Seconds(2.5f);
        // After 2.5 s at level 32, en32 has been turned on and go32 off while stage 32 stays
        // active. A further 0.8 s reaches 33.
        Assert.True(en32.activeSelf && !go32.activeSelf && s32.activeSelf);
        Host.Seconds(0.8f);
        Assert.Equal(33, Level);
        Assert.True(s33.activeSelf);
    }

    [Fact] // Stage 31: past place2 the camera is freed and a drop no longer leads to 32.
    public void Stage31PastPlace2Stays()
    {
        part31scr p = null;
        Start(() => p = P31(85), 31);
        Host.Frame();
        p.doThis(0);
        Host.Seconds(2);
        Assert.Equal(31, Level);
        // With place2 at 85, the flight passes it. Camera max x is opened to 1000 and the level
        // stays 31.
        Assert.Equal(1000, CameraFollowScr.instance.maxXAndY.x);
    }

    static part33scr P33()
    {
        var s = Stage(33);
        s.transform.position = new Vector3(8, 0.5f, 0);
        // The stage-33 object itself carries a 1 by 2 trigger at (8, 0.5). Walking into it is what
        // moves the level to 34.
        Box(s, 1, 2, true);
        var p = s.Add<part33scr>();
        (p.g1, p.g2) = (Go("g1"), Go("g2"));
        p.gos = keys = "EFGA".Select((c, i) =>
        {
            // Keys are triggers at y 4 and x -3, -1, 1, 3 for E, F, G, A. Each pianoScr reports
            // its letter to part33scr.
            var k = Trigger("key" + c, -3 + 2 * i, 4, 1, 1);
            var ps = k.Add<pianoScr>();
            (ps.letter, ps.part) = (c.ToString(), p);
            return k;
        }).ToArray();
        s34 = Stage(34);
        return p;
    }

    [Fact] // Stage 33: FAGEE tapped on the keys lowers them; the stage's trigger -> 34.
    public void Stage33PianoTuneAndTrigger()
    {
        part33scr p = null;
        Start(() => p = P33(), 33);
        Host.Frame();
        Assert.False(p.g1.activeSelf);
        Play("FAGEE");
        // Playing FAGEE lowers every key from y 4 to y 1.
        Assert.All(keys, k => Assert.Equal(1, k.transform.position.y, 3));
        Host.Key(KeyCode.D, true);
        Host.Seconds(2);
        Assert.Equal(34, Level);
        Assert.True(s34.activeSelf && !p.gameObject.activeSelf);
    }

    [Fact] // Piano: a wrong note resets (not a new first note); a solved tune ignores more.
    public void PianoWrongNoteResetsAndSolvesOnce()
    {
        Start(() => P33(), 33);
        Host.Frame();
        Play("FAGFAGEE");
        // FAGFAGEE: the fourth note F is wrong and resets the tune. It is not taken as a new first
        // note, so the following AGEE does not complete it and the keys stay at 4.
        Assert.Equal(4, keys[0].transform.position.y, 3);
        Play("FAGEEFAGEE");
        // The first FAGEE solves the tune and the second is ignored, leaving the keys at 1.
        Assert.Equal(1, keys[0].transform.position.y, 3);
    }

    static DopScr Dop()
    {
        var d = Go("dop").Add<DopScr>();
        (d.m1, d.m2, d.icon, d.sbl, d.lts) = (Go("m1"), Off("m2"), Go("icon", 20, 0), Go("sbl"), Text("lts"));
        (d.glitches, d.gw2, d.ball) = (Off("gl"), Off("gw2"), Off("ball"));
        // The icon's trigger box starts disabled. The fourth minusOne enables it.
        Box(d.icon, 1, 1, true).enabled = false;
        d.icon.Add<sblIconScr>();
        return d;
    }

    [Fact] // DopScr: the fourth minusOne saves 33001; loads at 33001..33005 rebuild their state.
    public void DopCountsDownAndRebuilds()
    {
        DopScr d = null;
        Start(() => d = Dop(), 33);
        Host.Frame();
        for (int i = 0; i < 3; i++) d.minusOne();
        Assert.True(d.m1.activeSelf);
        d.minusOne();
        // Three calls leave m1 up. The fourth saves level 33001 and shows m2.
        Assert.Equal(33001, Level);
        Assert.True(d.m2.activeSelf && d.icon.GetComponent<BoxCollider2D>().enabled);
        Host.Load(Scene);
        Assert.False(d.m1.activeSelf);
        Assert.Equal("Something opened. Go and look.", Shown(d.lts));
        // Each Start at 33003, 33004 and 33005 rebuilds the DopScr and checks the state restored
        // for that saved level.
        Start(() => d = Dop(), 33003);
        Assert.True(d.glitches.activeSelf && d.gw2.activeSelf && !StartStory.instance.arR.activeSelf);
        Host.Seconds(3.1f);
        Assert.Equal("The buttons are gone. Find another way.", Shown(d.lts));
        Start(() => d = Dop(), 33004);
        Assert.False(d.icon.GetComponent<BoxCollider2D>().isTrigger);
        Start(() => d = Dop(), 33005);
        Assert.True(d.ball.activeSelf && !d.icon.activeSelf && !d.m1.activeSelf);
    }

    static part34scr P34()
    {
        var s = Stage(34);
        var p = s.Add<part34scr>();
        p.aus = s.Add<AudioSource>();
        (p.world, p.door, p.tm, p.anim) = (Go("world"), Go("door"), Text("tm"), Off("anim"));
        (p.go1, p.go2, p.sunbat, p.mid2) = (Go("go1"), Off("go2"), Go("sunbat"), Go("mid2"));
        return p;
    }

    [Fact] // Stage 34: past x 90 the light is read; bright asks for cover; dark saves 35, loads scene 4.
    public void Stage34CoverTheLight()
    {
        part34scr p = null;
        Start(() => p = P34(), 34);
        Host.Frame();
        Hero.setPlace(91, 0.5f);
        AndroidDevice.SetLight(300);
        Host.Frame();
        Assert.Equal(34001, Level);
        Assert.Equal("Cover the light.", Shown(p.tm));
        // Past x 90 with light at 300, the level becomes 34001, the hint appears and the volume is
        // 2/3 ≈ 0.667. A reading of 100 still does not count as dark.
        Assert.Equal(2 / 3f, p.aus.volume, 3);
        AndroidDevice.SetLight(100);
        Assert.Equal(34001, Level);
        AndroidDevice.SetLight(3);
        Assert.Equal(35, Level);
        // Light 3 saves 35, vibrates once, shows go2, hides the hint and plays sound20. The world
        // is hidden after 5.1 s and scene 4 is loaded a second later.
        Assert.Equal(1, Handheld.vibrations);
        Assert.True(p.go2.activeSelf && !p.tm.gameObject.activeSelf);
        Assert.Equal("sound20", Sounds.Last().name);
        Host.Seconds(5.1f);
        Assert.False(p.world.activeSelf);
        Host.Seconds(1);
        Assert.Equal(4, Host.scene);
    }

    [Fact] // Stage 34 reloaded at 34001 in the dark: door gone, goal above 600 kept.
    public void Stage34ReloadInTheDark()
    {
        part34scr p = null;
        Start(() => p = P34(), 34001);
        AndroidDevice.SetLight(50);
        Host.Frame();
        Assert.False(p.door.activeSelf);
        Assert.Equal("Let the light in.", Shown(p.tm));
        AndroidDevice.SetLight(3);
        // Reloaded at 34001, darkness does nothing. Only after readings of 700 and 900 does the
        // level move to 35.
        Assert.Equal(34001, Level);
        AndroidDevice.SetLight(700);
        AndroidDevice.SetLight(900);
        Assert.Equal(35, Level);
        Assert.Equal(1, Handheld.vibrations);
    }

    static ArcPlatformScr Arcade(int level, bool free = true)
    {
        ArcPlatformScr a = null;
        Start(() =>
        {
            // Deactivates the object named ground before the ball and platform are built. The ball
            // has no gravity and bounciness 1.
            Object.FindObjectsOfType<BoxCollider2D>().First(c => c.name == "ground").gameObject.SetActive(false);
            Stage(36).Add<Rec>();
            var ball = Go("ball");
            var rb = ball.Add<Rigidbody2D>();
            (rb.gravityScale, rb.bounciness) = (0, 1);
            Box(ball, 0.2f, 0.2f);
            ball.Add<ArcanoidBollScr>();
            var pl = Go("platform", 0, -4);
            Box(pl, 4, 0.3f);
            a = pl.Add<ArcPlatformScr>();
            a.boll = ball;
        }, level);
        CameraFollowScr.instance.free();
        // Hero.blockMove is set from free, and the hero is parked at (-12, 8).
        Hero.blockMove = free;
        Hero.setPlace(-12, 8);
        return a;
    }

    static void Hold(float x, int frames)
    {
        // Screen y 100 is used for every hold, and x picks the side. One extra frame after release
        // lets the platform see the pointer go up.
        Host.Pointer(x, 100, true);
        Host.Frames(frames);
        Host.Pointer(x, 100, false);
        Host.Frame();
    }

    [Fact] // Arkanoid: steers by screen half, a press on it launches, the ball hits a block.
    public void ArkanoidSteerLaunchAndHit()
    {
        ArcPlatformScr a = Arcade(36);
        var block = Go("block", 0, 3).Add<SpriteRenderer>();
        Box(block.gameObject, 14, 0.5f);
        block.gameObject.Add<ArcanoidBlockScr>().type = 1;
        Hold(1800, 10);
        Assert.Equal(1.5f, a.transform.position.x, 3);
        Hold(100, 4);
        // Ten frames on the right reach x 1.5 and four on the left bring it back by 0.6 to 0.9, a
        // step of 0.15 per frame. Before launch the ball sits 0.4 above the platform.
        Assert.Equal(0.9f, a.transform.position.x, 3);
        Assert.Equal(a.transform.position + new Vector3(0, 0.4f, 0), a.boll.transform.position);
        Tap(a.gameObject);
        var rb = a.boll.GetComponent<Rigidbody2D>();
        Host.Seconds(2);
        // Hitting the type-1 block reports doThis(7) once and changes its color away from white.
        // The ball then heads down.
        Assert.Equal(new[] { 7 }, Did);
        Assert.NotEqual(Color.white, block.color);
        Assert.True(rb.velocity.y < 0);
    }

    [Fact] // Platform: inert below 36, carries the hero, edge teleport (-> 37), goDie.
    public void ArkanoidPlatformEdgeAndDeath()
    {
        ArcPlatformScr a = Arcade(35, false);
        Hold(1800, 5);
        // At level 35 the platform ignores input. After saving 36 it moves.
        Assert.Equal(0, a.transform.position.x);
        StoryScr.instance.save(36);
        Physics2D.IgnoreCollision(Hero.GetComponent<BoxCollider2D>(), a.boll.GetComponent<BoxCollider2D>());
        Hero.setPlace(0.5f, -3.3f);
        Hold(1800, 45);
        Assert.Equal(5.3f, a.transform.position.x, 3);
        // While carrying the hero toward the right edge, the platform stops at 5.3 and the hero
        // ends at 6.5, which moves the level to 37.
        Assert.Equal(6.5f, Hero.getX(), 3);
        Assert.Equal(37, Level);
        a.goDie();
        a.goDie();
        Host.Seconds(1);
        Assert.True(a == null);
        // goDie is called twice, but sound7 plays once and the platform is destroyed within a
        // second.
        Assert.Single(Sounds, c => c.name == "sound7");
    }

    [Fact] // Ball: bounce angle (clamped at 70), speed limits; a type 1 block breaks on hit 6.
    public void ArkanoidBallLimitsAndBlockHits()
    {
        ArcPlatformScr a = Arcade(36);
        Host.Frame();
        Tap(a.gameObject);
        var ball = a.boll.transform;
        var rb = a.boll.GetComponent<Rigidbody2D>();
        foreach (var (dx, deg) in new[] { (0.75f, 35f), (-1.9f, -70f) })
        {
            ball.position = a.transform.position + new Vector3(-dx, 0.3f, 0);
            rb.velocity = new Vector2(0, -5);
            Host.Frame();
            // The ball is placed 0.75 left of center and then 1.9 left, falling at speed 5. It
            // bounces at 35 degrees and at the 70-degree cap, mirrored by the sign, and keeps
            // speed 5.
            Assert.Equal(-deg, Mathf.Atan2(rb.velocity.x, rb.velocity.y) * Mathf.Rad2Deg, 1);
            Assert.Equal(5, rb.velocity.magnitude, 3);
            Host.Frame();
        }
        ball.position = Vector3.zero;
        rb.velocity = new Vector2(0, 6);
        Host.Frame();
        // An upward speed of 6 is changed to 30 / 6.5 ≈ 4.62.
        Assert.Equal(30 / 6.5f, rb.velocity.magnitude, 3);
        rb.velocity = new Vector2(3, -0.1f);
        Host.Frame();
        // A nearly flat velocity of (3, -0.1) gets its y set to -4.
        Assert.Equal(new Vector2(3, -4), rb.velocity);
        var b = Go("b").Add<SpriteRenderer>().gameObject.Add<ArcanoidBlockScr>();
        b.type = 1;
        for (int i = 0; i < 5; i++) b.Boom();
        Host.Frame();
        Assert.False(b == null);
        // After five hits the type-1 block survives with its color at 248/255 ≈ 0.973 gray. The
        // sixth hit destroys it, and every hit reported 7.
        Assert.Equal(new Color(0xf8 / 255f, 0xf8 / 255f, 0xf8 / 255f), b.GetComponent<SpriteRenderer>().color);
        b.Boom();
        Host.Frame();
        Assert.True(b == null);
        Assert.Equal(Enumerable.Repeat(7, 6), Did);
    }

    [Fact] // Buttons: StartButton02 look, one doThis(0) if released on it; p27 type; pipe 1.
    public void ButtonsReportToTheStage()
    {
        GameObject sb = null, pb = null;
        Start(() =>
        {
            Stage(27).Add<Rec>();
            Box(sb = Go("start", -4, 3));
            sb.Add<SpriteRenderer>();
            sb.Add<StartButton02scr>();
            Box(pb = Go("p27", 4, 3));
            pb.Add<SpriteRenderer>();
            pb.Add<p27buttonScr>().type = 2;
            Solid("pipe", 3, 0.5f, 1, 1).Add<PipeScr>();
        }, 27);
        Host.Frame();
        Press(sb);
        // Pressing the start button scales it to 0.9 and darkens it to 0.7 gray. Releasing the
        // pointer elsewhere restores the color and reports nothing.
        Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), sb.transform.localScale);
        Assert.Equal(new Color(.7f, .7f, .7f), sb.GetComponent<SpriteRenderer>().color);
        Host.Pointer(100, 100, false);
        Host.Frame();
        Assert.Equal(Color.white, sb.GetComponent<SpriteRenderer>().color);
        Assert.Empty(Did);
        Tap(sb);
        // A tap released on the start button reports 0 and hides it. A second tap on the hidden
        // button adds nothing.
        Assert.False(sb.activeSelf);
        Tap(sb);
        Tap(pb);
        Host.Key(KeyCode.D, true);
        Host.Seconds(1);
        // Taps on p27 report its type, 2. Walking into the pipe reports 1, so Did reads 0, 2, 1 in
        // order.
        Assert.Equal(new[] { 0, 2, 1 }, Did);
    }
}
