/*
 * Drives one row of the side quest order list, showing a quest's name, its remaining or total
 * weeks, and whether it has been cleared. Initialize gathers the images, the toggle button and the
 * texts by child name. For id -1 it leaves the row as an inactive placeholder; otherwise it fills
 * the row through SetParam. SetParam reads QuestManager: ordered quests show the weeks left, and
 * other quests show their length from the master data. OrderAlready only reveals the order mark
 * that Initialize hides.
 */
using System.Collections.Generic;
using TMPro;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// サイドクエスト受注部分のUIの制御を行うクラス
    /// </summary>
    public class SideQuestOrderParts : AbstractObject
    {
        private List<ImageController> uiList = new List<ImageController>();
        /// <summary>
        /// Public so other code can reach the row's toggle button. Index it by ButtonType.
        /// </summary>
        public List<ToggleButtonController> buttonList = new List<ToggleButtonController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        private string directory = "quest/";

        private enum UIImageType
        {
            sidequest_bg_order,
            sidequest_bg_order_icon,
            sidequest_order_clear_image,
        }

        private enum ButtonType
        {
            sidequest_btn_order_onmouse,
        }

        private enum TextMeshType
        {
            sidequest_area_order_name,
            sidequest_area_order_week,
        }

        /// <summary>
        /// The mark shown by OrderAlready. It starts hidden.
        /// </summary>
        private ImageController order_set { get; set; }

        /// <summary>
        /// Quest id given to Initialize, or -1 for an empty row.
        /// </summary>
        public int questid { get; private set; }

        public void Initialize(int sidequestid)
        {
            questid = sidequestid;

            // ui
            var ui = FindChild(gameObject, "Image");
            for (int i = 0; i < ui.childCount; i++)
            {
                uiList.Add(FindChild(ui.gameObject, ((UIImageType)i).ToString()).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, ((UIImageType)i).ToString());
            }
            // The order mark sits directly under the row rather than under Image, so it is looked
            // up separately.
            order_set = FindChild(this.gameObject, "sidequest_order_set").GetComponent<ImageController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(order_set, directory, "sidequest_order_set");
            order_set.SetActive(false);


            // button
            var button = FindChild(gameObject, "Button");
            for (int i = 0; i < button.childCount; i++)
            {
                buttonList.Add(FindChild(button.gameObject, ((ButtonType)i).ToString()).GetComponent<ToggleButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((ButtonType)i).ToString());
            }

            var text = FindChild(gameObject, "Text");
            for (int i = 0; i < text.childCount; i++)
            {
                textmeshList.Add(FindChild(text.gameObject, ((TextMeshType)i).ToString()).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], ((TextMeshType)i).ToString());
            }

            // -1 marks an empty slot. The clear mark is hidden, the button is disabled, and the
            // texts stay as set up from the database.
            if(sidequestid == -1)
            {
                uiList[(int)UIImageType.sidequest_order_clear_image].SetActive(false);
                buttonList[(int)ButtonType.sidequest_btn_order_onmouse].SetInteractive(false);
            }
            else
            {
                SetParam(sidequestid);
            }
        }

        public void SetParam(int sidequestid)
        {
            // An entry in s_sideQuestOrder means the quest is already ordered, and the week text
            // shows clear week minus progress week (5 and 2 give 3). Otherwise the name and week
            // count come from d_sideQuestList.
            if (QuestManager.Instance.s_sideQuestOrder.ContainsKey(sidequestid))
            {
                var Gide = (QuestManager.Instance.s_sideQuestOrder[sidequestid].sideQuestClearWeek - QuestManager.Instance.s_sideQuestOrder[sidequestid].sideQuestProgressWeek);
                textmeshList[(int)TextMeshType.sidequest_area_order_name].text = QuestManager.Instance.s_sideQuestOrder[sidequestid].sideQuestShowName;
                textmeshList[(int)TextMeshType.sidequest_area_order_week].text = Gide.ToString();
            }
            else
            {
                textmeshList[(int)TextMeshType.sidequest_area_order_name].text = QuestManager.Instance.d_sideQuestList[sidequestid].sideQuestShowName;
                textmeshList[(int)TextMeshType.sidequest_area_order_week].text = QuestManager.Instance.d_sideQuestList[sidequestid].sideQuestWeekValue.ToString();
            }
            // The clear mark appears only when s_sideQuestSet has this quest with
            // sideQuestClearFlag equal to 1. A missing entry hides the mark and ends the method.
            if (!QuestManager.Instance.s_sideQuestSet.ContainsKey(sidequestid))
            {
                uiList[(int)UIImageType.sidequest_order_clear_image].SetActive(false);
                return;
            }

            if (QuestManager.Instance.s_sideQuestSet[sidequestid].sideQuestClearFlag == 1)

            {
                uiList[(int)UIImageType.sidequest_order_clear_image].SetActive(true);
            }
            else
            {
                uiList[(int)UIImageType.sidequest_order_clear_image].SetActive(false);
            }
        }

        public void OrderAlready()
        {
            order_set.SetActive(true);
        }
    }
}
