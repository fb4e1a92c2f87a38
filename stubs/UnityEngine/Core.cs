// Stand-in for the Unity engine's services and built-in components (Time, Debug, PlayerPrefs,
// Input, Screen, Application, Physics, Rigidbody, Collider, Renderer, AudioSource, Animator,
// GUI, Gizmos): called members only. Physics is not simulated, nothing is drawn or played;
// each records what it is told.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameTime = 1f / 60f;
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = unscaledDeltaTime = 0;
        }

        internal static void Advance()
        {
            // Every frame lasts exactly 1/60 s of unscaled time, whatever the frame rate; in Unity
            // deltaTime is the measured length of the last frame.
            unscaledDeltaTime = FrameTime;
            deltaTime = FrameTime * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("Error: " + message);

        public static void LogException(Exception e)
        {
            Host.Errors.Add(e.ToString());
            Write("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        static void Write(string line)
        {
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    // Kept in PlayerPrefs.txt under the host's data folder, read at start and written on Save
    // and on quit.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Host.DataPath, "PlayerPrefs.txt");

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(p => p.Value switch
            {
                int i => "int\t" + p.Key + "\t" + i.ToString(CultureInfo.InvariantCulture),
                float f => "float\t" + p.Key + "\t" + f.ToString("R", CultureInfo.InvariantCulture),
                _ => "string\t" + p.Key + "\t" + p.Value,
            }));
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string[] line in File.ReadAllLines(FilePath).Select(l => l.Split('\t', 3)).Where(l => l.Length == 3))
            {
                values[line[1]] = line[0] switch
                {
                    "int" => int.Parse(line[2], CultureInfo.InvariantCulture),
                    "float" => float.Parse(line[2], CultureInfo.InvariantCulture),
                    _ => (object)line[2],
                };
            }
        }
    }

    public enum KeyCode
    {
        None, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Keys and touches are what the host set for this one frame.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
        public static Touch[] touches => Host.touches;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080; Unity reports the actual window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static string version = "1.0";
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always LinuxPlayer, so code that branches on Android or iPhone takes the desktop path;
        /// Unity reports the platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Host.DataPath;
        public static string dataPath => Path.Combine(Host.DataPath, "Data");
        /// <summary>
        /// The link is only logged; Unity hands it to the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Host.Quit();
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    //------------------------------------------------------------------------- physics
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    // Nothing is simulated, so a cast never hits.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            return false;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            return false;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// A plain Collider gives the object's position whatever point is asked about; Unity gives
        /// the nearest point on the collider, or the point itself when it lies inside.
        /// </summary>
        public virtual Vector3 ClosestPoint(Vector3 position) => transform.position;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The nearest point of the box, axis-aligned at the object's position and scale.
        public override Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2;
            Vector3 mid = transform.position + center;
            return new Vector3(
                Mathf.Clamp(position.x, mid.x - half.x, mid.x + half.x),
                Mathf.Clamp(position.y, mid.y - half.y, mid.y + half.y),
                Mathf.Clamp(position.z, mid.z - half.z, mid.z + half.z));
        }
    }

    // A contact with another object, as the host's "send" gives it.
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    }

    //------------------------------------------------------------------------- drawing and sound
    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Material source) { name = source.name; color = source.color; }
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public bool isVisible;
        bool ownMaterial;

        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        public int playCount;

        public void Play()
        {
            // isPlaying stays true until Stop, since no clip ever runs out; in Unity it turns
            // false when a non-looping clip ends.
            isPlaying = true;
            playCount++;
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle box = new GUIStyle();
    }

    // Records each texture drawn in this frame with the rotation in force.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Matrix4x4 matrix;
        public static readonly List<(Rect rect, Texture texture, float angle)> drawn = new List<(Rect, Texture, float)>();
        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image, matrix.angle));
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Angles add up and only the latest pivot is kept; Unity multiplies GUI.matrix by a
        /// rotation about each given pivot, so earlier pivots still count.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
            GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle, pivot = pivotPoint };
    }

    // Records each shape drawn, with the colour in force.
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> drawn = new List<string>();
        public static void DrawSphere(Vector3 center, float radius) => drawn.Add($"Sphere {center} {radius} {color}");
        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add($"WireSphere {center} {radius} {color}");
        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add($"Line {from} {to} {color}");
    }
}
