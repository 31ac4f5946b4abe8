/*
 * An on-screen arrow: a press starts the hero walking or jumping according to type, and a release
 * stops it. Mouse events and the public OMD, OMU and MU calls all lead to the same two methods.
 */
using UnityEngine;

/// <summary>
/// On-screen arrow: type 0 walks right, 1 walks left, 2 jumps while pressed.
/// </summary>
public class ButtonInGameScr : MonoBehaviour
{
    public bool isPressed;
    public int type;

    public void OMD()
    {
        isPressed = true;
        if (type == 0)
            HeroScr.instance.goRight();
        if (type == 1)
            HeroScr.instance.goLeft();
        if (type == 2)
            HeroScr.instance.goJump();
    }

    public void OMU()
    {
        // A release with no press since the last one does nothing, so MU and OnMouseUp both
        // arriving stop the hero only once.
        if (!isPressed)
            return;
        isPressed = false;
        if (type == 0)
            HeroScr.instance.stopRight();
        if (type == 1)
            HeroScr.instance.stopLeft();
        if (type == 2)
            HeroScr.instance.stopJump();
    }

    public void MU()
    {
        OMU();
    }

    private void OnMouseDown()
    {
        OMD();
    }

    private void OnMouseUp()
    {
        OMU();
    }
}
