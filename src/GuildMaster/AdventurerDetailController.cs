/*
 * Builds and runs the adventurer detail screen. Initialize finds the child panels under the Canvas
 * and initializes them in dependency order, passing shared references between them. It also wires
 * the back button, the message text and the sort dropdown, then applies the stored sort choice.
 * ChangeSortContent turns the dropdown index into a sorted item list, saves the choice in slot 1
 * of GuildStatusManager's sort settings and refills the equipment scroll view. UpdateScene
 * refreshes item levels and status text, and ChangeCharaPage rebuilds the item list after a page
 * change. Both rely on fields that are only set in Initialize.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using CaltaDex;

namespace GuildMaster
{
    public class AdventurerDetailController : UIBaseObjectController {

        private DetailStatusUI statusUI;

        private EquipItemArea equipItem;

        private AdventureDetailChoice advDetailChoice;

        private DropdownController adv02_area_sort;

        private ZoomImage zoomImage;
        /// <summary>
        /// Created once in Initialize and handed to equipItem and statusUI, so all of them work on
        /// the same detail window.
        /// </summary>
        private DetailWindowCommon detailWindow;

        public void Initialize()
        {
            CommonUI commonUI = GetComponentInChildren<CommonUI>();
            // Clearing the existing onUp listeners first means this handler is the only one that
            // runs when the back button is released.
            commonUI.GetBackButton().onUp.RemoveAllListeners();
            commonUI.GetBackButton().onUp.AddListener(() => {
                // While this global flag is set, the press is ignored completely, with no sound
                // and no navigation.
                if (CaltaDex.StatusManager.isNotUserAction)
                {
                    return;
                }
                NormalButtonClick("cmd_btn_back");
                // Where the back button leads depends on how the screen was opened: from a party
                // view it calls SceneBack, otherwise it does a cross-fade back.
                if (!LoadSceneParam.Instance.isPartyCharaDetail)
                {
                    SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Cross);
                }
                else {
                    SystemUtility_GuildMaster.SceneBack();
                }
            });

            LoadDatabase loadDataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            Dialog_msg infoMsg = loadDataBase.GetDialogMsg("info_member01");

            // When the pointer leaves the back button, the info message comes back in case
            // hovering had replaced it.
            commonUI.GetBackButton().onExit.AddListener(() => {
                commonUI.SetMessageText(infoMsg.message);
            });
            commonUI.SetMessageText(infoMsg.message);

            // The detail window and zoom image are initialized first because equipItem and
            // statusUI receive them. advDetailChoice comes after equipItem because it needs
            // equipItem.scrollView.
            detailWindow = FindChild(gameObject, "Canvas/DetailWindowCommon").GetComponent<DetailWindowCommon>();
            detailWindow.Initialize();

            zoomImage = FindChild(gameObject, "Canvas/ZoomImage").GetComponent<ZoomImage>();
            zoomImage.Initialize();

            equipItem = FindChild(gameObject, "Canvas/EquipItemArea").GetComponent<EquipItemArea>();
            equipItem.Initialize(detailWindow);

            statusUI = FindChild(gameObject, "Canvas/StatusUI").GetComponent<DetailStatusUI>();
            statusUI.Initialize(GetComponent<AdventurerDetailController>(), commonUI, zoomImage, detailWindow);

            advDetailChoice = FindChild(gameObject, "Canvas/DetailChoice").GetComponent<AdventureDetailChoice>();
            advDetailChoice.Initialize(equipItem.scrollView);

            adv02_area_sort = FindChild(gameObject, "Canvas/EquipItemArea/adv02_area_sort").GetComponent<DropdownController>();
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            // The five sprites are in dropdown index order 0 to 4. That order must match the
            // buttonStr array below and the switch in ChangeSortContent.
            Sprite[] sprites = new Sprite[5]{
                resourceManager.GetSprite($"common/{DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_sort_drop_default").modulename}"),
                resourceManager.GetSprite($"common/{DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_sort_drop_receive").modulename}"),
                resourceManager.GetSprite($"common/{DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_sort_drop_price").modulename}"),
                resourceManager.GetSprite($"common/{DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_sort_drop_atk").modulename}"),
                resourceManager.GetSprite($"common/{DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_sort_drop_def").modulename}")
            };
            adv02_area_sort.Initialize(sprites);
            adv02_area_sort.OnValueChanged.AddListener((int index) => {
                string[] buttonStr = { "adv02_sort_drop_default", "adv02_sort_drop_receive", "adv02_sort_drop_price", "adv02_sort_drop_atk", "adv02_sort_drop_def" };
                // The sound key comes from the dropdown's current value, not from index. For
                // example, a value of 2 plays the click sound for the price entry.
                NormalButtonClick(buttonStr[adv02_area_sort.GetValue()]);
            });
            adv02_area_sort.onEnter.AddListener(()=> 
            {
                NormalButtonSelect("adv02_area_drop_menu");
            });
            adv02_area_sort.onUp.AddListener(()=> 
            {
                NormalButtonClick("adv02_area_drop_menu");
            });
            adv02_area_sort.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_sort").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("adv02_area_sort").disp_y);

            List<UnityAction> comparisonFunc = new List<UnityAction>();
            // This listener is added after the sound listener on the same event, so each change
            // plays its click sound and then re-sorts.
            adv02_area_sort.OnValueChanged.AddListener((int index) => {
                ChangeSortContent();
            });
            // Restores the last saved sort choice. ChangeSortContent is called directly so the
            // list is built whether or not setting the value fires a change event.
            adv02_area_sort.DropdownComponent.value = GuildStatusManager.Instance.s_sortItem[1].sortIdValue;
            ChangeSortContent();
        }
        public void ChangeSortContent() {
            List<UIBaseObjectController> itemIconList = new List<UIBaseObjectController>();
            int sortId = adv02_area_sort.GetValue();
            // Saving the index here lets the next Initialize restore the same sort.
            GuildStatusManager.Instance.s_sortItem[1].sortIdValue = sortId;
            List<ItemIcon> sortingItemList = new List<ItemIcon>();
            // An index outside 0 to 4 leaves the list empty, and the scroll view is then reset to
            // show no items.
            switch (sortId)
            {
                case 0:
                    sortingItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Default);
                    break;
                case 1:
                    sortingItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Receive);
                    break;
                case 2:
                    sortingItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Price);
                    break;
                case 3:
                    sortingItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Atk);
                    break;
                case 4:
                    sortingItemList = ContentItemManager.Instance.SortItemList(StatusSortType.Def);
                    break;
            }

            // The icons are copied into a list of the base type because ItemReset takes
            // UIBaseObjectController items.
            foreach (ItemIcon item in sortingItemList)
            {
                itemIconList.Add(item);
            }
            equipItem.scrollView.GetScrollView().ItemReset(itemIconList);
        }
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string buttonStr = buttonUigisStr;
            // If the key has no matching entry, the method returns quietly and no sound plays.
            G_Uigis buttonGUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonStr);
            if (buttonGUigis == null)
            {
                return;
            }
            // The cursor sound is loaded into system sound slot 0 and then played from that same
            // slot.
            AudioManager.Instance.SysSeSetUp_ForGame(buttonGUigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        private void NormalButtonClick(string buttonUigisStr) {
            string buttonStr = buttonUigisStr;
            G_Uigis buttonGUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonStr);
            if (buttonGUigis == null)
            {
                return;
            }
            // Same pattern as NormalButtonSelect, except it uses the entry's click sound.
            AudioManager.Instance.SysSeSetUp_ForGame(buttonGUigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        public void ChangeCharaPage(DetailWindowCommon detailWindow) {
            // Icons are updated first, then re-sorted, and then the refine filter is reapplied
            // with the current group id so the filter is kept across pages.
            equipItem.ChangeItemIcon(detailWindow);
            ChangeSortContent();
            advDetailChoice.ItemRefine(equipItem.scrollView, advDetailChoice.nowRefineGroupId);
        }

        private void ChangeLevelText() {
            // holdNumber keys each held item into both the scroll list icons and the equipped
            // icons. An icon is updated only if it is present in that collection.
            foreach(var itemStatus in ItemListManager.Instance.s_holdItem) {
                int holdNumber = itemStatus.Value.holdNumber;
                int itemLevel = itemStatus.Value.itemLevelValue;
                if (equipItem.itemIconList.ContainsKey(holdNumber))
                {
                    equipItem.itemIconList[holdNumber].GetLevel.text = itemLevel.ToString();
                } 
                if(statusUI.equipItemIcon.ContainsKey(holdNumber)) {
                    statusUI.equipItemIcon[holdNumber].ChangeLevelText(itemLevel);
                }
            }
            int memberId = 0;
            int idValue = 0;
            // pageIndex points into battlePartyList in party mode and into memberCharaList
            // otherwise.
            if (LoadSceneParam.Instance.isPartyCharaDetail)
            {
                memberId = statusUI.battlePartyList[statusUI.pageIndex].memberId;
                idValue = statusUI.battlePartyList[statusUI.pageIndex].partyCharaId;
            }
            else
            {
                memberId = statusUI.memberCharaList[statusUI.pageIndex].Value.memberId;
                idValue = statusUI.memberCharaList[statusUI.pageIndex].Value.memberCharaId;
            }
            // The two ids are joined as text, not added. For example, memberId 12 and idValue 3
            // give "123".
            string normalCharaStr = memberId.ToString() + idValue.ToString();
            statusUI.ReSetStatusText(normalCharaStr);
        }

        public void UpdateScene() {
            ChangeLevelText();
            // The reinforce flags are cleared only while no detail window is showing.
            if (!CaltaDex.StatusManager.isShowDetailWindow)
            {
                equipItem.equipReinforceFlag = false;
                statusUI.itemReinforceFlag = false;
                statusUI.skillReinforceFlag = false;
            }
        }
    }
}
