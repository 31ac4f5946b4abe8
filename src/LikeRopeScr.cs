using UnityEngine;

/// <summary>
/// Draws its LineRenderer from the set start to its own position each frame.
/// </summary>
public class LikeRopeScr : MonoBehaviour
{
    private LineRenderer lr;
    private Vector3 start;
    private bool isSet;

    void Awake()
    {
        lr = GetComponent<LineRenderer>();
    }

    public void setPos(Vector3 p)
    {
        start = p;
        isSet = true;
    }

    void Update()
    {
        if (!isSet)
            return;
        lr.positionCount = 2;
        lr.SetPosition(0, start);
        lr.SetPosition(1, transform.position);
    }
}
