/*
 * Runs a stage with a slide-out UI panel holding a dial that the player turns by tilting the
 * device, followed by a key hand-off. Update turns the accelerometer angle into a fill fraction on
 * bimg and calls win at 98%, which opens the door. fd, fdrag and du are drag handlers: they move
 * the panel and choose a snap direction, and FixedUpdate then animates the snap. Dragging the
 * panel past x 640 while keyMessage shows flies the key to the hero, and on level 24001 climbing
 * above win2 saves and jumps to 25.
 */
using UnityEngine;

public class part24scr : partScr
{
    public LocTextScr text, text2, text4;
    public GameObject uipart, btn, door;
    public UnityEngine.UI.Image bimg;
    public AudioSource aus;
    /// <summary>
    /// sxx is the panel x that the current drag is measured from; it becomes 0 when the panel opens
    /// and startpos when it closes.
    /// </summary>
    float xx, pwin, dragStartX, sxx, startpos;
    private Transform tr, btr;
    /// <summary>
    /// 0 means the panel is at rest at startpos. 1 slides it right, 2 holds it open at x 0 and 3
    /// slides it back left; FixedUpdate and du set them.
    /// </summary>
    private int state; //1-right 2-center 3-left
    private Vector3 vec,pvec,vv;
    public Transform key;
    private float timer;
    private Vector3 start_key_scale;
    private Vector3 start_key_pos;
    public Transform win1, win2;
    private int isWin2;
    public GameObject text3;
    public GameObject img2, keyMessage;
    float spd = 100;

    void Awake()
    {
        instance = this;
        btr = btn.transform;
        tr = uipart.transform;
        vv = tr.localPosition;
        sxx = vv.x;
        startpos = sxx;
        // Level 24001 restores the solved dial (full fill, rotation -360) and shows the key
        // message after 4 seconds; other levels show the panel after 2 seconds.
        if(MyConst.nowLevel == 24001)
        {
            Invoke("go2", 4);
            uipart.SetActive(true);
            SoundBarScr.instance.play(7);
            isWin = true;
            bimg.fillAmount = 1;
            pwin = 1;
            btr.eulerAngles = new Vector3(0, 0, -360);
        }
        else
            Invoke("go", 2);
    }

    public void go2()
    {
        UnityEngine.Handheld.Vibrate();
        img2.SetActive(true);
        keyMessage.SetActive(true);
        text4.setText("text1_55");
        SoundBarScr.instance.play(7);
    }

    public void go()
    {
        text.setText("text1_16");
        UnityEngine.Handheld.Vibrate();
        uipart.SetActive(true);
        SoundBarScr.instance.play(7);
    }

