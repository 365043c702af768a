// A stand-in for the Unity engine: scene objects, components, behaviours and coroutines, with only
// the members that the game's scripts and the start call.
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

        /// <summary>
        /// Copies the original with its children, each component and its field values, into the
        /// scene. References to parts of the original point at the copy's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, null, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, copies);
                }
            }
            Host.Awake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""));
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.activeSelf = original.activeSelf;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                var added = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(added);
                copies[component] = added;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> copies)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Host.Any | BindingFlags.DeclaredOnly).Where(f => !f.Attributes.HasFlag(FieldAttributes.NotSerialized)))
                {
                    object value = field.GetValue(from);
                    field.SetValue(to, value != null && copies.TryGetValue(value, out object copy) ? copy : value);
                }
            }
        }

        /// <summary>
        /// Takes the object out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Host.destroyed.Add(gameObject);
            }
        }

        /// <summary>
        /// The components of type T on active scene objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.roots.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating stops the coroutines of the object's behaviours; the step that is running
        /// finishes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Host.Awake(this);
            }
            else
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    behaviour.StopAllCoroutines();
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Itself, then its children depth-first, whether active or not.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return Tree().SelectMany(go => go.components.OfType<T>()).FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        /// <summary>
        /// The first active scene object of that name; prefabs are not in the scene.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.Scene().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToArray().SelectMany(child => child.gameObject.Tree()));
        }

        internal MonoBehaviour[] Behaviours()
        {
            return Tree().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        [NonSerialized]
        Transform parentTransform;
        [NonSerialized]
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position; an object with no parent is a root of the
        /// scene while it is in it.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keep = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Host.roots.Remove(gameObject);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else if (gameObject.inScene)
                {
                    Host.roots.Add(gameObject);
                }
                position = keep;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Gets Awake, Start, Update and OnMouseDown by name, public or private.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool awoken;
        [NonSerialized]
        internal bool started;

        /// <summary>
        /// Runs the coroutine at once up to its first yield; the rest resumes after the Updates
        /// of later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Host.Any).Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Host.coroutines.Where(c => c.owner == this).ToArray())
            {
                coroutine.Stop();
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        bool done;
        double resumeAt;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// A null yield waits one frame; WaitForSeconds waits for that much scaled game time.
        /// </summary>
        internal bool Ready => !done && Host.frameCount >= resumeFrame && Time.now >= resumeAt;

        internal void Step()
        {
            if (!routine.MoveNext() || done)
            {
                Stop();
                return;
            }
            resumeFrame = Host.frameCount + 1;
            resumeAt = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        internal void Stop()
        {
            done = true;
            Host.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class SerializeField : Attribute
    {
    }
}
