/*
 * Each time the object is enabled, schedules hiding it (type 0) or destroying it (type 1) after
 * time seconds. Other types do nothing.
 */
using UnityEngine;

public class TimerScr : MonoBehaviour {

	public float time;
	//0 - disable, 1 - destroy
	public int type;

    void OnEnable()
    {
        if (type == 0)
            Invoke("disapear", time);
        if (type == 1)
            Invoke("destr", time);
    }

	void Update () {
	
	}
	public void disapear()
	{
        gameObject.SetActive(false);
	}
    public void destr()
    {
        Destroy(gameObject);
    }
    void DoSomething()
    {
        // Adds 0 to 2 random seconds to time. Only later OnEnable calls use the new value.
        time = time + Random.Range(0f, 2f);
    }
}
