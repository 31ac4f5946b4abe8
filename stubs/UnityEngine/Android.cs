// A plain stand-in for the phone's Android side (the light sensor and the screen), which cannot be
// had here. The host sets the light level and turns the screen off and on; a plug-in object passes
// calls to it, and it answers as Android plug-ins do, by a message to a game object named in the call.
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args)
        {
            string target = args.Length > 0 ? (string)args[0] : null;
            if (methodName == "registerLight")
            {
                AndroidDevice.lightTarget = target;
                AndroidDevice.SetLight(AndroidDevice.light);
            }
            if (methodName == "unregisterLight") AndroidDevice.lightTarget = null;
            if (methodName == "waitScreen") AndroidDevice.screenTarget = target;
        }
    }

    /// <summary>The phone itself, driven by the host.</summary>
    public static class AndroidDevice
    {
        internal static string lightTarget, screenTarget;
        internal static bool screenOff;
        public static float light { get; private set; } = 300;

        /// <summary>A new light reading: sent to the registered object while the light is registered.</summary>
        public static void SetLight(float lux)
        {
            light = lux;
            if (lightTarget != null) Send(lightTarget, "onLight", lux.ToString(CultureInfo.InvariantCulture));
        }

        public static void ScreenOff() => screenOff = true;

        /// <summary>The screen comes back on: reported once to the object waiting for it.</summary>
        public static void ScreenOn()
        {
            if (!screenOff) return;
            screenOff = false;
            if (screenTarget == null) return;
            string target = screenTarget;
            screenTarget = null;
            Send(target, "onScreen", "on");
        }

        internal static void Reset()
        {
            lightTarget = screenTarget = null;
            screenOff = false;
            light = 300;
        }

        static void Send(string objectName, string method, string value) =>
            Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == objectName)?.SendMessage(method, value);
    }
}
