/*
 * Moves the object each physics step by speed in local units and bounces it between minMaxX and
 * minMaxY. Because vec holds the position, any other change to the transform is overwritten.
 */
using UnityEngine;
public class MoveTransformScr : MonoBehaviour {
    Vector3 vec;
    Transform tr;
    public Vector2 speed, minMaxX, minMaxY;
	// Use this for initialization
	void Awake () {
        tr = transform;
        vec = tr.localPosition;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        // A zero speed skips an axis and its bounds, so only moving axes need a range.
        if (speed.x != 0)
        {
            vec.x += speed.x;
            if (vec.x < minMaxX.x)
            {
                vec.x = minMaxX.x;
                // After hitting the minimum, onlyMax makes the speed positive, and onlyMin makes
                // it negative after the maximum; for example, -0.1 at the minimum becomes 0.1.
                speed.x = onlyMax(speed.x);
            }
            if (vec.x > minMaxX.y)
            {
                vec.x = minMaxX.y;
                speed.x = onlyMin(speed.x);
            }
        }

        if (speed.y != 0)
        {
            vec.y += speed.y;
            if (vec.y < minMaxY.x)
            {
                vec.y = minMaxY.x;
                speed.y = onlyMax(speed.y);
            }
            if (vec.y > minMaxY.y)
            {
                vec.y = minMaxY.y;
                speed.y = onlyMin(speed.y);
            }
        }
        tr.localPosition = vec;
	}

    float onlyMin(float xx)
    {
        return xx < 0 ? xx : xx * -1;
    }

    float onlyMax(float xx)
    {
        return xx > 0 ? xx : xx * -1;
    }
}
