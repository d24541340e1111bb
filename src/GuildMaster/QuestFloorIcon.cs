/*
 * Shows one floor marker from a row of floor icons on the quest screen. Initialize styles the
 * icons and the two information images from their G_Uigis records under "quest/" and starts with
 * every icon hidden. FloorIcon_SetActive then hides the icons and shows the one for the given
 * floor, or none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    public class QuestFloorIcon : UIBaseObjectController
    {

        /// <summary>
        /// Member i names child i under "Image" and its DB record.
        /// </summary>
        private enum UIImageType
        {
            quest_area_floor_icon1,
            quest_area_floor_icon2,
            quest_area_floor_icon3,
            quest_area_floor_icon4,
            quest_area_floor_icon5,
            quest_area_floor_icon6,
            quest_area_floor_icon7,
            quest_area_floor_icon8,
            quest_area_floor_icon9,
            quest_area_floor_icon10,
            quest_area_floor_icon11,
            quest_area_floor_icon12,
        }

        private List<ImageController> quest_area_floor_icon = new List<ImageController>();
        private ImageController infometion_image_quest;
        private ImageController infometion_tab_quest;

        private string directory = "quest/";

        public void Initialize()
        {
            infometion_image_quest = FindChild(this.gameObject,"infometion_image_quest").GetComponent<ImageController>();
            infometion_tab_quest = FindChild(this.gameObject,"infometion_tab_quest").GetComponent<ImageController>();


            Transform imagetrans  = FindChild(this.gameObject,"Image");
            for(int i =0; i < imagetrans.childCount; i++)
            {
                quest_area_floor_icon.Add(FindChild(imagetrans.gameObject,((UIImageType)i).ToString()).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(quest_area_floor_icon[i],directory,((UIImageType)i).ToString());
                quest_area_floor_icon[i].SetActive(false);
            }
            DBUtility_GuildMaster.Instance.UISetupFromDB(infometion_image_quest,directory,"infometion_image_quest");
            DBUtility_GuildMaster.Instance.UISetupFromDB(infometion_tab_quest,directory,"infometion_tab_quest");
        }

        public void FloorIcon_SetActive(int floorNum)
        {

            // -1 means no floor, so every icon is hidden.
            if(floorNum == -1)
            {
                foreach(var image in quest_area_floor_icon)
                {
                    image.SetActive(false);
                }
                return;
            }
            foreach(var image in quest_area_floor_icon)
            {
                if(image.IsActive())
                {
                    image.SetActive(false);
                }
            }

            // Floors are counted from 1. floorNum 3 shows index 2, which is
            // quest_area_floor_icon3. floorNum must lie between 1 and the number of icons.
            int floor = floorNum - 1;
            quest_area_floor_icon[floor].SetActive(true);
        }
    }
}
