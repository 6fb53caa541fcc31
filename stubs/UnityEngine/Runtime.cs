// Stand-in for the game engine (UnityEngine): time, screen, input, saved prefs, the application,
// the camera, and the plain components (renderers, audio, text, particles) that the scripts touch.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
        public static bool showCursor = true;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Buttons and keys are held by the host; each frame turns them into this frame's edges.
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static bool GetButtonDown(string name) { return held.Contains(name) && !wasHeld.Contains(name); }
        public static bool GetButtonUp(string name) { return !held.Contains(name) && wasHeld.Contains(name); }
        /// <summary>
        /// The button number is ignored and every button reads Fire1, whereas Unity tells mouse
        /// buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return GetButtonDown("Fire1"); }
        public static bool GetMouseButtonUp(int button) { return GetButtonUp("Fire1"); }
        public static bool GetKeyUp(KeyCode key) { return GetButtonUp(key.ToString()); }

        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0;
        }

        public static float GetAxisRaw(string name) { return Math.Sign(GetAxis(name)); }
    }

    // Kept in memory; Save writes them to a file in the working folder that the next start reads.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        static PlayerPrefs()
        {
            if (!System.IO.File.Exists(File)) return;
            foreach (string line in System.IO.File.ReadAllLines(File))
            {
                int at = line.LastIndexOf('=');
                if (at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
            }
        }

        public static int GetInt(string key)
        {
            int v;
            return values.TryGetValue(key, out v) ? v : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Host.levelToLoad = name; }

        public static void OpenURL(string url)
        {
            // Only prints and records the address; Unity opens it in the system browser.
            Console.WriteLine("OpenURL: " + url);
            Host.openedURL = url;
        }

        public static void Quit()
        {
            // Only records the request; Unity ends the player.
            Console.WriteLine("Quit");
            Host.quitRequested = true;
        }
    }

    public class Camera : Behaviour
    {
        const float FieldOfView = 60;

        public static Camera main
        {
            get
            {
                return (Camera)Host.SceneComponents(typeof(Camera)).Find(c => c.gameObject.tag == "MainCamera" && ((Camera)c).enabled);
            }
        }

        // A perspective ray from the camera through the pixel.
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float tan = (float)Math.Tan(FieldOfView * Math.PI / 360);
            float aspect = Screen.width / (float)Screen.height;
            Vector3 local = new Vector3((2 * pixel.x / Screen.width - 1) * tan * aspect, (2 * pixel.y / Screen.height - 1) * tan, 1);
            // The ray starts at the camera position and uses a fixed 60-degree vertical field of
            // view; Unity starts it on the near clip plane and uses the camera's own field of
            // view.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;

        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// isPlaying stays true until Stop is called, because no clip runs out here as it does in
        /// Unity.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
}
