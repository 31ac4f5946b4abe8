/*
 * Calls partScr.instance.lose() whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;
public class shapeGame2scr : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player") partScr.instance.lose();
    }
}
