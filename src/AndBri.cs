using System.Globalization;
using UnityEngine;

/// <summary>
/// Bridge to the phone's Android side. The phone answers by messages to this object's name.
/// </summary>
public class AndBri : MonoBehaviour
{
    public static AndBri instance;
    private AndroidJavaObject plugin;

    void Awake()
    {
        instance = this;
        plugin = new AndroidJavaObject("com.game.andbri.Bridge");
    }

    public void registerLight()
    {
        plugin.Call("registerLight", gameObject.name);
    }

    public void unregisterLight()
    {
        plugin.Call("unregisterLight");
    }

    public void waitScreen()
    {
        plugin.Call("waitScreen", gameObject.name);
    }

    public void onLight(string value)
    {
        partScr.instance.sendDouble(double.Parse(value, CultureInfo.InvariantCulture));
    }

    public void onScreen(string value)
    {
        partScr.instance.doThis();
    }
}
