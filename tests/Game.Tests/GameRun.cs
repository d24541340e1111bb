using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The shared test harness: one run of the program through the host, in process.
    /// Start() ends any earlier run (every engine object destroyed, the game's static state back to
    /// its first values), points HOME and GAME_HOME at a fresh temporary folder holding Documents/,
    /// and loads TestMain through Host.HostRunner. Commands go through Do("click ...") as typed
    /// at the host; Output holds what the host printed.
    ///
    ///     using (var run = GameRun.ToTitle())
    ///     {
    ///         run.Do("click " + run.PathOf(run.Title.transform.Find("...").gameObject));
    ///         Assert.True(run.Quit);
    ///     }
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        private static Dictionary<FieldInfo, object> firstValues;

        private readonly string oldHome;
        private readonly string oldGameHome;

        public Host.HostRunner Host { get; private set; }

        public StringWriter Output { get; private set; }

        /// <summary>The temporary home folder (HOME and GAME_HOME); saves go under Documents/.</summary>
        public string Home { get; private set; }

        public string Documents
        {
            get { return Path.Combine(Home, "Documents"); }
        }

        /// <summary>False once a command ended the run (quit or Application.Quit).</summary>
        public bool Running { get; private set; }

        /// <summary>True when the program asked to end (Application.Quit).</summary>
        public bool Quit
        {
            get { return Application.isQuitRequested; }
        }

        private GameRun(string home)
        {
            oldHome = Environment.GetEnvironmentVariable("HOME");
            oldGameHome = Environment.GetEnvironmentVariable("GAME_HOME");
            Home = home ?? Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("GAME_HOME", Home);
            Output = new StringWriter();
            Host = new Host.HostRunner(Output);
            Running = true;
        }

        /// <summary>
        /// Resets everything and starts the program (TestMain loaded, one frame run). Pass the
        /// Home of an earlier run to keep its saves.
        /// </summary>
        public static GameRun Start(string home = null)
        {
            Reset();
            var run = new GameRun(home);
            run.Host.Start();
            return run;
        }

        /// <summary>Starts the program and runs frames until the title screen is up and initialized.</summary>
        public static GameRun ToTitle(string home = null)
        {
            var run = Start(home);
            run.WaitFor(() => run.FindTitle() != null, 30f);
            // The title's Initialize runs with the scene change; give it a few frames to settle.
            run.Frames(5);
            return run;
        }

        /// <summary>The title screen's controller, when it is shown.</summary>
        public CaltaDex.UI.TitleController Title
        {
            get { return FindTitle(); }
        }

        private CaltaDex.UI.TitleController FindTitle()
        {
            var title = Object.FindObjectOfType<CaltaDex.UI.TitleController>();
            return title != null && title.gameObject.activeInHierarchy ? title : null;
        }

        /// <summary>One host command (as typed at the host); false once the run has ended.</summary>
        public bool Do(string command)
        {
            if (!Running)
            {
                return false;
            }
            Running = Host.Execute(command);
            return Running;
        }

        /// <summary>Several host commands, one a line.</summary>
        public bool DoAll(params string[] commands)
        {
            foreach (var c in commands)
            {
                if (!Do(c))
                {
                    return false;
                }
            }
            return true;
        }

        public void Frames(int n)
        {
            Do("frames " + n);
        }

        public void Wait(float seconds)
        {
            Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>Runs frames until the condition holds (false when it did not within maxSeconds).</summary>
        public bool WaitFor(Func<bool> condition, float maxSeconds = 30f)
        {
            int frames = (int)Math.Ceiling(maxSeconds / EngineLoop.FrameTime);
            for (int i = 0; i < frames; i++)
            {
                if (condition())
                {
                    return true;
                }
                if (!Running || Application.isQuitRequested)
                {
                    return condition();
                }
                EngineLoop.RunFrame();
            }
            return condition();
        }

        /// <summary>The object at a host path ("Canvas/TitleController/..."), inactive ones too; null when none.</summary>
        public GameObject Find(string path)
        {
            string why;
            return global::Host.HostRunner.Resolve(path, out why);
        }

        /// <summary>The first active object of that type.</summary>
        public T Find<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }

        /// <summary>The host path of an object (root name first), for Do("click " + PathOf(x)).</summary>
        public string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (var t = go.transform; t != null; t = t.parent)
            {
                names.Add(t.gameObject.name);
            }
            names.Reverse();
            return string.Join("/", names);
        }

        public string PathOf(Component c)
        {
            return PathOf(c.gameObject);
        }

        /// <summary>Clicks the object through the host (pointer enter, down, up, click, one frame).</summary>
        public bool Click(GameObject go)
        {
            return Do("click " + PathOf(go));
        }

        public bool Click(Component c)
        {
            return Click(c.gameObject);
        }

        /// <summary>What the host's tree command prints (the whole scene, or below PATH).</summary>
        public string Tree(string path = null)
        {
            int at = Output.GetStringBuilder().Length;
            Do(path == null ? "tree" : "tree " + path);
            return Output.ToString().Substring(at);
        }

        /// <summary>Ends the run: engine and game state reset, HOME and GAME_HOME as before.</summary>
        public void Dispose()
        {
            Reset();
            Environment.SetEnvironmentVariable("HOME", oldHome);
            Environment.SetEnvironmentVariable("GAME_HOME", oldGameHome);
        }

        /// <summary>
        /// Destroys every engine object and puts the game's static fields back to their first
        /// values: immutable values (numbers, strings, enums) as before any test ran, other fields to
        /// default, then the static constructor again (for classes with no readonly statics; a
        /// readonly static object of the game has its fields renewed in place).
        /// </summary>
        public static void Reset()
        {
            EngineLoop.Reset();
            TakeFirstValues();
            var gameAsm = typeof(CaltaDex.GameManager).Assembly;
            foreach (var t in GameTypes(gameAsm))
            {
                try
                {
                    bool hasReadonly = false;
                    foreach (var f in StaticFields(t))
                    {
                        if (f.IsInitOnly)
                        {
                            hasReadonly = true;
                            var v = f.GetValue(null);
                            if (v != null && v.GetType().Assembly == gameAsm && !v.GetType().IsValueType && !(v is Object))
                            {
                                Renew(v);
                            }
                            continue;
                        }
                        object first;
                        f.SetValue(null, firstValues.TryGetValue(f, out first) ? first : Default(f.FieldType));
                    }
                    if (!hasReadonly && t.TypeInitializer != null)
                    {
                        RunStaticConstructor(t);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameRun.Reset: " + t.FullName + ": " + e.Message);
                }
            }
        }

        /// <summary>The game's immutable static values as they are before any test runs.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void TakeFirstValues()
        {
            if (firstValues != null)
            {
                return;
            }
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (var t in GameTypes(typeof(CaltaDex.GameManager).Assembly))
            {
                foreach (var f in StaticFields(t))
                {
                    if (!f.IsInitOnly && IsImmutable(f.FieldType))
                    {
                        try
                        {
                            firstValues[f] = f.GetValue(null);
                        }
                        catch (Exception)
                        {
                            // A type whose static constructor fails keeps its state.
                        }
                    }
                }
            }
        }

        // Reflection no longer runs a type initializer twice: call it from a small dynamic method.
        private static void RunStaticConstructor(Type t)
        {
            var method = new System.Reflection.Emit.DynamicMethod("cctor_" + t.Name, null, Type.EmptyTypes, t.Module, true);
            var il = method.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }

        private static List<Type> GameTypes(Assembly asm)
        {
            Type[] all;
            try
            {
                all = asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                all = e.Types.Where(t => t != null).ToArray();
            }
            return all.Where(t => !t.IsGenericTypeDefinition && !t.ContainsGenericParameters && t.Name.IndexOf('<') < 0
                && t.GetCustomAttribute<System.Runtime.CompilerServices.CompilerGeneratedAttribute>() == null).ToList();
        }

        private static IEnumerable<FieldInfo> StaticFields(Type t)
        {
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => !f.IsLiteral);
        }

        private static bool IsImmutable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
        }

        private static object Default(Type t)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        // Copies the instance fields of a freshly made object of the same class into v.
        private static void Renew(object v)
        {
            var type = v.GetType();
            object fresh;
            try
            {
                fresh = Activator.CreateInstance(type, true);
            }
            catch (Exception)
            {
                return;
            }
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(v, f.GetValue(fresh));
                }
            }
        }
    }
}
