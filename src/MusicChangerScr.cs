using UnityEngine;

public class MusicChangerScr : MonoBehaviour {
    public int id;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            // The player entering this trigger switches the music to id.
            setMusicOLevelScr.instance.setMusic(id);
        }
    }
}
