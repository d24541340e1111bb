/*
 * Fills the hover status panel of the roster screen with one member's name, level, HP, SP, six
 * combat stats, five element values, experience, and combat and adventure skill icons. Each stat
 * figure is the member's base value plus its status-change bonus, clamped for display; HP and SP
 * also subtract stored damage. Initialize binds text fields by name to TextMeshType and positions
 * both skill rows from DB rows, and it must run before SetParam. SetParam only adds skill icons.
 * AdventurerCharaList destroys the children of the two public skill areas when the hover ends.
 */
namespace GuildMaster
{
    using CaltaDex;
    using CaltaDex.UI;
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class AdventurerStatusUI : UIBaseObjectController
    {
        private const string LastDirectory = "adventure/";
        /// <summary>
        /// Containers that SetParam fills with skill icons. AdventurerCharaList destroys their
        /// children when a hover ends.
        /// </summary>
        public UIBaseObjectController adv_area_combskill;
        public UIBaseObjectController adv_area_advskill;
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Text field i is found by the TextMeshType name of value i and styled from the DB row of
        /// that name, so textmeshList indexes equal enum values.
        /// </summary>
        public void Initialize()
        {
            this.adv_area_advskill = base.FindChild(base.gameObject, "adv_area_advskill").GetComponent<UIBaseObjectController>();
            this.adv_area_combskill = base.FindChild(base.gameObject, "adv_area_combskill").GetComponent<UIBaseObjectController>();
            Transform transform = base.FindChild(base.gameObject, "Text");
            for (int i = 0; i < transform.childCount; i++)
            {
                this.textmeshList.Add(base.FindChild(transform.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.textmeshList[i], Enum.GetName(typeof(TextMeshType), i));
            }
            // Each skill row takes its position from one DB row and its HorizontalLayoutGroup
            // spacing from the initial_value of a second row. For example, adv_area_combskill
            // gives the position and adv_area_nowcombskill the spacing.
            base.FindChild(base.gameObject, "adv_area_combskill").GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_combskill").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_combskill").disp_y);
            base.FindChild(base.gameObject, "adv_area_combskill").GetComponent<HorizontalLayoutGroup>().spacing = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_nowcombskill").initial_value;
            base.FindChild(base.gameObject, "adv_area_advskill").GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_adventureskill").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_adventureskill").disp_y);
            base.FindChild(base.gameObject, "adv_area_advskill").GetComponent<HorizontalLayoutGroup>().spacing = DataBaseHolder_GuildMaster.Instance.GetGUigis("adv_area_nowadvskill").initial_value;
        }

        /// <summary>
        /// The member key is id followed by charaid; for example, id 3 and charaid 12 give "312".
        /// An unknown key leaves every field as it was. A known key must also exist in the
        /// status-change and damage dictionaries, and in the equipped combat skill dictionary when
        /// the member has combat skill icons, because these are read with the indexer.
        /// </summary>
        public void SetParam(int id, int charaid)
        {
            string key = id.ToString() + charaid.ToString();
            if (CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(key))
            {
                int nowLevel = CharaStatusManager.Instance.s_memberCharaDic[key].nowLevel;
                this.textmeshList[(int)TextMeshType.adv_area_charaname].text = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaid).name;
                this.textmeshList[(int)TextMeshType.adv_area_level_now].text = nowLevel.ToString();
                // Maximum HP and SP are the base value plus the bonus from s_statusChangeValueDic;
                // for example, 100 base and 20 bonus give 120.
                int maxHp = CharaStatusManager.Instance.s_memberCharaDic[key].nowHpValue + CharaStatusManager.Instance.s_statusChangeValueDic[key].extHpValue;
                this.textmeshList[(int)TextMeshType.adv_area_hp_max].text = maxHp.ToString();
                int maxSp = CharaStatusManager.Instance.s_memberCharaDic[key].nowSpValue + CharaStatusManager.Instance.s_statusChangeValueDic[key].extSpValue;
                this.textmeshList[(int)TextMeshType.adv_area_sp_max].text = maxSp.ToString();
                // Current values subtract stored damage and are clamped to the range 0 through the
                // maximum. With a maximum of 120, 150 damage gives -30 and shows 0, and -10 damage
                // gives 130 and shows 120.
                int nowHp = maxHp - CharaStatusManager.Instance.s_damageStatus[key].damageHpValue;
                int nowSp = maxSp - CharaStatusManager.Instance.s_damageStatus[key].damageSpValue;
                if (nowHp >= maxHp)
                {
                    nowHp = maxHp;
                }
                else if (nowHp <= 0)
                {
                    nowHp = 0;
                }
                if (nowSp >= maxSp)
                {
                    nowSp = maxSp;
                }
                else if (nowSp <= 0)
                {
                    nowSp = 0;
                }
                this.textmeshList[(int)TextMeshType.adv_area_hp_now].text = nowHp.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_sp_now].text = nowSp.ToString();
                // Each stat and element value starts from the bonus and then adds the base value.
                CharaStatus.S_StatusChangeValue changeValue = CharaStatusManager.Instance.s_statusChangeValueDic[key];
                int atk = changeValue.extAtkValue;
                int def = changeValue.extDefValue;
                int spd = changeValue.extSpdValue;
                int res = changeValue.extResValue;
                int prs = changeValue.extPreValue;
                int mrs = changeValue.extMrsValue;
                int fire = changeValue.extFireValue;
                int water = changeValue.extWaterValue;
                int thunder = changeValue.extThunderValue;
                int light = changeValue.extLightValue;
                int dark = changeValue.extDarkValue;
                atk += CharaStatusManager.Instance.s_memberCharaDic[key].nowAtkValue;
                def += CharaStatusManager.Instance.s_memberCharaDic[key].nowDefValue;
                spd += CharaStatusManager.Instance.s_memberCharaDic[key].nowSpdValue;
                res += CharaStatusManager.Instance.s_memberCharaDic[key].nowResValue;
                prs += CharaStatusManager.Instance.s_memberCharaDic[key].nowPreValue;
                mrs += CharaStatusManager.Instance.s_memberCharaDic[key].nowMrsValue;
                fire += CharaStatusManager.Instance.s_memberCharaDic[key].nowFireValue;
                water += CharaStatusManager.Instance.s_memberCharaDic[key].nowWaterValue;
                thunder += CharaStatusManager.Instance.s_memberCharaDic[key].nowThunderValue;
                light += CharaStatusManager.Instance.s_memberCharaDic[key].nowLightValue;
                dark += CharaStatusManager.Instance.s_memberCharaDic[key].nowDarkValue;
                // Every total is clamped to 0 through 999 (0x3e7) before it is shown. For example,
                // 950 base plus an 80 bonus shows 999, and 10 base with a -30 bonus shows 0.
                if (atk > 0x3e7)
                {
                    atk = 0x3e7;
                }
                if (atk < 0)
                {
                    atk = 0;
                }
                if (def > 0x3e7)
                {
                    def = 0x3e7;
                }
                if (def < 0)
                {
                    def = 0;
                }
                if (spd > 0x3e7)
                {
                    spd = 0x3e7;
                }
                if (spd < 0)
                {
                    spd = 0;
                }
                if (res > 0x3e7)
                {
                    res = 0x3e7;
                }
                if (res < 0)
                {
                    res = 0;
                }
                if (prs > 0x3e7)
                {
                    prs = 0x3e7;
                }
                if (prs < 0)
                {
                    prs = 0;
                }
                if (mrs > 0x3e7)
                {
                    mrs = 0x3e7;
                }
                if (mrs < 0)
                {
                    mrs = 0;
                }
                if (fire > 0x3e7)
                {
                    fire = 0x3e7;
                }
                if (fire < 0)
                {
                    fire = 0;
                }
                if (water > 0x3e7)
                {
                    water = 0x3e7;
                }
                if (water < 0)
                {
                    water = 0;
                }
                if (thunder > 0x3e7)
                {
                    thunder = 0x3e7;
                }
                if (thunder < 0)
                {
                    thunder = 0;
                }
                if (light > 0x3e7)
                {
                    light = 0x3e7;
                }
                if (light < 0)
                {
                    light = 0;
                }
                if (dark > 0x3e7)
                {
                    dark = 0x3e7;
                }
                if (dark < 0)
                {
                    dark = 0;
                }
                this.textmeshList[(int)TextMeshType.adv_area_atk_max].text = atk.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_def_max].text = def.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_spd_max].text = spd.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_res_max].text = res.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_prs_max].text = prs.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_mrs_max].text = mrs.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_fire_max].text = fire.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_water_max].text = water.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_thunder_max].text = thunder.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_light_max].text = light.ToString();
                this.textmeshList[(int)TextMeshType.adv_area_dark_max].text = dark.ToString();
                // Below level 50, the level text uses the row's fontcolor and the exp texts show
                // the current and next values. From level 50 on, the level text uses fontcolor_off
                // and the exp texts are blank, in step with adv_exp_slash in AdventurerIconUI.
                G_FontSetting gFontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_level_now");
                if (nowLevel < 50)
                {
                    Color color;
                    ColorUtility.TryParseHtmlString(gFontSetting.fontcolor, out color);
                    this.textmeshList[(int)TextMeshType.adv_area_level_now].color = color;
                    this.textmeshList[(int)TextMeshType.adv_area_exp_now].text = CharaStatusManager.Instance.s_memberCharaDic[key].nowExpValue.ToString();
                    this.textmeshList[(int)TextMeshType.adv_area_exp_max].text = CharaStatusManager.Instance.s_memberCharaDic[key].nextExpValue.ToString();
                }
                else
                {
                    Color colorOff;
                    ColorUtility.TryParseHtmlString(gFontSetting.fontcolor_off, out colorOff);
                    this.textmeshList[(int)TextMeshType.adv_area_level_now].color = colorOff;
                    this.textmeshList[(int)TextMeshType.adv_area_exp_now].text = string.Empty;
                    this.textmeshList[(int)TextMeshType.adv_area_exp_max].text = string.Empty;
                }
                // Icons go under adv_area_combskill, one per name from GetCombatSkillIcon, and
                // each object is named after its icon.
                int skillIndex = 0;
                foreach (string skillIcon in CharaStatusManager.Instance.GetCombatSkillIcon(key, true))
                {
                    int combatSkillLevel;
                    IconSkill skill = UIManager.Create<IconSkill>(base.transform.Find("adv_area_combskill").gameObject, $"{skillIcon}", string.Empty, false);
                    if (skillIndex == 0)
                    {
                        combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel1;
                    }
                    else if (skillIndex == 1)
                    {
                        combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel2;
                    }
                    else if (skillIndex == 2)
                    {
                        combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel3;
                    }
                    else if (skillIndex == 3)
                    {
                        combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel4;
                    }
                    else
                    {
                        // The first five icons take combatSkillLevel1 through combatSkillLevel5 by
                        // position. A sixth or later icon gets -1.
                        combatSkillLevel = skillIndex == 4 ? CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel5 : -1;
                    }
                    skill.Initialize("icon/", "common/", skillIcon, string.Empty, "adv_area_combskill_level", combatSkillLevel, skillIndex);
                    skillIndex++;
                }
                skillIndex = 0;
                // Adventure skill icons restart their position count at 0 and pass -1 and an empty
                // key for the level.
                foreach (string advSkillIcon in CharaStatusManager.Instance.GetAdventureSkillIcon(key, true))
                {
                    IconSkill advSkill = UIManager.Create<IconSkill>(base.transform.Find("adv_area_advskill").gameObject, $"{advSkillIcon}", string.Empty, false);
                    advSkill.Initialize("icon/", "common/", advSkillIcon, string.Empty, string.Empty, -1, skillIndex);
                    skillIndex++;
                }
            }
        }

        /// <summary>
        /// These values double as textmeshList indexes. adv_area_level_now is the last of 19, so
        /// the Text object needs at least 19 children.
        /// </summary>
        private enum TextMeshType
        {
            adv_area_charaname,
            adv_area_hp_now,
            adv_area_hp_max,
            adv_area_sp_now,
            adv_area_sp_max,
            adv_area_atk_max,
            adv_area_def_max,
            adv_area_spd_max,
            adv_area_res_max,
            adv_area_prs_max,
            adv_area_mrs_max,
            adv_area_fire_max,
            adv_area_water_max,
            adv_area_thunder_max,
            adv_area_light_max,
            adv_area_dark_max,
            adv_area_exp_now,
            adv_area_exp_max,
            adv_area_level_now
        }
    }
}
