// Stand-in for the Unity engine (UnityEngine), so that the game's code runs here without Unity.
// It holds only the members that the project calls, each doing its plain work; nothing is drawn.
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
        internal bool mDestroyed;

        static bool Alive(Object o) => o is not null && !o.mDestroyed;

        // Unity's null rules: a destroyed object counts as null.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject with its children and components. Each component of the copy is new, with
        /// the public fields of plain values copied, as Unity's serializer does.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            // The copy keeps the original's name in this stub, unlike Unity, which gives the top
            // copy a "(Clone)" suffix.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            foreach (Component c in original.mComponents)
            {
                // AddComponent wakes each behaviour of the copy here before its fields are copied
                // and before its children exist, unlike Unity, which calls Awake only once the
                // whole copy is built and filled in.
                Component n = c.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(c.GetType());
                // Only public fields of value or string type are copied here, unlike Unity's
                // serializer, which also copies SerializeField private fields and references to
                // objects and assets.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(n, f.GetValue(c));
            }
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            foreach (Transform child in original.transform) Instantiate(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Destroys an object, and a GameObject with all its components and all below it.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.mChildren.ToArray()) Destroy(child.gameObject);
                foreach (Component c in go.mComponents) c.mDestroyed = true;
                go.transform.SetParent(null);
            }
            else if (obj is Component comp) comp.gameObject.mComponents.Remove(comp);
            // Destruction takes effect at once in this stub, so the object compares as null
            // straight away, unlike Unity, where Destroy waits until after the current Update
            // loop.
            obj.mDestroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> mComponents = new List<Component>();
        bool mActive = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get; private set; }
        public bool activeSelf => mActive;
        public bool activeInHierarchy => mActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => mActive = value;
        public T GetComponent<T>() => mComponents.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adding a RectTransform makes it the object's transform, in the old one's place.</summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform is not null)
                {
                    t.localPosition = transform.localPosition;
                    t.SetParent(transform.parent, false);
                    foreach (Transform child in transform.mChildren.ToArray()) child.SetParent(t, false);
                    transform.SetParent(null);
                    mComponents.Remove(transform);
                }
                transform = t;
            }
            mComponents.Add(c);
            if (c is MonoBehaviour b) b.Added();
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        static readonly List<MonoBehaviour> sLive = new List<MonoBehaviour>();
        bool mStarted;

        internal void Added()
        {
            sLive.Add(this);
            // Awake runs as soon as the behaviour is added, even on an inactive object, unlike
            // Unity, which waits until the object is first active.
            Call("Awake");
        }

        void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>The engine's frame: Start once before a behaviour's first Update, then Update, for each
        /// behaviour whose object is active and not destroyed.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            sLive.RemoveAll(b => !b);
            foreach (MonoBehaviour b in sLive.ToArray())
            {
                if (!b || !b.gameObject.activeInHierarchy) continue;
                if (!b.mStarted)
                {
                    b.mStarted = true;
                    b.Call("Start");
                }
                b.Call("Update");
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        internal List<Transform> mChildren = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Only the parents' offsets are added here, unlike Unity, which also applies each
            // parent's rotation and scale.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.mChildren.Remove(this);
            parent = p;
            p?.mChildren.Add(this);
            if (worldPositionStays) position = world;
        }

        public IEnumerator GetEnumerator() => mChildren.GetEnumerator();
    }

    public class RectTransform : Transform { }
    public class Canvas : Component { }
    public class CanvasRenderer : Component { }
    public class Animator : Component { }

    /// <summary>A perspective camera looking along +z, as an unrotated Unity camera does, onto a 1920x1080 screen
    /// with a vertical field of view of 60 degrees.</summary>
    public class Camera : Component
    {
        static readonly List<Camera> sAll = new List<Camera>();

        public Camera() => sAll.Add(this);

        public static Camera main => sAll.FirstOrDefault(c => c && c.gameObject.tag == "MainCamera");

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float focal = 540f / MathF.Tan(MathF.PI / 6);
            return new Vector3(960 + d.x * focal / d.z, 540 + d.y * focal / d.z, d.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam ? cam.WorldToScreenPoint(worldPoint) : worldPoint;

        /// <summary>The screen point relative to where the rectangle stands on the screen through cam.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This stub subtracts screen points and always returns true, unlike Unity, which casts
            // a ray from cam onto the rectangle's plane, gives the point in the rectangle's local
            // units and returns false on a miss.
            localPoint = screenPoint - WorldToScreenPoint(cam, rect.position);
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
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

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float dist = d.magnitude;
            return dist <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / dist);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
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

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>The editor's asset database: Load returns the asset handed in under that path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) => sAssets[path] = asset;
        public static T Load<T>(string path) where T : Object => sAssets.TryGetValue(path, out Object a) ? a as T : null;
    }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> sInts = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => sInts.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => sInts[key] = value;
        public static void Save() { }
    }
}
