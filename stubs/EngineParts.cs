// Stand-in for the Unity engine's parts that the game's scripts call: components with state only
// (Animation, TextMesh, SpriteRenderer, ParticleSystem, AudioSource, Camera, colliders), assets
// (Sprite, AudioClip, Resources), 2D physics, touch input, time, screen, device, application,
// PlayerPrefs, Random, Mathf, vectors, Debug and WWW. Not the engine; what happens is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class AnimationState
    {
        public float speed;
        public float time;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string last;
        bool playing;

        public AnimationState this[string clip]
        {
            get
            {
                // A name not seen before gets a fresh state, so this never gives null; Unity's
                // Animation gives null for a name that is not one of its clips.
                if (!states.ContainsKey(clip)) states[clip] = new AnimationState();
                return states[clip];
            }
        }

        public void Play(string clip)
        {
            last = clip;
            playing = true;
            Console.WriteLine("Animation " + clip + " on " + transform.path);
        }

        public void Stop()
        {
            playing = false;
        }

        public bool IsPlaying(string clip)
        {
            // Nothing advances a clip, so it counts as playing until Stop or another Play; in
            // Unity a clip that does not loop stops playing at its end.
            return playing && last == clip;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;

        public void Play()
        {
            Console.WriteLine(gameObject.name + " plays " + (clip == null ? "nothing" : clip.name) + " at volume " + volume.ToString(CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Every path, whatever type is asked, gives a new Sprite named by the path; Unity
            // gives null where no asset of that type lies at the path.
            Sprite sprite = new Sprite();
            sprite.name = path;
            return sprite;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The position comes back unchanged, so screen and world points are equal; Unity's
            // camera converts through its projection.
            return position;
        }
    }

    /// <summary>
    /// A collider is a unit box around its object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        internal bool Holds(Vector2 point)
        {
            Vector3 center = transform.position;
            return Math.Abs(point.x - center.x) <= 0.5f && Math.Abs(point.y - center.y) <= 0.5f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D found = null;
            foreach (GameObject gameObject in PlayerLoop.All())
            {
                Collider2D collider = gameObject.Get(typeof(Collider2D)) as Collider2D;
                if (collider != null && collider.enabled && gameObject.activeInHierarchy && collider.Holds(point)) found = collider;
            }
            return found;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            // Only the origin point is tested and the direction is ignored; Unity's Raycast tests
            // the whole ray.
            hit.collider = OverlapPoint(origin);
            return hit;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// Touches are set by the host for each frame; the mouse answers nothing.
    /// </summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        public static bool multiTouchEnabled;

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Vector3 mousePosition
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    /// <summary>
    /// Frames are a fixed 1/60 s.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This stays 1/60 whatever timeScale holds; in Unity deltaTime is scaled by timeScale.
        /// </summary>
        public static float deltaTime = 1f / 60;
        public static float time;
        public static float realtimeSinceStartup;

        internal static void Advance()
        {
            time += deltaTime;
            realtimeSinceStartup += deltaTime;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Android phone";
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>
    /// Int and float keys, kept in memory and written to the file the host names when it saves.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static int GetInt(string key)
        {
            return values.ContainsKey(key) ? int.Parse(values[key], CultureInfo.InvariantCulture) : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key)
        {
            return values.ContainsKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        internal static void Load(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('\t');
                values[pair[0]] = pair[1];
            }
        }

        internal static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) < Math.Max(1e-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        public static Vector2 operator -(Vector2 a)
        {
            return new Vector2(-a.x, -a.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// A real HTTP GET, finished when constructed. The WWW_ADDRESS environment variable, where set,
    /// replaces the address before the query, so a request reaches the server the host started.
    /// </summary>
    public class WWW : IDisposable
    {
        public string text = string.Empty;
        public string error;
        public bool isDone = true;
        public float progress = 1;

        /// <summary>
        /// The request runs to its end inside the constructor, blocking for up to 20 seconds, so
        /// isDone is true and progress 1 from the start; Unity's WWW downloads in the background
        /// while a coroutine yields on it.
        /// </summary>
        public WWW(string url)
        {
            string address = Environment.GetEnvironmentVariable("WWW_ADDRESS");
            if (!string.IsNullOrEmpty(address)) url = address + (url.Contains("?") ? url.Substring(url.IndexOf('?')) : "");
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(20);
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public void Dispose()
        {
        }
    }
}
