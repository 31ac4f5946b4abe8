/*
 * Runs a start button: pressing shrinks it to 90% and greys it, and releasing restores the scale
 * saved in Awake. A release over the button plays a sound, calls partScr.instance.doThis(0) and
 * hides it.
 */
using UnityEngine;

public class StartButton02scr : MonoBehaviour {
    Transform tr;
    SpriteRenderer sr;
    Vector3 vec;
    // Use this for initialization
    void Awake () {
        tr = transform;
        sr = GetComponent<SpriteRenderer>();
        vec = tr.localScale;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnMouseDown()
    {
        tr.localScale = vec * .9f;
        sr.color = new Color(.7f, .7f, .7f);
    }
    private void OnMouseUp()
    {
        tr.localScale = vec;
        sr.color = Color.white;
    }
    private void OnMouseUpAsButton()
    {
        SoundBarScr.instance.play(10);
        partScr.instance.doThis(0);
        gameObject.SetActive(false);
    }
}
