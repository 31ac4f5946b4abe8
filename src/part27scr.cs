using UnityEngine;

public class part27scr : partScr {
    public GameObject text1, b1, b2, tc, btn;
    public LocTextScr txt2;
    private LocTextScr lt;
    private int step;
    private TextMesh tm;
    /// <summary>
    /// Input is ignored for the first second after the part starts.
    /// </summary>
    private float timer = 1;
    private int count = 10;
    private bool timerF, flag;
    /// <summary>
    /// Pause before the swipe starts being checked.
    /// </summary>
    private bool flag3; //пауза перед тем, как начинать проверять нажатие
    private Vector3 mp, sp;
    private bool flag2;
    /// <summary>
    /// The held press began where a swipe is checked, so sp is its start point.
    /// </summary>
    private bool pressed;
    void Awake()
    {
        instance = this;
        lt = text1.GetComponent<LocTextScr>();
        tm = tc.GetComponent<TextMesh>();
    }

	void Start ()
    {
		
	}
	
	void Update ()
    {
        if (!Input.GetMouseButton(0))
            pressed = false;
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            return;
        }

        if (flag3 && !flag)
        {
            mp = Input.mousePosition;
            // Touches in the bottom 20% of the screen are ignored, and so are drags whose press was.
            if (mp.y < Screen.height * 0.2f)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                sp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressed = true;
            }
            if(Input.GetMouseButton(0) && pressed)
            {
                // A drag longer than 6 world units from the press point swaps b1 for b2. flag
                // stops further checks.
                if(MyConst.dist(sp, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 6)
                {
                    b1.SetActive(false);
                    b2.SetActive(true);
                    flag = true;
                }
            }
        }
    }

    public override void doThis(int did = 0)
    {
        // did 0 is handled before the flag2 guard. It starts the 10 second countdown, which
        // timFunc lowers every second; at zero the stage fails.
        if(did == 0 && step == 0)
        {
            lt.setText("text1_43");
            timerF = true;
            Invoke("timFunc", 1);
            tm.text = count.ToString();
            tc.SetActive(true);
            btn.SetActive(false);
            flag3 = true;
            SoundBarScr.instance.play(10);
        }
        // Once the stage is won (1) or failed (2), later calls are ignored.
        if (flag2)
            return;
        if (did == 1)
        {
            b2.SetActive(false);
            flag2 = true;
            win();
        }
        if(did == 2)
        {
            flag2 = true;
            txt2.setText("text1_46");
            Invoke("goRest", 1.5f);
        }
        if(did == 3)
        {
            b1.SetActive(true);
        }
    }

    public void timFunc()
    {
        if (flag2)
            return;
        count--;
        tm.text = count.ToString();
        // Reschedules itself every second until zero fails the stage.
        if (count == 0)
            doThis(2);
        else
            Invoke("timFunc", 1);
    }

    public void goRest()
    {
        StoryUIscr.instance.clkRestart();
    }

    public override void lose()
    {
        goRest();
    }
    private void win()
    {
        StoryScr.instance.save(28);
        StoryScr.instance.activ(28);
        gameObject.SetActive(false);
    }
}
