/*
 * Sets each key of keys on the attached LocTextScr in turn, one every cd seconds, starting after
 * the first cd. It stops after the last key. For example, 3 keys with cd 3 switch at 3, 6 and 9
 * seconds.
 */
using UnityEngine;

public class TextTimerScr : MonoBehaviour {

	public float cd = 3; 
	private int i;
	public string[] keys;
	private float timer;
	private LocTextScr lts;
	// Use this for initialization
	void Start () {
		lts = GetComponent<LocTextScr> ();
	}

	void Update () {
		if (i >= keys.Length)
			return;
		timer += Time.deltaTime;
		if (timer >= cd) {
			lts.setText (keys [i]);
			i++;
			timer = 0;
		}
	}
}
