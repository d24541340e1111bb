using System.Collections.Generic;
using System.Linq;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// First battle state, run from BattleManager.Initialize before the characters are created:
    /// it builds the battle groups of the party and the enemies, their statuses and skills, the
    /// support attacker and the rewards of a win.
    /// </summary>
    public class BattleInit : BattleState
    {
        /// <summary>
        /// Character who makes the once-per-expedition support attack: BattleManager.Damage_Hp_Sub
        /// takes chara id 2 as the party-side attacker outside the party (status at member id 0).
        /// </summary>
        private const int SupportCharaId = 2;

        /// <summary>Combat skill of the support attack (BattleController looks it up by this id).</summary>
        private const int SupportSkillId = 75;

        /// <summary>Field position of the support attacker.</summary>
        private const int SupportSetId = 5;

        public BattleInit()
        {
        }

        public override void Exec()
        {
            // The battle settings are fixed first, then the groups and statuses, then the merged
            // group and action order, and the support attacker last.
            BattleSettingManager bsm = BattleSettingManager.Instance;
            DungeonManager dm = DungeonManager.Instance;
            int tipId = LoadSceneParam.Instance.encountMonsterTipid;
            int floorId = dm.s_unitPosition.dungeonFloorId;

            // A dungeon encounter (monster cell or mimic chest) brings its escape rule, background
            // and music with the cell; \BATTLE set them from the monster group before the load.
            DungeonSaveData.D_MonsterList cell = dm.d_monsterList.Find(p => p.dungeonFloorId == floorId && p.tipIdValue == tipId);
            // List.Find returns null when no cell matches this floor and tip. In that case the
            // values set before this state stay.
            if (cell != null)
            {
                bsm.Set_BattleEscape(cell.escapeFlag);
                bsm.Set_BattleSetting(cell.battlebgm, cell.battlebackground);
            }
            // Defaults apply only where neither the cell nor earlier code set anything: an escape
            // value of 1, and no music or background.
            if (bsm.d_battleEscape == null)
            {
                bsm.Set_BattleEscape(1);
            }
            if (bsm.d_battleSetting == null)
            {
                bsm.Set_BattleSetting(string.Empty, string.Empty);
            }
            bsm.Set_BattleTurnCount(0);

            // d_battleSetting is never null here. An empty bgm name leaves the current music as it
            // is.
            if (bsm.d_battleSetting.battlebgm != string.Empty)
            {
                AudioManager.Instance.SetBgmData_ForGame(bsm.d_battleSetting.battlebgm, false);
                AudioManager.Instance.PlayLoopBGM_ForGame();
            }

            // 敵と味方のグループ
            bsm.Set_EnemyGroup(tipId);
            bsm.Set_PlayerGroup();

            SetPartyStatus();
            SetEnemyStatus(tipId, floorId);

            // 合体グループ（味方、敵の順）
            foreach (BattleSetting.D_PartyGroupSet party in bsm.d_partyGroupSet)
            {
                // Party first, enemies after. The ordering below is a stable sort, so at equal
                // speed a party member gets the lower action number.
                bsm.Set_MergeGroupSet(party.memberSetId, party.memberCharaId, party.memberSpdValue, party.memberConditionStatus, party.actCharaType, party.memberAnimeFile);
            }
            foreach (BattleSetting.D_EnemyGroupSet enemy in bsm.d_enemyGroupSet)
            {
                bsm.Set_MergeGroupSet(enemy.enemySetId, enemy.enemyCharaId, enemy.enemySpdValue, enemy.enemyConditionStatus, enemy.actCharaType, enemy.enemyAnimeFile);
            }

            // 戦闘開始時の配置: action numbers by speed, the fallen at -1 (each turn's command
            // selection numbers them again).
            int actNumber = 1;
            // Fastest first. Example: speeds 50 (fallen), 40 and 30 give -1, 1 and 2, since a
            // fallen unit takes no number.
            foreach (BattleSetting.D_MergedGroupSet m in bsm.d_mergedGroupSet.OrderByDescending(p => p.mergeSpdValue))
            {
                if (m.mergeConditionStatus == (int)BattleEabled.Disabled)
                {
                    bsm.Set_BattleAction(-1, m.mergeSetid, m.mergeCharaId, m.mergeCharaType, m.mergeConditionStatus);
                }
                else
                {
                    bsm.Set_BattleAction(actNumber, m.mergeSetid, m.mergeCharaId, m.mergeCharaType, m.mergeConditionStatus);
                    actNumber++;
                }
            }

            // Runs after the merge, so the support attacker is not in the merged groups and gets
            // no action number.
            SetSupport();
        }

        /// <summary>
        /// Maximum and current status of each party member: the maximum is the dungeon's status
        /// control, the current one takes the damage so far off it. A fallen member starts at 0.
        /// </summary>
        private void SetPartyStatus()
        {
            BattleSettingManager bsm = BattleSettingManager.Instance;
            DungeonManager dm = DungeonManager.Instance;

            foreach (PartySetting.S_BattleParty member in PartySettingManager.Instance.s_battleParty)
            {
                // memberId -1 marks an empty slot.
                if (member.memberId == -1)
                {
                    continue;
                }

                // Example: party 1, member 2 and chara 15 give the status key "1215" and the
                // damage key "215". The indexer throws if the dungeon holds no status for a
                // member.
                string statusKey = member.partyId.ToString() + member.memberId.ToString() + member.partyCharaId.ToString();
                DungeonSaveData.S_StatusControl s = dm.s_statusControl[statusKey];

                // The maximum keeps the full values. Only the current HP and SP take the damage.
                int hp = s.nowHpValue;
                int sp = s.nowSpValue;
                string damageKey = member.memberId.ToString() + member.partyCharaId.ToString();
                if (dm.s_battleDamage.ContainsKey(damageKey))
                {
                    hp -= dm.s_battleDamage[damageKey].damageHpValue;
                    sp -= dm.s_battleDamage[damageKey].damageSpValue;
                }
                // A disabled member starts at 0 HP even if the damage left some, and HP and SP
                // never go below 0. Example: 120 HP with 150 damage starts at 0.
                if (hp < 0 || s.conditionStatus == (int)BattleEabled.Disabled)
                {
                    hp = 0;
                }
                if (sp < 0)
                {
                    sp = 0;
                }

                bsm.Set_CharaStatus(member.memberId, member.partyCharaId, (int)BattleCharaType.Player, s.nowLevel, s.nowExpValue, s.nextExpValue,
                    s.nowHpValue, s.nowSpValue, s.nowAtkValue, s.nowDefValue, s.nowSpdValue, s.nowCriticalValue, s.nowAvoideValue,
                    s.nowFireValue, s.nowWaterValue, s.nowThunderValue, s.nowLightValue, s.nowDarkValue, s.nowResValue, s.nowPreValue, s.nowMrsValue);
                bsm.SetNowCharaStatus(member.memberId, member.partyCharaId, (int)BattleCharaType.Player, hp, sp,
                    s.nowAtkValue, s.nowDefValue, s.nowSpdValue, s.nowCriticalValue, s.nowAvoideValue,
                    s.nowFireValue, s.nowWaterValue, s.nowThunderValue, s.nowLightValue, s.nowDarkValue, s.nowResValue, s.nowPreValue, s.nowMrsValue);

                // 装備中の戦闘スキル
                CharaStatus.S_EquipCombatSkill equip;
                // Slots are tried in order 1 to 5, and an id of 0 or less leaves a slot out. A
                // member with no equip entry gets no skills.
                if (CharaStatusManager.Instance.s_equipCombatSkill.TryGetValue(damageKey, out equip))
                {
                    AddPartySkill(member, equip.combatSkillId1, equip.combatSkillLevel1);
                    AddPartySkill(member, equip.combatSkillId2, equip.combatSkillLevel2);
                    AddPartySkill(member, equip.combatSkillId3, equip.combatSkillLevel3);
                    AddPartySkill(member, equip.combatSkillId4, equip.combatSkillLevel4);
                    AddPartySkill(member, equip.combatSkillId5, equip.combatSkillLevel5);
                }
            }
        }

        /// <summary>
        /// Status, skills and rewards of the enemies met (the enemy list of this floor and tip).
        /// The report is what a win pays: the experience, money, ore and mana (quartz) summed,
        /// and up to four items, each enemy's drops rolled by their rates.
        /// </summary>
        private void SetEnemyStatus(int tipId, int floorId)
        {
            BattleSettingManager bsm = BattleSettingManager.Instance;

            int exp = 0;
            int money = 0;
            int ore = 0;
            int quartz = 0;
            List<int> drops = new List<int>();

            foreach (DungeonSaveData.D_EnemyList e in DungeonManager.Instance.d_enemyList.Values)
            {
                // Only the enemies of this floor and tip take part. positionValue is their set id
                // in the battle.
                if (e.tipIdValue != tipId || e.dungeonFloorId != floorId)
                {
                    continue;
                }
                int setId = e.positionValue;

                // Enemies carry no experience, so both experience values are 0.
                bsm.Set_CharaStatus(setId, e.enemyId, (int)BattleCharaType.Enemy, e.enemyLevel, 0, 0, e.enemyHp, e.enemySp,
                    e.enemyAtk, e.enemyDef, e.enemySpd, e.enemyCri, e.enemyAvo,
                    e.enemyFire, e.enemyWater, e.enemyThunder, e.enemyLight, e.enemyDark, e.enemyRes, e.enemyPrs, e.enemyMrs);
                bsm.SetNowCharaStatus(setId, e.enemyId, (int)BattleCharaType.Enemy, e.enemyHp, e.enemySp,
                    e.enemyAtk, e.enemyDef, e.enemySpd, e.enemyCri, e.enemyAvo,
                    e.enemyFire, e.enemyWater, e.enemyThunder, e.enemyLight, e.enemyDark, e.enemyRes, e.enemyPrs, e.enemyMrs);

                // The skills its AI names, at level 1.
                MonsterAi ai = DataBaseHolder_GuildMaster.Instance.GetMonsterAi(e.aiCommand);
                // An unknown AI gives the enemy no skills, but it still counts toward the rewards.
                if (ai != null)
                {
                    string[] actions = { ai.action01, ai.action02, ai.action03, ai.action04, ai.action05, ai.action06, ai.action07, ai.action08 };
                    List<int> added = new List<int>();
                    foreach (string action in actions)
                    {
                        if (string.IsNullOrEmpty(action))
                        {
                            continue;
                        }
                        CombatSkill skill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(action);
                        // Two actions naming the same skill add it once. Actions with no matching
                        // skill are skipped.
                        if (skill == null || added.Contains(skill.id))
                        {
                            continue;
                        }
                        added.Add(skill.id);
                        AddEnemySkill(setId, e.enemyId, skill);
                    }
                }

                exp += e.expValue;
                money += e.moneyValue;
                ore += e.oreValue;
                quartz += e.quartzValue;
                // Called once per enemy with that enemy's own amounts, while the report below gets
                // the totals.
                bsm.Set_DropResourceItem(e.moneyValue, e.oreValue, e.quartzValue, 0, 0, 0);

                // Drops are rolled enemy by enemy, slot 1 to 4. Once four items are in, later
                // rolls are skipped, so earlier enemies and slots take precedence.
                RollDrop(drops, e.dropRate1, e.dropItem1Id);
                RollDrop(drops, e.dropRate2, e.dropItem2Id);
                RollDrop(drops, e.dropRate3, e.dropItem3Id);
                RollDrop(drops, e.dropRate4, e.dropItem4Id);
            }

            // Pads the list to exactly four so the report always gets four items. 0 means no item
            // and has an empty icon.
            while (drops.Count < 4)
            {
                drops.Add(0);
            }
            bsm.SetBattleReport(exp, ore, quartz, money,
                drops[0], DropIcon(drops[0]), drops[1], DropIcon(drops[1]),
                drops[2], DropIcon(drops[2]), drops[3], DropIcon(drops[3]));
        }

        private static void RollDrop(List<int> drops, int rate, int itemId)
        {
            // An item id or rate of 0 or less never drops, and nothing is rolled after the fourth
            // drop.
            if (itemId <= 0 || rate <= 0 || drops.Count >= 4)
            {
                return;
            }
            // The int overload excludes the upper bound, giving 1 to 100. A rate of 30 drops on 30
            // of the 100 values, and a rate of 100 or more always drops.
            if (UnityEngine.Random.Range(1, 101) <= rate)
            {
                drops.Add(itemId);
            }
        }

        private static string DropIcon(int itemId)
        {
            // A missing item and an id of 0 both give an empty icon name.
            Item item = itemId > 0 ? DataBaseHolder_GuildMaster.Instance.GetItem(itemId) : null;
            return item != null ? item.iconimage : string.Empty;
        }

        /// <summary>
        /// The support attacker: kept apart from the party (member id 0), with its own status and
        /// its one skill. Whether it was used this expedition stays in s_edgarSkill.
        /// </summary>
        private void SetSupport()
        {
            BattleSettingManager bsm = BattleSettingManager.Instance;
            // Without this character in the database there is no support attacker and no support
            // skill rows.
            Charactor chara = DataBaseHolder_GuildMaster.Instance.GetCharactor(SupportCharaId);
            if (chara == null)
            {
                return;
            }
            ImageGroup image = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(chara.id);
            string animeFile = image != null ? image.animefilename : string.Empty;

            bsm.Set_EdgarSkill(0, SupportSetId, chara.id, chara.spd_ini, 0, (int)BattleCharaType.Player, animeFile, 0);

            // Base status at level 1 comes from the character's initial values, so the maximum and
            // current status start equal.
            bsm.Set_CharaStatus(0, chara.id, (int)BattleCharaType.Player, 1, 0, 0, chara.hp_ini, chara.sp_ini,
                chara.atk_ini, chara.def_ini, chara.spd_ini, chara.critical, chara.avoide,
                chara.tol_fire, chara.tol_water, chara.tol_thunder, chara.tol_light, chara.tol_dark, chara.tol_res, chara.tol_prs, chara.tol_mrs);
            bsm.SetNowCharaStatus(0, chara.id, (int)BattleCharaType.Player, chara.hp_ini, chara.sp_ini,
                chara.atk_ini, chara.def_ini, chara.spd_ini, chara.critical, chara.avoide,
                chara.tol_fire, chara.tol_water, chara.tol_thunder, chara.tol_light, chara.tol_dark, chara.tol_res, chara.tol_prs, chara.tol_mrs);

            // Its skill rows use party 0 and member 0, at level 1.
            AddSkillRows(0, 0, chara.id, SupportSkillId, 1);
        }

        private void AddPartySkill(PartySetting.S_BattleParty member, int skillId, int skillLevel)
        {
            // Empty skill slots carry an id of 0 or less.
            if (skillId <= 0)
            {
                return;
            }
            AddSkillRows(member.partyId, member.memberId, member.partyCharaId, skillId, skillLevel);
        }

        /// <summary>
        /// One row per effect of the skill at that level; the status ailment of the effect (if
        /// any) brings its effect, icon, flags and cure rates. A skill with a cut-in shows the
        /// character's large cut-in.
        /// </summary>
        private void AddSkillRows(int partyId, int memberId, int charaId, int skillId, int skillLevel)
        {
            CombatSkill skill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skillId);
            CombatSkillData data = DataBaseHolder_GuildMaster.Instance.GetCombatSkillData(skillId, skillLevel);
            // Both the skill and the data for that level must exist, or the character gets no rows
            // for it.
            if (skill == null || data == null)
            {
                return;
            }

            string cutin = string.Empty;
            string cutinSe = string.Empty;
            // The cut-in and its sound stay empty unless the skill has a cut-in and the character
            // has an image group.
            if (skill.cutineffect != 0)
            {
                ImageGroup image = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId);
                if (image != null)
                {
                    cutin = image.cutin_b;
                    cutinSe = image.se_cutin_b;
                }
            }

            foreach (Effect eff in Effects(data))
            {
                // The ailment key joins name and variable: name "X" and variable "2" give "X2".
                // Without a matching ailment, its fields go in as empty or 0.
                StatusAilment a = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(eff.name + eff.variable);
                BattleSettingManager.Instance.Set_SkillSet(partyId, memberId, charaId, skillId, skillLevel,
                    skill.showname, skill.expendsp, cutin, cutinSe, skill.oneself_effect, skill.icon_image,
                    eff.name, eff.variable, eff.attribute, eff.element, eff.accrate, eff.power, eff.turn, eff.range, eff.target, eff.time, eff.hitEffect,
                    a != null ? a.buff_effect : string.Empty, a != null ? a.iconimage : string.Empty,
                    a != null ? a.cant_action : 0, a != null ? a.recovery_damaged : 0, a != null ? a.damage : 0, a != null ? a.damage_rate : 0,
                    a != null ? a.continued_until_end : 0,
                    a != null ? a.recovery_rate_01 : 0, a != null ? a.recovery_rate_02 : 0, a != null ? a.recovery_rate_03 : 0,
                    a != null ? a.recovery_rate_04 : 0, a != null ? a.recovery_rate_05 : 0);
            }
        }

        private void AddEnemySkill(int setId, int enemyId, CombatSkill skill)
        {
            // Enemies always use level 1 and never show a cut-in. Their rows take no range or
            // target.
            CombatSkillData data = DataBaseHolder_GuildMaster.Instance.GetCombatSkillData(skill.id, 1);
            if (data == null)
            {
                return;
            }
            foreach (Effect eff in Effects(data))
            {
                StatusAilment a = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(eff.name + eff.variable);
                BattleSettingManager.Instance.Set_EnemySkillSet(setId, enemyId, skill.id, 1,
                    skill.showname, string.Empty, string.Empty, skill.oneself_effect,
                    eff.name, eff.variable, eff.attribute, eff.element, eff.accrate, eff.power, eff.turn, eff.time, eff.hitEffect,
                    a != null ? a.buff_effect : string.Empty, a != null ? a.iconimage : string.Empty,
                    a != null ? a.cant_action : 0, a != null ? a.recovery_damaged : 0, a != null ? a.damage : 0, a != null ? a.damage_rate : 0,
                    a != null ? a.continued_until_end : 0,
                    a != null ? a.recovery_rate_01 : 0, a != null ? a.recovery_rate_02 : 0, a != null ? a.recovery_rate_03 : 0,
                    a != null ? a.recovery_rate_04 : 0, a != null ? a.recovery_rate_05 : 0);
            }
        }

        /// <summary>One effect column group (eff_*N) of a combat skill level.</summary>
        private class Effect
        {
            public string name;
            public string variable;
            public string attribute;
            public string element;
            public int accrate;
            public int power;
            public int turn;
            public string range;
            public string target;
            public int time;
            public string hitEffect;
        }

        /// <summary>The skill level's effects in column order; columns with an empty eff_name are skipped.</summary>
        private static List<Effect> Effects(CombatSkillData d)
        {
            List<Effect> list = new List<Effect>();
            // Up to four effects. Gaps close up, so effects in columns 1 and 3 come out as list
            // items 0 and 1.
            AddEffect(list, d.eff_name1, d.eff_variable1, d.eff_attribute1, d.eff_element1, d.eff_accrate1, d.eff_power1, d.eff_turn1, d.eff_range1, d.eff_target1, d.eff_time1, d.eff_hiteffect1);
            AddEffect(list, d.eff_name2, d.eff_variable2, d.eff_attribute2, d.eff_element2, d.eff_accrate2, d.eff_power2, d.eff_turn2, d.eff_range2, d.eff_target2, d.eff_time2, d.eff_hiteffect2);
            AddEffect(list, d.eff_name3, d.eff_variable3, d.eff_attribute3, d.eff_element3, d.eff_accrate3, d.eff_power3, d.eff_turn3, d.eff_range3, d.eff_target3, d.eff_time3, d.eff_hiteffect3);
            AddEffect(list, d.eff_name4, d.eff_variable4, d.eff_attribute4, d.eff_element4, d.eff_accrate4, d.eff_power4, d.eff_turn4, d.eff_range4, d.eff_target4, d.eff_time4, d.eff_hiteffect4);
            return list;
        }

        private static void AddEffect(List<Effect> list, string name, string variable, string attribute, string element, int accrate, int power, int turn, string range, string target, int time, string hitEffect)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // Nulls become empty strings, so no effect field passed on is null.
            list.Add(new Effect
            {
                name = name,
                variable = variable ?? string.Empty,
                attribute = attribute ?? string.Empty,
                element = element ?? string.Empty,
                accrate = accrate,
                power = power,
                turn = turn,
                range = range ?? string.Empty,
                target = target ?? string.Empty,
                time = time,
                hitEffect = hitEffect ?? string.Empty,
            });
        }
    }
}
