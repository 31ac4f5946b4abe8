/*
 * Switch target that hides its own object on doThis. undoThis shows the object again only when
 * canActive is set. Both ignore id.
 */
using UnityEngine;

public class DSDisableScr : DoSmthOnScr
{

    public bool canActive;

    public override void doThis(int id)
    {
        gameObject.SetActive(false);
    }

    public override void undoThis(int id)
    {
        if (canActive) gameObject.SetActive(true);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
