/*
 * Sets up the guild facility reinforcement panel: the reinforce button, two images and fifteen
 * text fields, each found by child name and styled from the database. The class assigns no
 * listeners and no text values.
 */
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using TMPro;

namespace GuildMaster
{
    /// <summary>
    /// ギルドの増強部分のUIの制御を行うクラス
    /// </summary>
    public class StructureStrengthening : UIBaseObjectController
    {
        /// <summary>
        /// uiImage  のタイプ
        /// </summary>
        private enum UIImageType
        {
            gild_institution_bg,
            gild_area_structure_icon,
        }

        /// <summary>
        /// Text（TextMeshProUGUI）のタイプ
        /// </summary>
        private enum TextMeshType
        {
            gild_area_structure_name,     //施設名
            gild_structure_level_tip,
            gild_area_structure_level,    //施設LV
            gild_area_structure_text1,            //施設説明文
            gild_area_structure_text2,            //施設説明文
            gild_area_structure_text3,            //施設説明文

            gild_area_structresource1_required,           //施設増強1
            gild_area_structresource2_required,           //施設増強2
            gild_area_structresource3_required,           //施設増強3
            gild_area_structresource1_all,                //必要数 施設増強1
            gild_area_structresource2_all,                //必要数
            gild_area_structresource3_all,                //必要数
            gild_area_structresource1_slash,              //スラッシュ
            gild_area_structresource2_slash,              //スラッシュ
            gild_area_structresource3_slash,              //スラッシュ
        }

        public void Initialize()
        {
            // The button is found by a path through Button, unlike the images and texts, which are
            // looped over.
            gild_btn_reinforce = FindChild(gameObject, "Button/gild_btn_reinforce").GetComponent<ButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(gild_btn_reinforce, directory, "gild_btn_reinforce");


            var ui = FindChild(gameObject, "Image");
            // The Image and Text loops each run once per child and look up the enum member with
            // that index, so a list index always equals its enum value.
            for (int i = 0; i < ui.childCount; i++)
            {
                uiList.Add(FindChild(ui.gameObject, ((UIImageType)i).ToString()).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, ((UIImageType)i).ToString());
            }

            var text = FindChild(gameObject, "Text");
            for (int i = 0; i < text.childCount; i++)
            {
                textMeshList.Add(FindChild(text.gameObject, ((TextMeshType)i).ToString()).GetComponent<TextMeshProUGUI>());
                // Text setup takes no directory, unlike the images and the button, which use
                // gild/.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textMeshList[i], ((TextMeshType)i).ToString());
            }
        }

        /// <summary>
        /// Declared after Initialize and filled only there. The lists are indexed by UIImageType
        /// and TextMeshType.
        /// </summary>
        List<ImageController> uiList = new List<ImageController>();
        List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();
        readonly string directory = "gild/";

        ButtonController gild_btn_reinforce { get; set; }
    }
}
