/*
 * Sets up the shop's shared header parts (back button, information images and help text) from the
 * UI database and attaches cursor and click sounds to the buttons. ShopController calls
 * Initialize, which collects each component kind with GetComponentsInChildren and gives the i-th
 * component the i-th enum name as its database key.
 */
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using TMPro;
using UnityEngine;

namespace GuildMaster
{
    public class ShopCommon : UIBaseObjectController
    {
        /// <summary>
        /// Default directory for buttons and for images past the first two.
        /// </summary>
        private string LastDirectory = "common/";
        private System.Collections.Generic.List<ImageController> uiImageList = new System.Collections.Generic.List<ImageController>();
        private System.Collections.Generic.List<ButtonController> buttonList = new System.Collections.Generic.List<ButtonController>();
        private System.Collections.Generic.List<TextMeshProUGUI> textmeshList = new System.Collections.Generic.List<TextMeshProUGUI>();

        /// <summary>
        /// Ordinals must match the order in which GetComponentsInChildren returns the components,
        /// which follows the hierarchy, so the prefab's child order must follow each enum.
        /// </summary>
        private enum ButtonType
        {
            shop_btn_back
        }
        private enum UIImageType
        {
            infometion_image_shop,
            infometion_tab_shop,
        }

        private enum TextMeshType
        {
            cmd_area_helptext

        }

        public void Initialize()
        {

            //initialize button
            buttonList = GetComponentsInChildren<ButtonController>().ToList();

            for (int i = 0; i < buttonList.Count; ++i)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], LastDirectory, System.Enum.GetName(typeof(ButtonType), i));
                // Fresh locals per pass give each lambda its own key instead of the shared loop
                // variable.
                string enterSe = System.Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onEnter.AddListener(() =>
                {
                    NormalButtonSelect(enterSe);
                });
                string upSe = System.Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() =>
                {
                    NormalButtonClick(upSe);
                });
            }
            //initialize image
            uiImageList = GetComponentsInChildren<ImageController>().ToList();
            for (int i = 0; i < uiImageList.Count; ++i)
            {
                string dir = LastDirectory;
                // Example: index 0 (infometion_image_shop) and index 1 (infometion_tab_shop) use
                // shop/; index 2 or later would use common/.
                if (i == 0 || i == 1)        //テキストバインドシーンはshop領域内に置くため変更
                {
                    dir = "shop/";
                }
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiImageList[i], dir, System.Enum.GetName(typeof(UIImageType), i));
            }

            textmeshList = GetComponentsInChildren<TextMeshProUGUI>().ToList();
            for (int i = 0; i < textmeshList.Count; ++i)
            {
                // Text setup takes no directory.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), i));

            }
        }

        //ボタンが選択されたときのイベント
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);

            if (uigis == null) return;
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        //ボタンがクリックされたときのイベント
        private void NormalButtonClick(string buttonUigisStr)
        {
            string key = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(key);

            if (uigis == null) return;
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

    }
}
