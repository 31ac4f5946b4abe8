/*
 * Single camera controller, shared through instance, that first runs the position mode chosen by
 * state each frame. It then eases the view width, applies any running shake, and last leans the
 * view by device tilt when isAcs is set. State 0 glides once to newPlace, 1 tracks the hero inside
 * a dead zone and bounds, and 2 catches up to the hero and then switches to 1. Any other state
 * leaves the position alone. Other scripts steer it through setPlace, moveToPlace, setState and
 * comeAndFollow.
 */
using UnityEngine;

public class CameraFollowScr : MonoBehaviour
{
    public static CameraFollowScr instance;
    public Transform target;
    private float speed = 2, trackingSpeed = 0.1f;
    private Transform tr;
    private Vector3 vec = Vector3.zero, oldVec = Vector3.zero, newPlace;
    private bool move = false;
    public int state = 1; // 0 = passive, 1 = follow
    public bool isAcs = false;
    /// <summary>
    /// minXAndY and maxXAndY bound the camera centre in states 1 and 2. margin is the half-size of
    /// the dead zone, smooth scales the per-frame lerp, and minMaxAcs scales the tilt offset.
    /// </summary>
    public Vector2 maxXAndY, minXAndY, minMaxAcs, margin = new Vector2(2f, 2f),
        smooth = new Vector2(1f, 1f);
    private Vector2 vec2;
    private Vector3 v2;
    /// <summary>
    /// camwid is the current half-width of the view in world units, and newwid is the width it
    /// eases toward at cwspd units per second. acsSpeed is a step per frame and is not scaled by
    /// time.
    /// </summary>
    private float camwid, newwid, acsSpeed = 0.02f, cwspd = 1f;

    private int shakeDeltaSpd = 5, shakeCadr;
    private float shakeTime, shakeAngle, shakeDelta, shakeAngSpd = 1f;
    private Vector3 shakePosVec = Vector3.zero, shakeAngVec = Vector3.zero;

    void Awake()
    {
        instance = this;
        tr = transform;
        vec = tr.position;
        newPlace = vec;
        v2 = vec;
        // Needs a CameraScr on the same object, which supplies the starting width.
        camwid = GetComponent<CameraScr>().needWidth;
        newwid = camwid;
        shakePosVec = vec;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (state == 0 && move)
        {
            tr.position = Vector3.MoveTowards(tr.position, newPlace, speed * Time.deltaTime);
            // MoveTowards returns the exact target once it is within one step, so this equality
            // does end the glide.
            if (tr.position == newPlace) move = false;
        }
        if (state == 1)
        {
            TrackPlayer();
        }

        if (state == 2)
        {
            // Each frame the target is re-read from the hero's position plus margin, so the camera
            // chases a moving point until it reaches it.
            newPlace.x = target.position.x + margin.x;
            newPlace.y = target.position.y + margin.y;
            newPlace.x = Mathf.Clamp(newPlace.x, minXAndY.x, maxXAndY.x);
            newPlace.y = Mathf.Clamp(newPlace.y, minXAndY.y, maxXAndY.y);
            tr.position = Vector3.MoveTowards(tr.position, newPlace, speed * Time.deltaTime);
            // Once caught up, the camera hands over to dead-zone tracking.
            if (tr.position == newPlace) state = 1;
        }

        if (camwid != newwid)
        {
            // Snaps when the remaining gap fits in one step, so it never overshoots. For example,
            // going from 10 to 12 at cwspd 1 with 0.02 s frames takes 100 frames.
            if (Mathf.Abs(camwid - newwid) <= cwspd * Time.deltaTime)
            {
                camwid = newwid;
            }
            else
            {
                if (camwid < newwid)
                {
                    camwid += cwspd * Time.deltaTime;
                }
                else
                {
                    camwid -= cwspd * Time.deltaTime;
                }
            }
            // orthographicSize is half the visible height, so multiplying the half-width by
            // height/width converts it. For example, 10 on a 1920x1080 screen gives 5.625.
            Camera.main.orthographicSize = camwid / Screen.width * Screen.height;
        }

        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;

            if (shakeAngle != 0)
            {
                // swing receives shakeAngSpd by reference, so its value carries over between
                // frames.
                shakeAngVec.z = MyConst.swing(shakeAngVec.z, -shakeAngle, shakeAngle, ref shakeAngSpd);
                tr.eulerAngles = shakeAngVec;
                if (shakeTime <= 0) tr.eulerAngles = Vector3.zero;
            }

            if (shakeDelta != 0)
            {
                shakeCadr++;
                // Picks a new random offset only every shakeDeltaSpd+1 frames, which is every 6th
                // frame with the default of 5.
                if (shakeCadr > shakeDeltaSpd)
                {
                    tr.position = new Vector3(shakePosVec.x + Random.Range(-shakeDelta, shakeDelta),
                        shakePosVec.y + Random.Range(-shakeDelta, shakeDelta), shakePosVec.z);
                    shakeCadr = 0;
                }
            }

            // Ending restores the position saved in startShake and drops any movement made during
            // the shake.
            if (shakeTime <= 0) tr.position = shakePosVec;
        }


