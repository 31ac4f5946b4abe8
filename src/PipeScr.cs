using UnityEngine;

public class PipeScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Reports 1 on each new contact with the player.
        if (collision.gameObject.tag == "Player") partScr.instance.doThis(1);

    }
}
