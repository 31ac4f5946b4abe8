using UnityEngine;

public class p27buttonScr : MonoBehaviour {
    public int type;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnMouseDown() {
        GetComponent<SpriteRenderer>().color = Color.gray;
    }

    public void OnMouseUp()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    public void OnMouseUpAsButton()
    {
        // Grey while held; releasing over the button sends type.
        partScr.instance.doThis(type);
    }

}
