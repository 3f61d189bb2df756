// Stand-in for the Unity engine's player loop: runs one frame at a time (Awake, OnEnable, Start,
// Update, coroutines, scene loads), copies objects for Instantiate and loads scenes through the
// builders that the host registers with SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        /// <summary>Every object of the loaded scenes, prefabs included, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        internal static string pendingScene;
        static double clock;
        static int frame;

        /// <summary>Destroys every object and forgets every coroutine, as a new start of the program does.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToArray())
                Destroy(go);
            routines.Clear();
            pendingScene = null;
            Time.timeScale = 1;
        }

        public static void RunFrame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            clock += Time.deltaTime;
            frame++;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy) WakeOne(go);
            foreach (MonoBehaviour behaviour in Live())
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.started) Call(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.gameObject.destroyed || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (frame > routine.frame && clock >= routine.resumeAt)
                    Step(routine);
            }
            if (pendingScene != null) LoadNow();
        }

        /// <summary>OnApplicationQuit of every behaviour, as the program ends.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Live()) Call(behaviour, "OnApplicationQuit");
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!go.destroyed && go.activeInHierarchy && behaviour.enabled) yield return behaviour;
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Tree(child.gameObject)) yield return go;
        }

        internal static void Wake(GameObject root)
        {
            foreach (GameObject go in Tree(root).ToArray())
                if (go.activeInHierarchy) WakeOne(go);
        }

        static void WakeOne(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                Wake(behaviour);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enabledCalled && !behaviour.gameObject.destroyed)
            {
                behaviour.enabledCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Sleep(GameObject root)
        {
            foreach (GameObject go in Tree(root).ToArray())
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.enabledCalled).ToArray())
                {
                    behaviour.enabledCalled = false;
                    Call(behaviour, "OnDisable");
                }
        }

        internal static void Destroy(GameObject root)
        {
            if (root.destroyed) return;
            Sleep(root);
            foreach (GameObject go in Tree(root).ToArray())
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            root.transform.Attach(null);
        }

        /// <summary>Calls a method by name, private too; one value is passed when given.</summary>
        internal static void Call(MonoBehaviour behaviour, string name, object value = null)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value == null ? 0 : 1));
                methods[(type, name)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>Runs a coroutine to its next yield; WaitForSeconds counts scaled time.</summary>
        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
            // nested coroutine, resumes it on the next frame, whereas Unity would wait until a
            // nested coroutine finishes.
            routine.resumeAt = clock + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }

        static void LoadNow()
        {
            Action build = SceneManager.builders[pendingScene];
            pendingScene = null;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToArray())
                Destroy(go);
            building = true;
            try { build(); }
            finally { building = false; }
        }

        /// <summary>
        /// Copies the object with its children and their components; public fields that point into the
        /// original point at the copy. Lists and arrays are copied.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            // Only public fields are carried over to the copies. Unlike Unity's Instantiate, which
            // also copies private fields marked SerializeField, private fields on the copies keep
            // the values their new components start with.
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component))
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
            building = wasBuilding;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building && copy.activeInHierarchy) Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.Attach(parent);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
                copies[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static object CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out object copy) ? copy : obj;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), copies), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(CopyValue(item, copies));
                return result;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host registers a builder for each scene name, in place of the engine's scene files.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>At the end of the frame: destroys what DontDestroyOnLoad did not keep, then builds the scene.</summary>
        public static void LoadScene(string sceneName)
        {
            EngineLoop.pendingScene = sceneName;
        }
    }
}
