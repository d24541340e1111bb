/*
 * Fills shared detail windows with data for guild structures, combat and adventure skills, items,
 * quests and side quests, and provides thin wrappers to position, close and change those windows.
 * Every method except the empty constructor is static, and the fill methods follow one path. They
 * take an id, slot or key, build lookup keys from it, read records from singleton managers such as
 * GuildStatusManager, CharaStatusManager, SkillListManager, ItemListManager, QuestManager and
 * DataBaseHolder_GuildMaster, and pack the values into positional text and image parameter
 * objects. Those objects then go to the window in a single ParamSet or Show call. Many keys are
 * numbers joined as text, such as an id followed by a level, so they must match the format of the
 * dictionaries they index. The class keeps no state of its own. ReinforceEvent_CombatSkill
 * registers a click callback that levels a skill up and then runs SetCombatSkill and
 * ShowReinforceButton again on the same window.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using static GuildMaster.GuildStatus;

namespace GuildMaster
{
    /// <summary>
    ///     詳細ウィンドウの入口クラス
    /// </summary>
    public class DetailWindowManager
    {
        #region 公開メソッド

        /// <summary>
        /// Has no fields and does no work. An instance carries no state, and callers use the static
        /// methods directly.
        /// </summary>
        public DetailWindowManager()
        {
        }

        /// <summary>
        ///     詳細ウィンドウを指定
        /// </summary>
        public static void Set(DetailWindowCommon detailWindow, string taskname)
        {
            // Moves the window to the display coordinates stored for taskname. GetGUigis runs once
            // for disp_x and again for disp_y, both times with the same name, so the two values
            // come from the same record.
            detailWindow.SetPosition(
                DataBaseHolder_GuildMaster.Instance.GetGUigis(taskname).disp_x,
                DataBaseHolder_GuildMaster.Instance.GetGUigis(taskname).disp_y
            );
        }

        /// <summary>
        ///     詳細ウィンドウを建築のパラメータで初期化
        /// </summary>
        public static void SetStrucuture(DetailWindowCommon detailWindow, int structId, int structLevel)
        {
            // Structure rows are keyed by the id and the level written one after the other as
            // text, so id 3 at level 2 reads the row "32".
            string key = structId.ToString() + structLevel.ToString();
            int sKey = structId;
            D_StructureList structureList = GuildStatusManager.Instance.d_structureList[key];
            // The status record is keyed by the bare structId. The three values read from it below
            // therefore do not change with structLevel, while the texts above do.
            S_StructureStatus structureStatus = GuildStatusManager.Instance.s_structureStatus[sKey];
            // The guild's resource store is a Dictionary read through its indexer. Each of the
            // three fixed keys used below must be present, or the read throws
            // KeyNotFoundException.
            Dictionary<string, S_GuildResourceItem> itemDic = GuildStatusManager.Instance.s_guildResourceItem;

            string structDescription = structureList.structDescription;
            string detailsText1 = structureList.structLevelText;
            string detailsText2 = structureList.structDescription2;
            string icon = structureList.groupIcon;
            string showName = structureList.structName;
            // The structure's three values are paired with the guild's current holdings of three
            // fixed resources. In the text parameters, slots 9 to 11 show the structure values and
            // slots 12 to 14 show the holdings, each in the same order.
            string text1_2 = structureStatus.structWoodValue.ToString();
            string text2_2 = structureStatus.structClothValue.ToString();
            string text3_2 = structureStatus.structStoneValue.ToString();
            string text4_2 = itemDic["R_資材"].resouceValue.ToString();
            string text5_2 = itemDic["R_布"].resouceValue.ToString();
            string text6_2 = itemDic["R_石材"].resouceValue.ToString();
            // Positional order matters here. Slot 1 holds the name and slot 2 the level. Slots 3
            // to 5 hold the description, the level text and the second description. Slots 6 to 8
            // are left empty, and the six numbers follow.
            DetailWindowParamText param1 = new DetailWindowParamText(
                showName
                , structLevel.ToString()
                , structDescription
                , detailsText1
                , detailsText2
                , string.Empty
                , string.Empty
                , string.Empty
                , text1_2
                , text2_2
                , text3_2
                , text4_2
                , text5_2
                , text6_2
            );

            //スキル系のアイコン取得
            string iconimage13 = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(14).iconimage;
            // Category icons 14, 15 and 16 are fetched into iconimage13, iconimage14 and
            // iconimage15. The image parameters below place them in slots 10, 11 and 12 in the
            // order 15, 16, 14, so the category 14 icon ends up last.
            string iconimage14 = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(15).iconimage;
            string iconimage15 = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(16).iconimage;

            // Only the first image slot, the structure's group icon, and the three category icons
            // are filled. The eight slots in between stay empty.
            DetailWindowParamImage param2 = new DetailWindowParamImage(
                icon
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , iconimage14
                , iconimage15
                , iconimage13
                , string.Empty
            );

            // The window type is fixed to Guild_Struct here. SetCombatSkill and SetItem instead
            // take the type from their caller.
            detailWindow.ParamSet(DetailWindowCommon.WindowType.Guild_Struct, param1, param2);
        }

        /// <summary>
        ///     詳細ウィンドウを戦闘スキルのパラメータで初期化
        /// </summary>
        public static void SetCombatSkill(
            DetailWindowCommon detailWindow,
            int id,
            string charakey,
            DetailWindowCommon.WindowType windowType = DetailWindowCommon.WindowType.Adventure_Combat
        )
        {
            // The slot index id picks one of the character's five equipped combat skills, with 0
            // to 4 mapping to the numbered id and level fields. Any other value leaves both at -1,
            // so the record key built below becomes "-1-1".
            int pKey = -1;
            int lv = -1;
            if (id == 0)
            {
                pKey = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId1;
                lv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel1;
            }
            else if (id == 1)
            {
                pKey = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId2;
                lv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel2;
            }
            else if (id == 2)
            {
                pKey = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId3;
                lv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel3;
            }
            else if (id == 3)
            {
                pKey = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId4;
                lv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel4;
            }
            else if (id == 4)
            {
                pKey = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId5;
                lv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel5;
            }

            // Combat skill records are keyed by skill id and level joined as text. For example, id
            // 12 at level 3 gives "123", and the same digits could also come from id 1 at level
            // 23.
            string key = pKey.ToString() + lv.ToString();
            int lv2 = lv + 1;
            string key2 = pKey.ToString() + lv2.ToString();

            //変数初期化
            string groupId = string.Empty;
            string name = string.Empty;
            string num = string.Empty;
            string icon = string.Empty;
            string text1_2 = string.Empty;
            string text2_2 = string.Empty;
            string text3_2 = string.Empty;
            string text4_2 = string.Empty;
            string text5_2 = string.Empty;
            string text6_2 = string.Empty;
            int num1 = -1;
            int num2 = -1;
            string needBC1 = string.Empty;
            string needBC2 = string.Empty;
            string text7_2 = string.Empty;
            string text8_2 = string.Empty;
            // Every display field is read from the current-level record. text1_2 takes
            // detailsText2 and text2_2 takes detailsText1, and the constructor below places
            // text2_2 in slot 3 and text1_2 in slot 4. The result is that detailsText1 shows
            // first.
            groupId = SkillListManager.Instance.d_combatSkillDic[key].groupIdImage;
            name = SkillListManager.Instance.d_combatSkillDic[key].showName;
            num = SkillListManager.Instance.d_combatSkillDic[key].skillLevel.ToString();
            icon = SkillListManager.Instance.d_combatSkillDic[key].iconImage;
            text1_2 = SkillListManager.Instance.d_combatSkillDic[key].detailsText2;
            text2_2 = SkillListManager.Instance.d_combatSkillDic[key].detailsText1;
            text3_2 = SkillListManager.Instance.d_combatSkillDic[key].levelupText;
            text4_2 = SkillListManager.Instance.d_combatSkillDic[key].detailsText3;
            // Material names, costs and holdings are filled only for Adventure_Combat windows. For
            // any other type, num1 and num2 stay -1, and the checks further down blank those slots
            // and skip the slash toggles.
            if (windowType == DetailWindowCommon.WindowType.Adventure_Combat)
            {
                needBC1 = SkillListManager.Instance.d_combatSkillDic[key].useMaterial1;
                needBC2 = SkillListManager.Instance.d_combatSkillDic[key].useMaterial2;
                num1 = SkillListManager.Instance.d_combatSkillDic[key].useMaterialValue1;
                num2 = SkillListManager.Instance.d_combatSkillDic[key].useMaterialValue2;
                string resourceName1 = SkillListManager.Instance.d_combatSkillDic[key].useMaterial1Resouse;
                string resourceName2 = SkillListManager.Instance.d_combatSkillDic[key].useMaterial2Resouse;
                // Each holding is read only when the resource name from the skill record is a key
                // in the guild store. A missing name leaves that holding empty while the cost
                // count is still shown.
                if (GuildStatusManager.Instance.s_guildResourceItem.ContainsKey(resourceName1))
                {
                    text5_2 = GuildStatusManager.Instance.s_guildResourceItem[resourceName1].resouceValue.ToString();
                }

                if (GuildStatusManager.Instance.s_guildResourceItem.ContainsKey(resourceName2))
                {
                    text6_2 = GuildStatusManager.Instance.s_guildResourceItem[resourceName2].resouceValue.ToString();
                }

                text7_2 = num1.ToString();
                text8_2 = num2.ToString();
            }

            // A count of -1 clears both the cost and the holding for that material, whether the -1
            // came from the skill data or from skipping the block above. For example,
            // useMaterialValue1 of 2 with 15 held keeps "2" and "15", while a value of -1 blanks
            // both.
            if (num1 == -1)
            {
                text7_2 = string.Empty;
                text5_2 = string.Empty;
            }

            if (num2 == -1)
            {
                text8_2 = string.Empty;
                text6_2 = string.Empty;
            }

            // Slots 1 to 6 hold the name, level, detailsText1, detailsText2, the level-up text and
            // detailsText3. Slots 9 and 10 hold the two material counts and slots 12 and 13 the
            // matching holdings, with slot 11 left empty between them.
            DetailWindowParamText param1 = new DetailWindowParamText(
                name
                , num
                , text2_2
                , text1_2
                , text3_2
                , text4_2
                , string.Empty
                , string.Empty
                , text7_2
                , text8_2
                , string.Empty
                , text5_2
                , text6_2
                , string.Empty
            );
            // The group image goes in image slot 1, the two useMaterial values in slots 10 and 11,
            // and the skill icon in the last slot, 13.
            DetailWindowParamImage param2 = new DetailWindowParamImage(
                groupId
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , needBC1
                , needBC2
                , string.Empty
                , icon
            );

            //詳細ウィンドウ初期化
            detailWindow.ParamSet(windowType, param1, param2);

            // Each material's slash is switched on only after ParamSet, and only when that
            // material's count is not -1. This method never passes false, so it does not switch a
            // slash off.
            if (num1 != -1)
            {
                detailWindow.SetSlashActive(1, true);
            }

            if (num2 != -1)
            {
                detailWindow.SetSlashActive(2, true);
            }
        }

        /// <summary>
        ///     詳細ウィンドウを冒険スキルのパラメータで初期化
        /// </summary>
        public static void SetAdvSkill(DetailWindowCommon detailWindow, int id, string charakey)
        {
            // Picks one of four equipped adventure skills by slot 0 to 3. Any other value leaves
            // -1, which becomes the lookup key "-1". Adventure skills are keyed by id alone, with
            // no level part.
            int advSkillId = -1;
            if (id == 0)
            {
                advSkillId = CharaStatusManager.Instance.s_equipAdvSkill[charakey].adventureSkillId1;
            }
            else if (id == 1)
            {
                advSkillId = CharaStatusManager.Instance.s_equipAdvSkill[charakey].adventureSkillId2;
            }
            else if (id == 2)
            {
                advSkillId = CharaStatusManager.Instance.s_equipAdvSkill[charakey].adventureSkillId3;
            }
            else if (id == 3)
            {
                advSkillId = CharaStatusManager.Instance.s_equipAdvSkill[charakey].adventureSkillId4;
            }

            // The record is read once, and only its name, group image and details text are used.
            SkillList.D_AdventureSkillList adventureSkill =
                SkillListManager.Instance.d_adventureSkillDic[advSkillId.ToString()];
            string name = adventureSkill.showName;
            string icon = adventureSkill.groupIdImage;
            string text1_2 = adventureSkill.detailsText;
            // Only slots 1 and 3 are filled, with the name and the details text. The level slot
            // stays empty, unlike in the combat skill layout.
            DetailWindowParamText param1 = new DetailWindowParamText(
                name
                , string.Empty
                , text1_2
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
            );
            // Only the first image slot holds an icon. The window type is fixed to
            // Adventure_AdvSkill, whatever window the caller opened.
            DetailWindowParamImage param2 = new DetailWindowParamImage(
                icon
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
            );

            //詳細ウィンドウ初期化
            detailWindow.ParamSet(DetailWindowCommon.WindowType.Adventure_AdvSkill, param1, param2);
        }

        /// <summary>
        ///     詳細ウィンドウをアイテムのパラメータで初期化
        /// </summary>
        public static void SetItem(
            DetailWindowCommon.WindowType type,
            DetailWindowCommon detailWindow,
            int id,
            int itemId,
            int itemLevel
        )
        {
            // Activates the window before any lookup. If the type matches none of the branches
            // below, the window is active but ParamSet is never called for it.
            detailWindow.SetActive(true);
            // Image data is keyed by item id and level joined as text. For example, item 105 at
            // level 2 reads "1052".
            ItemList.D_ItemImageList itemImageList =
                ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevel.ToString()];
            Dictionary<string, S_GuildResourceItem> itemDic = GuildStatusManager.Instance.s_guildResourceItem;

            string detailsText1 = string.Empty;
            // The item's shown name is also the prefix of every GetItemData key below, with a
            // level number appended to it. Item data is therefore found by name plus level, not by
            // itemId.
            string detailsText2 = itemImageList.showItemName;
            string detailsText3 = itemImageList.detailstext1;
            string detailsText4 = itemImageList.detailstext2;
            // Looks up the next level's data by name plus itemLevel + 1. When GetItemData returns
            // null, detailsText1 and therefore detailsText5 stay empty, leaving text slot 6 blank.
            int nextlvbyItemid = itemLevel + 1;
            ItemData nextItemData =
                DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + nextlvbyItemid.ToString());
            if(nextItemData!=null)
            {
                detailsText1 = nextItemData.detailstext1;
            }

            string detailsText5 = detailsText1;
            string detailsText6 = itemImageList.levelup;
            string icon = itemImageList.groupIcon;
            // Unlike the next-level lookup, these calls expect GetItemData to find an entry for
            // the current level. Each field below repeats the same call with the same key.
            string text1_2 = DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + itemLevel.ToString())
                .payvalue1.ToString();
            int num1 = DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + itemLevel.ToString()).payvalue1;
            // A negative pay value is shown as "0" instead of its number. For example, payvalue1
            // of -1 displays "0", while 0 or 5 display as themselves. The buy and sell prices
            // below get no such adjustment.
            if (num1 < 0)
            {
                text1_2 = "0";
            }

            string text2_2 = DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + itemLevel.ToString())
                .payvalue2.ToString();
            int num2 = DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + itemLevel.ToString()).payvalue2;
            if (num2 < 0)
            {
                text2_2 = "0";
            }

            string text3_2 = DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + itemLevel.ToString())
                .buymoney.ToString();
            string text4_2 = DataBaseHolder_GuildMaster.Instance.GetItemData(detailsText2 + itemLevel.ToString())
                .sellmoney.ToString();
            // Holdings for two fixed resource keys are read from the guild store for every type.
            // Both keys must exist, because the Dictionary indexer is used without a check. Only
            // the Adventure, Employ and ItemList_Item views display these holdings.
            string text5_3 = itemDic["R_鉱石"].resouceValue.ToString();
            string text6_3 = itemDic["R_マナ"].resouceValue.ToString();
            string textureName1 = string.Empty;
            string textureName2 = string.Empty;
            string textureName3 = string.Empty;
            string textureName4 = string.Empty;
            string textureName5 = string.Empty;
            string textureName6 = string.Empty;
            string textureName7 = string.Empty;
            string textureName8 = string.Empty;
            //レアリティアイコン取得
            string iconimage13 = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(12).iconimage;
            // Category icons 12 and 13 are fetched for every type. Only the Adventure_Item,
            // Employ_Item and ItemList_Item layouts place them, in image slots 10 and 11.
            string iconimage14 = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(13).iconimage;

            //冒険仲間選択表示の場合
            if (type == DetailWindowCommon.WindowType.Adventure_Item ||
                type == DetailWindowCommon.WindowType.Employ_Item ||
                type == DetailWindowCommon.WindowType.DungeonMap_Item_Detail)
            {
                // These three types read the eight race icon names by the raw itemId, while the
                // shop and inventory branches first resolve an id through another list. The names
                // fill image slots 2 to 9.
                textureName1 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip1;
                textureName2 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip2;
                textureName3 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip3;
                textureName4 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip4;
                textureName5 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip5;
                textureName6 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip6;
                textureName7 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip7;
                textureName8 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip8;

                // The dungeon map variant shows only the six texts and the race icons, with no
                // prices, holdings or category icons. It returns early so the shared construction
                // below is skipped.
                if(type == DetailWindowCommon.WindowType.DungeonMap_Item_Detail)
                {
                    DetailWindowParamText param1_ = new DetailWindowParamText(
                        detailsText2
                        , itemLevel.ToString()
                        , detailsText4
                        , detailsText3
                        , detailsText6
                        , detailsText5
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                    );
                    DetailWindowParamImage param2_ = new DetailWindowParamImage(
                        icon
                        , textureName1
                        , textureName2
                        , textureName3
                        , textureName4
                        , textureName5
                        , textureName6
                        , textureName7
                        , textureName8
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                    );
                    detailWindow.ParamSet(DetailWindowCommon.WindowType.DungeonMap_Item_Detail, param1_, param2_);

                    return;
                }

                // Slots 1 to 6 hold the name, level, detailstext2, detailstext1, level-up text and
                // next-level text. Slot 8 holds the buy price, slots 9 and 10 the two pay values,
                // and slots 12 and 13 the two holdings. ParamSet gets the caller's type, so
                // Adventure_Item and Employ_Item share this layout.
                DetailWindowParamText param1 = new DetailWindowParamText(
                    detailsText2
                    , itemLevel.ToString()
                    , detailsText4
                    , detailsText3
                    , detailsText6
                    , detailsText5
                    , string.Empty
                    , text3_2
                    , text1_2
                    , text2_2
                    , string.Empty
                    , text5_3
                    , text6_3
                    , string.Empty
                );
                DetailWindowParamImage param2 = new DetailWindowParamImage(
                    icon
                    , textureName1
                    , textureName2
                    , textureName3
                    , textureName4
                    , textureName5
                    , textureName6
                    , textureName7
                    , textureName8
                    , iconimage13
                    , iconimage14
                    , string.Empty
                    , string.Empty
                );
                //詳細ウィンドウ初期化
                detailWindow.ParamSet(type, param1, param2);
            }
            //買い物選択欄表示アイテムの場合
            else if (type == DetailWindowCommon.WindowType.Shop_Item_Buy)
            {
                // Shop entries are keyed by item id and level joined as text. The race icons are
                // selected by the entry's shopItemId, not by itemId, and that entry is read again
                // for each of the eight names. Holdings and category icons stay empty in this
                // view.
                string key = itemId.ToString() + itemLevel.ToString();
                textureName1 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip1;
                textureName2 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip2;
                textureName3 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip3;
                textureName4 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip4;
                textureName5 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip5;
                textureName6 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip6;
                textureName7 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip7;
                textureName8 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_addShopList[key].shopItemId.ToString()].iconImageEquip8;

                DetailWindowParamText param1 = new DetailWindowParamText(
                    detailsText2
                    , itemLevel.ToString()
                    , detailsText4
                    , detailsText3
                    , detailsText6
                    , detailsText5
                    , string.Empty
                    , text3_2
                    , text1_2
                    , text2_2
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                );
                DetailWindowParamImage param2 = new DetailWindowParamImage(
                    icon
                    , textureName1
                    , textureName2
                    , textureName3
                    , textureName4
                    , textureName5
                    , textureName6
                    , textureName7
                    , textureName8
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                );
                //詳細ウィンドウ初期化
                detailWindow.ParamSet(type, param1, param2);
            }
            //売る欄詳細表示用
            else if (type == DetailWindowCommon.WindowType.Shop_Item_Sell)
            {
                // Held items are keyed by id and itemId joined with an underscore, so id 3 and
                // item 105 give "3_105". The held entry's holdItemId selects the race icons. Here
                // itemLevel plays no part in the key.
                string key2 = id.ToString() + "_" + itemId.ToString();
                textureName1 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip1;
                textureName2 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip2;
                textureName3 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip3;
                textureName4 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip4;
                textureName5 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip5;
                textureName6 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip6;
                textureName7 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip7;
                textureName8 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key2].holdItemId.ToString()].iconImageEquip8;

                // Uses the same layout as the buy view, except that slot 8 shows the sell price
                // instead of the buy price.
                DetailWindowParamText param1 = new DetailWindowParamText(
                    detailsText2
                    , itemLevel.ToString()
                    , detailsText4
                    , detailsText3
                    , detailsText6
                    , detailsText5
                    , string.Empty
                    , text4_2
                    , text1_2
                    , text2_2
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                );
                DetailWindowParamImage param2 = new DetailWindowParamImage(
                    icon
                    , textureName1
                    , textureName2
                    , textureName3
                    , textureName4
                    , textureName5
                    , textureName6
                    , textureName7
                    , textureName8
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                );
                //詳細ウィンドウ初期化
                detailWindow.ParamSet(type, param1, param2);
            }
            //アイテムリストのアイテム一覧から表示する時
            else if (type == DetailWindowCommon.WindowType.ItemList_Item)
            {
                // Uses the same held-item key as the sell view, such as "3_105". Unlike that view,
                // it shows the buy price, and like the adventure view it shows the two holdings
                // and the two category icons.
                string key3 = id.ToString() + "_" + itemId.ToString();
                textureName1 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip1;
                textureName2 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip2;
                textureName3 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip3;
                textureName4 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip4;
                textureName5 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip5;
                textureName6 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip6;
                textureName7 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip7;
                textureName8 = ItemListManager.Instance
                    .d_raceIconDic[ItemListManager.Instance.s_holdItem[key3].holdItemId.ToString()].iconImageEquip8;

                DetailWindowParamText param1 = new DetailWindowParamText(
                    detailsText2
                    , itemLevel.ToString()
                    , detailsText4
                    , detailsText3
                    , detailsText6
                    , detailsText5
                    , string.Empty
                    , text3_2
                    , text1_2
                    , text2_2
                    , string.Empty
                    , text5_3
                    , text6_3
                    , string.Empty
                );
                DetailWindowParamImage param2 = new DetailWindowParamImage(
                    icon
                    , textureName1
                    , textureName2
                    , textureName3
                    , textureName4
                    , textureName5
                    , textureName6
                    , textureName7
                    , textureName8
                    , iconimage13
                    , iconimage14
                    , string.Empty
                    , string.Empty
                );
                //詳細ウィンドウ初期化
                detailWindow.ParamSet(type, param1, param2);
            }
            else if (type == DetailWindowCommon.WindowType.Judge_Item)
            {
                // Judge_Item shows only the six texts and the race icons, read by the raw itemId
                // as in the adventure branch. All price, pay and holding slots stay empty.
                textureName1 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip1;
                textureName2 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip2;
                textureName3 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip3;
                textureName4 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip4;
                textureName5 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip5;
                textureName6 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip6;
                textureName7 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip7;
                textureName8 = ItemListManager.Instance.d_raceIconDic[itemId.ToString()].iconImageEquip8;

                DetailWindowParamText param1 = new DetailWindowParamText(
                    detailsText2
                    , itemLevel.ToString()
                    , detailsText4
                    , detailsText3
                    , detailsText6
                    , detailsText5
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                );
                DetailWindowParamImage param2 = new DetailWindowParamImage(
                    icon
                    , textureName1
                    , textureName2
                    , textureName3
                    , textureName4
                    , textureName5
                    , textureName6
                    , textureName7
                    , textureName8
                    , string.Empty
                    , string.Empty
                    , string.Empty
                    , string.Empty
                );
                //詳細ウィンドウ初期化
                detailWindow.ParamSet(type, param1, param2);
            }
        }

        /// <summary>
        ///     詳細ウィンドウを種族表示非表示
        /// </summary>
        public static void HideItemRaceIcon(DetailWindowCommon detailWindow)
        {
            // Passes straight through to the window. No item data is read here.
            detailWindow.HideRaceIcon();
        }


        /// <summary>
        ///     詳細ウィンドウを戦闘スキルのパラメータで初期化
        /// </summary>
        public static void SetCombatSkill_Hire(DetailWindowCommon detailWindow, int id, int charaid)
        {
            // Always reads the level 1 record by appending "1" to the skill id, so id 7 gives
            // "71". No materials, holdings or slashes are set, even though the window type is
            // Adventure_Combat as in the equipped-skill view.
            string key = id.ToString() + "1";
            string groupId = SkillListManager.Instance.d_combatSkillDic[key].groupIdImage;
            string name = SkillListManager.Instance.d_combatSkillDic[key].showName;
            string num = SkillListManager.Instance.d_combatSkillDic[key].skillLevel.ToString();
            string icon = SkillListManager.Instance.d_combatSkillDic[key].iconImage;
            string text1_2 = SkillListManager.Instance.d_combatSkillDic[key].detailsText2;
            string text2_2 = SkillListManager.Instance.d_combatSkillDic[key].detailsText1;
            string text3_2 = SkillListManager.Instance.d_combatSkillDic[key].levelupText;
            // Slots 1 to 5 follow SetCombatSkill's layout: name, level, detailsText1, detailsText2
            // and level-up text. The remaining slots stay empty.
            DetailWindowParamText param1 = new DetailWindowParamText(
                name
                , num
                , text2_2
                , text1_2
                , text3_2
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
            );
            // Only the group image in slot 1 and the skill icon in slot 13 are set. The material
            // slots 10 and 11 stay empty.
            DetailWindowParamImage param2 = new DetailWindowParamImage(
                groupId
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , icon
            );

            //詳細ウィンドウ初期化
            detailWindow.ParamSet(DetailWindowCommon.WindowType.Adventure_Combat, param1, param2);
        }

        /// <summary>
        ///     詳細ウィンドウを冒険スキルのパラメータで初期化
        /// </summary>
        public static void SetAdvSkill_Hire(DetailWindowCommon detailWindow, int id, int charaid)
        {
            // Uses the same 0 to 3 slot rule as SetAdvSkill, but reads the ids from the hire data
            // keyed by charaid rather than from a character's equipped skills. An out-of-range
            // slot leaves the key "-1".
            int pKey = -1;
            if (id == 0)
            {
                pKey = CharaStatusManager.Instance.d_hireCharaData[charaid].hireAdventureSkillId1;
            }
            else if (id == 1)
            {
                pKey = CharaStatusManager.Instance.d_hireCharaData[charaid].hireAdventureSkillId2;
            }
            else if (id == 2)
            {
                pKey = CharaStatusManager.Instance.d_hireCharaData[charaid].hireAdventureSkillId3;
            }
            else if (id == 3)
            {
                pKey = CharaStatusManager.Instance.d_hireCharaData[charaid].hireAdventureSkillId4;
            }

            //データ整理
            SkillList.D_AdventureSkillList adventureSkill =
                SkillListManager.Instance.d_adventureSkillDic[pKey.ToString()];
            // From here on, the fields read and the slot layout match SetAdvSkill exactly.
            string name = adventureSkill.showName;
            string icon = adventureSkill.groupIdImage;
            string text1_2 = adventureSkill.detailsText;
            DetailWindowParamText param1 = new DetailWindowParamText(
                name
                , string.Empty
                , text1_2
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
            );
            DetailWindowParamImage param2 = new DetailWindowParamImage(
                icon
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
                , string.Empty
            );

            //詳細ウィンドウ初期化
            detailWindow.ParamSet(DetailWindowCommon.WindowType.Adventure_AdvSkill, param1, param2);
        }

        /// <summary>
        ///     詳細ウィンドウを閉じる
        /// </summary>
        public static void WindowClose(DetailWindowCommon detailWindow)
        {
            // Closing is left entirely to the window. Nothing in this class is reset.
            detailWindow.WindowClose();
        }

        /// <summary>
        /// 戦闘スキル強化ボタンを表示（非表示）する
        /// </summary>
        public static void ShowReinforceButton(DetailWindowCommon detailWindow, int id)
        {
            // Passes the slot index straight to the window. No skill data is read here.
            detailWindow.ShowReinforceButton(id);
        }

        /// <summary>
        /// 戦闘スキル強化ボタンにイベント登録する
        /// </summary>
        public static void ReinforceEvent_CombatSkill(DetailWindowCommon detailWindow, string key)
        {
            // The callback captures detailWindow and key and reads detailWindow.id only when
            // clicked, so it acts on whatever slot the window holds at that moment. The order is:
            // level up, read state, refresh the window and button, then set interactivity.
            detailWindow.SetReinforceButtonEvent(delegate ()
            {
                //レベルアップ
                detailWindow.LevelUp_CombatSkill(detailWindow.id, key);

                //必要な情報
                CharaStatus.S_EquipCombatSkill code = CharaStatusManager.Instance.s_equipCombatSkill[key];
                // Both reads run after LevelUp_CombatSkill, so they see the upgraded data. The int
                // returned by GetEquipCombatSkill is passed to ClickSkillButton below.
                int id = CharaStatusManager.Instance.GetEquipCombatSkill(detailWindow.id, key);

                //詳細ウィンドウ更新
                SetCombatSkill(detailWindow, detailWindow.id, key);

                //ボタン取得
                ShowReinforceButton(detailWindow, detailWindow.id);

                // Picks the slot's skill id the same way SetCombatSkill does, but falls back to 0
                // instead of -1 when the slot is outside 0 to 4. This happens after the refresh,
                // so it reads the record after the level-up.
                int pKey = 0;
                if (detailWindow.id == 0)
                {
                    pKey = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId1;
                }
                else if (detailWindow.id == 1)
                {
                    pKey = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId2;
                }
                else if (detailWindow.id == 2)
                {
                    pKey = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId3;
                }
                else if (detailWindow.id == 3)
                {
                    pKey = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId4;
                }
                else if (detailWindow.id == 4)
                {
                    pKey = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId5;
                }

                // The bool returned by ClickSkillButton decides whether the reinforce button can
                // be pressed again. Because it is applied after the window and button are
                // refreshed, it is the last change made on each click.
                bool b = SkillListManager.Instance.ClickSkillButton(pKey, id, code.memberId, code.memberCharaId);
                detailWindow.SetReinforceButtonInteractive(b);
                return;
            });
        }

        /// <summary>
        /// クエスト詳細ウインドウを表示する。
        /// </summary>
        public static void Show_QuestDetailWindow(DetailWindowQuest questWindow, int questId)
        {
            // 表示するクエストIDを入れる
            int key = questId;
            // Quest records are keyed by the integer quest id itself, with no string building.
            QuestMasterData.D_QuestList questData = QuestManager.Instance.d_questList[key];
            string icon1 = questData.questIconImage1;
            string icon2 = questData.questIconImage2;
            // The window's third icon receives questIconImage4 and its fourth receives
            // questIconImage3.
            string icon3 = questData.questIconImage4;
            string icon4 = questData.questIconImage3;
            string name = questData.questShowName;
            string floortext = questData.questFloorText;
            int gold = questData.questRewardValue;
            string goaltext = questData.questGoalText;
            string infotext = questData.questInfoText;

            // The reward value stays an int in the parameter object, while every other field is
            // passed as a string.
            DetailWindowQuestParam param = new DetailWindowQuestParam(icon1, icon2, icon3, icon4, name, floortext, gold, goaltext, infotext);

            // Show receives everything in one parameter object, and nothing is kept in this class
            // afterwards.
            questWindow.Show(param);
        }

        /// <summary>
        /// クエスト詳細ウインドウを閉じる。
        /// </summary>
        public static void Close_QuestDetailWindow(DetailWindowQuest questWindow)
        {
            // Closing is left to the quest window itself.
            questWindow.Close();
        }

        /// <summary>
        /// 裏クエスト詳細ウインドウを表示する。
        /// </summary>
        public static void Show_SideQuestDetailWindow(DetailWindowSidequest sidequestWindow, int sidequestId)
        {
            int targetSidequestId = sidequestId;

            // The side quest record and the order entry are both keyed by the same id, so both
            // dictionaries need an entry for it.
            QuestMasterData.D_SideQuestList sidequestData = QuestManager.Instance.d_sideQuestList[targetSidequestId];
            // The weeks shown are the clear week minus the progress week, so 6 minus 2 gives 4.
            // Nothing clamps the result, so a progress week past the clear week produces a
            // negative number.
            int weekCount = QuestManager.Instance.s_sideQuestOrder[sidequestId].sideQuestClearWeek - QuestManager.Instance.s_sideQuestOrder[sidequestId].sideQuestProgressWeek;
            string goal = sidequestData.sideQuestRewardValue.ToString();
            string weekCountText = weekCount.ToString();
            string name = sidequestData.sideQuestShowName;
            string rank = sidequestData.sideQuestGildLevelValue.ToString();
            string detail = sidequestData.sideQuestText;
            string icon1 = sidequestData.sideQuestIconImage1;
            string icon2 = sidequestData.sideQuestIconImage2;
            // The third icon and the first skill icon both come from sideQuestSkill1Icon, so that
            // image is passed twice. The three skill icons are read through a second lookup on the
            // same dictionary and id.
            string icon3 = sidequestData.sideQuestSkill1Icon;
            string skillIcon1 = QuestManager.Instance.d_sideQuestList[sidequestId].sideQuestSkill1Icon;
            string skillIcon2 = QuestManager.Instance.d_sideQuestList[sidequestId].sideQuestSkill2Icon;
            string skillIcon3 = QuestManager.Instance.d_sideQuestList[sidequestId].sideQuestSkill3Icon;

            // The side quest id is passed to the window along with the texts and icons.
            DetailWindowSidequestParam param = new DetailWindowSidequestParam(sidequestId, goal, weekCountText, name, rank, detail, icon1, icon2, icon3, skillIcon1, skillIcon2, skillIcon3);

            sidequestWindow.Show(param);
        }

        /// <summary>
        /// 裏クエスト詳細ウインドウを閉じる。
        /// </summary>
        public static void Close_SideQuestDetailWindow(DetailWindowSidequest sidequestWindow)
        {
            // Closing is left to the side quest window itself.
            sidequestWindow.Close();
        }
        #endregion
    }
}
