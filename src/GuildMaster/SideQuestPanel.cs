/*
 * Shows one side quest in progress on the guild screen: its name, the weeks left, and icons for up
 * to four dispatched characters. Initialize can run repeatedly on the same panel. The image,
 * button and text lists are built and the listeners added only on the first call, while the ids
 * and displayed values are refreshed on every call through SetParam. Hovering the background
 * button plays a cursor sound and opens the quest's description in the detail window. Leaving the
 * button closes that window, and releasing it plays a click sound.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine.Events;

namespace GuildMaster
{
    /// <summary>
    /// サイドクエスト受注部分のUIの制御を行うクラス
    /// </summary>
    public class SideQuestPanel : UIBaseObjectController
    {
        private List<ImageController> uiList = new List<ImageController>();
        private List<ButtonController> buttonList = new List<ButtonController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        /// <summary>
        /// Container of the four member icons.
        /// </summary>
        private UIBaseObjectController gild_area_member_icon { get; set; }
        /// <summary>
        /// Icons for dispatch slots 1 to 4, in slot order.
        /// </summary>
        private System.Collections.Generic.List<ImageController> charaiconList = new System.Collections.Generic.List<ImageController>();

        /// <summary>
        /// Both ids stay -1 until Initialize assigns them.
        /// </summary>
        public int questid = -1;
        public int panelid = -1;

        private enum UIImageType
        {
            gild_sidequestday_bg,

        }

        private enum ButtonType
        {
            gild_sidequest_bg,
            gild_area_member,
        }

        private enum TextMeshType
        {
            gild_area_sidequest,
            gild_area_sidequest_day2,
        }

        private string directory = "gild/";
        public void Initialize(DetailWindowSidequest detailWindow, int index, int questId)
        {
            panelid = index;
            questid = questId;

            // Each Count == 0 check makes a later Initialize call reuse the components found
            // before instead of adding duplicates and extra listeners.
            if (uiList.Count == 0)
            {
                var ui = FindChild(gameObject, "Image");
                for (int i = 0; i < ui.childCount; i++)
                {
                    uiList.Add(FindChild(ui.gameObject, ((UIImageType)i).ToString()).GetComponent<ImageController>());
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, ((UIImageType)i).ToString());
                }

            }

            if (buttonList.Count == 0)
            {
                var button = FindChild(gameObject, "Button");
                for (int i = 0; i < button.childCount; i++)
                {
                    buttonList.Add(FindChild(button.gameObject, ((ButtonType)i).ToString()).GetComponent<ButtonController>());
                    DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((ButtonType)i).ToString());
                }
                // These sound listeners use the gild_area_receiveorder entry instead of the
                // button's own name.
                UnityAction enter = () =>
                {
                    NormalButtonSelect("gild_area_receiveorder");
                };
                buttonList[(int)ButtonType.gild_sidequest_bg].onEnter.AddListener(enter);
                UnityAction up = () =>
                {
                    NormalButtonClick("gild_area_receiveorder");
                };
                buttonList[(int)ButtonType.gild_sidequest_bg].onUp.AddListener(up);

                // These lambdas capture the detailWindow from the first call only, because later
                // calls skip this block. Panel_Click reads questid when it runs, so it always uses
                // the current quest.
                UnityAction enter2 = () =>
                {
                    Panel_Click(detailWindow);
                };
                buttonList[(int)ButtonType.gild_sidequest_bg].onEnter.AddListener(enter2);
                // Leaving the button closes the window opened on enter, so the description is
                // visible only while the panel is hovered.
                UnityAction exit = () =>
                {
                    Panel_Close(detailWindow);
                };
                buttonList[(int)ButtonType.gild_sidequest_bg].onExit.AddListener(exit);
            }

            if (textmeshList.Count == 0)
            {
                var text = FindChild(gameObject, "Text");
                for (int i = 0; i < text.childCount; i++)
                {
                    textmeshList.Add(FindChild(text.gameObject, ((TextMeshType)i).ToString()).GetComponent<TextMeshProUGUI>());
                    DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], ((TextMeshType)i).ToString());
                }

                gild_area_member_icon = FindChild(gameObject, "gild_area_member_icon").GetComponent<UIBaseObjectController>();

                // Children are named gild_area_member_icon1 to 4, so j is the 1-based suffix for
                // index i. Each icon starts with an empty sprite.
                for (int i = 0; i < 4; i++)
                {
                    var j = i + 1;
                    charaiconList.Add(FindChild(gild_area_member_icon.gameObject, "gild_area_member_icon" + j.ToString()).GetComponent<ImageController>());
                    charaiconList[i].SetupComponent(string.Empty);
                }

            }

            SetParam();
        }

        /// <summary>
        /// 通常ボタンセレクト
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);

            if (uigis == null)
            {
                return;
            }

            // SE再生
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 通常ボタンクリック
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);

            if (uigis == null)
            {
                return;
            }

            // SE再生
            AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        public void SetParam()
        {

            // Reads questid's entries in s_sideQuestOrder and
            // PartySettingManager.s_currentSideQuest. Weeks left are clear week minus progress
            // week.
            var Gide = QuestManager.Instance.s_sideQuestOrder[questid].sideQuestClearWeek - QuestManager.Instance.s_sideQuestOrder[questid].sideQuestProgressWeek;
            textmeshList[(int)TextMeshType.gild_area_sidequest].text = QuestManager.Instance.s_sideQuestOrder[questid].sideQuestShowName;
            textmeshList[(int)TextMeshType.gild_area_sidequest_day2].text = (Gide).ToString();

            // The four dispatch slots are read in order, so list index i matches icon i. A value
            // of -1 means the slot is empty.
            var CharaIdList = new List<int>();
            CharaIdList.Add(PartySettingManager.Instance.s_currentSideQuest[questid].dispathCharaId01);
            CharaIdList.Add(PartySettingManager.Instance.s_currentSideQuest[questid].dispathCharaId02);
            CharaIdList.Add(PartySettingManager.Instance.s_currentSideQuest[questid].dispathCharaId03);
            CharaIdList.Add(PartySettingManager.Instance.s_currentSideQuest[questid].dispathCharaId04);

            for (int i = 0; i < CharaIdList.Count; i++)
            {
                if (CharaIdList[i] != -1)
                {
                    // The ResourceManager object is looked up by name once for every filled slot.
                    var resourceManager = UnityEngine.GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                    var mapdata = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(CharaIdList[i]).icon_party_small;

                    // There are two loading routes. When the packed sprite file is present, the
                    // icon is read out of gameui.bin by its path under /gameui/chara/; otherwise
                    // the PNG is loaded from StreamingAssets. Either way the sprite is loaded
                    // before ChangeSprite refers to it by its chara/ name.
                    if (resourceManager.CheckGameUigisSpriteBinFile())
                    {
                        string filePath = "/gameui/chara/";
                        string fileName = filePath + mapdata + ".png";
                        resourceManager.SetupSpriteData("gameui.bin", filePath, fileName);
                        var spriteDataArray = resourceManager.spriteDataDic[filePath];
                        // The packed entry is found by matching the full path built above.
                        var spriteData = spriteDataArray.ToList().Find(x => x.fileName == fileName);
                        resourceManager.LoadBinSprite(spriteData.fileName, spriteData.fileData, -10);
                    }
                    else
                    {
                        //リソースデータのパス
                        string path = UnityEngine.Application.streamingAssetsPath + "/gameui/chara/" + mapdata + ".png";

                        //アトラス画像の読み込み
                        resourceManager.Load(path, -10);
                    }

                    var j = i + 1;
                    charaiconList[i].SetActive(true);
                    charaiconList[i].ChangeSprite("chara/" + mapdata);
                    // The position comes from the database entry whose suffix matches the slot,
                    // gild_area_member_icon1 to 4.
                    charaiconList[i].SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_member_icon" + j.ToString()).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_member_icon" + j.ToString()).disp_y);
                }
                else
                {
                    // Empty slots are hidden, which also hides icons left over from an earlier
                    // quest when the panel is reused.
                    charaiconList[i].SetActive(false);
                }
            }

        }

        /// <summary>
        /// クエストの説明文のパネル
        /// </summary>
        private void Panel_Click(DetailWindowSidequest detailWindow)
        {

            DetailWindowManager.Show_SideQuestDetailWindow(detailWindow, questid);
        }
        /// <summary>
        /// クエストの説明文のパネル非表示
        /// </summary>
        private void Panel_Close(DetailWindowSidequest detailWindow)
        {
            DetailWindowManager.Close_SideQuestDetailWindow(detailWindow);
        }

    }
}
