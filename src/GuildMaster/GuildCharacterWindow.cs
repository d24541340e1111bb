/*
 * Drives a character panel that shows a portrait, a name and a message. Initialize collects the
 * child image and text components and styles each one from the database, matching each component's
 * position in the hierarchy to an enum name. ParamSet and ReSetParam then fill or clear those
 * components by the same enum indexes, so Initialize must run before either of them.
 */
using System.Linq;
using System.Collections.Generic;
using CaltaDex.UI;
using TMPro;

namespace GuildMaster
{
    public class GuildCharacterWindow : CaltaDex.UIBaseObjectController
    {

       /// <summary>
       /// Member order matters: each value is both the name looked up in the database for the child
       /// at that index and the index used to reach it later.
       /// </summary>
       private enum UIImageType
        {
            gild_message_bg,     //!メッセージ背景画像
            gild_name_panel,    //!立ち絵名前パネル画像
            gild_namepanel_bg,   //!立ち絵名前背景画像
            gild_area_character, //!立ち絵画像
        }

        private enum TextMeshType
        {
            gild_area_message,         //!メッセージ
            gild_area_name,            //!立ち絵名前
        }

        private List<ImageController> uiList = new List<ImageController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        private string LastDirectory = "gild/";
        public GuildCharacterWindow()
        {
		}
		
        public void Initialize()
        {
           // Child order in the hierarchy decides which enum name each ImageController gets; a
           // child beyond the enum's four members gets a null name from Enum.GetName.
           uiList = this.GetComponentsInChildren<ImageController>().ToList();
            
            for (int i = 0; i < uiList.Count; ++i)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i],LastDirectory,System.Enum.GetName(typeof(UIImageType), i));
            }

            // Text components follow the same rule, matched by position to the two TextMeshType
            // names.
            textmeshList = this.GetComponentsInChildren<TextMeshProUGUI>().ToList();
            
            for (int i = 0; i < textmeshList.Count; ++i)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), i));
            }
        }

        //セットパラメーター
        public void ParamSet(string messageText,string imageName, string nameText)
        {
            // Index 3 assumes at least four ImageControllers were found in Initialize; the
            // portrait is loaded from the given image name under the chara/ prefix.
            this.uiList[(int)UIImageType.gild_area_character].SetActive(true);
            this.uiList[(int)UIImageType.gild_area_character].SetupComponent("chara/" + imageName);
            this.textmeshList[(int)TextMeshType.gild_area_message].text = messageText;
            this.textmeshList[(int)TextMeshType.gild_area_name].text = nameText;
        }


        public void ReSetParam()
        {
            // Only the portrait is hidden; the other three images keep their setup, and both texts
            // are emptied.
            this.uiList[(int)UIImageType.gild_area_character].SetActive(false);
            this.textmeshList[(int)TextMeshType.gild_area_message].text = string.Empty;
            this.textmeshList[(int)TextMeshType.gild_area_name].text = string.Empty;
        }
    }
}
