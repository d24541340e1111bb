/*
 * Sets up the shared screen frame: a back button, background and message images, and a help text,
 * each styled from the uigis database by its object name. In Awake, children under Button and
 * Image are matched by index to the ButtonType and UIImageType enum names, so list indexes equal
 * enum values, and the public setters rely on that. Active buttons play cursor and click sounds
 * looked up under the same name. The back button also shows a help message on hover and returns to
 * the previous scene on release.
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
    public class CommonUI : UIBaseObjectController
    {
        private TextMeshProUGUI messagetext;
        
        private List<ImageController> uiList = new List<ImageController>();
        private List<ButtonController> buttonList = new List<ButtonController>();

        private readonly string directory = "common/";

        protected override void Awake()
        {
            var cacheManager = new LoadSceneTexture();
            cacheManager.Common();
            var buttonGroup = FindChild(gameObject, "Button");
            // The child count drives the loop, but each child is fetched by enum name, so every
            // index needs a matching enum member and a child with that name. Inactive children are
            // still added to keep indexes aligned; only their setup and sound listeners are
            // skipped.
            for (int i = 0; i <buttonGroup.childCount; ++i)
            {
                buttonList.Add(FindChild(buttonGroup.gameObject, System.Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                if (buttonList[i].gameObject.activeSelf)
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, System.Enum.GetName(typeof(ButtonType), i));
                    // The name is copied into a local on each pass because the lambdas would
                    // otherwise capture the shared loop variable i and all see its final value.
                    string enterSe = System.Enum.GetName(typeof(ButtonType), i);
                    buttonList[i].onEnter.AddListener(()=> NormalButtonSelect(enterSe));
                    string upSe= System.Enum.GetName(typeof(ButtonType), i);
                    buttonList[i].onUp.AddListener(()=> NormalButtonClick(upSe));
                }
            }
            // These listeners come on top of the sound listeners above. When the back button is
            // active, hovering over it plays the cursor sound and also sets the help text.
            buttonList[(int)ButtonType.cmd_btn_back].onEnter.AddListener(() => SetButtonEnterorExitHelpText(true));
            buttonList[(int)ButtonType.cmd_btn_back].onUp.AddListener(SystemUtility_GuildMaster.SceneBack);
            var imageObject = FindChild(gameObject, "Image");
            for (int i = 0; i < imageObject.childCount; ++i)
            {
                uiList.Add(FindChild(imageObject.gameObject, System.Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                if (uiList[i].gameObject.activeSelf)
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
            }

            // The help text is a single object found by its path rather than through an
            // enum-indexed list.
            messagetext = FindChild(gameObject, "Text/" + "cmd_area_helptext").GetComponent<TextMeshProUGUI>();
            if (messagetext.gameObject.activeSelf)
                DBUtility_GuildMaster.Instance.UISetupFromDB(messagetext, "cmd_area_helptext");
        }


        /// <summary>
        /// Plays the cursor sound set on the uigis entry of the same name through system SE slot 0.
        /// A missing entry leaves it silent.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            var uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (uigis == null)
                return;
             AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0); //カーソル移動音
             AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Same as NormalButtonSelect, but uses the entry's click sound.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            var uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (uigis == null)
                return;
             AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
             AudioManager.Instance.PlaySysSE(0);
        }


        /// <summary>
        /// Shows the back button's help message, read from the dialog message table under the key
        /// info_backbutton.
        /// </summary>
        private void SetButtonEnterorExitHelpText(bool flag)
        {
            if (!flag)//出ていく時
            {
                messagetext.text = string.Empty;
            }
            LoadDatabase loadDatabase = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            Dialog_msg dmsg = loadDatabase.GetDialogMsg("info_backbutton");
            messagetext.text = dmsg.message;
        }

        /// <summary>
        /// These setters index the lists by enum value, which matches child order only because
        /// Awake built the lists that way.
        /// </summary>
        public void SetImageActive(UIImageType uIImageType, bool flag)
        {
            uiList[(int)uIImageType].SetActive(flag);
        }
        public void SetButtonActive(ButtonType buttonType, bool flag)
        {
            buttonList[(int)buttonType].SetActive(flag);
        }

        public void SetTextActive(bool flag)
        {
            messagetext.gameObject.SetActive(flag);
        }

        public ButtonController GetBackButton()
        {
            return buttonList[(int)ButtonType.cmd_btn_back];
        }

        public void SetBackButtonInteractive(bool flag)
        {
            buttonList[(int)ButtonType.cmd_btn_back].SetInteractive(flag);
        }

        public void SetMessageText(string _messagetext)
        {
            messagetext.text = _messagetext;
        }

        public enum ButtonType
        {
            cmd_btn_back
        }

        public enum UIImageType
        {
            cmd_common_bg,
            cmd_common_message
        }
    }

}
