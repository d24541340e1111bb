/*
 * Computes and maintains character stats. LevelUp rewrites a member's base stats, experience and
 * unlocked skills from the database on each level gain. GetCharaStatusParam builds a dungeon
 * snapshot that adds status-effect modifiers, clamps them and subtracts battle damage.
 * StatusChara_Turn counts status effects down once per turn. All three read and write shared
 * singleton state in CharaStatusManager and DungeonManager instead of holding data, so removals
 * made by StatusChara_Turn change which modifiers later GetCharaStatusParam calls apply.
 */
using static GuildMaster.DungeonSaveData;
using System.Collections.Generic;

namespace GuildMaster
{
    /// <summary>
    /// Holds no state, and the constructor does nothing, so any instance gives the same results;
    /// everything comes from the singletons.
    /// </summary>
    public class CharaParam
    {
        /// <summary>
        /// Flat holder for one character's stats. When GetCharaStatusParam builds it, hp and sp are
        /// current values after damage, atk through dark are modified and clamped, and cri and
        /// avoide are copied through unchanged.
        /// </summary>
        public class StatusParam
        {
            public int hp;
            public int sp;
            public int level;

            public int atk;
            public int def;
            public int spd;
            public int res;
            public int prs;
            public int mrs;
            public int fire;
            public int water;
            public int thunder;
            public int light;
            public int dark;
            public int cri;
            public int avoide;
            public StatusParam(int _hp, int _sp, int _level, int _atk, int _def, int _spd, int _res, int _prs, int _mrs, int _fire, int _water, int _thunder, int _light, int _dark, int _cri, int _avoide)
            {
                hp = _hp;
                sp = _sp;
                level = _level;
                atk = _atk;
                def = _def;
                spd = _spd;
                res = _res;
                prs = _prs;
                mrs = _mrs;
                fire = _fire;
                water = _water;
                thunder = _thunder;
                light = _light;
                dark = _dark;
                cri = _cri;
                avoide = _avoide;
            }
        }

        public CharaParam()
        {

        }

