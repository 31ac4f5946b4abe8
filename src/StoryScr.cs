using UnityEngine;

/// <summary>
/// The story's progress: the saved level and the stage objects, indexed by stage.
/// </summary>
public class StoryScr : MonoBehaviour
{
    public static StoryScr instance;
    public static int shelf;
    public int nowLevel;
    public GameObject[] parts;

    void Awake()
    {
        instance = this;
        nowLevel = PlayerPrefs.GetInt("nowLevel", 0);
        MyConst.nowLevel = nowLevel;
    }

    void Start()
    {
        // A level above 1000, such as 24001, belongs to stage level / 1000.
        if (nowLevel > 1000)
            activ(nowLevel / 1000);
        else
            activ(nowLevel);
    }

    public void save(int n)
    {
        nowLevel = n;
        MyConst.nowLevel = n;
        PlayerPrefs.SetInt("nowLevel", n);
    }

    public void activ(int n)
    {
        if (n >= 0 && n < parts.Length && parts[n] != null)
            parts[n].SetActive(true);
    }

    public void fastAct(int n)
    {
        partScr.instance.gameObject.SetActive(false);
        save(n);
        activ(n);
    }

    public void heroDie(Vector2 place)
    {
        HeroScr.instance.setPlace(place.x, place.y);
    }
}
