// Stand-in for the Unity engine's runtime services that the game's scripts call: Time, Input,
// Screen, Application, Debug, PlayerPrefs (in memory), Resources (what the example registers),
// scene loading, and the plain components for rendering, sound, animation and physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }

    public static class Input
    {
        internal static bool mouseUp, nextMouseUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

        /// <summary>Host side: the mouse button 0 goes up during the next frame (a tap).</summary>
        public static void Tap() => nextMouseUp = true;
        /// <summary>Host side: the key goes down during the next frame.</summary>
        public static void Press(KeyCode key) => nextKeys.Add(key);

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, where these give the current screen or
        /// window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static string companyName { get; set; } = "DefaultCompany";
        public static string bundleIdentifier { get; set; } = "com.DefaultCompany.Game";

        public static void OpenURL(string url)
        {
            Engine.OpenedURLs.Add(url);
            Console.WriteLine("[OpenURL] " + url);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }
        public static void Log(object message) => Console.WriteLine("[Log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
        /// <summary>
        /// Writes nothing in this stub, so values live only in memory; Unity writes the prefs to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.resources.Where(kv => kv.Key.StartsWith(path + "/")).Select(kv => kv.Value).OfType<T>().ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { public Texture mainTexture { get; set; } }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static bool fog { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class Renderer : Behaviour { }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }
    public class Light : Behaviour { public float intensity { get; set; } = 1; }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the camera of the first MainCamera-tagged object without checking that it is
        /// enabled; Unity gives the first enabled one.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds the clip plays for.</summary>
        public float length { get; set; } = 1;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        double endsAt = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool playOnAwake { get; set; } = true;
        public bool loop { get; set; }
        public bool isPlaying => clip != null && Engine.realTime < endsAt;

        /// <summary>
        /// Ignores loop and volume, so isPlaying turns false after one clip length; Unity keeps a
        /// looping source playing.
        /// </summary>
        public void Play()
        {
            if (clip == null) return;
            endsAt = Engine.realTime + clip.length;
            Console.WriteLine("[Sound] " + clip.name);
        }
    }

    /// <summary>Legacy animation: keeps the clip last played.</summary>
    public class Animation : Behaviour
    {
        string current;
        /// <summary>
        /// Always returns true, unlike Unity, which returns false when no clip of that name exists.
        /// </summary>
        public bool Play(string animation) { current = animation; return true; }
        public void CrossFade(string animation) => current = animation;
        public bool IsPlaying(string name) => current == name;
    }

    /// <summary>Keeps the trigger last set.</summary>
    public class Animator : Behaviour
    {
        internal string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public class Collider : Behaviour { }
    public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Adds the force straight to velocity, ignoring mass and time step, unlike Unity's default
        /// force mode.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force;
    }

    public class Collision
    {
        public Collision(GameObject other, Vector3 impulse) { gameObject = other; this.impulse = impulse; }
        public GameObject gameObject { get; }
        public Vector3 impulse { get; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the scene here, unlike Unity.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
