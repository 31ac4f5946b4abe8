using UnityEngine;

public class part0scr : partScr {
    public GameObject border;
    public GameObject helps;
    private void Awake() {
        // Registers as partScr.instance so calls made through instance reach this part.
        instance = this;
    }

    // Use this for initialization
    void Start () {
		SoundBarScr.instance.play(0,1,2);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void moveBorder()
    {
        // Hides the border and the help objects.
        border.SetActive(false);
        helps.SetActive(false);
    }
}
