/*
 * Scales the object toward endScale by scaleSpeed units per physics step. It sets isEnable when
 * the scale arrives, which stops all further steps. isEnable already set, or a scaleSpeed of 0,
 * means nothing happens.
 */
using UnityEngine;

public class TransformAnimScr : MonoBehaviour
{

    public Vector3 endScale, endPosition;
    public float scaleSpeed, posSpeed;
    private Transform tr;
    private Vector3 posVec, sclVec;
    public bool isEnable;

    void Awake()
    {
        tr = transform;
    }

    void FixedUpdate()
    {
        if (isEnable) return;
        if (scaleSpeed != 0)
        {
            tr.localScale = Vector3.MoveTowards(tr.localScale, endScale, scaleSpeed);
            if (tr.localScale == endScale) isEnable = true;
        }
    }
}
