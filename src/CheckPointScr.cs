/*
 * Checkpoint that enables toEnab objects and disables toDis objects, then records pointId through
 * StoryScr when the player enters. It hides itself afterwards if destr is set.
 */
using UnityEngine;

public class CheckPointScr : MonoBehaviour {

	public int pointId;
    public bool notAwake;
    public GameObject[] toDis; //что нужно отключить
    public GameObject[] toEnab; //что нужно включить
    public bool destr = true;
    // Use this for initialization
    void Awake () {
        // Uses StoryScr.instance during Awake, so that instance must already be assigned. When
        // saved progress is at or past pointId, the effects are replayed at load and save is not
        // called.
        if (StoryScr.instance.nowLevel >= pointId) {
            if (toEnab.Length != 0) {
                for (int i = 0; i < toEnab.Length; i++) {
                    toEnab [i].SetActive (true);
                }
            }
            if (toDis.Length != 0) {
                for (int i = 0; i < toDis.Length; i++) {
                    toDis [i].SetActive (false);
                }
            }
            // Hiding the checkpoint here also stops it from saving the same point again when the
            // player passes it.
            if (destr) gameObject.SetActive (false);
        }
	}

    // Update is called once per frame
    void Update () {

	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (toEnab.Length != 0)
            {
                for (int i = 0; i < toEnab.Length; i++)
                {
                    toEnab[i].SetActive(true);
                }
            }
            if (toDis.Length != 0)
            {
                for (int i = 0; i < toDis.Length; i++)
                {
                    toDis[i].SetActive(false);
                }
            }
            // Saves after the objects are switched, using this checkpoint's id.
            StoryScr.instance.save(pointId);
            if (destr) gameObject.SetActive(false);
        }
    }
}
