/*
 * Platform that starts rising on the first player contact, plays sound 15 and hides itself after 5
 * seconds. refresh resets it for another try.
 */
using UnityEngine;

public class MovingPlatformScr : MonoBehaviour {
	private bool flag;
	private Transform tr;
    private Vector3 sp;
	public float speed = 0.5f;
	// Use this for initialization
	void Awake () {
		tr = transform;
		sp = tr.position;
	}

	// Use this for initialization
	void Start () {
		
	}

	void FixedUpdate()
	{
		if (flag) {
			// The step is per physics update and is not scaled by time, so 0.5 at 50 steps per
			// second is 25 units per second.
			tr.position += Vector3.up * speed;
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (!flag && collision.tag == "Player") {
			flag = true;
			Invoke ("destr", 5);
            SoundBarScr.instance.play(15);
		}
	}

	void destr()
	{
        gameObject.SetActive (false);
	}

	public void refresh()
	{
		// Cancels the pending hide so it cannot fire on the reset platform. The position is
		// restored from the Awake spot.
		CancelInvoke ();
		flag = false;
        gameObject.SetActive(true);
        tr.position = sp;
	}
}
