/*
 * Fills one slot panel of the quest report with the name, texts, reward and four icons of a single
 * quest. The controller shows the panel and then calls Initialize(questid), which binds children
 * under Image and Text by enum name, sets each up from the UI database, and then has SetParam
 * write values read from QuestManager.d_questList.
 */
using System;
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using TMPro;

using UnityEngine;
using UnityEngine.UI;
namespace GuildMaster
{
    public class QuestReportParts : UIBaseObjectController
    {
        private List<ButtonController> buttonList = new List<ButtonController>();

        private List<ImageController> uiList = new List<ImageController>();

        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        /// <summary>
        ///ロード問題参照値 
        /// </summary>
        public int questid = -1;

        /// <summary>
        /// Prefix passed to UISetupFromDB for images only.
        /// </summary>
        readonly string directory = "quest/";

        /// <summary>
        /// Names are child names and database keys; ordinals are uiList indexes, so icon01 to
        /// icon04 sit at indexes 2 to 5.
        /// </summary>
        private enum UIImageType
        {
            goalquest_bg_info_name,
            goalquest_bg_info_value,
            goalquest_area_info_icon01,
            goalquest_area_info_icon02,
            goalquest_area_info_icon03,
            goalquest_area_info_icon04,
            goalquest_area_clear
        }
        private enum TextMeshType
        {
            goalquest_area_info_name,
            goalquest_area_description,
            goalquest_area_info_floor,
            goalquest_area_info_require,
            goalquest_area_reward,


        }



        /// <summary>
        /// The lists are only appended to, so a second call would add a second set while the enum
        /// indexes still point at the first.
        /// </summary>
        public void Initialize(int questid)
        {

            //シーンのリスト化
            Transform imageChild = FindChild(gameObject, "Image");
            // Image must not hold more children than the seven UIImageType members, since each
            // name comes from the enum by index.
            for (int i = 0; i < imageChild.childCount; ++i)
            {
                uiList.Add(FindChild(imageChild.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
            }
            //シーンのリスト化
            Transform textChild = FindChild(gameObject, "Text");
            // Text must not hold more children than the five TextMeshType members.
            for (int i = 0; i < textChild.childCount; ++i)
            {
                textmeshList.Add(FindChild(textChild.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], Enum.GetName(typeof(TextMeshType), i));

            }


            //パラメータを表示
            SetParam(questid);
        }

        //パラメータを表示
        void SetParam(int questid)
        {
            textmeshList[(int)TextMeshType.goalquest_area_info_name].text = QuestManager.Instance.d_questList[questid].questShowName;
            textmeshList[(int)TextMeshType.goalquest_area_description].text = QuestManager.Instance.d_questList[questid].questInfoText;
            textmeshList[(int)TextMeshType.goalquest_area_info_floor].text = QuestManager.Instance.d_questList[questid].questFloorText;
            textmeshList[(int)TextMeshType.goalquest_area_info_require].text = QuestManager.Instance.d_questList[questid].questGoalText;
            // This per-quest reward is one of the values the controller adds into its total.
            textmeshList[(int)TextMeshType.goalquest_area_reward].text = QuestManager.Instance.d_questList[questid].questRewardValue.ToString();


            // The four icon fields map in order to icon01 to icon04.
            string iconStr1 = QuestManager.Instance.d_questList[questid].questIconImage1;
            string iconStr2 = QuestManager.Instance.d_questList[questid].questIconImage2;
            string iconStr3 = QuestManager.Instance.d_questList[questid].questIconImage3;
            string iconStr4 = QuestManager.Instance.d_questList[questid].questIconImage4;

            // Each icon name is a sprite path under "common/".
            uiList[(int)UIImageType.goalquest_area_info_icon01].ChangeSprite("common/" + iconStr1);
            uiList[(int)UIImageType.goalquest_area_info_icon02].ChangeSprite("common/" + iconStr2);
            uiList[(int)UIImageType.goalquest_area_info_icon03].ChangeSprite("common/" + iconStr3);
            uiList[(int)UIImageType.goalquest_area_info_icon04].ChangeSprite("common/" + iconStr4);

        }
    }
}
