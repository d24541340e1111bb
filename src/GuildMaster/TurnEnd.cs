/*
 * Runs the end-of-turn step of a battle: it settles ailment (enchant) entries and timed
 * buff/debuff entries held in BattleSettingManager, clears their flags and icons, applies poison
 * damage, then advances the turn and chooses the next state. Exec does the party and effect
 * cleanup at once and starts Coroutine_Exec, which does the rest over frames. Finalization stops
 * that coroutine if the state is left. Entries to drop are collected while the lists are walked
 * and removed afterwards. CheckBattleContinue then picks the next state from
 * BattleManager.IsBattleFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GuildMaster;

namespace GuildMaster
{
    /// <summary>
    /// ターン終了演出.
    /// </summary>
    public class TurnEnd : BattleState
    {
        /// <summary>
        /// コルーチン
        /// </summary>
        Coroutine coroutine;

        public TurnEnd()
        {

        }

        /// <summary>
        /// ターン終了　パーティ、状態異常の更新
        /// </summary>
        public override void Exec()
        {
            //パーティ、状態異常の更新はコルーチンの前に！
            BattleManager.Instance.AnnihilationParty();
            BattleManager.Instance.AllEffectDelete();
            //コルーチン開始
            coroutine = CoroutineHandler.StartStaticCoroutine(Coroutine_Exec());
        }

        /// <summary>
        /// Called when this state is left. Stopping the coroutine keeps it from going on to change
        /// turn data or the battle state after that point; if Exec never started it, nothing
        /// happens.
        /// </summary>
        public override void Finalization()
        {
            if (this.coroutine != null)
            {
                //終了するので、元のコルーチンを停止
                CoroutineHandler.StopStaticCoroutine(this.coroutine);
            }
        }

        /// <summary>
        /// ターン終了コルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator Coroutine_Exec()
        {
            // Ailment entries that end this turn. They are removed only after this foreach,
            // because removing items from d_enchantStatus while enumerating it would throw
            // InvalidOperationException.
            List<BattleSetting.D_EnchantStatus> enchantRemoveList = new List<BattleSetting.D_EnchantStatus>();

            bool check = false; //ステータスの更新処理を行うか

            //エンチャントの更新処理
            foreach (BattleSetting.D_EnchantStatus s in BattleSettingManager.Instance.d_enchantStatus)
            {
                check = false;
                
                // An effectCount of 1 to 5 selects recoveryRate01 to recoveryRate05. Any other
                // count, such as 0 or 6, leaves -1, so no recovery roll happens for that entry.
                int recoveryPer = -1;//上から5段階の確率
                if (s.effectCount == 1) { recoveryPer = s.recoveryRate01; }
                else if (s.effectCount == 2) { recoveryPer = s.recoveryRate02; }
                else if (s.effectCount == 3) { recoveryPer = s.recoveryRate03; }
                else if (s.effectCount == 4) { recoveryPer = s.recoveryRate04; }
                else if (s.effectCount == 5) { recoveryPer = s.recoveryRate05; }

                if (recoveryPer > 0) //音符はあるけど、ターン数が少ないときは回復率が-1
                {
                    // A rate of exactly 100 ends the ailment without rolling.
                    if (recoveryPer == 100) //確率100のときは回復してリストに追加
                    {
                        enchantRemoveList.Add(s);
                        check = true;
                    }
                    else
                    {
                        //乱数で状態異常回復を行うかを決める
                        int checkPer = UnityEngine.Random.Range(1, 100);
                        // UnityEngine.Random.Range with int bounds excludes the upper bound, so
                        // checkPer runs from 1 to 99. With recoveryPer 30, the ailment ends on any
                        // roll from 1 to 30.
                        if (checkPer <= recoveryPer)
                        {
                            check = true;
                            enchantRemoveList.Add(s);
                        }
                    }
                }

                // Sleep ends whenever damageFlag is 1, but only if recovery did not already end it
                // this turn. The check flag stops the same entry from being added to the remove
                // list twice.
                if (!check)
                {
                    if (s.statusParameter == "睡眠")　//睡眠の場合
                    {
                        if(s.damageFlag == 1) //ダメージをうけて一定確率で目がさめる
                        {
                            enchantRemoveList.Add(s);
                        }
                    }
                }


                // The count rises for every entry, including those queued for removal, so the next
                // turn reads the next rate.
                s.effectCount++;
            }

            // Timed buff and debuff entries that expire this turn. Like the ailment list, they are
            // removed after the loop so that the list being enumerated is not changed.
            List<BattleSetting.D_AbnormalStatus> abnormalRemoveList = new List<BattleSetting.D_AbnormalStatus>();

            foreach (BattleSetting.D_AbnormalStatus a in BattleSettingManager.Instance.d_abnormalStatus)
            {
                // The count is compared before this turn's increment below, so an entry whose
                // count equals effectTurn now is reset on this pass.
                if(a.effectTurn == a.effectCount)
                {
                    // Fetches the character's current status row and its base row (holding the max
                    // values) by memberId, memberCharaId and actCharaType.
                    BattleSetting.D_NowCharaStatus n = BattleSettingManager.Instance.d_nowCharaStatus.Find(p => (p.memberId == a.memberId && p.memberCharaId == a.memberCharaId && p.actCharaType == a.actCharaType));
                    BattleSetting.D_SetCharaStatus set = BattleSettingManager.Instance.GetSetCharaStatus(a.memberId, a.memberCharaId, a.actCharaType);
                    
                    // When a buff expires, only the buff part of that stat is cleared. The current
                    // value is then recomputed as round(max × (buff + debuff + 100) / 100), so any
                    // debuff still active keeps applying. For example, max ATK 200 with debuff -20
                    // gives 200 × 80 × 0.01 = 160.
                    if(a.effectName == "強化")
                    {
                        if(a.statusParameter == "ATK")
                        {
                            n.buffAtkValue = 0;
                            n.lowAtkValue = (int)Mathf.Round(set.maxAtkValue * (n.buffAtkValue + n.debuffAtkValue + 100) * 0.01f);
                        }
                        else if(a.statusParameter == "DEF")
                        {
                            n.buffDefValue = 0;
                            n.lowDefValue = (int)Mathf.Round(set.maxDefValue * (n.buffDefValue + n.debuffDefValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "SPD")
                        {
                            n.buffSpdValue = 0;
                            n.lowSpdValue = (int)Mathf.Round(set.maxSpdValue * (n.buffSpdValue + n.debuffSpdValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "CRI")
                        {
                            n.buffCriticalValue = 0;
                            n.lowCriticalValue = (int)Mathf.Round(set.maxCriticalValue * (n.buffCriticalValue + n.debuffCriticalValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "AVOIDE")
                        {
                            n.buffAvoideValue = 0;
                            n.lowAvoideValue = (int)Mathf.Round(set.maxAvoideValue * (n.buffAvoideValue + n.debuffAvoideValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "FIRE")
                        {
                            n.buffFireValue = 0;
                            n.lowFireValue = (int)Mathf.Round(set.maxFireValue * (n.buffFireValue + n.debuffFireValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "WATER")
                        {

                            n.buffWaterValue = 0;
                            n.lowWaterValue = (int)Mathf.Round(set.maxWaterValue * (n.buffWaterValue + n.debuffWaterValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "THUNDER")
                        {
                            n.buffThunderValue = 0;
                            n.lowThunderValue = (int)Mathf.Round(set.maxThunderValue * (n.buffThunderValue + n.debuffThunderValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "LIGHT")
                        {
                            n.buffLightValue = 0;
                            n.lowLightValue = (int)Mathf.Round(set.maxLightValue * (n.buffLightValue + n.debuffLightValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "DARK")
                        {
                            n.buffDarkValue = 0;
                            n.lowDarkValue = (int)Mathf.Round(set.maxDarkValue * (n.buffDarkValue + n.debuffDarkValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "RES")
                        {
                            n.buffResValue = 0;
                            n.lowResValue = (int)Mathf.Round(set.maxResValue * (n.buffResValue + n.debuffResValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "PRS")
                        {
                            n.buffPreValue = 0;
                            n.lowPreValue = (int)Mathf.Round(set.maxPreValue * (n.buffPreValue + n.debuffPreValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "MRS")
                        {
                            n.buffMrsValue = 0;
                            n.lowMrsValue = (int)Mathf.Round(set.maxMrsValue * (n.buffMrsValue + n.debuffMrsValue + 100) * 0.01f);
                        }
                    }
                    else if(a.effectName == "弱体化")
                    {
                        if (a.statusParameter == "ATK")
                        {
                            n.debuffAtkValue = 0;
                            n.lowAtkValue = (int)Mathf.Round(set.maxAtkValue * (n.buffAtkValue + n.debuffAtkValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "DEF")
                        {
                            n.debuffDefValue = 0;
                            n.lowDefValue = (int)Mathf.Round(set.maxDefValue * (n.buffDefValue + n.debuffDefValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "SPD")
                        {
                            n.debuffSpdValue = 0;
                            n.lowSpdValue = (int)Mathf.Round(set.maxSpdValue * (n.buffSpdValue + n.debuffSpdValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "CRI")
                        {
                            n.debuffCriticalValue = 0;
                            n.lowCriticalValue = (int)Mathf.Round(set.maxCriticalValue * (n.buffCriticalValue + n.debuffCriticalValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "AVOIDE")
                        {
                            n.debuffAvoideValue = 0;
                            n.lowAvoideValue = (int)Mathf.Round(set.maxAvoideValue * (n.buffAvoideValue + n.debuffAvoideValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "FIRE")
                        {
                            n.debuffFireValue = 0;
                            n.lowFireValue = (int)Mathf.Round(set.maxFireValue * (n.buffFireValue + n.debuffFireValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "WATER")
                        {
                            n.debuffWaterValue = 0;
                            n.lowWaterValue = (int)Mathf.Round(set.maxWaterValue * (n.buffWaterValue + n.debuffWaterValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "THUNDER")
                        {
                            n.debuffThunderValue = 0;
                            n.lowThunderValue = (int)Mathf.Round(set.maxThunderValue * (n.buffThunderValue + n.debuffThunderValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "LIGHT")
                        {
                            n.debuffLightValue = 0;
                            n.lowLightValue = (int)Mathf.Round(set.maxLightValue * (n.buffLightValue + n.debuffLightValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "DARK")
                        {
                            n.debuffDarkValue = 0;
                            n.lowDarkValue = (int)Mathf.Round(set.maxDarkValue * (n.buffDarkValue + n.debuffDarkValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "RES")
                        {
                            n.debuffResValue = 0;
                            n.lowResValue = (int)Mathf.Round(set.maxResValue * (n.buffResValue + n.debuffResValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "PRS")
                        {
                            n.debuffPreValue = 0;
                            n.lowPreValue = (int)Mathf.Round(set.maxPreValue * (n.buffPreValue + n.debuffPreValue + 100) * 0.01f);
                        }
                        else if (a.statusParameter == "MRS")
                        {
                            n.debuffMrsValue = 0;
                            n.lowMrsValue = (int)Mathf.Round(set.maxMrsValue * (n.buffMrsValue+ n.debuffMrsValue + 100) * 0.01f);
                        }
                    }
                    // Queued whatever its effectName or statusParameter, so an entry matching none
                    // of the names above is still removed once its turn comes.
                    abnormalRemoveList.Add(a);
                }
                // Incremented for every entry, including one just queued for removal.
                a.effectCount++;
            }


            //状態解除・回復処理・エフェクトなど

            foreach (BattleSetting.D_EnchantStatus r in enchantRemoveList)
            {
                //d_enchantStatus から削除
                BattleSettingManager.Instance.d_enchantStatus.Remove(r);

                // Player entries are matched to their action, party group, merged group and panel
                // by memberCharaId. Enemy entries in the else branch are matched by memberId,
                // which is used as the set id.
                if (r.actCharaType == (int)BattleCharaType.Player)
                {
                    BattleSetting.D_BattleAction bf = BattleSettingManager.Instance.d_battleAction.Find(p => (p.actCharaId == r.memberCharaId && p.actCharaType == r.actCharaType));

                    BattleSetting.D_PartyGroupSet partyG = BattleSettingManager.Instance.d_partyGroupSet.Find(p => (p.memberCharaId == r.memberCharaId));
                    BattleSetting.D_MergedGroupSet mergeG = BattleSettingManager.Instance.d_mergedGroupSet.Find(p => (p.mergeCharaId == r.memberCharaId && (r.actCharaType == p.mergeCharaType)));

                    // IsCharaEnchant is called after this entry has already left d_enchantStatus.
                    // The condition statuses and panel colour are reset to 0 only when it returns
                    // false for this character.
                    bool Listcheck = BattleManager.Instance.IsCharaEnchant(r.memberCharaId, r.actCharaType);

                    battle_partyset_panel battlePartyPanel = BattleManager.Instance.partyset_panel.Find(p => (p.charaid == r.memberCharaId));
                 
                    if (!Listcheck)
                    {
                        bf.conditionStatus = 0;
                        partyG.memberConditionStatus = 0;
                        mergeG.mergeConditionStatus = 0;
                        battlePartyPanel.DefaultPanelColor();
                        
                    }

                    // The icon for this entry is removed even when other ailments keep the
                    // condition status set.
                    battlePartyPanel.DeleteAlimentIcon(r.iconImage);
                }
                else
                {
                    // This action row supplies actSetId, which is used to look up the enemy group.
                    BattleSetting.D_BattleAction bf = BattleSettingManager.Instance.d_battleAction.Find(p => (p.actSetId == r.memberId && p.actCharaType == r.actCharaType));
                    BattleSetting.D_EnemyGroupSet enemyG = BattleSettingManager.Instance.GetEnemyGroup(bf.actSetId);
                    BattleSetting.D_MergedGroupSet mergeG = BattleSettingManager.Instance.d_mergedGroupSet.Find(p => (p.mergeSetid == r.memberId && (r.actCharaType == p.mergeCharaType)));

                    // As on the player side, this runs after the Remove, so only the entries still
                    // listed decide whether the condition statuses are cleared.
                    bool Listcheck = BattleManager.Instance.IsCharaEnchant(r.memberId, r.actCharaType);

                    if (!Listcheck)
                    {
                        enemyG.enemyConditionStatus = 0;
                        mergeG.mergeConditionStatus = 0;
                        bf.conditionStatus = 0;
                    }

                    battle_area_enemy battleAreaEnemy = BattleManager.Instance.battle_area_enemy_List.Find(p => (p.setid == r.memberId));
                    // Enemy ailment icons sit on the enemy's battle area object, which is found by
                    // setid.
                    battleAreaEnemy.DeleteAlimentIcon(r.iconImage);

                }
            }

            // Runs after the ailment removals. Each expired buff/debuff entry is removed before
            // the code checks whether its icon is still needed.
            foreach (BattleSetting.D_AbnormalStatus a in abnormalRemoveList)
            {
                //d_abnormalStatus から削除
                BattleSettingManager.Instance.d_abnormalStatus.Remove(a);

                if (a.actCharaType == (int)BattleCharaType.Player) //パーティキャラのアイコン削除
                {
                    // CheckAbnomal runs after the Remove above, so the icon stays while another
                    // entry with the same effectName is still on this character.
                    if (!CheckAbnomal(a.effectName, a.actCharaType, a.memberId))
                    {
                        battle_partyset_panel p = BattleManager.Instance.partyset_panel.Find(par => (par.charaid == a.memberCharaId));
                        p.DeleteStatusIcon(a.iconImage);

                    }
                }
                else
                {
                    if (!CheckAbnomal(a.effectName, a.actCharaType, a.memberId))
                    {
                        battle_area_enemy e = BattleManager.Instance.battle_area_enemy_List.Find(ene => (ene.setid == a.memberId));
                        e.DeleteStatusIcon(a.iconImage);

                    }
                }

            }


            // Set to true once any poison entry deals damage, and it stays true. It only decides
            // whether to pause below.
            bool damageCheck = false;
            
            // Walks the ailment list after the removals, so ailments that ended this turn deal no
            // poison damage.
            foreach (BattleSetting.D_EnchantStatus e in BattleSettingManager.Instance.d_enchantStatus)
            {
                bool damageEffCheck = PoisonDamage(e);

                if (!damageCheck)
                {
                    damageCheck = damageEffCheck;
                }
            }


            // The turn counter rises before the pause and before the state change.
            BattleSettingManager.Instance.d_battleTurnCount.countTurnValue += 1;

            // The 1.5-second wait gives poison effects and damage numbers time to play. Without
            // poison, the coroutine continues in the same frame.
            if (damageCheck)
            {
                //Delay追加
                yield return new WaitForSeconds(1.5f);
            }


            BattleManager bm = BattleManager.Instance;

            // DataClear_TurnEnd is called only after all of the status work above has read this
            // turn's data.
            bm.DataClear_TurnEnd();

            // NextTurn is set just before CheckBattleContinue reads IsBattleFinish and chooses its
            // case from it.
            bm.IsBattleFinish = BattleFinishState.NextTurn;
            CheckBattleContinue();
            yield return null;
        }

        /// <summary>
        /// Returns true if d_abnormalStatus still holds any entry with the same effectName,
        /// character type and memberId, regardless of statusParameter. For example, when an ATK
        /// buff expires, its icon stays if a DEF buff remains.
        /// </summary>
        private bool CheckAbnomal(string effectName, int charaType, int memberId)
        {
            bool check = false;

            List<BattleSetting.D_AbnormalStatus> checkList =  BattleSettingManager.Instance.d_abnormalStatus.FindAll(p => (p.effectName == effectName && p.actCharaType == charaType && p.memberId == memberId));

            if(checkList.Count > 0)
            {
                check = true;
            }

            return check;
        }

        /// <summary>
        /// 毒のダメージ処理
        /// </summary>
        /// <param name="enchant">状態異常</param>
        /// <returns>毒ダメージを与えたかどうか</returns>
        private bool PoisonDamage(BattleSetting.D_EnchantStatus enchant)
        {
            bool damageCheck = false; //毒キャラしかいないところで、演出を少し止めないようにする用

            // Any entry other than poison does nothing and returns false.
            if (enchant.statusParameter == "毒")
            {
                Actor a = null;
                // The actor is found by memberid for players and by setid for enemies, matching
                // how the entry's memberId is used for each side.
                if(enchant.actCharaType == (int)BattleCharaType.Player)
                {
                    a  = BattleManager.Instance.CharaList.Find(p => (p.memberid == enchant.memberId && p.charatype == enchant.actCharaType));
                }
                else if(enchant.actCharaType == (int)BattleCharaType.Enemy)
                {
                    a = BattleManager.Instance.CharaList.Find(p => (p.setid == enchant.memberId && p.charatype == enchant.actCharaType));
                }

                Vector3 v3 = a.transform.position;

                // The poison effect is created one unit above the actor's position, under the
                // BattleController/BattleEffect object.
                BattleManager.Instance.CreateEffect(GameObject.Find("BattleController/BattleEffect").gameObject, "ef_badstatus_poison", new Vector3(v3.x, v3.y + 1.0f, v3.z));

                BattleSetting.D_SetCharaStatus set = BattleSettingManager.Instance.GetSetCharaStatus(enchant.memberId, enchant.memberCharaId, enchant.actCharaType);
                BattleSetting.D_NowCharaStatus n = BattleSettingManager.Instance.GetNowCharaStatus(enchant.memberId, enchant.memberCharaId, enchant.actCharaType);
                // Damage is a share of current HP, not max HP. For example, nowHp 250 with
                // damageRateValue 10 gives round(25.0) = 25, leaving 225.
                int val = (int)Mathf.Round(n.nowHpValue * (enchant.damageRateValue * 0.01f));
                n.nowHpValue -= val;

                // The damage number is shown on the party member's or enemy's area object, found
                // by charaid or setid.
                if (enchant.actCharaType == (int)BattleCharaType.Player)
                {
                    battle_area_party_member bap = BattleManager.Instance.battle_area_party_List.Find(p => (p.charaid == enchant.memberCharaId));
                    bap.ShowDamageLog(val, 0.3f, 1.0f);
                    
                }
                else if(enchant.actCharaType == (int)BattleCharaType.Enemy)
                {
                    battle_area_enemy be = BattleManager.Instance.battle_area_enemy_List.Find(p => (p.setid == enchant.memberId));
                    be.ShowDamageLog(val, 0.3f, 1.0f);

                }
                // Returned as true for every poison entry, even when val rounds to 0.
                damageCheck = true;
            }
            return damageCheck;
        }

        /// <summary>
        /// 戦闘継続判定.
        /// </summary>
        private void CheckBattleContinue()
        {
            // NextTurn adds a turn and returns to the BattleStart state. Win ends the battle, sets
            // the unit position to -1 and loads the DungeonSearch scene. Getaway clears the
            // battle. Lose and any other value do nothing here.
            switch (BattleManager.Instance.IsBattleFinish)
            {
                case BattleFinishState.NextTurn:
                    BattleManager.Instance.AddBattleTurn();
                    // ステート移行 -> 戦闘開始
                    BattleManager.Instance.BattleStateChange(BattleStateOrder.BattleStart);
                    break;
                case BattleFinishState.Win:
                    BattleManager.Instance.BattleEnd();
                    // 戦闘終了
                    DungeonManager.Instance.Set_UnitPosition(-1);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.LoadScene("DungeonSearch");
                    break;
                case BattleFinishState.Lose:
                    break;
                case BattleFinishState.Getaway:
                    BattleManager.Instance.Clear();
                    break;
                default:
                    break;
            }
        }

      
    }
}
