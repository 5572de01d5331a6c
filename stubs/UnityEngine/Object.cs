// Stand-in for the Unity engine (not Unity): objects, their components and the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool dead => destroyed;
        internal Object Clone() => (Object)MemberwiseClone();

        // A destroyed object equals null and is false, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        public static Object FindObjectOfType(Type type) =>
            Runtime.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Only a GameObject is destroyed here; a component passed in is ignored, where Unity's
        /// DestroyImmediate removes just that component.
        /// </summary>
        public static void DestroyImmediate(Object obj) {
            if (obj is GameObject g && !g.dead) Runtime.Destroy(g);
        }

        /// <summary>Copies the whole hierarchy; references inside the copy point at the copy's own parts.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            // Unlike Unity, the copy is active even if the original is not, a component as
            // original throws at the cast, and OnEnable and Start wait for the next frame.
            var map = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)original).Copy(null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mine)) f.SetValue(c, mine);
            copy.name = original.name + "(Clone)";
            copy.activeSelf = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Light light => GetComponent<Light>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Runtime.objects.Add(this);
        }

        public static GameObject Find(string name) => Runtime.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// OnEnable is not called here on activation, unlike Unity; it waits for the next frame.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
            if (!value) Runtime.Disable(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>Calls the method, public or not, on each behaviour of this object.</summary>
        public void SendMessage(string method, object arg = null) {
            // A method that no behaviour has is skipped silently, where Unity's default logs an
            // error for a message with no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Runtime.Call(b, method, arg);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map) {
            var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Where(c => c != transform)) {
                var copy = (Component)c.Clone();
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(g.transform, map);
            return g;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool dead => destroyed || gameObject.dead;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Light light => GetComponent<Light>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>This object's components, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component => Subtree(transform).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        /// <summary>
        /// Inactive children are included, unlike Unity's GetComponentsInChildren, which skips them
        /// by default.
        /// </summary>
        internal static IEnumerable<Transform> Subtree(Transform t) => new[] { t }.Concat(t.children.SelectMany(Subtree));
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get => parentTransform;
            // Only the reference changes, so localPosition is kept and the world position moves,
            // unlike Unity, which keeps the world position.
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public class MonoBehaviour : Component {
        internal bool awake, enabledNow, started;

        /// <summary>Runs to the first yield at once; the rest runs in later frames when due.</summary>
        public void StartCoroutine(IEnumerator routine) => Runtime.Step(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
