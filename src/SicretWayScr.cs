/*
 * Sprite that fades out while the player is inside its trigger and fades back in when the player
 * leaves. This hides or reveals a passage.
 */
using UnityEngine;

public class SicretWayScr : MonoBehaviour {

	private SpriteRenderer sr;
	private Color clr;
	/// <summary>
	/// 0 means idle, 1 means fading out and 2 means fading in.
	/// </summary>
	private int state;
    private AudioSource aus;
	// Use this for initialization
	void Awake () {
		sr = GetComponent<SpriteRenderer>();
		clr = sr.color;
        aus = GetComponent<AudioSource>();
	}

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if (state == 1)
        {
            if (clr.a > 0f)
            {
                // Alpha moves 0.05 per frame, so a full fade takes about 20 frames. It is then
                // clamped to the exact end value.
                clr.a -= 0.05f;
            }
            else
            {
                clr.a = 0f;
                state = 0;
            }
            sr.color = clr;
        }
        if (state == 2)
        {
            if (clr.a < 1f)
            {
                clr.a += 0.05f;
            }
            else
            {
                clr.a = 1f;
                state = 0;
            }
            sr.color = clr;
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            state = 1;
        }
        // The sound plays on any collider entering, not only the player.
        if (aus != null)
        {
            aus.Play();
        }
    }
	void OnTriggerExit2D(Collider2D collision)
    {
		if (collision.tag == "Player") {
			state = 2;
		}
	}
}
