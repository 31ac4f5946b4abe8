/*
 * Drives the hero's 2D body: presses set a walking direction, and each physics step turns it into
 * x velocity, which tilt (type 3) and then held speeds may replace. blockMove freezes the body
 * with gravity off until it is cleared, and blockButton makes presses ignored. Jumps start only
 * when isGround finds solid ground under the box.
 */
using UnityEngine;

/// <summary>
/// The hero: walks and jumps on the buttons, and takes the speeds and places the stages set.
/// </summary>
public class HeroScr : MonoBehaviour
{
    public static HeroScr instance;
    public float speed = 5;
    public float jump = 8;
    public bool blockButton, blockMove;
    public GameObject key;
    private Rigidbody2D rb;
    private BoxCollider2D bc;
    private int dir, type;
    private float acsSpeed, gravity, holdX, holdY;
    private bool isHoldX, isHoldY, blocked;

    void Awake()
    {
        instance = this;
        rb = GetComponent<Rigidbody2D>();
        bc = GetComponent<BoxCollider2D>();
    }

    void FixedUpdate()
    {
        // Gravity is saved on the first blocked step and restored on the first free one, so a
        // scale set in between is overwritten.
        if (blockMove)
        {
            if (!blocked)
            {
                blocked = true;
                gravity = rb.gravityScale;
                rb.gravityScale = 0;
            }
            rb.velocity = Vector2.zero;
            return;
        }
        if (blocked)
        {
            blocked = false;
            rb.gravityScale = gravity;
        }

        // Later lines win: with dir 1, speed 5 and a held X speed of 2, v.x is 2. Under type 3
        // with acsSpeed 10, a tilt of 0.3 gives 3.
        Vector2 v = rb.velocity;
        if (dir != 0 && !blockButton)
            v.x = dir * speed;
        if (type == 3)
            v.x = Input.acceleration.x * acsSpeed;
        if (isHoldX)
            v.x = holdX;
        if (isHoldY)
            v.y = holdY;
        rb.velocity = v;
    }

    bool isGround()
    {
        Vector2 p = transform.position;
        p += bc.offset;
        // Probes a strip 0.1 high that ends at the box's bottom and is 90% as wide, so side walls
        // do not count as ground; the hero's own box and triggers are skipped.
        p.y -= bc.size.y / 2 + 0.05f;
        Collider2D[] cols = Physics2D.OverlapBoxAll(p, new Vector2(bc.size.x * 0.9f, 0.1f), 0);
        foreach (var col in cols)
        {
            if (col != bc && !col.isTrigger)
                return true;
        }
        return false;
    }

    public void goLeft()
    {
        if (blockButton)
            return;
        dir = -1;
    }

    public void goRight()
    {
        if (blockButton)
            return;
        dir = 1;
    }

    /// <summary>
    /// Stops only if walking this way, so letting go of left while right is held keeps the hero
    /// walking right.
    /// </summary>
    public void stopLeft()
    {
        if (dir == -1)
        {
            dir = 0;
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
    }

    public void stopRight()
    {
        if (dir == 1)
        {
            dir = 0;
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
    }

    public void goJump()
    {
        if (blockButton)
            return;
        if (isGround())
            rb.velocity = new Vector2(rb.velocity.x, jump);
    }

    /// <summary>
    /// Releasing while rising cuts the jump short, so a shorter press gives a lower jump.
    /// </summary>
    public void stopJump()
    {
        if (blockButton)
            return;
        if (rb.velocity.y > 0)
            rb.velocity = new Vector2(rb.velocity.x, 0);
    }

    public Vector3 getPlace()
    {
        return transform.position;
    }

    public float getX()
    {
        return transform.position.x;
    }

    public float getY()
    {
        return transform.position.y;
    }

    public void setX(float x)
    {
        Vector3 p = transform.position;
        p.x = x;
        transform.position = p;
    }

    public void setPlace(float x, float y)
    {
        transform.position = new Vector3(x, y, transform.position.z);
        // Zeroing the velocity keeps a fall or jump from carrying on at the new place.
        rb.velocity = Vector2.zero;
    }

    public void moveTransform(Vector2 d)
    {
        transform.position += (Vector3)d;
    }

    public Rigidbody2D getRb()
    {
        return rb;
    }

    /// <summary>
    /// With hold the speed is kept on every physics step until set again; a held 0 ends the hold.
    /// </summary>
    public void setXSpeed(float v, bool hold)
    {
        // The speed applies at once; without hold, a walking direction or tilt replaces x on the
        // next physics step.
        rb.velocity = new Vector2(v, rb.velocity.y);
        holdX = v;
        isHoldX = hold && v != 0;
    }

    public void setYSpeed(float v, bool hold)
    {
        rb.velocity = new Vector2(rb.velocity.x, v);
        holdY = v;
        isHoldY = hold && v != 0;
    }

    public void setType(int t)
    {
        type = t;
    }

    public void setAcsSpeed(float s)
    {
        acsSpeed = s;
    }

    public void getKey()
    {
        key.SetActive(true);
    }
}
