using UnityEngine;

/// <summary>
/// Once armed by state2, the player entering it saves level 15, once.
/// </summary>
public class Triger14bscr : MonoBehaviour
{
    private bool armed;

    public void state2()
    {
        armed = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (armed && other.tag == "Player")
        {
            armed = false;
            StoryScr.instance.save(15);
        }
    }
}
