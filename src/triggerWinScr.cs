using UnityEngine;

public class triggerWinScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// No tag check: any collider entering wins the level.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        GameScr.instance.win();
    }
}
