// Stand-in for the Unity engine: not the engine. The plain components, values and static services
// that the game's scripts use, each with only the members they call.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Boxes are centred on the transform's position with no centre offset, scale or rotation,
        /// unlike Unity's BoxCollider, where all three count.
        /// </summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) * 0.5f;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }
    }

    public class Rigidbody : Component
    {
        public float drag;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    /// <summary>Keeps the bools set and the state last played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string playing { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        /// <summary>
        /// Only records the name: unlike Unity, no animator controller or matching state is needed.
        /// </summary>
        public void Play(string stateName) => playing = stateName;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound: " + clip?.name);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 gap = a - b;
            return (float)Math.Sqrt(gap.x * gap.x + gap.y * gap.y + gap.z * gap.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        /// <summary>
        /// Prints each component in full, whereas Unity rounds them to a fixed number of decimals.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>The frame's length times the time scale.</summary>
        public static float deltaTime { get; internal set; }

        internal static float unscaledDeltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>Not Android unless the host sets it.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static bool isEditor => false;

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void LoadLevel(string name) => SceneManager.LoadSceneAsync(name);
    }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    /// <summary>Keeps ints in memory; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Named by GameManagerMaster's using alias; nothing of it is called.</summary>
    public static class Random { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>FriendController and pickItem import this namespace; nothing of it is called.</summary>
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load makes the scene the active one at once; the next frame clears every object
    /// and has the host build the scene's own.</summary>
    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// A name missing from BuildScenes still loads here, with build index -1, where Unity logs
        /// an error and loads nothing.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) =>
            Load(new Scene { name = sceneName, buildIndex = Array.IndexOf(Engine.BuildScenes, sceneName) });

        public static void LoadSceneAsync(int sceneBuildIndex) =>
            Load(new Scene { name = Engine.BuildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex });

        static void Load(Scene scene)
        {
            // Unity changes the active scene only when an async load completes.
            active = scene;
            Engine.loading = true;
        }
    }
}
