using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads an ini file: "[Section]" lines, "Key=Value" lines, comments starting with ';' or '#'.
/// Open reads the whole file, so the file may be deleted before the values are asked for.
/// </summary>
public class iniFileLoader
{
    /// <summary>Values by section, then by key.</summary>
    private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>Reads the file at path (UTF-8).</summary>
    public void Open(string path)
    {
        sections.Clear();
        Dictionary<string, string> section = null;
        foreach (string rawLine in File.ReadAllLines(path))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
            {
                continue;
            }
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                string name = line.Substring(1, line.Length - 2).Trim();
                if (!sections.TryGetValue(name, out section))
                {
                    section = new Dictionary<string, string>();
                    sections.Add(name, section);
                }
                continue;
            }
            int equal = line.IndexOf('=');
            if (section == null || equal < 0)
            {
                continue;
            }
            section[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
        }
    }

    /// <summary>Value of key in section; empty when there is none.</summary>
    public string GetProfileValue(string sectionName, string key)
    {
        Dictionary<string, string> section;
        string value;
        if (sections.TryGetValue(sectionName, out section) && section.TryGetValue(key, out value))
        {
            return value;
        }
        return string.Empty;
    }
}
