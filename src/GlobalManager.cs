using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Script variables and labels of every scenario file: INGAME and PERMAN variables (names with
/// the leading $), the global labels (label to file path), local labels, macros.
/// </summary>
public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
    private Dictionary<string, string> ingames = new Dictionary<string, string>();
    private Dictionary<string, string> permans = new Dictionary<string, string>();
    private Dictionary<string, string> localVariables = new Dictionary<string, string>();
    private Dictionary<string, string> globalLabels = new Dictionary<string, string>();
    private Dictionary<string, string> localLabels = new Dictionary<string, string>();
    private Dictionary<string, int> macros = new Dictionary<string, int>();
    private string[] scriptFiles = new string[0];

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
        ingames = new Dictionary<string, string>(saveIngames);
        permans = new Dictionary<string, string>(savePermans);
        localVariables = new Dictionary<string, string>(saveLocalVariable);
    }

    /// <summary>Puts every variable back to its declared start value (new game).</summary>
    public void ClearAllVariable()
    {
        throw new global::System.NotImplementedException();
    }
}