        /// <summary>
        /// Raises the level by one, then recomputes the base stats from scratch by linear steps
        /// between the character's initial and max values over levels 1 to 50, so repeated calls
        /// never pile up rounding. Example: hp_ini 100 and hp_max 590 at new level 3 give
        /// (490*2)/49 = 20, so nowHpValue is 120; at level 50 the factor is 49/49, so the value
        /// equals hp_max. nowExpValue is the experience to carry into the new level.
        /// </summary>
        public void LevelUp(CharaStatus.S_MemberChara memberChara, int nowExpValue)
        {
            memberChara.nowLevel += 1;
            var id = memberChara.memberCharaId;
            var addData = CharaStatusManager.Instance.d_addStatusData[id];

            //Charactorからステータスの差が分かるからそれに経験値を掛けて、足す
            var chara = DataBaseHolder_GuildMaster.Instance.GetCharactor(id);

            // Multiplying before dividing by 49 keeps precision; dividing first would truncate the
            // per-level step to zero whenever the range is under 49.
            int addHp = (chara.hp_max - chara.hp_ini) * (memberChara.nowLevel - 1);
            int addSp = (chara.sp_max - chara.sp_ini) * (memberChara.nowLevel - 1);
            int addAtk = (chara.atk_max - chara.atk_ini) * (memberChara.nowLevel - 1);
            int addDef = (chara.def_max - chara.def_ini) * (memberChara.nowLevel - 1);
            int addSpd = (chara.spd_max - chara.spd_ini) * (memberChara.nowLevel - 1);
            addHp = addHp / 49;
            addSp = addSp / 49;
            addAtk = addAtk / 49;
            addDef = addDef / 49;
            addSpd = addSpd / 49;
            memberChara.nowHpValue = addHp + chara.hp_ini;
            memberChara.nowSpValue = addSp + chara.sp_ini;

            memberChara.nowAtkValue = addAtk + chara.atk_ini;
            memberChara.nowDefValue = addDef + chara.def_ini;
            memberChara.nowSpdValue = addSpd + chara.spd_ini;

            // Experience rows are keyed by the growth type followed by the new level's digits, so
            // level 7 appends "7". That row gives the next threshold and any skills gained at this
            // level.
            string groid = chara.growtype + memberChara.nowLevel.ToString();
            var exp = DataBaseHolder_GuildMaster.Instance.GetExperience(groid);

            if (memberChara.nowLevel == 50)//50レベルの場合は０にする
                memberChara.nowExpValue = 0;
            else
                memberChara.nowExpValue = nowExpValue;
            memberChara.nextExpValue = exp.expvalue;

            // Skill equipment is keyed by the member id followed by the character id as strings,
            // and both equipment entries must already exist for this key.
            string keyid = memberChara.memberId.ToString() + memberChara.memberCharaId.ToString();
            var advSkill = CharaStatusManager.Instance.s_equipAdvSkill[keyid];
            var comSkill = CharaStatusManager.Instance.s_equipCombatSkill[keyid];
            //戦闘スキルの反映
            if (exp.combatskill1 != 0)
            {
                // A zero in the experience row leaves the slot as it was; a nonzero id replaces
                // the slot's skill and restarts that skill at level 1.
                comSkill.combatSkillId1 = exp.combatskill1;
                comSkill.combatSkillLevel1 = 1;
            }
            if (exp.combatskill2 != 0)
            {
                comSkill.combatSkillId2 = exp.combatskill2;
                comSkill.combatSkillLevel2 = 1;
            }
            if (exp.combatskill3 != 0)
            {
                comSkill.combatSkillId3 = exp.combatskill3;
                comSkill.combatSkillLevel3 = 1;
            }
            if (exp.combatskill4 != 0)
            {
                comSkill.combatSkillId4 = exp.combatskill4;
                comSkill.combatSkillLevel4 = 1;
            }
            if (exp.combatskill5 != 0)
            {
                comSkill.combatSkillId5 = exp.combatskill5;
                comSkill.combatSkillLevel5 = 1;
            }

            //冒険スキルの反映
            if (exp.adventurerskill1 != 0)
            {
                // Adventure skills carry no level here, so only the id is replaced, and only when
                // the row's id is nonzero.
                advSkill.adventureSkillId1 = exp.adventurerskill1;
            }
            if (exp.adventurerskill2 != 0)
            {
                advSkill.adventureSkillId2 = exp.adventurerskill2;
            }
            if (exp.adventurerskill3 != 0)
            {
                advSkill.adventureSkillId3 = exp.adventurerskill3;
            }
            if (exp.adventurerskill4 != 0)
            {
                advSkill.adventureSkillId4 = exp.adventurerskill4;
            }
        }

        /// <summary>
        /// Returns {hp, sp} for a dungeon party member. Only type 1 is handled; any other type
        /// yields {-1, -1}. Current values are the status-control values minus recorded battle
        /// damage, e.g. nowHpValue 120 with 35 damage gives 85. The status-control entry is read
        /// without a ContainsKey check, so it must exist when type is 1.
        /// </summary>
        public int[] GetNowCharaHp_Sp(int partyid, int memberid, int charaid, int type)
        {
            int nowhp = -1, nowsp = -1;
            string keyid = memberid.ToString() + charaid.ToString();
            if (type == 1)
            {
                S_StatusControl statusControl = DungeonManager.Instance.s_statusControl[partyid.ToString() + keyid];
                if (DungeonManager.Instance.s_battleDamage.ContainsKey(keyid))
                {
                    S_BattleDamage battleDamage = DungeonManager.Instance.s_battleDamage[keyid];
                    nowhp = statusControl.nowHpValue - battleDamage.damageHpValue;
                    nowsp = statusControl.nowSpValue - battleDamage.damageSpValue;
                }
                else
                {
                    nowhp = statusControl.nowHpValue;
                    nowsp = statusControl.nowSpValue;
                }
            }
            int[] params_ = new int[2];
            params_[0] = nowhp;
            params_[1] = nowsp;
            return params_;
        }

