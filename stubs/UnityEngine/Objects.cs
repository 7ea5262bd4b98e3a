// Stand-in for the Unity engine's scene, which can't be had here: objects, components and a frame
// loop for the host, with no renderer, physics or editor; only what the scripts and example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's part: the objects in the scene, and the frames it runs over them.
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();

        // Advances Time by step with keys held; calls Awake on each component that has not had it,
        // then Start likewise, then Update on all; last, drops the objects due to be destroyed.
        // Objects made during the frame join the next one.
        public static void Frame(float step, params string[] keys)
        {
            Time.deltaTime = step;
            Time.time += step;
            Input.keys = keys;
            List<MonoBehaviour> behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            Objects.RemoveAll(o => o.destroyTime <= Time.time);
        }
    }

    public class Object
    {
        public string name;

        // Copies the object and its components, each pointed at the copy, into the scene.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // The object leaves the scene at the end of the first frame t seconds or more from now; a
        // later call never puts that off.
        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (obj != null)
            {
                obj.destroyTime = Math.Min(obj.destroyTime, Time.time + t);
            }
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Array array = Array.CreateInstance(type, found.Length);
            found.CopyTo(array, 0);
            return (Object[])array;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal float destroyTime = float.PositiveInfinity;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public static GameObject Find(string name) => Engine.Objects.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => GetComponent<Renderer>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // This object's own first, then its children's.
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? Engine.Objects.Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        // The script's own Awake, Start or Update, private or not, where it has one.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    // Position and scale go through the parents, both ways; rotation is only kept.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Unscale(value - parent.position, parent.lossyScale);
        }

        private static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        private static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        public Material material => sharedMaterial;

        // A box of the object's scale around its position.
        public Bounds bounds => new Bounds { min = transform.position - transform.lossyScale / 2, max = transform.position + transform.lossyScale / 2 };
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color;
    }

    public class Camera : Component { }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
