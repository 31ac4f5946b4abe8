/*
 * Forwards a press to partScr.instance.doThis(dothis) and ignores the id passed in. A nonzero
 * level limits it to that StoryScr level, and once lets only the first accepted press through.
 */
using UnityEngine;

public class GameButtonDoThisScr : DoSmthOnScr {
    public int level = 0;
    public int dothis;
    public bool once = true;
    bool onceFlag;
    public override void doThis(int id) {
        if (level != 0 && StoryScr.instance.nowLevel != level) return;
        if (once) {
            if (onceFlag) return;
            onceFlag = true;
        }
        partScr.instance.doThis(dothis);
    }

    public override void undoThis(int id) {
        
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
