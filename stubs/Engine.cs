// Stand-in for the Unity engine's player loop: it keeps one scene of GameObjects, loads scenes through the builders
// that the program registers, passes on contacts and runs frames. It is not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>What a scene file would hold: each builder creates its scene's objects.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool quitting;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double at, long frame)> coroutines = new List<(MonoBehaviour, IEnumerator, double, long)>();
        static readonly List<(GameObject a, GameObject b)> touching = new List<(GameObject, GameObject)>();
        internal static double time;
        internal static string sceneToLoad;
        static long frame;
        static List<MonoBehaviour> asleep;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null);
        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the scene is built and woken.</summary>
        public static void LoadScene(string scene)
        {
            Roots.Where(o => !o.kept).ToList().ForEach(Doom);
            objects.RemoveAll(o => o.destroyed);
            touching.Clear();
            asleep = new List<MonoBehaviour>();
            Scenes[scene]();
            List<MonoBehaviour> built = asleep;
            asleep = null;
            // Only Awake reaches the built behaviours here; Unity also sends OnEnable to the
            // enabled ones and holds Awake back for objects that are inactive.
            built.ForEach(b => Message(b, "Awake"));
        }

        /// <summary>A and B start or stop touching; while they touch, both get OnTriggerStay every frame.</summary>
        public static void Touch(GameObject a, GameObject b, bool start)
        {
            touching.RemoveAll(t => t == (a, b) || t == (b, a));
            if (start)
            {
                touching.Add((a, b));
            }
            // Trigger messages go out here whatever isTrigger is and with no Rigidbody; Unity
            // needs a trigger collider, and a Rigidbody on one side.
            Contact(a, b, start ? "OnTriggerEnter" : "OnTriggerExit");
        }

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Message(b, "Start");
            }
            foreach (var (a, b) in touching.Where(t => t.a.activeInHierarchy && t.b.activeInHierarchy).ToList())
            {
                Contact(a, b, "OnTriggerStay");
            }
            // No FixedUpdate is ever sent here, unlike Unity.
            Each("Update");
            foreach (var i in invokes.Where(i => i.at <= time + 1e-4).ToList())
            {
                if (invokes.Remove(i) && !i.owner.gameObject.destroyed)
                {
                    Message(i.owner, i.method);
                }
            }
            foreach (var c in coroutines.Where(c => c.frame < frame && c.at <= time + 1e-4).ToList())
            {
                if (coroutines.Remove(c) && c.owner.gameObject.activeInHierarchy)
                {
                    Step(c.owner, c.routine);
                }
            }
            Each("LateUpdate");
            // OnGUI runs once a frame here; Unity may call it several times a frame, once per GUI
            // event.
            Each("OnGUI");
            doomed.ForEach(o => o.transform.parent = null);
            doomed.ForEach(Doom);
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (sceneToLoad != null)
            {
                LoadScene(sceneToLoad);
                sceneToLoad = null;
            }
        }

        /// <summary>Calls the named method, private ones too, and starts it as a coroutine when it returns one. An
        /// exception is logged as the engine logs it. False when the behaviour has no such method.</summary>
        internal static bool Message(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            try
            {
                if (method.Invoke(target, method.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
            return true;
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    // Any yielded value other than WaitForSeconds resumes the routine on the next
                    // frame here, whereas Unity waits for a yielded coroutine to finish.
                    coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
                }
            }
            catch (Exception e)
            {
                Log(e);
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (asleep != null)
            {
                asleep.Add(b);
            }
            else
            {
                Message(b, "Awake");
            }
        }

        internal static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Skip(1))
            {
                Component c = component.Copy();
                c.gameObject = copy;
                if (c is Behaviour b)
                {
                    b.started = false;
                }
                copy.components.Add(c);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject).transform.parent = copy.transform;
            }
            copy.GetComponents<MonoBehaviour>().ToList().ForEach(Awake);
            return copy;
        }

        static void Log(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);

        static void Contact(GameObject a, GameObject b, string message)
        {
            a.GetComponents<MonoBehaviour>().ToList().ForEach(m => Message(m, message, b.GetComponent<Collider>()));
            b.GetComponents<MonoBehaviour>().ToList().ForEach(m => Message(m, message, a.GetComponent<Collider>()));
        }

        static List<MonoBehaviour> Live() => Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>Skips a behaviour that an earlier one switched off in this pass.</summary>
        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live().Where(b => b.started))
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Message(b, message);
                }
            }
        }

        static void Doom(GameObject o)
        {
            // Destroyed objects get no OnDisable or OnDestroy here, whereas Unity sends both.
            o.destroyed = true;
            o.transform.children.ForEach(c => Doom(c.gameObject));
        }
    }
}
