/*
 * Builds the adventurer roster as a scrollable grid of character thumbnails and wires each
 * thumbnail to the shared status and equipment panels. Initialize walks the member dictionary in
 * enumeration order, skips dismissed members, loads each portrait sprite either from a packed bin
 * or from streaming assets, and attaches enter, exit and release listeners. Entering a filled slot
 * fills AdventurerStatusUI and AdventurerIconUI. Exiting clears both panels and destroys the icons
 * that entering created. Releasing opens the adventurer detail scene. The status and icon panels
 * must already be initialized before this runs, because the listeners call straight into them.
 */
namespace GuildMaster
{
    using CaltaDex;
    using CaltaDex.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Events;

    public class AdventurerCharaList : UIBaseObjectController
    {
        public ItemScrollView scrollView { get; private set; }

        /// <summary>
        /// The grid has initial_value × max_value slots, both read from the adv_area_charalist_view
        /// DB row. Members fill the slots in dictionary order, and leftover slots stay empty with
        /// charaid and id at -1.
        /// </summary>
        public void Initialize(AdventurerIconUI iconUI, AdventurerStatusUI statusUI, CommonUI commonui)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_charalist_view");
            int initial_value = gUigis.initial_value;
            int max_value = gUigis.max_value;
            this.scrollView = base.FindChild(base.gameObject, "ItemScrollView").GetComponent<ItemScrollView>();
            ItemScrollView.ItemScrollViewParam param = new ItemScrollView.ItemScrollViewParam("common/", "adventure/", "adv_area_charalist_view", "adv_area_chara_thum", "slidebar_nob", "bg_slidebar_m", "adv_bar_up", "adv_bar_down", "adv_area_scroll", "adv_scroll_top", "adv_scroll_bottom");
            this.scrollView.Initialize(param);
            List<KeyValuePair<string, CharaStatus.S_MemberChara>> list = CharaStatusManager.Instance.s_memberCharaDic.ToList<KeyValuePair<string, CharaStatus.S_MemberChara>>();
            int memberIndex = 0;
            // Example: initial_value 4 and max_value 5 give 20 slots. A dismissed member uses up a
            // list entry but not a slot. With 3 members where the second is dismissed, slots 0 and
            // 1 hold the first and third members and slots 2 to 19 stay empty.
            for (int slotIndex = 0; slotIndex < (initial_value * max_value); slotIndex++)
            {
                int charaid = -1;
                int id = -1;
                string text = string.Empty;
                string memberKey = string.Empty;
                CharaItemImage item = UIManager.Create<CharaItemImage>(this.scrollView.GetScrollView().GetContent().gameObject, "CharaItemImage" + slotIndex, string.Empty, false);
                if (list.Count <= memberIndex)
                {
                    text = string.Empty;
                    charaid = -1;
                    id = -1;
                }
                else if (list[memberIndex].Value.dismissFlag == 1)
                {
                    // Decrementing slotIndex cancels the loop's increment, so the same slot is
                    // tried again with the next member. The item already created is destroyed so
                    // no blank object is left in the content.
                    memberIndex++;
                    slotIndex--;
                    UnityEngine.Object.Destroy(item.gameObject);
                    continue;
                }
                else
                {
                    charaid = list[memberIndex].Value.memberCharaId;
                    id = list[memberIndex].Value.memberId;
                    memberKey = id.ToString() + charaid.ToString();
                    text = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaid).icon_chara_select;
                    // When the packed bin is present, the portrait is taken from gameui.bin by
                    // matching its full path. Otherwise the PNG is read from streaming assets. The
                    // file name is the character's icon_chara_select image relation.
                    ResourceManager component = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                    if (component.CheckGameUigisSpriteBinFile())
                    {
                        string fileName = "/gameui/chara/" + text + ".png";
                        component.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                        SpriteData[] datas = component.spriteDataDic["/gameui/chara/"];
                        SpriteData data = datas.ToList<SpriteData>().Find(sprite => sprite.fileName == fileName);
                        component.LoadBinSprite(data.fileName, data.fileData, -10);
                    }
                    else
                    {
                        string path = Application.streamingAssetsPath + "/gameui/chara/" + text + ".png";
                        component.Load(path, -10);
                    }
                    memberIndex++;
                }
                item.Set("adventure/", "adv_chara_thum_bg", text, charaid, "adv_chara_image_onmouse");
                // id, charaid and item are declared inside the loop body, so each listener closes
                // over its own slot's values and not the last iteration's.
                item.onEnter.AddListener(delegate {
                    this.ItemOnEnter(iconUI, statusUI, commonui, id, item.id);
                });
                item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().onExit.AddListener(delegate {
                    this.ItemOnExit(iconUI, statusUI, commonui);
                });
                item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().onUp.AddListener(delegate {
                    // Releases are ignored while StatusManager.isNotUserAction is set.
                    if (!StatusManager.isNotUserAction)
                    {
                        this.ChangeScene(id, charaid);
                    }
                });
                // Only filled slots have a key. A dispatched member stays in the grid, but its
                // hover button is made non-interactive.
                if (memberKey != string.Empty)
                {
                    CharaStatus.S_MemberChara chara = CharaStatusManager.Instance.s_memberCharaDic[memberKey];
                    if (chara.isDispatch == 1)
                    {
                        item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().SetInteractive(false);
                    }
                }
                this.scrollView.AddItem(param, item);
            }
        }

        /// <summary>
        /// Looks up the UI row for the given name and plays its cursor sound on system SE channel
        /// 0. A null row plays nothing.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (gUigis != null)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor, 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
            }
        }

        /// <summary>
        /// Works like NormalButtonSelect but plays the row's click sound instead of the cursor
        /// sound.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (gUigis != null)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click, 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
            }
        }

        /// <summary>
        /// Stores the zero-based roster position for the detail scene (memberId 1 becomes 0) and
        /// marks that the detail was not opened from the party. It then pushes
        /// AdventurerDetailSceneController on top of this scene.
        /// </summary>
        private void ChangeScene(int memberId, int charaId)
        {
            LoadSceneParam.Instance.advListCharaClickNumber = memberId - 1;
            LoadSceneParam.Instance.isPartyCharaDetail = false;
            ItemListManager.Instance.CheckPreInstalled(memberId, charaId);
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new AdventurerDetailSceneController(), true, true);
        }

        /// <summary>
        /// A negative charaid marks an empty slot, so nothing is shown. Otherwise the method shows
        /// the status panel, fills both panels for the member and shows the hover help text from
        /// the adv_chara_image_onmouse row.
        /// </summary>
        private void ItemOnEnter(AdventurerIconUI iconUI, AdventurerStatusUI statusUI, CommonUI commonui, int id, int charaid)
        {
            if (charaid < 0)
            {
                return;
            }
            statusUI.SetActive(true);
            statusUI.SetParam(id, charaid);
            iconUI.SetParam(id, charaid);
            string help_text = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_chara_image_onmouse").help_text;
            commonui.SetMessageText(help_text);
        }

        /// <summary>
        /// Undoes ItemOnEnter. Both SetParam methods create new icon objects on every hover. This
        /// method therefore destroys the equipment icons and the children of both skill areas;
        /// without that, icons would pile up with each hover.
        /// </summary>
        private void ItemOnExit(AdventurerIconUI iconUI, AdventurerStatusUI statusUI, CommonUI commonui)
        {
            statusUI.SetActive(false);
            iconUI.DeleteParam();
            commonui.SetMessageText(string.Empty);
            foreach (Transform transform in statusUI.adv_area_advskill.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            base.FindChild(base.gameObject, "AdventurerListSceneController/Canvas/StatusUI/adv_area_advskill");
            foreach (Transform transform2 in statusUI.adv_area_combskill.transform)
            {
                UnityEngine.Object.Destroy(transform2.gameObject);
            }
        }
    }
}
