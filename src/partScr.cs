using UnityEngine;

/// <summary>
/// Base of the story stages. The running stage sets instance in its Awake.
/// </summary>
public class partScr : MonoBehaviour
{
    public static partScr instance;
    protected bool isWin;

    public virtual void doThis(int did = 0)
    {
    }

    public virtual void sendString(string str = "")
    {
    }

    public virtual void sendDouble(double dbl = 0)
    {
    }

    public virtual void lose()
    {
        StoryUIscr.instance.clkRestart();
    }
}
