/*
 * Runs a tap-to-climb section and a failure path. When the hero passes plase1, input is blocked
 * and the camera is re-bounded; climbing is enabled at once on a retry (shelf 26) or after 1.5
 * seconds otherwise. Each tap below plase2 then pushes the hero left by jump, and the first tap
 * also sets the upward speed. Drifting past x 97 calls doThis, which leaves a corpse, shows game
 * over and restarts with shelf 26. Rising above win saves and activates part 27.
 */
using UnityEngine;

public class part26scr : partScr
{
    public GameObject gameOver;
    public Transform plase1, plase2, win;
    private bool lost, flag, start, fl;
    public GameObject corpse;
    public float jump = 5;
    public float speed = 6;
    void Awake()
    {
        instance = this;
       
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (lost)
            return;

        if (!flag)
        {
            if (!HeroScr.instance.blockButton)
            {
                if (HeroScr.instance.getY() > plase1.position.y)
                {
                    // goRest sets shelf to 26 before restarting, so a retry skips the 1.5 second
                    // wait and clears the mark.
                    if (StoryScr.shelf == 26)
                    {
                        HeroScr.instance.stopJump();
                        HeroScr.instance.blockButton = true;
                        CameraFollowScr.instance.changeMinMax(87, 87, 69.5f, 101);
                        CameraFollowScr.instance.margin.y = -2;
                        flag = true;
                        StoryScr.shelf = 0;
                        CameraFollowScr.instance.comeAndFollow(2);
                    }
                    else
                    {
                        Invoke("flagtrue", 1.5f);
                        HeroScr.instance.stopJump();
                        HeroScr.instance.blockButton = true;
                        CameraFollowScr.instance.changeMinMax(87, 87, 69.5f, 101);
                        CameraFollowScr.instance.margin.y = -2;
                        CameraFollowScr.instance.comeAndFollow(2);
                    }
                }
            }
        }
        else
        {
            if (HeroScr.instance.getY() > plase2.position.y)
            {
                // Reaching plase2 gives back control and stops vertical speed once; isWin stops
                // this from repeating.
                if (!isWin)
                {
                    HeroScr.instance.blockButton = false;
                    HeroScr.instance.setYSpeed(0, true);
                    isWin = true;
                }
            }
            else
                if (Input.GetMouseButtonDown(0))
            {
                // fl is set by doThis, so taps are ignored once the hero has died.
                if (fl)
                    return;
                HeroScr.instance.setXSpeed(-jump, false);
                SoundBarScr.instance.play(8);
                if (!start)
                {
                    start = true;
                    HeroScr.instance.setYSpeed(speed, true);
                }
            }
        }

        if (HeroScr.instance.getX() > 97)
        {
            lost = true;
            doThis(0);
        }

        if(HeroScr.instance.getY() > win.position.y)
        {
            CameraFollowScr.instance.moveToPlace(87, 112, MyConst.CAM_SPD_1);
            StoryScr.instance.save(27);
            StoryScr.instance.activ(27);
            gameObject.SetActive(false);
        }
    }

    public override void doThis(int did = 0)
    {
        if (fl)
            return;
        fl = true;
        SoundBarScr.instance.play(9);
        HeroScr.instance.setYSpeed(0, true);
        corpse.SetActive(true);
        corpse.transform.position = HeroScr.instance.getPlace();
        // The hero is moved 100 units toward the camera on z instead of being hidden, while the
        // corpse takes its place.
        HeroScr.instance.transform.position += Vector3.forward * -100;
        gameOver.transform.position = new Vector3(CameraFollowScr.instance.getPos().x, CameraFollowScr.instance.getPos().y, 0);
        gameOver.SetActive(true);
        Invoke("goRest", 1);
    }
    public void goRest()
    {
        StoryScr.shelf = 26;
        Time.timeScale = 1;
        StoryUIscr.instance.clkRestart();
    }
    public void flagtrue()
    {
        flag = true;
    }

    public void OnDisable()
    {
    }
}
