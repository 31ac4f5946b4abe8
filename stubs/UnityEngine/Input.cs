// A plain stand-in for the Unity engine: input, set by the host (see Host).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only three keys exist in this stub, while Unity's KeyCode lists every key.
    /// </summary>
    public enum KeyCode { A, D, W }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Compass { public bool enabled { get; set; } }
    public class Gyroscope { public bool enabled { get; set; } }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        static bool button, buttonDown, buttonUp, nextButtonDown, nextButtonUp;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Compass compass { get; } = new Compass();
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always give false, unlike Unity, which
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && button;
        public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;

        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed == held.Contains(key)) return;
            if (pressed) { held.Add(key); nextDown.Add(key); } else { held.Remove(key); nextUp.Add(key); }
        }

        internal static void SetButton(bool pressed)
        {
            if (pressed == button) return;
            button = pressed;
            if (pressed) nextButtonDown = true; else nextButtonUp = true;
        }

        internal static void Begin()
        {
            down.UnionWith(nextDown);
            up.UnionWith(nextUp);
            nextDown.Clear();
            nextUp.Clear();
            buttonDown = nextButtonDown;
            buttonUp = nextButtonUp;
            nextButtonDown = nextButtonUp = false;
        }

        internal static void End()
        {
            down.Clear();
            up.Clear();
            buttonDown = buttonUp = false;
        }

        internal static void Clear()
        {
            End();
            held.Clear();
            nextDown.Clear();
            nextUp.Clear();
            button = nextButtonDown = nextButtonUp = false;
            mousePosition = acceleration = Vector3.zero;
            touches = new Touch[0];
        }
    }
}
