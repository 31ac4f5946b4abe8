/*
 * Enables go1, waits on AndBri.waitScreen and sets camera bounds at start; any doThis call saves
 * and activates part 29 and disables this part.
 */
using UnityEngine;

public class part28scr : partScr {
    public GameObject go1;

    void Awake()
    {
        instance = this;
        go1.SetActive(true);
    }

    void Start ()
    {
        AndBri.instance.waitScreen();
        CameraFollowScr.instance.changeMinMax(87, 87, 57, 112);
    }

    void Update ()
    {
		
	}

    public override void doThis(int did = 0)
    {
        StoryScr.instance.save(29);
        StoryScr.instance.activ(29);
        gameObject.SetActive(false);
    }
}
