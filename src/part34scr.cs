/*
 * Runs a light-sensor stage. Passing x 90 saves 34001 and starts light readings, and the audio
 * volume rises as the hero nears x 93. sendDouble receives readings: the first sets the goal
 * (darkness if it was bright, bright light if it was dim), and meeting that goal calls win. win
 * saves 35 and, over six seconds, plays the world's end and loads scene 4.
 */
using UnityEngine;

public class part34scr : partScr
{
    public AudioSource aus;
    public GameObject world, door;
    public LocTextScr tm;
    private bool flag, flag2, p34, f;
    public GameObject anim;
    public GameObject go1,go2,sunbat,mid2;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // On reload after saving 34001, the door stays hidden and the light sensor is read
        // straight away, so passing x 90 does not save 34001 again.
        if(StoryScr.instance.nowLevel == 34001)
        {
            door.SetActive(false);
            AndBri.instance.registerLight();
            f = true;
        }
    }

    void Update()
    {
        if(HeroScr.instance.getPlace().x > 90 && !f)
        {
            StoryScr.instance.save(34001);
            AndBri.instance.registerLight();
            f = true;
        }
        float vol = 0;
        if(MyConst.isSound)
        {
            if (HeroScr.instance.getPlace().x > 87)
            {
                // Volume climbs linearly from 0 at x 87 to 1 at x 93; at x 90 it is 0.5.
                vol = 1 - (93 - HeroScr.instance.getPlace().x) / 6;
            }
            else
                vol = 0;
            aus.volume = vol;
        }
    }

    public override void sendString(string str = "")
    {

    }

    public override void sendDouble(double dbl = 0)
    {
        // The first reading sets the goal: under 200 needs a later reading above 600, otherwise a
        // later reading under 5. The first reading cannot itself meet its goal.
        if (!flag)
        {
            flag = true;
            if (dbl < 200)
            {
                tm.setText("text1_41");
                flag2 = true;
            }
            else
                tm.setText("text1_40");
        }

        if (isWin)
            return;

        if(!flag2)
        {
            if (dbl < 5)
                win();
        }
        else
        {
            // 200 до 600
            if (dbl > 600)
                win();
        }
    }

    void win()
    
    {
        UnityEngine.Handheld.Vibrate();
        if (isWin)
            return;
        isWin = true;
        StoryScr.instance.save(35);
        tm.gameObject.SetActive(false);
        AndBri.instance.unregisterLight();

        // These steps are timed from now: the animation at 3 seconds, the world hidden at 5 and
        // scene 4 loaded at 6.
        Invoke("worldEnd", 3);
        Invoke("worldEnd2", 5);
        Invoke("nextChapt", 6);
        go1.SetActive(false);
        mid2.SetActive(false);
        go2.SetActive(true);
        sunbat.SetActive(false);
        SoundBarScr.instance.play(20);
        setMusicOLevelScr.instance.setMusic(3);
    }

    public void worldEnd()
    {
        anim.SetActive(true);
    }

    public void worldEnd2()
    {
        world.SetActive(false);
    }

    public void nextChapt()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(4);
    }
}
