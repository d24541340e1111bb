/*
 * Runs scenario scripts from StreamingAssets/scripts one line at a time. ReadFile turns a file
 * into the lines array, blanking comments and indexing labels and macro definitions by their
 * zero-based line index. Load or Jump sets nowLine, and Progress then calls Execute on each line
 * until a statement returns false to wait for the player, for time or for a scene change. If
 * chains keep the closing lines of taken branches in ifEnds, and \GOSUB and macro calls push the
 * file, line and ifEnds onto returnStack. Variables live in GlobalManager's dictionaries and are
 * read and written through GetVariable and SetVariable.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// The scenario interpreter. It reads a .snr file from StreamingAssets/scripts (one statement a
    /// line) and runs it from a label until a line has to wait for the player or for time: a
    /// \text block, a choice, \WAIT, \WAIT_ACT, \DIALOG, or a game command that leaves the scene.
    /// Statements:
    ///   :name / :@name           global / file-local label (jump targets are written without ':')
    ///   // ... and /* ... */     comments
    ///   LOCAL $a, LOCAL $a[3]    local variables; EXTERN INGAME/PERMAN $a = 1 (read by GlobalManager)
    ///   $a = 1, $a + 1, $a - 1, $a = $b + 2
    ///   if $a == 1 {, else if $a > 2 && $b != 0 {, else {, }   (each on its own line)
    ///   \GO(label), \GOSUB(label), \RETURN, \MACRO(NAME) ... \MACROEND, \NAME(...) calls a macro
    ///   \text or \text("Name") ... \endtext    one page of dialogue, shown until clicked
    ///   \MENU(index,"text",label[,permit,"help"]) ... \MENUEND([random])    a choice
    ///   \WAIT(ms), \WAIT_ACT(), \DIALOG("text","type",okLabel,noLabel), \NOTICE(...), \NOTICE_ACT(...)
    ///   \BGM_PLAY("name"[,fade,volume,start,loop,loopStart]), \BGM_STOP([fade]), \BGM_PAUSE(1|0[,fade]),
    ///   \BGM_VOLUME(volume[,fade]), \SE_PLAY(channel,"name"[,repeat,volume,fade,start]), \SE_STOP(channel[,fade]),
    ///   \SE_VOLUME(channel,volume[,fade]), \SE_WAIT(channel), \SE_EFFECT("type"),
    ///   \ENV_PLAY("name"[,volume,fade,start]), \ENV_STOP([fade]), \ENV_VOLUME(volume[,fade]),
    ///   \ENV_EFFECT("type"), \ENV_AUTO(flag), \VO_PLAY(channel,"name"[,volume,fade,start]),
    ///   \VO_VOLUME(channel,volume[,fade]), \VO_WAIT(channel)
    ///   \CG(screen,sp,"file"[,x,y]), \POS(screen,sp,x,y), \DISP(["effect",time,"ease"]),
    ///   \CLEAR(screen,sp[,fade]), \QUAKE(screen,sp,roll,pitch,time), \FILTER(screen,sp,"name","color",alpha)
    ///   \RPSET(label), \RPEND(), \JUMPTOTITLE()
    ///   the game commands of ScriptGameOrder (\SETPARTY(...), \JUMPGUILD(1) ...); a macro of any file
    ///   (\SCENE_START() of global.snr, the mark where ScriptCheckParser stops)
    /// Conditions compare a variable or a game function (GetQuestOrder(id) ...) with a number.
    /// </summary>
    public class ScriptParser
    {
        /// <summary>File name of the scenario being read.</summary>
        public string nowReadFileName = string.Empty;

        /// <summary>Text of the current \text block, as shown.</summary>
        public string MessageViewText = string.Empty;

        /// <summary>Non-zero while a face panel is being loaded.</summary>
        public int onLoadFlag;

        public List<string> facePanelBodyList = new List<string>();
        public List<string> facePanelFaceList = new List<string>();
        public string facePanelBodyRootPath = string.Empty;
        public string facePanelFaceRootPath = string.Empty;
        public List<string> facePanelBodyFileName = new List<string>();
        public List<string> facePanelFaceFileName = new List<string>();

        /// <summary>The pages shown so far, oldest first (the backlog shows them).</summary>
        public List<BackLogData> BackLogList = new List<BackLogData>();

        /// <summary>Speaker of the page on screen.</summary>
        public string CharaName = string.Empty;

        /// <summary>True when the script has ended or left the scene; nothing runs until the next load.</summary>
        public bool IsEnd { get; private set; }

        /// <summary>True while a \DIALOG waits for its answer.</summary>
        public bool IsDialogWait { get; private set; }

        /// <summary>
        /// Folder under StreamingAssets that ReadFile reads every scenario from; callers give only
        /// the file name.
        /// </summary>
        private const string ScriptFolder = "scripts";

        /// <summary>
        /// One entry per line of the file, so an index is the file's line number minus one. Comment
        /// lines are kept as empty strings so that the indices in labels, macroLines and ifEnds
        /// stay valid.
        /// </summary>
        private string[] lines = new string[0];
        // Counts the loads, so a game command that loads the next scenario is noticed.
        private int loadCount;
        /// <summary>
        /// Zero-based index of the next line to run. Progress moves it on before running a line, so
        /// any statement that sets it (jump, if, text, macro) overrides that step.
        /// </summary>
        private int nowLine;
        private Dictionary<string, int> labels = new Dictionary<string, int>();
        /// <summary>
        /// Macro name mapped to the line of its \MACRO( definition; running starts on the line
        /// after it. Rebuilt by each ReadFile.
        /// </summary>
        private Dictionary<string, int> macroLines = new Dictionary<string, int>();

        // Calls of \GOSUB and macros: where to go back to.
        private struct ReturnPoint
        {
            /// <summary>
            /// File to read again on return, because a macro of another file replaces lines.
            /// </summary>
            public string fileName;
            /// <summary>
            /// The nowLine value at the call, which is already the line after the call.
            /// </summary>
            public int line;
            /// <summary>
            /// Copy of the caller's open if blocks, restored on return so blocks opened in the
            /// callee do not leak out.
            /// </summary>
            public List<int> ifEnds;
        }
        /// <summary>
        /// Used as a stack: PushReturn adds at the end and PopReturn takes the last entry.
        /// </summary>
        private List<ReturnPoint> returnStack = new List<ReturnPoint>();

        // Closing lines of the if blocks being run (innermost last).
        private List<int> ifEnds = new List<int>();

        //--------------------------------------------------
        // Loading and jumping

        /// <summary>
        /// Reads a scenario file (only the last part of a path counts) and sets the next line to
        /// run after label (the file's first line when label is empty).
        /// </summary>
        public void Load(string fileName, string label)
        {
            // Counted before anything else, so GameOrder can compare the count before and after a
            // game command and tell that the command called Load.
            loadCount++;
            ReadFile(fileName);
            // A fresh load drops every pending return and open if block from the previous script.
            returnStack.Clear();
            ifEnds.Clear();
            IsEnd = false;
            IsDialogWait = false;
            nowLine = 0;
            if (!string.IsNullOrEmpty(label))
            {
                Jump(fileName, label);
            }
        }

        /// <summary>
        /// Continues at a given line of a file (a loaded save: its page is shown again).
        /// </summary>
        public void LoadAtLine(string fileName, int line)
        {
            // Load resets state and reads the file, then nowLine is overridden. Given PageLine,
            // the \text line of a saved page, the next Progress runs that \text again and shows
            // the page.
            Load(fileName, string.Empty);
            nowLine = line;
        }

        /// <summary>
        /// Jumps to label: a label of fileName (or of the file being read), or a global label of
        /// any file.
        /// </summary>
        public void Jump(string fileName, string label)
        {
            // Colons and quotes are stripped, so \GO(":name"), \GO("name") and \GO(name) all reach
            // the same key.
            label = label.Replace(":", string.Empty).Replace("\"", string.Empty).Trim();
            string file = FileNameOf(fileName);
            // An empty file name keeps the file being read. A different file is read first, which
            // replaces labels.
            if (file != string.Empty && file != nowReadFileName)
            {
                ReadFile(file);
            }
            // When the label is neither in the named file nor in the current one, GlobalManager's
            // global label table gives the file that holds it. The dictionary indexer throws
            // KeyNotFoundException for a name found nowhere.
            if (!labels.ContainsKey(label))
            {
                // Not in this file: a global label names its file.
                string path = GlobalManager.Instance.GetAllGlobalLabel()[label];
                ReadFile(path);
            }
            // Starts on the line after the label line itself.
            nowLine = labels[label] + 1;
            // A jump leaves every open if block, but returnStack is kept, so a \RETURN after a
            // jump still goes back to the caller.
            ifEnds.Clear();
            IsEnd = false;
        }

        /// <summary>Line of the page now shown, for a save.</summary>
        public int PageLine { get; private set; }

        /// <summary>
        /// Keeps what follows the last '/': "story/ch1.snr" gives "ch1.snr". Null or empty gives an
        /// empty string, which Jump treats as "this file".
        /// </summary>
        private static string FileNameOf(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            string[] parts = path.Split('/');
            return parts[parts.Length - 1];
        }

        private void ReadFile(string path)
        {
            string fileName = FileNameOf(path);
            string text = File.ReadAllText(Application.streamingAssetsPath + "/" + ScriptFolder + "/" + fileName, Encoding.UTF8);
            // Splitting on '\n' alone handles both line endings, because each line then drops its
            // '\r'.
            string[] raw = text.Split('\n');
            lines = new string[raw.Length];
            labels = new Dictionary<string, int>();
            macroLines = new Dictionary<string, int>();
            bool comment = false;
            for (int i = 0; i < raw.Length; i++)
            {
                string line = raw[i].Replace("\r", string.Empty).Trim(' ', '\t');
                if (comment)
                {
                    if (line.Contains("*/"))
                    {
                        comment = false;
                    }
                    line = string.Empty;
                }
                else if (line.StartsWith("/*"))
                {
                    comment = !line.Contains("*/");
                    line = string.Empty;
                }
                else if (line.StartsWith("//"))
                {
                    line = string.Empty;
                }
                else if (line.StartsWith(":"))
                {
                    // Label lines stay in lines with their text; Progress steps over them. A
                    // repeated label keeps the last line.
                    labels[line.Replace(":", string.Empty).Trim()] = i;
                }
                else if (line.StartsWith("\\MACRO("))
                {
                    // The macro's name comes from its argument text with quotes removed, so
                    // \MACRO("NAME") and \MACRO(NAME) give the same key.
                    macroLines[ArgText(line).Replace("\"", string.Empty).Trim()] = i;
                }
                lines[i] = line;
            }
            // Set only after the file is read, so Jump and PopReturn compare against the file now
            // in lines.
            nowReadFileName = fileName;
        }

        //--------------------------------------------------
        // Running

        /// <summary>
        /// Runs lines until one waits. The waiting thing sets StatusManager.isNextOrder again when
        /// the script may go on.
        /// </summary>
        public void Progress()
        {
            // Cleared on each call; whatever made the script wait sets it again when the script
            // may go on.
            StatusManager.isNextOrder = false;
            while (!IsEnd)
            {
                // Running past the last line ends the script. IsEnd then stops every later
                // Progress until Load or Jump clears it.
                if (nowLine >= lines.Length)
                {
                    IsEnd = true;
                    return;
                }
                // The line's own index is kept because nowLine has already moved on; ShowText,
                // RunIf and the block lookups need the index of the statement itself.
                int index = nowLine;
                string line = lines[index];
                nowLine++;
                if (line.Length == 0 || line.StartsWith(":"))
                {
                    continue;
                }
                if (!Execute(line, index))
                {
                    return;
                }
            }
        }

        /// <summary>Runs one statement; false when the script must wait.</summary>
        private bool Execute(string line, int index)
        {
            // Tested before the plain "else" case so that "else if" is not taken for an else.
            // RunIf works through the whole chain from here.
            if (line.StartsWith("if ") || line.StartsWith("if(") || line.StartsWith("else if"))
            {
                RunIf(index);
                return true;
            }
            // An untaken branch's "else" is handled inside RunIf, so an "else" met here follows a
            // finished branch and is stepped over with the rest of its chain.
            if (line.StartsWith("else"))
            {
                // Reached only after a taken branch closed: skip the rest of the chain.
                SkipElseChain(index);
                return true;
            }
            // Only the '}' recorded in ifEnds does anything; see CloseBlock.
            if (line.StartsWith("}"))
            {
                CloseBlock(index);
                return true;
            }
            if (line.StartsWith("$"))
            {
                Calculate(line);
                return true;
            }
            if (line.StartsWith("LOCAL "))
            {
                DeclareLocal(line.Substring(6).Trim());
                return true;
            }
            if (line.StartsWith("EXTERN "))
            {
                return true;
            }
            // A line starting with any other character than those above is skipped here.
            if (!line.StartsWith("\\"))
            {
                // Text outside \text blocks is not shown.
                return true;
            }
            return Command(line, index);
        }

        private bool Command(string line, int index)
        {
            // Name and arguments are worked out before dispatch. Arguments starting with '$' are
            // read as variables only later, by Str and Int.
            string name = CommandName(line);
            List<string> args = Args(line);
            WrapperManager wrapper = GameManager.Instance.WrapperManager;

            // Game commands are checked before the built-in names, so a ScriptGameOrder command of
            // the same name takes that name's place.
            if (ScriptGameOrder.Instance.CheckGameOrder("\\" + name))
            {
                return GameOrder(line);
            }

            switch (name)
            {
                case "text":
                    ShowText(args, index);
                    // Returning false stops Progress until the page is clicked.
                    return false;
                // \endtext is normally stepped over by ShowText. These names are accepted and do
                // nothing.
                case "endtext":
                case "FUNC":
                case "MOVIE":
                case "BGV":
                case "BGV_WAIT":
                case "BGV_STOP":
                case "VO_STOP":
                case "VO_EFFECT":
                    return true;
                case "GO":
                    // An empty file name makes Jump look in the current file first, then in the
                    // global labels.
                    Jump(string.Empty, ArgText(line));
                    return true;
                case "GOSUB":
                    // Pushed before the jump, so the return point is the line after \GOSUB.
                    PushReturn();
                    Jump(string.Empty, ArgText(line));
                    return true;
                case "RETURN":
                case "MACROEND":
                    // Takes the last entry of returnStack, so a matching \GOSUB or macro call must
                    // have pushed one.
                    PopReturn();
                    return true;
                case "MACRO":
                    // A definition met in the flow is stepped over.
                    nowLine = FindLine("\\MACROEND", index) + 1;
                    return true;
                case "WAIT":
                    // Argument 0 is the wait in milliseconds; Progress stops until the wait
                    // wrapper lets the script go on.
                    wrapper.WaitWrapper.Wait(Int(args, 0, 0), WaitScriptController.CancelType.AllTypeCancel, null);
                    return false;
                case "WAIT_ACT":
                    wrapper.WaitWrapper.UserActionWait(Str(args, 0, string.Empty));
                    return false;
                case "MENU":
                    // Each \MENU adds one choice and lets the script go on; the choices are shown
                    // only at \MENUEND.
                    wrapper.SelectWrapper.SetMenu(Int(args, 0, 0), Str(args, 1, string.Empty), Str(args, 2, string.Empty), Int(args, 3, 1), Str(args, 4, string.Empty));
                    return true;
                case "MENUEND":
                    // A non-zero argument is passed as true (the random flag); the script then
                    // waits for a choice.
                    wrapper.SelectWrapper.ShowMenu(Int(args, 0, 0) != 0);
                    return false;
                case "DIALOG":
                    wrapper.DialogWrapper.ShowDialog(Str(args, 0, string.Empty), Str(args, 1, string.Empty), Str(args, 2, string.Empty), Str(args, 3, string.Empty));
                    // Cleared by DialogAnswered, which also jumps to the label of the chosen
                    // button.
                    IsDialogWait = true;
                    return false;
                case "NOTICE":
                    wrapper.DialogWrapper.NoticeSet(Str(args, 0, string.Empty), Str(args, 1, string.Empty), (NoticeWindowController.PositionType)Int(args, 2, 0), Str(args, 3, string.Empty));
                    return true;
                case "NOTICE_ACT":
                    wrapper.DialogWrapper.NoticeAct((NoticeWindowController.AnimationType)Int(args, 0, 0), Int(args, 1, 0), Int(args, 2, 0) != 0);
                    return true;
                case "BGM_PLAY":
                    // Defaults when left out: fade 0, volume 100, start 0, loop on (1), loop start
                    // 0. An empty string and 100 are always passed for two further parameters.
                    wrapper.SoundDataWrapper.PlayBgm(Str(args, 0, string.Empty), Int(args, 1, 0), Int(args, 2, 100), Int(args, 3, 0), string.Empty, 100, Int(args, 4, 1) != 0, Int(args, 5, 0));
                    return true;
                case "BGM_STOP":
                    wrapper.SoundDataWrapper.StopBgm(Int(args, 0, 0));
                    return true;
                case "BGM_PAUSE":
                    wrapper.SoundDataWrapper.PauseBgm(Int(args, 0, 1) != 0, Int(args, 1, 0));
                    return true;
                case "BGM_VOLUME":
                    wrapper.SoundDataWrapper.SetVolumeBgm(Int(args, 0, 100), Int(args, 1, 0));
                    return true;
                case "SE_PLAY":
                    wrapper.SoundDataWrapper.PlaySe(Int(args, 0, 0), Str(args, 1, string.Empty), Int(args, 2, 1), Int(args, 3, 100), Int(args, 4, 0), Int(args, 5, 0), string.Empty, 100);
                    return true;
                case "SE_STOP":
                    wrapper.SoundDataWrapper.StopSe(Int(args, 0, 0), Int(args, 1, 0));
                    return true;
                case "SE_VOLUME":
                    wrapper.SoundDataWrapper.SetVolumeSe(Int(args, 0, 0), Int(args, 1, 100), Int(args, 2, 0));
                    return true;
                case "SE_WAIT":
                    wrapper.SoundDataWrapper.SetWaitSe(Int(args, 0, 0));
                    return true;
                case "SE_EFFECT":
                    wrapper.SoundDataWrapper.SetEffectSe(Str(args, 0, string.Empty));
                    return true;
                case "ENV_PLAY":
                    wrapper.SoundDataWrapper.PlayAmbSe(Str(args, 0, string.Empty), Int(args, 1, 100), Int(args, 2, 0), Int(args, 3, 0));
                    return true;
                case "ENV_STOP":
                    wrapper.SoundDataWrapper.StopAmbSe(Int(args, 0, 0));
                    return true;
                case "ENV_VOLUME":
                    wrapper.SoundDataWrapper.SetVolumeAmbSe(Int(args, 0, 100), Int(args, 1, 0));
                    return true;
                case "ENV_EFFECT":
                    wrapper.SoundDataWrapper.SetEffectAmbSe(Str(args, 0, string.Empty));
                    return true;
                case "ENV_AUTO":
                    wrapper.SoundDataWrapper.SetAutoAmbSe(Str(args, 0, string.Empty));
                    return true;
                case "VO_PLAY":
                    wrapper.SoundDataWrapper.PlayVoice(Int(args, 0, 0), Str(args, 1, string.Empty), Int(args, 2, 100), Int(args, 3, 0), Int(args, 4, 0));
                    return true;
                case "VO_VOLUME":
                    wrapper.SoundDataWrapper.SetVolumeVoice(Int(args, 0, 0), Int(args, 1, 100), Int(args, 2, 0));
                    return true;
                case "VO_WAIT":
                    wrapper.SoundDataWrapper.WaitVoice(Int(args, 0, 0));
                    return true;
                case "CG":
                    wrapper.GraphicWrapper.Initialize();
                    // The graphic wrapper is initialized before each image is set.
                    wrapper.GraphicWrapper.graphicController.SetImage((DrawPriority.ScreenType)Int(args, 0, 0), (DrawPriority.SpType)Int(args, 1, 0), Str(args, 2, string.Empty), Int(args, 3, 0), Int(args, 4, 0));
                    return true;
                case "POS":
                    // The position goes both to the wrapper and to the graphic controller.
                    wrapper.GraphicWrapper.SetPosition((DrawPriority.ScreenType)Int(args, 0, 0), (DrawPriority.SpType)Int(args, 1, 0), Int(args, 2, 0), Int(args, 3, 0));
                    wrapper.GraphicWrapper.graphicController.SetImagePosition((DrawPriority.ScreenType)Int(args, 0, 0), (DrawPriority.SpType)Int(args, 1, 0), Int(args, 2, 0), Int(args, 3, 0));
                    return true;
                case "DISP":
                    wrapper.GraphicWrapper.SetDisplay(Str(args, 0, string.Empty), Int(args, 1, 0), Str(args, 2, string.Empty));
                    return true;
                case "CLEAR":
                    wrapper.GraphicWrapper.SetClear((DrawPriority.ScreenType)Int(args, 0, 0), (DrawPriority.SpType)Int(args, 1, 0), Int(args, 2, 0), false);
                    return true;
                case "QUAKE":
                    wrapper.GraphicWrapper.SetQuake((DrawPriority.ScreenType)Int(args, 0, 0), (DrawPriority.SpType)Int(args, 1, 0), Int(args, 2, 0), Int(args, 3, 0), Int(args, 4, 0), false);
                    return true;
                case "FILTER":
                    wrapper.GraphicWrapper.SetFilter((DrawPriority.ScreenType)Int(args, 0, 0), (DrawPriority.SpType)Int(args, 1, 0), Str(args, 2, "None"), Str(args, 3, string.Empty), Int(args, 4, 100));
                    return true;
                case "RPSET":
                    wrapper.ReplayModeWrapper.ReplaySet(Str(args, 0, string.Empty));
                    return true;
                case "RPEND":
                    // Read before ReplayEnd, which clears the replay flag and leaves for the title
                    // only during a replay.
                    bool replay = wrapper.ReplayModeWrapper.GetReplayMode();
                    wrapper.ReplayModeWrapper.ReplayEnd();
                    if (replay)
                    {
                        // In a replay the scene is over and the script stops; in the story \RPEND
                        // does nothing and the script runs on.
                        IsEnd = true;
                        return false;
                    }
                    return true;
                case "JUMPTOTITLE":
                    // Set before the jump so that nothing more of this script runs.
                    IsEnd = true;
                    wrapper.JumpToTitleWrapper.JumpTitle();
                    return false;
            }

            // Macros of the current file are found first, then those GlobalManager knows in other
            // files.
            if (macroLines.ContainsKey(name))
            {
                PushReturn();
                // Running starts on the line after the \MACRO( definition; its \MACROEND pops back
                // to the line after this call.
                nowLine = macroLines[name] + 1;
                return true;
            }
            string macroFile = GlobalManager.Instance.GetMacroFile(name);
            if (macroFile != null)
            {
                // A macro of another file (global.snr holds the shared ones).
                PushReturn();
                // The return point pushed above holds the calling file, so PopReturn reads it back
                // at \MACROEND.
                ReadFile(macroFile);
                nowLine = macroLines[name] + 1;
                return true;
            }
            // An unknown command logs a 1-based line number and is skipped, so the script runs on.
            Debug.LogWarning("script: unknown command " + line + " (" + nowReadFileName + ":" + (index + 1) + ")");
            return true;
        }

        /// <summary>
        /// A game command of ScriptGameOrder. It may ask for a jump or leave the scene.
        /// </summary>
        private bool GameOrder(string line)
        {
            ScriptGameOrder order = ScriptGameOrder.Instance;
            // Cleared first, so only a scene change asked for by this command is noticed.
            order.SceneChangeFlag = false;
            int loadsBefore = loadCount;
            order.ScriptSetGameList(line);
            // Example: loadCount is 3 before the call and ScriptSetGameList calls Load, making it
            // 4. Load has already set nowLine in the new file, so the script stops here and the
            // next Progress runs the new file.
            if (loadCount != loadsBefore)
            {
                // The command loaded the next scenario (a week's story event): it runs next.
                return false;
            }
            if (order.JumpLabelFlag)
            {
                // The command named a file and a label; Jump reads that file when it is not the
                // current one.
                Jump(order.JumpScriptName, order.JumpLabelName);
                return true;
            }
            if (order.SceneChangeFlag)
            {
                order.SceneChangeFlag = false;
                // The command left for another scene, so the script ends until the next load.
                IsEnd = true;
                return false;
            }
            return true;
        }

        //--------------------------------------------------
        // Text

        private void ShowText(List<string> args, int index)
        {
            // The page runs from the line after \text to the first line after it starting with
            // \endtext. A missing \endtext throws.
            int end = FindLine("\\endtext", index);
            StringBuilder text = new StringBuilder();
            // Lines are joined with '\n'. Leading blank or comment lines add nothing, because no
            // '\n' is added while the text is empty, but blank lines between text lines are kept.
            for (int i = index + 1; i < end; i++)
            {
                if (text.Length > 0)
                {
                    text.Append('\n');
                }
                text.Append(lines[i]);
            }
            // Skips the body and the \endtext, so none of it runs as statements.
            nowLine = end + 1;

            // Argument 0 is the speaker and argument 1 a voice; an empty voice plays nothing.
            string name = Str(args, 0, string.Empty);
            string voice = Str(args, 1, string.Empty);
            string message = text.ToString();
            // The \text line itself, so LoadAtLine(file, PageLine) shows this page again.
            PageLine = index;
            CharaName = name;
            MessageViewText = message;

            SetCommandManager commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
            // The command manager gets the page's speaker, text, file and line before it is shown;
            // those are the values a save records.
            commandManager.TextCurrentValue.SetCurrentValue(name, message);
            commandManager.ReadingLines.SetReadingLine(nowReadFileName, index);
            commandManager.scriptFileName = nowReadFileName;
            commandManager.scriptLineNumber = index;
            // Every page shown is added to the end of the backlog, newest last.
            BackLogList.Add(new BackLogData(name, message, voice));

            if (voice != string.Empty)
            {
                // The voice always plays on channel 0.
                GameManager.Instance.WrapperManager.SoundDataWrapper.PlayVoice(0, voice);
            }
            AdventureController.GetMessageText().ShowMessage(name, message);
        }

        /// <summary>Called when the \DIALOG has its answer: jumps to the label of the button.</summary>
        public void DialogAnswered(string label)
        {
            IsDialogWait = false;
            // An empty label means no jump, so the script goes on after the \DIALOG line.
            if (!string.IsNullOrEmpty(label))
            {
                Jump(string.Empty, label);
            }
        }

        //--------------------------------------------------
        // Flow

        private void PushReturn()
        {
            ReturnPoint point;
            point.fileName = nowReadFileName;
            point.line = nowLine;
            // Copied, so later changes to ifEnds in the callee cannot change the saved list.
            point.ifEnds = new List<int>(ifEnds);
            returnStack.Add(point);
        }

        private void PopReturn()
        {
            ReturnPoint point = returnStack[returnStack.Count - 1];
            returnStack.RemoveAt(returnStack.Count - 1);
            // Read only when the call went to another file, since ReadFile rebuilds labels and
            // macroLines.
            if (point.fileName != nowReadFileName)
            {
                ReadFile(point.fileName);
            }
            nowLine = point.line;
            // The caller's open if blocks come back as they were at the call.
            ifEnds = point.ifEnds;
        }

        /// <summary>First line at or after from that starts with command.</summary>
        private int FindLine(string command, int from)
        {
            // The search starts on the line after from, so the line from itself is never returned.
            for (int i = from + 1; i < lines.Length; i++)
            {
                if (lines[i].StartsWith(command))
                {
                    return i;
                }
            }
            throw new global::System.FormatException("script: " + command + " missing after line " + (from + 1) + " of " + nowReadFileName);
        }

        /// <summary>The line holding the brace that closes the block opened on line start.</summary>
        private int BlockEnd(int start)
        {
            // Counts braces from the opening line. Example: "if $a == 1 {" makes depth 1, a nested
            // "if ... {" makes 2, its "}" makes 1, and the next "}" makes 0, whose line is
            // returned.
            int depth = 0;
            for (int i = start; i < lines.Length; i++)
            {
                // Braces in dialogue lines are text, so those lines are not counted.
                if (IsTextLine(i))
                {
                    continue;
                }
                foreach (char c in lines[i])
                {
                    if (c == '{')
                    {
                        depth++;
                    }
                    else if (c == '}')
                    {
                        depth--;
                        if (depth == 0)
                        {
                            return i;
                        }
                    }
                }
            }
            throw new global::System.FormatException("script: no closing } for line " + (start + 1) + " of " + nowReadFileName);
        }

        /// <summary>True for the lines inside a \text block (their braces are text).</summary>
        private bool IsTextLine(int index)
        {
            // Looks back to the nearest \text or \endtext: a \text first means the line is inside
            // a page. The \text line itself is not, since the search starts one line above it.
            for (int i = index - 1; i >= 0; i--)
            {
                if (lines[i].StartsWith("\\endtext"))
                {
                    return false;
                }
                if (lines[i].StartsWith("\\text"))
                {
                    return true;
                }
            }
            return false;
        }

        private void RunIf(int index)
        {
            // Starts at the "if" line or at an "else if" line met in the flow, and then follows
            // the chain.
            int i = index;
            while (true)
            {
                string line = lines[i];
                int end = BlockEnd(i);
                bool take;
                if (line.StartsWith("else if"))
                {
                    // Substring(4) drops "else", leaving " if $a > 2 {"; Condition then drops the
                    // "if".
                    take = Condition(line.Substring(4));
                }
                else if (line.StartsWith("else"))
                {
                    take = true;
                }
                else
                {
                    take = Condition(line);
                }

                if (take)
                {
                    // The branch's closing line is recorded, so reaching that '}' in CloseBlock
                    // skips the rest of the chain.
                    ifEnds.Add(end);
                    nowLine = i + 1;
                    return;
                }

                // Next branch of the chain, if any.
                int next = NextStatement(end + 1);
                if (next < lines.Length && lines[next].StartsWith("else"))
                {
                    i = next;
                    continue;
                }
                // No branch was taken and no else follows, so running goes on after the last
                // block.
                nowLine = end + 1;
                return;
            }
        }

        private void CloseBlock(int index)
        {
            // Only the innermost taken block is checked. A '}' that is not its recorded end, such
            // as one closing a macro's text, is ignored.
            if (ifEnds.Count > 0 && ifEnds[ifEnds.Count - 1] == index)
            {
                ifEnds.RemoveAt(ifEnds.Count - 1);
                // Blank lines before a following "else" are stepped over, so the else chain is
                // still found.
                SkipElseChain(NextStatement(index + 1));
            }
        }

        /// <summary>Steps over the else / else if branches starting at line index (if any).</summary>
        private void SkipElseChain(int index)
        {
            int i = index;
            // Each else branch is skipped through to its closing brace, then to the next non-blank
            // line.
            while (i < lines.Length && lines[i].StartsWith("else"))
            {
                i = NextStatement(BlockEnd(i) + 1);
            }
            // nowLine changes only when at least one branch was skipped, so an ordinary '}' leaves
            // the flow as it is.
            if (i != index)
            {
                nowLine = i;
            }
        }

        private int NextStatement(int from)
        {
            // Returns lines.Length when only blank lines remain; callers check against that before
            // reading.
            int i = from;
            while (i < lines.Length && lines[i].Length == 0)
            {
                i++;
            }
            return i;
        }

        //--------------------------------------------------
        // Conditions and variables

        /// <summary>
        /// Evaluates "if a op b [&& / || c op d] {" (the words "if" and "{" and outer brackets are
        /// dropped).
        /// </summary>
        public bool Condition(string line)
        {
            string text = line.Trim();
            if (text.StartsWith("if"))
            {
                text = text.Substring(2);
            }
            // Every '{' is dropped wherever it stands, so "if ($a == 1) {" leaves "($a == 1)".
            text = text.Replace("{", string.Empty).Trim();
            if (text.StartsWith("(") && text.EndsWith(")"))
            {
                text = text.Substring(1, text.Length - 2).Trim();
            }

            // Only one kind of connective is split: when "&&" occurs, each part goes to Compare
            // whole, and the check stops at the first false part. "||" is split only when no "&&"
            // occurs, and stops at the first true part.
            if (text.Contains("&&"))
            {
                foreach (string part in text.Split(new string[] { "&&" }, global::System.StringSplitOptions.None))
                {
                    if (!Compare(part))
                    {
                        return false;
                    }
                }
                return true;
            }
            if (text.Contains("||"))
            {
                foreach (string part in text.Split(new string[] { "||" }, global::System.StringSplitOptions.None))
                {
                    if (Compare(part))
                    {
                        return true;
                    }
                }
                return false;
            }
            return Compare(text);
        }

        /// <summary>
        /// Two-character operators come first, so "&gt;=" is not found as "&gt;" followed by "=".
        /// The first operator of this list found in the text is used, not the leftmost in the text.
        /// </summary>
        private static readonly string[] Operators = { "==", "!=", ">=", "<=", ">", "<" };

        private bool Compare(string part)
        {
            string text = part.Trim();
            foreach (string op in Operators)
            {
                int at = text.IndexOf(op);
                if (at < 0)
                {
                    continue;
                }
                // Example: "$a >= 3" with $a = "5" gives left "5" and right "3", so the result is
                // true.
                string left = Value(text.Substring(0, at).Trim());
                string right = Value(text.Substring(at + op.Length).Trim());
                int l;
                int r;
                // Both sides numbers: compared as integers. Otherwise only == and != compare the
                // text, and any other operator gives false.
                if (int.TryParse(left, out l) && int.TryParse(right, out r))
                {
                    switch (op)
                    {
                        case "==": return l == r;
                        case "!=": return l != r;
                        case ">=": return l >= r;
                        case "<=": return l <= r;
                        case ">": return l > r;
                        default: return l < r;
                    }
                }
                if (op == "==")
                {
                    return left == right;
                }
                if (op == "!=")
                {
                    return left != right;
                }
                return false;
            }
            // A bare value is true when it is not 0.
            return Value(text) != "0";
        }

        /// <summary>
        /// The value of a term: a variable, a game function, a quoted string or a literal.
        /// </summary>
        private string Value(string term)
        {
            term = term.Trim();
            // Outer brackets are removed as many times as they wrap the term: "((3))" gives "3".
            while (term.StartsWith("(") && term.EndsWith(")"))
            {
                term = term.Substring(1, term.Length - 2).Trim();
            }
            if (term.StartsWith("$"))
            {
                return GetVariable(term);
            }
            if (ScriptGameOrder.Instance.CheckGameMethod(term))
            {
                // The game functions read their argument after "if( ".
                return ScriptGameOrder.Instance.ScriptGetMethodList("if( " + term).ToString();
            }
            // Reports the replay flag as "1" or "0", so it works in a condition like a variable.
            if (term.StartsWith("\\GetReplayMode"))
            {
                return GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode() ? "1" : "0";
            }
            // Any other term is a literal with its quotes removed, so "abc" and abc both give abc.
            return term.Replace("\"", string.Empty);
        }

        /// <summary>Variable value: local, then INGAME, then PERMAN; "0" when undeclared.</summary>
        public string GetVariable(string name)
        {
            // The index inside [] is worked out first, so "$a[$i]" with $i = 2 reads "$a[2]".
            // Names keep their '$'.
            name = VariableName(name);
            GlobalManager global = GlobalManager.Instance;
            string value;
            if (global.GetAllLocalVariable().TryGetValue(name, out value))
            {
                return value;
            }
            if (global.GetAllIngames().TryGetValue(name, out value))
            {
                return value;
            }
            if (global.GetAllPermans().TryGetValue(name, out value))
            {
                return value;
            }
            return "0";
        }

        /// <summary>Sets a variable where it is declared (INGAME when nowhere).</summary>
        public void SetVariable(string name, string value)
        {
            name = VariableName(name);
            GlobalManager global = GlobalManager.Instance;
            // Local first, then PERMAN, then INGAME through UpdateIngame. PERMAN is checked before
            // INGAME here, while GetVariable checks INGAME first. A name found in neither local
            // nor PERMAN goes to UpdateIngame.
            if (global.GetAllLocalVariable().ContainsKey(name))
            {
                global.GetAllLocalVariable()[name] = value;
            }
            else if (global.GetAllPermans().ContainsKey(name))
            {
                global.GetAllPermans()[name] = value;
            }
            else
            {
                global.UpdateIngame(name, value);
            }
        }

        /// <summary>"$a[ $i ]" with its index worked out: "$a[2]".</summary>
        private string VariableName(string name)
        {
            name = name.Trim();
            int open = name.IndexOf('[');
            if (open < 0)
            {
                return name;
            }
            // The text between the first '[' and the first ']' goes through Value, so it may be a
            // literal, a variable or a game function.
            string index = name.Substring(open + 1, name.IndexOf(']') - open - 1);
            return name.Substring(0, open) + "[" + Value(index) + "]";
        }

        private void DeclareLocal(string declaration)
        {
            GlobalManager global = GlobalManager.Instance;
            int open = declaration.IndexOf('[');
            if (open < 0)
            {
                // A plain name is set to "0", so declaring it again resets it.
                global.GetAllLocalVariable()[declaration] = "0";
                return;
            }
            string name = declaration.Substring(0, open);
            // The size must be a number literal; int.Parse throws otherwise. Example: "$a[3]"
            // makes "$a[0]", "$a[1]" and "$a[2]", each "0".
            int size = int.Parse(declaration.Substring(open + 1, declaration.IndexOf(']') - open - 1));
            for (int i = 0; i < size; i++)
            {
                global.GetAllLocalVariable()[name + "[" + i + "]"] = "0";
            }
        }

        /// <summary>"$a = x", "$a = x + y", "$a + x", "$a - x" (words separated by spaces).</summary>
        private void Calculate(string line)
        {
            // Words are split on spaces, so "$a=1" is one word and fewer than three words do
            // nothing.
            string[] words = line.Split(new char[] { ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries);
            string name = words[0];
            if (words.Length < 3)
            {
                return;
            }
            string value;
            if (words[1] == "=")
            {
                value = Value(words[2]);
                // Worked from left to right with no precedence: "$a = 2 + 3 * 4" gives 5, then 20.
                for (int i = 3; i + 1 < words.Length; i += 2)
                {
                    value = Arithmetic(value, words[i], Value(words[i + 1]));
                }
            }
            else
            {
                // Short form: "$a - 1" with $a = "7" stores "6".
                value = Arithmetic(GetVariable(name), words[1], Value(words[2]));
            }
            SetVariable(name, value);
        }

        private static string Arithmetic(string left, string op, string right)
        {
            int l;
            int r;
            // Both sides must be integers for arithmetic. Example: "abc" + "1" gives "abc1", and
            // "abc" - "1" gives "1".
            if (!int.TryParse(left, out l) || !int.TryParse(right, out r))
            {
                // Text: + joins, anything else keeps the right side.
                return op == "+" ? left + right : right;
            }
            switch (op)
            {
                case "+": return (l + r).ToString();
                case "-": return (l - r).ToString();
                case "*": return (l * r).ToString();
                // Division or remainder by zero gives "0" instead of throwing.
                case "/": return r == 0 ? "0" : (l / r).ToString();
                case "%": return r == 0 ? "0" : (l % r).ToString();
            }
            // An unknown operator between two numbers keeps the right side.
            return right;
        }

        //--------------------------------------------------
        // Arguments

        /// <summary>"\NAME(...)" gives NAME.</summary>
        private static string CommandName(string line)
        {
            // Drops the leading '\' and everything from '(' on: "\WAIT(100)" gives "WAIT", and
            // "\endtext" gives "endtext".
            string body = line.Substring(1);
            int open = body.IndexOf('(');
            if (open >= 0)
            {
                body = body.Substring(0, open);
            }
            return body.Trim();
        }

        /// <summary>The text between the first '(' and the last ')'.</summary>
        private static string ArgText(string line)
        {
            int open = line.IndexOf('(');
            // The last ')' is used, so brackets inside the arguments are kept. Text without a ')'
            // after its '(' gives an empty string.
            int close = line.LastIndexOf(')');
            if (open < 0 || close < open)
            {
                return string.Empty;
            }
            return line.Substring(open + 1, close - open - 1);
        }

        /// <summary>Comma-separated arguments, quotes removed.</summary>
        private List<string> Args(string line)
        {
            List<string> args = new List<string>();
            string text = ArgText(line);
            // "()" or no brackets at all give an empty list, so every Str and Int call falls back
            // to its default.
            if (text.Trim().Length == 0)
            {
                return args;
            }
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"')
                {
                    // Quotes are dropped and toggle quoting, so commas between them stay in the
                    // argument: MENU(1,"Yes, go",lbl) gives "1", "Yes, go" and "lbl".
                    quoted = !quoted;
                    continue;
                }
                if (c == ',' && !quoted)
                {
                    args.Add(current.ToString().Trim());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            args.Add(current.ToString().Trim());
            return args;
        }

        private string Str(List<string> args, int index, string fallback)
        {
            // A missing or empty argument gives the fallback, so "\SE_PLAY(0,"x",,50)" keeps the
            // default repeat of 1.
            if (index >= args.Count || args[index].Length == 0)
            {
                return fallback;
            }
            // An argument starting with '$' is read as a variable; quotes are already gone, so
            // "$x" in quotes is read as a variable too.
            return args[index].StartsWith("$") ? GetVariable(args[index]) : args[index];
        }

        private int Int(List<string> args, int index, int fallback)
        {
            // A null fallback tells a missing argument apart from one that is given.
            string text = Str(args, index, null);
            if (text == null)
            {
                return fallback;
            }
            // int.Parse throws FormatException when the argument, or the variable it names, is not
            // an integer.
            return int.Parse(text);
        }
    }
}
