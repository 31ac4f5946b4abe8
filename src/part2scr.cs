/*
 * Drives levels 15 to 18 from one component, chosen by StoryScr's nowLevel. Level 15 is passed by
 * not touching for 6 seconds, level 16 by walking past x 36.2, and level 17 by pinch-zooming below
 * size 0.3 and then leaving the app. Start rebuilds each level's scene state after a reload, and
 * Update forwards up to two touches to the in-world pause and arR buttons, so both can be held at
 * once.
 */
using UnityEngine;

public class part2scr : MonoBehaviour {

    public LocTextScr txt1;
    public GameObject pauseStuff;
    public GameObject restartPart;
    private float pauseTimer;
    public Rigidbody2D rb1, rb2, rb3, rb4;

    bool flag, flag2;

    float needTime = 6;

    float orthoZoomSpeed = 0.0025f;
    float MaxSiz = 5;

    void Start ()
    {
        if(StoryScr.instance.nowLevel == 16)
        {
            pauseStuff.SetActive(true);
            txt1.setText("text1_5");
            txt1.setText("text1_8", 3);
            rb1.bodyType = RigidbodyType2D.Dynamic;
            rb2.bodyType = RigidbodyType2D.Dynamic;
            rb3.bodyType = RigidbodyType2D.Dynamic;
            rb4.bodyType = RigidbodyType2D.Dynamic;
            SoundBarScr.instance.play(3);
        }
        if (StoryScr.instance.nowLevel == 17)
        {
            rb1.bodyType = RigidbodyType2D.Dynamic;
            rb2.bodyType = RigidbodyType2D.Dynamic;
            rb3.bodyType = RigidbodyType2D.Dynamic;
            rb4.bodyType = RigidbodyType2D.Dynamic;
            pauseStuff.SetActive(true);
            // Level 17 puts the pause objects in fixed places and stops child 3's animator. flag
            // is set so that Update does not resend its one-time texts.
            pauseStuff.transform.GetChild(0).localPosition = new Vector3(30, -3, -1);
            pauseStuff.transform.GetChild(1).localPosition = new Vector3(34, -3, -1);
            pauseStuff.transform.GetChild(2).localPosition = new Vector3(44, -1, -1);
            pauseStuff.transform.GetChild(3).GetComponent<Animator>().enabled = false;
            pauseStuff.transform.GetChild(3).localPosition = new Vector3(48.26f, -1.026f, -3);
            pauseStuff.transform.GetChild(3).GetChild(0).eulerAngles = new Vector3(0, 0, 270);
            flag = true;

            txt1.setText("text1_6");
        }

        // MaxSiz becomes the starting camera size, so the pinch can zoom in but not out beyond it.
        MaxSiz = Camera.main.orthographicSize;
        if (StoryScr.instance.nowLevel == 18)
            txt1.setText("text1_9");
    }

    void Update()
    {
        if(Input.touchCount > 0)
        {
            // Each of the first two touches within 1.5 world units of a button sends that button
            // OMD when it begins and OMU when it ends.
            Vector3 v = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            if (MyConst.dist(v,pauseStuff.transform.GetChild(3).position) < 1.5f)
            {
                if(Input.touches[0].phase == TouchPhase.Began)
                {
                    pauseStuff.transform.GetChild(3).GetChild(0).GetComponent<ButtonInGameScr>().OMD();
                }
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    pauseStuff.transform.GetChild(3).GetChild(0).GetComponent<ButtonInGameScr>().OMU();
                }
            }
            if (MyConst.dist(v, StartStory.instance.arR.transform.position) < 1.5f)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    StartStory.instance.arR.GetComponent<ButtonInGameScr>().OMD();
                }
                if (Input.touches[0].phase == TouchPhase.Ended)
                {
                    StartStory.instance.arR.GetComponent<ButtonInGameScr>().OMU();
                }
            }
            if (Input.touchCount > 1)
            {
                v = Camera.main.ScreenToWorldPoint(Input.touches[1].position);
                if (MyConst.dist(v, pauseStuff.transform.GetChild(3).position) < 1.5f)
                {
                    if (Input.touches[1].phase == TouchPhase.Began)
                    {
                        pauseStuff.transform.GetChild(3).GetChild(0).GetComponent<ButtonInGameScr>().OMD();
                    }
                    if (Input.touches[1].phase == TouchPhase.Ended)
                    {
                        pauseStuff.transform.GetChild(3).GetChild(0).GetComponent<ButtonInGameScr>().OMU();
                    }
                }
                if (MyConst.dist(v, StartStory.instance.arR.transform.position) < 1.5f)
                {
                    if (Input.touches[1].phase == TouchPhase.Began)
                    {
                        StartStory.instance.arR.GetComponent<ButtonInGameScr>().OMD();
                    }
                    if (Input.touches[1].phase == TouchPhase.Ended)
                    {
                        StartStory.instance.arR.GetComponent<ButtonInGameScr>().OMU();
                    }
                }
            }
        }

        if (StoryScr.instance.nowLevel == 15)
        {
            // Holding the mouse button or a touch resets the timer, so 6 seconds without input are
            // needed.
            pauseTimer += Time.deltaTime;
            if (Input.GetMouseButton(0))
                pauseTimer = 0;
            if (pauseTimer > needTime)
            {
                StoryScr.instance.save(16);
                txt1.setText("text1_5");
                txt1.setText("text1_8", 3);
                pauseStuff.SetActive(true);
                SoundBarScr.instance.play(3);
                rb1.bodyType = RigidbodyType2D.Dynamic;
                rb2.bodyType = RigidbodyType2D.Dynamic;
                rb3.bodyType = RigidbodyType2D.Dynamic;
                rb4.bodyType = RigidbodyType2D.Dynamic;
            }
        }

        if (StoryScr.instance.nowLevel == 16)
        {
            // Nothing guards this save, so it runs on every frame the hero is past 36.2 while
            // nowLevel stays 16.
            if(HeroScr.instance.getX() > 36.2f)
            {
                StoryScr.instance.save(17);
            }
        }

        if (StoryScr.instance.nowLevel == 17)
        {
            if(!flag)
            {
                flag = true;
                txt1.setText("text1_6");
                txt1.setText("text1_7", 4);
            }
            if (Input.touchCount == 2)
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
                float prevMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float currentMag = (touchZero.position - touchOne.position).magnitude;
                // Fingers moving apart make db negative and zoom in. Example: a gap growing from
                // 400 to 500 pixels gives db -100 and shrinks the size by 0.25.
                float db = prevMag - currentMag;
                Camera.main.orthographicSize += db * orthoZoomSpeed;
                Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 0.1f, MaxSiz);
                if (Camera.main.orthographicSize < 0.3f)
                    flag2 = true;
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        // Only fires after the level 17 zoom has gone below 0.3; losing focus then saves 18 and
        // hides the pause, restart and arrow UI.
        if (!focus)
        {
            if (flag2 && StoryScr.instance.nowLevel == 17)
            {
                txt1.setText("text1_9");
                restartPart.SetActive(false);
                pauseStuff.SetActive(false);
                CameraFollowScr.instance.setScale(10);
                StoryUIscr.instance.setUIstate(1);
                StartStory.instance.arPause.SetActive(false);
                StoryScr.instance.save(18);
                StartStory.instance.arR.SetActive(false);
            }
        }
    }
}
