/*
 * Forwards doThis codes to the shared button: 0 lowers it and 1 raises it. On disable it hides
 * dis30 and activates every direct child of enab30.
 */
using UnityEngine;

public class part30scr : partScr {
    public Button30scr btn;
    private Vector3 acs;
    public GameObject dis30, enab30;

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
		
	}
    public override void doThis(int did = 0)
    {
        if(did == 0)
        {
            btn.goDown();
        }
        if (did == 1)
        {
            btn.goUp();
        }
    }
    void Update ()
    {
        acs = Input.acceleration;
        if(acs.y < 0)
        {

        }
    }

    void OnDisable()
    {
        dis30.SetActive(false);
        for(int i =0; i < enab30.transform.childCount; i ++)
        {
            enab30.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
