using UnityEngine;

public class SendMassageScr : MonoBehaviour {

    public GameObject go;
    public string massage;
    public bool once;
    public int lastLevel; //если не 0, то отправляется только на уровнях с id <= lastLevel
    private bool flag;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        // With once set, only the first entry counts, even when the level check then blocks it.
        if (once && flag) return;
        flag = true;
        if (lastLevel != 0 && StoryScr.instance.nowLevel > lastLevel) return;
        // The target needs a method with the name stored in massage.
        go.SendMessage(massage);
    }
}
