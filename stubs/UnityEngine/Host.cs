// A stand-in for the Unity engine: the player's loop. The start registers and loads scenes, runs
// frames, presses keys, clicks objects by name and learns that Quit was called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int? sceneToLoad;
        internal static int frameCount;
        static bool loading;

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(int index, Action layOut)
        {
            scenes[index] = layOut;
        }

        /// <summary>
        /// Every scene object goes, the scene is laid out again and its active behaviours get
        /// Awake; static fields keep their values.
        /// </summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject root in roots)
            {
                root.inScene = false;
            }
            roots.Clear();
            coroutines.Clear();
            destroyed.Clear();
            loading = true;
            scenes[index]();
            loading = false;
            foreach (GameObject root in roots.ToArray())
            {
                Awake(root);
            }
        }

        /// <summary>
        /// A prefab is kept out of the scene: Find does not see it and it gets no messages.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.inScene = false;
            roots.Remove(prefab);
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>
        /// A tap on the active object of that name: a button is selected, then its listeners run;
        /// other objects get OnMouseDown only with an enabled collider. False where no active
        /// object has that name.
        /// </summary>
        public static bool Click(string name)
        {
            GameObject target = GameObject.Find(name);
            if (target == null)
            {
                return false;
            }
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                EventSystem.current.currentSelectedGameObject = target;
                button.onClick.Invoke();
            }
            else if (target.GetComponent<Collider2D>() is Collider2D collider && collider.enabled)
            {
                foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
                {
                    Send(behaviour, "OnMouseDown");
                }
            }
            return true;
        }

        /// <summary>
        /// One frame: Start for behaviours that have not started, Update, the coroutines that are
        /// due, then what was destroyed goes and a scene that was asked for is loaded.
        /// </summary>
        public static void Frame(float step)
        {
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            down.UnionWith(pressed);
            pressed.Clear();
            MonoBehaviour[] live = Scene().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                if (Runs(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.started))
            {
                if (Runs(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray().Where(c => c.Ready))
            {
                coroutine.Step();
            }
            foreach (GameObject gone in destroyed)
            {
                foreach (MonoBehaviour behaviour in gone.Behaviours())
                {
                    behaviour.StopAllCoroutines();
                }
                gone.inScene = false;
                gone.transform.parent = null;
            }
            destroyed.Clear();
            down.Clear();
            if (sceneToLoad.HasValue)
            {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                LoadScene(index);
            }
        }

        internal static IEnumerable<GameObject> Scene()
        {
            return roots.ToArray().SelectMany(root => root.Tree());
        }

        internal static void Awake(GameObject gameObject)
        {
            if (loading)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, Any)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
