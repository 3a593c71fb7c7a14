// Stand-in for the Unity engine's systems (UnityEngine.CoreModule, Physics2DModule,
// AudioModule, AnimationModule, InputLegacyModule): time, random, log, screen, camera,
// raycasts against boxes, renderers, animator, resources, audio, player prefs, application
// and keyboard input. State the game cannot set is set by StandIn.Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each Advance adds this fixed step to the clock, whereas Unity's deltaTime measures the
        /// real time between frames.
        /// </summary>
        internal static float frameTime = 0.02f;
        static float _timeScale = 1f;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = frameTime * _timeScale;
            time += deltaTime;
            unscaledTime += frameTime;
        }

        internal static void Reset()
        {
            deltaTime = time = unscaledTime = 0f;
            frameCount = 0;
            _timeScale = 1f;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with a fixed value, so every run draws the same sequence, whereas Unity seeds its
        /// generator differently each run unless InitState is called.
        /// </summary>
        internal static System.Random rng = new System.Random(0);

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }

        public static float value { get { return (float)rng.NextDouble(); } }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (v.magnitude > 1f);
                return v;
            }
        }
    }

    public static class Debug
    {
        internal static readonly List<string> log = new List<string>();

        /// <summary>
        /// A null message throws here, unlike Unity, which logs it as Null; messages are kept in
        /// memory instead of going to a console.
        /// </summary>
        public static void Log(object message) { log.Add(message.ToString()); }
        public static void LogError(object message) { log.Add("Error: " + message); }
        public static void LogException(Exception exception) { log.Add("Exception: " + exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 unless the host changes it, whereas Unity reports the real window
        /// size.
        /// </summary>
        internal static int w = 1920;
        internal static int h = 1080;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize;

        public static Camera main
        {
            get { return (Camera)Engine.objects.Where(o => o.CompareTag("MainCamera") && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>The nearest box collider on one of the mask's layers that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        /// <summary>Every box collider on one of the mask's layers that the ray meets within distance, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction;
            dir.Normalize();
            return Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<BoxCollider2D>())
                .Select(box => new { box, hit = box.Intersect(origin, dir) }).Where(b => b.hit >= 0f && b.hit <= distance).OrderBy(b => b.hit)
                .Select(b => new RaycastHit2D { collider = b.box, point = origin + dir * b.hit }).ToArray();
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>Distance along the unit ray to the world box (the offset turns with the object, the sides stay axis-aligned), or -1 when it misses.</summary>
        internal float Intersect(Vector2 origin, Vector2 dir)
        {
            Vector3 scale = transform.lossyScale;
            Vector2 center = transform.TransformPoint(offset);
            float halfX = Math.Abs(size.x * scale.x) / 2f, halfY = Math.Abs(size.y * scale.y) / 2f;
            float tMin = 0f, tMax = float.MaxValue;
            if (!Slab(origin.x, dir.x, center.x - halfX, center.x + halfX, ref tMin, ref tMax)) return -1f;
            if (!Slab(origin.y, dir.y, center.y - halfY, center.y + halfY, ref tMin, ref tMax)) return -1f;
            return tMin;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1E-06f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }
    }

    public class Renderer : Component
    {
        Material _material;
        public int sortingOrder;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.rect.size;
                // Only size is set, with the centre left at zero, and the sprite's rect is taken
                // as world units; Unity centres the bounds on the renderer and divides the pixel
                // size by the sprite's pixels per unit.
                return new Bounds { size = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f) };
            }
        }
    }

    public sealed class Sprite : Object
    {
        Rect _rect;

        internal Sprite(Rect rect) { _rect = rect; }

        public Rect rect { get { return _rect; } }
    }

    public sealed class Material : Object
    {
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        public Vector2 mainTextureOffset;

        internal Material() { }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>Records the states played; there are no clips to run.</summary>
    public sealed class Animator : Behaviour
    {
        internal string state;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void Play(string stateName) { state = stateName; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// A host-registered asset, or a ScriptableObject read from Resources/{path}.json beside the
        /// program. In the JSON an asset reference is written as its Resources path.
        /// </summary>
        internal static Object Load(string path, Type type)
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!typeof(ScriptableObject).IsAssignableFrom(type) || !File.Exists(file)) return null;
                var settings = new JsonSerializerSettings();
                settings.Converters.Add(new AssetReferenceConverter());
                asset = (Object)JsonConvert.DeserializeObject(File.ReadAllText(file), type, settings);
                asset.name = Path.GetFileName(path);
                assets[path] = asset;
            }
            if (type.IsInstanceOfType(asset)) return asset;
            return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        sealed class AssetReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t); }

            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
            {
                return reader.Value == null ? null : Load((string)reader.Value, t);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
        }
    }

    /// <summary>Marks a one-shot particle effect; nothing is drawn.</summary>
    public sealed class ParticleSystem : Component
    {
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        float _volume = 1f;
        bool _playing;
        float end;
        internal bool paused;
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        /// <summary>Silent without a clip; a play that does not loop ends with its clip.</summary>
        internal bool playing
        {
            get { return _playing && (loop || Time.unscaledTime < end); }
        }

        public void Play()
        {
            _playing = clip != null;
            paused = false;
            end = Time.unscaledTime + (clip != null ? clip.length : 0f);
        }

        /// <summary>A pause keeps the time left, which UnPause plays on.</summary>
        public void Pause()
        {
            paused = playing;
            _playing = false;
            end -= Time.unscaledTime;
        }

        public void UnPause()
        {
            if (paused)
            {
                _playing = true;
                end += Time.unscaledTime;
            }
            paused = false;
        }

        public void Stop() { _playing = paused = false; }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string, whereas Unity returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0.0"; } }
        /// <summary>
        /// Always reports local network access, whereas Unity reports the device's actual network
        /// state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>Keys, and the named axes and buttons that ControlFreak2's rig reads, as the host sets them.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> taps = new HashSet<string>();
        static readonly HashSet<string> heldLastFrame = new HashSet<string>();
        internal static readonly HashSet<string> down = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysLastFrame.Contains(key); }

        internal static void BeginFrame()
        {
            down.Clear();
            foreach (string b in held.Concat(taps))
            {
                if (!heldLastFrame.Contains(b)) down.Add(b);
            }
        }

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
            keysLastFrame.Clear();
            keysLastFrame.UnionWith(keys);
            taps.Clear();
        }

        internal static bool IsHeld(string button) { return held.Contains(button) || taps.Contains(button); }

        internal static void Reset()
        {
            keys.Clear();
            keysLastFrame.Clear();
            axes.Clear();
            held.Clear();
            taps.Clear();
            heldLastFrame.Clear();
            down.Clear();
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        internal float alpha = 1f;
    }
}
