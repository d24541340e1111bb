/*
 * Fills a character status panel from CharaStatusManager data in two modes. SetParam shows a held
 * character found under a joined id key, and SetParamHire shows a character offered for hire.
 * Initialize must run first: it places the two skill areas at coordinates from the G_Uigis table
 * and builds textmeshList by matching each child of "Text" to a TextMeshType name. Both setters
 * write values into that list by enum index and create skill icons under the two skill area
 * children. The employ cost text is visible only in hire mode.
 */
using System.Collections.Generic;
using Ease = DG.Tweening.Ease;
using Random = UnityEngine.Random;
using TMPro;
using System;
using UnityEngine;
using CaltaDex;

namespace GuildMaster
{
    public class EmployStatusUI : UIBaseObjectController
    {
        /// <summary>
        /// Initialize reassigns both fields from the child objects of the same names, so values set
        /// in the inspector are replaced.
        /// </summary>
        public UIBaseObjectController employ_area_combskill;
        public UIBaseObjectController employ_area_advskill;

        /// <summary>
        /// Only Initialize fills this list, in TextMeshType order, so entry i is the text named by
        /// enum value i; the setters rely on that order when they index it with (int) casts.
        /// </summary>
        List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Each member name must match a child object under "Text" and a key used by UISetupFromDB.
        /// The declaration order sets list indexes 0 to 19, so a new member added at the end leaves
        /// every existing index unchanged.
        /// </summary>
        enum TextMeshType
        {
            employ_area_charaname,
            employ_area_hp_now,
            employ_area_hp_max,
            employ_area_sp_now,
            employ_area_sp_max,
            employ_area_atk_max,
            employ_area_def_max,
            employ_area_spd_max,
            employ_area_res_max,
            employ_area_prs_max,
            employ_area_mrs_max,
            employ_area_fire_max,
            employ_area_water_max,
            employ_area_thunder_max,
            employ_area_light_max,
            employ_area_dark_max,
            employ_area_exp_now,
            employ_area_exp_max,//17
            employ_area_level_now,//18
            employ_area_employcost,//19



        }

