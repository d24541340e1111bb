using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GuildMaster;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The shared test harness: one run of the program through the host, in process.
    /// Start() ends any earlier run (every engine object destroyed, the game's static state back to
    /// its first values), points HOME and GAME_HOME at a fresh temporary folder holding Documents/,
    /// and loads TestMain through Host.HostRunner. Commands go through Do("click ...") as typed
    /// at the host; Output holds what the host printed. The ways in (ToTitle, ToStory, ToHub,
    /// NewGuild, ToDungeon, EnterFloorOne) and the look-ups (Shown, Shows, Text, Message, Notice, Settle,
    /// NextWeek, Hire, Resource, Gold) are shared by every test class.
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

        /// <summary>Every run's home lies under this folder, removed when the test process ends.</summary>
        private static readonly string HomeRoot = Path.Combine(Path.GetTempPath(), "gamerun-" + Environment.ProcessId);

        static GameRun()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                if (Directory.Exists(HomeRoot))
                {
                    Directory.Delete(HomeRoot, true);
                }
            };
        }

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
            Home = home ?? Path.Combine(HomeRoot, Guid.NewGuid().ToString("N"));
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
            // The same draws every run, so a test never depends on luck.
            UnityEngine.Random.InitState(1);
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

        /// <summary>
        /// Starts the program, clicks New game and the prologue through (its first choice) into the
        /// guild hub. noticesClosed: also waits until the hub's arrival notices have closed.
        /// </summary>
        public static GameRun ToHub(bool noticesClosed = false)
        {
            var run = ToTitle();
            run.Do("click Canvas/TitleController/ButtonObject/NewGame");
            for (int i = 0; i < 40 && run.Shown<GuildController>() == null; i++)
            {
                run.Wait(1f);
                if (run.Shown<GuildController>() != null)
                {
                    break;
                }
                run.Do(run.Shows("Canvas/SelectObject/selection")
                    ? "click Canvas/SelectObject/selection"
                    : "click Canvas/AdventureSceneController/ClickArea");
            }
            Assert.True(run.WaitFor(() => run.Shown<GuildController>() != null && !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 10f));
            run.Wait(1f);
            if (noticesClosed)
            {
                Assert.True(run.WaitFor(() => run.Notice() == null, 15f));
            }
            return run;
        }

        /// <summary>
        /// On the title: a new game straight into the guild hub, the prologue left out (the
        /// game's state cleared, the hub shown, the week's values and the shop list set).
        /// </summary>
        public void NewGuild()
        {
            Title.ClearGameList();
            CaltaDex.AdvSystem.SceneManager.Instance.SetScene(new GuildSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
            GuildStatusManager.Instance.ChangeVariableValue();
            ItemListManager.Instance.SetAddShopList();
            Assert.True(WaitFor(() => Object.FindObjectOfType<GuildController>() != null && !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 10f));
        }

        /// <summary>
        /// A new guild (NewGuild), Alan hired (Hire) and put in party slot 1 with the
        /// adventure skills party formation counts, floor 1 open (as \SETDUNGEON opens it) and
        /// the given floors too, then the floor choice as the party screen's Go opens it.
        /// </summary>
        public static GameRun ToDungeonChoice(params string[] floors)
        {
            var run = ToTitle();
            run.NewGuild();
            var member = Hire(1)[0];
            PartySettingManager.Instance.s_battleParty[0] = new PartySetting.S_BattleParty(1, member.memberId, member.memberCharaId, -1, -1);
            var skills = CharaStatusManager.Instance.s_equipAdvSkill[member.memberId.ToString() + member.memberCharaId];
            foreach (int id in new[] { skills.adventureSkillId1, skills.adventureSkillId2, skills.adventureSkillId3, skills.adventureSkillId4 })
            {
                if (id == 0)
                {
                    continue;
                }
                int count = PartySettingManager.Instance.s_battleSkill.ContainsKey(id) ? PartySettingManager.Instance.s_battleSkill[id].battleSkillCount : 0;
                PartySettingManager.Instance.s_battleSkill[id] = new PartySetting.S_BattleSkill(id, member.memberId, count + 1);
            }
            DungeonManager.Instance.SetDungeon("dg_b01");
            foreach (string floor in floors)
            {
                DungeonManager.Instance.SetDungeon(floor);
            }

            LoadSceneParam.Instance.PartySetChangeSceneFlag = true;
            CaltaDex.AdvSystem.SceneManager.Instance.AddScene(new DungeonSearchSceneController(), true, true);
            run.WaitFor(() => Object.FindObjectOfType<DungeonSearchController>() != null && !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 10f);
            run.Frames(2);
            return run;
        }

        /// <summary>ToDungeonChoice, then EnterFloorOne.</summary>
        public static GameRun ToDungeon(params string[] floors)
        {
            var run = ToDungeonChoice(floors);
            run.EnterFloorOne();
            return run;
        }

        /// <summary>On the floor choice: floor 1's entrance, yes in the dialog, and the map scene up and shown.</summary>
        public void EnterFloorOne()
        {
            Assert.True(Do("click DungeonSearchController/Canvas/DungeonSearchSceneMap/dungeon_area_quest1/Button/dungeon_area_entrance1"));
            Frames(2);
            Assert.True(Do("click Canvas/DialogObject/YesButton"));
            Assert.True(WaitFor(() => Object.FindObjectOfType<DungeonMapCharaController>() != null && GameObject.Find("MapCreater") != null
                && !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 10f));
            Frames(2);
        }

        /// <summary>Starts the program, clicks New game, waits for the prologue's first line, then clicks on `clicks` lines.</summary>
        public static GameRun ToStory(int clicks = 0, string home = null)
        {
            var run = ToTitle(home);
            Assert.True(run.Do("click Canvas/TitleController/ButtonObject/NewGame"));
            Assert.True(run.WaitFor(() => run.Shows(MessagePath) && run.Message().Length > 0 && !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 10f));
            for (int i = 0; i < clicks; i++)
            {
                string before = run.Message();
                Assert.True(run.Do("click Canvas/AdventureSceneController/ClickArea"));
                Assert.True(run.WaitFor(() => run.Message() != before && run.Message().Length > 0, 5f));
            }
            run.Wait(1f);
            return run;
        }

        /// <summary>The story screen's message text.</summary>
        public const string MessagePath = "Canvas/AdventureSceneController/MessageWindowObject/UIObject/MessageText";

        /// <summary>The line the story screen shows.</summary>
        public string Message()
        {
            return Text(MessagePath);
        }

        /// <summary>The first active object of that type, or null.</summary>
        public T Shown<T>() where T : Component
        {
            var c = Object.FindObjectOfType<T>();
            return c != null && c.gameObject.activeInHierarchy ? c : null;
        }

        /// <summary>True when the object at the path exists and is active.</summary>
        public bool Shows(string path)
        {
            var go = Find(path);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>The text of the object at the path.</summary>
        public string Text(string path)
        {
            return Find(path).GetComponent<TextMeshProUGUI>().text;
        }

        /// <summary>The message of the notice window, or null when none is up.</summary>
        public string Notice()
        {
            return Shows("Canvas/NoticeWindow") ? Text("Canvas/NoticeWindow/MessageText") : null;
        }

        /// <summary>Waits for the condition and the end of the scene fade, then half a second.</summary>
        public void Settle(Func<bool> condition)
        {
            Assert.True(WaitFor(() => condition() && !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 10f));
            Wait(0.5f);
        }

        /// <summary>Next week through the hub's button and its confirm dialog, until the hub is back.</summary>
        public void NextWeek()
        {
            Do("click Canvas/GuildSceneController/Canvas/GuildDataPanel/Button/gild_btn_nextweek");
            Do("click Canvas/DialogObject/YesButton");
            Wait(0.5f);
            WaitFor(() => !CaltaDex.AdvSystem.SceneManager.Instance.IsFading, 5f);
            Wait(1f);
        }

        /// <summary>
        /// Hires `count` candidates as the hire screen does, Alan (character 7, last in the list)
        /// first, then the list from its top; returns the new members.
        /// </summary>
        public static List<CharaStatus.S_MemberChara> Hire(int count)
        {
            var chara = CharaStatusManager.Instance;
            var members = new List<CharaStatus.S_MemberChara>();
            foreach (var hire in chara.s_hireCharaDic.Values.OrderBy(h => h.hireCharaId != 7).Take(count).ToList())
            {
                chara.ClickCharaHireButton(hire);
                members.Add(chara.s_memberCharaDic.Values.First(m => m.memberCharaId == hire.hireCharaId));
            }
            return members;
        }

        /// <summary>The guild's amount of a resource ("R_金", "R_鉱石" ...).</summary>
        public static int Resource(string key)
        {
            return GuildStatusManager.Instance.s_guildResourceItem[key].resouceValue;
        }

        /// <summary>The guild's gold.</summary>
        public static int Gold
        {
            get { return Resource("R_金"); }
            set { GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue = value; }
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

    /// <summary>Writes a scenario file for one test; Dispose deletes it.</summary>
    internal sealed class Script : System.IDisposable
    {
        private readonly string path;

        public Script(string name, params string[] lines)
        {
            path = Path.Combine(Application.streamingAssetsPath, "scripts", name + ".snr");
            File.WriteAllText(path, string.Join("\n", lines));
        }

        public void Dispose()
        {
            File.Delete(path);
        }
    }
}
