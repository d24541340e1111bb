/*
 * Runs the backpack screen. It builds the images, texts and buttons from database settings, shows
 * the owned item count against the guild's backpack capacity, and runs a two-step discard flow.
 * Initialize must run first, because it fills the UI lists and the BackpackView slots that the
 * discard handlers and SetParam index into. The first discard button turns on selection toggles
 * for the filled slots. The second removes every toggled entry from BattleSettingManager's
 * backpack list, destroys its slot and lets BackpackView refill the grid with blanks. Leaving, by
 * back button or right click, is held back while the owned count exceeds capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.AdvSystem;

#region BackpackController
namespace GuildMaster
{
    public class BackpackController : UIBaseObjectController
    {
        /// <summary>
        /// Grid of item slots where slot i shows entry i of the backpack list; DiscardButtonEvent
        /// relies on this pairing when it maps toggled slots back to list entries.
        /// </summary>
        private BackpackView backpackView;
        /// <summary>
        /// Folder prefix passed with image and button names when their setup is loaded from the
        /// database.
        /// </summary>
        private const string directory = "item/";
        /// <summary>
        /// Filled in Initialize in enum order, so element i belongs to the enum member whose value
        /// is i; the text and button lists below follow the same rule.
        /// </summary>
        private List<CaltaDex.UI.ImageController> uiList = new List<CaltaDex.UI.ImageController>();  // Image用UI配列
        private List<TMPro.TextMeshProUGUI> textMeshList = new List<TMPro.TextMeshProUGUI>();                         // TextMesh用UI配列

        private List<CaltaDex.UI.ButtonController> buttonList = new List<CaltaDex.UI.ButtonController>();            // ボタン用UI配列

        /// <summary>
        /// Set by every click sound and cleared by a later hover or by leaving the dispose button;
        /// NormalButtonSelect reads it to skip a hover sound right after a click.
        /// </summary>
        private bool audioDelayFlag = false;


        public void Initialize()
        {
            CommonUI commonUI = FindChild(gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();

            // Releasing the back button marks the backpack as closed; the button is made
            // non-interactive below while the count is over capacity.
            commonUI.GetBackButton().onUp.AddListener(
              () =>
              {
                  LoadSceneParam.Instance.isBackpackDisplay = true;
                  StatusManager.isShowBackpack = false;
              }
            );

            int backpack = BattleSettingManager.Instance.s_backpackList.Count;              // 現在のバックパック数
            // Capacity is the backpack guild structure's actual value; the same
            // count-versus-capacity check is repeated in Update, DiscardButtonEvent, SetParam and
            // UpdateScene.
            int backpackMax = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;       // ギルド施設から見た最大数

            // Example: 12 items with capacity 10 disables the back button, so at least 2 must be
            // discarded before it is enabled again.
            if(backpack > backpackMax)
            {
                commonUI.GetBackButton().SetInteractive(false);
            }

            /***********************/
            /* UIのセッティング    */
            /***********************/

            // Image
            Transform imgTransform = FindChild(gameObject, "Canvas/Image");
            // Child i is fetched by the name of UIImageType member i, so uiList[i] matches enum
            // value i; later lookups by an (int) enum cast depend on this order.
            for (int i = 0; i < imgTransform.childCount; i++)
            {
                uiList.Add(FindChild(imgTransform.gameObject, System.Enum.GetName(typeof(UIImageType), i)).GetComponent<CaltaDex.UI.ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
            }

            // Text
            Transform textTransform = FindChild(gameObject, "Canvas/Text");
            for (int i = 0; i < textTransform.childCount; i++)
            {
                textMeshList.Add(FindChild(textTransform.gameObject, System.Enum.GetName(typeof(TextMeshType), i)).GetComponent<TMPro.TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textMeshList[i], System.Enum.GetName(typeof(TextMeshType), i));
            }

            // Button
            Transform btnTransform = FindChild(gameObject, "Canvas/Button");

            for (int i = 0; i < btnTransform.childCount; i++)
            {
                buttonList.Add(FindChild(btnTransform.gameObject, System.Enum.GetName(typeof(ButtonType), i)).GetComponent<CaltaDex.UI.ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, System.Enum.GetName(typeof(ButtonType), i));

                // Copied into a loop-local so each hover listener keeps its own button name
                // instead of the last one.
                string enterSe = System.Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onEnter.AddListener(
                 () =>
                 {
                     NormalButtonSelect(enterSe);
                 }
                 );

                // Index 1 is backpack_btn_dispose; leaving it clears the click flag so its next
                // hover plays a sound again.
                if(i == 1)
                {
                    buttonList[i].onExit.AddListener(
                       () =>
                       {
                           audioDelayFlag = false;
                       }
                      );
                }
            }

            buttonList[(int)ButtonType.backpack_btn_defaultdispose].onUp.AddListener(
               () =>
               {
                   DiscardItemChooseable();
               }
            );

            buttonList[(int)ButtonType.backpack_btn_dispose].onUp.AddListener(
                () =>
                {
                    DiscardButtonEvent();
                }
            );

            // Hidden until the default discard button switches the slots into selection mode.
            buttonList[(int)ButtonType.backpack_btn_dispose].SetActive(false);


            backpackView = FindChild(gameObject, "Canvas/BackpackView").GetComponent<BackpackView>();
            backpackView.Initialize("backpack_area_list_view");

            // Selection toggles start hidden so no slot can be marked before discard mode is
            // entered.
            foreach(BackpackItemImage obj in backpackView.GetItemList())
            {            
                obj.GetOnMouse().SetActive(false);
            }

            // Draws the count texts now that textMeshList is filled.
            SetParam();
        }

        private void Update()
        {
            // The right mouse button acts as back, but only when the item count fits the capacity;
            // otherwise the click is ignored.
            if (Input.GetMouseButtonDown(1))
            {
                int backpack = BattleSettingManager.Instance.s_backpackList.Count;              // 現在のバックパック数
                int backpackMax = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;       // ギルド施設から見た最大数

                if (backpack <= backpackMax)
                {
                    CaltaDex.StatusManager.isShowBackpack = false;
                    LoadSceneParam.Instance.isBackpackDisplay = true;
                    SystemUtility_GuildMaster.SceneBack();
                }
            }            
        }

        private void NormalButtonSelect(string buttonUigisStr)
        {
            // After a click, hovering the dispose button stays silent while system SE channel 0 is
            // still playing, and hovering any other button swallows exactly one hover sound and
            // clears the flag.
            if(buttonUigisStr == "backpack_btn_dispose")
            {
                if(SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeChannelPlayFlag(0) && audioDelayFlag)
                {
                    return;
                }
            }
            else
            {
                if (audioDelayFlag)
                {
                    audioDelayFlag = false;
                    return;
                }
            }
           
            string spriteName = buttonUigisStr;

            // The button name is also the key of its database record; with no record the hover is
            // silent.
            G_Uigis params_ = DataBaseHolder_GuildMaster.Instance.GetGUigis(spriteName);
            if (params_ == null)
            {
                return;
            }

            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(params_.snd_cursor, 0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }
        
        private void NormalButtonClick(string buttonUigisStr)
        {
            // Tells NormalButtonSelect that a click sound has just started.
            audioDelayFlag = true;
            string spriteName = buttonUigisStr;

            G_Uigis params_ = DataBaseHolder_GuildMaster.Instance.GetGUigis(spriteName);

            if (params_ == null)
            {
                return;
            }

            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(params_.snd_click, 0);
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE(0);
        }

        private void BackButtonEvent()
        {
            // Returns to the adventure scenario named by the pending battle command; nothing
            // happens without a command or with an empty jump label.
            if(BattleSettingManager.Instance.d_battleCommand == null)
            {
                return;
            }

            string jumpLabel = BattleSettingManager.Instance.d_battleCommand.goLabel;

            if (jumpLabel != string.Empty)
            {
                int enemyGroupId = BattleSettingManager.Instance.d_battleCommand.monsterGroupId;

                // Marks the entry keyed by the command's monster group id as quest-cleared when
                // any group's quest battle id equals that id.
                foreach (KeyValuePair<int, DungeonSaveData.S_ClearEnemyGroup> obj in DungeonManager.Instance.s_clearEnemyGroup)
                {
                    DungeonSaveData.S_ClearEnemyGroup enemyGroup = obj.Value;

                    if (enemyGroupId == enemyGroup.questAchieveBattleId)
                    {
                        DungeonManager.Instance.s_clearEnemyGroup[enemyGroupId].questClearFlag = true;
                    }
                }

                string slash = "/";
                GlobalManager globalManager = GlobalManager.Instance;                
                string scenarioLabel = globalManager.GetAllGlobalLabel()[jumpLabel];


                // Keeps only the text after the last slash of the label's path, so "a/b/c" gives
                // "c", which is loaded as the scenario file.
                string[] slashStr = scenarioLabel.Split(slash[0]);

                scenarioLabel = slashStr[slashStr.Length - 1];

                StatusManager.isGameDisplay = false;
                // The battle command is cleared before the scene switch so it is not applied a
                // second time.
                BattleSettingManager.Instance.SetBattleCommand(string.Empty, 0);


                SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                GameManager.Instance.AdvSystemCore.LoadScenarioFile(scenarioLabel, jumpLabel, string.Empty, -1, false);

            }
        }

        #region ボタンイベント

        // 選択したアイテムを廃棄できるようになるまで編集
        private void DiscardItemChooseable()
        {
            NormalButtonClick("backpack_btn_defaultdispose");

            buttonList[(int)ButtonType.backpack_btn_dispose].SetActive(true);

            int num = 0;
            int backpackMax = BattleSettingManager.Instance.s_backpackList.Count;
            // Example: 7 items in a 20-slot grid show the toggles of slots 0 to 6 only, so blank
            // slots stay unselectable.
            foreach(BackpackItemImage obj in backpackView.GetItemList())
            {
                if(BattleSettingManager.Instance.s_backpackList.Count > num)
                {
                    obj.GetOnMouse().SetActive(true);
                }
                num++;
            }
        }

        // 選択したアイテムを廃棄する
        private void DiscardButtonEvent()
        {
            NormalButtonClick("backpack_btn_dispose");

            // Toggled slots and their entries are gathered first and removed afterwards; removing
            // inside the scan would shift the indices that num uses to pair slot i with entry i.
            List<BackpackItemImage> obj = new List<BackpackItemImage>();
            List<BattleSetting.S_BackPackList> backpackItemList = new List<BattleSetting.S_BackPackList>();

            int num = 0;
            foreach(BackpackItemImage itemObj in backpackView.GetItemList())
            {
                if(itemObj.GetOnMouse().ToggleComponent.isOn)
                {
                    itemObj.SetActive(false);
                    // Relies on slot order matching s_backpackList order.
                    backpackItemList.Add(BattleSettingManager.Instance.s_backpackList[num]);
                    obj.Add(itemObj);
                }
                
                num++;
            }


            foreach (BattleSetting.S_BackPackList obj1 in backpackItemList)
            {
                // Removing after the scan keeps the remaining entries in their old order, matching
                // the remaining slots.
                BattleSettingManager.Instance.s_backpackList.Remove(obj1);
            }

            foreach (BackpackItemImage obj2 in obj)
            {
                Destroy(obj2.gameObject);
                backpackView.GetItemList().Remove(obj2);
            }


            // Appends blank slots until the grid is back to its configured size; for example, 20
            // slots with 3 discarded leaves 17, so 3 blanks are added at the end.
            backpackView.SetDisposeEvent("backpack_area_list_view");

            buttonList[(int)ButtonType.backpack_btn_dispose].SetActive(false);


            // Leaves selection mode: the dispose button and every toggle are hidden again.
            foreach(BackpackItemImage item in backpackView.GetItemList())
            {
                item.GetOnMouse().SetActive(false);
            }

            CommonUI commonUI = FindChild(gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();

            // Re-enables the back button once discarding has brought the count within capacity;
            // for example, 12 of 10 needs two discards.
            if (!commonUI.GetBackButton().ButtonComponent.interactable)
            {
                int backpack = BattleSettingManager.Instance.s_backpackList.Count;              // 現在のバックパック数
                int backpackMax = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;       // ギルド施設から見た最大数

                if(backpack <= backpackMax)
                {
                    commonUI.GetBackButton().SetInteractive(true);
                }
                
                

            }

            // Refreshes the count texts and their color after the removal.
            SetParam();

        }


        #endregion




        /*****************/
        /* UI設定        */
        /*****************/



        // 現在の所有数
        private void SetParam()
        {           
            int ownedItemNum = BattleSettingManager.Instance.s_backpackList.Count;              // 現在の所有数
            int max = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;        // ギルド施設から見た最大数

            // The fontcolor_on of backpack_area_nowvalue marks overflow. For
            // example, 12 items with capacity 10 shows "12" in fontcolor_on next to "10".
            G_FontSetting fontSet = DataBaseHolder_GuildMaster.Instance.GetGFontSetting(TextMeshType.backpack_area_nowvalue.ToString());

            Color color;
            // Equal counts such as 10 of 10 keep the normal color; only strictly more items than
            // capacity switch to fontcolor_on.
            if (ownedItemNum > max)
            {
                ColorUtility.TryParseHtmlString(fontSet.fontcolor_on, out color);
                textMeshList[(int)TextMeshType.backpack_area_nowvalue].color = color;
            }
            else
            {
                ColorUtility.TryParseHtmlString(fontSet.fontcolor, out color);
                textMeshList[(int)TextMeshType.backpack_area_nowvalue].color = color;
            }

            textMeshList[(int)TextMeshType.backpack_area_nowvalue].text = ownedItemNum.ToString();
            textMeshList[(int)TextMeshType.backpack_area_maxvalue].text = max.ToString(); ;

        }

        /// <summary>
        /// Called each frame through BackpackSceneController.UpdateScene; refreshes the counts and,
        /// on a right click within capacity, sets the same display flag as Update.
        /// </summary>
        public void UpdateScene()
        {
            SetParam();

            int backpack = BattleSettingManager.Instance.s_backpackList.Count;              // 現在のバックパック数
            int backpackMax = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;       // ギルド施設から見た最大数

            if (backpack <= backpackMax)
            {
                if (Input.GetMouseButtonDown(1))
                {
                    LoadSceneParam.Instance.isBackpackDisplay = true;
                }
            }           
        }


        /*******************/
        /* UIに使う列挙型  */
        /*******************/
        private enum UIImageType
        {
            backpack_item_bg,                       // 白い領域を確保
            infometion_tab_backpack,
            backpack_value_slash,                   // 数値を区切るスラッシュ
        }


        /// <summary>
        /// Member names must match the button children's object names and their database keys, and
        /// member values are buttonList indices.
        /// </summary>
        private enum ButtonType
        {
            backpack_btn_defaultdispose,            // 初期状態に設定された廃棄ボタン
            backpack_btn_dispose,                   // 廃棄可能になったら表示されるボタン
        }

        /// <summary>
        /// Member values index textMeshList; SetParam writes both texts through them.
        /// </summary>
        private enum TextMeshType
        {
            backpack_area_nowvalue,                 // 現在の所有数
            backpack_area_maxvalue,                 // バックパックの持てる最大数
        }

    }
}
#endregion
