using UnityEngine;

public static class MyConst
{
    public static int nowLevel;
    public static bool isSound = true;
    public const float CAM_SPD_1 = 8;

    /// <summary>
    /// Distance in the x/y plane; z is dropped by the Vector2 parameters.
    /// </summary>
    public static float dist(Vector2 a, Vector2 b)
    {
        return (a - b).magnitude;
    }

    /// <summary>
    /// Steps value by speed and turns speed back at either bound.
    /// </summary>
    public static float swing(float value, float min, float max, ref float speed)
    {
        value += speed;
        if (value >= max)
        {
            value = max;
            speed = -Mathf.Abs(speed);
        }
        if (value <= min)
        {
            value = min;
            speed = Mathf.Abs(speed);
        }
        return value;
    }

    /// <summary>
    /// Degrees of the line from b to a with x mirrored (a to the left and level gives 0), plus offset.
    /// </summary>
    public static float getAngle(Vector2 a, Vector2 b, float offset)
    {
        return Mathf.Atan2(a.y - b.y, b.x - a.x) * Mathf.Rad2Deg + offset;
    }
}
