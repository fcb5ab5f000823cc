// Stand-in for the Unity engine (namespace UnityEngine): only what src/ calls, plus
// GameObject.Frame, which runs one frame of the engine (and ends it for Unity Ads) for the start and
// the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Set by DontDestroyOnLoad: the object survives scene loads.
        /// </summary>
        public bool survivesSceneLoads { get; private set; }

        public static void DontDestroyOnLoad(Object target)
        {
            target.survivesSceneLoads = true;
        }

        /// <summary>
        /// Takes a GameObject out of the scene: no later frame starts or updates it.
        /// </summary>
        public static void Destroy(Object target)
        {
            GameObject.all.Remove(target as GameObject);
        }

        public static implicit operator bool(Object exists)
        {
            return (object)exists != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();

        public GameObject()
        {
            all.Add(this);
        }

        /// <summary>
        /// Attaches T, then each component that T's [RequireComponent] names and that is not there
        /// yet, then calls T's Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            Component added = (Component)Activator.CreateInstance(type);
            added.gameObject = this;
            components.Add(added);
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Exists(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            }
            Call(added, "Awake");
            return added;
        }

        public T GetComponent<T>()
        {
            return (T)(object)components.Find(component => component is T);
        }

        /// <summary>
        /// Runs one frame: Start once on each component that has not started, then Update on each.
        /// </summary>
        public static void Frame()
        {
            List<Component> scripts = new List<Component>();
            foreach (GameObject each in all)
                scripts.AddRange(each.components);
            foreach (Component script in scripts)
            {
                if (started.Add(script))
                    Call(script, "Start");
            }
            foreach (Component script in scripts)
                Call(script, "Update");
            Advertisements.Advertisement.EndOfFrame();
        }

        static void Call(Component script, string name)
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(script, null);
        }
    }

    public class Transform
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Adds the angles, each kept in [0, 360).
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            eulerAngles = new Vector3(Wrap(eulerAngles.x + eulers.x), Wrap(eulerAngles.y + eulers.y), Wrap(eulerAngles.z + eulers.z));
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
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

        public static Vector3 down
        {
            get { return new Vector3(0, -1, 0); }
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
