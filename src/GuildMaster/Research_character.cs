/*
 * Shows a detail page for one battle-party member: stats, race, class, experience, two character
 * images, combat and adventure skill icons and four equipment slots, each icon with a hover detail
 * window. Initialize must run first. It collects image, button and text components by turning enum
 * positions into child names, wires sound and page-turn listeners, positions the skill and
 * equipment areas from the database, and records party character ids. Show loads textures and
 * sprites only on its first call, then rebuilds icons and text for a party index. AddPage and
 * SubPage cycle that index past empty slots, and a right-click closes the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using TMOpro = TMPro.TextMeshProUGUI;
using UnityEngine.UI;
using UnityEngine.Events;

namespace GuildMaster {
    public class Research_character : UIBaseObjectController {
        /// <summary>
        /// Index into PartySettingManager.Instance.s_battleParty of the member currently shown.
        /// Show sets it, and AddPage and SubPage step it.
        /// </summary>
        int pageIndex;
        DetailWindowCommon detailWindow;
        /// <summary>
        /// Filled in Initialize so that each position equals a UIImageType value. Other methods
        /// index it by casting the enum to int.
        /// </summary>
        List<ImageController> uiList = new List<ImageController> ();
        List<ButtonController> buttonList = new List<ButtonController> ();
        List<TMOpro> textmeshList = new List<TMOpro> ();
        /// <summary>
        /// Filled once in Initialize with the partyCharaId of every non-null battle-party slot.
        /// </summary>
        List<int> battlePartyCharaid = new List<int> ();
        /// <summary>
        /// Each member name is both the child object name under "Image" and the database key for
        /// its sprite. Its default numeric value is its position in uiList, so reordering members
        /// changes which child lands at each index.
        /// </summary>
        enum UIImageType {
            research02_detail_bg,
            research02_area_zoomimage,
            research02_area_adv_image,
            infometion_tab_research02,
            research02_equipment_bg,
            research02_icon_race,
            research02_icon_class,
            research02_icon_hp,
            research02_icon_sp,
            research02_icon_atk,
            research02_icon_def,
            research02_icon_spd,
            research02_icon_res,
            research02_icon_prs,
            research02_icon_mrs,
            research02_icon_fire,
            research02_icon_water,
            research02_icon_thunder,
            research02_icon_light,
            research02_icon_dark,
            research02_icon_exp,
            research02_exp_slash,
            research02_icon_level,
            research02_equip_weapon_bg,
            research02_equip_armor_bg,
            research02_equip_acc1_bg,
            research02_equip_acc2_bg,
        }
        /// <summary>
        /// Member names are child names under "Button" and also G_Uigis keys for the hover and
        /// click sounds. Positions match buttonList indexes.
        /// </summary>
        enum ButtonType {
            research02_btn_back,
            research02_btn_right,
            research02_btn_left,
        }
        /// <summary>
        /// Member names are child names under "Text" and database keys for text setup. Positions
        /// match textmeshList indexes.
        /// </summary>
        enum TextMeshType {
            research02_area_charaname,
            research02_area_race,
            research02_area_class,
            research02_area_hp,
            research02_area_sp,
            research02_area_atk,
            research02_area_def,
            research02_area_spd,
            research02_area_res,
            research02_area_prs,
            research02_area_mrs,
            research02_area_fire,
            research02_area_water,
            research02_area_thunder,
            research02_area_light,
            research02_area_dark,
            research02_area_exp_now,
            research02_area_exp_max,
            research02_area_level_now,
        }
        /// <summary>
        /// Default sprite folder. SetSprite swaps it for "common/" or "adventure/" on a few images.
        /// </summary>
        readonly string directory = "battle/";
        /// <summary>
        /// Set on the first Show so that texture loading and SetSprite happen only once per
        /// instance.
        /// </summary>
        bool isLoad;

        /// <summary>
        /// Every loop takes its count from the number of children but takes each name from the
        /// enum. The child count under each root must therefore equal the member count of the
        /// matching enum.
        /// </summary>
        public void Initialize () {
            var imageList = FindChild (gameObject, "Image");
            for (var i = 0; i < imageList.childCount; i++) {
                uiList.Add (FindChild (imageList.gameObject, Enum.GetName (typeof (UIImageType), i)).GetComponent<ImageController> ());
            }
            var buttonRoot = this.FindChild (gameObject, "Button");
            for (int i = 0; i < buttonRoot.childCount; i++) {
                buttonList.Add (FindChild (buttonRoot.gameObject, Enum.GetName (typeof (ButtonType), i)).GetComponent<ButtonController> ());
                // The name is copied into locals declared inside the loop body, so each lambda
                // keeps its own button's name instead of sharing the loop variable i.
                var enterSe = Enum.GetName (typeof (ButtonType), i);
                buttonList[i].onEnter.AddListener (() => NormalButtonSelect (enterSe));
                var upSe = Enum.GetName (typeof (ButtonType), i);
                buttonList[i].onUp.AddListener (() => NormalButtonClick (upSe));
            }
            //ボタンイベント作成
            buttonList[(int) ButtonType.research02_btn_right].onUp.AddListener (AddPage);
            buttonList[(int) ButtonType.research02_btn_left].onUp.AddListener (SubPage);
            var textmeshProRoot = this.FindChild (gameObject, "Text");
            for (int i = 0; i < textmeshProRoot.childCount; i++) {
                textmeshList.Add (FindChild (textmeshProRoot.gameObject, Enum.GetName (typeof (TextMeshType), i)).GetComponent<TMOpro> ());
                // Each text element is configured from the database entry with its own enum name
                // before any values are written into it.
                DBUtility_GuildMaster.Instance.UISetupFromDB (textmeshList[i], Enum.GetName (typeof (TextMeshType), i));
            }
            //ウィンドウ作る
            detailWindow = FindChild (gameObject, "DetailWindowCommon").GetComponent<DetailWindowCommon> ();
            // This one detail window is shared by every skill and equipment hover listener that
            // SetIcon creates.
            detailWindow.Initialize ();
            //スキル枠の位置を変える
            string[] equipDataStr = {
                "research02_area_equip_weapon",
                "research02_area_equip_armor",
                "research02_area_equip_acc1",
                "research02_area_equip_acc2",
                "research02_area_combskill",
                "research02_area_adventureskill"
            };

            // Each equipment and skill area is moved to the disp_x and disp_y of the G_Uigis
            // record that has the same name as the area.
            for (int i = 0; i < equipDataStr.Length; i++) {
                FindChild (gameObject, equipDataStr[i]).GetComponent<UIBaseObjectController> ().SetPosition (DataBaseHolder_GuildMaster.Instance.GetGUigis (equipDataStr[i]).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis (equipDataStr[i]).disp_y);
            }
            //キャラidを取得
            foreach (var obj in PartySettingManager.Instance.s_battleParty) {
                // Empty party slots can be null here and are skipped.
                if (obj != null) {
                    battlePartyCharaid.Add (obj.partyCharaId);
                }
            }
        }
        //スプライトを作成しUIに当てはめる
        void SetSprite () {
            for (int i = 0; i < uiList.Count; i++) {
                var uiImageDirectory = directory;
                //commonのやつ
                if (i == (int) UIImageType.research02_icon_class || i == (int) UIImageType.research02_icon_race) {
                    uiImageDirectory = "common/";
                }
                //advのやつ
                if (i == (int) UIImageType.research02_icon_level) {
                    uiImageDirectory = "adventure/";
                }
                DBUtility_GuildMaster.Instance.UISetupFromDB (uiList[i], uiImageDirectory, Enum.GetName (typeof (UIImageType), i));
            }
            for (int i = 0; i < buttonList.Count; i++) {
                var uiImageDirectory = "common/";
                if (i == (int) ButtonType.research02_btn_left || i == (int) ButtonType.research02_btn_right) {
                    uiImageDirectory = "adventure/";
                }
                DBUtility_GuildMaster.Instance.UISetupFromDB (buttonList[i], uiImageDirectory, Enum.GetName (typeof (ButtonType), i));
            }
        }
        /// <summary>
        /// A right mouse click closes the page. It closes the detail window, hides "Canvas/Panel",
        /// hides this object, restores the character sprite to opaque white and clears isStop on
        /// that character. GameObject.Find returns null when "Character" or "Canvas/Panel" does not
        /// exist.
        /// </summary>
        void Update () {
            if (Input.GetMouseButtonDown (1)) {
                var demoChara = GameObject.Find ("Character").GetComponent<DungeonMapCharaController> ();
                var panelRoot = GameObject.Find ("Canvas/Panel").gameObject;
                DetailWindowManager.WindowClose(detailWindow);
                panelRoot.gameObject.SetActive(false);
                Close ();
                demoChara.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
                demoChara.isStop = false;
                panelRoot.gameObject.SetActive (false);
            }
        }
        //ボタン選択時のpressSE
        void NormalButtonSelect (string buttonUigisStr) {
            string buttonUigisEnum = buttonUigisStr;
            G_Uigis GUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis (buttonUigisEnum);
            if (null == GUigis) {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame (GUigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE (0);
        }
        //ボタンクリック時
        void NormalButtonClick (string buttonUigisStr) {
            string buttonUigisEnum = buttonUigisStr;
            G_Uigis GUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis (buttonUigisEnum);
            if (null == GUigis) {
                return;
            }
            AudioManager.Instance.SysSeSetUp_ForGame (GUigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE (0);
        }
        //パラメータデータを数値に変更
        public void SetParam (int index, int _charaid) {
            int partyId = PartySettingManager.Instance.s_battleParty[index].partyId;
            int memberId = PartySettingManager.Instance.s_battleParty[index].memberId;
            int partyCharaId = PartySettingManager.Instance.s_battleParty[index].partyCharaId;
            string charaKey = memberId.ToString () + partyCharaId.ToString ();
            if (!CharaStatusManager.Instance.s_memberCharaDic.ContainsKey (charaKey)) {
                return;
            }
            var param = new CharaParam ();
            CharaParam.StatusParam status = param.GetCharaStatusParam (partyId, memberId, partyCharaId);
            int level = status.level; //レベル
            int attack = status.atk; //攻撃力
            int def = status.def; //防御力
            int agi = status.spd; //速度
            int dex = status.res; //集中
            int vit = status.prs; //物理抵抗
            int int_ = status.mrs; //魔法抵抗
            int fire = status.fire; //火属性
            int water = status.water; //水属性
            int wind = status.thunder; //雷属性
            int lite = status.light; //光属性
            int dark = status.dark; //闇属性
            // Negative values of the displayed stats are shown as 0, so an atk of -5 displays "0".
            // Level, hp and sp are shown as they are.
            if (attack < 0) {
                attack = 0;
            }
            if (def < 0) {
                def = 0;
            }
            if (agi < 0) {
                agi = 0;
            }
            if (dex < 0) {
                dex = 0;
            }
            if (vit < 0) {
                vit = 0;
            }
            if (int_ < 0) {
                int_ = 0;
            }
            if (fire < 0) {
                fire = 0;
            }
            if (water < 0) {
                water = 0;
            }
            if (wind < 0) {
                wind = 0;
            }
            if (lite < 0) {
                lite = 0;
            }
            if (dark < 0) {
                dark = 0;
            }

            textmeshList[(int) TextMeshType.research02_area_level_now].text = level.ToString ();
            textmeshList[(int) TextMeshType.research02_area_hp].text = status.hp.ToString ();
            textmeshList[(int) TextMeshType.research02_area_sp].text = status.sp.ToString ();
            // Race and class come from the hire data indexed by partyCharaId. The name comes from
            // the character database by the same id.
            textmeshList[(int) TextMeshType.research02_area_race].text = CharaStatusManager.Instance.d_hireCharaData[partyCharaId].hireCharaRace;
            textmeshList[(int) TextMeshType.research02_area_class].text = CharaStatusManager.Instance.d_hireCharaData[partyCharaId].hireCharaClass;
            textmeshList[(int) TextMeshType.research02_area_charaname].text = DataBaseHolder_GuildMaster.Instance.GetCharactor (partyCharaId).name;
            textmeshList[(int) TextMeshType.research02_area_atk].text = attack.ToString ();
            textmeshList[(int) TextMeshType.research02_area_def].text = def.ToString ();
            textmeshList[(int) TextMeshType.research02_area_spd].text = agi.ToString ();
            textmeshList[(int) TextMeshType.research02_area_res].text = dex.ToString ();
            textmeshList[(int) TextMeshType.research02_area_prs].text = vit.ToString ();
            textmeshList[(int) TextMeshType.research02_area_mrs].text = int_.ToString ();
            textmeshList[(int) TextMeshType.research02_area_fire].text = fire.ToString ();
            textmeshList[(int) TextMeshType.research02_area_water].text = water.ToString ();
            textmeshList[(int) TextMeshType.research02_area_thunder].text = wind.ToString ();
            textmeshList[(int) TextMeshType.research02_area_light].text = lite.ToString ();
            textmeshList[(int) TextMeshType.research02_area_dark].text = dark.ToString ();
            // Current and next experience are read from the member record under charaKey.
            textmeshList[(int) TextMeshType.research02_area_exp_now].text = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowExpValue.ToString ();
            textmeshList[(int) TextMeshType.research02_area_exp_max].text = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nextExpValue.ToString ();
            // The level text color comes from the font setting record. A level below 50 uses
            // fontcolor, and 50 or above uses fontcolor_off, so 49 and 50 get different colors.
            // fontColor starts as new Color(), all components zero.
            G_FontSetting gFontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting ("research02_area_level_now");
            Color fontColor = new Color ();
            if (level < 50) {
                ColorUtility.TryParseHtmlString (gFontSetting.fontcolor, out fontColor);
            } else {
                ColorUtility.TryParseHtmlString (gFontSetting.fontcolor_off, out fontColor);
            }
            textmeshList[(int) TextMeshType.research02_area_level_now].color = fontColor;
        }
        //キャラ画像
        void SetIcon (int index, int _charaid) {
            int memberId = PartySettingManager.Instance.s_battleParty[index].memberId;
            int partyCharaId = PartySettingManager.Instance.s_battleParty[index].partyCharaId;
            string charaKey = memberId.ToString () + partyCharaId.ToString ();
            if (!CharaStatusManager.Instance.s_memberCharaDic.ContainsKey (charaKey)) {
                return;
            }
            var resManager = GameObject.Find ("ResourceManager").GetComponent<ResourceManager> ();
            var zoomImage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation (_charaid).image_chara;
            // When the packed sprite file exists, the image is unpacked from "gameui.bin" into
            // spriteDataDic under "/gameui/chara/" and loaded from there. Otherwise it is loaded
            // as a png from streamingAssetsPath.
            if (resManager.CheckGameUigisSpriteBinFile ()) {
                var fileName = "/gameui/chara/" + zoomImage + ".png";
                resManager.SetupSpriteData ("gameui.bin", "/gameui/chara/", fileName);
                var group = resManager.spriteDataDic["/gameui/chara/"];
                var data = group.ToList ().Find (p => p.fileName == fileName);
                resManager.LoadBinSprite (data.fileName, data.fileData, -10);

            } else {
                var path = Application.streamingAssetsPath + "/gameui/chara/" + zoomImage + ".png";
                resManager.Load (path, -10);
            }
            // The second image goes through the same two-way load. Both sprites must be loaded
            // before the ChangeSprite calls below use them.
            var defaultimage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation (_charaid).image_chara_zoom;
            if (resManager.CheckGameUigisSpriteBinFile ()) {
                var fileName = "/gameui/chara/" + defaultimage + ".png";
                resManager.SetupSpriteData ("gameui.bin", "/gameui/chara/", fileName);
                var group = resManager.spriteDataDic["/gameui/chara/"];
                var data = group.ToList ().Find (p => p.fileName == fileName);
                resManager.LoadBinSprite (data.fileName, data.fileData, -10);
            } else {
                var path = Application.streamingAssetsPath + "/gameui/chara/" + defaultimage + ".png";
                resManager.Load (path, -10);
            }

            // research02_area_zoomimage receives image_chara_zoom, and research02_area_adv_image
            // receives image_chara.
            uiList[(int) UIImageType.research02_area_zoomimage].ChangeSprite ("chara/" + defaultimage);
            uiList[(int) UIImageType.research02_area_adv_image].ChangeSprite ("chara/" + zoomImage);
            //戦闘スキルのアイコン初期化
            int combiconeq = base.FindChild (gameObject, "research02_area_combskill").childCount;
            if (combiconeq > 0) {
                foreach (var bban in this.FindChild (gameObject, "research02_area_combskill").GetComponentsInChildren<IconSkill> ()) {
                    UnityEngine.Object.Destroy (bban.gameObject);
                }
            }
            //冒険スキルのアイコン初期化
            int advicon = base.FindChild (gameObject, "research02_area_adventureskill").childCount;
            if (advicon > 0) {
                foreach (var bban in this.FindChild (gameObject, "research02_area_adventureskill").GetComponentsInChildren<IconSkill> ()) {
                    UnityEngine.Object.Destroy (bban.gameObject);
                }
            }
            //戦闘スキルのアイコン
            int icond = 0;
            foreach (var icon in CharaStatusManager.Instance.GetCombatSkillIcon (charaKey, false)) {
                int perSkillLevel = -1;
                if (icond == 0) {
                    perSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillLevel1;
                } else if (icond == 1) {
                    perSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillLevel2;
                } else if (icond == 2) {
                    perSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillLevel3;
                } else if (icond == 3) {
                    perSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillLevel4;
                } else if (icond == 4) {
                    perSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillLevel5;
                }
                var iconControl = UIManager.Create<IconSkill> (FindChild (gameObject, "research02_area_combskill").gameObject, icon.ToString ());
                iconControl.Initialize ("icon/", "common/", icon, "research02_btn_nowcombskill_onmouse", "research02_area_combskill_level", perSkillLevel, icond);

                // iconControl is declared inside the loop, so each hover lambda refers to its own
                // icon. Enter plays the cursor sound and fills the detail window, and exit closes
                // it.
                iconControl.onEnter.AddListener (() => {
                    NormalButtonSelect ("research02_btn_nowcombskill_onmouse");
                    DetailWindowManager.SetCombatSkill (detailWindow, iconControl.id, charaKey, DetailWindowCommon.WindowType.Battle_Detail);
                });

                iconControl.onExit.AddListener (() => {
                    DetailWindowManager.WindowClose (detailWindow);
                });
                icond++;
            }
            //冒険スキルのアイコン
            icond = 0;
            foreach (var icon in CharaStatusManager.Instance.GetAdventureSkillIcon (charaKey, false)) {
                // The parent is found with transform.Find, which looks only at direct children.
                // These icons get no level label (an empty name and -1).
                var iconControl = UIManager.Create<IconSkill> (transform.Find ("research02_area_adventureskill").gameObject, icon.ToString ());
                iconControl.Initialize ("icon/", "common/", icon, "research02_btn_nowadvskill_onmouse", string.Empty, -1, icond);
                iconControl.onEnter.AddListener (() => {
                    NormalButtonSelect ("research02_btn_nowadvskill_onmouse");
                    DetailWindowManager.SetAdvSkill (detailWindow, iconControl.id, charaKey);
                });
                iconControl.onExit.AddListener (() => {
                    DetailWindowManager.WindowClose (detailWindow);
                });
                icond++;
            }
            //装備中のアイテム
            var equipItem = CharaStatusManager.Instance.s_equipItem[charaKey];
            //武器
            var weaponIcon = FindChild (gameObject, "research02_area_equip_weapon").gameObject;
            foreach (Transform child in weaponIcon.transform) {
                Destroy (child.gameObject);
            }
            if (equipItem.equipWeapon != 0) {
                // The held-item key is slot id, underscore, item id, so equipWeapon 4 with
                // equipWeaponItem 1001 gives "4_1001". The image-list key is holdItemId followed
                // by itemLevelValue, and that entry's itemLevel becomes the level shown on the
                // icon and in the detail window.
                var labal = equipItem.equipWeapon.ToString () + "_" + equipItem.equipWeaponItem.ToString ();
                var holdItem = ItemListManager.Instance.s_holdItem[labal];
                var data = holdItem.holdItemId.ToString () + holdItem.itemLevelValue.ToString ();
                var itemlc = ItemListManager.Instance.d_itemImageList[data].itemLevel;
                var imageic = DataBaseHolder_GuildMaster.Instance.GetItem (equipItem.equipWeaponItem).iconimage;
                var iconControl = UIManager.Create<IconSkill> (FindChild (gameObject, "research02_area_equip_weapon").gameObject, "weapon");
                iconControl.Initialize ("icon/", "common/", imageic, "research02_btn_equip_weapon_onmouse", "research02_area_equip_weapon_lv", itemlc, 0);
                iconControl.onEnter.AddListener (() => {
                    NormalButtonSelect ("research02_btn_equip_weapon_onmouse");
                    DetailWindowManager.SetItem (DetailWindowCommon.WindowType.DungeonMap_Item_Detail, detailWindow, iconControl.id, equipItem.equipWeaponItem, itemlc);
                });
                iconControl.onExit.AddListener (() => {
                    DetailWindowManager.WindowClose (detailWindow);
                });
            }
            //防具
            var armorIcon = FindChild (gameObject, "research02_area_equip_armor").gameObject;
            foreach (Transform child in armorIcon.transform) {
                Destroy (child.gameObject);
            }
            if (equipItem.equipArmor != 0) {
                var labal = equipItem.equipArmor.ToString () + "_" + equipItem.equipArmorItem.ToString ();
                var holdItem = ItemListManager.Instance.s_holdItem[labal];
                var data = holdItem.holdItemId.ToString () + holdItem.itemLevelValue.ToString ();
                var itemlc = ItemListManager.Instance.d_itemImageList[data].itemLevel;
                var imageic = DataBaseHolder_GuildMaster.Instance.GetItem (equipItem.equipArmorItem).iconimage;
                var iconControl = UIManager.Create<IconSkill> (transform.Find ("research02_area_equip_armor").gameObject, "armor");
                iconControl.Initialize ("icon/", "common/", imageic, "research02_btn_equip_armor_onmouse", "research02_area_equip_armor_lv", itemlc, 1);
                iconControl.onEnter.AddListener (() => {
                    NormalButtonSelect ("research02_btn_equip_armor_onmouse");
                    DetailWindowManager.SetItem (DetailWindowCommon.WindowType.DungeonMap_Item_Detail, detailWindow, iconControl.id, equipItem.equipArmorItem, itemlc);
                });
                iconControl.onExit.AddListener (() => {
                    DetailWindowManager.WindowClose (detailWindow);
                });
            }
            //アクセサリー１
            var acc1Icon = FindChild (gameObject, "research02_area_equip_acc1").gameObject;
            foreach (Transform child in acc1Icon.transform) {
                Destroy (child.gameObject);
            }
            if (equipItem.equipAccessory1 != 0) {
                var labal = equipItem.equipAccessory1.ToString () + "_" + equipItem.equipAccessory1Item.ToString ();
                var holdItem = ItemListManager.Instance.s_holdItem[labal];
                var data = holdItem.holdItemId.ToString () + holdItem.itemLevelValue.ToString ();
                var itemlc = ItemListManager.Instance.d_itemImageList[data].itemLevel;
                var imageic = DataBaseHolder_GuildMaster.Instance.GetItem (equipItem.equipAccessory1Item).iconimage;
                var iconControl = UIManager.Create<IconSkill> (transform.Find ("research02_area_equip_acc1").gameObject, "acc1");
                iconControl.Initialize ("icon/", "common/", imageic, "research02_btn_equip_acc1_onmouse", "research02_area_equip_acc1_lv", itemlc, 2);
                iconControl.onEnter.AddListener (() => {
                    NormalButtonSelect ("research02_btn_equip_acc1_onmouse");
                    DetailWindowManager.SetItem (DetailWindowCommon.WindowType.DungeonMap_Item_Detail, detailWindow, iconControl.id, equipItem.equipAccessory1Item, itemlc);
                });
                iconControl.onExit.AddListener (() => {
                    DetailWindowManager.WindowClose (detailWindow);
                });
            }
            //アクセサリー２
            var acc2Icon = FindChild (gameObject, "research02_area_equip_acc2").gameObject;
            foreach (Transform child in acc2Icon.transform) {
                Destroy (child.gameObject);
            }
            if (equipItem.equipAccessory2 != 0) {
                var labal = equipItem.equipAccessory2.ToString () + "_" + equipItem.equipAccessory2Item.ToString ();
                var holdItem = ItemListManager.Instance.s_holdItem[labal];
                var data = holdItem.holdItemId.ToString () + holdItem.itemLevelValue.ToString ();
                var itemlc = ItemListManager.Instance.d_itemImageList[data].itemLevel;
                var imageic = DataBaseHolder_GuildMaster.Instance.GetItem (equipItem.equipAccessory2Item).iconimage;
                var iconControl = UIManager.Create<IconSkill> (transform.Find ("research02_area_equip_acc2").gameObject, "acc2");
                iconControl.Initialize ("icon/", "common/", imageic, "research02_btn_equip_acc2_onmouse", "research02_area_equip_acc2_lv", itemlc, 3);
                iconControl.onEnter.AddListener (() => {
                    NormalButtonSelect ("research02_btn_equip_acc2_onmouse");
                    DetailWindowManager.SetItem (DetailWindowCommon.WindowType.DungeonMap_Item_Detail, detailWindow, iconControl.id, equipItem.equipAccessory2Item, itemlc);
                });
                iconControl.onExit.AddListener (() => {
                    DetailWindowManager.WindowClose (detailWindow);
                });
            }
        }
        /// <summary>
        /// On every call it records the index, rebuilds icons (which need the sprites loaded by the
        /// first call) and then text, and shows the page. Calling it again with another index fully
        /// replaces the previous member's icons.
        /// </summary>
        public void Show (int index, int _charaid) {
            if(!isLoad)
            {
                isLoad = true;
                var loadSceneTexture = new LoadSceneTexture ();
                loadSceneTexture.DungeonMapCharaDetail ();
                loadSceneTexture.DungeonMapDetail ();
                SetSprite ();
            }
            pageIndex = index;
            SetIcon (index, _charaid);
            SetParam (index, _charaid);
            SetActive (true);
        }
        public void Close () {
            SetActive (false);
        }
        /// <summary>
        /// Steps forward and wraps from the last slot to 0, repeating while the slot's partyCharaId
        /// is -1. With four slots, index 3 and slot 0 empty, it lands on 1.
        /// </summary>
        void AddPage () {
            do {
                pageIndex++;
                if (pageIndex > PartySettingManager.Instance.s_battleParty.Count - 1) {
                    pageIndex = 0;

                }
            } while (PartySettingManager.Instance.s_battleParty[pageIndex].partyCharaId == -1);
            Show (pageIndex, PartySettingManager.Instance.s_battleParty[pageIndex].partyCharaId);
        }
        /// <summary>
        /// Mirror of AddPage: steps backward and wraps from 0 to the last slot, skipping slots
        /// whose partyCharaId is -1.
        /// </summary>
        void SubPage () {
            do {
                pageIndex--;
                if (pageIndex < 0) {
                    pageIndex = PartySettingManager.Instance.s_battleParty.Count - 1;
                }
            } while (PartySettingManager.Instance.s_battleParty[pageIndex].partyCharaId == -1);
            Show (pageIndex, PartySettingManager.Instance.s_battleParty[pageIndex].partyCharaId);
        }
        /// <summary>
        /// Initialize gives the back button only its sound listeners; this getter lets other code
        /// attach its own action.
        /// </summary>
        public ButtonController GetBackButton () {
            return buttonList[(int) ButtonType.research02_btn_back];
        }
    }
}
