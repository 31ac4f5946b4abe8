/*
 * Switch target that hides its own object on doThis and shows it on undoThis. type 1 makes it a
 * one-time switch.
 */
using UnityEngine;

public class DoorScr : DoSmthOnScr {

	public int level;
    public int type; //1 это значит это обычная дверь, включается/выключается один раз=>начальное состояние не меняется
    private bool flag;

	public override void doThis (int id) {
        if (type == 1)
        {
            // flag is shared by doThis and undoThis, so with type 1 only the first call of either
            // kind takes effect. All later calls are ignored.
            if (flag) return;
            flag = true;
        }
        gameObject.SetActive(false);
	}

    public override void undoThis(int id)
    {
        if (type == 1)
        {
            if (flag) return;
            flag = true;
        }
        gameObject.SetActive(true);
    }

    void Start () {
		
	}

    void Update()
    {

    }
}
