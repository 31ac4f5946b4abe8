/*
 * Runs a launch-and-slide section with a distance readout. doThis(0) pins the score display to the
 * camera, starts the button jump and a leftward speed, and after 0.5 seconds switches the hero to
 * accelerating mode. Update then shows the distance left, re-bounds the camera around place1, and
 * opens the bounds once the hero passes place2. doThis(1) reloads the scene.
 */
using UnityEngine;

public class part31scr : partScr
{
    public Button30scr btn;
    public GameObject scorgo;
    public LocTextScr lt;
    private Transform str;
    private TextMesh score;
    private Vector3 svec, vec;
    public float rocketPower = 30;
    private float maxSpeed = 10;
    public Transform place1, place2;
    private bool isAcs, flag2, flag3, flag4;
    void Awake()
    {
        instance = this;
        btn.setState2();
        HeroScr.instance.blockButton = true;
        scorgo.SetActive(true);
        score = scorgo.transform.GetChild(0).gameObject.GetComponent<TextMesh>();
        str = scorgo.transform;
        svec = str.position;
    }
	
	void Start ()
    {
		
	}
	
	void Update ()
    {
        if (isAcs)
        {
            // The readout counts down as the hero moves left; at x 80 it shows 12.
            int n = (int)(92 - HeroScr.instance.getX());
            score.text = n.ToString();
            if (!flag3)
            {
                if (!flag2)
                {
                    // The half-unit margins above and below place1 keep the bounds from flipping
                    // back and forth each frame; each drop below also triggers fastAct(32).
                    if (HeroScr.instance.getY() < place1.position.y - 0.5f)
                    {
                        flag2 = true;
                        CameraFollowScr.instance.changeMinMax(74, 96, 0, 123.5f);
                        CameraFollowScr.instance.comeAndFollow(16);
                        StoryScr.instance.fastAct(32);
                    }
                }

                if (flag2)
                {
                    if (HeroScr.instance.getY() > place1.position.y + 0.5f)
                    {
                        flag2 = false;
                        CameraFollowScr.instance.changeMinMax(-100, 87, 123.5f, 123.5f);
                        CameraFollowScr.instance.comeAndFollow(16);
                    }
                }
            }
            // Once the hero passes place2, flag3 stops both place1 checks and the camera is left
            // nearly unbounded.
            if (!flag3)
            {
                if (HeroScr.instance.getX() < place2.position.x)
                {
                    flag3 = true;
                    CameraFollowScr.instance.changeMinMax(-1000, 1000, -1000, 1000);
                }
            }
        }
    }

    void LateUpdate()
    {
        if (!flag4)
            return;
        // In LateUpdate, after the camera has moved this frame, the score display is held 9.7
        // units left of the camera centre.
        svec.x = Camera.main.transform.position.x - 9.7f;
        str.position = svec;
    }

    public override void doThis(int did = 0)
    {
        if(did == 0)
        {
            flag4 = true;
            btn.jump();
            HeroScr.instance.setXSpeed(-24, false);
            Invoke("setAcs", 0.5f);
            Invoke("caf", 0.3f);
            CameraFollowScr.instance.changeMinMax(-100, 87, 123.5f, 123.5f);
        }
        if (did == 1)
        {
            lose();
        }
    }

    public override void lose()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void caf()
    {
        CameraFollowScr.instance.comeAndFollow(16);
    }

    public void setAcs()
    {
        lt.setText("text1_31");
        HeroScr.instance.setType(3);
        HeroScr.instance.setAcsSpeed(8);
        isAcs = true;
    }
}