        /// <summary>
        /// Builds a stat snapshot for one character and only reads DungeonManager state. It returns
        /// null when no status-control entry exists for the party, member and character. Order
        /// matters: modifiers are added first, then the eleven adjustable stats are clamped to
        /// 0..999, then hp and sp are replaced by damage-adjusted values, which are not clamped.
        /// </summary>
        public StatusParam GetCharaStatusParam(int _partyid,int _memberid, int _charaid)
        {
            string key = _partyid.ToString() + _memberid.ToString() + _charaid.ToString();
            string keyi = _memberid.ToString() + _charaid.ToString();
            if (!DungeonManager.Instance.s_statusControl.ContainsKey(key))
                return null;

            S_StatusControl sControl = DungeonManager.Instance.s_statusControl[key];
            StatusParam sParam = new StatusParam(sControl.nowHpValue, sControl.nowSpValue, sControl.nowLevel,
                                                                        sControl.nowAtkValue, sControl.nowDefValue, sControl.nowSpdValue,
                                                                        sControl.nowResValue, sControl.nowPreValue, sControl.nowMrsValue, sControl.nowFireValue, sControl.nowWaterValue,
                                                                        sControl.nowThunderValue, sControl.nowLightValue, sControl.nowDarkValue, sControl.nowCriticalValue, sControl.nowAvoideValue);
            //状態異常の数値を渡す
            if (DungeonManager.Instance.d_addStatusValue.Count == 0)
            {
            }
            else
            {
                // Each active status id adds at most once per character, because Find takes only
                // the first entry that matches this member and character.
                for (int i = 0; i < DungeonManager.Instance.d_addStatusValue.Count; i++)
                {
                    int statusid = DungeonManager.Instance.d_addStatusValue[i].statusId;
                    var addStatusList = DungeonManager.Instance.s_addStatusChara.FindAll(x => x.statusId == statusid);
                    if (addStatusList.Count == 0)
                        continue;
                    //对象キャラのステータス
                    var addStatus = addStatusList.Find(x => x.memberId == _memberid && x.memberCharaId == _charaid);
                    if (addStatus == null)
                        continue;

                    // The zero checks skip additions that change nothing. cri and avoide have no
                    // modifier fields here, so they keep their base values.
                    if (addStatus.addAtkValue != 0)
                        sParam.atk += addStatus.addAtkValue;
                    if (addStatus.addDefValue != 0)
                        sParam.def += addStatus.addDefValue;
                    if (addStatus.addSpdValue != 0)
                        sParam.spd += addStatus.addSpdValue;
                    if (addStatus.addResValue != 0)
                        sParam.res += addStatus.addResValue;
                    if (addStatus.addPreValue != 0)
                        sParam.prs += addStatus.addPreValue;
                    if (addStatus.addMrsValue != 0)
                        sParam.mrs += addStatus.addMrsValue;
                    if (addStatus.addFireValue != 0)
                        sParam.fire += addStatus.addFireValue;
                    if (addStatus.addWaterValue != 0)
                        sParam.water += addStatus.addWaterValue;
                    if (addStatus.addThunderValue != 0)
                        sParam.thunder += addStatus.addThunderValue;
                    if (addStatus.addLightValue != 0)
                        sParam.light += addStatus.addLightValue;
                    if (addStatus.addDarkValue != 0)
                        sParam.dark += addStatus.addDarkValue;
                }

            }
            //マイナス値になった時、強制０
            if (sParam.atk < 0)
                sParam.atk = 0;
            if (sParam.def < 0)
                sParam.def = 0;
            if (sParam.spd < 0)
                sParam.spd = 0;
            if (sParam.res < 0)
                sParam.res = 0;
            if (sParam.prs < 0)
                sParam.prs = 0;
            if (sParam.mrs < 0)
                sParam.mrs = 0;
            if (sParam.fire < 0)
                sParam.fire = 0;
            if (sParam.water < 0)
                sParam.water = 0;
            if (sParam.thunder < 0)
                sParam.thunder = 0;
            if (sParam.light < 0)
                sParam.light = 0;
            if (sParam.dark < 0)
                sParam.dark = 0;

            // Upper bound: a stat of 500 with a +600 modifier becomes 1100 and is clamped to 999.
            // A -600 modifier instead gives -100, which the block above sets to 0.
            if (sParam.atk > 999)
                sParam.atk = 999;
            if (sParam.def > 999)
                sParam.def = 999;
            if (sParam.spd > 999)
                sParam.spd = 999;
            if (sParam.res > 999)
                sParam.res = 999;
            if (sParam.prs > 999)
                sParam.prs = 999;
            if (sParam.mrs > 999)
                sParam.mrs = 999;
            if (sParam.fire > 999)
                sParam.fire = 999;
            if (sParam.water > 999)
                sParam.water = 999;
            if (sParam.thunder > 999)
                sParam.thunder = 999;
            if (sParam.light > 999)
                sParam.light = 999;
            if (sParam.dark > 999)
                sParam.dark = 999;

            //ダメージ減算してる
            if (DungeonManager.Instance.s_battleDamage.ContainsKey(keyi))
            {
                var battleDamage = DungeonManager.Instance.s_battleDamage[keyi];
                // Damage is subtracted from the base nowHpValue and nowSpValue, so the result goes
                // below zero if the recorded damage exceeds them; nothing clamps hp or sp.
                sParam.hp = sControl.nowHpValue - battleDamage.damageHpValue;
                sParam.sp = sControl.nowSpValue - battleDamage.damageSpValue;
            }
            else
            {
                sParam.hp = sControl.nowHpValue;
                sParam.sp = sControl.nowSpValue;
            }
            return sParam;
        }

