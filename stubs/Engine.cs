// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, Coroutine) and its player loop. Unity itself can't run here and is not
// rebuilt: these hold only what the game's scripts call, plus the internal hooks that host/ drives.
// Unwritten prefab content is a blank placeholder: Transform.Find makes a missing child on demand and
// GetComponent adds a blank component the object lacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// A GameObject is copied with its children and components and put into the scene; any other
        /// asset is copied as it is.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject gameObject = original as GameObject;
            if (gameObject == null)
            {
                Object copy = original.Clone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = gameObject.Copy();
            clone.name = gameObject.name + "(Clone)";
            PlayerLoop.Instantiated(clone);
            return clone;
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and destroys components too, this
        /// stub removes a GameObject and its children at once and ignores any other object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null) gameObject.Remove();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Unlike Unity, where a new GameObject appears in the active scene, the stub keeps it out
        /// of the scene until it is made a root or a child of a scene object.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also sends OnEnable or OnDisable.
            activeSelf = value;
        }

        internal Component Get(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component)) return component;
            return null;
        }

        public Component GetComponent(Type type)
        {
            // Unity returns null for a missing component; this stub adds a blank one.
            return Get(type) ?? AddComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Awake is called here even on an inactive object, and OnEnable never is; Unity waits
            // until the object is active and then sends both.
            if (PlayerLoop.loaded && component is MonoBehaviour) PlayerLoop.Call(component, "Awake", null);
            return component;
        }

        /// <summary>
        /// A name with a slash is a path from a root object; a plain name is any object's. Only
        /// active objects are found.
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject gameObject in PlayerLoop.All())
            {
                if (!gameObject.activeInHierarchy) continue;
                if (slash < 0 && gameObject.name == name) return gameObject;
                if (slash > 0 && gameObject.transform.parentTransform == null && gameObject.name == name.Substring(0, slash))
                {
                    Transform child = gameObject.transform.Child(name.Substring(slash + 1), false);
                    if (child != null && child.gameObject.activeInHierarchy) return child.gameObject;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the named method on this object's MonoBehaviours; with no receiver the message is
        /// printed, as an SDK object would take it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour && PlayerLoop.Call(component, methodName, value)) received = true;
            if (!received) Console.WriteLine(name + "." + methodName + "(" + Convert.ToString(value, CultureInfo.InvariantCulture) + ")");
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform) continue;
                // Components are shallow copies, so a field pointing at another object of the
                // original still points there; Unity's Instantiate redirects such references to
                // the copy.
                Component part = (Component)component.Clone();
                part.gameObject = copy;
                if (part is MonoBehaviour) ((MonoBehaviour)part).started = false;
                copy.components.Add(part);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            foreach (Component component in components) component.destroyed = true;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
            if (transform.parentTransform != null) transform.parentTransform.children.Remove(transform);
            else PlayerLoop.roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here; in Unity, setting enabled also sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Vector3 position
        {
            get
            {
                // Only local positions are added up the chain; Unity's world position also takes
                // rotation and scale into account.
                Vector3 parentPosition = parentTransform == null ? new Vector3(0, 0, 0) : parentTransform.position;
                return new Vector3(parentPosition.x + localPosition.x, parentPosition.y + localPosition.y, parentPosition.z + localPosition.z);
            }
        }

        internal string path
        {
            get { return (parentTransform == null ? "" : parentTransform.path + "/") + gameObject.name; }
        }

        public Transform Find(string name)
        {
            // Unity returns null for a missing child; this stub makes a blank one.
            return Child(name, true);
        }

        public Transform FindChild(string name)
        {
            return Child(name, true);
        }

        internal Transform Child(string name, bool create)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = current.children.Find(child => child.gameObject.name == part);
                if (next == null)
                {
                    if (!create) return null;
                    next = new GameObject(part).transform;
                    next.SetParent(current, false);
                }
                current = next;
            }
            return current;
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored and localPosition is kept, whereas Unity with true
            // adjusts it to keep the world position; a null parent, which Unity accepts, throws
            // here.
            if (parentTransform != null) parentTransform.children.Remove(this);
            else PlayerLoop.roots.Remove(gameObject);
            parentTransform = parent;
            parent.children.Add(this);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(routine);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { target = this, methodName = methodName, time = time });
        }
    }

    /// <summary>
    /// One frame: Start for new behaviours, Update, Invoke timers, coroutines, LateUpdate. Messages
    /// are found by name, public or not; an exception in one is printed and the frame goes on.
    /// </summary>
    internal static class PlayerLoop
    {
        internal class Invocation
        {
            internal MonoBehaviour target;
            internal string methodName;
            internal float time;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool loaded;

        internal static IEnumerable<GameObject> All()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject gameObject in Walk(root))
                    yield return gameObject;
        }

        static IEnumerable<GameObject> Walk(GameObject gameObject)
        {
            yield return gameObject;
            foreach (Transform child in gameObject.transform.children.ToArray())
                foreach (GameObject descendant in Walk(child.gameObject))
                    yield return descendant;
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gameObjects)
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in gameObjects)
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (component is MonoBehaviour && ((MonoBehaviour)component).enabled) behaviours.Add((MonoBehaviour)component);
            return behaviours;
        }

        internal static void Load()
        {
            loaded = true;
            foreach (MonoBehaviour behaviour in Behaviours(All())) Call(behaviour, "Awake", null);
        }

        internal static void Instantiated(GameObject clone)
        {
            roots.Add(clone);
            foreach (MonoBehaviour behaviour in Behaviours(Walk(clone))) Call(behaviour, "Awake", null);
        }

        internal static void Broadcast(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in Behaviours(All())) Call(behaviour, methodName, value);
        }

        internal static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour behaviour in Behaviours(All()))
            {
                if (behaviour.started) continue;
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in Behaviours(All())) if (behaviour) Call(behaviour, "Update", null);
            foreach (Invocation invocation in invokes.ToArray())
            {
                invocation.time -= Time.deltaTime;
                if (invocation.time > 0) continue;
                invokes.Remove(invocation);
                if (invocation.target) Call(invocation.target, invocation.methodName, null);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                Step(coroutine);
                if (coroutine.done) coroutines.Remove(coroutine);
            }
            foreach (MonoBehaviour behaviour in Behaviours(All())) if (behaviour) Call(behaviour, "LateUpdate", null);
        }

        /// <summary>
        /// Coroutines here belong to no object, so they keep running after their object is
        /// destroyed or made inactive, both of which stop them in Unity.
        /// </summary>
        internal static Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.routine = routine;
            Step(coroutine);
            if (!coroutine.done) coroutines.Add(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            // Any yielded value other than an unfinished Coroutine waits a single frame here,
            // while in Unity, yield instructions such as WaitForSeconds wait their full time.
            Coroutine waiting = coroutine.routine.Current as Coroutine;
            if (waiting != null && !waiting.done) return;
            try
            {
                coroutine.done = !coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Console.WriteLine("Exception: " + e);
            }
        }

        /// <summary>
        /// Calls the named method if the component's class has one, with the value turned into its
        /// parameter's type; false when there is no such method.
        /// </summary>
        internal static bool Call(Component target, string methodName, object value)
        {
            MethodInfo method;
            string key = target.GetType().FullName + "." + methodName;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                    foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == methodName && candidate.GetParameters().Length <= 1) method = candidate;
                methods[key] = method;
            }
            if (method == null) return false;
            object[] arguments = new object[0];
            if (method.GetParameters().Length == 1)
            {
                Type parameterType = method.GetParameters()[0].ParameterType;
                if (value != null && !parameterType.IsInstanceOfType(value)) value = Convert.ChangeType(value, parameterType, CultureInfo.InvariantCulture);
                arguments = new object[] { value };
            }
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception: " + e.InnerException);
            }
            return true;
        }
    }
}
