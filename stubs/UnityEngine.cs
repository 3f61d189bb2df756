// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and services that
// src/ calls, written from those callers. No rendering, no physics; EngineLoop is the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return EngineLoop.Clone(original, position, rotation);
        }

        /// <summary>Destroys a GameObject with its children; src/ destroys no single components.</summary>
        public static void Destroy(Object obj)
        {
            // The cast accepts only GameObjects, so a component passed here throws
            // InvalidCastException, where Unity removes just that component.
            EngineLoop.Destroy((GameObject)obj);
        }

        /// <summary>
        /// This also casts to GameObject, so a component throws here, where Unity keeps the
        /// component's whole GameObject across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, keep;

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>RectTransform among the types gives the object a RectTransform, as the host's UI objects have.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Of the listed types, only RectTransform is used, to pick the kind of transform; no
            // other component is added, unlike Unity's constructor, which adds each listed type.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (EngineLoop.building || was == activeInHierarchy) return;
            if (value) EngineLoop.Wake(this);
            else EngineLoop.Sleep(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!EngineLoop.building && activeInHierarchy && component is MonoBehaviour behaviour)
                EngineLoop.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the named method, private too, of each behaviour on this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                EngineLoop.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Depth first, this object first, on active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            return EngineLoop.Tree(gameObject).Where(go => go.activeInHierarchy)
                .Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            EngineLoop.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Attach(newParent);
            position = worldPosition;
            rotation = worldRotation;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            forward = target.position - position;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This maps straight onto localPosition. Unity measures anchoredPosition from the anchors
        /// and pivot, so the two agree only when those sit at the parent's origin.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>One fixed step of 0.02 s on a body of unit mass.</summary>
        public void AddForce(Vector3 force)
        {
            // Velocity changes at once and mass is ignored; Unity's default force mode adds force
            // times the fixed step divided by mass during the next physics step.
            velocity = velocity + force * 0.02f;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("sound: " + name);
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera);
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "derby");

        public static string bundleIdentifier { get; set; }

        /// <summary>The folder exists once it is read.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity's persistentDataPath is read-only and has no such setter; here the folder is
            // also created on every read.
            set { dataPath = value; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }
    }

    /// <summary>Kept in a file in persistentDataPath, so that the next start finds them.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Dictionary<string, int> saved = Values;
            File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        internal static float unscaledDeltaTime;

        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
