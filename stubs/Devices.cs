// Stand-in for the Unity engine's devices and assets (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): input set by the host program, a screen of a set size, a camera
// that maps a screen pixel to the same world point, box colliders, blank art, and plain devices
// that print what they do ("audio: <clip>", "scene: <name>", "url: <address>", log messages).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // Frames of 1/64 s, so that times add up exactly.
        public static float deltaTime = 1 / 64f;
        public static float time;
    }

    public enum KeyCode { Escape }

    public struct Touch { public Vector2 position; }

    /// <summary>Input as the host program sets it for the coming frames.</summary>
    public static class Input
    {
        public static Vector2? touch;
        public static bool mouseDown;
        public static Vector3 mousePosition;
        public static KeyCode? key;

        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { position = touch.Value };
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKey(KeyCode code) => key == code;
    }

    public static class Screen
    {
        public static int width, height;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class Camera : Behaviour
    {
        public static Camera[] allCameras => Host.Active<Camera>().Where(c => c.enabled).ToArray();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Transform transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
    }

    public static class Physics2D
    {
        /// <summary>Hits the first active box collider around the origin; the direction is not followed.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var box in Host.Active<BoxCollider2D>().Where(b => b.enabled))
            {
                Vector3 centre = box.transform.position, scale = box.transform.lossyScale;
                if (Math.Abs(origin.x - centre.x) <= Math.Abs(box.size.x * scale.x) / 2 && Math.Abs(origin.y - centre.y) <= Math.Abs(box.size.y * scale.y) / 2)
                    return new RaycastHit2D { transform = box.transform };
            }
            return default;
        }
    }

    public class Texture2D : Object { public int width, height; }

    /// <summary>A blank placeholder for missing art: a name and a texture size.</summary>
    public class Sprite : Object
    {
        public Texture2D texture;
        public Sprite(string name, int width, int height)
        {
            this.name = name;
            texture = new Texture2D { name = name, width = width, height = height };
        }
    }

    public class SpriteRenderer : Behaviour { public Sprite sprite; }

    public class Animator : Behaviour
    {
        public string state = "";
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) => state = stateName;
        public void SetBool(string parameter, bool value) => bools[parameter] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, playOnAwake;

        void Start()
        {
            if (playOnAwake) Play();
        }

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound)
        {
            if (!mute) Console.WriteLine("audio: " + sound.name);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Puts an asset at a path, as the project's Resources folder would hold it.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Host.Asset(go);
            assets[path] = asset;
        }

        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;

        /// <summary>Audio is missing art: a clip not added is a blank one named after its path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var asset = Load(path);
            if (asset != null || typeof(T) != typeof(AudioClip)) return asset as T;
            var clip = new AudioClip { name = path };
            assets[path] = clip;
            return (T)(Object)clip;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>Immediate-mode GUI: what OnGUI draws is kept in drawn; Button answers the host's click.</summary>
    public static class GUILayout
    {
        public static readonly List<string> drawn = new List<string>();
        public static string click;
        static int depth;

        public static void Label(string text) => drawn.Add(new string(' ', 2 * depth) + "label: " + text);

        public static bool Button(string text)
        {
            drawn.Add(new string(' ', 2 * depth) + "button: " + text);
            return text == click;
        }

        public static void BeginHorizontal() => depth++;
        public static void EndHorizontal() => depth--;
    }

    public enum SystemLanguage { Chinese, English, Unknown }

    public static class Application
    {
        // The device language is the machine's own.
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "zh" => SystemLanguage.Chinese,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };

        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
    }

    public class DisallowMultipleComponent : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}
