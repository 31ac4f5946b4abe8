/*
 * Pressure plate that is pressed while its box collider touches layerMask, with the second child
 * as the cap that sinks 0.1 units. Press and release edges call doThis or undoThis on every dson
 * target, swapped when revert is set. The public id passes through unchanged.
 */
using UnityEngine;

public class GameButtonScr : MonoBehaviour {

    GameObject go1, go2;
    BoxCollider2D bc;
    public LayerMask layerMask;
    public DoSmthOnScr[] dson;
    private Transform tr;
    private Vector3 v1, v2;
	private bool isPressed;
    private AudioSource aus;
    public bool revert;
    public int id;
	// Use this for initialization
	void Awake () {
        go1 = transform.GetChild(0).gameObject;
        go2 = transform.GetChild(1).gameObject;
        tr = go2.transform;
        bc = GetComponent<BoxCollider2D>();
        v1 = tr.localPosition;
        v2 = tr.localPosition;
        v2.y -= 0.1f; 
        // A contact already present here marks the plate as pressed without sinking the cap,
        // playing sound or notifying targets. The later release is still reported.
        if(bc.IsTouchingLayers(layerMask))
        {
            isPressed = true;
        }
        aus = GetComponent<AudioSource>();
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (!isPressed)
        {
            if (bc.IsTouchingLayers (layerMask)) {
                tr.localPosition = v2;
                isPressed = true;
                if (MyConst.isSound) aus.Play ();
                if (dson != null) {
                    // With revert, the target actions are reversed, so a plate can hold a door
                    // shut while weighted and open it when the weight leaves.
                    if (!revert) {
                        foreach (DoSmthOnScr ds in dson) {
                            ds.doThis (id);
                        }
                    } else {
                        foreach (DoSmthOnScr ds in dson) {
                            ds.undoThis (id);
                        }
                    }
                }
            } 
        } else { 
            // Leaving the layer restores the cap and sends the opposite call to whatever the press
            // sent.
            if (!bc.IsTouchingLayers (layerMask)) {
                tr.localPosition = v1;
                isPressed = false;
                if (dson != null) {
                    if (revert) {
                        foreach (DoSmthOnScr ds in dson) {
                            ds.doThis (id);
                        }
                    } else {
                        foreach (DoSmthOnScr ds in dson) {
                            ds.undoThis (id);
                        }
                    }
                }
            }
        }
	}
}
