/*
 * Drives a character detail screen in one of two modes, chosen by
 * LoadSceneParam.Instance.isEmployKoyou: browsing hire candidates with a hire button, or browsing
 * employed members with a dismiss button. Initialize binds the text, image and button children by
 * enum name and places the skill and equipment areas. It then snapshots both character
 * dictionaries into lists and renders the entry at the given index through SetParam_Koyou or
 * SetParam. The left and right buttons move pageIndex through AddPage and SubPage, which wrap
 * around and may skip entries through the CheckNot helpers before re-rendering. Hiring and
 * dismissing can be confirmed through a dialog, update CharaStatusManager, play a voice and return
 * to the previous scene.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using static CaltaDex.System.UserSaveData;

namespace GuildMaster
{
    /// <summary>
    /// One instance owns one detail page. Every page change reuses the same controls: it overwrites
    /// texts and colours, toggles images, and destroys and recreates the icon children of the skill
    /// and equipment areas.
    /// </summary>
    public class EmployDetailIconUI : UIBaseObjectController
    {
        /// <summary>
        /// Tooltip window passed in by the caller. Every skill and equipment icon repositions and
        /// refills this one instance when hovered and closes it when the pointer leaves, so all
        /// icons share it.
        /// </summary>
        DetailWindowCommon detailWindow;
        #region enum定義

        /// <summary>
        /// Names of the text children under the "Text" group. Initialize finds child slot i by the
        /// name at enum value i, so each value is also the index into textmeshList, and the same
        /// name is the key for UISetupFromDB. A renamed entry must therefore match both the scene
        /// object and its DB record, and the group must not have more children than this enum has
        /// names.
        /// </summary>
        private enum TextMeshType
        {
            employ02_area_charaname,
            employ02_area_race,
            employ02_area_class,
            employ02_area_hp,
            employ02_area_sp,
            employ02_area_atk,
            employ02_area_def,
            employ02_area_spd,
            employ02_area_res,
            employ02_area_prs,
            employ02_area_mrs,
            employ02_area_fire,
            employ02_area_water,
            employ02_area_thunder,
            employ02_area_light,
            employ02_area_dark,
            employ02_area_exp_now,
            employ02_area_exp_max,
            employ02_area_level_now,
            employ02_area_employcost,
            employ02_area_pay2,
            employ02_area_paymoney2
        }

        /// <summary>
        /// Names of the image children under the "Image" group, indexed into uiList the same way
        /// TextMeshType indexes textmeshList. Positions 11 and 12 (employ02_icon_class and
        /// employ02_icon_race) are hard-coded in Initialize to load from "common/". Inserting or
        /// moving entries before them changes which images use that folder.
        /// </summary>
        private enum UIImageType
        {
            employ02_area_zoomimage,
            employ02_detail_bg,
            employ02_area_adv_image,
            employ02_equipment_bg,
            employ02_equip_weapon_bg,
            employ02_equip_armor_bg,
            employ02_equip_acc1_bg,
            employ02_equip_acc2_bg,
            employ02_cost_bg,

            infometion_tab_employ02,

            employ02_area_equipclass,
            employ02_icon_class,
            employ02_icon_race,
            employ02_icon_hp,
            employ02_icon_sp,
            employ02_icon_atk,
            employ02_icon_def,
            employ02_icon_spd,
            employ02_icon_res,
            employ02_icon_prs,
            employ02_icon_mrs,
            employ02_icon_fire,
            employ02_icon_water,
            employ02_icon_thunder,
            employ02_icon_light,
            employ02_icon_dark,
            employ02_icon_exp,
            employ02_exp_slash,
            employ02_icon_level,

            employ02_paymoney2_bg
        }

        /// <summary>
        /// Names of the button children under "Button", indexed into buttonList. Position 4
        /// (employ02_btn_back) is hard-coded in Initialize as the one button loaded from "common/";
        /// the others load from "adventure/".
        /// </summary>
        private enum ButtonType
        {
            employ02_btn_right,
            employ02_btn_left,
            employ02_btn_koyou,
            employ02_btn_kaiko,
            employ02_btn_back
        }

        #endregion

        /// <summary>
        /// Filled once in Initialize. Each list index equals the matching enum value, which is how
        /// the rest of the class addresses a control with (int)EnumValue. A uiList slot holds null
        /// when the named child has no ImageController, so the slots stay aligned.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();
        private List<ButtonController> buttonList = new List<ButtonController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Found by object name in Initialize and used for every sprite load. Its spriteDataDic
        /// caches arrays of packed sprite entries under a folder key such as "/gameui/chara/",
        /// filled by SetupSpriteData.
        /// </summary>
        private ResourceManager mgr;

        // 雇用メンバー管理
        private List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberCharaList = new List<KeyValuePair<string, CharaStatus.S_MemberChara>>();
        // 未雇用キャラ管理
        private List<KeyValuePair<int, CharaStatus.S_HireChara>> hireCharaList = new List<KeyValuePair<int, CharaStatus.S_HireChara>>();

        /// <summary>
        /// Index of the shown entry in hireCharaList in hire mode, or in memberCharaList in member
        /// mode. AddPage and SubPage keep it within 0..Count-1 of the active dictionary. The click
        /// handlers and events index freshly listed dictionaries with it, so they rely on ToList
        /// giving the same order as the snapshots.
        /// </summary>
        private int pageIndex;

        /// <summary>
        /// Scratch folder name for the control being set up in Initialize's loops. Each use is
        /// preceded by an assignment in the same iteration, so its starting value never reaches
        /// UISetupFromDB.
        /// </summary>
        private string directory = "adventure/";
        /// <summary>
        /// Must run before anything else on this object. It fills the three control lists, wires
        /// sounds and navigation onto the buttons, and takes the list snapshots that pageIndex
        /// refers to. _pageIndex must be a valid index into the list of the active mode, or the
        /// first render throws from the list indexer.
        /// </summary>
        public void Initialize(DetailWindowCommon detailWindow, int _pageIndex)
        {
            // GameObject.Find only sees active objects, so an active object named ResourceManager
            // with that component must exist when this runs.
            mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            this.detailWindow = detailWindow;

            // 書き換わる可能性のあるテキスト
            var textGroup = FindChild(this.gameObject, "Text");
            // Loops over the actual child count and pairs slot i with enum name i. The object is
            // found by that name, not by its position in the hierarchy, so the scene's child order
            // does not matter.
            for (var index = 0; index < textGroup.childCount; index++)
            {
                textmeshList.Add(FindChild(textGroup.gameObject, Enum.GetName(typeof(TextMeshType), index)).GetComponent<TextMeshProUGUI>());
                // textmeshList[index] is valid here because the Add just before put the entry at
                // exactly that index.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[index], Enum.GetName(typeof(TextMeshType), index));
            }

            // 書き換わる可能性のある画像
            var imageGroup = FindChild(this.gameObject, "Image");
            for (var index = 0; index < imageGroup.childCount; index++)
            {
                uiList.Add(FindChild(imageGroup.gameObject, Enum.GetName(typeof(UIImageType), index)).GetComponent<ImageController>());
                // A missing ImageController leaves null in this slot. It gets no DB setup but
                // still occupies its index, so later enum indices stay aligned.
                if (uiList[index] != null)
                {
                    // Indices 11 and 12 are employ02_icon_class and employ02_icon_race, which take
                    // their resources from "common/". Every other image uses "adventure/".
                    if (index == 11 || index == 12)
                    {
                        directory = "common/";
                    }
                    else
                    {
                        directory = "adventure/";
                    }
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[index], directory, Enum.GetName(typeof(UIImageType), index));
                }
            }

            // 書き換わる可能性のあるボタン
            var buttonGroup = FindChild(this.gameObject, "Button");
            for (var index = 0; index < buttonGroup.childCount; index++)
            {
                // Index 4 is employ02_btn_back, the only button whose resources come from
                // "common/".
                if (index == 4)
                {
                    directory = "common/";
                }
                else
                {
                    directory = "adventure/";
                }
                buttonList.Add(FindChild(buttonGroup.gameObject, Enum.GetName(typeof(ButtonType), index)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[index], directory, Enum.GetName(typeof(ButtonType), index));

                // The name is copied into a new local on each iteration, so each lambda keeps its
                // own button's name. Capturing the for-loop variable index directly would give
                // every lambda the value it has after the loop ends.
                string enterSe = Enum.GetName(typeof(ButtonType), index);
                // Every button gets a hover sound and a release sound looked up by its own name.
                // These listeners are added before the role-specific onUp listeners below.
                buttonList[index].onEnter.AddListener(() =>
                {
                    NormalButtonSelect(enterSe);
                });

                string upSe = Enum.GetName(typeof(ButtonType), index);
                buttonList[index].onUp.AddListener(() =>
                {
                    NormalButtonClick(upSe);
                });
            }

            // ボタン割当

            // 次のキャラクターを表示
            buttonList[(int)ButtonType.employ02_btn_right].onUp.AddListener(() =>
            {
                // Registered on the same onUp event after the generic click-sound listener from
                // the loop.
                AddPage(detailWindow);
            });

            // 前のキャラクターを表示
            buttonList[(int)ButtonType.employ02_btn_left].onUp.AddListener(() =>
            {
                SubPage(detailWindow);
            });

            // 戻るボタン
            buttonList[(int)ButtonType.employ02_btn_back].onUp.AddListener(() =>
            {
                // シーン移動
                SceneManager.Instance.AddScene(new EmploySceneController(), true, true);
            });


            // 個人状態
            string[] employ02_area_equip = new string[] { "employ02_area_equip_weapon", "employ02_area_equip_armor", "employ02_area_equip_acc1", "employ02_area_equip_acc2", "employ02_area_combskill", "employ02_area_adventureskill" };

            // Places each equipment slot area and both skill areas at the disp_x and disp_y stored
            // under the area's own name in the G_Uigis table. The icons created in later renders
            // are parented to these areas.
            for (int i = 0; i < employ02_area_equip.Length; i++)
            {
                FindChild(this.gameObject, employ02_area_equip[i]).GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(employ02_area_equip[i]).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(employ02_area_equip[i]).disp_y);
            }

            // Set only after all controls are bound, because the render calls below read it.
            pageIndex = _pageIndex;

            // pageIndex indexes these snapshot lists, while the wrap-around bounds in the paging
            // methods use the live dictionary counts. The lists and dictionaries must therefore
            // stay the same size while this screen is open.
            memberCharaList = CharaStatusManager.Instance.s_memberCharaDic.ToList();
            hireCharaList = CharaStatusManager.Instance.s_hireCharaDic.ToList();

            // The mode is fixed for the screen's lifetime. Only the matching action button gets a
            // click handler here, and the render methods make only that button visible.
            if (LoadSceneParam.Instance.isEmployKoyou == true)
            {
                buttonList[(int)ButtonType.employ02_btn_koyou].onUp.AddListener(KoyouButton_Click);
                // In hire mode each page is identified by the candidate's hireCharaId.
                // SetParam_Koyou uses that id as the key into every hire and character table.
                SetParam_Koyou(hireCharaList[pageIndex].Value.hireCharaId);
            }
            else
            {
                buttonList[(int)ButtonType.employ02_btn_kaiko].onUp.AddListener(KaikoButton_Click);
                SetParam(detailWindow);
            }
        }

        /// <summary>
        /// Shared hover-sound helper. The argument is a G_Uigis key, and an unknown key plays
        /// nothing instead of failing. The sound is set up in system SE slot 0 and played from it,
        /// so it replaces whatever was last prepared in that slot, click sounds included.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string uigis = buttonUigisStr;

            G_Uigis d_uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);

            if (d_uigis == null) return;

            // 音声ポインター
            AudioManager.Instance.SysSeSetUp_ForGame(d_uigis.snd_cursor, 0);
            AudioManager.Instance.PlaySysSE(0);

        }

        /// <summary>
        /// Click counterpart of NormalButtonSelect. It reads snd_click from the same record and
        /// uses the same slot 0.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string uigis = buttonUigisStr;

            G_Uigis d_uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);

            if (d_uigis == null) return;

            // 音声決定
            AudioManager.Instance.SysSeSetUp_ForGame(d_uigis.snd_click, 0);
            AudioManager.Instance.PlaySysSE(0);
        }


        // パラメーター変更
        private void SetParam(DetailWindowCommon detailWindow)
        {
            // Member-mode render. It hides every cost and payment element that only hire mode
            // shows and swaps the action button to dismiss, because both modes share the same
            // controls.
            textmeshList[(int)TextMeshType.employ02_area_employcost].gameObject.SetActive(false);
            textmeshList[(int)TextMeshType.employ02_area_paymoney2].gameObject.SetActive(false);
            textmeshList[(int)TextMeshType.employ02_area_pay2].gameObject.SetActive(false);
            uiList[(int)UIImageType.employ02_cost_bg].SetActive(false);
            uiList[(int)UIImageType.employ02_paymoney2_bg].SetActive(false);

            buttonList[(int)ButtonType.employ02_btn_kaiko].SetActive(true);
            buttonList[(int)ButtonType.employ02_btn_koyou].SetActive(false);

            // ギルドのステータス
            var s_guildNowStatus = GuildStatusManager.Instance.s_guildNowStatus;

            // 雇用しているメンバーが1人の場合解雇ボタンは押せないようにする
            if (s_guildNowStatus.gildNowMemberValue <= 1)
            {
                // The dismiss button is disabled when the guild has one member or fewer; for
                // example, a count of 1 disables it and 2 enables it. Both branches set the state
                // explicitly, so it never depends on an earlier render.
                buttonList[(int)ButtonType.employ02_btn_kaiko].SetInteractive(false);
            }
            else
            {
                buttonList[(int)ButtonType.employ02_btn_kaiko].SetInteractive(true);
            }

            // 現在表示してるページのキャラのステータスを取得
            int charaId = memberCharaList[pageIndex].Value.memberCharaId;
            // The member key is the two ids joined as decimal text with memberId first, so
            // memberId 3 and memberCharaId 12 give "312". This same key indexes s_memberCharaDic,
            // s_equipCombatSkill, s_equipItem and s_statusChangeValueDic further down.
            int memberId = memberCharaList[pageIndex].Value.memberId;
            string charakey = memberId.ToString() + charaId.ToString();

            // Read up front so the level colour and experience display at the end of the method
            // can branch on it.
            var nowLv = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowLevel;

            // キャラ画像
            var hireImageGroup = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId);

            // Sprite names come from the image-relation record of the base character id, not from
            // the member key.
            var charaImgName = hireImageGroup.image_chara;
            // When the packed sprite file exists, the PNG bytes are found through spriteDataDic
            // and loaded from gameui.bin. Otherwise the same file is loaded from StreamingAssets.
            // Either way the image is loaded before ChangeSprite refers to it as "chara/" plus its
            // name.
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                var fileStr = "/gameui/chara/" + charaImgName + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileStr);
                SpriteData[] spriteData = mgr.spriteDataDic["/gameui/chara/"];
                // Picks the cached entry whose fileName equals the full path built above, that is
                // "/gameui/chara/", the name and ".png". The folder key only selects which array
                // is searched.
                SpriteData data = spriteData.ToList().Find(x => x.fileName == fileStr);
                mgr.LoadBinSprite(data.fileName, data.fileData, -10);
            }
            else
            {
                var charaImgPath = Application.streamingAssetsPath + "/gameui/chara/" + charaImgName + ".png";
                mgr.Load(charaImgPath, -10);
            }
            // キャラ画像をセット
            uiList[(int)UIImageType.employ02_area_adv_image].ChangeSprite("chara/" + charaImgName);

            // 装備画像
            var charaEquip = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaId).equipclass;
            // The character's equipclass is looked up in the race table, and that record's
            // iconimage names the class icon taken from the common folder.
            var charaEquipData = DataBaseHolder_GuildMaster.Instance.GetRace(charaEquip);
            var charaEquipImgName = charaEquipData.iconimage;
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                var fileStr = "/gameui/common/" + charaEquipImgName + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/common/", fileStr);
                SpriteData[] spriteData = mgr.spriteDataDic["/gameui/common/"];
                SpriteData data = spriteData.ToList().Find(x => x.fileName == fileStr);
                mgr.LoadBinSprite(data.fileName, data.fileData, -10);
                // デフォルト画像はファイルから持ってくるのでデータを削除
                mgr.spriteDataDic.Remove("/gameui/common/");
            }
            else
            {
                var charaEquipImgPath = Application.streamingAssetsPath + "/gameui/common/" + charaEquipImgName + ".png";
                mgr.Load(charaEquipImgPath, -10);
            }
            
            // 装備画像をセット
            uiList[(int)UIImageType.employ02_area_equipclass].ChangeSprite("common/" + charaEquipImgName);


            // ズーム画像
            var hireImageZoomFileName = hireImageGroup.image_chara_zoom;
            // After loading the zoom image, this block removes the "/gameui/chara/" cache entry.
            // That also drops the entry the portrait block above prepared under the same key.
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                var fileStr = "/gameui/chara/" + hireImageZoomFileName + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileStr);
                SpriteData[] spriteData = mgr.spriteDataDic["/gameui/chara/"];
                SpriteData data = spriteData.ToList().Find(x => x.fileName == fileStr);
                mgr.LoadBinSprite(data.fileName, data.fileData, -10);
                // デフォルト画像はファイルから持ってくるのでデータを削除
                mgr.spriteDataDic.Remove("/gameui/chara/");
            }
            else
            {
                var hireImageZoomFilePath = Application.streamingAssetsPath + "/gameui/chara/" + hireImageZoomFileName + ".png";
                mgr.Load(hireImageZoomFilePath, -10);
            }

            // ズーム画像をセット
            uiList[(int)UIImageType.employ02_area_zoomimage].ChangeSprite("chara/" + hireImageZoomFileName);

            // 子要素を全て削除


            var combSkillGroup = FindChild(this.gameObject, "employ02_area_combskill").childCount;

            // Removes the previous page's skill icons before new ones are created. Object.Destroy
            // only takes effect at the end of the frame, so the old icons still exist while this
            // method adds the new ones. GetComponentsInChildren without arguments skips inactive
            // objects, so only active icons are removed.
            if (combSkillGroup > 0)
            {
                foreach (var icon in FindChild(this.gameObject, "employ02_area_combskill").GetComponentsInChildren<IconSkill>())
                {
                    UnityEngine.Object.Destroy(icon.gameObject);
                }
            }

            // Same clearing for the adventure skill area. Only IconSkill components are targeted,
            // so any other children of these areas survive.
            var adventureSkillGroup = FindChild(this.gameObject, "employ02_area_adventureskill").childCount;
            if (adventureSkillGroup > 0)
            {
                foreach (var icon in FindChild(this.gameObject, "employ02_area_adventureskill").GetComponentsInChildren<IconSkill>())
                {
                    UnityEngine.Object.Destroy(icon.gameObject);
                }
            }

            // slotId pairs the n-th returned icon with the n-th stored level, combatSkillLevel1 to
            // combatSkillLevel5, and is also passed to the icon as its slot.
            int slotId = 0;
            // 戦闘スキルアイコン表示
            var combSkillList = CharaStatusManager.Instance.GetCombatSkillIcon(charakey, false);
            foreach (var icon in combSkillList)
            {
                // Stays -1 once more than five icons are returned; a sixth icon, with slotId 5,
                // matches none of the branches.
                int skillLv = -1;

                if(slotId == 0) skillLv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel1;
                else if (slotId == 1) skillLv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel2;
                else if (slotId == 2) skillLv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel3;
                else if (slotId == 3) skillLv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel4;
                else if (slotId == 4) skillLv = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel5;

                // Each icon is created under the combat skill area and named after its skill icon.
                // It is then initialised with the level from the slot lookup and its slot index.
                var combatSkill = UIManager.Create<IconSkill>(FindChild(this.gameObject, "employ02_area_combskill").gameObject, icon.ToString(), string.Empty, false);

                combatSkill.Initialize("icon/", "common/", icon, "employ02_btn_nowcombskill_onmouse", "employ02_area_combskill_level", skillLv, slotId);

                combatSkill.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowcombskill_onmouse");
                });

                // A second onEnter listener moves the shared tooltip to the coordinates stored for
                // "moredetail_area_comskill2" and fills it from this icon's id and the member key.
                // combatSkill is declared inside the loop body, so each lambda captures its own
                // icon.
                combatSkill.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_comskill2");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetCombatSkill(detailWindow, combatSkill.id, charakey, DetailWindowCommon.WindowType.Adventure_Combat);
                });

                // Leaving any icon closes the shared tooltip, whichever icon opened it.
                combatSkill.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });
                slotId++;
            }

            // Reset so adventure skill icons number their slots from 0, independently of the
            // combat icons.
            slotId = 0;
            // 冒険スキルアイコン表示
            var advSkillList = CharaStatusManager.Instance.GetAdventureSkillIcon(charakey, false);

            foreach (var icon in advSkillList)
            {
                // This parent is found with transform.Find, which searches only direct children of
                // this object, so the area must sit directly under it.
                var advSkill = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_adventureskill").gameObject, icon.ToString(), string.Empty, false);

                // Adventure skill icons have no level label: the label key is empty and the level
                // is -1.
                advSkill.Initialize("icon/", "common/", icon, "employ02_btn_nowadvskill_onmouse", "", -1, slotId);

                advSkill.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });

                // Same tooltip pattern as the combat icons, using the "moredetail_area_advskill2"
                // position and the adventure skill lookup for this member.
                advSkill.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_advskill2");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetAdvSkill(detailWindow, advSkill.id, charakey);
                });

                advSkill.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });
                slotId++;
            }

            // 装備
            var equipItem = CharaStatusManager.Instance.s_equipItem[charakey];

            // s_equipItem must contain an entry for every member shown. Each slot area is emptied
            // before it may be filled, so an empty slot on this page does not keep the previous
            // page's icon. Destroying children while enumerating the transform works because
            // Destroy is deferred to the end of the frame.
            GameObject employ02_area_equip_weapon = FindChild(this.gameObject, "employ02_area_equip_weapon").gameObject;
            foreach (Transform item in employ02_area_equip_weapon.transform)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }


            // 武器表示
            if (equipItem.equipWeapon != 0)
            {
                // A zero slot value skips the icon entirely. Otherwise the held-item key is the
                // slot value and the item id joined by an underscore, so 7 and 1203 give "7_1203".
                var Item = equipItem.equipWeapon.ToString() + "_" + equipItem.equipWeaponItem.ToString();

                ItemList.S_HoldItem holdItem = ItemListManager.Instance.s_holdItem[Item];
                // The image-list key is holdItemId followed directly by itemLevelValue with no
                // separator, so 1203 and 2 give "12032". Its itemLevel becomes the level shown on
                // the icon.
                string uitemID = holdItem.holdItemId.ToString() + holdItem.itemLevelValue.ToString();
                int itemLv = ItemListManager.Instance.d_itemImageList[uitemID].itemLevel;

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipWeaponItem).iconimage;

                // The weapon icon is named "weapon" and gets slot index 0. The armor, acc1 and
                // acc2 icons below use 1, 2 and 3.
                var weapon = UIManager.Create<IconSkill>(FindChild(this.gameObject, "employ02_area_equip_weapon").gameObject, "weapon", string.Empty, false);

                weapon.Initialize("icon/", "common/", icon, "employ02_btn_equip_weapon_onmouse", "employ02_area_equip_weapon_lv", itemLv, 0);

                // Any equipment tooltip opens at the "moredetail_area_item4" position in
                // Employ_Item mode. It is filled from the icon's id and the equipped item id, with
                // 1 as the final argument.
                weapon.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, weapon.id, equipItem.equipWeaponItem, 1);
                });

                weapon.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                weapon.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }

            // 防具表示

            GameObject employ02_area_equip_armor = FindChild(this.gameObject, "employ02_area_equip_armor").gameObject;
            foreach (Transform item in employ02_area_equip_armor.transform)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }


            // Armor, and then the two accessories, repeat the weapon steps with their own slot
            // fields, area names, object names and slot indices.
            if (equipItem.equipArmor != 0)
            {
                var Item = equipItem.equipArmor.ToString() + "_" + equipItem.equipArmorItem.ToString();

                ItemList.S_HoldItem holdItem = ItemListManager.Instance.s_holdItem[Item];
                string uitemID = holdItem.holdItemId.ToString() + holdItem.itemLevelValue.ToString();
                int itemLv = ItemListManager.Instance.d_itemImageList[uitemID].itemLevel;

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipArmorItem).iconimage;

                var Armor = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_equip_armor").gameObject, "armor", string.Empty, false);

                Armor.Initialize("icon/", "common/", icon, "employ02_btn_equip_armor_onmouse", "employ02_area_equip_armor_lv", itemLv, 1);

                Armor.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);

                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, Armor.id, equipItem.equipArmorItem, 1);
                });

                Armor.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                Armor.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }

            // アクセサ１表示

            GameObject employ02_area_equip_acc1 = FindChild(this.gameObject, "employ02_area_equip_acc1").gameObject;
            foreach (Transform item in employ02_area_equip_acc1.transform)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }


            if (equipItem.equipAccessory1 != 0)
            {
                var Item = equipItem.equipAccessory1.ToString() + "_" + equipItem.equipAccessory1Item.ToString();

                ItemList.S_HoldItem holdItem = ItemListManager.Instance.s_holdItem[Item];
                string uitemID = holdItem.holdItemId.ToString() + holdItem.itemLevelValue.ToString();
                int itemLv = ItemListManager.Instance.d_itemImageList[uitemID].itemLevel;

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipAccessory1Item).iconimage;

                var Acc = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_equip_acc1").gameObject, "acc1", string.Empty, false);

                Acc.Initialize("icon/", "common/", icon, "employ02_btn_equip_acc1_onmouse", "employ02_area_equip_acc1_lv", itemLv, 2);

                Acc.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);

                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, Acc.id, equipItem.equipAccessory1Item, 1);
                });

                Acc.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                Acc.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }

            // アクセサ２表示

            GameObject employ02_area_equip_acc2 = FindChild(this.gameObject, "employ02_area_equip_acc2").gameObject;
            foreach (Transform item in employ02_area_equip_acc2.transform)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }


            if (equipItem.equipAccessory2 != 0)
            {
                var Item = equipItem.equipAccessory2.ToString() + "_" + equipItem.equipAccessory2Item.ToString();

                ItemList.S_HoldItem holdItem = ItemListManager.Instance.s_holdItem[Item];
                string uitemID = holdItem.holdItemId.ToString() + holdItem.itemLevelValue.ToString();
                int itemLv = ItemListManager.Instance.d_itemImageList[uitemID].itemLevel;

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipAccessory2Item).iconimage;

                var Acc2 = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_equip_acc2").gameObject, "acc2", string.Empty, false);

                Acc2.Initialize("icon/", "common/", icon, "employ02_btn_equip_acc2_onmouse", "employ02_area_equip_acc2_lv", itemLv, 3);

                Acc2.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);

                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, Acc2.id, equipItem.equipAccessory2Item, 1);
                });

                Acc2.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                Acc2.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }

            // テキスト系表示
            Charactor characterData = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaId);

            // Each stat is the member's current base value plus the extra value in
            // s_statusChangeValueDic under the same key, so both dictionaries must contain
            // charakey.
            int hp = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowHpValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extHpValue;
            int sp = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowSpValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extSpValue;
            int atk = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowAtkValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extAtkValue;
            int def = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowDefValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extDefValue;
            int spd = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowSpdValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extSpdValue;
            int tol_res = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowResValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extResValue;
            int tol_prs = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowPreValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extPreValue;
            int tol_mrs = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowMrsValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extMrsValue;
            int tol_fire = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowFireValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extFireValue;
            int tol_water = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowWaterValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extWaterValue;
            int tol_thunder = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowThunderValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extThunderValue;
            int tol_light = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowLightValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extLightValue;
            int tol_dark = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowDarkValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extDarkValue;

            // 0以下したら0
            if (hp < 0) hp = 0;
            if (sp < 0) sp = 0;
            if (atk < 0) atk = 0;
            if (def < 0) def = 0;
            if (spd < 0) spd = 0;
            if (tol_res < 0) tol_res = 0;
            if (tol_prs < 0) tol_prs = 0;
            if (tol_mrs < 0) tol_mrs = 0;
            if (tol_fire < 0) tol_fire = 0;
            if (tol_water < 0) tol_water = 0;
            if (tol_thunder < 0) tol_thunder = 0;
            if (tol_light < 0) tol_light = 0;
            if (tol_dark < 0) tol_dark = 0;

            // 999を超えたら999にする
            if (hp > 999) hp = 999;
            if (sp > 999) sp = 999;
            if (atk > 999) atk = 999;
            if (def > 999) def = 999;
            if (spd > 999) spd = 999;
            if (tol_res > 999) tol_res = 999;
            if (tol_prs > 999) tol_prs = 999;
            if (tol_mrs > 999) tol_mrs = 999;
            if (tol_fire > 999) tol_fire = 999;
            if (tol_water > 999) tol_water = 999;
            if (tol_thunder > 999) tol_thunder = 999;
            if (tol_light > 999) tol_light = 999;
            if (tol_dark > 999) tol_dark = 999;

            // The texts receive the clamped values, so no stat shows below 0 or above 999. For
            // example, atk 950 + 80 = 1030 shows as 999, and def 5 + (-12) = -7 shows as 0.
            textmeshList[(int)TextMeshType.employ02_area_charaname].text = characterData.name;
            textmeshList[(int)TextMeshType.employ02_area_hp].text = hp.ToString();
            textmeshList[(int)TextMeshType.employ02_area_sp].text = sp.ToString();
            // Race and class text come from d_hireCharaData keyed by the base character id, so
            // that table must hold entries for employed characters as well.
            textmeshList[(int)TextMeshType.employ02_area_race].text = CharaStatusManager.Instance.d_hireCharaData[charaId].hireCharaRace;
            textmeshList[(int)TextMeshType.employ02_area_class].text = CharaStatusManager.Instance.d_hireCharaData[charaId].hireCharaClass;
            textmeshList[(int)TextMeshType.employ02_area_level_now].text = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowLevel.ToString();
            textmeshList[(int)TextMeshType.employ02_area_atk].text = atk.ToString();
            textmeshList[(int)TextMeshType.employ02_area_def].text = def.ToString();
            textmeshList[(int)TextMeshType.employ02_area_spd].text = spd.ToString();
            textmeshList[(int)TextMeshType.employ02_area_res].text = tol_res.ToString();
            textmeshList[(int)TextMeshType.employ02_area_prs].text = tol_prs.ToString();
            textmeshList[(int)TextMeshType.employ02_area_mrs].text = tol_mrs.ToString();
            textmeshList[(int)TextMeshType.employ02_area_fire].text = tol_fire.ToString();
            textmeshList[(int)TextMeshType.employ02_area_water].text = tol_water.ToString();
            textmeshList[(int)TextMeshType.employ02_area_thunder].text = tol_thunder.ToString();
            textmeshList[(int)TextMeshType.employ02_area_light].text = tol_light.ToString();
            textmeshList[(int)TextMeshType.employ02_area_dark].text = tol_dark.ToString();
            G_FontSetting g_FontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("employ02_area_level_now");
            Color fontColor;

            // レベルが50未満
            if (nowLv < 50)
            {
                // Below level 50 (for example 49), the normal colour is used and current and next
                // experience are shown with the slash image. At level 50 or above, the level
                // switches to fontcolor_off and both experience texts and the slash are hidden.
                ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor, out fontColor);
                textmeshList[(int)TextMeshType.employ02_area_level_now].color = fontColor;
                textmeshList[(int)TextMeshType.employ02_area_exp_now].text = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowExpValue.ToString();
                textmeshList[(int)TextMeshType.employ02_area_exp_max].text = CharaStatusManager.Instance.s_memberCharaDic[charakey].nextExpValue.ToString();
                // The slash image is switched only when its state differs. Both branches handle it
                // because the same image object carries over from one page to the next.
                if (uiList[(int)UIImageType.employ02_exp_slash].IsActive() == false)
                {
                    uiList[(int)UIImageType.employ02_exp_slash].SetActive(true);
                }
            }
            else
            {
                ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_off, out fontColor);
                textmeshList[(int)TextMeshType.employ02_area_level_now].color = fontColor;
                textmeshList[(int)TextMeshType.employ02_area_exp_now].text = "";
                textmeshList[(int)TextMeshType.employ02_area_exp_max].text = "";
                if (uiList[(int)UIImageType.employ02_exp_slash].IsActive() == true)
                {
                    uiList[(int)UIImageType.employ02_exp_slash].SetActive(false);
                }
            }

        }


        // パラメーター変更
        public void SetParam_Koyou(int charaid)
        {
            // Hire-mode render for the candidate whose id is charaid; it mirrors SetParam step by
            // step. It shows the cost and payment elements that member mode hides and swaps the
            // action button to hire. Being public, it renders whichever id it is given,
            // independently of pageIndex.
            textmeshList[(int)TextMeshType.employ02_area_employcost].gameObject.SetActive(true);
            textmeshList[(int)TextMeshType.employ02_area_paymoney2].gameObject.SetActive(true);
            textmeshList[(int)TextMeshType.employ02_area_pay2].gameObject.SetActive(true);
            uiList[(int)UIImageType.employ02_cost_bg].SetActive(true);
            uiList[(int)UIImageType.employ02_paymoney2_bg].SetActive(true);

            buttonList[(int)ButtonType.employ02_btn_kaiko].SetActive(false);
            buttonList[(int)ButtonType.employ02_btn_koyou].SetActive(true);

            // ギルドのステータス
            var s_guildNowStatus = GuildStatusManager.Instance.s_guildNowStatus;

            // 雇用メンバー数が上限に達している場合、雇用ボタンを無効にする
            if (s_guildNowStatus.gildNowMemberValue >= s_guildNowStatus.gildMaxMemberValue)
            {
                // Hiring is disabled once the guild is full; for example, 10 members out of a
                // maximum of 10 disables it, while 9 out of 10 enables it.
                buttonList[(int)ButtonType.employ02_btn_koyou].SetInteractive(false);
            }
            else
            {
                buttonList[(int)ButtonType.employ02_btn_koyou].SetInteractive(true);
            }

            // 現在表示してるページのキャラのステータスを取得
            CharaStatus.S_HireChara s_hireChara = CharaStatusManager.Instance.s_hireCharaDic[charaid];

            // キャラ画像
            var hireImageGroup = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaid);

            // Images, skills and stats in this mode are keyed by the raw charaid. No member key is
            // built.
            var charaImgName = hireImageGroup.image_chara;

            if (mgr.CheckGameUigisSpriteBinFile())
            {
                var fileStr = "/gameui/chara/" + charaImgName + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileStr);
                SpriteData[] spriteData = mgr.spriteDataDic["/gameui/chara/"];
                SpriteData data = spriteData.ToList().Find(x => x.fileName == fileStr);
                mgr.LoadBinSprite(data.fileName, data.fileData, -10);
                // This portrait block clears the "/gameui/chara/" cache entry straight after
                // loading. The zoom block below leaves its own entry in spriteDataDic.
                mgr.spriteDataDic.Remove("/gameui/chara/");

            }
            else
            {
                var charaImgPath = Application.streamingAssetsPath + "/gameui/chara/" + charaImgName + ".png";
                mgr.Load(charaImgPath, -10);
            }
            // キャラ画像をセット
            uiList[(int)UIImageType.employ02_area_adv_image].ChangeSprite("chara/" + charaImgName);

            // 装備画像
            var charaEquip = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaid).equipclass;
            var charaEquipData = DataBaseHolder_GuildMaster.Instance.GetRace(charaEquip);
            var charaEquipImgName = charaEquipData.iconimage;
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                var fileStr = "/gameui/common/" + charaEquipImgName + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/common/", fileStr);
                SpriteData[] spriteData = mgr.spriteDataDic["/gameui/common/"];
                SpriteData data = spriteData.ToList().Find(x => x.fileName == fileStr);
                mgr.LoadBinSprite(data.fileName, data.fileData, -10);
                mgr.spriteDataDic.Remove("/gameui/common/");
            }
            else
            {
                var charaEquipImgPath = Application.streamingAssetsPath + "/gameui/common/" + charaEquipImgName + ".png";
                mgr.Load(charaEquipImgPath, -10);
            }
            
            // 装備画像をセット
            uiList[(int)UIImageType.employ02_area_equipclass].ChangeSprite("common/" + charaEquipImgName);

            // ズーム画像
            var hireImageZoomFileName = hireImageGroup.image_chara_zoom;

            if (mgr.CheckGameUigisSpriteBinFile())
            {
                var fileStr = "/gameui/chara/" + hireImageZoomFileName + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileStr);
                SpriteData[] spriteData = mgr.spriteDataDic["/gameui/chara/"];
                SpriteData data = spriteData.ToList().Find(x => x.fileName == fileStr);
                mgr.LoadBinSprite(data.fileName, data.fileData, -10);
            }
            else
            {
                var hireImageZoomFilePath = Application.streamingAssetsPath + "/gameui/chara/" + hireImageZoomFileName + ".png";
                mgr.Load(hireImageZoomFilePath, -10);
            }
            // ズーム画像をセット
            uiList[(int)UIImageType.employ02_area_zoomimage].ChangeSprite("chara/" + hireImageZoomFileName);


            // 子要素を全て削除


            var combSkillGroup = FindChild(this.gameObject, "employ02_area_combskill").childCount;

            // Same clearing as SetParam: only active IconSkill children of the two skill areas are
            // destroyed.
            if (combSkillGroup > 0)
            {
                foreach (var icon in FindChild(this.gameObject, "employ02_area_combskill").GetComponentsInChildren<IconSkill>())
                {
                    UnityEngine.Object.Destroy(icon.gameObject);
                }
            }

            var adventureSkillGroup = FindChild(this.gameObject, "employ02_area_adventureskill").childCount;
            if (adventureSkillGroup > 0)
            {
                foreach (var icon in FindChild(this.gameObject, "employ02_area_adventureskill").GetComponentsInChildren<IconSkill>())
                {
                    UnityEngine.Object.Destroy(icon.gameObject);
                }
            }

            int slotId = 0;
            // 戦闘スキルアイコン表示
            var combSkillList = CharaStatusManager.Instance.GetCombatSkillIcon_Hire(charaid, false);
            foreach (var icon in combSkillList)
            {
                // The value stored per slot is read from hireCombatSkillId1 to hireCombatSkillId5
                // of the hire data. It stays -1 after the fifth icon.
                int skillLv = -1;

                if (slotId == 0) skillLv = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCombatSkillId1;
                else if (slotId == 1) skillLv = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCombatSkillId2;
                else if (slotId == 2) skillLv = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCombatSkillId3;
                else if (slotId == 3) skillLv = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCombatSkillId4;
                else if (slotId == 4) skillLv = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCombatSkillId5;

                var combatSkill = UIManager.Create<IconSkill>(FindChild(this.gameObject, "employ02_area_combskill").gameObject, icon.ToString(), string.Empty, false);

                combatSkill.Initialize("icon/", "common/", icon, "employ02_btn_nowcombskill_onmouse", "employ02_area_combskill_level", 1, skillLv);

                combatSkill.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowcombskill_onmouse");
                });

                // The tooltip uses the hire-mode skill lookup with the candidate id instead of a
                // member key.
                combatSkill.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_comskill2");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetCombatSkill_Hire(detailWindow, combatSkill.id, charaid);
                });

                combatSkill.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });
                slotId++;
            }

            // Adventure skill icons restart slot numbering at 0, as in member mode.
            slotId = 0;
            // 冒険スキルアイコン表示
            var advSkillList = CharaStatusManager.Instance.GetAdventureSkillIcon_Hire(charaid, false);
            foreach (var icon in advSkillList)
            {
                var advSkill = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_adventureskill").gameObject, icon.ToString(), string.Empty, false);

                advSkill.Initialize("icon/", "common/", icon, "employ02_btn_nowadvskill_onmouse", "", -1, slotId);

                advSkill.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });

                advSkill.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_advskill2");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetAdvSkill_Hire(detailWindow, advSkill.id, charaid);
                });

                advSkill.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });
                slotId++;
            }


            // 装備
            ItemData Weapondata = null;
            ItemData Armordata = null;
            ItemData ACC1data = null;
            ItemData ACC2data = null;

            // All four equipment areas are emptied up front here, whereas SetParam clears each one
            // just before filling it. Either way no icon from the previous page remains.
            foreach (var areaName in new string[] { "employ02_area_equip_weapon", "employ02_area_equip_armor", "employ02_area_equip_acc1", "employ02_area_equip_acc2" })
            {
                foreach (Transform item in FindChild(this.gameObject, areaName).gameObject.transform)
                {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
            }

            // 武器表示
            if (s_hireChara.hireEquipWeapon != 0)
            {
                // アイテムの名称を元に、初期装備を取得する
                var equipData = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipWeapon).definename;

                // The stat record is looked up by the item's definename with "1" appended, so
                // definename "abc" gives "abc1". It is kept in Weapondata for the stat total
                // computed later.
                Weapondata = DataBaseHolder_GuildMaster.Instance.GetItemData(equipData + "1");

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipWeapon).iconimage;

                var weapon = UIManager.Create<IconSkill>(FindChild(this.gameObject, "employ02_area_equip_weapon").gameObject, "weapon", string.Empty, false);

                // Candidate equipment always passes 1 as the level, with slot index 0 to 3 for
                // weapon through acc2.
                weapon.Initialize("icon/", "common/", icon, "employ02_btn_equip_weapon_onmouse", "employ02_area_equip_weapon_lv", 1,0);

                weapon.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    // Tooltips pass the item id taken from the candidate's hire record, read once
                    // at the start of this render.
                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, weapon.id, s_hireChara.hireEquipWeapon, 1);
                });

                weapon.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                weapon.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }


            // 防具表示
            if (s_hireChara.hireEquipArmor != 0)
            {
                // アイテムの名称を元に、初期装備を取得する
                var equipData = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipArmor).definename;

                Armordata = DataBaseHolder_GuildMaster.Instance.GetItemData(equipData + "1");

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipArmor).iconimage;

                var Armor = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_equip_armor").gameObject, "armor", string.Empty, false);

                Armor.Initialize("icon/", "common/", icon, "employ02_btn_equip_armor_onmouse", "employ02_area_equip_armor_lv", 1, 1);

                Armor.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, Armor.id, s_hireChara.hireEquipArmor, 1);
                });

                Armor.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                Armor.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }

            // アクセサ１表示
            if (s_hireChara.hireEquipAccessory1 != 0)
            {
                // アイテムの名称を元に、初期装備を取得する
                var equipData = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipAccessory1).definename;

                ACC1data = DataBaseHolder_GuildMaster.Instance.GetItemData(equipData + "1");

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipAccessory1).iconimage;

                var Acc = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_equip_acc1").gameObject, "acc1", string.Empty, false);

                Acc.Initialize("icon/", "common/", icon, "employ02_btn_equip_acc1_onmouse", "employ02_area_equip_acc1_lv", 1, 2);

                Acc.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, Acc.id, s_hireChara.hireEquipAccessory1, 1);
                });

                Acc.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                Acc.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }


            // アクセサ２表示
            if (s_hireChara.hireEquipAccessory2 != 0)
            {
                // アイテムの名称を元に、初期装備を取得する
                var equipData = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipAccessory2).definename;

                ACC2data = DataBaseHolder_GuildMaster.Instance.GetItemData(equipData + "1");

                // アイコン
                string icon = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireChara.hireEquipAccessory2).iconimage;

                var Acc2 = UIManager.Create<IconSkill>(this.transform.Find("employ02_area_equip_acc2").gameObject, "acc2", string.Empty, false);

                Acc2.Initialize("icon/", "common/", icon, "employ02_btn_equip_acc2_onmouse", "employ02_area_equip_acc2_lv", 1, 3);

                Acc2.onEnter.AddListener(() =>
                {
                    var buttonGIS = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_item4");
                    double x = buttonGIS.disp_x;
                    double y = buttonGIS.disp_y;

                    detailWindow.SetPosition(x, y);
                    DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Employ_Item, detailWindow, Acc2.id, s_hireChara.hireEquipAccessory2, 1);
                });

                Acc2.onExit.AddListener(() =>
                {
                    DetailWindowManager.WindowClose(detailWindow);
                });

                Acc2.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("employ02_btn_nowadvskill_onmouse");
                });
            }


            // テキスト系表示
            Charactor characterData = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaid);
            // The hire record supplies the candidate level, which is shown and compared with 50 at
            // the end.
            Hire hireData = DataBaseHolder_GuildMaster.Instance.GetHire(charaid);

            // The cost text always uses fontcolor_over from the employ02_area_pay2 setting. No
            // comparison with the current gold is made here.
            G_FontSetting g_FontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("employ02_area_pay2");

            Color fontColor;

            ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_over, out fontColor);

            // Equipment stats are summed into these totals. They start at 0, so an empty slot,
            // whose ItemData stays null, contributes nothing.
            int hp = 0;
            int sp = 0;
            int atk = 0;
            int def = 0;
            int spd = 0;
            int tol_res = 0;
            int tol_prs = 0;
            int tol_mrs = 0;
            int tol_fire = 0;
            int tol_water = 0;
            int tol_thunder = 0;
            int tol_light = 0;
            int tol_dark = 0;


            
            // The weapon assigns and the other slots add. Because every total starts at 0, the
            // result is the plain sum; for example, weapon atk 10 plus armor atk 2 gives 12.
            if (Weapondata != null)
            {
                hp = Weapondata.hp_max;
                sp = Weapondata.sp_max;
                atk = Weapondata.atk;
                def = Weapondata.def;
                spd = Weapondata.spd;
                tol_res = Weapondata.tol_res;
                tol_prs = Weapondata.tol_prs;
                tol_mrs = Weapondata.tol_mrs;
                tol_fire = Weapondata.tol_fire;
                tol_water = Weapondata.tol_water;
                tol_thunder = Weapondata.tol_thunder;
                tol_light = Weapondata.tol_light;
                tol_dark = Weapondata.tol_dark;

            }

            if (Armordata != null)
            {
                hp += Armordata.hp_max;
                sp += Armordata.sp_max;
                atk += Armordata.atk;
                def += Armordata.def;
                spd += Armordata.spd;
                tol_res += Armordata.tol_res;
                tol_prs += Armordata.tol_prs;
                tol_mrs += Armordata.tol_mrs;
                tol_fire += Armordata.tol_fire;
                tol_water += Armordata.tol_water;
                tol_thunder += Armordata.tol_thunder;
                tol_light += Armordata.tol_light;
                tol_dark += Armordata.tol_dark;
            }
            if (ACC1data != null)
            {
                hp += ACC1data.hp_max;
                sp += ACC1data.sp_max;
                atk += ACC1data.atk;
                def += ACC1data.def;
                spd += ACC1data.spd;
                tol_res += ACC1data.tol_res;
                tol_prs += ACC1data.tol_prs;
                tol_mrs += ACC1data.tol_mrs;
                tol_fire += ACC1data.tol_fire;
                tol_water += ACC1data.tol_water;
                tol_thunder += ACC1data.tol_thunder;
                tol_light += ACC1data.tol_light;
                tol_dark += ACC1data.tol_dark;
            }

            if (ACC2data != null)
            {
                hp += ACC2data.hp_max;
                sp += ACC2data.sp_max;
                atk += ACC2data.atk;
                def += ACC2data.def;
                spd += ACC2data.spd;
                tol_res += ACC2data.tol_res;
                tol_prs += ACC2data.tol_prs;
                tol_mrs += ACC2data.tol_mrs;
                tol_fire += ACC2data.tol_fire;
                tol_water += ACC2data.tol_water;
                tol_thunder += ACC2data.tol_thunder;
                tol_light += ACC2data.tol_light;
                tol_dark += ACC2data.tol_dark;
            }

            // Base hire values are added last, so a base atk of 30 plus 12 from equipment shows
            // 42. These totals are not clamped to 0..999 as they are in member mode.
            hp = CharaStatusManager.Instance.d_hireCharaData[charaid].hireHpValue + hp;
            sp = CharaStatusManager.Instance.d_hireCharaData[charaid].hireSpValue + sp;
            atk = CharaStatusManager.Instance.d_hireCharaData[charaid].hireAtkValue + atk;
            def = CharaStatusManager.Instance.d_hireCharaData[charaid].hireDefValue + def;
            spd = CharaStatusManager.Instance.d_hireCharaData[charaid].hireSpdValue + spd;
            tol_res = CharaStatusManager.Instance.d_hireCharaData[charaid].hireResValue + tol_res;
            tol_prs = CharaStatusManager.Instance.d_hireCharaData[charaid].hirePreValue + tol_prs;
            tol_mrs = CharaStatusManager.Instance.d_hireCharaData[charaid].hireMrsValue + tol_mrs;
            tol_fire = CharaStatusManager.Instance.d_hireCharaData[charaid].hireFireValue + tol_fire;
            tol_water = CharaStatusManager.Instance.d_hireCharaData[charaid].hireWaterValue + tol_water;
            tol_thunder = CharaStatusManager.Instance.d_hireCharaData[charaid].hireThunderValue + tol_thunder;
            tol_light = CharaStatusManager.Instance.d_hireCharaData[charaid].hireLightValue + tol_light;
            tol_dark = CharaStatusManager.Instance.d_hireCharaData[charaid].hireDarkValue + tol_dark;

            textmeshList[(int)TextMeshType.employ02_area_charaname].text = characterData.name;
            textmeshList[(int)TextMeshType.employ02_area_level_now].text = hireData.hirelevel.ToString();
            textmeshList[(int)TextMeshType.employ02_area_hp].text = hp.ToString();
            textmeshList[(int)TextMeshType.employ02_area_sp].text = sp.ToString();
            textmeshList[(int)TextMeshType.employ02_area_atk].text = atk.ToString();
            textmeshList[(int)TextMeshType.employ02_area_def].text = def.ToString();
            textmeshList[(int)TextMeshType.employ02_area_spd].text = spd.ToString();
            textmeshList[(int)TextMeshType.employ02_area_res].text = tol_res.ToString();
            textmeshList[(int)TextMeshType.employ02_area_prs].text = tol_prs.ToString();
            textmeshList[(int)TextMeshType.employ02_area_mrs].text = tol_mrs.ToString();
            textmeshList[(int)TextMeshType.employ02_area_fire].text = tol_fire.ToString();
            textmeshList[(int)TextMeshType.employ02_area_water].text = tol_water.ToString();
            textmeshList[(int)TextMeshType.employ02_area_thunder].text = tol_thunder.ToString();
            textmeshList[(int)TextMeshType.employ02_area_light].text = tol_light.ToString();
            textmeshList[(int)TextMeshType.employ02_area_dark].text = tol_dark.ToString();
            
            textmeshList[(int)TextMeshType.employ02_area_exp_now].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireExpValue.ToString();
            textmeshList[(int)TextMeshType.employ02_area_exp_max].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireNextExpValue.ToString();
            textmeshList[(int)TextMeshType.employ02_area_race].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCharaRace;
            textmeshList[(int)TextMeshType.employ02_area_class].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCharaClass;
            textmeshList[(int)TextMeshType.employ02_area_charaname].text = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaid).name;
            // Both the cost field and pay2 show the hireEmployCost text from d_hireCharaData. The
            // affordability check in KoyouButton_Click uses hireCharaCost from s_hireCharaDic.
            textmeshList[(int)TextMeshType.employ02_area_employcost].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireEmployCost;
            // 雇用にかかるコスト
            textmeshList[(int)TextMeshType.employ02_area_pay2].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireEmployCost;

            textmeshList[(int)TextMeshType.employ02_area_pay2].color = fontColor;
            // Shows the guild's current amount of the "R_金" resource, the same value the hire
            // check compares against the cost.
            textmeshList[(int)TextMeshType.employ02_area_paymoney2].text = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue.ToString();

            // 音声再生
            string seStr = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCharaEmployVoice;

            // The candidate's employ voice plays on every hire-mode render, including each page
            // step; an empty name plays nothing. Member-mode renders play no voice.
            if (seStr != string.Empty)
            {
                AudioManager.Instance.SeSetUp_ForGame(seStr, 0);
                AudioManager.Instance.PlaySE(0);
            }

            // レベルが50未満
            G_FontSetting fontData = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("employ02_area_level_now");
            // Same level-50 split as SetParam, using the candidate's hirelevel. The experience
            // texts set a little earlier are set again below 50 and blanked at 50 or above.
            if (hireData.hirelevel < 50)
            {
                ColorUtility.TryParseHtmlString(fontData.fontcolor, out fontColor);
                textmeshList[(int)TextMeshType.employ02_area_level_now].color = fontColor;
                textmeshList[(int)TextMeshType.employ02_area_exp_now].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireExpValue.ToString();
                textmeshList[(int)TextMeshType.employ02_area_exp_max].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireNextExpValue.ToString();
                if (uiList[(int)UIImageType.employ02_exp_slash].IsActive() == false)
                {
                    uiList[(int)UIImageType.employ02_exp_slash].SetActive(true);
                }
            }
            else
            {
                ColorUtility.TryParseHtmlString(fontData.fontcolor_off, out fontColor);
                textmeshList[(int)TextMeshType.employ02_area_level_now].color = fontColor;
                textmeshList[(int)TextMeshType.employ02_area_exp_now].text = "";
                textmeshList[(int)TextMeshType.employ02_area_exp_max].text = "";
                if (uiList[(int)UIImageType.employ02_exp_slash].IsActive() == true)
                {
                    uiList[(int)UIImageType.employ02_exp_slash].SetActive(false);
                }
            }
        }

        // 雇用ボタンクリック時の処理
        private void KoyouButton_Click()
        {
            // Lists s_hireCharaDic again and takes the entry at pageIndex, here only to get the
            // name for the dialog text.
            CharaStatus.S_HireChara s_hireChara = CharaStatusManager.Instance.s_hireCharaDic.ToList()[pageIndex].Value;
            Charactor id = DataBaseHolder_GuildMaster.Instance.GetCharactor(s_hireChara.hireCharaId);

            // A new dialog manager is created on each click. The not-enough-gold notice is created
            // through it in both branches.
            DialogManager dialogManager = new DialogManager();
            if (UserConfig.System.isShowDialog == true)
            {
                // With confirmations enabled, the hire happens only inside the Yes handler, and
                // "%c" in the message is replaced by the character name. Otherwise the same check
                // runs at once.
                dialogManager.Create("mes_hire_hire_01", null, null);
                dialogManager.ChangeMessageText("%c", id.name);
                dialogManager.SetYesButtonEvent(() =>
                {
                    // The candidate and the gold are read again when Yes is pressed, so the check
                    // uses the values current at that moment. Gold equal to the cost is enough:
                    // 500 gold against a cost of 500 hires, while 499 shows the mes_shop_buy_02
                    // notice.
                    CharaStatus.S_HireChara s_hireChara2 = CharaStatusManager.Instance.s_hireCharaDic.ToList()[pageIndex].Value;
                    int hireCost = s_hireChara2.hireCharaCost;
                    int goldValue = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;

                    if (goldValue >= hireCost)
                    {
                        KoyouEvent();
                    }
                    else
                    {
                        NoticeWindowController noticeWindowController = dialogManager.NoticeCreate("mes_shop_buy_02", null);
                    }
                });
            }
            else
            {
                // Path without a dialog: the same cost check runs, with no confirmation.
                CharaStatus.S_HireChara s_hireChara2 = CharaStatusManager.Instance.s_hireCharaDic.ToList()[pageIndex].Value;
                int hireCost = s_hireChara2.hireCharaCost;
                int goldValue = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;

                if (goldValue >= hireCost)
                {
                    KoyouEvent();
                }
                else
                {
                    NoticeWindowController noticeWindowController = dialogManager.NoticeCreate("mes_shop_buy_02", null);
                }
            }
        }

        // 解雇ボタンクリック時の処理
        private void KaikoButton_Click()
        {
            // Takes the member at pageIndex from a fresh listing of s_memberCharaDic, to name them
            // in the confirmation.
            CharaStatus.S_MemberChara s_memberChara2 = CharaStatusManager.Instance.s_memberCharaDic.ToList()[pageIndex].Value;

            Charactor characterData = DataBaseHolder_GuildMaster.Instance.GetCharactor(s_memberChara2.memberCharaId);

            DialogManager dialogManager = new DialogManager();
            if (UserConfig.System.isShowDialog == true)
            {
                // Dismissal has no resource check; pressing Yes, or having dialogs turned off,
                // leads straight to KaikoEvent. SetParam has already made the button
                // non-interactive when the guild has one member or fewer.
                dialogManager.Create("mes_hire_dismis_01", null, null);
                dialogManager.ChangeMessageText("%c", characterData.name);
                dialogManager.SetYesButtonEvent(() =>
                {
                    KaikoEvent();
                });
            }
            else
            {
                KaikoEvent();
            }
        }

        // 雇用条件を満たした場合のイベント
        private void KoyouEvent()
        {
            // The candidate is read again from the live dictionary at pageIndex and passed to
            // ClickCharaHireButton. Its id is then used for the voice lookup.
            CharaStatus.S_HireChara s_hireChara = CharaStatusManager.Instance.s_hireCharaDic.ToList()[pageIndex].Value;
            CharaStatusManager.Instance.ClickCharaHireButton(s_hireChara);

            int charaid = s_hireChara.hireCharaId;
            // 音声再生
            string seStr = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCharaHireVoice;
            // Plays hireCharaHireVoice, a different field from the voice played when the page
            // renders, and stays silent when it is empty. The back call after it leaves the screen
            // with a cross fade, so the page is not re-rendered after a hire.
            if (seStr != string.Empty)
            {
                AudioManager.Instance.SeSetUp_ForGame(seStr, 0);
                AudioManager.Instance.PlaySE(0);
            }

            // 詳細面は前のシーンに戻る
            SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Cross);
        }

        // 解雇ボタン表示条件を満たした場合のイベント
        private void KaikoEvent()
        {
            // The member is captured once, before ClickCharaDismissalButton. The event check and
            // the voice lookup after the call use this captured value rather than looking
            // pageIndex up again.
            CharaStatus.S_MemberChara s_memberChara = CharaStatusManager.Instance.s_memberCharaDic.ToList()[pageIndex].Value;
            CharaStatusManager.Instance.ClickCharaDismissalButton(s_memberChara);

            // If any guild event entry has this member's memberId as sortMemberId and
            // memberCharaId as sortCharaId, a LoadSceneParam flag is raised for the guild event
            // side to act on.
            if (GuildStatusManager.Instance.s_guildEventList.ToList().Find(x => x.Value.sortMemberId == s_memberChara.memberId && x.Value.sortCharaId == s_memberChara.memberCharaId).Value != null)
            {
                // ギルドイベントを選択しているキャラクターなら再選択させる
                LoadSceneParam.Instance.isGuildEventCharaIconUpdata = true;
            }


            // 雇用解除されたキャラのキャラID
            int charaid = s_memberChara.memberCharaId;
            // 雇用解除されたキャラのボイスを再生する
            string hireImageGroup = CharaStatusManager.Instance.d_hireCharaData[charaid].hireImageGroup;
            // The dismissal voice is found through the character's hireImageGroup in the hire data
            // and the vo_dismiss field of that image group record; an empty value plays nothing.
            ImageGroup texture = DataBaseHolder_GuildMaster.Instance.GetImageGroup(hireImageGroup);
            string seStr = texture.vo_dismiss;
            if (seStr != string.Empty)
            {
                AudioManager.Instance.SeSetUp_ForGame(seStr, 0);
                AudioManager.Instance.PlaySE(0);
            }

            // 詳細面は前のシーンに戻る
            SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Cross);
        }

        // 雇用不可能な場合、次に飛ぶ

        private void CheckNotEmploymentPage(bool flag)
        {
            // Steps from pageIndex in the direction given by flag (true for forward, false for
            // backward) over the hire entries, wrapping at both ends. It stops at the first
            // candidate whose hireCharaId appears in no s_employment entry, and that index becomes
            // pageIndex.
            int setpageIndex = pageIndex;

            if (flag == true)
            {
                setpageIndex++;
            }
            else
            {
                setpageIndex--;
            }

            // The walk also stops when it comes back to the starting pageIndex, so it ends after
            // at most one full lap. If every other candidate is already employed, pageIndex is
            // left unchanged.
            while (true)
            {

                // ページ数の最大値を超える又は、0以下になった場合
                if (setpageIndex > CharaStatusManager.Instance.s_hireCharaDic.Count - 1)
                {
                    // Example with 4 candidates: moving forward from index 3 gives 4, which wraps
                    // to 0; moving backward from 0 gives -1, which wraps to 3.
                    setpageIndex = 0;
                }
                else if (setpageIndex < 0)
                {
                    setpageIndex = CharaStatusManager.Instance.s_hireCharaDic.Count - 1;
                }

                // ぐるぐる回って同じページになったら抜ける
                if (setpageIndex == pageIndex)
                {
                    break;
                }

                // 配置
                var empData = CharaStatusManager.Instance.s_employment;
                // flg counts the s_employment entries that hold this candidate's id. Any count
                // above 0 means the candidate is skipped and the walk continues.
                int flg = 0;
                foreach (var emp in empData)
                {
                    if (emp.empolyCharaId == hireCharaList[setpageIndex].Value.hireCharaId)
                    {
                        flg++;
                    }
                }

                // 雇用されていないキャラだったら
                if(flg == 0)
                {
                    pageIndex = setpageIndex;
                    break;
                }

                if (flag == true)
                {
                    setpageIndex++;
                }
                else
                {
                    setpageIndex--;
                }
            }
        }

        // 派遣中の場合、雇用も解雇も出来ないのでチェックする
        private void CheckNotDispatchPage(bool flag)
        {
            // The same wrapping walk over member entries. It skips members whose isDispatch or
            // dismissFlag is 1, and stops at the first member with neither flag set, or back at
            // the start index after a full lap.
            int setpageIndex = pageIndex;

            if (flag == true)
            {
                setpageIndex++;
            }
            else
            {
                setpageIndex--;
            }

            while (true)
            {

                // ページ数の最大値を超える又は、0以下になった場合
                if (setpageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                {
                    setpageIndex = 0;
                }
                else if (setpageIndex < 0)
                {
                    setpageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
                }

                // ぐるぐる回って同じページになったら抜ける
                if (setpageIndex == pageIndex)
                {
                    break;
                }

                // Flags are read through the composite member key built from the snapshot entry,
                // so the snapshot and the live dictionary must hold the same members.
                int memberId = memberCharaList[setpageIndex].Value.memberId;
                int charaId = memberCharaList[setpageIndex].Value.memberCharaId;
                string charakey = memberId.ToString() + charaId.ToString();

                int isDismisFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;
                int isDispatch = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;

                if (isDispatch == 1)
                {
                    if (setpageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                    {
                        setpageIndex = 0;
                    }
                    else if(setpageIndex < 0)
                    {
                        setpageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
                    }
                }
                else if (isDismisFlag == 1)
                {
                    if (setpageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                    {
                        setpageIndex = 0;
                    }
                    else if (setpageIndex < 0)
                    {
                        setpageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
                    }
                }
                else
                {
                    pageIndex = setpageIndex;
                    break;
                }

                if(flag == true)
                {
                    setpageIndex++;
                }
                else
                {
                    setpageIndex--;
                }
            }
        }

        // 解雇不可能な場合、次に飛ぶ
        
        // フラグ分けしてるので個別でチェック
        private void CheckNotDismissPage(bool flag)
        {
            // Tests the flags in the opposite order to CheckNotDispatchPage, but a member is still
            // skipped when either dismissFlag or isDispatch is 1. Both walks therefore stop at the
            // same kind of member.
            int setpageIndex = pageIndex;

            if(flag == true)
            {
                setpageIndex++;
            }
            else
            {
                setpageIndex--;
            }

            while (true)
            {

                // ページ数の最大値を超える又は、0以下になった場合
                if (setpageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                {
                    setpageIndex = 0;
                }
                else if (setpageIndex < 0)
                {
                    setpageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
                }

                // ぐるぐる回って同じページになったら抜ける
                if (setpageIndex == pageIndex)
                {
                    break;
                }

                int memberId = memberCharaList[setpageIndex].Value.memberId;
                int charaId = memberCharaList[setpageIndex].Value.memberCharaId;
                string charakey = memberId.ToString() + charaId.ToString();


                int isDismisFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;
                int isDispatch = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;

                if (isDismisFlag == 1)
                {
                    if (setpageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                    {
                        setpageIndex = 0;
                    }
                }
                else if (isDispatch == 1)
                {
                    if(setpageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                    {
                        setpageIndex = 0;
                    }
                }
                else
                {
                    pageIndex = setpageIndex;
                    break;
                }

                if (flag == true)
                {
                    setpageIndex++;
                }
                else
                {
                    setpageIndex--;
                }
            }
        }


        // 次のキャラクターを表示
        private void AddPage(DetailWindowCommon detailWindow)
        {
            // Advances one entry with wrap-around, then lets the check helpers skip entries that
            // cannot be acted on before re-rendering. The helpers start stepping from the already
            // advanced index.
            pageIndex++;

            if (LoadSceneParam.Instance.isEmployKoyou == true)
            {
                // Wraps past the last candidate back to 0; with 5 candidates, index 5 becomes 0.
                if (pageIndex > CharaStatusManager.Instance.s_hireCharaDic.Count - 1)
                {
                    pageIndex = 0;
                }

                // 次のページのキャラが雇用済みか
                var empData = CharaStatusManager.Instance.s_employment;
                // The walk runs only when the candidate landed on is already employed; otherwise
                // that candidate is shown as it is.
                bool empCheck = false;

                foreach(var emp in empData)
                {
                    if(emp.empolyCharaId == hireCharaList[pageIndex].Value.hireCharaId)
                    {
                        empCheck = true;
                    }
                }


                if (empCheck == true)
                {
                    CheckNotEmploymentPage(true);
                }
                // Renders whatever pageIndex ends on. If the walk found no other candidate, that
                // is the employed candidate it started from.
                SetParam_Koyou(hireCharaList[pageIndex].Value.hireCharaId);
            }
            else
            {
                if (pageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
                {
                    pageIndex = 0;
                }

                int charaId = memberCharaList[pageIndex].Value.memberCharaId;
                int memberId = memberCharaList[pageIndex].Value.memberId;
                string charakey = memberId.ToString() + charaId.ToString();

                // Both flags are read from the member landed on, before either walk runs. When
                // both are 1, both walks run, and the second starts from wherever the first left
                // pageIndex.
                int isDispatch = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;
                // 解雇するか
                int isDismisFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;
                if (isDispatch == 1)
                {
                    CheckNotDispatchPage(true);
                }

                if (isDismisFlag == 1)
                {
                    CheckNotDismissPage(true);
                }

                // SetParam reads pageIndex again, so it shows the member chosen by the walks.
                SetParam(detailWindow);
            }
        }

        // 前のキャラクターを表示
        private void SubPage(DetailWindowCommon detailWindow)
        {
            // Mirror of AddPage that steps backward. It wraps below 0 to the last index of the
            // active dictionary, so 0 becomes Count - 1, and passes false to the helpers so they
            // keep walking backward.
            pageIndex--;

            if (LoadSceneParam.Instance.isEmployKoyou == true)
            {
                if (pageIndex < 0)
                {
                    pageIndex = CharaStatusManager.Instance.s_hireCharaDic.Count - 1;
                }

                // 前のページのキャラが雇用済みか
                var empData = CharaStatusManager.Instance.s_employment;
                bool empCheck = false;

                foreach (var emp in empData)
                {
                    if (emp.empolyCharaId == hireCharaList[pageIndex].Value.hireCharaId)
                    {
                        empCheck = true;
                    }
                }

                if (empCheck == true)
                {
                    CheckNotEmploymentPage(false);
                }

                SetParam_Koyou(hireCharaList[pageIndex].Value.hireCharaId);
            }
            else
            {
                if (pageIndex < 0)
                {
                    pageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
                }

                int charaId = memberCharaList[pageIndex].Value.memberCharaId;
                int memberId = memberCharaList[pageIndex].Value.memberId;
                string charakey = memberId.ToString() + charaId.ToString();

                int isDispatch = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;
                // 解雇するか
                int isDismisFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;
                if (isDispatch == 1)
                {
                    CheckNotDispatchPage(false);
                }
                if (isDismisFlag == 1)
                {
                    CheckNotDismissPage(false);
                }

                SetParam(detailWindow);
            }
        }
    }
}
