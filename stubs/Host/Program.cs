// Stand-in for the engine's player (host, not engine API): makes the root objects of the engine
// scenes, loads TestMain, runs frames and carries out commands read from standard input or a file:
// frames N, wait S, tree [PATH], click PATH, drag PATH TARGET, key KEYCODE, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = Console.In;
            if (args.Length > 0)
            {
                if (!File.Exists(args[0]))
                {
                    Console.Error.WriteLine("host: no command file " + args[0]);
                    return 1;
                }
                input = new StreamReader(args[0], Encoding.UTF8);
            }
            var runner = new HostRunner(Console.Out);
            runner.Start();
            runner.Run(input);
            return 0;
        }
    }

    /// <summary>
    /// The root objects the host makes when an engine scene loads: for each scene, objects by name
    /// with the component types (looked up by name, so the host builds before they exist).
    /// </summary>
    public static class HostScenes
    {
        // ---------------------------------------------------------------------------------------
        // SCENE ROOTS. Each entry: object name, then component type names (simple or full names,
        // searched in the loaded assemblies: Engine, Game). A type not written yet is left out
        // with a note on standard error. Only the objects the code finds by name or type belong
        // here; the rest comes from views.
        // TestMain: the game's start class CaltaDex.GameManager sits on "TestMain" together with
        // LoadDatabase and LoadDataBase_GuildMaster (DataBaseHolder(_GuildMaster).Setup find them there);
        // "ResourceManager" and "Canvas" are found by name everywhere. "DebugMenu" holds the debug
        // objects of that scene (script checker, scene-jump menu), from the view "Prefabs/UI/DebugMenu".
        // DungeonSearch: the map screen is one object holding the map, the party marker with its
        // camera and the screen's canvas, so it comes from the view "Prefabs/UI/MapResearchController"
        // (an entry whose second element is "@" + a Resources path is that view, named as the entry).
        // Battle: the battle screen is one object (BattleController with its canvas, field and
        // effect parents), from the view "Prefabs/UI/BattleController"; BattleManager (the battle
        // state machine, a SingletonMonoBehaviour) is found by type.
        // ---------------------------------------------------------------------------------------
        public static readonly Dictionary<string, string[][]> Roots = new Dictionary<string, string[][]>
        {
            {
                "TestMain", new[]
                {
                    new[] { "Main Camera", "UnityEngine.Camera" },
                    new[] { "EventSystem", "UnityEngine.EventSystems.EventSystem" },
                    new[] { "ResourceManager", "ResourceManager" },
                    new[] { "Canvas", "UnityEngine.Canvas", "UnityEngine.UI.CanvasScaler", "UnityEngine.UI.GraphicRaycaster" },
                    new[] { "TestMain", "CaltaDex.LoadDatabase", "LoadDataBase_GuildMaster", "CaltaDex.GameManager" },
                    new[] { "DebugMenu", "@Prefabs/UI/DebugMenu" },
                }
            },
            {
                "DungeonSearch", new[]
                {
                    new[] { "EventSystem", "UnityEngine.EventSystems.EventSystem" },
                    new[] { "ResourceManager", "ResourceManager" },
                    new[] { "MapResearchController", "@Prefabs/UI/MapResearchController" },
                }
            },
            {
                "Battle", new[]
                {
                    new[] { "Main Camera", "UnityEngine.Camera" },
                    new[] { "EventSystem", "UnityEngine.EventSystems.EventSystem" },
                    new[] { "ResourceManager", "ResourceManager" },
                    new[] { "Canvas", "UnityEngine.Canvas", "UnityEngine.UI.CanvasScaler", "UnityEngine.UI.GraphicRaycaster" },
                    new[] { "BattleManager", "GuildMaster.BattleManager" },
                    new[] { "BattleController", "@Prefabs/UI/BattleController" },
                }
            },
        };

        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        /// <summary>The SceneBuilder hook: makes the named scene's roots.</summary>
        public static void Build(string scene)
        {
            string[][] roots;
            if (!Roots.TryGetValue(scene, out roots))
            {
                Console.Error.WriteLine("host: scene " + scene + " has no roots defined; it is empty");
                return;
            }
            foreach (var entry in roots)
            {
                if (entry.Length == 2 && entry[1].StartsWith("@"))
                {
                    var view = Resources.Load<GameObject>(entry[1].Substring(1));
                    if (view == null)
                    {
                        Console.Error.WriteLine("host: no view " + entry[1].Substring(1) + "; " + entry[0] + " is not made");
                        continue;
                    }
                    UnityEngine.Object.Instantiate(view).name = entry[0];
                    continue;
                }
                var go = new GameObject(entry[0]);
                if (entry[0] == "Main Camera")
                {
                    go.tag = "MainCamera";
                }
                for (int i = 1; i < entry.Length; i++)
                {
                    var type = FindType(entry[i]);
                    if (type == null)
                    {
                        Console.Error.WriteLine("host: type " + entry[i] + " not found; " + entry[0] + " is made without it");
                        continue;
                    }
                    go.AddComponent(type);
                }
            }
        }

        public static Type FindType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found))
            {
                return found;
            }
            LoadGameAssembly();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var t in types)
                {
                    if ((t.FullName == name || (name.IndexOf('.') < 0 && t.Name == name && !t.IsNested)) && typeof(Component).IsAssignableFrom(t))
                    {
                        typeCache[name] = t;
                        return t;
                    }
                }
            }
            return null;
        }

        private static bool gameLoaded;

        private static void LoadGameAssembly()
        {
            if (gameLoaded)
            {
                return;
            }
            gameLoaded = true;
            try
            {
                Assembly.Load(new AssemblyName("Game"));
            }
            catch (Exception)
            {
                // No game assembly: only engine types can be found.
            }
        }
    }

    /// <summary>Carries out host commands against the running engine stand-in.</summary>
    public sealed class HostRunner
    {
        private readonly TextWriter output;
        private GameObject hovered;

        public HostRunner(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>Sets the scene hook, makes $HOME/Documents if missing, loads TestMain (one frame).</summary>
        public void Start(string scene = "TestMain")
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            if (!string.IsNullOrEmpty(home))
            {
                Directory.CreateDirectory(Path.Combine(home, "Documents"));
            }
            SceneManager.SceneBuilder = HostScenes.Build;
            SceneManager.LoadScene(scene);
            EngineLoop.RunFrame();
        }

        /// <summary>Runs commands until quit, Application.Quit() or the end of input.</summary>
        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!Execute(line))
                {
                    break;
                }
            }
            output.Flush();
        }

        /// <summary>One command; false when the run ends.</summary>
        public bool Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string cmd = words[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "quit":
                        return false;
                    case "frames":
                        Frames(line, words);
                        break;
                    case "wait":
                        Wait(line, words);
                        break;
                    case "tree":
                        Tree(line, words.Length > 1 ? line.Substring(line.IndexOf(' ')).Trim() : null);
                        break;
                    case "click":
                        if (words.Length != 2)
                        {
                            Say(line, "usage: click PATH");
                            break;
                        }
                        Click(line, words[1]);
                        break;
                    case "drag":
                        if (words.Length != 3)
                        {
                            Say(line, "usage: drag PATH TARGET");
                            break;
                        }
                        Drag(line, words[1], words[2]);
                        break;
                    case "key":
                        if (words.Length != 2)
                        {
                            Say(line, "usage: key KEYCODE");
                            break;
                        }
                        Key(line, words[1]);
                        break;
                    default:
                        Say(line, "unknown command (frames N, wait S, tree [PATH], click PATH, drag PATH TARGET, key KEYCODE, quit)");
                        break;
                }
            }
            catch (Exception e)
            {
                Say(line, "failed: " + e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
            return !Application.isQuitRequested;
        }

        private void Say(string command, string message)
        {
            output.WriteLine(command + ": " + message);
        }

        // ---- frames and time ----

        private void Frames(string line, string[] words)
        {
            int n;
            if (words.Length != 2 || !int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out n) || n < 0)
            {
                Say(line, "usage: frames N (N a whole number, 0 or more)");
                return;
            }
            for (int i = 0; i < n && !Application.isQuitRequested; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        private void Wait(string line, string[] words)
        {
            float s;
            if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0f)
            {
                Say(line, "usage: wait S (seconds, 0 or more)");
                return;
            }
            int frames = (int)Math.Ceiling(s / EngineLoop.FrameTime - 1e-6);
            for (int i = 0; i < frames && !Application.isQuitRequested; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        // ---- key ----

        private void Key(string line, string name)
        {
            KeyCode key;
            if (!Enum.TryParse(name, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
            {
                Say(line, "no key code " + name);
                return;
            }
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2)
            {
                // A mouse button pressed with the pointer over nothing.
                int button = key - KeyCode.Mouse0;
                SetHovered(null);
                Input.PressMouseButton(button);
            }
            else
            {
                Input.PressKey(key);
            }
            EngineLoop.RunFrame();
        }

        // ---- tree ----

        private void Tree(string line, string path)
        {
            if (path == null)
            {
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    if (root != null && root.activeSelf)
                    {
                        PrintTree(root.transform, 0);
                    }
                }
                return;
            }
            string why;
            var go = Resolve(path, out why);
            if (go == null)
            {
                Say(line, why);
                return;
            }
            if (!go.activeInHierarchy)
            {
                Say(line, InactiveReason(go));
                return;
            }
            PrintTree(go.transform, 0);
        }

        private void PrintTree(Transform t, int depth)
        {
            var sb = new StringBuilder();
            sb.Append(' ', depth * 2);
            sb.Append(t.gameObject.name);
            foreach (var img in t.GetComponents<Image>())
            {
                sb.Append("  [image: ");
                sb.Append(img.sprite != null ? img.sprite.name : "none");
                sb.Append(']');
            }
            foreach (var text in t.GetComponents<TMP_Text>())
            {
                sb.Append("  \"");
                sb.Append((text.text ?? string.Empty).Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n").Replace("\"", "\\\""));
                sb.Append('"');
            }
            output.WriteLine(sb.ToString());
            foreach (Transform child in t)
            {
                if (child != null && child.gameObject.activeSelf)
                {
                    PrintTree(child, depth + 1);
                }
            }
        }

        // ---- paths ----

        /// <summary>
        /// "a/b/c" from a root named a (a leading "/" is allowed); when no root has that name, the
        /// first object anywhere named a. Inactive objects are found too, so the caller can say so.
        /// Of several objects on the same path, an active one is taken first; a segment "name[n]"
        /// takes the n-th child of that name (from 0).
        /// </summary>
        public static GameObject Resolve(string path, out string why)
        {
            why = null;
            string p = path.Trim().Trim('/');
            if (p.Length == 0)
            {
                why = "empty path";
                return null;
            }
            int slash = p.IndexOf('/');
            string first = slash < 0 ? p : p.Substring(0, slash);
            string rest = slash < 0 ? null : p.Substring(slash + 1);
            var roots = SceneManager.GetActiveScene().GetRootGameObjects().Where(r => r != null).ToList();

            var candidates = new List<GameObject>();
            foreach (var r in roots.Where(r => r.name == first))
            {
                candidates.AddRange(FindAll(r.transform, rest));
            }
            if (candidates.Count == 0)
            {
                foreach (var r in roots)
                {
                    foreach (var t in Descendants(r.transform).Where(d => d.gameObject.name == first))
                    {
                        candidates.AddRange(FindAll(t, rest));
                    }
                }
            }
            if (candidates.Count > 0)
            {
                return candidates.FirstOrDefault(c => c.activeInHierarchy) ?? candidates[0];
            }
            why = "no object at " + path + MissingPart(roots, first, rest);
            return null;
        }

        // Says how far the path got from a root of that name.
        private static string MissingPart(List<GameObject> roots, string first, string rest)
        {
            var root = roots.FirstOrDefault(r => r.name == first);
            if (root == null || rest == null)
            {
                return " (no object named " + first + ")";
            }
            var parts = rest.Split('/');
            var cur = root.transform;
            string done = first;
            foreach (var part in parts)
            {
                var next = cur.Find(part);
                if (next == null)
                {
                    return " (" + done + " has no child " + part + ")";
                }
                cur = next;
                done += "/" + part;
            }
            return string.Empty;
        }

        // Every object at the path below t (siblings may share a name), so an active one can be chosen.
        private static List<GameObject> FindAll(Transform t, string rest)
        {
            var found = new List<GameObject>();
            if (rest == null)
            {
                found.Add(t.gameObject);
                return found;
            }
            int slash = rest.IndexOf('/');
            string name = slash < 0 ? rest : rest.Substring(0, slash);
            string more = slash < 0 ? null : rest.Substring(slash + 1);
            // "name[n]": the n-th child (from 0) of that name, for lists of same-named objects.
            int nth = -1;
            int bracket = name.LastIndexOf('[');
            if (bracket > 0 && name.EndsWith("]") && int.TryParse(name.Substring(bracket + 1, name.Length - bracket - 2), out nth))
            {
                name = name.Substring(0, bracket);
            }
            int seen = 0;
            for (int i = 0; i < t.childCount; i++)
            {
                var c = t.GetChild(i);
                if (c.gameObject.name == name && (nth < 0 || seen++ == nth))
                {
                    found.AddRange(FindAll(c, more));
                }
            }
            return found;
        }

        private static IEnumerable<Transform> Descendants(Transform t)
        {
            yield return t;
            foreach (Transform c in t)
            {
                if (c == null)
                {
                    continue;
                }
                foreach (var d in Descendants(c))
                {
                    yield return d;
                }
            }
        }

        private static string PathOf(GameObject go)
        {
            var names = new List<string>();
            var t = go.transform;
            while (t != null)
            {
                names.Add(t.gameObject.name);
                t = t.parent;
            }
            names.Reverse();
            return string.Join("/", names);
        }

        private static string InactiveReason(GameObject go)
        {
            // The topmost object that is switched off.
            GameObject off = null;
            var t = go.transform;
            while (t != null)
            {
                if (!t.gameObject.activeSelf)
                {
                    off = t.gameObject;
                }
                t = t.parent;
            }
            if (off == null || off == go)
            {
                return PathOf(go) + " is inactive";
            }
            return PathOf(go) + " is inactive (" + PathOf(off) + " is switched off)";
        }

        // ---- pointer ----

        /// <summary>Why the pointer can't reach the object (null when it can): inactive, a CanvasGroup that lets rays through, no graphic taking rays.</summary>
        private static string RaycastRefusal(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return InactiveReason(go);
            }
            var group = GroupWithout(go, g => g.blocksRaycasts);
            if (group != null)
            {
                return "the CanvasGroup on " + PathOf(group) + " has blocksRaycasts off";
            }
            var graphics = go.GetComponents<Graphic>();
            if (graphics.Length > 0 && !graphics.Any(g => g.enabled && g.raycastTarget))
            {
                return PathOf(go) + " takes no pointer (its graphic has raycastTarget off or is disabled)";
            }
            return null;
        }

        /// <summary>
        /// The object of the first enabled CanvasGroup, from go up to the first that ignores its
        /// parents, that lacks the setting (null when none does).
        /// </summary>
        private static GameObject GroupWithout(GameObject go, Func<CanvasGroup, bool> setting)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled)
                    {
                        continue;
                    }
                    if (!setting(g))
                    {
                        return t.gameObject;
                    }
                    stop |= g.ignoreParentGroups;
                }
                if (stop)
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>Why a click is not taken (null when it is): a CanvasGroup or the Selectable there is not interactable.</summary>
        private static string InteractRefusal(GameObject go, GameObject clickHandler)
        {
            var group = GroupWithout(go, g => g.interactable);
            if (group != null)
            {
                return "not interactable (the CanvasGroup on " + PathOf(group) + " has interactable off)";
            }
            foreach (var owner in new[] { go, clickHandler })
            {
                if (owner == null)
                {
                    continue;
                }
                foreach (var s in owner.GetComponents<Selectable>())
                {
                    if (s.enabled && !s.interactable)
                    {
                        return "not interactable (" + s.GetType().Name + " on " + PathOf(owner) + " has interactable off)";
                    }
                }
            }
            return null;
        }

        private static PointerEventData NewPointer(GameObject at)
        {
            var data = new PointerEventData(EventSystem.current);
            data.button = PointerEventData.InputButton.Left;
            data.pointerId = -1;
            data.position = (Vector2)at.transform.position;
            return data;
        }

        // Pointer exit from the old object and its parents, enter into the new one and its
        // parents, stopping at the parent they share.
        private void HoverTo(GameObject target, PointerEventData data)
        {
            var old = hovered;
            if (old != null && old == target)
            {
                data.pointerEnter = target;
                return;
            }
            Transform common = null;
            if (old != null && target != null)
            {
                for (var a = old.transform; a != null && common == null; a = a.parent)
                {
                    for (var b = target.transform; b != null; b = b.parent)
                    {
                        if (a == b)
                        {
                            common = a;
                            break;
                        }
                    }
                }
            }
            if (old != null)
            {
                for (var t = old.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                }
            }
            SetHovered(target);
            data.pointerEnter = target;
            if (target != null)
            {
                for (var t = target.transform; t != null && t != common; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                }
            }
        }

        private void SetHovered(GameObject go)
        {
            if (go == null && hovered != null)
            {
                // Leaving a UI object for empty space.
                var data = new PointerEventData(EventSystem.current);
                for (var t = hovered.transform; t != null; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                }
            }
            hovered = go;
            if (EventSystem.current != null)
            {
                EventSystem.current.hoveredObject = go;
            }
        }

        /// <summary>Pointer enter, down, up and click on the object (through its handlers and Button.onClick), then one frame.</summary>
        public bool Click(string line, string path)
        {
            string why;
            var go = Resolve(path, out why);
            if (go == null)
            {
                Say(line, why);
                return false;
            }
            why = RaycastRefusal(go);
            var clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (why == null)
            {
                why = InteractRefusal(go, clickHandler);
            }
            if (why != null)
            {
                Say(line, "refused: " + why);
                return false;
            }
            var data = NewPointer(go);
            if (go.GetComponent<Collider2D>() != null && go.GetComponent<Graphic>() == null && Camera.main != null)
            {
                // A world object (no UI graphic): the pointer stands over it on the screen, so
                // code that reads Input.mousePosition through the camera finds it.
                Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            }
            Input.PressMouseButton(0);
            HoverTo(go, data);

            data.eligibleForClick = true;
            data.pressPosition = data.position;
            data.pointerClick = clickHandler;
            var press = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            if (press == null)
            {
                press = clickHandler;
            }
            data.pointerPress = press;
            data.rawPointerPress = go;
            data.clickCount = 1;
            data.clickTime = Time.unscaledTime;

            if (press != null)
            {
                ExecuteEvents.Execute(press, data, ExecuteEvents.pointerUpHandler);
            }
            if (clickHandler != null && data.eligibleForClick)
            {
                ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            EngineLoop.RunFrame();
            return true;
        }

        /// <summary>Begin-drag on the object, drag to TARGET, drop on TARGET, end-drag, then one frame.</summary>
        public bool Drag(string line, string path, string targetPath)
        {
            string why;
            var go = Resolve(path, out why);
            if (go == null)
            {
                Say(line, why);
                return false;
            }
            var target = Resolve(targetPath, out why);
            if (target == null)
            {
                Say(line, why);
                return false;
            }
            why = RaycastRefusal(go);
            if (why == null)
            {
                why = RaycastRefusal(target);
            }
            if (why != null)
            {
                Say(line, "refused: " + why);
                return false;
            }
            var dragged = ExecuteEvents.GetEventHandler<IDragHandler>(go);
            if (dragged == null)
            {
                Say(line, "refused: nothing on " + PathOf(go) + " or above it takes a drag");
                return false;
            }
            var data = NewPointer(go);
            Input.PressMouseButton(0);
            HoverTo(go, data);

            data.eligibleForClick = true;
            data.pressPosition = data.position;
            var press = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            if (press == null)
            {
                press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            }
            data.pointerPress = press;
            data.rawPointerPress = go;
            data.pointerDrag = dragged;
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.initializePotentialDrag);

            // The pointer moves over to the target: the drag begins on the way, so the target
            // is entered while dragging.
            Vector2 start = data.position;
            Vector2 end = (Vector2)target.transform.position;
            data.position = end;
            data.delta = new Vector2(end.x - start.x, end.y - start.y);
            data.eligibleForClick = false;
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.beginDragHandler);
            data.dragging = true;
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.dragHandler);
            HoverTo(target, data);

            // Release over the target.
            if (press != null)
            {
                ExecuteEvents.Execute(press, data, ExecuteEvents.pointerUpHandler);
            }
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dropHandler);
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            data.pointerDrag = null;
            data.pointerPress = null;
            EngineLoop.RunFrame();
            return true;
        }
    }
}
