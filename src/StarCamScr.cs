/*
 * Security-camera prop that blinks its light every second and, within 30 units of the hero
 * horizontally, flips and tilts its head toward the hero. Any collider entering its trigger
 * records it in PlayerPrefs and makes it fall, spinning, under gravity.
 */
using UnityEngine;

public class StarCamScr : MonoBehaviour {
    public int id;
    public bool isMove = true;
    private bool isLeft=true;
    private Transform tr;
    private SpriteRenderer sr;
    private bool flag;
    private bool redFlag;
    private float timer;
    private Vector3 ang, pos;
    public Collider2D notCollide;

    public void Awake()
    {
        // Child 0 is the head that turns and flips, and the blinking sprite sits two levels below
        // it.
        tr = transform.GetChild(0);
        sr = tr.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        ang = tr.eulerAngles;
        // pos is taken once, so aiming and flipping always use the head's starting position.
        pos = tr.position;
        if (notCollide != null) {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), notCollide);
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (flag) return;
        timer += Time.deltaTime;
        if (timer >= 1f)
        {
            // Sets the sprite's enabled state from redFlag and then flips redFlag, so the light
            // alternates once per second.
            sr.enabled = redFlag;
            redFlag = !redFlag;
            timer = 0;
        }
	    if (isMove)
        {
            if (Mathf.Abs(HeroScr.instance.getPlace().x - tr.position.x) < 30)
            {
                if (HeroScr.instance.getX() < pos.x && isLeft == false)
                {
                    isLeft = true;
                    tr.localScale = Vector3.one;
                }
                if (HeroScr.instance.getX() > pos.x && isLeft == true)
                {
                    isLeft = false;
                    tr.localScale = new Vector3(-1, 1, 1);
                }

                ang.z = MyConst.getAngle(HeroScr.instance.getPlace(), pos, 0);

                // The getAngle result is negated and offset, then clamped to 0 to 40 when facing
                // left or -35 to 0 when facing right. For example, -20 gives 25 on the left and
                // -160, clamped to -35, on the right.
                if (isLeft)
                {
                    ang.z *= -1;
                    ang.z += 5;
                    ang.z = Mathf.Clamp(ang.z, 0, 40);
                }
                else
                {
                    ang.z *= -1;
                    ang.z -= 180;
                    ang.z = Mathf.Clamp(ang.z, -35, 0);
                }
                tr.eulerAngles = ang;
            }
        }
	}

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Saved under a key built from id, so each camera needs its own id.
        PlayerPrefs.SetInt("cam" + id.ToString(), 1);
        // flag stops all blinking and aiming from now on.
        flag = true;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        GetComponent<Rigidbody2D>().angularVelocity = 70;
        // Starts a random sideways drift of up to 3 units per second.
        GetComponent<Rigidbody2D>().velocity = Vector2.right * Random.Range(-3f, 3f);
    }
}
