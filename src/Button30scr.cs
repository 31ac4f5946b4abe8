/*
 * Runs a pressure plate built from two children: the second child is the moving plate, whose
 * BoxCollider2D is checked against layerMask every frame. Contact snaps the plate 0.1 down and
 * plays its sound, and loss of contact puts it back. While it is pressed, goDown slides it slowly
 * toward y -0.5 and goUp slides it back. Coming within 0.1 of that depth fires
 * StoryScr.fastAct(31) and switches to state 2, where Update does nothing.
 */
using UnityEngine;

public class Button30scr : MonoBehaviour {

    GameObject go1, go2;
    BoxCollider2D bc;
    public LayerMask layerMask;
    Transform tr;
    Vector3 v1, v2, v3, v4;
    bool isPressed;
    AudioSource aus;
    public bool revert;
    public LocTextScr lt;
    int fl;
    int flag;
    /// <summary>
    /// State 1 runs the plate logic, and any other value freezes it.
    /// </summary>
    int state = 1;

    public void goDown()
    {
        fl = 1;
    }

    public void goUp()
    {
        fl = 2;
    }
    // Use this for initialization
    void Awake () {
        go1 = transform.GetChild(0).gameObject;

		go2 = transform.GetChild (1).gameObject;
        tr = go2.transform;
        bc = go2.GetComponent<BoxCollider2D>();
        v1 = tr.localPosition;
        // v1 is the rest position and v2 the pressed position 0.1 lower; v3 is the full depth at y
        // -0.5, and v4 is the rest position again.
        v2 = tr.localPosition;
        v2.y -= 0.1f;
        // A contact on layerMask at wake starts the plate pressed.
        if (bc.IsTouchingLayers(layerMask)) {
            isPressed = true;
        }
        aus = GetComponent<AudioSource>();

        v3 = tr.localPosition;
        v4 = tr.localPosition;
        v3.y = -0.5f;
	}

    // Use this for initialization
    void Start () {
		
	}

    public void setState2()
    {
        state = 2;
        // This jumps straight to state 2 with the plate at full depth, without calling fastAct.
        v3 = transform.GetChild(1).gameObject.transform.localPosition;
        v3.y = -0.5f;
        transform.GetChild(1).gameObject.transform.localPosition = v3;
    }

    public void jump()
    {
        HeroScr.instance.setPlace(91, tr.position.y);
        transform.GetChild(1).gameObject.transform.localPosition = new Vector3(0, 1, 0);
    }
    // Update is called once per frame
    void Update () {
        if (state == 1)
        {
            if (isPressed)
            {

                if (fl == 1)
                {
                    tr.localPosition = Vector3.MoveTowards(tr.localPosition, v3, 0.01f);
                }
                if (fl == 2)
                {
                    tr.localPosition = Vector3.MoveTowards(tr.localPosition, v4, 0.05f);
                }
     
            }
            // This check runs every frame in state 1, pressed or not, and state 2 stops it from
            // repeating. At 0.01 per frame, the plate takes 30 frames to go from y -0.1 to -0.4.
            if (tr.localPosition.y <= v3.y + 0.1f)
            {
                StoryScr.instance.fastAct(31);
                state = 2;
            }

            if (!isPressed) {
                if (bc.IsTouchingLayers(layerMask))
                {
                    // flag keeps the text change to the first press only.
                    if (flag == 0)
                    {
                        flag = 1;
                        lt.setText("text1_29");
                    }
                    tr.localPosition = v2;
                    isPressed = true;
                    if (MyConst.isSound)
                        aus.Play();


               
                }
            } else {
                    // Losing contact snaps the plate back to v1, which also throws away any
                    // progress made by goDown.
                    if (!bc.IsTouchingLayers(layerMask)) {
                        tr.localPosition = v1;
                        isPressed = false;
                    }
            }
        } else
        {

        }
    }
}