        public void Initialize()
        {
            employ_area_advskill = FindChild(gameObject, "employ_area_advskill").GetComponent<UIBaseObjectController>();
            employ_area_combskill = FindChild(gameObject, "employ_area_combskill").GetComponent<UIBaseObjectController>();

            // Both skill areas are moved to disp_x and disp_y from G_Uigis. The adventure skill
            // area is looked up under the key "employ_area_adventureskill", not under its child
            // name.
            FindChild(gameObject, "employ_area_combskill").GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_combskill").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_combskill").disp_y);
            FindChild(gameObject, "employ_area_advskill").GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_adventureskill").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_adventureskill").disp_y);

            Transform txt = FindChild(this.gameObject, "Text");

            // Runs once per child of "Text" and looks up child i by the Enum.GetName of value i,
            // so children are matched by name, not by sibling order. The child count must not
            // exceed the 20 members of TextMeshType.
            for (int i = 0; i < txt.childCount; i++)
            {
                this.textmeshList.Add(FindChild(txt.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                // Each text is styled from the database row that has the same enum name, right
                // after it is added at index i.
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.textmeshList[i], Enum.GetName(typeof(TextMeshType), i));
            }
        }

        /// <summary>
        /// The key joins the decimal strings of id and charaid; for example, id 3 and charaid 12
        /// give "312". Only s_memberCharaDic is checked. s_statusChangeValueDic, s_damageStatus and
        /// s_equipCombatSkill are read through the indexer and must hold the same key, or a
        /// KeyNotFoundException is thrown.
        /// </summary>
        public void SetParam(int id, int charaid)
        {
            // The cost text is hidden before the key check, so it stays hidden even when the
            // method returns early; the other texts then keep whatever they showed before.
            textmeshList[(int)TextMeshType.employ_area_employcost].gameObject.SetActive(false);
            string uniqueid = id.ToString() + charaid.ToString();


            if (!CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(uniqueid))
            {
                return;
            }

            int nowLevel = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowLevel;



            // Max HP and SP are the base now-values plus the ext bonus, and the current values
            // subtract the stored damage from that max. For example, nowHpValue 100, extHpValue 20
            // and damageHpValue 30 give maxHp 120 and nowHp 90.
            int maxHp = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowHpValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extHpValue;
            int maxSp = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowSpValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extSpValue;
            int nowHp = maxHp - CharaStatusManager.Instance.s_damageStatus[uniqueid].damageHpValue;
            int nowSp = maxSp - CharaStatusManager.Instance.s_damageStatus[uniqueid].damageSpValue;
            int atk = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowAtkValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extAtkValue;
            int def = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowDefValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extDefValue;
            int spd = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowSpdValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extSpdValue;
            int tolres = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowResValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extResValue;
            int tolprs = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowPreValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extPreValue;
            int tolmrs = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowMrsValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extMrsValue;
            int tolfire = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowFireValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extFireValue;
            int tolwater = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowWaterValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extWaterValue;
            int tolthunder = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowThunderValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extThunderValue;
            int tollight = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowLightValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extLightValue;
            int toldark = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowDarkValue + CharaStatusManager.Instance.s_statusChangeValueDic[uniqueid].extDarkValue;

            // Current HP and SP are held between 0 and the max. Damage 150 on maxHp 120 gives -30,
            // which is shown as 0; a negative damage that lifts nowHp above 120 is shown as 120.
            // The max values themselves are not limited.
            if (maxHp <= nowHp)
            {
                nowHp = maxHp;
            }
            else if (nowHp <= 0)
            {
                nowHp = 0;
            }

            if (maxSp <= nowSp)
            {
                nowSp = maxSp;
            }
            else if (nowSp <= 0)
            {
                nowSp = 0;
            }

            // Each combat stat and tolerance is held between 0 and 999 by two separate checks. For
            // example, nowAtkValue 950 plus extAtkValue 80 gives 1030, which is shown as 999, and
            // a total of -5 is shown as 0.
            if (atk >= 999)
            {
                atk = 999;
            }
            if (atk <= 0)
            {
                atk = 0;
            }

            if (def >= 999)
            {
                def = 999;
            }
            if (def <= 0)
            {
                def = 0;
            }

            if (spd >= 999)
            {
                spd = 999;
            }
            if (spd <= 0)
            {
                spd = 0;
            }

            if (tolres >= 999)
            {
                tolres = 999;
            }
            if (tolres <= 0)
            {
                tolres = 0;
            }

            if (tolprs >= 999)
            {
                tolprs = 999;
            }
            if (tolprs <= 0)
            {
                tolprs = 0;
            }

            if (tolmrs >= 999)
            {
                tolmrs = 999;
            }
            if (tolmrs <= 0)
            {
                tolmrs = 0;
            }

            if (tolfire >= 999)
            {
                tolfire = 999;
            }
            if (tolfire <= 0)
            {
                tolfire = 0;
            }

            if (tolwater >= 999)
            {
                tolwater = 999;
            }
            if (tolwater <= 0)
            {
                tolwater = 0;
            }

            if (tolthunder >= 999)
            {
                tolthunder = 999;
            }
            if (tolthunder <= 0)
            {
                tolthunder = 0;
            }

            if (tollight >= 999)
            {
                tollight = 999;
            }
            if (tollight <= 0)
            {
                tollight = 0;
            }

            if (toldark >= 999)
            {
                toldark = 999;
            }
            if (toldark <= 0)
            {
                toldark = 0;
            }


            textmeshList[(int)TextMeshType.employ_area_level_now].text = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowLevel.ToString();



            textmeshList[(int)TextMeshType.employ_area_hp_max].text = maxHp.ToString();
            textmeshList[(int)TextMeshType.employ_area_sp_max].text = maxSp.ToString();

            textmeshList[(int)TextMeshType.employ_area_hp_now].text = nowHp.ToString();
            textmeshList[(int)TextMeshType.employ_area_sp_now].text = nowSp.ToString();

            textmeshList[(int)TextMeshType.employ_area_charaname].text = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaid).name;

            textmeshList[(int)TextMeshType.employ_area_atk_max].text = atk.ToString();
            textmeshList[(int)TextMeshType.employ_area_def_max].text = def.ToString();
            textmeshList[(int)TextMeshType.employ_area_spd_max].text = spd.ToString();
            textmeshList[(int)TextMeshType.employ_area_res_max].text = tolres.ToString();
            textmeshList[(int)TextMeshType.employ_area_prs_max].text = tolprs.ToString();
            textmeshList[(int)TextMeshType.employ_area_mrs_max].text = tolmrs.ToString();
            textmeshList[(int)TextMeshType.employ_area_fire_max].text = tolfire.ToString();
            textmeshList[(int)TextMeshType.employ_area_water_max].text = tolwater.ToString();
            textmeshList[(int)TextMeshType.employ_area_thunder_max].text = tolthunder.ToString();
            textmeshList[(int)TextMeshType.employ_area_light_max].text = tollight.ToString();
            textmeshList[(int)TextMeshType.employ_area_dark_max].text = toldark.ToString();

            G_FontSetting FontSetting;

            // The level text color comes from the font setting keyed "employ_area_level_now":
            // fontcolor below level 50 and fontcolor_off from level 50 upward.
            FontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("employ_area_level_now");


            Color color = new Color();

            // Below level 50 the exp texts show nowExpValue and nextExpValue; at level 50 or above
            // both are emptied. So a level 49 character shows exp and a level 50 character shows
            // none.
            if (nowLevel < 50)
            {
                ColorUtility.TryParseHtmlString(FontSetting.fontcolor, out color);
                textmeshList[(int)TextMeshType.employ_area_level_now].color = color;
                textmeshList[(int)TextMeshType.employ_area_exp_now].text = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nowExpValue.ToString();
                textmeshList[(int)TextMeshType.employ_area_exp_max].text = CharaStatusManager.Instance.s_memberCharaDic[uniqueid].nextExpValue.ToString();
            }
            else
            {
                ColorUtility.TryParseHtmlString(FontSetting.fontcolor_off, out color);
                textmeshList[(int)TextMeshType.employ_area_level_now].color = color;
                textmeshList[(int)TextMeshType.employ_area_exp_now].text = string.Empty;
                textmeshList[(int)TextMeshType.employ_area_exp_max].text = string.Empty;
            }
            int index = 0;
            // index counts the combat icons from 0 and decides which equipped level each icon
            // receives.
            foreach (
               var icon in
               CharaStatusManager.Instance.GetCombatSkillIcon(uniqueid, true)
               )
            {
                // The first five icons take combatSkillLevel1 to combatSkillLevel5 in order, and
                // any sixth or later icon keeps -1. The level is passed together with the name
                // "employ_area_combskill_level".
                int levelnum = -1;
                if (index == 0)
                {
                    levelnum = CharaStatusManager.Instance.s_equipCombatSkill[uniqueid].combatSkillLevel1;
                }
                else if (index == 1)
                {
                    levelnum = CharaStatusManager.Instance.s_equipCombatSkill[uniqueid].combatSkillLevel2;
                }
                else if (index == 2)
                {
                    levelnum = CharaStatusManager.Instance.s_equipCombatSkill[uniqueid].combatSkillLevel3;
                }
                else if (index == 3)
                {
                    levelnum = CharaStatusManager.Instance.s_equipCombatSkill[uniqueid].combatSkillLevel4;
                }
                else if (index == 4)
                {
                    levelnum = CharaStatusManager.Instance.s_equipCombatSkill[uniqueid].combatSkillLevel5;
                }

                // Each icon is created under the area found with transform.Find and named by the
                // icon value as a string. That area must therefore be a direct child of this
                // object.
                var CombatSkillIcon = UIManager.Create<IconSkill>(transform.Find("employ_area_combskill").gameObject, icon + "", "", false);
                CombatSkillIcon.Initialize("icon/", "common/", icon, "", "employ_area_combskill_level", levelnum, index);
                index += 1;
            }

            index = 0;
            // Adventure skill icons go under "employ_area_advskill" with level -1 and no level
            // text name, so this method gives them no level value.
            foreach (
               var icon in
               CharaStatusManager.Instance.GetAdventureSkillIcon(uniqueid, true))
            {
                var AdventureSkillIcon = UIManager.Create<IconSkill>(transform.Find("employ_area_advskill").gameObject, icon + "", "", false);
                AdventureSkillIcon.Initialize("icon/", "common/", icon, "", "", -1, index);
                index += 1;
            }

        }

        //ここから雇用可能なキャラクターのステータス





        public void SetParamHire(int charaid)
        {
            // Shows a character offered for hire, keyed by charaid alone. The cost text is made
            // visible first, even when the key check then returns. The check is made on
            // d_hireCharaData, while s_hireCharaDic is also read with the same key.
            textmeshList[(int)TextMeshType.employ_area_employcost].gameObject.SetActive(true);
            if (!CharaStatusManager.Instance.d_hireCharaData.ContainsKey(charaid))
            {
                return;
            }

            ItemData wideapID = null;
            ItemData armorID = null;
            ItemData acce1ID = null;
            ItemData acce2ID = null;
            // Each equipment slot with a nonzero item id is turned into ItemData by taking the
            // item's definename and appending "1"; for example, a definename "ABC" looks up
            // "ABC1". An id of 0 leaves the slot null, and it adds nothing.
            CharaStatus.S_HireChara hirechara = CharaStatusManager.Instance.s_hireCharaDic[charaid];
            if (hirechara.hireEquipWeapon != 0)
            {
                string weapondefine = DataBaseHolder_GuildMaster.Instance.GetItem(hirechara.hireEquipWeapon).definename;
                wideapID = DataBaseHolder_GuildMaster.Instance.GetItemData(weapondefine + "1");
            }
            if (hirechara.hireEquipArmor != 0)
            {
                string armordefine = DataBaseHolder_GuildMaster.Instance.GetItem(hirechara.hireEquipArmor).definename;
                armorID = DataBaseHolder_GuildMaster.Instance.GetItemData(armordefine + "1");
            }
            if (hirechara.hireEquipAccessory1 != 0)
            {
                string acce1define = DataBaseHolder_GuildMaster.Instance.GetItem(hirechara.hireEquipAccessory1).definename;
                acce1ID = DataBaseHolder_GuildMaster.Instance.GetItemData(acce1define + "1");
            }

            if (hirechara.hireEquipAccessory2 != 0)
            {
                string acce2define = DataBaseHolder_GuildMaster.Instance.GetItem(hirechara.hireEquipAccessory2).definename;
                acce2ID = DataBaseHolder_GuildMaster.Instance.GetItemData(acce2define + "1");
            }



            // Totals start at 0, so the weapon block's plain assignments give the same result as
            // the += used for the armor and accessory blocks.
            int maxHp = 0;
            int maxSp = 0;
            int atk = 0;
            int def = 0;
            int spd = 0;
            int tolres = 0;
            int tolprs = 0;
            int tolmrs = 0;
            int tolfire = 0;
            int tolwater = 0;
            int tolthunder = 0;
            int tollight = 0;
            int toldark = 0;
            //武器

            if (wideapID != null)
            {
                maxHp = wideapID.hp_max;
                maxSp = wideapID.sp_max;
                atk = wideapID.atk;
                def = wideapID.def;
                spd = wideapID.spd;
                tolres = wideapID.tol_res;
                tolprs = wideapID.tol_prs;
                tolmrs = wideapID.tol_mrs;
                tolfire = wideapID.tol_fire;
                tolwater = wideapID.tol_water;
                tolthunder = wideapID.tol_thunder;
                tollight = wideapID.tol_light;
                toldark = wideapID.tol_dark;
            }

            //防具

            if (armorID != null)
            {
                maxHp += armorID.hp_max;
                maxSp += armorID.sp_max;
                atk += armorID.atk;
                def += armorID.def;
                spd += armorID.spd;
                tolres += armorID.tol_res;
                tolprs += armorID.tol_prs;
                tolmrs += armorID.tol_mrs;
                tolfire += armorID.tol_fire;
                tolwater += armorID.tol_water;
                tolthunder += armorID.tol_thunder;
                tollight += armorID.tol_light;
                toldark += armorID.tol_dark;
            }

            if (acce1ID != null)
            {
                maxHp += acce1ID.hp_max;
                maxSp += acce1ID.sp_max;
                atk += acce1ID.atk;
                def += acce1ID.def;
                spd += acce1ID.spd;
                tolres += acce1ID.tol_res;
                tolprs += acce1ID.tol_prs;
                tolmrs += acce1ID.tol_mrs;
                tolfire += acce1ID.tol_fire;
                tolwater += acce1ID.tol_water;
                tolthunder += acce1ID.tol_thunder;
                tollight += acce1ID.tol_light;
                toldark += acce1ID.tol_dark;
            }

            if (acce2ID != null)
            {
                maxHp += acce2ID.hp_max;
                maxSp += acce2ID.sp_max;
                atk += acce2ID.atk;
                def += acce2ID.def;
                spd += acce2ID.spd;
                tolres += acce2ID.tol_res;
                tolprs += acce2ID.tol_prs;
                tolmrs += acce2ID.tol_mrs;
                tolfire += acce2ID.tol_fire;
                tolwater += acce2ID.tol_water;
                tolthunder += acce2ID.tol_thunder;
                tollight += acce2ID.tol_light;
                toldark += acce2ID.tol_dark;
            }

            // The hire base values are added last. For example, hireAtkValue 40, weapon atk 15 and
            // armor atk 5 give atk 60. Unlike SetParam, no total here is held between 0 and 999.
            maxHp = CharaStatusManager.Instance.d_hireCharaData[charaid].hireHpValue + maxHp;
            maxSp = CharaStatusManager.Instance.d_hireCharaData[charaid].hireSpValue + maxSp;
            atk = CharaStatusManager.Instance.d_hireCharaData[charaid].hireAtkValue + atk;
            def = CharaStatusManager.Instance.d_hireCharaData[charaid].hireDefValue + def;
            spd = CharaStatusManager.Instance.d_hireCharaData[charaid].hireSpdValue + spd;
            tolres = CharaStatusManager.Instance.d_hireCharaData[charaid].hireResValue + tolres;
            tolprs = CharaStatusManager.Instance.d_hireCharaData[charaid].hirePreValue + tolprs;
            tolmrs = CharaStatusManager.Instance.d_hireCharaData[charaid].hireMrsValue + tolmrs;
            tolfire = CharaStatusManager.Instance.d_hireCharaData[charaid].hireFireValue + tolfire;
            tolwater = CharaStatusManager.Instance.d_hireCharaData[charaid].hireWaterValue + tolwater;
            tolthunder = CharaStatusManager.Instance.d_hireCharaData[charaid].hireThunderValue + tolthunder;
            tollight = CharaStatusManager.Instance.d_hireCharaData[charaid].hireLightValue + tollight;
            toldark = CharaStatusManager.Instance.d_hireCharaData[charaid].hireDarkValue + toldark;

            textmeshList[(int)TextMeshType.employ_area_level_now].text = CharaStatusManager.Instance.s_hireCharaDic[charaid].hireCharaLevel.ToString();

            textmeshList[(int)TextMeshType.employ_area_hp_max].text = maxHp.ToString();
            textmeshList[(int)TextMeshType.employ_area_sp_max].text = maxSp.ToString();

            // Current HP and SP are shown equal to the computed max, because no damage is read in
            // this mode.
            textmeshList[(int)TextMeshType.employ_area_hp_now].text = maxHp.ToString();
            textmeshList[(int)TextMeshType.employ_area_sp_now].text = maxSp.ToString();

            textmeshList[(int)TextMeshType.employ_area_charaname].text = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaid).name;

            textmeshList[(int)TextMeshType.employ_area_atk_max].text = atk.ToString();
            textmeshList[(int)TextMeshType.employ_area_def_max].text = def.ToString();
            textmeshList[(int)TextMeshType.employ_area_spd_max].text = spd.ToString();
            textmeshList[(int)TextMeshType.employ_area_res_max].text = tolres.ToString();
            textmeshList[(int)TextMeshType.employ_area_prs_max].text = tolprs.ToString();
            textmeshList[(int)TextMeshType.employ_area_mrs_max].text = tolmrs.ToString();
            textmeshList[(int)TextMeshType.employ_area_fire_max].text = tolfire.ToString();
            textmeshList[(int)TextMeshType.employ_area_water_max].text = tolwater.ToString();
            textmeshList[(int)TextMeshType.employ_area_thunder_max].text = tolthunder.ToString();
            textmeshList[(int)TextMeshType.employ_area_light_max].text = tollight.ToString();
            textmeshList[(int)TextMeshType.employ_area_dark_max].text = toldark.ToString();

            // The exp texts are always filled here, with no level 50 check and no color change.
            // The level text therefore keeps the color it had before.
            textmeshList[(int)TextMeshType.employ_area_exp_now].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireExpValue.ToString();
            textmeshList[(int)TextMeshType.employ_area_exp_max].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireNextExpValue.ToString();

            // hireEmployCost is assigned to the text directly, so it is already a string, unlike
            // the other values, which go through ToString.
            textmeshList[(int)TextMeshType.employ_area_employcost].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireEmployCost;

            int index = 0;
            // Hire combat skill icons get level -1 and no level text name, unlike those in
            // SetParam, which carry the equipped levels.
            foreach (var icon in CharaStatusManager.Instance.GetCombatSkillIcon_Hire(charaid, true))
            {
                var CombatSkillIcon = UIManager.Create<IconSkill>(transform.Find("employ_area_combskill").gameObject, icon + "", "", false);
                CombatSkillIcon.Initialize("icon/", "common/", icon, "", "", -1, index);
                index += 1;
            }

            index = 0;
            // Adventure icons follow the same pattern as in SetParam and are indexed from 0 under
            // "employ_area_advskill".
            foreach (
               var icon in
               CharaStatusManager.Instance.GetAdventureSkillIcon_Hire(charaid, true))
            {
                var AdventureSkillIcon = UIManager.Create<IconSkill>(transform.Find("employ_area_advskill").gameObject, icon + "", "", false);
                AdventureSkillIcon.Initialize("icon/", "common/", icon, "", "", -1, index);
                index += 1;
            }
        }
    }
}
