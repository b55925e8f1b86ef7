/*
 * Stand-in for the game engine (not the engine itself): the object tree, components, and the
 * script messages (Awake, OnEnable, Start, updates, OnDisable, OnDestroy) sent by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Any Object that is neither a GameObject nor a Component fails this cast here, while
            // Unity's Instantiate also copies other objects such as ScriptableObjects.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object made in copies.Values)
            {
                RemapFields(made, copies);
            }
            copy.Refresh();
            return copies[original];
        }

        // Fields of the copied scripts that point into the copied tree are pointed at the copies.
        static void RemapFields(Object made, Dictionary<Object, Object> copies)
        {
            for (Type type = made.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields holding a single Object are redirected, so lists or arrays of
                    // references into the copied tree still point at the originals, unlike Unity.
                    if (field.GetValue(made) is Object value && copies.ContainsKey(value))
                    {
                        field.SetValue(made, copies[value]);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Host.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public int layer;

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component made = Attach((Component)Activator.CreateInstance(type));
            (made as Behaviour)?.Refresh();
            return made;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive objects are searched here too, while Unity's GetComponentInChildren and
        /// GetComponentInParent skip them unless told to include inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Refresh();
            }
        }

        // Brings every script of this tree in line with its active state: Awake, OnEnable, OnDisable.
        internal void Refresh()
        {
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray())
            {
                behaviour.Refresh();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        /// <summary>
        /// A method missing on every script is ignored silently here, while Unity by default logs
        /// an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                script.Send(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // The name must match whole, while Unity also reads a name containing '/' as a path
            // through the hierarchy.
            return all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal GameObject CloneTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copies[this] = copy;
            all.Add(copy);
            copy.kept = false;
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                copies[component] = copy.Attach(component.Copy());
            }
            copy.transform = (Transform)copies[transform];
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(copies).transform.parent = copy.transform;
            }
            return copy;
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            destroyed = true;
            foreach (Behaviour behaviour in components.OfType<Behaviour>())
            {
                behaviour.Refresh();
                if (behaviour.awoken)
                {
                    behaviour.Send("OnDestroy");
                }
            }
            components.ForEach(c => c.destroyed = true);
            transform.parent = null;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        internal virtual Component Copy()
        {
            // MemberwiseClone copies every field, private unserialized ones included, and shares
            // reference-type values such as lists with the original, while Unity's Instantiate
            // copies serialized data only.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        bool enabledValue = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                enabledValue = value;
                Refresh();
            }
        }

        internal void Refresh()
        {
            if (Host.building)
            {
                return;
            }
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Send("Awake");
            }
            bool shouldLive = awoken && enabledValue && gameObject.activeInHierarchy;
            if (shouldLive != live)
            {
                live = shouldLive;
                if (!gameObject.activeInHierarchy)
                {
                    (this as MonoBehaviour)?.coroutines.Clear();
                }
                Send(live ? "OnEnable" : "OnDisable");
            }
        }

        internal void Send(string message, object value = null)
        {
            MethodInfo method;
            if (!messages.TryGetValue((GetType(), message), out method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            if (method != null)
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal override Component Copy()
        {
            Behaviour copy = (Behaviour)base.Copy();
            copy.awoken = copy.live = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// The routine starts even on an inactive object, where Unity refuses to start it and logs
        /// an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            coroutine.Step(this);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.lastFrame != Host.frameCount && coroutine.resumeAt <= Time.time && coroutines.Contains(coroutine))
                {
                    coroutine.Step(this);
                }
            }
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.coroutines = new List<Coroutine>();
            return copy;
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal int lastFrame;

        internal void Step(MonoBehaviour owner)
        {
            lastFrame = Host.frameCount;
            if (!routine.MoveNext())
            {
                owner.coroutines.Remove(this);
                return;
            }
            // Only WaitForSeconds delays the routine, so any other yielded value, a nested
            // Coroutine included, resumes next frame instead of waiting as it would in Unity.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentValue;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            // Setting the parent keeps localPosition, so the world position shifts, whereas
            // Unity's parent setter keeps the world position.
            set
            {
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
            }
        }

        // A parent moves its children along; its rotation and scale do not.
        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parentValue = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            // Anchors and sizeDelta play no part here, while Unity measures anchoredPosition from
            // the anchor reference point rather than treating it as localPosition.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }
}
