// Stand-in for the Unity engine (UnityEngine.dll): the scene's objects and components that the game's scripts use.
// It renders nothing and simulates no physics; Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A deep copy of the object with its children and components, fields copied as they are.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        public static T FindObjectOfType<T>() where T : Object => Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public void SetActive(bool value)
        {
            if (!value)
            {
                foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>().Where(b => b.started))
                {
                    Engine.Message(b, "OnDisable");
                }
            }
            activeSelf = value;
        }
        /// <summary>Awake runs at once, or once the scene being loaded is built.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour b)
            {
                Engine.Awake(b);
            }
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>This object's components and its active children's, as the engine leaves out inactive ones.</summary>
        public T[] GetComponentsInChildren<T>() => activeInHierarchy
            ? GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray()
            : new T[0];
        public bool CompareTag(string tag) => this.tag == tag;
        public void SendMessage(string methodName, object value = null)
        {
            if (!GetComponents<MonoBehaviour>().Select(b => Engine.Message(b, methodName, value)).ToList().Contains(true))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        /// <summary>What the example's show command prints of the component.</summary>
        public override string ToString() => GetType().Name;
        internal Component Copy() => (Component)MemberwiseClone();
    }

    /// <summary>Positions are kept in world space; rotations are Euler angles with no rotation maths.</summary>
    public class Transform : Component
    {
        Vector3 _position;
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        /// <summary>Children follow their parent's moves.</summary>
        public Vector3 position
        {
            get => _position;
            set
            {
                Vector3 move = value - _position;
                _position = value;
                children.ForEach(c => c.position += move);
            }
        }
        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation.eulerAngles = value;
        }
        /// <summary>The world position stays as it is.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                if (value == _parent)
                {
                    return;
                }
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
        public override string ToString() => enabled ? GetType().Name : GetType().Name + " (disabled)";
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name, private ones too, after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        /// <summary>Runs the routine to its first yield now; it goes on after a WaitForSeconds, or next frame after null.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.routine == routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
