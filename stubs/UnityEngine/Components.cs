// Stand-in for the Unity engine's built-in components and services (rendering, audio, camera, physics, input, screen, application, storage): they hold their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// A zero-size box at the object's position; Unity's bounds enclose what the renderer
        /// draws.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position };
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public Vector2 size { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;

        public Color color { get; set; } = Color.white;

        public int fontSize { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// The flag stays set once played; in Unity a system that does not loop stops playing after
        /// its particles are gone.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false when a clip that does not loop
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    /// <summary>A circle in the x-y plane around its object, which a ray along z hits.</summary>
    public class Collider : Behaviour
    {
        public float radius { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled collider on an active object whose radius covers the ray's x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            Collider hit = PlayerLoop.LiveComponents().OfType<Collider>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy)
                .Where(c => Sq(c.transform.position.x - ray.origin.x) + Sq(c.transform.position.y - ray.origin.y) <= Sq(c.radius))
                .OrderBy(c => c.transform.position.z - ray.origin.z)
                .FirstOrDefault();
            hitInfo = new RaycastHit { collider = hit };
            return hit != null;
        }

        private static float Sq(float f) => f * f;
    }

    /// <summary>Orthographic, over the fixed Screen size.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Every camera is treated as orthographic and unrotated, looking along +z; Unity uses
            // the camera's projection and rotation.
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));

        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = Vector3.forward };
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size; Unity reports the real display.
        /// </summary>
        public static int width => 1080;

        public static int height => 1920;

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    /// <summary>A mouse and a Back key that the Player drives; there are no touches.</summary>
    public static class Input
    {
        private static bool held, released;
        private static KeyCode pressedKey;

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));

        public static bool GetMouseButton(int button) => button == 0 && held;

        public static bool GetMouseButtonUp(int button) => button == 0 && released;

        public static bool GetKeyDown(KeyCode key) => key == pressedKey;

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            released |= held && !pressed;
            held = pressed;
        }

        public static void PressKey(KeyCode key) => pressedKey = key;

        internal static void EndFrame()
        {
            released = false;
            pressedKey = KeyCode.None;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum SystemLanguage
    {
        English,
        Turkish
    }

    public static class Application
    {
        /// <summary>From LANG: tr... is Turkish, anything else English.</summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).StartsWith("tr") ? SystemLanguage.Turkish : SystemLanguage.English;

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static event Action quitting;

        /// <summary>
        /// Only raises quitting; Unity also shuts the player down.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>Only compiles: the Android branch is never taken here.</summary>
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) => default;
    }

    /// <summary>Kept in a JSON file, at PLAYERPREFS_PATH or beside the program, written on Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath =>
            Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, object> Values => values ??= Load();

        private static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return loaded;
            foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
            {
                // Only whole numbers and strings are stored; Unity's PlayerPrefs also keeps
                // floats, for which this stub has no methods.
                loaded[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
            }
            return loaded;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            File.Delete(FilePath);
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.txt beside the program; null when it is missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only .txt files load, each as a TextAsset; Unity loads any asset type kept under a
            // Resources folder.
            return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    /// <summary>Stand-in for the analytics service: prints the event.</summary>
    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            Console.WriteLine($"[analytics] {customEventName} {(eventData == null ? "" : System.Text.Json.JsonSerializer.Serialize(eventData))}");
            return AnalyticsResult.Ok;
        }
    }
}
