/*
 * Interaction zone whose prompt action moves the hero and the camera through GameScr.moveToSreet.
 */
using UnityEngine;

public class ElevatorScr : DoitMainScr {
    public override void doThis()
    {
        GameScr.instance.moveToSreet();
    }

}