        if (isAcs)
        {

            // Averages the new reading with the previous average, so each older reading counts
            // half as much as the next one.
            vec = Input.acceleration;
            vec += oldVec;
            vec = vec / 2;
            oldVec = vec;

            if (Mathf.Abs(vec.x) < 0.2f)
            {
                vec.x = vec.x / 5;
            }
            if (vec.y > -0.75f && vec.y < 0f)
            {
                vec.y = vec.y / 1.7f;
            }
            // 0.7 times 5/3.5 equals 1, so this band joins the clamp above it without a jump. For
            // example, 0.5 becomes about 0.71.
            if (vec.y >= 0.2 && vec.y < 0.7f)
            {
                vec.y = vec.y * (5f / 3.5f);
            }
            else if (vec.y >= 0.7f)
            {
                vec.y = 1f;
            }
            if (vec.y <= -0.9f)
            {
                vec.y = -1f;
            }

            // The offset is taken from newPlace, which state 1 never updates, so while tracking,
            // the lean pulls toward the last placed point.
            v2.x = newPlace.x + vec.x * minMaxAcs.x;
            v2.y = newPlace.y + vec.y * minMaxAcs.y;
            tr.position = Vector3.MoveTowards(tr.position, v2, acsSpeed);
        }
    }


    //методы материнской камеры:
    //shake
    public void startShake(float shake_time, float shake_angle, float shake_delta, int shake_delta_spd = 5)
    {
        // Saves the current position as the centre for jitter and as the point restored when the
        // shake ends.
        shakePosVec = tr.position;
        shakeTime = shake_time;
        shakeAngle = shake_angle;
        shakeDelta = shake_delta;
        shakeDeltaSpd = shake_delta_spd;
    }

    public void moveToPlace(float x, float y, float new_speed)
    {
        // This overload returns before touching state if the target is unchanged. The two-argument
        // overload below switches to state 0 first and keeps the old speed.
        if (newPlace.x == x && newPlace.y == y) return;
        state = 0;
        speed = new_speed;
        move = true;
        newPlace.x = x;
        newPlace.y = y;
    }
    public void moveToPlace(float x, float y)
    {
        state = 0;
        if (newPlace.x == x && newPlace.y == y) return;
        move = true;
        newPlace.x = x;
        newPlace.y = y;
    }
    public void setPlace(float x, float y, int new_state = 0)
    {
        state = new_state;
        newPlace.x = x;
        newPlace.y = y;
        if (isAcs)
        {
            // Jumps at once and adds the last smoothed tilt offset. z comes from newPlace, which
            // holds the Awake position's z.
            tr.position = new Vector3(newPlace.x + vec.x * minMaxAcs.x, newPlace.y + vec.y * minMaxAcs.y, newPlace.z);
        }
        else
        {
            tr.position = newPlace;
        }
    }

    public void setState(int new_state, float newSpeed = 8f)
    {
        state = new_state;
        speed = newSpeed;
    }
    private void TrackPlayer()
    {
        float targetX = tr.position.x;
        float targetY = tr.position.y;

        vec = target.position;
        // Moves only far enough to keep the target inside a margin-sized box. For example, camera
        // x 0, margin 2 and target 3 give 1.
        if (vec.x < targetX - margin.x) targetX = vec.x + margin.x;
        if (vec.x > targetX + margin.x) targetX = vec.x - margin.x;
        if (vec.y < targetY - margin.y) targetY = vec.y + margin.y;
        if (vec.y > targetY + margin.y) targetY = vec.y - margin.y;

        // Lerps toward the hero on an axis only while the hero's speed on that axis is at most 2.
        // At smooth 1 with 0.02 s frames, 1 toward 3 becomes 1.04.
        if (Mathf.Abs(HeroScr.instance.getRb().velocity.x) <= 2)
        {
            targetX = Mathf.Lerp(targetX, vec.x, smooth.x * Time.deltaTime);
        }
        if (Mathf.Abs(HeroScr.instance.getRb().velocity.y) <= 2)
        {
            targetY = Mathf.Lerp(targetY, vec.y, smooth.y * Time.deltaTime);

        }

        targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
        targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
        tr.position = new Vector3(targetX, targetY, tr.position.z);
    }
    public void toPlayer()
    {
        TrackPlayer();
    }

    public void changeScale(float new_cam_width)
    {
        newwid = new_cam_width;
    }
    public void setScale(float new_cam_width)
    {
        newwid = new_cam_width; camwid = newwid;
        Camera.main.orthographicSize = camwid / Screen.width * Screen.height;
    }

    public void freezX()
    {
        // Setting min and max to the current x makes the clamps in states 1 and 2 hold x fixed.
        minXAndY.x = tr.position.x;
        maxXAndY.x = tr.position.x;
    }
    public void freezY()
    {
        minXAndY.y = tr.position.y;
        maxXAndY.y = tr.position.y;
    }

    public void comeAndFollow(float new_spd = 2f)
    {
        speed = new_spd;
        state = 2;
    }
    public Vector3 getPos()
    {
        return tr.position;
    }

    public void free()
    {
        // Update has no branch for -1, so position changes only through width easing, shake and
        // tilt.
        state = -1;
    }
    public void shift(float shift_x, float shift_y, int stt = 0)
    {
        Vector3 a = tr.position;
        a.x += shift_x;
        a.y += shift_y;
        setPlace(a.x, a.y, stt);
    }

    public float getTopWC()
    {
        // The top pixel row maps to the upper world edge of the view. getHeightWC subtracts the
        // bottom edge from this.
        Vector3 v = Vector3.zero;
        v.y = Camera.main.pixelHeight;
        return Camera.main.ScreenToWorldPoint(v).y;
    }
    public float getBotWC()
    {
        return Camera.main.ScreenToWorldPoint(Vector3.zero).y;
    }
    public float getHeightWC()
    {
        return getTopWC() - getBotWC();
    }
    public void changeMinMax(float new_min_x, float new_max_x, float new_min_y, float new_max_y)
    {
        minXAndY.x = new_min_x;
        minXAndY.y = new_min_y;

        maxXAndY.x = new_max_x;
        maxXAndY.y = new_max_y;
    }

    public void setCamWidth(float new_width)
    {
        GetComponent<CameraScr>().setSize(new_width);
    }
}
