// Stand-in for the Unity engine: the frame loop, life cycle, coroutines, destroys, scene loads and
// the host's side (keys, clicks, contacts, scenes). Not part of Unity's API: the host drives it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(GameObject a, GameObject b)> touching = new List<(GameObject, GameObject)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        internal static Vector2? click;
        internal static List<(string name, System.Action build)> scenes = new List<(string, System.Action)>();
        internal static int activeScene = -1, sceneToLoad = -1;
        internal static double time;
        static int frame;
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static List<string> drawn = new List<string>();
        /// <summary>Exceptions thrown by scripts, logged as Unity's console would and kept for the host.</summary>
        public static List<System.Exception> errors = new List<System.Exception>();
        public static bool quit;

        public static void Reset()
        {
            foreach (var g in objects.ToList()) Kill(g);
            objects.Clear(); kept.Clear(); destroys.Clear(); coroutines.Clear(); touching.Clear();
            held.Clear(); down.Clear(); pressed.Clear(); scenes.Clear(); drawn.Clear(); errors.Clear();
            click = null; activeScene = sceneToLoad = -1; time = 0; frame = 0; quit = false;
        }

        public static void AddScene(string name, System.Action build) => scenes.Add((name, build));
        internal static void LoadScene(int index) => sceneToLoad = index;
        internal static void LoadScene(string name) => sceneToLoad = scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int i) => i >= 0 && i < scenes.Count ? scenes[i].name : "";

        /// <summary>Keeps a prefab out of the running scene: it is never woken, updated or found.</summary>
        public static void Prefab(GameObject g)
        {
            g.isAsset = true;
            foreach (var o in Tree(g)) objects.Remove(o);
        }

        public static void Press(KeyCode k) { held.Add(k); down.Add(k); pressed.Add(k); }
        public static void Hold(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void Release(KeyCode k) => held.Remove(k);
        public static void Click(float x, float y) => click = new Vector2(x, y);

        public static void Touch(GameObject a, GameObject b)
        {
            touching.Add((a, b));
            Contact(a, b, "OnTriggerEnter");
        }
        public static void Leave(GameObject a, GameObject b)
        {
            touching.RemoveAll(p => p == (a, b) || p == (b, a));
            Contact(a, b, "OnTriggerExit");
        }
        public static void Hit(GameObject a, GameObject b)
        {
            Send(a, "OnCollisionEnter", new Collision(b));
            Send(b, "OnCollisionEnter", new Collision(a));
        }
        public static void Bump(CharacterController controller, GameObject other) =>
            Send(controller.gameObject, "OnControllerColliderHit", new ControllerColliderHit
            {
                gameObject = other, collider = other.GetComponent<Collider>(), moveDirection = controller.lastMove.normalized
            });

        /// <summary>
        /// Both sides get the message whether or not either one carries a Rigidbody or even a
        /// Collider, and a missing collider arrives as null. Call also skips disabled behaviours.
        /// In Unity, trigger contacts need a Rigidbody on one side, and their messages also reach
        /// disabled behaviours.
        /// </summary>
        static void Contact(GameObject a, GameObject b, string message)
        {
            Send(a, message, b.GetComponent<Collider>());
            Send(b, message, a.GetComponent<Collider>());
        }
        static void Send(GameObject g, string message, object arg)
        {
            foreach (var b in Behaviours(g)) Call(b, message, arg);
        }

        /// <summary>Runs one frame; true when a scene was loaded at its end.</summary>
        public static bool Frame()
        {
            // Game time advances by exactly step each frame, and FixedUpdate runs once per frame.
            // In Unity, frame length varies and FixedUpdate runs as many times as its fixed
            // timestep fits into the elapsed time, possibly none in a given frame.
            time = frame * (double)step;
            foreach (var b in Behaviours()) if (!b.started) { b.started = true; Call(b, "Start", null); }

            foreach (var b in Behaviours()) Call(b, "FixedUpdate", null);
            foreach (var rb in Active().SelectMany(g => g.components).OfType<Rigidbody>().ToList()) rb.Step();
            foreach (var (a, b) in touching.ToList())
                if (a.activeInHierarchy && b.activeInHierarchy) Contact(a, b, "OnTriggerStay");

            foreach (var b in Behaviours()) Call(b, "Update", null);

            // Coroutines keep running while their owner's GameObject is inactive, since only a
            // destroyed owner ends them. Unity stops all of a behaviour's coroutines when its
            // GameObject is deactivated.
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || c.frame == frame || time < c.until - 1e-6) continue;
                Advance(c);
            }

            drawn.Clear();
            foreach (var b in Behaviours()) Call(b, "OnGUI", null);
            click = null;

            DestroyDue();
            bool loaded = sceneToLoad >= 0;
            if (loaded)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                foreach (var g in objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) Kill(g);
                activeScene = index;
                scenes[index].build();
                // What the new scene's Awake destroys is gone before its first frame.
                DestroyDue();
            }

            down.Clear();
            foreach (var k in pressed) held.Remove(k);
            pressed.Clear();
            frame++;
            return loaded;
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g) Kill(g); else if (!(d.obj is null)) RemoveComponent((Component)d.obj);
            }
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

        static List<MonoBehaviour> Behaviours(GameObject only = null) =>
            (only == null ? Active() : Active().Where(g => g == only)).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));

        /// <summary>Calls Awake once on each behaviour of the object and its children that is now active.</summary>
        internal static void Wake(GameObject g)
        {
            if (g.IsAsset) return;
            foreach (var o in Tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    Invoke(b, Method(b.GetType(), "Awake"), null);
                }
        }

        /// <summary>Runs a method by name on an active, enabled behaviour; returns what it returns.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return null;
            return Invoke(b, Method(b.GetType(), name), arg);
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object arg)
        {
            if (m == null) return null;
            try { return m.Invoke(m.IsStatic ? null : b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
        }

        static void Fail(System.Exception e)
        {
            errors.Add(e);
            System.Console.WriteLine($"{e.GetType().Name}: {e.Message}");
        }

        static MethodInfo Method(System.Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (System.Exception e) { Fail(e); more = false; }
            if (!more || c.owner.destroyed) { coroutines.Remove(c); return; }
            c.frame = frame;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        static void Kill(GameObject g)
        {
            foreach (var o in Tree(g).ToList())
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
            g.transform.parent = null;
            Forget();
        }

        static void RemoveComponent(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            Forget();
        }

        static void Forget()
        {
            coroutines.RemoveAll(c => c.owner.destroyed);
            touching.RemoveAll(p => p.a.destroyed || p.b.destroyed);
        }

        /// <summary>A copy with its children and components, fields copied, then woken like a new object.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in Fields(c.GetType()))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            if (copy.activeSelf) Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            if (!src.activeSelf) g.SetActive(false);
            g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)System.Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                // Every instance field is copied, private and non-serialized ones included.
                // Unity's Instantiate copies only serialized fields and leaves the rest at the
                // values a new instance gets.
                foreach (var f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static IEnumerable<FieldInfo> Fields(System.Type type)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }
}
