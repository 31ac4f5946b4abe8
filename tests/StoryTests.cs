/*
 * Drives the story stages end to end. Each test calls World.Start with a stage builder and a saved
 * level, advances time with Host frames and seconds, and feeds pointer, touch, tilt and focus
 * input. It then checks active flags, the saved level in PlayerPrefs and the StoryScr and UI
 * singletons. The static helpers wrap that input and those checks, and each PartNN builder wires a
 * stage script's public fields to fresh objects before the scene finishes loading. Singletons,
 * PlayerPrefs, sound and time scale are global, so each test relies on World.Start to reset them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// The argument order is name, x, y, parent, active. The builders pass (f, 0, 0, null, false)
    /// to create objects that start inactive.
    /// </summary>
    static GameObject G(string n, float x = 0, float y = 0, Transform p = null, bool a = true) => Build.Go(n, x, y, p, a);
    static T F<T>() where T : Object => Object.FindObjectOfType<T>();
    static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

    /// <summary>
    /// Splits names on whitespace and assigns each public field of that name from make(name) by
    /// reflection. A misspelt or non-public name makes GetField return null, and SetValue then
    /// throws, so the names must match the stage script's fields exactly.
    /// </summary>
    static void Set(object o, string names, System.Func<string, object> make)
    {
        foreach (var f in names.Split()) o.GetType().GetField(f).SetValue(o, make(f));
    }

    /// <summary>
    /// Teleports the hero and runs the given number of frames so triggers and stage scripts can
    /// react to the new position.
    /// </summary>
    static void At(float x, float y, int frames = 1)
    {
        World.Hero.setPlace(x, y);
        Host.Frames(frames);
    }

    /// <summary>
    /// Converts a world point to screen pixels through the main camera and spends one frame on it.
    /// With the default down=false, it moves the pointer without pressing, or releases a press.
    /// </summary>
    static void Point(Vector3 w, bool down = false)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(w);
        Host.Pointer(s.x, s.y, down);
        Host.Frame();
    }

    /// <summary>
    /// A press frame followed by a release frame at the same point, two frames in all.
    /// </summary>
    static void Tap(Vector3 w)
    {
        Point(w, true);
        Point(w);
    }

    static void Swipe(float y)
    {
        // Three frames at height y: press at x 400, drag to x 900 while held, then release at 900,
        // giving a 500-pixel rightward drag.
        foreach (var (x, d) in new[] { (400f, true), (900f, true), (900f, false) }) { Host.Pointer(x, y, d); Host.Frame(); }
    }

    static void Act(bool on, params GameObject[] gs)
    {
        // Compares activeSelf, which ignores whether parents are active, so each object's own flag
        // is tested.
        foreach (var g in gs) Assert.Equal(on, g.activeSelf);
    }

    /// <summary>
    /// Checks the stage restart time to within 0.1 s either side. For example, Restarts(1.5f) waits
    /// 1.4 s and expects the same StoryScr, then waits 0.2 s more (1.6 s in all) and expects a new
    /// instance from the reload.
    /// </summary>
    static void Restarts(float after)
    {
        var s = StoryScr.instance;
        Host.Seconds(after - 0.1f);
        Assert.Same(s, StoryScr.instance);
        Host.Seconds(0.2f);
        Assert.NotSame(s, StoryScr.instance);
    }

    [Fact] // Saved stage starts; fastAct(31) runs part30's OnDisable, saves, shows 31; restart; UI state.
    public void StoryProgress()
    {
        GameObject p30 = null, p31 = null, dis = null, en = null;
        // With level 30 saved, the first frame should leave part30 active and part31 inactive. The
        // closure fills the locals so the assertions can reach the built objects.
        World.Start(() =>
        {
            p30 = World.Stage(30);
            var s = p30.Add<part30scr>();
            s.dis30 = dis = G("dis30");
            s.enab30 = en = G("enab30");
            // An inactive child under enab30, so the later check can see that fastAct(31) switched
            // it on.
            G("e", 0, 0, en.transform, false);
            p31 = World.Stage(31);
        }, 30);
        Host.Frame();
        Act(false, p31);
        Act(true, p30);
        StoryScr.instance.fastAct(31);
        Act(false, p30, dis);
        Act(true, en.transform.GetChild(0).gameObject, p31);
        Assert.Equal(31, World.Level);
        StoryUIscr.instance.clkRestart();
        // With after = 0.1, there is no wait before the first check, and the new StoryScr must
        // appear within 0.2 s of clkRestart.
        Restarts(0.1f);
        Act(false, p30);
        Act(true, p31);
        // UI state 0 must hide arR and state 1 must show it again.
        StoryUIscr.instance.setUIstate(0);
        Act(false, StartStory.instance.arR);
        StoryUIscr.instance.setUIstate(1);
        Act(true, StartStory.instance.arR);
    }

    [Fact] // Stage 0 intro sound at pitch 2 (none with sound off); moveBorder hides border and helps.
    public void Stage0()
    {
        part0scr p = null;
        // No level argument, so nowLevel is not written. The border and helps fields each get a
        // new active object named after the field.
        World.Start(() => Set(p = World.Stage(0).Add<part0scr>(), "border helps", f => G(f)));
        Host.Frame();
        var aus = SoundBarScr.instance.GetComponent<AudioSource>();
        // Exactly one clip, sound0, is played at start, at pitch 2.
        Assert.Equal("sound0", Assert.Single(aus.played).name);
        Assert.Equal(2, aus.pitch);
        p.moveBorder();
        Act(false, p.border, p.helps);
        // World.Start turns sound back on, so switching it off here does not leak into later
        // tests.
        MyConst.isSound = false;
        SoundBarScr.instance.play(0, 1, 2);
        Assert.Single(aus.played);
    }

    [Fact] // Stage 14: rope, side walls, doThis(0) arms Triger14b (-> 15 once), arrow released at the edge.
    public void Stage14()
    {
        part1scr p = null;
        World.Start(() =>
        {
            p = World.Stage(13).Add<part1scr>();
            // txt1, the side walls csl and csr, the walls group and u1 to u4 start active; txt2
            // and txt3 start hidden.
            Set(p, "txt1 csl csr walls u1 u2 u3 u4", f => G(f));
            Set(p, "txt2 txt3", f => G(f, 0, 0, null, false));
            p.btnr = G("btnr", 5, 3);
            p.btnr.Add<ButtonInGameScr>();
            Build.Box(p.btnr, 1, 1, true);
            var r = G("rope", 2, 2);
            r.Add<LineRenderer>();
            p.lrs = r.Add<LikeRopeScr>();
            p.t14b = Build.Trigger("t14b", 4, 0.5f).Add<Triger14bscr>();
        }, 13);
        Host.Frames(2);
        var lr = p.lrs.GetComponent<LineRenderer>();
        // The rope's second point equals the rope object's own position (2, 2, 0).
        Assert.Equal(new Vector3(-5, 3, -10), lr.GetPosition(0));
        Assert.Equal(new Vector3(2, 2, 0), lr.GetPosition(1));
        At(4, 0.5f, 2);
        float cx = Camera.main.transform.position.x;
        // After the hero stands at x 4, the camera must sit between x 1 and 3, and the side walls
        // follow it at exactly 10.7 units either side, to three decimals.
        Assert.InRange(cx, 1, 3);
        Assert.Equal(cx - 10.7f, p.csl.transform.position.x, 3);
        Assert.Equal(cx + 10.7f, p.csr.transform.position.x, 3);
        Assert.Equal(13, World.Level);
        At(0, 0.5f, 2);
        // Called from x 0, doThis(0) saves 14, turns on the camera's isAcs and hides the walls.
        // Stepping onto t14b at x 4 then saves 15.
        p.doThis(0);
        Assert.Equal(14, World.Level);
        Assert.True(CameraFollowScr.instance.isAcs);
        Act(false, p.walls);
        At(4, 0.5f, 2);
        Assert.Equal(15, World.Level);
        // After saving 16 by hand, re-entering t14b leaves 16 rather than rewinding to 15, so the
        // trigger fires only once.
        StoryScr.instance.save(16);
        At(0, 0.5f, 2);
        At(4, 0.5f, 2);
        Assert.Equal(16, World.Level);
        var bcs = p.btnr.GetComponent<ButtonInGameScr>();
        Point(p.btnr.transform.position, true);
        Assert.True(bcs.isPressed);
        // Moving the held button to camera x + 10.5 must release isPressed and swap txt2 for txt3.
        p.btnr.transform.position = new Vector3(Camera.main.transform.position.x + 10.5f, 3, 0);
        Host.Frame();
        Assert.False(bcs.isPressed);
        Act(false, p.txt2);
        Act(true, p.txt3);
    }

    static part2scr Part2()
    {
        // Not a registered stage. pauseStuff starts hidden with four children, and only the fourth
        // (index 3) gets an Animator and a child button.
        var p = G("part2").Add<part2scr>();
        p.txt1 = World.Text("txt1");
        p.pauseStuff = G("pause", 0, 0, null, false);
        for (int i = 0; i < 4; i++) G("c" + i, 0, 0, p.pauseStuff.transform);
        var c3 = p.pauseStuff.transform.GetChild(3);
        c3.gameObject.Add<Animator>();
        G("b", 0, 0, c3).Add<ButtonInGameScr>();
        p.restartPart = G("restart");
        Set(p, "rb1 rb2 rb3 rb4", f => G(f).Add<Rigidbody2D>());
        // rb1 and rb4 start kinematic; stage 16 is expected to make them dynamic.
        p.rb1.bodyType = p.rb4.bodyType = RigidbodyType2D.Kinematic;
        return p;
    }

    /// <summary>
    /// A touch at pixel height 540 with a horizontal delta. T(100, -800) and T(1800, 800) move
    /// apart, giving an outward pinch.
    /// </summary>
    static Touch T(float x, float dx) => new Touch { position = new Vector2(x, 540), deltaPosition = new Vector2(dx, 0) };

    [Fact] // Stages 15-18: 6 still s -> 16 (a press resets), x 36.2 -> 17, pinch + unfocus -> 18.
    public void Stages15To18()
    {
        part2scr p = null;
        World.Start(() => p = Part2(), 15);
        Host.Seconds(4);
        // The tap at about 4 s resets the stillness timer. Five seconds later the level is still
        // 15, and 1.5 s after that (6.5 s since the tap) it is 16.
        Tap(new Vector3(0, 5));
        Host.Seconds(5);
        Assert.Equal(15, World.Level);
        Host.Seconds(1.5f);
        Assert.Equal(16, World.Level);
        Act(true, p.pauseStuff);
        Assert.Equal(RigidbodyType2D.Dynamic, p.rb1.bodyType);
        At(37, 0.5f);
        Assert.Equal(17, World.Level);
        // Losing focus before the pinch must not advance. Only after orthographicSize falls below
        // 0.3 does unfocus save 18.
        Host.Focus(false);
        Assert.Equal(17, World.Level);
        Host.Touches(T(100, -800), T(1800, 800));
        Host.Frames(3);
        Host.Touches();
        Assert.True(Camera.main.orthographicSize < 0.3f);
        Host.Focus(false);
        Assert.Equal(18, World.Level);
        Act(false, p.pauseStuff, p.restartPart, StartStory.instance.arR);
        Act(true, StartStory.instance.arHelp);
    }

    [Fact] // A reload at 16 or 17 restores the pause and bodies; at 17 the last piece is set by hand.
    public void Stage2Reload()
    {
        // Each pass rebuilds the scene. At 16 the fourth pause child's Animator is enabled; at 17
        // it is disabled.
        foreach (int lv in new[] { 16, 17 })
        {
            part2scr p = null;
            World.Start(() => p = Part2(), lv);
            Host.Frame();
            Act(true, p.pauseStuff);
            Assert.Equal(RigidbodyType2D.Dynamic, p.rb4.bodyType);
            var c3 = p.pauseStuff.transform.GetChild(3);
            Assert.Equal(lv == 16, c3.GetComponent<Animator>().enabled);
        }
    }

    static part24scr Part24()
    {
        var p = World.Stage(24).Add<part24scr>();
        Set(p, "text text2 text4", f => World.Text(f));
        // The panel starts hidden at local x -700, and the drag is expected to bring it to 0.
        // World.Stage(25) registers the stage the level moves on to.
        p.uipart = G("panel", -700, 0, null, false);
        p.btn = G("dial");
        p.door = G("door", 8, 0);
        p.door.Add<PositionMovingScr>();
        p.bimg = G("bimg").Add<Image>();
        p.bimg.fillAmount = 0;
        p.aus = G("aus").Add<AudioSource>();
        p.key = G("key24", 3, 3).transform;
        p.win1 = G("win1", 0, 3).transform;
        p.win2 = G("win2", 0, 6).transform;
        Set(p, "text3 img2 keyMessage", f => G(f, 0, 0, null, false));
        World.Stage(25);
        return p;
    }

    static void Drag(part24scr p, float to)
    {
        // Calls fd, fdrag and du in step with a press at x 100, a move to x = to and a release,
        // all at pixel height 500. Ten frames then let the result settle.
        Host.Pointer(100, 500, true);
        p.fd();
        Host.Pointer(to, 500);
        p.fdrag();
        Host.Pointer(to, 500, false);
        p.du();
        Host.Frames(10);
    }

    [Fact] // Stage 24: panel, turn the phone (dial, door); win1 -> 24001; drag the key to the hero; win2 -> 25.
    public void Stage24()
    {
        part24scr p = null;
        World.Start(() => p = Part24(), 24);
        Host.Seconds(2.1f);
        Act(true, p.uipart);
        Drag(p, 300);
        Assert.Equal(0, p.uipart.transform.localPosition.x);
        // Each held tilt direction adds 0.25 to the fill. The four directions (0,-1), (-1,0),
        // (0,1) and (1,0), one second each, reach 1, and 2 s later the door sits at local y 5.
        Host.Tilt(0, -1, 0);
        Host.Seconds(1);
        Assert.Equal(0.25f, p.bimg.fillAmount, 2);
        foreach (var (x, y) in new[] { (-1f, 0f), (0f, 1f), (1f, 0f) }) { Host.Tilt(x, y, 0); Host.Seconds(1); }
        Assert.Equal(1, p.bimg.fillAmount);
        Host.Seconds(2);
        Assert.Equal(5, p.door.transform.localPosition.y, 3);
        // Reaching win1 saves the sub-stage 24001. After 4.1 s the key message appears, and
        // dragging to x 800 moves the key onto the hero.
        At(0, 4);
        Assert.Equal(24001, World.Level);
        Host.Seconds(4.1f);
        Act(true, p.keyMessage);
        Drag(p, 800);
        Host.Seconds(1.5f);
        Act(false, p.key.gameObject);
        Act(true, World.Hero.key);
        At(0, 7);
        Assert.Equal(25, World.Level);
        Act(false, p.gameObject);
        Act(true, StoryScr.instance.parts[25]);
    }

    [Fact] // clk waits for the dial; a reload at 24001 keeps it solved; clk restarts after 1.5 s.
    public void Stage24ClkAndReload()
    {
        part24scr p = null;
        World.Start(() => p = Part24(), 24);
        Host.Frame();
        // Before the dial is solved, clk leaves text3 hidden two seconds later.
        p.clk();
        Host.Seconds(2);
        Act(false, p.text3);
        StoryScr.instance.save(24001);
        StoryUIscr.instance.clkRestart();
        // After a reload at 24001 the fill is already 1. Now clk shows text3, blocks the hero's
        // movement and restarts in 1.5 s.
        Host.Frames(2);
        Assert.Equal(1, p.bimg.fillAmount);
        Host.Seconds(4.1f);
        Act(true, p.keyMessage);
        p.clk();
        Act(true, p.text3);
        Assert.True(World.Hero.blockMove);
        Restarts(1.5f);
    }

    static void Part25()
    {
        var st = World.Stage(25);
        var p = st.Add<part25scr>();
        p.gameOver = G("over", 0, 0, null, false);
        p.win = G("win25", 0, 20).transform;
        p.txt = G("txt25").Add<TextMesh>();
        // game01 is a child of stage 25 at y 5. The circle object shares the boom reference with
        // StartGame01scr and Clickboom.
        var g = G("game01", 0, 5, st.transform).Add<StartGame01scr>();
        g.text = World.Text("gt");
        g.boom = Host.Prefab(G("boom"));
        var c = g.circ = Host.Prefab(G("circ"));
        c.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        c.Add<SpriteRenderer>();
        Build.Box(c, 1, 1, true);
        c.Add<Circle01scr>().boom = g.boom;
        g.lightObj = Host.Prefab(G("light"));
        g.lightObj.Add<LineRenderer>();
        var cb = G("cb", 66, 5);
        Build.Box(cb);
        cb.Add<Clickboom>().boom = g.boom;
    }

    [Fact] // Stage 25: circles spawn faster, pointer trail, circles and Clickboom pop into the count, win -> 26.
    public void Stage25()
    {
        World.Start(Part25, 25);
        Host.Frame();
        At(70, 0.5f);
        var p = (part25scr)partScr.instance;
        var g = F<StartGame01scr>();
        // doThis(0) starts the game. No circle exists at 2.9 s; by 9.1 s, seven exist and the
        // spawn interval tim is 0.95.
        g.doThis(0);
        Host.Seconds(2.9f);
        Assert.Equal(0, Count<Circle01scr>());
        Host.Seconds(6.2f);
        Assert.Equal(0.95f, g.tim, 3);
        Assert.Equal(7, Count<Circle01scr>());
        // Hovering over a circle without pressing pops it: the count text becomes 1 and one circle
        // is gone.
        Point(F<Circle01scr>().transform.position);
        Assert.Equal("1", p.txt.text);
        Assert.Equal(6, Count<Circle01scr>());
        Point(new Vector3(66, 5));
        Assert.Equal("-999999998", p.txt.text);
        // A held pointer builds a trail, one point at 70 and two by 73. Releasing removes every
        // LineRenderer.
        Point(new Vector3(70, 5), true);
        var lr = F<LineRenderer>();
        Assert.Equal(2, lr.positionCount);
        Point(new Vector3(73, 5), true);
        Assert.Equal(3, lr.positionCount);
        Point(new Vector3(73, 5));
        Assert.Equal(0, Count<LineRenderer>());
        At(70, 21);
        Assert.Equal(26, World.Level);
        Act(false, p.gameObject);
        Assert.Equal(0, Count<Circle01scr>());
    }

    [Fact] // No start past 29; Clickboom waits for the start; a circle on the hero slows time, restarts.
    public void Stage25GuardsAndLoss()
    {
        World.Start(Part25, 25);
        Host.Frame();
        var p = (part25scr)partScr.instance;
        var g = F<StartGame01scr>();
        // With 30 saved, doThis(0) leaves shelf at 0. Back at 25, Clickboom before the start
        // leaves the count text empty.
        StoryScr.instance.save(30);
        g.doThis(0);
        Assert.Equal(0, StoryScr.shelf);
        StoryScr.instance.save(25);
        At(70, 0.5f);
        Point(new Vector3(66, 5));
        Assert.Equal("", p.txt.text);
        g.doThis(0);
        Host.Seconds(3.1f);
        // A circle on the hero sets timeScale to 0.2 and shows gameOver. The reload after 0.95 s
        // restores timeScale to 1.
        F<Circle01scr>().transform.position = World.Hero.getPlace();
        Host.Frame();
        Assert.Equal(0.2f, Time.timeScale);
        Act(true, p.gameOver);
        Restarts(0.95f);
        Assert.Equal(1, Time.timeScale);
    }

    static part26scr Part26()
    {
        var p = World.Stage(26).Add<part26scr>();
        Set(p, "gameOver corpse", f => G(f, 0, 0, null, false));
        p.plase1 = G("p1", 0, 1).transform;
        p.plase2 = G("p2", 0, 30).transform;
        p.win = G("w26", 0, 10).transform;
        World.Stage(27);
        return p;
    }

    [Fact] // Stage 26: taps count 1.5 s after plase1, kick left, start the held climb; win -> 27.
    public void Stage26()
    {
        part26scr p = null;
        World.Start(() => p = Part26(), 26);
        Host.Frame();
        // Standing near plase1 blocks the button. A tap at 1 s is too early: 0.3 s later the hero
        // is still below y 1. A tap at 1.6 s lifts it above y 3 and left of x 89.
        At(90, 2);
        Assert.True(World.Hero.blockButton);
        Host.Seconds(1);
        Tap(new Vector3(90, 5));
        Host.Seconds(0.3f);
        Assert.True(World.Hero.getY() < 1);
        Host.Seconds(0.3f);
        Tap(new Vector3(90, 5));
        Host.Seconds(0.5f);
        Assert.True(World.Hero.getY() > 3);
        Assert.True(World.Hero.getX() < 89);
        Host.Seconds(1.5f);
        Assert.Equal(27, World.Level);
        Act(false, p.gameObject);
        Act(true, StoryScr.instance.parts[27]);
    }

    [Fact] // Past x 97 the hero dies, the stage restarts after 1 s, the retry takes taps at once.
    public void Stage26DeathAndRetry()
    {
        part26scr p = null;
        World.Start(() => p = Part26(), 26);
        Host.Frame();
        // x 98 is past 97, so corpse and gameOver show and the stage reloads after 1 s. Shelf 26
        // lets the retry take a tap without the 1.5 s wait.
        At(98, 0.5f);
        Act(true, p.corpse, p.gameOver);
        Restarts(1);
        Assert.Equal(26, StoryScr.shelf);
        At(90, 2);
        Tap(new Vector3(90, 5));
        Host.Seconds(0.5f);
        Assert.True(World.Hero.getY() > 3);
    }

    static GameObject Btn(string n, int type, float x, float y, bool a = true)
    {
        var b = G(n, x, y, null, a);
        b.Add<SpriteRenderer>();
        Build.Box(b);
        // type selects the button's role: 0 for btn, 1 for b2.
        b.Add<p27buttonScr>().type = type;
        return b;
    }

    static part27scr Part27()
    {
        var p = World.Stage(27).Add<part27scr>();
        p.text1 = World.Text("t1").gameObject;
        p.txt2 = World.Text("t2");
        p.b1 = G("b1");
        // b2 starts hidden at (3, 2); btn is active at (-3, -2).
        p.b2 = Btn("b2", 1, 3, 2, false);
        p.tc = G("tc", 0, 0, null, false);
        p.tc.Add<TextMesh>();
        p.btn = Btn("btn", 0, -3, -2);
        World.Stage(28);
        return p;
    }

    [Fact] // Stage 27: the button starts the countdown; a 6-unit swipe swaps b1 for b2; its tap saves 28.
    public void Stage27()
    {
        part27scr p = null;
        World.Start(() => p = Part27(), 27);
        Host.Seconds(1.1f);
        // Tapping btn hides it and starts a countdown from the top; one second later tc shows 9.
        Tap(p.btn.transform.position);
        Act(false, p.btn);
        Host.Seconds(1);
        Assert.Equal("9", p.tc.GetComponent<TextMesh>().text);
        Swipe(700);
        Act(false, p.b1);
        Act(true, p.b2);
        Tap(p.b2.transform.position);
        Assert.Equal(28, World.Level);
        Act(false, p.gameObject);
        Act(true, StoryScr.instance.parts[28]);
    }

    [Fact] // Swipes before the start or low do nothing; the countdown's end fails once (did 1 ignored), restarts.
    public void Stage27GuardsAndFail()
    {
        part27scr p = null;
        World.Start(() => p = Part27(), 27);
        Host.Seconds(1.1f);
        // A swipe before the start and a swipe at pixel height 100 after doThis(0) both leave b1
        // shown.
        Swipe(700);
        p.doThis(0);
        Swipe(100);
        Act(true, p.b1);
        Host.Seconds(10);
        Assert.Equal("0", p.tc.GetComponent<TextMesh>().text);
        // After the countdown reaches 0, a later doThis(1) does not save 28; txt2 shows a message
        // and the stage reloads after 1.5 s.
        p.doThis(1);
        Assert.Equal(27, World.Level);
        Assert.NotEqual("", World.Shown(p.txt2));
        Restarts(1.5f);
    }
}
