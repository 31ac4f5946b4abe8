using UnityEngine;
using UnityEngine.SceneManagement;

public class StoryUIscr : MonoBehaviour
{
    public static StoryUIscr instance;

    void Awake()
    {
        instance = this;
    }

    public void clkRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// 1 shows the story controls (the direct children), 0 hides them.
    /// </summary>
    public void setUIstate(int state)
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(state == 1);
    }
}
