/*
 * Fills the dungeon info panel. Initialize binds its images and texts by name from layout data.
 * SetParam shows a quest's description, goal, required floor, name, reward and four icons, and
 * SetFloorInfo shows a floor's description and name. OnExit blanks every text and hides the four
 * quest icons. Initialize must run first, because the other three methods index the lists it
 * fills.
 */
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using System;

namespace GuildMaster
{
    public class DungeonInfoArea : UIBaseObjectController
    {
        enum UIImageType
        {
            dungeon_bg_floor,
            dungeon_bg_info_value,
            dungeon_icon_floor,
            dungeon_bg_info_name,
            dungeon_area_info_icon01,
            dungeon_area_info_icon02,
            dungeon_area_info_icon03,
            dungeon_area_info_icon04,
        }

        /// <summary>
        /// Member order must match the child order under Text, because child i is looked up by the
        /// name of value i and stored at index i.
        /// </summary>
        enum TextMeshType
        {
            dungeon_area_description,
            dungeon_area_floorinfo,
            dungeon_area_info_require,
            dungeon_area_info_name,
            dungeon_area_floorname,
            dungeon_area_info_floor,
            dungeon_area_reward,
        }

        /// <summary>
        /// Used for every image bound in Initialize; quest icons set later by SetParam come from
        /// common/ instead.
        /// </summary>
        private string directory = "quest/";

        List<ImageController> uiList = new List<ImageController>();
        List<TextMeshProUGUI> textList = new List<TextMeshProUGUI>();

        public void Initialize()
        {
            var imageBase = FindChild(gameObject, "Image");
            for (int i = 0; i < imageBase.childCount; ++i)
            {
                uiList.Add(FindChild(imageBase.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
            }

            // テキストの配置
            var textBase = FindChild(gameObject, "Text");
            for (int i = 0; i < textBase.childCount; ++i)
            {
                textList.Add(FindChild(textBase.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textList[i], Enum.GetName(typeof(TextMeshType), i));
            }
        }

        /// <summary>
        /// Clears all texts, including the floor texts set by SetFloorInfo, but hides only the four
        /// quest icons; the backgrounds stay visible.
        /// </summary>
        public void OnExit()
        {
            // テキスト初期化
            foreach (var text in textList)
            {
                text.text = string.Empty;
            }
            // 画像初期化
            uiList[(int)UIImageType.dungeon_area_info_icon01].SetActive(false);
            uiList[(int)UIImageType.dungeon_area_info_icon02].SetActive(false);
            uiList[(int)UIImageType.dungeon_area_info_icon03].SetActive(false);
            uiList[(int)UIImageType.dungeon_area_info_icon04].SetActive(false);
        }

        public void SetParam(int _questid)
        {
            // Shown again here because OnExit hides them.
            uiList[(int)UIImageType.dungeon_area_info_icon01].SetActive(true);
            uiList[(int)UIImageType.dungeon_area_info_icon02].SetActive(true);
            uiList[(int)UIImageType.dungeon_area_info_icon03].SetActive(true);
            uiList[(int)UIImageType.dungeon_area_info_icon04].SetActive(true);

            // The quest is looked up by id in QuestManager's quest list; the floor texts are left
            // as SetFloorInfo last wrote them.
            var d_quest = QuestManager.Instance.d_questList[_questid];
            textList[(int)TextMeshType.dungeon_area_description].text = d_quest.questInfoText;       // クエスト紹介文
            textList[(int)TextMeshType.dungeon_area_info_floor].text = d_quest.questFloorText;       // クリアに必要な到達階
            textList[(int)TextMeshType.dungeon_area_info_name].text = d_quest.questShowName;          // クエスト名
            textList[(int)TextMeshType.dungeon_area_info_require].text = d_quest.questGoalText;       // 達成条件
            textList[(int)TextMeshType.dungeon_area_reward].text = d_quest.questRewardValue.ToString();   // 報酬額
            uiList[(int)UIImageType.dungeon_area_info_icon01].ChangeSprite("common/" + d_quest.questIconImage1);
            uiList[(int)UIImageType.dungeon_area_info_icon02].ChangeSprite("common/" + d_quest.questIconImage2);
            uiList[(int)UIImageType.dungeon_area_info_icon03].ChangeSprite("common/" + d_quest.questIconImage3);
            uiList[(int)UIImageType.dungeon_area_info_icon04].ChangeSprite("common/" + d_quest.questIconImage4);
        }

        public void SetFloorInfo(int _floorid)
        {
            // Writes only the floor description and the floor name, so it can be called
            // independently of SetParam.
            var d_floor = DataBaseHolder_GuildMaster.Instance.GetDungeon(_floorid);
            textList[(int)TextMeshType.dungeon_area_floorinfo].text = d_floor.floordescription;    // フロア紹介文
            textList[(int)TextMeshType.dungeon_area_floorname].text = d_floor.showname;            // 到達フロア
        }
    }
}
