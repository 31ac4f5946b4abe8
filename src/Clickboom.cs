using UnityEngine;

public class Clickboom : MonoBehaviour {
    public GameObject boom;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnMouseEnter()
    {
        // Reacts only while StoryScr.shelf is 25, which StartGame01scr sets when its game starts.
        if (StoryScr.shelf != 25) return;
        partScr.instance.doThis(3);
        Instantiate(boom, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
