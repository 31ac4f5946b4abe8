using UnityEngine;

public class CameraScr : MonoBehaviour
{
    /// <summary>
    /// Half the visible width in world units.
    /// </summary>
    public float needWidth = 10;

    void Awake()
    {
        setSize(needWidth);
    }

    public void setSize(float w)
    {
        needWidth = w;
        GetComponent<Camera>().orthographicSize = w / Screen.width * Screen.height;
    }
}
