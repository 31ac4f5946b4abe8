/*
 * Holds three story UI objects, reached through the static instance set in Awake.
 */
using UnityEngine;

public class StartStory : MonoBehaviour
{
    public static StartStory instance;
    public GameObject arHelp, arR, arPause;

    void Awake()
    {
        instance = this;
    }
}
