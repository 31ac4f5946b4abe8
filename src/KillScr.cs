using UnityEngine;
using UnityEngine.SceneManagement;
//если goLose то убивает игрока, но не перезагружает уровень, действует, как в последнем уровне со штыком

public class KillScr : MonoBehaviour {

	public Vector2 respawn_place; //место воскрешения
    public bool goRestart = false;
    public bool goLose = false;
    private bool isTrigger = true;
	// Use this for initialization
	void Awake () {
        // isTrigger chooses which callback reacts, so each contact is handled by only one path.
        isTrigger = GetComponent<Collider2D>().isTrigger;
	}

	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D (Collider2D other)
    {
        if (!isTrigger) return;
        if (other.tag == "Player") 
        {
            // goLose takes priority over goRestart. goRestart reloads the current scene. Otherwise
            // StoryScr respawns the hero at respawn_place.
            if (goLose)
            {
                partScr.instance.lose();
            }
            else if (goRestart)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                StoryScr.instance.heroDie(respawn_place);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (isTrigger) return;
        if (collision.gameObject.tag == "Player")
        {
            if (goLose)
            {
                partScr.instance.lose();
            }
            else if (goRestart)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                StoryScr.instance.heroDie(respawn_place);
            }
        }
    }
}
