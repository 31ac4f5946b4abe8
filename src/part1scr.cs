/*
 * Controls the level and registers itself as partScr.instance. Each frame it keeps csl and csr
 * 10.7 units left and right of the camera. When btnr comes within 0.7 of csr, it releases that
 * button and, while txt2 shows, moves on to txt3. doThis(0) swaps txt1 for txt2, turns on
 * CameraFollowScr.isAcs, saves 14, hides walls and calls state2 on t14b. Both ids first place u1
 * to u4 at x ±10 on the heights from getBotWC and getTopWC.
 */
using UnityEngine;
public class part1scr : partScr {
    public GameObject txt1, txt2, txt3, csl, csr, btnr, walls;
    public GameObject u1,u2,u3,u4;
    ButtonInGameScr bcs;
    public LikeRopeScr lrs;
    Vector3 vec;
    public Triger14bscr t14b;
    private void Awake()
    {
        instance = this;
        bcs = btnr.GetComponent<ButtonInGameScr>();
    }

    // Start is called before the first frame update
    void Start() {
        lrs.setPos(StartStory.instance.arHelp.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
        vec = CameraFollowScr.instance.transform.position;
        vec.z = 0;
        // vec.x moves back by 10.7 and on by 10.7, so csr sits at camera x + 10.7 and vec.x stays
        // there for the check below.
        vec.x -= 10.7f;
        csl.transform.position = vec;
        vec.x += 10.7f;
        vec.x += 10.7f;
        csr.transform.position = vec;

        // Example: with the camera at x 0, csr is at 10.7, so btnr past x 10.0 triggers this.
        if (btnr.transform.position.x > vec.x - 0.7f) {
            if (bcs.isPressed) {
                bcs.MU();
            }

            if (txt2.activeSelf) {
                // txt2 is active only after doThis(0), and doThis(1) hides it, so this runs once.
                doThis(1);
            }
        }
       
    }

    public override void doThis(int did = 0) {
        u1.transform.localPosition = new Vector3(-10, CameraFollowScr.instance.getBotWC(), 0);
        u2.transform.localPosition = new Vector3(10, CameraFollowScr.instance.getBotWC(), 0);
        u3.transform.localPosition = new Vector3(10, CameraFollowScr.instance.getTopWC(), 0);
        u4.transform.localPosition = new Vector3(-10, CameraFollowScr.instance.getTopWC(), 0);

        if (did == 0) {
            SoundBarScr.instance.play(13);
            txt1.SetActive(false);
            txt2.SetActive(true);
            CameraFollowScr.instance.isAcs = true;
            StoryScr.instance.save(14);
            walls.SetActive(false);
            t14b.state2();
        }
        if (did == 1) {
            txt2.SetActive(false);
            txt3.SetActive(true);
        }
    }
}
