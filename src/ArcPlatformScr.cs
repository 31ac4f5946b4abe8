/*
 * Drives the paddle of a ball-and-block minigame, which stays idle until StoryScr's level reaches
 * 36. While the mouse is held, the half of the screen under the pointer moves a target x one step
 * left or right. That x is clamped and written to the local position, and a player standing on the
 * paddle is moved by the same amount. Until launch, the ball sits just above the paddle, and a
 * click near the paddle calls gogo on ArcanoidBollScr; refresh undoes the launch. goDie makes the
 * paddle fall and destroy itself.
 */
using UnityEngine;

public class ArcPlatformScr : MonoBehaviour {
    Transform tr;
    float speed = 0.15f;
    public GameObject boll;
    Vector3 pvec, vec;
    bool flag;
    public static ArcPlatformScr instance;
    bool started;
    public float maxx = 5.3f;
    float old_x;
    // Use this for initialization
    void Awake()
    {
        tr = transform;
        instance = this;
        pvec = tr.localPosition;
        old_x = pvec.x;
    }
    bool flag4;

	// Update is called once per frame
	void Update()
    {
        if (StoryScr.instance.nowLevel < 36)
        {
            return;
        }
        // After goDie, the paddle only falls at 8 units per second and is destroyed below y -10;
        // input is no longer read.
        if (flag4)
        {
            transform.position += Vector3.down * 8 * Time.deltaTime;
            if (transform.position.y < -10)
            {
                SoundBarScr.instance.play(2);
                Destroy(gameObject);
            }
            return;
        }
        if (Input.GetMouseButton(0))
        {
            vec = Input.mousePosition;
            // Each held frame moves the target by 0.15, so the speed depends on frame rate.
            if (vec.x < Screen.width / 2) pvec.x -= speed; else
            {
                pvec.x += speed;
                // On level 36, pushing right with the paddle past x 5.1 while the hero is at x 5.5
                // to 6.5 and below y -2.8 puts the hero at x 6.5 and saves level 37.
                if (StoryScr.instance.nowLevel == 36)
                {
                    if (HeroScr.instance.getPlace().x < 6.5f)
                    {
                        if (tr.localPosition.x > 5.1f)
                        {
                            if (HeroScr.instance.getPlace().x > 5.5f)
                            {
                                if (HeroScr.instance.getPlace().y < -2.8f)
                                {
                                    SoundBarScr.instance.play(3);
                                    HeroScr.instance.setX(6.5f);
                                    StoryScr.instance.save(37);
                                }
                            }
                        }
                    }
                }
            }
        }

        // The clamp runs before the carry delta is taken, so the hero moves only as far as the
        // paddle really moved; for example, at 5.25 with maxx 5.3, a step to 5.4 clamps to 5.3 and
        // the delta is 0.05.
        pvec.x = Mathf.Clamp(pvec.x, -5.2f, maxx);
        // Each collider tagged Player that overlaps a 0.9 by 1 box at the paddle gets this frame's
        // x delta through moveTransform.
        Collider2D[] triggerCols = Physics2D.OverlapBoxAll(tr.position, new Vector2(.9f, 1f), 0);
        foreach (var col in triggerCols)
        {
            if (col != null && col.tag == "Player")
            {
                HeroScr.instance.moveTransform(new Vector2(pvec.x - old_x, 0));
            }
        }
        old_x = pvec.x;
        tr.localPosition = pvec;
        if (!started)
        {
            // Before launch, the ball follows the paddle 0.4 above it, and a press within 2 world
            // units of the paddle launches it.
            boll.transform.position = new Vector3(tr.position.x, tr.position.y + 0.4f, 0);
            if (Input.GetMouseButtonDown(0) && MyConst.dist(Camera.main.ScreenToWorldPoint(Input.mousePosition), tr.position) < 2)
            {
                started = true;
                boll.GetComponent<ArcanoidBollScr>().gogo();
            }
        }
	}

    public void refresh()
    {
        boll.GetComponent<ArcanoidBollScr>().ungo();
        boll.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        boll.transform.position = new Vector3(tr.position.x, tr.position.y + 0.4f, 0);
        started = false;
    }

    public void step2()
    {
        // step2 raises the right limit to 15, but leaves it alone once step3 has set it above 20.
        if (maxx > 20) return;
        maxx = 15;
    }

    public void step3()
    {
        maxx = 45;
    }

    public void setPlace(Vector3 place)
    {
        tr.localPosition = place;
        // pvec must change too, or the next Update would write the old target back.
        pvec = place;
    }

    public void goDie()
    {
        // Later calls return early, so the sound plays only once.
        if (flag4) return;
        SoundBarScr.instance.play(7);
        flag4 = true;
    }
}