        //状態異常でのHPとか変動のやつはここ、
        public void StatusChara_Turn()
        {
            // Runs over every active status id. If any entry of a status has continueValue -1,
            // that status is treated as permanent and left untouched for everyone. Otherwise every
            // affected character's remaining turns drop by one, and entries that reach 0 are
            // removed. Example: counts of 2 and 1 become 1 and 0, so the second entry is removed
            // and the status stays active for the first.
            for (int i = 0; i < DungeonManager.Instance.d_addStatusValue.Count; i++)
            {
                int statusid = DungeonManager.Instance.d_addStatusValue[i].statusId;
                var addStatusList = DungeonManager.Instance.s_addStatusChara.FindAll(x => x.statusId == statusid);
                var hantei = addStatusList.FindAll(x => x.continueValue == -1);
                if (hantei.Count > 0)
                    continue;
                bool expired = false;
                // addStatusList is a separate list returned by FindAll, so removing entries from
                // s_addStatusChara inside this loop does not disturb the iteration.
                foreach (var addStatus in addStatusList)
                {
                    addStatus.continueValue -= 1;
                    if (addStatus.continueValue == 0)//削除
                    {
                        // When the last character's entry expires, the status id is also removed from
                        // d_addStatusValue. GetCharaStatusParam then stops applying that status to
                        // anyone.
                        DungeonManager.Instance.s_addStatusChara.Remove(addStatus);
                        expired = true;
                    }
                }
                if (expired && !DungeonManager.Instance.s_addStatusChara.Exists(x => x.statusId == statusid))
                {
                    var addvalue = DungeonManager.Instance.d_addStatusValue.Find(p => p.statusId == statusid);
                    if (addvalue != null)
                    {
                        DungeonManager.Instance.d_addStatusValue.Remove(addvalue);
                        // Stepping the index back after a removal from d_addStatusValue keeps the
                        // next status id from being skipped, since later entries shift down by
                        // one.
                        i--;
                    }
                }
            }
        }

    }
}