    void Update()
    {
        if(isWin2 == 1)
        {
            // Dividing by 1.5 makes the flight last 1.5 seconds, and the target is recomputed
            // every frame, so the key follows a moving hero.
            timer += Time.deltaTime / 1.5f;
            key.transform.position = Vector3.Lerp(start_key_pos, Camera.main.WorldToScreenPoint(HeroScr.instance.getPlace()), timer);
            key.transform.localScale = Vector3.Lerp(start_key_scale, Vector3.one * 0.1f, timer);
            if (timer >= 1)
            {
                key.gameObject.SetActive(false);
                isWin2 = 2;
                HeroScr.instance.getKey();
            }
        }

        // Both key blocks sit above the isWin return, so they keep running after the dial is
        // solved.
        if(isWin2 == 2)
        {
            if(StoryScr.instance.nowLevel == 24001)
            {
                if (HeroScr.instance.getY() > win2.position.y)
                {
                    CameraFollowScr.instance.moveToPlace(87, 57.5f, MyConst.CAM_SPD_1);
                    StoryScr.instance.save(25);
                    uipart.SetActive(false);
                    StoryScr.instance.fastAct(25);
                }
            }
        }

        if (isWin)
            return;
        if (state == 0)
            return;

        vec = Input.acceleration;
        if (vec.z < -0.75f)
            return;
        // nu is the angle of the x/y acceleration in degrees, and LerpAngle eases xx toward it the
        // short way round.
        float nu = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;
        xx = Mathf.LerpAngle(xx, nu, 10 * Time.deltaTime);
        // The dial only turns negative: positive angles clamp to 0, and between -15 and 0 the
        // sound is muted and nothing else changes.
        if (xx > 0)
            xx = 0;
        else
        if(xx > -15)
        {
            aus.volume = 0;
            return;
        }
        // Example: an xx of -180 gives pwin 0.5, a half-filled bar; pwin reaches 0.98 at about
        // -352.8.
        pwin = -xx / 360;
        btr.eulerAngles = new Vector3(0, 0, xx);
        if(pwin >= 0.98f)
        {
            bimg.fillAmount = 1;
            pwin = 1;
            btr.eulerAngles = new Vector3(0, 0, -360);
            aus.volume = 0;
            win();
        }
        else
        {
            // dif is how far the smoothed angle lags the raw one, folded so that wrap-around
            // counts as small (358 becomes 2). A dif of 3 gives volume 0.03, capped at 0.05.
            float dif = Mathf.Abs(xx - nu);
            dif %= 360;
            if (dif > 300)
                dif = 360 - dif;
            if(xx < -15)
            {
                if (dif < 1)
                    aus.volume = 0;
                else
                if (dif < 5)
                    aus.volume = 0.01f * dif;
                else
                    aus.volume = 0.05f;
                aus.pitch = pwin + 1.5f;
            }
            bimg.fillAmount = pwin;
        }
    }

    void FixedUpdate()
    {
        // States 1 and 3 move the panel 100 units per physics step and snap at 0 or startpos.
        if (state == 1)
        {
            vv.x += spd;
            if (vv.x > 0)
            {
                vv.x = 0;
                sxx = 0;
                state = 2;
            }
            tr.localPosition = vv;
        }
        if (state == 3)
        {
            vv.x -= spd;
            if (vv.x < startpos)
            {
                state = 0;
                vv.x = startpos;
                sxx = startpos;
            }
            tr.localPosition = vv;
        }

        if (StoryScr.instance.nowLevel == 24)
        {
            if (HeroScr.instance.getY() > win1.position.y)
            {
                CameraFollowScr.instance.moveToPlace(87, 47, MyConst.CAM_SPD_1);
                Invoke("go2", 4);
                StoryScr.instance.save(24001);
            }
        }
    }

    public void win()
    {
        if (isWin)
            return;
        isWin = true;
        text2.setText("text1_18");
        door.GetComponent<PositionMovingScr>().goTo(new Vector3(8, 5, 0), 0);
    }

    public void fd()
    {
        dragStartX = Input.mousePosition.x;
    }
    /// <summary>
    /// From rest, a release more than 100 units right of sxx opens the panel and anything less
    /// closes it; when open, more than 100 left closes it and anything less reopens it. Releases
    /// during a slide do nothing.
    /// </summary>
    public void du()
    {
        if (state == 0)
        {
            if (tr.localPosition.x - sxx > 100)
                state = 1;
            else
                state = 3;
        }
        if (state == 2)
        {
            if (tr.localPosition.x - sxx < -100)
                state = 3;
            else
                state = 1;
        }
    }
    public void fdrag()
    {
        vv.x = sxx + Input.mousePosition.x - dragStartX;
        tr.localPosition = vv;

        // This runs once, and only while keyMessage shows; the key is reparented before its start
        // values are saved for Update's lerp.
        if (isWin2 == 0 && keyMessage.activeSelf && vv.x > 640)
        {
            SoundBarScr.instance.play(15);
            isWin2 = 1;
            key.parent = StoryUIscr.instance.transform;
            start_key_scale = key.transform.localScale;
            start_key_pos = key.transform.position;
            
        }
    }

    public void clk()
    {
        if(isWin)
        {
            text3.SetActive(true);
            text2.gameObject.SetActive(false);
            Invoke("rest",1.5f);
            HeroScr.instance.blockMove = true;
        }
    }

    public void rest()
    {
        if (isWin)
        {
            StoryUIscr.instance.clkRestart();
        }
    }
}
