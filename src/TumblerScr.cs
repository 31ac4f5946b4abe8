/*
 * Player-triggered switch that enables every toEnab object and disables every toDis object on each
 * entry. It keeps no state, so repeated entries reapply the same result.
 */
using UnityEngine;

public class TumblerScr : MonoBehaviour {

	public GameObject[] toEnab;
    public GameObject[] toDis;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (toEnab != null)
            {
                for (int i = 0; i < toEnab.Length; i++)
                {
                    toEnab[i].SetActive(true);
                }
            }
            if (toDis != null)
            {
                for (int i = 0; i < toDis.Length; i++)
                {
                    toDis[i].SetActive(false);
                }
            }
        }
    }
}
