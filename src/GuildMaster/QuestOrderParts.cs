/*
 * Drives one quest entry in a quest list. Initialize records the quest id and gathers the images,
 * the order button and two texts by child names that match enum members. It styles each from its
 * G_Uigis record under "quest/", hides the ordered and finished markers, and calls SetParam.
 * SetParam reads QuestManager: unknown quests get their icons hidden and their button disabled,
 * while known quests get a name, a reward level, a story icon and a finished marker. IsOrder and
 * IsFinish switch the two markers directly, and a later SetParam can overwrite them.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    public class QuestOrderParts : AbstractObject
    {
        /// <summary>
        /// Public because buttonList is public. Its single member indexes the only toggle button.
        /// </summary>
        public enum ButtonType
        {
           quest_btn_order_onmouse,
        }

        private enum UIImageType
        {
            quest_bg_order,
            quest_bg_order_icon,
            quest_order_group_image,
        }

        private enum TextMeshType
        {
            quest_area_order_name,
            quest_area_order_level,
        }

        /// <summary>
        /// Set once by Initialize. SetParam takes its own id and does not update this one.
        /// </summary>
        public int questid { get; private set; }
        private ImageController quest_order_set;
        private ImageController quest_order_finish;
        private List<ImageController> uiList = new List<ImageController>();
        /// <summary>
        /// Public so owners can reach the toggle button. Filled in Initialize.
        /// </summary>
        public List<ToggleButtonController> buttonList = new List<ToggleButtonController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        private string directory = "quest/";


        public void Initialize(int _questid)
        {
            questid = _questid;

            Transform imagetrans  = FindChild(this.gameObject,"Image");
            for(int i =0; i < imagetrans.childCount; i++)
            {
                uiList.Add(FindChild(imagetrans.gameObject,((UIImageType)i).ToString()).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i],directory,((UIImageType)i).ToString());
            }
            quest_order_set = FindChild(this.gameObject,"quest_order_set").GetComponent<ImageController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(quest_order_set, directory,"quest_order_set");
            quest_order_set.SetActive(false);

            quest_order_finish = FindChild(this.gameObject,"quest_order_finish").GetComponent<ImageController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(quest_order_finish, directory,"quest_order_finish");
            quest_order_finish.SetActive(false);

            Transform buttontrans = FindChild(this.gameObject,"Button");
            for(int i =0; i < buttontrans.childCount; i++)
            {
                buttonList.Add(FindChild(buttontrans.gameObject,((ButtonType)i).ToString()).GetComponent<ToggleButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((ButtonType)i).ToString());
            }

            Transform textTrans =  FindChild(this.gameObject,"Text");
            for(int i =0; i < textTrans.childCount; i++)
            {
                textmeshList.Add(FindChild(textTrans.gameObject,((TextMeshType)i).ToString()).GetComponent<TextMeshProUGUI>());
                // Text setup takes only a task name, with no directory.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], ((TextMeshType)i).ToString());
            }
            SetParam(_questid);
        }

        public void SetParam(int _questid)
        {
            // A quest missing from s_questSet keeps whatever text the labels already had and
            // cannot be pressed.
            if(!QuestManager.Instance.s_questSet.ContainsKey(_questid))
            {
                uiList[(int)UIImageType.quest_order_group_image].SetActive(false);
                uiList[(int)UIImageType.quest_bg_order_icon].SetActive(false);
                buttonList[(int)ButtonType.quest_btn_order_onmouse].SetInteractive(false);

                return;
            }

            // The name and level come from d_questList, a separate table from s_questSet, so the
            // id must exist in both.
            textmeshList[(int)TextMeshType.quest_area_order_name].text = QuestManager.Instance.d_questList[_questid].questShowName;
            textmeshList[(int)TextMeshType.quest_area_order_level].text = QuestManager.Instance.d_questList[_questid].questRewardLevel.ToString();

            //ストーリーモードならアイコンを表示
            if(QuestManager.Instance.s_questSet[_questid].questStoryMode == 1)
            {
                uiList[(int)UIImageType.quest_order_group_image].SetActive(true);
            }
            else{
                uiList[(int)UIImageType.quest_order_group_image].SetActive(false);
            }

            //クリアフラグが立っていたら表示
            if(QuestManager.Instance.s_questSet[_questid].questClearFlag == 1 && QuestManager.Instance.s_questSet[_questid].questStoryMode == 1)
            {
                quest_order_finish.SetActive(true);
                quest_order_set.SetActive(false);
            }
            else
            {
                // Only the finished marker is hidden here. The ordered marker keeps its current
                // state.
                quest_order_finish.SetActive(false);
            }
        }

        public void IsOrder(bool flag)
        {
            quest_order_set.SetActive(flag);
        }

        public void IsFinish(bool flag)
        {
            quest_order_finish.SetActive(flag);
        }

    }
}
