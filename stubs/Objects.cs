// Stand-in for the Unity engine's object model and player loop (UnityEngine): objects and their
// components, transforms, coroutines and scene loads, run frame by frame by Host for the program
// that plays the engine's part. Not the engine: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied here, and any other Object fails the cast, whereas
        /// Unity's Instantiate also copies components and assets.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);

        public static void Destroy(Object obj, float t = 0)
        {
            // With no delay the object is destroyed at once, unlike Unity, which delays the actual
            // destruction until after the current Update loop.
            if (t > 0) Host.doomed.Add((obj, Time.time + t));
            else obj.Kill();
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;

        internal virtual void Kill() => destroyed = true;
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here, whereas Unity would also call OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Matches the exact name only, whereas Unity also accepts a path with '/' to find a child
        /// under a parent.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : class =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name, transform.GetType()) { activeSelf = activeSelf };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = parent == null ? transform.position : transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            // Components are shallow copies, so their fields still point at the original's
            // objects, whereas Unity's Instantiate points references within the copied hierarchy
            // at the copies.
            foreach (var component in components.Where(c => !(c is Transform))) copy.components.Add(component.Copy(copy));
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal override void Kill()
        {
            if (destroyed) return;
            base.Kill();
            foreach (var component in components) component.destroyed = true;
            foreach (var child in transform.children.ToList()) child.gameObject.Kill();
            transform.SetParent(null, false);
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        internal Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Host.Begin(this, routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

        public void StopAllCoroutines() => Host.routines.ForEach(r => r.done |= r.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Setting the parent keeps the world position.
        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        // World space: the parents' positions and scales; there is no rotation of space.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 offset = value - parentTransform.position, scale = parentTransform.lossyScale;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    /// <summary>
    /// The player loop, driven by the program that plays the engine's part: each Frame starts the
    /// active behaviours not yet started, updates them, steps the coroutines, draws the GUI, carries
    /// out delayed destroys and, at its end, a queued scene load.
    /// </summary>
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public float at; public bool done; }

        public static Action<string> BuildScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frames;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        /// <summary>Takes an object and its children out of the scene, as an asset such as a prefab.</summary>
        public static void Asset(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children) Asset(child.gameObject);
        }

        internal static IEnumerable<T> Active<T>() =>
            objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToList());

        public static void Reset()
        {
            foreach (var o in objects.ToList()) o.Kill();
            routines.Clear();
            doomed.Clear();
            sceneToLoad = null;
            frames = 0;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            Screen.SetResolution(1920, 1080, true);
            Input.touch = null;
            Input.mouseDown = false;
            Input.key = null;
        }

        public static void Frame()
        {
            Time.time = ++frames * Time.deltaTime;
            foreach (var b in Active<Behaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Active<Behaviour>().Where(b => b.enabled && b.started)) Send(b, "Update");
            foreach (var r in routines.ToList().Where(r => !r.done && r.at <= Time.time)) Step(r);
            routines.RemoveAll(r => r.done);
            GUILayout.drawn.Clear();
            foreach (var b in Active<Behaviour>().Where(b => b.enabled)) Send(b, "OnGUI");
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Object.Destroy(d.obj);
            }
            if (sceneToLoad == null) return;
            string scene = sceneToLoad;
            sceneToLoad = null;
            foreach (var o in Roots.Where(o => !o.kept)) o.Kill();
            Console.WriteLine("scene: " + scene);
            BuildScene?.Invoke(scene);
        }

        static void Send(Behaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out var method))
                messages[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null && !b.destroyed) Guard(() => method.Invoke(b, null));
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.done = true;
            // A coroutine ends with its object, or when the object is deactivated.
            if (!r.owner.destroyed && r.owner.gameObject.activeInHierarchy) Guard(() => r.done = !r.steps.MoveNext());
            if (!r.done) r.at = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }

        // As in Unity, an error in a script is logged and the loop goes on.
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e.GetBaseException()); }
        }
    }
}
