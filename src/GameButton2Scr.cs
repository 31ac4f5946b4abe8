/*
 * Pressure plate that counts as pressed while its box collider touches any layer in layerMask.
 * While pressed, its second child sinks 0.1 units. Only a change between pressed and released
 * notifies the dson targets. A press sends doThis and a release sends undoThis, or the reverse
 * when revert is set.
 */
using UnityEngine;

public class GameButton2Scr : MonoBehaviour
{

    GameObject go1, go2;
    BoxCollider2D bc;
    public LayerMask layerMask;
    public DoSmthOnScr[] dson;
    private Transform tr;
    private Vector3 v1, v2;
	private bool isPressed;
    private AudioSource aus;
    public bool revert;
    /// <summary>
    /// Private and never assigned here, so every target receives id 0.
    /// </summary>
    private int id;
    // Use this for initialization
    void Awake()
    {
        go1 = transform.GetChild(0).gameObject;
        go2 = transform.GetChild(1).gameObject;
        tr = go2.transform;
        bc = GetComponent<BoxCollider2D>();
        v1 = tr.localPosition;
        v2 = tr.localPosition;
        // v1 and v2 are the raised and sunk local positions of the cap, taken once so that
        // toggling never drifts.
        v2.y -= 0.1f;
        // No targets are notified for a contact on layerMask present at wake.
        if(bc.IsTouchingLayers(layerMask))
        {
            // The cap is not sunk and no sound plays here, but a later release still sends the
            // release calls.
            isPressed = true;
        }
        aus = GetComponent<AudioSource>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!isPressed)
        {
            if (bc.IsTouchingLayers(layerMask))
            {
                tr.localPosition = v2;
                isPressed = true;
                // The sound plays only on a press, never on a release.
                if (MyConst.isSound) aus.Play();
                if (dson != null)
                {
                    if (!revert)
                    {
                        foreach (DoSmthOnScr ds in dson)
                        {
                            ds.doThis(id);
                        }
                    }
                    else
                    {
                        foreach (DoSmthOnScr ds in dson)
                        {
                            ds.undoThis(id);
                        }
                    }
                }
            }
        }
        else
        { 
            // Release is checked once per frame, so a contact that ends and restarts within one
            // frame never triggers it.
            if (!bc.IsTouchingLayers(layerMask))
            {
                tr.localPosition = v1;
                isPressed = false;
                if (dson != null)
                {
                    if (revert)
                    {
                        foreach (DoSmthOnScr ds in dson)
                        {
                            ds.doThis(id);
                        }
                    }
                    else {
                        foreach (DoSmthOnScr ds in dson)
                        {
                            ds.undoThis(id);
                        }
                    }
                }
            }
        }
    }
}
