/*
 * Moves the local position towards a target at speed units per second, starting after a delay
 * through Invoke. MoveTowards never overshoots, so the exact equality check ends the move.
 */
using UnityEngine;

public class PositionMovingScr : MonoBehaviour
{
    public float speed = 2;
    private Vector3 target;
    private bool move;

    /// <summary>
    /// Moves localPosition to place at speed, starting after delay seconds.
    /// </summary>
    public void goTo(Vector3 place, float delay)
    {
        target = place;
        Invoke("startMove", delay);
    }

    private void startMove()
    {
        move = true;
    }

    void Update()
    {
        if (!move)
            return;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, speed * Time.deltaTime);
        if (transform.localPosition == target)
            move = false;
    }
}
