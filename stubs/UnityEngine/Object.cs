// Stand-in for the Unity engine: objects, game objects, components, behaviours, transforms and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        int id;
        static int lastId;

        public int GetInstanceID() => id != 0 ? id : id = ++lastId;

        static bool Alive(Object o) => o is not null && !o.destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => !Alive(a) && !Alive(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject original works here; any other Object, such as a component, fails the
        /// cast, unlike Unity, which clones the component's whole GameObject and returns the copy's
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var o = (GameObject)(Object)original;
            return (T)(Object)Engine.Clone(o, o.transform.position, o.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
        }

        // Takes effect at the end of the frame that is t seconds on.
        public static void Destroy(Object obj, float t = 0) => Engine.destroyQueue.Add((obj, Engine.frame + Engine.Frames(t)));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal bool active = true, prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;

        // In the loaded scene, not destroyed, and active with all its parents; prefabs never are.
        internal bool live => !destroyed && activeInHierarchy && !root.prefab;

        public void SetActive(bool value)
        {
            bool wasLive = live;
            active = value;
            if (live != wasLive)
            {
                Engine.Activated(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var c = Engine.Add(typeof(T), this);
            if (live)
            {
                Engine.Call(c, "Awake");
                Engine.Call(c, "OnEnable");
            }
            return (T)c;
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, where a name holding '/' is followed as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.live);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        // Stops that very enumerator only.
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.routine == routine))
            {
                c.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this)))
            {
                c.done = true;
            }
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int resume;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject owner) => go = owner;

        // Keeps the world position and rotation, as in the engine.
        public Transform parent
        {
            get => _parent;
            set
            {
                var p = position;
                var r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Finds direct children with that exact name only, unlike Unity, which also takes a
        /// '/'-separated path.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.go.name == n);
        public Transform GetChild(int index) => children[index];
    }
}
