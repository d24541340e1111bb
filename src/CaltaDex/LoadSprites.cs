/*
 * Registers with the scene's ResourceManager the image sets of each screen, single CG thumbnails
 * and character pictures, each under a removable priority. Each entry point finds the manager and
 * asks whether the packed bin file exists. If it does, SetupSpriteData fills spriteDataDic under a
 * folder key and each entry is registered with LoadBinSprite; otherwise PNG files are loaded from
 * StreamingAssets directly. Thumbnails use their own priority so RemoveCGThumbnail can drop them
 * as a group.
 */
using System.IO;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Registers the sprites of a screen with the ResourceManager: the images of the screen's
    /// folders under StreamingAssets/uigis/sys/. The packed uigis.bin / gis.bin are never read:
    /// where one exists, its path registers nothing.
    /// </summary>
    public class LoadSprites
    {
        /// <summary>Sprite priorities; sprites of one priority can be removed together.</summary>
        public enum Priority
        {
            Normal = 0,
            High = 1,
            Thumbnail = 2,
        }

        private const string UigisPath = "/uigis/sys/";
        private const string ThumbsPath = "/gis/thumbs/";

        /// <summary>
        /// Looked up by name on every access, and throws NullReferenceException when no
        /// ResourceManager object exists, so each method reads it once into a local.
        /// </summary>
        private ResourceManager Manager
        {
            get { return GameObject.Find("ResourceManager").GetComponent<ResourceManager>(); }
        }

        public void TitleSceneSprites()
        {
            LoadUigisFolder("title/");
        }

        public void AdventureSceneSprites()
        {
            LoadUigisFolder("adv/");
            // Subfolders need their own calls because the plain-file path lists only the top
            // directory of each folder.
            LoadUigisFolder("adv/menu/");
            LoadUigisFolder("popupmenu/");
            LoadUigisFolder("select/");
        }

        public void BacklogSceneSprites()
        {
            LoadUigisFolder("backlog/");
        }

        public void ConfigSceneSprites()
        {
            LoadUigisFolder("config/");
        }

        public void GallerySceneSprites()
        {
            LoadUigisFolder("extra/");
        }

        public void HelpSceneSprites()
        {
            LoadUigisFolder("help/");
        }

        /// <summary>Thumbnails of the CG gallery (page numbers start at 1).</summary>
        public void CGThumbnail(int page)
        {
            ResourceManager manager = Manager;
            if (manager.CheckGisSpriteBinFile())
            {
                manager.SetupSpriteData("gis.bin", ThumbsPath, string.Empty);
                // An empty file path asks SetupSpriteData for the whole folder key. After
                // registering, the key is removed so the dictionary no longer holds that folder's
                // entries.
                foreach (SpriteData data in manager.spriteDataDic[ThumbsPath])
                {
                    manager.LoadBinSprite(data.fileName, data.fileData, (int)Priority.Thumbnail);
                }
                manager.spriteDataDic.Remove(ThumbsPath);
                return;
            }
            string folder = Application.streamingAssetsPath + ThumbsPath;
            if (Directory.Exists(folder))
            {
                // The pattern *png takes any name ending in png, in this folder only; a missing
                // folder registers nothing.
                foreach (string file in Directory.GetFiles(folder, "*png", SearchOption.TopDirectoryOnly))
                {
                    manager.Load(file, (int)Priority.Thumbnail);
                }
            }
        }

        /// <summary>
        /// One CG thumbnail. With gis.bin its data is left in spriteDataDic["/gis/thumbs/"] for the
        /// caller; otherwise the file is registered.
        /// </summary>
        public void CGThumbnail(string fileName)
        {
            ResourceManager manager = Manager;
            if (manager.CheckGisSpriteBinFile())
            {
                manager.SetupSpriteData("gis.bin", ThumbsPath, ThumbsPath + fileName + ".png");
                return;
            }
            manager.Load(Application.streamingAssetsPath + ThumbsPath + fileName + ".png", (int)Priority.Thumbnail);
        }

        public void RemoveCGThumbnail()
        {
            Manager.SpriteRemoveSetPriority((int)Priority.Thumbnail);
        }

        /// <summary>A standing picture or face: rootPath (under StreamingAssets) + fileName.png.</summary>
        public void StandCharFace(string rootPath, string fileName)
        {
            ResourceManager manager = Manager;
            // Example: rootPath chara/stand and fileName a01 give /chara/stand/a01.png, and the
            // packed lookup uses the folder key /chara/stand/.
            string path = "/" + rootPath + "/" + fileName + ".png";
            if (manager.CheckGisSpriteBinFile())
            {
                string folder = "/" + rootPath + "/";
                manager.SetupSpriteData("gis.bin", folder, path);
                // Registers whatever SetupSpriteData put under the folder key, then drops that
                // key.
                foreach (SpriteData data in manager.spriteDataDic[folder])
                {
                    manager.LoadBinSprite(data.fileName, data.fileData, (int)Priority.Normal);
                }
                manager.spriteDataDic.Remove(folder);
                return;
            }
            manager.Load(Application.streamingAssetsPath + path, (int)Priority.Normal);
        }

        /// <summary>Registers every image of uigis/sys/folder (packed or plain).</summary>
        private void LoadUigisFolder(string folder)
        {
            ResourceManager manager = Manager;
            if (manager.CheckUigisSpriteBinFile())
            {
                // folder ends in a slash, so the key is e.g. /uigis/sys/adv/menu/, the same
                // relative path the plain-file branch builds below.
                string key = UigisPath + folder;
                manager.SetupSpriteData("uigis.bin", key, string.Empty);
                foreach (SpriteData data in manager.spriteDataDic[key])
                {
                    manager.LoadBinSprite(data.fileName, data.fileData, (int)Priority.Normal);
                }
                manager.spriteDataDic.Remove(key);
                return;
            }
            string path = Application.streamingAssetsPath + UigisPath + folder;
            if (!Directory.Exists(path))
            {
                return;
            }
            string[] fileNames = Directory.GetFiles(path, "*png", SearchOption.TopDirectoryOnly);
            // XML files from the same folder are passed along with the PNGs in a single Load call.
            string[] xmlNames = Directory.GetFiles(path, "*xml", SearchOption.TopDirectoryOnly);
            manager.Load(fileNames, xmlNames, (int)Priority.Normal);
        }
    }
}
