// Stand-in for the Unity engine: not the engine. It holds only the objects, components and player
// loop that the game's scripts use, with the engine rules they rely on: Awake, Start, Update,
// LateUpdate, coroutines and trigger messages. No rendering and no physics beyond box overlap.
// Engine, at the bottom, is the host's side that the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;

        public virtual string name { get; set; }

        /// <summary>
        /// Only null tests false here, whereas Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object exists) => exists is not null;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        /// <summary>
        /// Reads only components, so FindObjectsOfType&lt;GameObject&gt;() finds nothing here,
        /// while Unity returns every active GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Awake runs at once when the object is active in the hierarchy.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake is the only message sent on activation: unlike Unity, no OnEnable or OnDisable
            // is ever sent.
            if (transform != null && activeInHierarchy)
                component.Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            active = value;
            Engine.Moved(this);
        }

        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components.ToList())
                component.Wake();
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Wake();
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(found => found.activeInHierarchy && found.CompareTag(tag));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Looks at this object first, then up its parents.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform at = transform; at != null; at = at.parent)
            {
                T found = at.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        internal virtual void Wake() { }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position on its own: unlike Unity, moving a parent does not move its children.
        /// </summary>
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.Moved(gameObject);
            }
        }

        /// <summary>
        /// Matches direct children only, whereas Unity's Find also takes a path such as a/b.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        internal override void Wake()
        {
            if (awoken)
                return;
            awoken = true;
            Engine.Send(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The host's side of the stand-in: what the engine's player loop does around the scripts.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>Keys pressed since the last frame.</summary>
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int frameCount;
        static double time;
        internal static bool loading;

        /// <summary>Scene names by build index, as the build settings list them.</summary>
        public static string[] BuildScenes = new string[0];

        /// <summary>Builds the objects of a scene once a load of it has finished.</summary>
        public static Action<Scene> SceneLoader;

        /// <summary>Runs one frame of the given length: a finished scene load, Start, triggers,
        /// Update, coroutines and LateUpdate, in that order.</summary>
        public static void Frame(float seconds)
        {
            if (loading)
            {
                loading = false;
                Clear();
                SceneLoader?.Invoke(SceneManager.GetActiveScene());
            }
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            Touch();
            Tick("Update");
            foreach (Coroutine routine in coroutines.ToList())
                if (coroutines.Contains(routine) && routine.frame < frameCount && time >= routine.resumeAt)
                    Step(routine);
            Tick("LateUpdate");
            keysDown.Clear();
        }

        /// <summary>Runs frames of the given length until that much time has passed.</summary>
        public static void Run(float seconds, float frame = 0.1f)
        {
            for (float passed = 0; passed < seconds - frame / 2; passed += frame)
                Frame(frame);
        }

        /// <summary>Removes every object, as a scene load does.</summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
        }

        public static void HoldKey(KeyCode key, bool down)
        {
            if (!down)
                keys.Remove(key);
            else if (keys.Add(key))
                keysDown.Add(key);
        }

        internal static List<T> Live<T>() =>
            objects.Where(found => found.activeInHierarchy).SelectMany(found => found.components.OfType<T>()).ToList();

        static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void Tick(string method)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                if (behaviour.started && Runs(behaviour))
                    Send(behaviour, method);
        }

        internal static void Send(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            MethodInfo handler = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                handler?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException failure)
            {
                // Rethrows the script's exception out of Frame, ending the frame, whereas Unity
                // logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(failure.InnerException).Throw();
            }
        }

        /// <summary>An object was shown, hidden or moved in the hierarchy: wake what is now
        /// active, stop the coroutines of what is not.</summary>
        internal static void Moved(GameObject moved)
        {
            moved.Wake();
            coroutines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine started = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(started);
            Step(started);
            return started;
        }

        static void Step(Coroutine routine)
        {
            if (!routine.routine.MoveNext())
            {
                coroutines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            // Anything other than WaitForSeconds, including another Coroutine, resumes on the next
            // frame, whereas Unity waits until a yielded coroutine finishes.
            routine.resumeAt = routine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>Sends OnTriggerEnter and OnTriggerExit for the pairs of boxes that started or
        /// stopped overlapping, where one of the two is a trigger.</summary>
        static void Touch()
        {
            List<BoxCollider> boxes = Live<BoxCollider>().Where(box => box.enabled).OrderBy(box => box.id).ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int first = 0; first < boxes.Count; first++)
                for (int second = first + 1; second < boxes.Count; second++)
                    if ((boxes[first].isTrigger || boxes[second].isTrigger) && boxes[first].Overlaps(boxes[second]))
                        now.Add((boxes[first], boxes[second]));
            foreach ((BoxCollider one, BoxCollider other) in now.Except(touching).ToList())
                Message(one, other, "OnTriggerEnter");
            foreach ((BoxCollider one, BoxCollider other) in touching.Except(now).ToList())
                if (boxes.Contains(one) && boxes.Contains(other))
                    Message(one, other, "OnTriggerExit");
            touching = now;
        }

        static void Message(Collider one, Collider other, string method)
        {
            foreach (MonoBehaviour behaviour in one.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, method, other);
            foreach (MonoBehaviour behaviour in other.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, method, one);
        }
    }
}
