/*
 * Watches for the hero to climb above win and then moves the camera, saves and activates part 26,
 * and disables itself. doThis(0) slows time to 0.2, shows game over and restarts, and other codes
 * change a shown counter.
 */
using UnityEngine;

public class part25scr : partScr
{
    public GameObject gameOver;
    public Transform win;
    private int count;

    public TextMesh txt;

    void Awake()
    {
        instance = this;

    }

    void Update()
    {
        if (HeroScr.instance.getY() > win.position.y)
        {
            CameraFollowScr.instance.moveToPlace(87, 68, MyConst.CAM_SPD_1);
            StoryScr.instance.save(26);
            StoryScr.instance.activ(26);
            gameObject.SetActive(false);
        }
    }

    public override void doThis(int did = 0)
    {
        if (did == 0)
        {
            Time.timeScale = 0.2f;
            gameOver.SetActive(true);
            // Invoke runs on scaled time, so at timeScale 0.2 this 0.2 second delay lasts about
            // one real second.
            Invoke("goRest", 0.2f);
            StoryScr.shelf = 0;
        }
        if (did == 2)
        {
            count++;
            txt.text = count.ToString();
        }
        if (did == 3)
        {
            count -= 999999999;
            txt.text = count.ToString();
        }
    }

    public void goRest()
    {
        Time.timeScale = 1;
        StoryUIscr.instance.clkRestart();
    }
}
