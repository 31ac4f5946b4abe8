// A plain stand-in for the Unity engine: time, screen, camera, scenes, saved prefs, and the parts
// that would render or play sound, kept as plain state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1920 by 1080 unless the host sets it, while in Unity it is the
        /// real display's size.
        /// </summary>
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Handheld
    {
        /// <summary>How many times the phone has vibrated (stand-in state).</summary>
        public static int vibrations;
        /// <summary>
        /// Only counts calls; Unity makes the phone vibrate.
        /// </summary>
        public static void Vibrate() => vibrations++;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in memory and the host's Reset clears them, unlike Unity, which keeps
        /// them on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out int v) ? v : defaultValue;
    }

    /// <summary>An orthographic camera looking along z, centred on its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public int pixelHeight => Screen.height;
        float unit => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[2];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        internal override void Cloned() => points = (Vector3[])points.Clone();
    }

    public class ParticleSystem : Component
    {
        float rate = 10;
        public EmissionModule emission => new EmissionModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public MinMaxCurve rateOverTime
            {
                get => new MinMaxCurve { constant = system.rate };
                set => system.rate = value.constant;
            }
        }

        public struct MinMaxCurve { public float constant; }
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        /// <summary>Every clip this source has played, in order (stand-in state).</summary>
        public List<AudioClip> played = new List<AudioClip>();
        public void Play() => played.Add(clip);

        /// <summary>
        /// The volume scale is ignored and nothing sounds; Unity plays the clip scaled by it.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) => played.Add(oneShot);
        internal override void Cloned() => played = new List<AudioClip>();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.RequestLoad(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.scene };
    }
}
