using System;

/// <summary>
/// Where one file lies in a packed archive: its name, offset and length.
/// </summary>
[Serializable]
public class PackInfo
{
    public string fileName;
    public int index;
    public int size;
}
