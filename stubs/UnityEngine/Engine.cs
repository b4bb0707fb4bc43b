// Stand-in for the Unity engine: the player loop, the scene registry, the typed input device and the screen dump of `show`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        // Scene builders by build index, registered by the program that plays the game.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, int frame)> destroyQueue = new List<(Object, int)>();
        internal static readonly List<(Rect, Color)> drawn = new List<(Rect, Color)>();
        internal static int frame;
        internal static int? pendingScene;
        internal static bool quitting;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static int Frames(float seconds) => (int)Math.Ceiling(seconds / Time.deltaTime - 1e-3);

        // Keeps the object outside any scene: never updated, never found.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        // Components are made without calling a constructor that takes parameters.
        internal static Component Add(Type t, GameObject go)
        {
            var c = (Component)(t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t));
            c.go = go;
            go.components.Add(c);
            if (c is Behaviour b)
            {
                b.enabled = true;
            }
            if (c is MonoBehaviour m)
            {
                behaviours.Add(m);
            }
            return c;
        }

        // Clones the tree with its components and public fields, pointing references inside the tree at their copies.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject Copy(GameObject o, Transform parent)
            {
                var c = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
                c.transform.parent = parent;
                c.transform.localPosition = o.transform.localPosition;
                c.transform.localRotation = o.transform.localRotation;
                map[o] = c;
                map[o.transform] = c.transform;
                foreach (var comp in o.components)
                {
                    pairs.Add((comp, Add(comp.GetType(), c)));
                    map[comp] = pairs[^1].to;
                }
                foreach (var child in o.transform.children)
                {
                    Copy(child.gameObject, c.transform);
                }
                return c;
            }
            var root = Copy(original, null);
            root.name += "(Clone)";
            // The root is always switched on here, while Unity's Instantiate keeps the original's
            // active state, so a clone of an inactive prefab starts inactive there.
            root.active = true;
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            foreach (var (from, to) in pairs)
            {
                // Only public instance fields are copied, and a value outside the cloned tree, a
                // list or array included, is shared by reference; Unity also copies private
                // [SerializeField] fields and gives each clone its own serialized lists.
                foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var v = f.GetValue(from);
                    f.SetValue(to, v != null && map.TryGetValue(v, out var copy) ? copy : v);
                }
            }
            foreach (var (_, to) in pairs.Where(p => p.to.go.live))
            {
                Call(to, "Awake");
                if (to is Behaviour { enabled: true })
                {
                    Call(to, "OnEnable");
                }
            }
            return root;
        }

        // Calls the message if the behaviour has it; an exception is printed and the frame goes on.
        internal static void Call(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var m))
            {
                messages[key] = m = c is MonoBehaviour ? key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            }
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Send(GameObject go, string message, object arg = null)
        {
            foreach (var c in go.components.ToList())
            {
                Call(c, message, arg);
            }
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                }
                else
                {
                    c.resume = frame + (c.routine.Current is WaitForSeconds w ? Math.Max(1, Frames(w.seconds)) : 1);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                c.done = true;
            }
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.live;

        // SetActive turned the tree under go on or off: on, its live behaviours get OnEnable; off, their coroutines stop.
        internal static void Activated(GameObject go)
        {
            static bool Under(GameObject o, GameObject top) => ReferenceEquals(o, top) || o.transform.parent != null && Under(o.transform.parent.gameObject, top);
            if (go.live)
            {
                foreach (var b in behaviours.ToList().Where(b => Live(b) && Under(b.go, go)))
                {
                    Call(b, "OnEnable");
                }
            }
            else
            {
                // Turning a tree off sends no OnDisable here, unlike Unity; it only stops the
                // tree's coroutines.
                foreach (var c in coroutines.Where(c => Under(c.owner.go, go)))
                {
                    c.done = true;
                }
            }
        }

        // Sends the message to every started, live behaviour, in creation order.
        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToList().Where(b => b.started && Live(b)))
            {
                Call(b, message);
            }
        }

        // One frame of 0.02 s: Start, Update, coroutines, physics, OnGUI; then Destroy and LoadScene take effect.
        static void Frame()
        {
            if (quitting)
            {
                return;
            }
            foreach (var b in behaviours.ToList().Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            Broadcast("Update");
            foreach (var c in coroutines.ToList().Where(c => !c.done && c.resume <= frame))
            {
                if (c.owner.destroyed || !c.owner.go.live)
                {
                    c.done = true;
                }
                else
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
            // Physics steps after Update and coroutines here, whereas Unity runs its physics step
            // before Update.
            Physics.Simulate();
            drawn.Clear();
            // OnGUI runs once a frame here; Unity can call it several times a frame, once per GUI
            // event.
            Broadcast("OnGUI");
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (var d in destroyQueue.Where(d => d.frame <= frame).ToList())
            {
                destroyQueue.Remove(d);
                Kill(d.obj);
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            frame++;
            if (pendingScene is int i)
            {
                Load(i);
            }
        }

        static void Kill(Object o)
        {
            // Destroying sends no OnDisable or OnDestroy here, unlike Unity.
            o.destroyed = true;
            if (o is Component c)
            {
                c.go.components.Remove(c);
            }
            if (o is GameObject g)
            {
                g.transform.parent = null;
                g.components.ForEach(k => k.destroyed = true);
                g.transform.children.ToList().ForEach(t => Kill(t.gameObject));
            }
        }

        // Ends the current scene's objects and builds scene i.
        static void Load(int i)
        {
            pendingScene = null;
            // Scene objects are marked destroyed without OnDisable or OnDestroy, which Unity sends
            // when a scene unloads.
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics.Reset();
            scenes[i]();
        }

        static void Mouse(int button, bool down)
        {
            Input.buttons[button] = down;
            (down ? Input.pressed : Input.released)[button] = true;
            Frame();
            Input.pressed[button] = Input.released[button] = false;
        }

        // Plays typed commands, one a line, until the input runs out or the game quits.
        public static void Run(TextReader input)
        {
            quitting = false;
            Input.Reset();
            if (pendingScene is int i)
            {
                Load(i);
            }
            for (string line; !quitting && (line = input.ReadLine()) != null;)
            {
                var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float N(int k) => float.Parse(w[k], CultureInfo.InvariantCulture);
                void Point() => Input.mousePosition = new Vector3(N(1), N(2), 0);
                try
                {
                    switch (w.FirstOrDefault())
                    {
                        case null:
                            break;
                        case "wait":
                            for (int n = Frames(N(1)); n > 0; n--)
                            {
                                Frame();
                            }
                            break;
                        case "move":
                            Point();
                            Frame();
                            break;
                        case "down":
                        case "up":
                            Point();
                            Mouse(0, w[0] == "down");
                            break;
                        case "click":
                        case "shiftclick":
                        case "rclick":
                            Point();
                            if (w[0] == "shiftclick")
                            {
                                Input.held.Add(KeyCode.LeftShift);
                            }
                            Mouse(w[0] == "rclick" ? 1 : 0, true);
                            Mouse(w[0] == "rclick" ? 1 : 0, false);
                            Input.held.Remove(KeyCode.LeftShift);
                            break;
                        case "key":
                            var keys = w[1..^1].Select(Enum.Parse<KeyCode>).ToList();
                            keys.ForEach(k => Input.held.Add(k));
                            keys.ForEach(k => Input.down.Add(k));
                            for (int n = Math.Max(1, Frames(N(w.Length - 1))); n > 0; n--)
                            {
                                Frame();
                                Input.down.Clear();
                            }
                            keys.ForEach(k => Input.held.Remove(k));
                            break;
                        case "scroll":
                            Input.mouseScrollDelta = new Vector2(0, N(1));
                            Frame();
                            Input.mouseScrollDelta = default;
                            break;
                        case "press":
                            var button = GameObject.Find(string.Join(' ', w[1..]))?.GetComponent<UI.Button>();
                            if (button is null)
                            {
                                Console.WriteLine("no active button " + string.Join(' ', w[1..]));
                            }
                            button?.onClick.Invoke();
                            Frame();
                            break;
                        case "show":
                            Show();
                            break;
                        default:
                            Console.WriteLine("unknown command: " + line);
                            break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
        }

        // Each active object's path and position, each Text's text, each rectangle GUI drew in the last frame.
        static void Show()
        {
            foreach (var o in objects.Where(o => o.live))
            {
                Console.WriteLine(Path(o.transform) + " " + o.transform.position);
                var text = o.GetComponent<UI.Text>();
                if (text is not null)
                {
                    Console.WriteLine("  text: " + text.text);
                }
            }
            foreach (var (rect, color) in drawn)
            {
                Console.WriteLine("rect " + rect + " " + color);
            }
        }

        static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }

    /// <summary>
    /// Only these keys exist here; Unity's KeyCode has many more, and typing another name makes
    /// Enum.Parse throw.
    /// </summary>
    public enum KeyCode { W, A, S, D, Q, E, R, F, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly bool[] buttons = new bool[3], pressed = new bool[3], released = new bool[3];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => pressed[button];
        public static bool GetMouseButtonUp(int button) => released[button];

        internal static void Reset()
        {
            mousePosition = default;
            mouseScrollDelta = default;
            held.Clear();
            down.Clear();
            Array.Clear(buttons);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s here; Unity reports the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 × 1080 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        /// <summary>
        /// Here Quit only sets a flag, so later frames do nothing and Run stops reading input,
        /// instead of closing the application as Unity does.
        /// </summary>
        public static void Quit() => Engine.quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>
        /// Only the rectangle and current GUI.color are recorded for show; the image is ignored,
        /// where Unity draws it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture2D image) => Engine.drawn.Add((position, color));
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        readonly int width;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        /// <summary>
        /// Does nothing here; Unity uploads the set pixels to the graphics card.
        /// </summary>
        public void Apply() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(call => call());
        }
    }
}
