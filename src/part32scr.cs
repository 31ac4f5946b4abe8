/*
 * Puts the hero into accelerating mode with locked buttons and camera bounds at start. Update
 * swaps go for toEnab once past x 98.1, calls fastAct(33) on each frame spent below y 36, and lose
 * reloads the scene.
 */
using UnityEngine;

public class part32scr : partScr
{
    public GameObject go, toEnab;
    private bool flag;

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
        CameraFollowScr.instance.changeMinMax(74, 110, 0, 123.5f);
        CameraFollowScr.instance.comeAndFollow(16);
        HeroScr.instance.setType(3);
        HeroScr.instance.setAcsSpeed(8);
        HeroScr.instance.blockButton = true;
    }

    void Update ()
    {
        if (!flag && HeroScr.instance.getX() > 98.1f)
        {
            flag = true;
            go.SetActive(false);
            toEnab.SetActive(true);

        }

        if (HeroScr.instance.getY() < 36)
            StoryScr.instance.fastAct(33);

    }

    public override void doThis(int did = 0)
    {

    }

    public override void lose()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }
}
