using UnityEngine;
public class RevertedObjScr : MonoBehaviour {
    Transform tr;
    public float speed;
    public float angSpeed;
    public Vector2 spd;
    Vector3 spd3 = Vector3.zero;

    void Awake()
    {
        tr = transform;
        // spd is copied once here, so later changes to spd do not affect motion.
        spd3 = spd;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // Moves by spd every physics step, not per second.
        tr.position += spd3;
	}
}
