// Stand-in for the Unity engine (not Unity's API): the host's part that runs frames, draw passes and the scene's end.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Runtime {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> draws = new List<string>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double time;

        /// <summary>The keys released during the next frame.</summary>
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        /// <summary>Debug.Log's lines, for the host to print.</summary>
        public static readonly List<string> log = new List<string>();

        /// <summary>Every object, active or not, that is not destroyed.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Runs(MonoBehaviour b) => !b.dead && b.gameObject.activeInHierarchy;

        /// <summary>One frame of 0.02 s times Time.timeScale.</summary>
        public static void Frame() {
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours.Where(Runs)) {
                if (!b.enabledNow) { b.enabledNow = b.awake = true; Call(b, "OnEnable"); }
                if (!b.started) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Runs(b))) Call(b, "Update");
            foreach (var c in coroutines.ToList().Where(c => c.due <= time + 1e-6)) {
                coroutines.Remove(c);
                if (!c.owner.dead) Step(c.owner, c.routine);
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Runs(b))) Call(b, "LateUpdate");
            keysUp.Clear();
        }

        /// <summary>One draw pass: OnGUI and OnDrawGizmos on each active behaviour; returns what was drawn.</summary>
        public static List<string> Draw() {
            draws.Clear();
            foreach (MonoBehaviour b in Behaviours().Where(Runs)) {
                Call(b, "OnGUI");
                Call(b, "OnDrawGizmos");
            }
            return draws.ToList();
        }

        /// <summary>Destroys the whole scene, so OnDestroy runs.</summary>
        public static void Unload() {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Object.DestroyImmediate(g);
            coroutines.Clear();
        }

        /// <summary>A new world: no scene, time at zero, PlayerPrefs read again from its file.</summary>
        public static void Reset() {
            Unload();
            time = 0;
            Time.timeScale = 1;
            keysUp.Clear();
            log.Clear();
            PlayerPrefs.Forget();
        }

        internal static void Call(MonoBehaviour b, string method, object arg = null) {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext()) coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Disable(GameObject g) {
            foreach (MonoBehaviour b in Component.Subtree(g.transform).SelectMany(t => t.gameObject.components).OfType<MonoBehaviour>())
                if (b.enabledNow && !b.gameObject.activeInHierarchy) { b.enabledNow = false; Call(b, "OnDisable"); }
        }

        internal static void Destroy(GameObject g) {
            foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) {
                if (b.enabledNow) Call(b, "OnDisable");
                if (b.awake) Call(b, "OnDestroy");
            }
            g.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }
    }
}
