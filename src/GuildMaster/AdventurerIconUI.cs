/*
 * Drives the equipment side of the roster screen: four equipment slot icons with their item
 * levels, the guild's current and maximum member counts, and a set of DB-styled images. Initialize
 * binds images and texts by matching child object names to the two private enums, so each list
 * index equals an enum value. SetParam runs when a roster thumbnail is hovered and creates one
 * IconSkill per filled slot. DeleteParam destroys those icons again on exit, so the two calls must
 * alternate or icons stack up under the same slot.
 */
namespace GuildMaster
{
    using CaltaDex;
    using CaltaDex.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TMPro;
    using UnityEngine;

    public class AdventurerIconUI : UIBaseObjectController
    {
        /// <summary>
        /// Folder prefix passed to UISetupFromDB for every image in uiList.
        /// </summary>
        private readonly string directory = "adventure/";
        /// <summary>
        /// Page position, kept by AddPage and SubPage within 0 through the member count minus one.
        /// </summary>
        private int pageIndex;
        private List<ImageController> uiList = new List<ImageController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
        /// <summary>
        /// Snapshot of the member dictionary taken in Initialize. SetParam only checks that it is
        /// non-empty and reads live data from CharaStatusManager.
        /// </summary>
        private List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberCharaList = new List<KeyValuePair<string, CharaStatus.S_MemberChara>>();

        /// <summary>
        /// Moves one page forward but never past the last member: with 5 members, pageIndex stops
        /// at 4.
        /// </summary>
        private void AddPage()
        {
            this.pageIndex++;
            if (this.pageIndex > (CharaStatusManager.Instance.s_memberCharaDic.Count - 1))
            {
                this.pageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
            }
        }

        /// <summary>
        /// Destroys the icon SetParam created in each equipment area, found by the child names
        /// weapon, armor, acc1 and acc2. An area is touched only when it holds an IconSkill, so
        /// calling this with nothing shown does nothing.
        /// </summary>
        public void DeleteParam()
        {
            IconSkill componentInChildren = base.transform.Find("adv_area_equip_weapon").GetComponentInChildren<IconSkill>();
            if (componentInChildren != null)
            {
                GameObject gameObject = base.transform.Find("adv_area_equip_weapon/weapon").gameObject;
                UnityEngine.Object.Destroy(gameObject);
            }
            IconSkill armorSkill = base.transform.Find("adv_area_equip_armor").GetComponentInChildren<IconSkill>();
            if (armorSkill != null)
            {
                GameObject armorObject = base.transform.Find("adv_area_equip_armor/armor").gameObject;
                UnityEngine.Object.Destroy(armorObject);
            }
            IconSkill acc1Skill = base.transform.Find("adv_area_equip_acc1").GetComponentInChildren<IconSkill>();
            if (acc1Skill != null)
            {
                GameObject acc1Object = base.transform.Find("adv_area_equip_acc1/acc1").gameObject;
                UnityEngine.Object.Destroy(acc1Object);
            }
            IconSkill acc2Skill = base.transform.Find("adv_area_equip_acc2").GetComponentInChildren<IconSkill>();
            if (acc2Skill != null)
            {
                GameObject acc2Object = base.transform.Find("adv_area_equip_acc2/acc2").gameObject;
                UnityEngine.Object.Destroy(acc2Object);
            }
        }

