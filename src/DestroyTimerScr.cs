using UnityEngine;

public class DestroyTimerScr : MonoBehaviour {

	private bool flag;
	private float td, alp = 1f;
	public float spd = 0.01f;
	private Color clr;
	private TextMesh tm;
	// Use this for initialization
	void Awake () {
		
	}

	//используется для дестроя с задержкой
	public void destr(float time)
	{
		// Invoked by method name, so renaming dest breaks this without a compile error.
		Invoke ("dest", time);
	}

	//для встраиваемых, а не генерируемых целиком объектов с текстом
	public void disapper(float delay = 0f)
	{
		// Needs a TextMesh. Alpha drops by spd per frame, so the default 0.01 fades out in 100
		// frames.
		if (delay == 0) flag = true;
		else
			Invoke ("flagtrue", delay);

		tm = GetComponent<TextMesh> ();
		clr = tm.color;
	}
	void flagtrue()
	{
		flag = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (flag) {
			alp -= spd;
			if (alp <= 0) dest ();
			else {
				clr.a = alp;
				tm.color = clr;
			}
		}
	}

	void dest()
	{
		Destroy (gameObject);
	}
}
