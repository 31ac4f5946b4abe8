/*
 * makeHard turns this object's collider solid, so other bodies collide with it.
 */
using UnityEngine;

public class sblIconScr : MonoBehaviour
{
    public void makeHard()
    {
        GetComponent<Collider2D>().isTrigger = false;
    }
}
