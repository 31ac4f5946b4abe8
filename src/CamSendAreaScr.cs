/*
 * Trigger zone that redirects the shared camera when the player enters. With edge 2 it starts the
 * camera's catch-up-then-follow mode. Any other edge sends the camera to newPlace, either at once
 * or by a glide.
 */
using UnityEngine;

public class CamSendAreaScr : MonoBehaviour
{

    public Vector2 newPlace; //camplace newplace
    public int edge;
    public bool notDelay = true;
    // Use this for initialization
    void Start()
    {
        // Runs in Start, after CameraFollowScr.Awake has set instance. For edge 1 it raises the
        // target by half of the current visible world height.
        if (edge == 1) newPlace.y += CameraFollowScr.instance.getHeightWC() / 2;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (edge == 2)
            {
                CameraFollowScr.instance.setState(2, 8f);
            }
            else
            {
                if (notDelay)
                {
                    CameraFollowScr.instance.setPlace(newPlace.x, newPlace.y, 0);
                }
                else
                {
                    // Sets the camera to passive mode, where it glides at 33 world units per
                    // second and stays at newPlace.
                    CameraFollowScr.instance.moveToPlace(newPlace.x, newPlace.y, 33f);
                }
            }
        }
    }
}
