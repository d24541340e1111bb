using System.Collections.Generic;
using UnityEngine;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// Detail window of a quest: name, floor, reward, goal, description and four icons.
    /// View: texts "Text/name", "Text/floortext", "Text/gold", "Text/goaltext", "Text/infotext"
    /// and ImageControllers "Image/icon1" to "Image/icon4".
    /// </summary>
    public class DetailWindowQuest : UIBaseObjectController
    {
        private const string IconDirectory = "common/";

        private Dictionary<string, TextMeshProUGUI> textDic = new Dictionary<string, TextMeshProUGUI>();
        private List<ImageController> iconList = new List<ImageController>();
        private bool isInitialized = false;

        /// <summary>Finds the parts and hides the window.</summary>
        public void Initialize()
        {
            FindParts();
            SetActive(false);
        }

        /// <summary>Fills the window and shows it.</summary>
        public void Show(DetailWindowQuestParam param)
        {
            FindParts();
            SetText("name", param.name);
            SetText("floortext", param.floortext);
            SetText("gold", param.gold.ToString());
            SetText("goaltext", param.goaltext);
            SetText("infotext", param.infotext);
            SetIcon(0, param.icon1);
            SetIcon(1, param.icon2);
            SetIcon(2, param.icon3);
            SetIcon(3, param.icon4);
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

        private void SetIcon(int index, string iconName)
        {
            if (index >= iconList.Count || iconList[index] == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(iconName))
            {
                iconList[index].SetActive(false);
            }
            else
            {
                iconList[index].ChangeSprite(IconDirectory + iconName);
                iconList[index].SetActive(true);
            }
        }

        private void FindParts()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            foreach (string key in new string[] { "name", "floortext", "gold", "goaltext", "infotext" })
            {
                Transform child = FindChild(gameObject, "Text/" + key);
                textDic[key] = child != null ? child.GetComponent<TextMeshProUGUI>() : null;
            }
            for (int i = 1; i <= 4; i++)
            {
                Transform child = FindChild(gameObject, "Image/icon" + i);
                iconList.Add(child != null ? child.GetComponent<ImageController>() : null);
            }
        }
    }
}
