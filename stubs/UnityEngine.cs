// Stand-in for the Unity engine: one scene driven a frame a call, sphere colliders, PlayerPrefs in a file.
global using System.Numerics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class QuaternionExtensions
    {
        extension(Quaternion)
        {
            public static Quaternion identity => Quaternion.Identity;
            public static Quaternion Euler(float x, float y, float z) => Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }
        /// <summary>
        /// Removes a GameObject from the scene at once, where Unity waits for the frame to end;
        /// passing a component removes nothing.
        /// </summary>
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly List<Component> components = new();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only flips this object's flag, so its children stay live, unlike Unity, where an
        /// inactive parent deactivates its hierarchy.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        /// <summary>
        /// Also searches inactive children, which Unity's default overload skips.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        public Transform parent;
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Transform(localPosition, parent.rotation);
            set => localPosition = parent == null ? value : Vector3.Transform(value - parent.position, Quaternion.Inverse(parent.rotation));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation);
        public Transform root => parent == null ? this : parent.root;
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = worldPosition - position;
            if (f != Vector3.Zero)
            {
                rotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.X, f.Z), -MathF.Asin(f.Y / f.Length()), 0);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
    }

    // The host's side: the scene, frames and contacts.
    public static class Engine
    {
        public static List<GameObject> objects = new();
        internal static List<(float at, MonoBehaviour target, string method)> invokes = new();
        internal static KeyCode[] keysDown;

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>();

        public static void NewScene()
        {
            objects = new();
            invokes.Clear();
        }

        /// <summary>
        /// Awake runs in a behaviour's first frame, just before its Start, not when it is added as
        /// in Unity.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            keysDown = keys;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().ToList())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Awake");
                    Call(b, "Start");
                }
                Call(b, "Update");
            }
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(due);
                Call(due.target, due.method);
            }
        }

        /// <summary>
        /// Calls OnTriggerEnter on obj's behaviours only and ignores positions; Unity notifies both
        /// sides of an overlap.
        /// </summary>
        public static void Contact(GameObject obj, Collider other)
        {
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>())
            {
                Call(b, "OnTriggerEnter", other);
            }
        }

        /// <summary>
        /// Finds public methods only, so a private Awake, Start, Update or invoked method never
        /// runs here, unlike Unity.
        /// </summary>
        static void Call(MonoBehaviour b, string method, params object[] args) => b.GetType().GetMethod(method)?.Invoke(b, args);
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.Live<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

        // The nearest sphere the ray enters, not one it starts inside; a miss gives NaN.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            Vector3 d = Vector3.Normalize(direction);
            float nearest = float.PositiveInfinity;
            hitInfo = default;
            foreach (Collider c in Engine.Live<Collider>())
            {
                Vector3 oc = c.transform.position - origin;
                float t = Vector3.Dot(oc, d), r2 = c.radius * c.radius, hit = t - MathF.Sqrt(r2 - oc.LengthSquared() + t * t);
                if (oc.LengthSquared() > r2 && t > 0 && hit < nearest)
                {
                    (nearest, hitInfo.transform) = (hit, c.transform);
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Adds the force straight to velocity, ignoring mass; velocity never moves the object and
        /// there is no gravity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public struct LayerMask { }

    public static class Time
    {
        public static float time, deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Diagnostics.Trace.WriteLine(message);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum KeyCode { None, E }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        public const string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new();

        public static float GetFloat(string key, float defaultValue = 0) => Read().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        /// <summary>
        /// Ints pass through float, so ints and floats share one entry and 16777217 reads back as
        /// 16777216; Unity keeps the two types apart.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => (int)GetFloat(key, defaultValue);
        public static void SetInt(string key, int value) => SetFloat(key, value);

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class CreateAssetMenuAttribute : Attribute { }

    public class ExecuteInEditMode : Attribute { }
}
