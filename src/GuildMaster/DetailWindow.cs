/*
 * Shows a facility detail panel: a name, four description lines, three required amounts with their
 * totals and icons, and a reinforce button that only closes the window. Awake collects the image
 * and text components under the Image and Text children in hierarchy order and styles each one by
 * the enum name at its index, so child order must match enum order. Initialize then fills them
 * from a DetailWindowParam and hides any text whose value is empty or "-1".
 */
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine.UI;
using GuildMaster;
using UnityEngine;
using TMPro;

namespace GuildMaster
{
    //構造の詳細を見る画面
    public class DetailWindow : DetailWindowBase
    {
        private enum ButtonType
        {
            adv02_btn_reinforce
        }
        private enum UIImageType
        {
            adv02_infomation_bg,
            adv02_area_info_icon,
            adv02_info_level_tip,
            adv02_area_infoicon1,
            adv02_area_infoicon2,
            adv02_area_infoicon3,
            adv02_info_slash1,
            adv02_info_slash2,
            adv02_info_slash3,
        }
        private enum TextMeshType
        {
            adv02_area_info_name,
            adv02_area_info_text1,
            adv02_area_info_text2,
            adv02_area_info_text3,
            adv02_area_info_text4,
            adv02_area_info_required1,
            adv02_area_info_required2,
            adv02_area_info_required3,
            adv02_area_info_all1,
            adv02_area_info_all2,
            adv02_area_info_all3,
        }

        private string directory = "common/";

        protected override void Awake()
        {
            //強化
            reinforceButton = FindChild(gameObject, "Button").GetComponentInChildren<ButtonController>();
            reinforceButton.onUp.AddListener(WindowClose);
            reinforceButton.SetActive(false);
            // GetComponentsInChildren fills uiimageList in hierarchy order, and that order is what
            // makes the enum index lookups below valid.
            FindChild(gameObject, "Image").GetComponentsInChildren<ImageController>(uiimageList);

            for(int i= 0;i<uiimageList.Count;i++)
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiimageList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
            
            FindChild(gameObject, "Text").GetComponentsInChildren<TextMeshProUGUI>(textmeshList);

            for(int i= 0;i<textmeshList.Count;i++)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), i));
                // The font size is set after the database setup, so 16 replaces any size that
                // setup applies.
                textmeshList[i].fontSize = 16;
            }
        }
        public override void Initialize(DetailWindowParam param)
        {
            windowType = WindowType.ParamShow; 
            // The third info icon is always hidden here.
            uiimageList[(int)UIImageType.adv02_area_info_icon].ChangeSprite(param.info_icon_image);//アイコン画像の変更
            uiimageList[(int)UIImageType.adv02_area_infoicon1].ChangeSprite(param.infoIcon1_image);//アイコン画像の変更
            uiimageList[(int)UIImageType.adv02_area_infoicon2].ChangeSprite(param.infoIcon2_image);//アイコン画像の変更
            textmeshList[(int)TextMeshType.adv02_area_info_name].text = param.showName;//施設詳細だから、施設名称を出す
            uiimageList[(int)UIImageType.adv02_area_infoicon3].SetActive(false);
            //施設詳細の力を持たせるやつでメンバーの時はこれつかえない
            textmeshList[(int)TextMeshType.adv02_area_info_required3].gameObject.SetActive(false);
            textmeshList[(int)TextMeshType.adv02_area_info_all3].gameObject.SetActive(false);

            // Entries follow TextMeshType order, so index i goes to textmeshList[i]: the name,
            // four detail texts, three required values, then the three pay values in the all
            // fields. Example: required2 = -1 becomes "-1" and hides adv02_area_info_required2.
            var paramstr = new System.Collections.Generic.List<string>();
            paramstr.Add(param.showName);
            paramstr.Add(param.detailtext1);
            paramstr.Add(param.detailtext2);
            paramstr.Add(param.detailtext3);
            paramstr.Add(param.detailtext4);
            paramstr.Add(param.required1.ToString());
            paramstr.Add(param.required2.ToString());
            paramstr.Add(param.required3.ToString());
            paramstr.Add(param.payvalue1.ToString());
            paramstr.Add(param.payvalue2.ToString());
            paramstr.Add(param.payvalue3.ToString());
            // This loop sets visibility for every text, so required3 and all3 are shown again
            // whenever their values are neither empty nor "-1".
            for (int i = 0; i < paramstr.Count; i++)
            {
                if (paramstr[i] == string.Empty || paramstr[i] == "-1")
                {
                    textmeshList[i].gameObject.SetActive(false);
                }
                else
                {
                    textmeshList[i].gameObject.SetActive(true);
                    textmeshList[i].text = paramstr[i];
                }
            }
        }
    }
}
