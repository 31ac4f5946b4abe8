using UnityEngine;

public class DestroyPosScr : MonoBehaviour {
	private Transform tr;
	private Vector3 pos;
	public Vector2 minMaxX = new Vector2(-100, 100), minMaxY = new Vector2(-100, 100);
	// Use this for initialization
	void Awake () {
		tr = transform;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		pos = tr.position;
		// minMaxX holds min in x and max in y; minMaxY follows the same layout.
		if (pos.x < minMaxX.x || pos.x > minMaxX.y || pos.y < minMaxY.x || pos.y > minMaxY.y)
			Destroy (gameObject);
	}
}
