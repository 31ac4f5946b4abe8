/*
 * Handles a block hit by the ball: ArcanoidBollScr calls Boom on each collision, and every hit
 * triggers partScr action 7. A type 1 block takes five hits and gets a new tint at each lower hp,
 * while any other type is destroyed at once.
 */
using UnityEngine;

public class ArcanoidBlockScr : MonoBehaviour {
    public int type;
    int hp = 5;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Boom() {
        partScr.instance.doThis(7);
        // Example: from hp 5, hits take hp to 4, 3, 2 and 1, each with its own tint. The hit that
        // reaches 0 sets type 0, so the next hit destroys the block.
        if (type == 1) {
            hp--;
            if (hp == 0) type = 0;
            if (hp == 4) GetComponent<SpriteRenderer>().color
                    = new Color(0xd8 / 255f, 0xcf / 255f, 0x5e / 255f);
            if (hp == 3) GetComponent<SpriteRenderer>().color
                    = new Color(0x36 / 255f, 0x36 / 255f, 0x36 / 255f);
            if (hp == 2) GetComponent<SpriteRenderer>().color
                    = new Color(0xb0 / 255f, 0x43 / 255f, 0x2d / 255f);
            if (hp == 1) GetComponent<SpriteRenderer>().color
                    = new Color(0x2b / 255f, 0x78 / 255f, 0x79 / 255f);
            if (hp == 0) GetComponent<SpriteRenderer>().color
                    = new Color(0xF8 / 255f, 0xF8 / 255f, 0xF8 / 255f);
        } else {
            Destroy(gameObject);
        }
    }
}
