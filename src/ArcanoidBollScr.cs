/*
 * Moves the minigame ball. Until gogo sets the launch flag, Update only hides the ball once it
 * passes x 6.5. After launch, it keeps the vertical speed from falling near zero, caps the overall
 * speed and destroys the ball outside the play area. Collisions break blocks, and a paddle hit
 * sets a new direction from the point where the ball struck.
 */
using UnityEngine;

public class ArcanoidBollScr : MonoBehaviour {
    Transform tr;
    float maxSpeed = 5;
    bool flag;
    Rigidbody2D rb;
    Transform plattr;
	// Use this for initialization

	void Awake()
    {
        tr = transform;
        rb = GetComponent<Rigidbody2D>();
    }

	void Update()
    {
        if (!flag) {
            if (tr.position.x > 6.5f) {
                gameObject.SetActive(false);
            }
            return;
        }
        // A vertical speed under 0.2 is set to 4 with its sign kept, so the ball can't stay level;
        // a speed of exactly zero goes up.
        if (Mathf.Abs(rb.velocity.y) < 0.2f) {
            if (rb.velocity.y < 0) rb.velocity = new Vector3(rb.velocity.x, -4);
            else rb.velocity = new Vector3(rb.velocity.x, 4);
        }
        if (rb.velocity.magnitude > maxSpeed) {
            // Dividing by magnitude + 0.5 leaves the speed a little under the cap; for example, 6
            // becomes 6 × 5 / 6.5 ≈ 4.6.
            rb.velocity *= maxSpeed/(rb.velocity.magnitude+0.5f);
        }
        if (tr.position.x < -7) {
            SoundBarScr.instance.play(2);
            Destroy(gameObject);
        }
        if (tr.position.y < -10) {
            SoundBarScr.instance.play(2);
            Destroy(gameObject);
        }
        if (tr.position.y > 18) {
            SoundBarScr.instance.play(2);
            Destroy(gameObject);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.GetComponent<ArcanoidBlockScr>() != null) {
            collision.gameObject.GetComponent<ArcanoidBlockScr>().Boom();
            SoundBarScr.instance.playSolo(1);
        } else if (collision.gameObject.name == "platform") {
            SoundBarScr.instance.play(16);
            plattr = collision.transform;
            // dx is the paddle x minus the ball x, so a hit right of centre gives a negative angle
            // and a positive x velocity: the ball leaves toward the side it struck at full
            // maxSpeed. The limit 1.2217305 is 70° in radians, reached at |dx| 1.5.
            float dx = plattr.position.x - tr.position.x;
            float alpha = (dx / 1.5f) * (70.0f / 180.0f) * Mathf.PI;
            if (alpha < -1.2217305f) alpha = -1.2217305f;
            else if (alpha > 1.2217305f) alpha = 1.2217305f;
            rb.velocity = new Vector2(-Mathf.Sin(alpha ) * maxSpeed, Mathf.Cos(alpha) * maxSpeed);

        }
       
        else if (collision.gameObject.name != "Player") SoundBarScr.instance.playSolo(16);
    }

    public void gogo()
    {
        flag = true;
        // The int overload of Random.Range excludes its maximum, so the launch x speed is -2, -1,
        // 0 or 1, and y is 5.
        rb.velocity = new Vector3(Random.Range(-2, 2), 5);
    }

    public void ungo()
    {
        flag = false;
    }
}
