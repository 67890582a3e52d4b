// Stand-in for the Unity engine (4.x API): the engine's own part, in one place. The host (the start
// program, or a test) registers the build list, loads a scene, runs frames one at a time, gives
// clicks, touches and keys, and reads the recorded screen and the printed lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>One GUI call of the last frame.</summary>
        public class Draw
        {
            public string kind, text;
            public Rect rect;
            public Matrix4x4 matrix;

            public override string ToString()
            {
                string s = string.Format("{0,-7} {1} at {2:0},{3:0} {4:0}x{5:0}", kind, text, rect.x, rect.y, rect.width, rect.height);
                double angle = Math.Atan2(matrix.m10, matrix.m00) * Mathf.Rad2Deg;
                double scaleY = Math.Sqrt(matrix.m01 * matrix.m01 + matrix.m11 * matrix.m11);
                if (Math.Abs(angle) > 0.05) s += string.Format(" rotated {0:0.#}", angle);
                if (Math.Abs(scaleY - 1) > 0.0005) s += string.Format(" scaled y {0:0.###}", scaleY);
                return s;
            }
        }

        /// <summary>The build list: each scene's name and the method that builds its objects.</summary>
        public static readonly List<(string name, Action build)> BuildList = new List<(string, Action)>();
        public static List<Draw> Draws = new List<Draw>();
        /// <summary>Every line printed since the world was made.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Raised by Reset, for the stand-ins that keep state of their own.</summary>
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int pendingLoad = -1;
        internal static Vector2? click;
        internal static Touch? touch;
        internal static HashSet<string> keysDown = new HashSet<string>();

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static HashSet<string> pendingKeys = new HashSet<string>();
        static Vector2? pendingClick, pendingTouch, pendingMove;
        static bool pendingRelease, building;

        /// <summary>A fresh world: no objects, no saved values, no scene loaded.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Destroy(g);
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            Screen.SetResolution(1280, 720, true);
            GUI.skin = new GUISkin();
            Social.Active = null;
            pendingLoad = -1;
            loads.Clear();
            coroutines.Clear();
            overlaps.Clear();
            Draws.Clear();
            Log.Clear();
            pendingKeys.Clear();
            keysDown.Clear();
            click = pendingClick = pendingTouch = pendingMove = null;
            touch = null;
            pendingRelease = false;
            Resetting?.Invoke();
        }

        // ---- the host's input, taken by the next frame; points have the GUI's top-left origin ----

        public static void Click(float x, float y) { pendingClick = new Vector2(x, y); }

        /// <summary>Clicks the centre of the last drawn button or toggle with that name; false when none.</summary>
        public static bool Click(string name)
        {
            var d = Draws.LastOrDefault(x => (x.kind == "button" && x.text == name)
                                             || (x.kind == "toggle" && x.text.StartsWith(name + " ")));
            if (d == null) return false;
            Click(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
            return true;
        }

        public static void Touch(float x, float y) { pendingTouch = new Vector2(x, Screen.height - y); }
        public static void Move(float x, float y) { pendingMove = new Vector2(x, Screen.height - y); }
        public static void Release() { pendingRelease = true; }
        public static void Key(string name) { pendingKeys.Add(name.ToLowerInvariant()); }

        public static void Load(string name) { Load(SceneIndex(name)); }

        /// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines, OnGUI, then loads.</summary>
        public static void Frame()
        {
            keysDown = pendingKeys;
            pendingKeys = new HashSet<string>();
            click = pendingClick;
            pendingClick = null;
            // The host gives at most one touch; in Unity several fingers on the screen make
            // several touches at once.
            StepTouch();

            foreach (var b in Behaviours())
                if (Live(b) && !b.started) { b.started = true; Send(b, "Start"); }
            // FixedUpdate and physics run exactly once per frame here, and not at all while
            // timeScale is 0; Unity runs them as often as whole fixed timesteps fit into the
            // elapsed game time, which can be none or several per frame.
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Physics();
            }
            SendAll("Update");
            foreach (var co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (!(co.waitingFor is AsyncOperation op && !op.isDone) && !Step(co)) coroutines.Remove(co);
            }
            Draws = new List<Draw>();
            foreach (var b in Behaviours())
            {
                GUI.changed = false;
                GUI.matrix = Matrix4x4.identity;
                // OnGUI is called once per behaviour per frame here; Unity calls it at least twice
                // a frame, for layout and for repaint, and once more per input event.
                if (Live(b)) Send(b, "OnGUI");
            }
            click = null;

            if (pendingLoad >= 0) Load(pendingLoad);
            foreach (var op in loads.ToArray())
            {
                // Progress climbs 0.3 a frame, from 0 to 0.3, 0.6 and then 0.9. The scene switches
                // on a later frame once allowSceneActivation is set, and at most one load finishes
                // per frame. In Unity, progress follows the actual loading.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    Load(op.level);
                    op.progress = 1;
                    op.isDone = true;
                    break;
                }
            }
        }

        /// <summary>The last frame's GUI calls, then the texts and lights of the live objects.</summary>
        public static string Printout()
        {
            var sb = new StringBuilder();
            foreach (var d in Draws) sb.AppendLine(d.ToString());
            foreach (var c in components.Where(c => c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled)))
            {
                string name = c.transform.parent == null ? c.name : c.transform.parent.name + "/" + c.name;
                if (c is GUIText gt) sb.AppendLine("text    " + name + ": " + gt.text);
                if (c is TextMesh tm) sb.AppendLine("text    " + name + ": " + tm.text);
                if (c is GUITexture tx) sb.AppendLine("overlay " + name + ": " + (tx.texture == null ? "(none)" : tx.texture.name));
                if (c is Renderer r) sb.AppendLine("render  " + name + ": " + (r.material == null ? "(none)" : r.material.name));
                if (c is Light l) sb.AppendLine("light   " + name + ": shadows " + l.shadows);
            }
            return sb.ToString();
        }

        // ---- the engine's side, for the stand-in's own classes ----

        internal static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        internal static void Record(string kind, Rect rect, string text)
        {
            Draws.Add(new Draw { kind = kind, rect = rect, text = text, matrix = GUI.matrix });
        }

        internal static int SceneIndex(string name)
        {
            int i = BuildList.FindIndex(s => s.name == name);
            if (i < 0) Print("ERROR: scene '" + name + "' is not in the build list");
            return i;
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = g;
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
            g.components.Add(c);
            components.Add(c);
            if (!building) AwakeNew();
            return c;
        }

        /// <summary>Sends Awake to every live active component that has not had it, oldest first.</summary>
        internal static void AwakeNew()
        {
            foreach (var c in components.ToArray())
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    if (c is MonoBehaviour) Send(c, "Awake");
                }
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) Destroy(child.gameObject);
                foreach (var c in g.components.ToArray()) Destroy(c);
                objects.Remove(g);
            }
            else components.Remove((Component)o);
            o.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        internal static Coroutine StartCoroutine(Coroutine co)
        {
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        /// <summary>The topmost body among t and its parents, or null.</summary>
        internal static Rigidbody RootBody(Transform t)
        {
            Rigidbody top = null;
            for (; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody rb && rb) top = rb;
            return top;
        }

        static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
                co.waitingFor = co.routine.Current;
                return true;
            }
            catch (Exception e)
            {
                Print("ERROR: " + e);
                return false;
            }
        }

        static void Load(int index)
        {
            if (index < 0 || index >= BuildList.Count) return;
            bool first = Application.loadedLevel < 0;
            foreach (var g in objects.ToArray())
            {
                var root = g.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.keep) Destroy(g);
            }
            pendingLoad = -1;
            loads.Clear();
            overlaps.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = BuildList[index].name;
            building = true;
            try { BuildList[index].build(); }
            finally { building = false; }
            AwakeNew();
            if (!first)
                foreach (var b in Behaviours())
                    if (b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnLevelWasLoaded", index);
        }

        static void StepTouch()
        {
            if (touch?.phase == TouchPhase.Ended) touch = null;
            var p = touch?.position ?? Vector2.zero;
            if (pendingTouch != null) touch = new Touch { phase = TouchPhase.Began, position = pendingTouch.Value };
            else if (touch == null) { pendingMove = null; pendingRelease = false; return; }
            else if (pendingMove != null) touch = new Touch { phase = TouchPhase.Moved, position = pendingMove.Value };
            else touch = new Touch { phase = pendingRelease ? TouchPhase.Ended : TouchPhase.Stationary, position = p };
            if (pendingTouch != null) pendingTouch = null;
            else if (pendingMove != null) pendingMove = null;
            else pendingRelease = false;
        }

        static MonoBehaviour[] Behaviours() { return components.OfType<MonoBehaviour>().ToArray(); }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void SendAll(string message)
        {
            foreach (var b in Behaviours())
                if (Live(b)) Send(b, message);
        }

        static void Send(Component c, string message, params object[] args)
        {
            var m = FindMethod(c.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Print("ERROR: " + c.GetType().Name + "." + message + ": " + e.InnerException); }
        }

        static void SendObject(Collider to, string message, object arg)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed) Send(b, message, arg);
        }

        /// <summary>Moves the root bodies, then sends the trigger and collision messages of the boxes.</summary>
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (var rb in components.OfType<Rigidbody>().ToArray())
            {
                if (!rb.gameObject.activeInHierarchy || RootBody(rb.transform) != rb) continue;
                rb.transform.position = rb.transform.position + rb.velocity * dt;
                rb.transform.rotation = Quaternion.Euler(rb.angularVelocity * (Mathf.Rad2Deg * dt)) * rb.transform.rotation;
            }
            var boxes = components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Rigidbody ra = RootBody(boxes[i].transform), rb = RootBody(boxes[j].transform);
                    // Any overlapping pair under different root bodies counts here, even with no
                    // Rigidbody on either; Unity sends trigger and collision messages only when at
                    // least one of the pair has a Rigidbody, so here a level's line and limit
                    // boxes also meet one another and the terrain.
                    if (ReferenceEquals(ra, rb) || !Overlap(boxes[i], boxes[j])) continue;
                    now.Add((boxes[i], boxes[j]));
                }
            foreach (var (a, b) in now)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    if (overlaps.Contains((a, b))) continue;
                    SendObject(a, "OnTriggerEnter", b);
                    SendObject(b, "OnTriggerEnter", a);
                }
                else
                {
                    // Solid boxes get only OnCollisionStay and OnCollisionExit and are not pushed
                    // apart; Unity sends OnCollisionEnter on first contact and keeps bodies from
                    // passing through each other.
                    SendObject(a, "OnCollisionStay", new Collision { transform = b.transform });
                    SendObject(b, "OnCollisionStay", new Collision { transform = a.transform });
                }
            }
            foreach (var (a, b) in overlaps)
            {
                if (now.Contains((a, b)) || !a || !b) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                SendObject(a, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)b : new Collision { transform = b.transform });
                SendObject(b, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)a : new Collision { transform = a.transform });
            }
            overlaps = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            // Boxes are compared along the world axes, ignoring rotation and scale, whereas
            // Unity's box colliders turn and scale with their object; faces that only touch do not
            // count as overlapping.
            Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2
                && Math.Abs(d.z) < (a.size.z + b.size.z) / 2;
        }
    }
}
