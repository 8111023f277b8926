// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), not a rebuilt Unity:
// a plain 2D scene of GameObjects and components run frame by frame, so the scripts can run on
// .NET. Nothing is rendered. Engine.Run is what the host (the example or a test) calls in place of
// Unity's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        /// <summary>
        /// Exact comparison here, for Vector3 too; Unity's == counts vectors whose difference is
        /// tiny as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => (x, y).GetHashCode();
        public override string ToString() => $"({x:F1}, {y:F1})";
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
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

    public struct Bounds
    {
        public Vector3 center, extents;

        /// <summary>
        /// Takes extents, half the size; Unity's Bounds constructor takes the full size.
        /// </summary>
        public Bounds(Vector3 center, Vector3 extents)
        {
            this.center = center;
            this.extents = extents;
        }

        // The box of a sprite or collider of that size under the transform's scale.
        internal static Bounds Around(Transform transform, Vector2 size) => new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * transform.lossyScale.x) / 2, Mathf.Abs(size.y * transform.lossyScale.y) / 2, 0));

        internal bool Contains(Vector2 p) => Mathf.Abs(p.x - center.x) <= extents.x && Mathf.Abs(p.y - center.y) <= extents.y;

        internal bool Intersects(Bounds o) => Mathf.Abs(o.center.x - center.x) <= o.extents.x + extents.x && Mathf.Abs(o.center.y - center.y) <= o.extents.y + extents.y;
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Abs(float f) => Math.Abs(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 unless the host changes them; Unity reports the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum KeyCode { Mouse0 }

    // The host sets the pointer and the left button; a press or release shows for the one frame
    // after it changed, as in Unity.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButton;
        internal static bool heldLastFrame;

        /// <summary>
        /// Every key reads the left button, whichever KeyCode is asked for.
        /// </summary>
        public static bool GetKey(KeyCode key) => leftButton;
        public static bool GetKeyDown(KeyCode key) => leftButton && !heldLastFrame;
        public static bool GetKeyUp(KeyCode key) => !leftButton && heldLastFrame;
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Fixed values the host may change; Unity reports the real platform and connection.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// Held in memory only, so values last only as long as the process; Unity saves its
    /// preferences.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static string GetString(string key) => strings.GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => strings[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            strings.Clear();
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied here, and the rotation argument is dropped, so the
        /// copy's angle is zero; Unity also clones a component's object and applies the given
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.eulerAngles = Vector3.zero;
            return copy as T;
        }

        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Engine.roots.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called, and a script that has never
        /// woken gets Awake at the next frame's start, whereas Unity runs Awake inside SetActive.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>()
        {
            if (transform is T t)
                return t;
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Like Unity's serializer, public lists and arrays start empty and public strings "".
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(component) == null))
            {
                if (field.FieldType == typeof(string))
                    field.SetValue(component, "");
                else if (field.FieldType.IsArray)
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(field.FieldType))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // How an animation event calls a method on the object's scripts.
        public void SendMessage(string methodName)
        {
            // A missing method, or one that takes parameters, is skipped silently; Unity's default
            // SendMessage logs an error when nothing receives it.
            foreach (Component component in components.ToList())
                Engine.Call(component, methodName);
        }

        // Takes the object out of the scene: it stays as a prefab that only Instantiate copies.
        public GameObject AsPrefab()
        {
            Engine.roots.Remove(this);
            return this;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localAngle = transform.localAngle;
            foreach (Component component in components)
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            // A shallow copy: a copied script shares its list and array fields with the original,
            // whereas Unity's Instantiate gives the clone its own copies of serialized fields.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awake = copy.started = false;
            return copy;
        }
    }

    // A 2D transform: a parent's z-rotation and x/y scale apply to its children; z passes through.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal float localAngle;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        internal float angle => parent is null ? localAngle : parent.angle + localAngle;
        internal Vector2 lossyScale => parent is null ? localScale : new Vector2(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y);

        public Vector3 position
        {
            get
            {
                if (parent is null)
                    return localPosition;
                Vector2 offset = Rotate(new Vector2(localPosition.x * parent.lossyScale.x, localPosition.y * parent.lossyScale.y), parent.angle);
                Vector3 origin = parent.position;
                return new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z + localPosition.z);
            }
            set
            {
                if (parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 origin = parent.position;
                Vector2 offset = Rotate(new Vector2(value.x - origin.x, value.y - origin.y), -parent.angle);
                localPosition = new Vector3(offset.x / parent.lossyScale.x, offset.y / parent.lossyScale.y, value.z - origin.z);
            }
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, (angle % 360 + 360) % 360);
            set => localAngle = value.z - (parent is null ? 0 : parent.angle);
        }

        public Vector3 up => Rotate(Vector2.up, angle);

        public Transform GetChild(int index) => children[index];

        // Keeps the local values, as Unity's SetParent(parent, false).
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world position instead.
            Detach();
            parent = newParent;
            if (newParent is null)
                Engine.roots.Add(gameObject);
            else
                newParent.children.Add(this);
        }

        internal void Detach()
        {
            if (parent is null)
                Engine.roots.Remove(gameObject);
            else
                parent.children.Remove(this);
            parent = null;
        }

        static Vector2 Rotate(Vector2 v, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    // An orthographic camera: orthographicSize is half the world height on screen.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Takes the first camera found in the scene, whatever its tag; Unity's Camera.main takes
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 centre = transform.position;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(centre.x + (point.x * 2 / Screen.width - 1) * halfWidth, centre.y + (point.y * 2 / Screen.height - 1) * orthographicSize, centre.z + point.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public int sortingOrder;
        /// <summary>
        /// Bounds come from size alone, with no sprite, and ignore rotation; in Unity size counts
        /// only for sliced or tiled sprites, and bounds follow the sprite and enclose its rotated
        /// box.
        /// </summary>
        public Vector2 size = Vector2.one;

        public Bounds bounds => Bounds.Around(transform, size);
    }

    public class Animator : Component
    {
        public string stateName { get; private set; }

        /// <summary>
        /// Only records the state name: no clip plays and no animation event fires.
        /// </summary>
        public void Play(string stateName) => this.stateName = stateName;
    }

    /// <summary>
    /// No gravity, drag or solid collisions: velocity changes only by direct setting or AddForce,
    /// and the body moves once per 1/60 s frame, while Unity's default body falls under gravity and
    /// steps every 0.02 s.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        // Unity's default force mode: the force acts for one fixed step of 0.02 s.
        public void AddForce(Vector2 force) => velocity += force * 0.02f / mass;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Bounds bounds => Bounds.Around(transform, size);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored: the hit is the first active collider containing the origin
        /// point, while Unity's ray runs along the direction and can hit colliders farther away.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Engine.Colliders().FirstOrDefault(c => c.bounds.Contains(origin)) };
    }

    // The player loop. Each frame of 1/60 s: Awake, then Start, of the scripts not yet run; physics
    // and trigger contacts; Update; due Invokes; tweens; destroys; a pending scene load.
    public static class Engine
    {
        public const float deltaTime = 1 / 60f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<Object> toDestroy = new HashSet<Object>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The loop itself calls only Awake, Start, Update, trigger enters and due Invoke targets;
        /// FixedUpdate, LateUpdate, OnEnable, OnDestroy, trigger exits and collisions never occur.
        /// </summary>
        public static void Run(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                SceneManager.LoadPending();
                time += deltaTime;
                List<MonoBehaviour> scripts = Scripts();
                foreach (MonoBehaviour script in scripts.Where(s => !s.awake && s.gameObject.activeInHierarchy))
                {
                    script.awake = true;
                    Call(script, "Awake");
                }
                foreach (MonoBehaviour script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
                {
                    script.started = true;
                    Call(script, "Start");
                }
                Physics();
                foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.gameObject.activeInHierarchy))
                    Call(script, "Update");
                foreach (var due in invokes.Where(i => i.due <= time + 1e-6).ToList())
                {
                    invokes.Remove(due);
                    if (due.target != null)
                        Call(due.target, due.method);
                }
                Tween.Step(deltaTime);
                foreach (Object obj in toDestroy.ToList())
                {
                    if (obj is GameObject gameObject)
                    {
                        gameObject.transform.Detach();
                        MarkDestroyed(gameObject);
                    }
                    else if (obj is Component component)
                    {
                        component.gameObject.components.Remove(component);
                        component.destroyed = true;
                    }
                }
                toDestroy.Clear();
                Input.heldLastFrame = Input.leftButton;
                SceneManager.LoadPending();
            }
        }

        internal static void Call(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && info.GetParameters().Length == args.Length)
                info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static List<GameObject> Objects()
        {
            var found = new List<GameObject>();
            foreach (GameObject root in roots.ToList())
                Collect(root, found);
            return found;
        }

        internal static IEnumerable<Collider2D> Colliders() => Objects().SelectMany(o => o.components.OfType<Collider2D>());

        internal static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = gameObject.transform.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ForEach(c => MarkDestroyed(c.gameObject));
        }

        static void Collect(GameObject gameObject, List<GameObject> found)
        {
            if (!gameObject.activeSelf)
                return;
            found.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Collect(child.gameObject, found);
        }

        static List<MonoBehaviour> Scripts() => Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Bodies move by their velocity; a new overlap of a trigger with a collider, one of the two
        // under a Rigidbody2D, calls OnTriggerEnter2D on the scripts of both objects.
        static void Physics()
        {
            foreach (GameObject gameObject in Objects())
            {
                Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                    gameObject.transform.position += (Vector3)(body.velocity * deltaTime);
            }
            List<Collider2D> colliders = Colliders().ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !(HasBody(a.transform) || HasBody(b.transform)) || !a.bounds.Intersects(b.bounds))
                        continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)))
                        continue;
                    foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(script, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(script, "OnTriggerEnter2D", a);
                }
            }
            contacts = touching;
        }

        static bool HasBody(Transform transform) => transform != null && (transform.GetComponent<Rigidbody2D>() != null || HasBody(transform.parent));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    // Scenes are not written: the host registers a builder for each scene name, and a load runs it
    // at the end of the frame, after every object of the old scene has gone.
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;
        static string pending;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            Engine.roots.ForEach(Engine.MarkDestroyed);
            Engine.roots.Clear();
            active.name = pending;
            pending = null;
            builders[active.name]();
        }
    }
}
