using System.Collections.Generic;
using UnityEngine;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// Detail window of a side quest: name, rank, reward, weeks left, description, three icons and
    /// the three skills it asks for.
    /// View: texts "Text/name", "Text/rank", "Text/goal", "Text/weekCount", "Text/detail" and
    /// ImageControllers "Image/icon1" to "Image/icon3", "Image/skillIcon1" to "Image/skillIcon3".
    /// </summary>
    public class DetailWindowSidequest : UIBaseObjectController
    {
        private const string CommonDirectory = "common/";
        private const string SkillDirectory = "icon/";

        private Dictionary<string, TextMeshProUGUI> textDic = new Dictionary<string, TextMeshProUGUI>();
        private Dictionary<string, ImageController> imageDic = new Dictionary<string, ImageController>();
        private bool isInitialized = false;

        /// <summary>Finds the parts and hides the window.</summary>
        public void Initialize()
        {
            FindParts();
            SetActive(false);
        }

        /// <summary>Fills the window and shows it.</summary>
        public void Show(DetailWindowSidequestParam param)
        {
            FindParts();
            SetText("name", param.name);
            SetText("rank", param.rank);
            SetText("goal", param.goal);
            SetText("weekCount", param.weekCountText);
            SetText("detail", param.detail);
            SetImage("icon1", CommonDirectory, param.icon1);
            SetImage("icon2", CommonDirectory, param.icon2);
            SetImage("icon3", SkillDirectory, param.icon3);
            SetImage("skillIcon1", SkillDirectory, param.skillIcon1);
            SetImage("skillIcon2", SkillDirectory, param.skillIcon2);
            SetImage("skillIcon3", SkillDirectory, param.skillIcon3);
            SetActive(true);
        }

        public void Close()
        {
            SetActive(false);
        }

        private void SetText(string key, string value)
        {
            TextMeshProUGUI text;
            if (textDic.TryGetValue(key, out text) && text != null)
            {
                text.text = value;
            }
        }

        private void SetImage(string key, string directory, string imageName)
        {
            ImageController image;
            if (!imageDic.TryGetValue(key, out image) || image == null)
            {
                return;
            }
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

        private void FindParts()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            foreach (string key in new string[] { "name", "rank", "goal", "weekCount", "detail" })
            {
                Transform child = FindChild(gameObject, "Text/" + key);
                textDic[key] = child != null ? child.GetComponent<TextMeshProUGUI>() : null;
            }
            foreach (string key in new string[] { "icon1", "icon2", "icon3", "skillIcon1", "skillIcon2", "skillIcon3" })
            {
                Transform child = FindChild(gameObject, "Image/" + key);
                imageDic[key] = child != null ? child.GetComponent<ImageController>() : null;
            }
        }
    }
}
