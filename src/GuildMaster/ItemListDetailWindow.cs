/*
 * Shows the parameters of one item in a detail popup whose images and texts are set up from the UI
 * database by name. Awake gathers the child images and texts and configures them, and Initialize
 * then fills them from a DetailWindowParam, hiding any text whose value is empty or -1.
 */
namespace GuildMaster
{
    using System.Collections.Generic;
    using UnityEngine;
    using CaltaDex;
    using TMPro;
    using CaltaDex.System;
    using CaltaDex.UI;

    public class ItemListDetailWindow : DetailWindowBase
    {
        private enum UIImageType
        {
            itemlist02_infomation_bg,
            itemlist02_area_info_icon,
            itemlist02_info_level_tip,
            itemlist02_area_infoicon1,
            itemlist02_area_infoicon2,
            itemlist02_area_infoicon3,
            itemlist02_info_slash1,
            itemlist02_info_slash2,
            itemlist02_info_slash3,
        }

        private enum TextMeshType
        {
            itemlist02_area_info_name,
            itemlist02_area_info_text1,
            itemlist02_area_info_text2,
            itemlist02_area_info_text3,
            itemlist02_area_info_text4,
            itemlist02_area_info_required1,
            itemlist02_area_info_required2,
            itemlist02_area_info_required3,
            itemlist02_area_info_all1,
            itemlist02_area_info_all2,
            itemlist02_area_info_all3,
        }

        protected override void Awake()
        {
            windowType = WindowType.ParamShow;
            // ボタンアンダーアタッチ
            reinforceButton = FindChild(gameObject, "Button").GetComponentInChildren<ButtonController>();
            // The button closes the window when released and starts out hidden.
            reinforceButton.onUp.AddListener(WindowClose);
            reinforceButton.SetActive(false);

            //　uiimageList
            FindChild(gameObject, "Image").GetComponentsInChildren(uiimageList);
            // Images are configured by position: child i takes the database entry named after
            // UIImageType member i, so the children under Image must follow the enum's order.
            for (int i = 0; i < uiimageList.Count; i++)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiimageList[i], "common/", ((UIImageType)i).ToString());
            }

            // textmeshList
            // アタッチ
            FindChild(gameObject, "Text").GetComponentsInChildren(textmeshList);
            // DB設定
            for (int j = 0; j < textmeshList.Count; j++)
            {
                // The font size is set after UISetupFromDB, so every text ends up at 16 whatever
                // the database entry holds.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[j], ((TextMeshType)j).ToString());
                textmeshList[j].fontSize = 16;
            }
        }
        public override void Initialize(DetailWindowParam param)
        {
            uiimageList[(int)UIImageType.itemlist02_area_info_icon].ChangeSprite(param.info_icon_image);
            uiimageList[(int)UIImageType.itemlist02_area_infoicon1].ChangeSprite(param.infoIcon1_image);
            uiimageList[(int)UIImageType.itemlist02_area_infoicon2].ChangeSprite(param.infoIcon2_image);

            textmeshList[(int)TextMeshType.itemlist02_area_info_name].text = param.showName;
            // 3つ目のアイコン、必要、所持は非表示に。
            uiimageList[(int)UIImageType.itemlist02_area_infoicon3].SetActive(false);
            // These two are hidden here, but the loop below shows them again whenever required3 or
            // payvalue3 is not -1.
            textmeshList[(int)TextMeshType.itemlist02_area_info_required3].gameObject.SetActive(false);
            textmeshList[(int)TextMeshType.itemlist02_area_info_all3].gameObject.SetActive(false);
            // 空文字と無効値を考慮して表示を更新する
            var checkTextList = new List<string>();
            // The strings are added in TextMeshType order, so entry i drives textmeshList[i]; the
            // payvalues fill the itemlist02_area_info_all texts.
            checkTextList.Add(param.showName);
            checkTextList.Add(param.detailtext1);
            checkTextList.Add(param.detailtext2);
            checkTextList.Add(param.detailtext3);
            checkTextList.Add(param.detailtext4);
            checkTextList.Add(param.required1.ToString());
            checkTextList.Add(param.required2.ToString());
            checkTextList.Add(param.required3.ToString());
            checkTextList.Add(param.payvalue1.ToString());
            checkTextList.Add(param.payvalue2.ToString());
            checkTextList.Add(param.payvalue3.ToString());
            for (int i = 0; i < checkTextList.Count; i++)
            {
                // Empty text and the -1 marker hide the field. Example: a required2 of -1 becomes
                // "-1" and hides required2, while a required1 of 3 shows "3". A null string is not
                // equal to string.Empty, so it goes to the else branch.
                if (checkTextList[i] == string.Empty || checkTextList[i] == "-1")
                {
                    textmeshList[i].gameObject.SetActive(false);
                }
                else
                {
                    textmeshList[i].gameObject.SetActive(true);
                    textmeshList[i].text = checkTextList[i];
                }
            }            
        }
    }
}
