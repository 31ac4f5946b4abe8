using UnityEngine;

public class StartGame02scr : DoSmthOnScr {

    public LocTextScr lt;
    int i;
    public override void doThis(int button_id)
    {
        if (i == 0)
        {
            lt.setText("3dot");
            lt.setText("text1_29", 3);
        }
        // Shelf is 29 from doThis until undoThis resets it.
        StoryScr.shelf = 29;
    }

    public override void undoThis(int button_id)
    {
        StoryScr.shelf = 0;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