        /// <summary>
        /// Must run before SetParam, which indexes uiList and textmeshList by enum value. Each
        /// image is looked up by the enum name for its child index and styled from the DB under the
        /// adventure/ folder. The result is added even when it has no ImageController, so later
        /// indexes stay aligned.
        /// </summary>
        public void Initialize()
        {
            Transform transform = base.FindChild(base.gameObject, "Image");
            for (int i = 0; i < transform.childCount; i++)
            {
                // uiList index i is meant to match the UIImageType value i. SetParam relies on
                // this when it uses adv_exp_slash.
                this.uiList.Add(base.FindChild(transform.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                if (this.uiList[i] != null)
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(this.uiList[i], this.directory, Enum.GetName(typeof(UIImageType), i));
                }
            }
            // Text objects follow the same rule: child j is found by TextMeshType name j and then
            // styled from the DB row of that name.
            Transform textRoot = base.FindChild(base.gameObject, "Text");
            for (int j = 0; j < textRoot.childCount; j++)
            {
                this.textmeshList.Add(base.FindChild(textRoot.gameObject, Enum.GetName(typeof(TextMeshType), j)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.textmeshList[j], Enum.GetName(typeof(TextMeshType), j));
            }
            this.memberCharaList = CharaStatusManager.Instance.s_memberCharaDic.ToList<KeyValuePair<string, CharaStatus.S_MemberChara>>();
            // Each of the four equipment areas is placed at the disp_x and disp_y of the DB row
            // that has the area's name.
            string[] equipAreas = new string[] { "adv_area_equip_weapon", "adv_area_equip_armor", "adv_area_equip_acc1", "adv_area_equip_acc2" };
            for (int k = 0; k < equipAreas.Length; k++)
            {
                base.FindChild(base.gameObject, equipAreas[k]).GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(equipAreas[k]).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(equipAreas[k]).disp_y);
            }
            // The member counts are written only here, from the guild status. SetParam does not
            // refresh them.
            this.textmeshList[(int)TextMeshType.adv_area_member_max].text = GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue.ToString();
            this.textmeshList[(int)TextMeshType.adv_area_member_now].text = GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue.ToString();
        }

        /// <summary>
        /// Draws the equipment of the member whose dictionary key is id followed by charaid; for
        /// example, id 3 and charaid 12 give "312". It adds icons without removing old ones, so
        /// DeleteParam must run between two calls. The lookups into s_memberCharaDic, s_equipItem
        /// and both item tables use the indexer, so a missing key throws.
        /// </summary>
        public void SetParam(int id, int charaid)
        {
            if (this.memberCharaList.Count > 0)
            {
                string key = id.ToString() + charaid.ToString();
                CharaStatus.S_MemberChara chara = CharaStatusManager.Instance.s_memberCharaDic[key];
                int nowLevel = chara.nowLevel;
                if (nowLevel < 50)
                {
                    // adv_exp_slash is visible below level 50, matching
                    // the exp numbers that AdventurerStatusUI shows only in that range.
                    if (!this.uiList[(int)UIImageType.adv_exp_slash].IsActive())
                    {
                        this.uiList[(int)UIImageType.adv_exp_slash].SetActive(true);
                    }
                }
                else if (this.uiList[(int)UIImageType.adv_exp_slash].IsActive())
                {
                    this.uiList[(int)UIImageType.adv_exp_slash].SetActive(false);
                }
                CharaStatus.S_EquipItem equipItem = CharaStatusManager.Instance.s_equipItem[key];
                // A value of 0 means the slot is empty, and no icon is made.
                if (equipItem.equipWeapon != 0)
                {
                    int weaponLevel;
                    string weaponIcon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipWeaponItem).iconimage;
                    IconSkill weaponSkill = UIManager.Create<IconSkill>(base.FindChild(base.gameObject, "adv_area_equip_weapon").gameObject, "weapon", string.Empty, false);
                    // Two keys are chained. The slot's equip id and item id joined by an
                    // underscore find the held item; for example, 7 and 1003 give "7_1003". That
                    // entry's holdItemId and itemLevelValue, joined with no separator, find the
                    // image record whose itemLevel is shown; for example, 1003 and 2 give "10032".
                    string weaponKey = $"{equipItem.equipWeapon}_{equipItem.equipWeaponItem}";
                    ItemList.S_HoldItem weaponHold = ItemListManager.Instance.s_holdItem[weaponKey];
                    weaponKey = $"{weaponHold.holdItemId}{weaponHold.itemLevelValue}";
                    weaponLevel = ItemListManager.Instance.d_itemImageList[weaponKey].itemLevel;
                    // The last argument is the slot position: 0 for the weapon, then 1, 2 and 3
                    // for the armor and the two accessory slots below.
                    weaponSkill.Initialize("icon/", "common/", weaponIcon, string.Empty, "adv02_area_equip_weapon_lv", weaponLevel, 0);
                }
                if (equipItem.equipArmor != 0)
                {
                    int armorLevel;
                    string armorIcon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipArmorItem).iconimage;
                    IconSkill armorSkill = UIManager.Create<IconSkill>(base.transform.Find("adv_area_equip_armor").gameObject, "armor", string.Empty, false);
                    string armorKey = $"{equipItem.equipArmor}_{equipItem.equipArmorItem}";
                    ItemList.S_HoldItem armorHold = ItemListManager.Instance.s_holdItem[armorKey];
                    armorKey = $"{armorHold.holdItemId}{armorHold.itemLevelValue}";
                    armorLevel = ItemListManager.Instance.d_itemImageList[armorKey].itemLevel;
                    armorSkill.Initialize("icon/", "common/", armorIcon, string.Empty, "adv02_area_equip_armor_lv", armorLevel, 1);
                }
                if (equipItem.equipAccessory1 != 0)
                {
                    int acc1Level;
                    string acc1Icon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipAccessory1Item).iconimage;
                    IconSkill acc1Skill = UIManager.Create<IconSkill>(base.transform.Find("adv_area_equip_acc1").gameObject, "acc1", string.Empty, false);
                    string acc1Key = $"{equipItem.equipAccessory1}_{equipItem.equipAccessory1Item}";
                    ItemList.S_HoldItem acc1Hold = ItemListManager.Instance.s_holdItem[acc1Key];
                    acc1Key = $"{acc1Hold.holdItemId}{acc1Hold.itemLevelValue}";
                    acc1Level = ItemListManager.Instance.d_itemImageList[acc1Key].itemLevel;
                    acc1Skill.Initialize("icon/", "common/", acc1Icon, string.Empty, "adv02_area_equip_acc1_lv", acc1Level, 2);
                }
                if (equipItem.equipAccessory2 != 0)
                {
                    int acc2Level;
                    string acc2Icon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipAccessory2Item).iconimage;
                    IconSkill acc2Skill = UIManager.Create<IconSkill>(base.transform.Find("adv_area_equip_acc2").gameObject, "acc2", string.Empty, false);
                    string acc2Key = $"{equipItem.equipAccessory2}_{equipItem.equipAccessory2Item}";
                    ItemList.S_HoldItem acc2Hold = ItemListManager.Instance.s_holdItem[acc2Key];
                    acc2Key = $"{acc2Hold.holdItemId}{acc2Hold.itemLevelValue}";
                    acc2Level = ItemListManager.Instance.d_itemImageList[acc2Key].itemLevel;
                    acc2Skill.Initialize("icon/", "common/", acc2Icon, string.Empty, "adv02_area_equip_acc2_lv", acc2Level, 3);
                }
            }
        }

        /// <summary>
        /// Moves one page back and stops at 0.
        /// </summary>
        private void SubPage()
        {
            this.pageIndex--;
            if (this.pageIndex < 0)
            {
                this.pageIndex = 0;
            }
        }

        /// <summary>
        /// These values double as textmeshList indexes, because Initialize adds text j under the
        /// name of value j. adv_area_member_now is index 0 and adv_area_member_max is index 1.
        /// </summary>
        private enum TextMeshType
        {
            adv_area_member_now,
            adv_area_member_max
        }

        /// <summary>
        /// adv_exp_slash is value 27, the last of 28 names, so the Image object needs at least 28
        /// children for SetParam's lookup to stay in range.
        /// </summary>
        private enum UIImageType
        {
            adv_list_bg,
            adv_memberlist_bg,
            adv_equipment_bg,
            adv_equip_weapon_bg,
            adv_equip_armor_bg,
            adv_equip_acc1_bg,
            adv_equip_acc2_bg,
            infometion_tab_adventure,
            adv_tab_gildmember,
            adv_icon_hp,
            adv_icon_sp,
            adv_icon_atk,
            adv_icon_def,
            adv_icon_spd,
            adv_icon_res,
            adv_icon_prs,
            adv_icon_mrs,
            adv_icon_fire,
            adv_icon_water,
            adv_icon_thunder,
            adv_icon_light,
            adv_icon_dark,
            adv_icon_exp,
            adv_icon_level,
            adv_hp_slash,
            adv_sp_slash,
            adv_member_slash,
            adv_exp_slash
        }
    }
}
