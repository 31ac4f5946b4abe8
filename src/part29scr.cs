/*
 * Hides go1 on wake, and once the hero climbs above win moves the camera up, saves and activates
 * part 30, and disables itself.
 */
using UnityEngine;

public class part29scr : partScr {
    public GameObject go1, go2;
    public LocTextScr col;
    public Transform win;
    private bool flag;

    void Awake()
    {
        instance = this;
        go1.SetActive(false);
    }
	
	void Start ()
    {
		
	}
	
	void Update ()
    {
        if (HeroScr.instance.getY() > win.position.y)
        {
            CameraFollowScr.instance.moveToPlace(87, 123.5f, MyConst.CAM_SPD_1);
            StoryScr.instance.save(30);
            StoryScr.instance.activ(30);
            gameObject.SetActive(false);
        }
    }
}
