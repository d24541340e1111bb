using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the sprites the screens use, by key "folder/name" (the file's folder and its name
/// without extension, e.g. "common/cmd_btn_back" for .../gameui/common/cmd_btn_back.png).
/// Sprites come from the plain StreamingAssets folders. The packed archives (gameui.bin,
/// uigis.bin, gis.bin) are never read: where one exists, its path registers nothing. Prefabs
/// come from Resources.
/// Lives on the scene object named "ResourceManager".
/// </summary>
public class ResourceManager : MonoBehaviour
{
    private const string GameUigisBinFile = "/gameui.bin";
    private const string UigisBinFile = "/uigis.bin";
    private const string GisBinFile = "/gis.bin";

    /// <summary>Files taken out of a packed archive, by folder key (e.g. "/gameui/icon/").</summary>
    public Dictionary<string, SpriteData[]> spriteDataDic = new Dictionary<string, SpriteData[]>();

    private readonly Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();
    private readonly Dictionary<string, int> priorityDic = new Dictionary<string, int>();

    /// <summary>Key of a file path: its folder name and its name without extension.</summary>
    private static string SpriteKey(string path)
    {
        string name = Path.GetFileNameWithoutExtension(path);
        string folder = Path.GetFileName(Path.GetDirectoryName(path));
        return string.IsNullOrEmpty(folder) ? name : folder + "/" + name;
    }

    /// <summary>
    /// Registers the image at path (full path of a StreamingAssets file) under its key. A missing
    /// file gives a blank sprite named after the key.
    /// </summary>
    public void Load(string path, int priority)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        string key = SpriteKey(path);
        if (File.Exists(path))
        {
            AddSprite(key, CreateSprite(key, File.ReadAllBytes(path)), priority);
        }
        else
        {
            AddSprite(key, Resources.Load<Sprite>(key), priority);
        }
    }

    /// <summary>Registers every image of fileNames. xmlNames are the skin files beside them.</summary>
    public void Load(string[] fileNames, string[] xmlNames, int priority)
    {
        foreach (string fileName in fileNames)
        {
            Load(fileName, priority);
        }
    }

    private void AddSprite(string key, Sprite sprite, int priority)
    {
        spriteDic[key] = sprite;
        priorityDic[key] = priority;
    }

    /// <summary>A sprite of the whole image in data (PNG bytes), named after its key.</summary>
    private static Sprite CreateSprite(string key, byte[] data)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(data);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        sprite.name = key;
        return sprite;
    }

    public Sprite GetSprite(string name)
    {
        Sprite sprite;
        if (spriteDic.TryGetValue(name, out sprite))
        {
            return sprite;
        }
        // Not loaded: a blank sprite named after the key.
        return Resources.Load<Sprite>(name);
    }

    public bool FindSprite(string name)
    {
        return spriteDic.ContainsKey(name);
    }

    public T LoadResource<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    public void AllSpriteRemove()
    {
        spriteDic.Clear();
        priorityDic.Clear();
    }

    /// <summary>Removes the sprites loaded with the given priority.</summary>
    public void SpriteRemoveSetPriority(int priority)
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, int> pair in priorityDic)
        {
            if (pair.Value == priority)
            {
                keys.Add(pair.Key);
            }
        }
        foreach (string key in keys)
        {
            spriteDic.Remove(key);
            priorityDic.Remove(key);
        }
    }

    public bool CheckGameUigisSpriteBinFile()
    {
        return File.Exists(Application.streamingAssetsPath + GameUigisBinFile);
    }

    public bool CheckUigisSpriteBinFile()
    {
        return File.Exists(Application.streamingAssetsPath + UigisBinFile);
    }

    public bool CheckGisSpriteBinFile()
    {
        return File.Exists(Application.streamingAssetsPath + GisBinFile);
    }

    /// <summary>
    /// Reads the index of the packed archives. Only the packed path uses it, and the archives
    /// are not shipped, so there is nothing to read.
    /// </summary>
    public void SetupPackInfoData()
    {
    }

    /// <summary>
    /// Puts the files of folderPath (all, or the one named fileName) from the packed archive
    /// binFileName into spriteDataDic[folderPath]. Without the archive the entry is empty.
    /// </summary>
    public void SetupSpriteData(string binFileName, string folderPath, string fileName, List<string> fileNameList = null)
    {
        spriteDataDic[folderPath] = new SpriteData[0];
    }

    /// <summary>Registers one image taken out of a packed archive.</summary>
    public void LoadBinSprite(string fileName, byte[] fileData, int priority)
    {
        string key = SpriteKey(fileName);
        AddSprite(key, CreateSprite(key, fileData), priority);
    }

    /// <summary>Registers the images (and skins) taken out of a packed archive.</summary>
    public void BinLoad(Dictionary<string, byte[]> fileNameDataList, Dictionary<string, string> xmlFileNameDataList, int priority)
    {
        foreach (KeyValuePair<string, byte[]> pair in fileNameDataList)
        {
            LoadBinSprite(pair.Key, pair.Value, priority);
        }
    }
}
