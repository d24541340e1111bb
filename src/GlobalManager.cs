using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Script variables and labels of every scenario file. When it wakes it reads all
/// StreamingAssets/scripts/*.snr once: global labels (:name, label to file path), local labels
/// (:@name), macros (\MACRO(NAME)) and the EXTERN INGAME / EXTERN PERMAN declarations with their
/// start values. Variable names keep their leading $.
/// </summary>
public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
    private const string ScriptFolder = "scripts";

    private Dictionary<string, string> ingames = new Dictionary<string, string>();
    private Dictionary<string, string> permans = new Dictionary<string, string>();
    private Dictionary<string, string> localVariables = new Dictionary<string, string>();
    private Dictionary<string, string> globalLabels = new Dictionary<string, string>();
    private Dictionary<string, string> localLabels = new Dictionary<string, string>();
    private Dictionary<string, int> macros = new Dictionary<string, int>();
    // File of each macro defined with \MACRO (game commands have none).
    private Dictionary<string, string> macroFiles = new Dictionary<string, string>();
    private string[] scriptFiles = new string[0];

    /// <summary>INGAME start values from the declarations; a new game starts from these.</summary>
    private Dictionary<string, string> ingameDefaults = new Dictionary<string, string>();

    protected override void Awake()
    {
        base.Awake();
        ReadAllScript();
    }

    /// <summary>
    /// Collects labels, macros and declarations from every scenario file.
    /// </summary>
    private void ReadAllScript()
    {
        string folder = Application.streamingAssetsPath + "/" + ScriptFolder;
        string[] files = Directory.GetFiles(folder, "*.snr").OrderBy(f => Path.GetFileName(f), global::System.StringComparer.Ordinal).ToArray();
        scriptFiles = files.Select(f => ScriptFolder + "/" + Path.GetFileName(f)).ToArray();

        for (int f = 0; f < files.Length; f++)
        {
            string scriptPath = scriptFiles[f];
            string[] lines = File.ReadAllText(files[f], Encoding.UTF8).Split('\n');
            bool comment = false;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Replace("\r", string.Empty).Trim(' ', '\t');
                if (comment)
                {
                    if (line.Contains("*/"))
                    {
                        comment = false;
                    }
                    continue;
                }
                if (line.StartsWith("/*"))
                {
                    comment = !line.Contains("*/");
                    continue;
                }
                if (line.Length == 0 || line.StartsWith("//"))
                {
                    continue;
                }

                if (line.StartsWith(":"))
                {
                    string label = line.Replace(":", string.Empty).Trim();
                    if (label.StartsWith("@"))
                    {
                        localLabels[label] = scriptPath;
                    }
                    else
                    {
                        globalLabels.Add(label, scriptPath);
                    }
                }
                else if (line.StartsWith("\\MACRO("))
                {
                    string name = line.Substring(7).Replace(")", string.Empty).Replace("\"", string.Empty).Trim();
                    macros[name] = i;
                    macroFiles[name] = scriptPath;
                }
                else if (line.StartsWith("\\") && CaltaDex.System.ScriptGameOrder.Instance.CheckGameOrder(line.Split('(')[0]))
                {
                    // A game command (a super macro of ScriptGameOrder) is a registered command too.
                    string name = line.Split('(')[0].Substring(1);
                    if (!macros.ContainsKey(name))
                    {
                        macros[name] = i;
                    }
                }
                else if (line.StartsWith("EXTERN INGAME ") || line.StartsWith("EXTERN PERMAN "))
                {
                    // EXTERN INGAME $name = value
                    string[] words = line.Split(' ');
                    string name = words[2];
                    string value = words.Length >= 5 ? words[4].Replace("\"", string.Empty) : "0";
                    if (words[1] == "INGAME")
                    {
                        ingameDefaults[name] = value;
                        ingames[name] = value;
                    }
                    else
                    {
                        permans[name] = value;
                    }
                }
            }
        }
    }

    public Dictionary<string, string> GetAllIngames()
    {
        return ingames;
    }

    public Dictionary<string, string> GetAllPermans()
    {
        return permans;
    }

    public Dictionary<string, string> GetAllLocalVariable()
    {
        return localVariables;
    }

    public Dictionary<string, string> GetAllGlobalLabel()
    {
        return globalLabels;
    }

    public Dictionary<string, string> GetAllLocalLabel()
    {
        return localLabels;
    }

    public Dictionary<string, int> GetAllMacro()
    {
        return macros;
    }

    /// <summary>File that defines the script macro name; null when there is none.</summary>
    public string GetMacroFile(string name)
    {
        string file = null;
        macroFiles.TryGetValue(name, out file);
        return file;
    }

    public string[] GetAllScriptFile()
    {
        return scriptFiles;
    }

    /// <summary>Value of an INGAME variable; null when it is not declared.</summary>
    public string GetIngameVal(string name)
    {
        string value = null;
        ingames.TryGetValue(name, out value);
        return value;
    }

    /// <summary>Sets an INGAME variable (declaring it when new).</summary>
    public void UpdateIngame(string name, string value)
    {
        ingames[name] = value;
    }

    /// <summary>Takes the variables of a save.</summary>
    public void ResetAllVariable(Dictionary<string, string> saveIngames, Dictionary<string, string> savePermans, Dictionary<string, string> saveLocalVariable)
    {
        Refill(ingames, saveIngames);
        Refill(permans, savePermans);
        Refill(localVariables, saveLocalVariable);
    }

    /// <summary>
    /// New game: INGAME variables back to their declared start values, no local variables.
    /// PERMAN variables belong to the player and stay.
    /// </summary>
    public void ClearAllVariable()
    {
        Refill(ingames, ingameDefaults);
        localVariables.Clear();
    }

    /// <summary>The dictionaries handed out stay the same objects; only their contents change.</summary>
    private static void Refill(Dictionary<string, string> target, Dictionary<string, string> source)
    {
        Dictionary<string, string> copy = new Dictionary<string, string>(source);
        target.Clear();
        foreach (KeyValuePair<string, string> item in copy)
        {
            target.Add(item.Key, item.Value);
        }
    }
}
