/*
 * Lets the player drag an object with the mouse. OnMouseDown records the pointer's world position
 * and the object's local position. Each OnMouseDrag then moves the object by the pointer's offset
 * on the enabled axes, clamps it, turns an optional gear and switches optional particle emission.
 * OnMouseUp stops the emission.
 */
using UnityEngine;

public class DragPlaftorm : MonoBehaviour {
    public bool isX = true;
    public bool isY = true;
    public Vector2 minMaxX;
    public Vector2 minMaxY;
    public bool isEnable;
    public ParticleSystem ps;
    public Transform gear;
    public bool isSound = true;
    Vector2 clkPos;
    float dx, dy;
    Transform tr;
    Vector3 vec;
    Vector3 startPos;
    float olddy;

    // Use this for initialization
    void Start()
    {
        tr = transform;
    }

    private void OnMouseDown() {
        clkPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        vec = tr.localPosition;
        startPos = tr.localPosition;
    }

    private void OnMouseDrag() {
        dy = clkPos.y - Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        dx = clkPos.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        if (isX) {
            // The world offset is added to the local position; for example, dragging 1 unit right
            // gives dx -1 and vec.x = start + 1.
            vec.x = startPos.x - dx;
        } else {
            vec.x = startPos.x;
        }
        if (isY) {
            vec.y = startPos.y - dy;
        } else {
            vec.y = startPos.y;
        }

        // A range of (0, 0) means no limit, and any other pair clamps the axis.
        if (minMaxX.x != 0 || minMaxX.y != 0) {
            if (vec.x < minMaxX.x) vec.x = minMaxX.x;
            if (vec.x > minMaxX.y) vec.x = minMaxX.y;
        }
        if (minMaxY.x != 0 || minMaxY.y != 0) {
            if (vec.y < minMaxY.x) vec.y = minMaxY.x;
            if (vec.y > minMaxY.y) vec.y = minMaxY.y;
        }
        if (gear != null) {
            // The gear turns 30° per unit of local y, so y 2 gives 60°.
            gear.eulerAngles = Vector3.forward * vec.y * 30;
        }
        if (ps != null) {
            // Particles emit 20 per second only in frames where the vertical offset changed, so a
            // purely sideways drag leaves them off.
            if (dy != olddy) {
                var em = ps.emission;
                var ert = em.rateOverTime;
                ert.constant = 20f;
                em.rateOverTime = ert;
            } else {
                var em = ps.emission;
                var ert = em.rateOverTime;
                ert.constant = 0f;
                em.rateOverTime = ert;
            }
        }
        tr.localPosition = vec;
        olddy = dy;
    }

    private void OnMouseUp() {
        if (ps == null) return;
        var em = ps.emission;
        var ert = em.rateOverTime;
        ert.constant = 0f;
        em.rateOverTime = ert;
    }
    // Update is called once per frame
    void Update()
    {
  
    }
}
