using System.Collections.Generic;
using UnityEngine;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// Common part of the quest and side-quest detail windows: their texts "Text/&lt;key&gt;" and
    /// ImageControllers "Image/&lt;key&gt;", found once by key; a missing part is skipped.
    /// </summary>
    public abstract class DetailWindowParts : UIBaseObjectController
    {
        private Dictionary<string, TextMeshProUGUI> textDic = new Dictionary<string, TextMeshProUGUI>();
        private Dictionary<string, ImageController> imageDic = new Dictionary<string, ImageController>();
        private bool isInitialized = false;

        /// <summary>Keys of the texts under "Text/".</summary>
        protected abstract string[] TextKeys { get; }

        /// <summary>Keys of the images under "Image/".</summary>
        protected abstract string[] ImageKeys { get; }

        /// <summary>Finds the parts and hides the window.</summary>
        public void Initialize()
        {
            FindParts();
            SetActive(false);
        }

        public void Close()
        {
            SetActive(false);
        }

        protected void SetText(string key, string value)
        {
            TextMeshProUGUI text;
            if (textDic.TryGetValue(key, out text) && text != null)
            {
                text.text = value;
            }
        }

        protected void SetImage(string key, string directory, string imageName)
        {
            ImageController image;
            if (imageDic.TryGetValue(key, out image) && image != null)
            {
                ShowImage(image, directory, imageName);
            }
        }

        /// <summary>Shows directory + imageName, or hides the image when there is no name.</summary>
        internal static void ShowImage(ImageController image, string directory, string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
            {
                image.SetActive(false);
            }
            else
            {
                image.ChangeSprite(directory + imageName);
                image.SetActive(true);
            }
        }

        protected void FindParts()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            foreach (string key in TextKeys)
            {
                Transform child = FindChild(gameObject, "Text/" + key);
                textDic[key] = child != null ? child.GetComponent<TextMeshProUGUI>() : null;
            }
            foreach (string key in ImageKeys)
            {
                Transform child = FindChild(gameObject, "Image/" + key);
                imageDic[key] = child != null ? child.GetComponent<ImageController>() : null;
            }
        }
    }
}
