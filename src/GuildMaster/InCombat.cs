/*
 * Plays out the combat phase of a battle turn as a battle state. Exec finds the notice, cut-in and
 * enemy-panel components in the scene and starts the Combat coroutine, which walks
 * BattleSettingManager's queued battle actions in order. Actors held by ailments are skipped; for
 * every other action Combat resolves the command set and its targets, collects the skill's effect
 * rows, announces the skill through Attack, and rolls damage, heals, buffs, enchants and removals
 * for each target. Each target's results go to an effect coroutine, and the counters
 * hiteffectIndex and effectRemaining are shared between Combat and those coroutines. Combat waits
 * for effectRemaining to return to zero before applying HP loss and hiding dead actors, then
 * switches the battle to TurnEnd after the last action, or to BattleEnd as soon as
 * AnnihilationParty reports true.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CaltaDex;

using DG.Tweening;

using DG.Tweening.Plugins.Options;

using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster {
    /// <summary>
    /// バトル戦闘のステート
    /// </summary>
    public class InCombat : BattleState {
        /// <summary>
        /// Notice panel under the battle canvas, found in Exec; Attack and the ailment-skip branch
        /// of Combat put their messages through its Show.
        /// </summary>
        private battle_area_notice battle_notice = null;
        /// <summary>
        /// Cut-in player found in Exec; CheckCutin starts it, and Combat polls its isShow flag each
        /// frame so the action waits until the cut-in has closed.
        /// </summary>
        private battle_cutin battle_cutin = null;
        /// <summary>
        /// Enemy panels found under battle_area_enemy in Exec; AbnormalState, EnchantStatus and
        /// EnchantStatus_Enemy search it by charaid and setid to put status icons on the enemy that
        /// was hit.
        /// </summary>
        private List<battle_area_enemy> battle_area_enemy = new List<battle_area_enemy>();
        /// <summary>
        /// Handle of the running Combat coroutine, kept so Combat can stop it through
        /// CoroutineHandler when the battle ends.
        /// </summary>
        private Coroutine combatCoroutine;
        /// <summary>
        /// One hit-effect cursor per target of the current action, in the same order as the
        /// targets' entries in dataList; Combat clears it before queuing the targets, and each
        /// effect coroutine advances only its own slot.
        /// </summary>
        List<int> hiteffectIndex = new List<int>();
        /// <summary>
        /// Set to false when a target's effect coroutine starts and to true on each of its exits;
        /// all targets of an action share this one field.
        /// </summary>
        private bool isEffectEnd = false;
        /// <summary>
        /// Number of target effect coroutines still playing: Combat adds one per target before
        /// scheduling it, RunEffect takes one off when it finishes, and Combat waits for zero
        /// before applying damage.
        /// </summary>
        private int effectRemaining = 0;

        public InCombat() {
        }

        /// <summary>
        /// Looks up the scene components before starting Combat, since Combat and the helpers it
        /// calls read these fields.
        /// </summary>
        public override void Exec() {
            this.battle_notice = GameObject.Find("BattleController/Canvas/battle_area_notice").GetComponent<battle_area_notice>();
            this.battle_cutin = GameObject.Find("battle_area_cutin_b").GetComponent<battle_cutin>();
            // The list overload of GetComponentsInChildren writes the found enemy panels into the
            // list held in the field.
            GameObject.Find("battle_area_enemy").GetComponentsInChildren<battle_area_enemy>(this.battle_area_enemy);
            // The handle is stored so Combat can pass it to StopStaticCoroutine once the battle is
            // decided.
            combatCoroutine = CoroutineHandler.StartStaticCoroutine(Combat());
        }

        /// <summary>
        /// Drops the scene references and the coroutine handle when the state is left; the handle
        /// is only cleared here, not passed to StopStaticCoroutine.
        /// </summary>
        public override void Finalization() {
            this.battle_notice = null;
            this.battle_cutin = null;
            this.battle_area_enemy = null;
            combatCoroutine = null;
        }


        /// <summary>
        /// Runs every action of the turn one after another, yielding for messages, cut-ins and
        /// effects so that each action's visuals finish before the next one starts. counter is
        /// passed to Attack as a position in CharaList, so every path that ends an action adds one
        /// to it, keeping it equal to the position of the current action in d_battleAction.
        /// </summary>
        IEnumerator Combat() {

            int counter = 0;
            // Set only when AnnihilationParty reports true; it decides whether the turn ends in
            // BattleEnd or TurnEnd.
            bool battleEnd = false;

            foreach (var a in BattleSettingManager.Instance.d_battleAction) {
                List<Actor> targetList;

                // conditionStatus 1 ends the action at once, with no message and no wait.
                if (a.conditionStatus == 1) {
                    // 石化状態だったら攻撃しない
                    var _owner = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                            delegate (Actor p) {
                                return p.charaid == a.actCharaId;
                            }
                        );
                    counter += 1;
                    continue;

                } else if (a.conditionStatus == 2) {
                    // 睡眠、麻痺状態だったら攻撃しない
                    // キャラ名を出す
                    string charaname = string.Empty;
                    // The ailment rows behind the message are matched differently per side:
                    // players by memberCharaId, enemies by memberId against the action's set id,
                    // both also by actCharaType.
                    List<BattleSetting.D_EnchantStatus> enchant = new List<BattleSetting.D_EnchantStatus>();
                    if (a.actCharaType == (int)BattleCharaType.Player) {
                        // キャラの場合
                        charaname = CharaStatusManager.Instance.d_hireCharaData[a.actCharaId].hireCharaName;
                        enchant = BattleSettingManager.Instance.d_enchantStatus.FindAll(
                                delegate (BattleSetting.D_EnchantStatus p) {
                                    return p.memberCharaId == a.actCharaId && p.actCharaType == a.actCharaType;
                                }
                            );

                    } else if (a.actCharaType == (int)BattleCharaType.Enemy) {
                        // 敵の場合
                        charaname = DataBaseHolder_GuildMaster.Instance.GetMonster().Find(delegate (Monster p) {
                            return p.id == a.actCharaId;
                        }).name;
                        enchant = BattleSettingManager.Instance.d_enchantStatus.FindAll(
                                delegate (BattleSetting.D_EnchantStatus p) {
                                    return p.memberId == a.actSetId && p.actCharaType == a.actCharaType;
                                }
                            );
                    }

                    string msg = string.Empty;
                    // Only "付与" rows produce a message: "睡眠", "麻痺" and "石化" each pick their dialog
                    // text, "毒" is passed over, and %c in the text is replaced by the actor's
                    // name.
                    foreach (var b in enchant) {
                        if (b.effectName != "付与") { continue; }
                        if (b.statusParameter == "睡眠") {
                            msg = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_sleep").message;
                        } else if (b.statusParameter == "麻痺") {
                            msg = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_paralysis").message;
                        } else if (b.statusParameter == "石化") {
                            msg = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_stan").message;
                        }
                        // 毒は表示無し
                        if (b.statusParameter != "毒") {
                            string _charaname = msg.Replace("%c", charaname);
                            // Show is called once per matching row, so an actor carrying two of
                            // these ailments gets two notices.
                            battle_notice.Show(_charaname);
                        }
                    }

                    counter += 1;

                    // A one-second pause gives the notice time to be read before the next action
                    // begins.
                    yield return new WaitForSeconds(1f);
                    continue;
                }

                targetList = new List<Actor>();


                // The command is looked up by side and set id; an actor with no command set is
                // skipped with no message or wait.
                var commandset = BattleSettingManager.Instance.d_commandSet.Find(
                            delegate (BattleSetting.D_CommandSet p) {
                                return p.actCharaType == a.actCharaType && p.memberId == a.actSetId;
                            }
                        );

                if (commandset == null) {
                    counter += 1;
                    continue;
                }

                // カットイン
                if (CheckCutin(commandset)) {
                    // When CheckCutin has started a cut-in, this loop polls once per frame until
                    // the cut-in reports it is no longer shown, so target selection, the notice
                    // and the effects all start after it closes.
                    while (true) {
                        if (!battle_cutin.isShow) { break; }
                        yield return new WaitForEndOfFrame();

                    }

                }

                // 攻撃対象キャラを取得
                bool isEnemy = true;
                // actionRange 1 and 3 aim at the actor's own side; every other range aims at the
                // opposing side, first through the merged-group table. When GetMergedGroup returns
                // null, or the skill aims at allies, selection falls through to the range and
                // target checks below.
                if (commandset.actionRange == 1 || commandset.actionRange == 3) {
                    isEnemy = false;
                }
                var check = BattleSettingManager.Instance.GetMergedGroup(commandset.actionTarget, commandset.actCharaType, isEnemy);

                if (check != null && isEnemy) {
                    // mergeConditionStatus 1 is the same value that makes Combat skip an actor's
                    // turn; such a group is not hit, and the target is swapped for a random group
                    // of that side whose status is 0 or 2.
                    if (check.mergeConditionStatus == 1) {
                        int mergeSetId = ChangeTarget(check.mergeCharaType);

                        // The chosen set id is looked up again in the merged table to get the
                        // actor's set id and side.
                        var merged = BattleSettingManager.Instance.GetMergedGroup(mergeSetId, check.mergeCharaType, false);

                        var _target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                    delegate (Actor pa) {
                                        return pa.setid == merged.mergeSetid && pa.charatype == merged.mergeCharaType;
                                    }
                                );
                        targetList.Add(_target);

                    } else {
                        // No isDead test is made here; a dead target is still added, and the
                        // effect loop below then records nothing for it because it stops on isDead
                        // before the first row.
                        var _target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                    delegate (Actor pa) {
                                        return pa.setid == check.mergeSetid && pa.charatype != commandset.actCharaType;
                                    }
                                );
                        targetList.Add(_target);

                    }

                } else {

                    // 単体指定(味方ID指定)
                    if (commandset.actionRange == 3 && commandset.actionTarget > 0) {
                        // A range-3 command with a positive actionTarget names one ally group, and
                        // actionTarget is first turned into a set id through the party or enemy
                        // group table of the acting side. A range-3 command with actionTarget of
                        // zero or less falls through to the actionTarget checks further down.
                        Actor _target = null;

                        if (commandset.actCharaType == (int)BattleCharaType.Player) {
                            var unit = BattleSettingManager.Instance.GetPartyGroup(commandset.actionTarget);
                            _target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                        delegate (Actor pa) {
                                            return pa.setid == unit.memberSetId && pa.charatype == (int)BattleCharaType.Player;
                                        }
                                    );

                        } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                            var unit = BattleSettingManager.Instance.GetEnemyGroup(commandset.actionTarget);
                            _target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                        delegate (Actor pa) {
                                            return pa.setid == unit.enemySetId && pa.charatype == (int)BattleCharaType.Enemy;
                                        }
                                    );
                        }

                        // A living ally stays the target; a dead one is replaced, and the rule for
                        // the replacement depends on the effect name of the skill's first row.
                        if (!_target.isDead) {
                            targetList.Add(_target);

                        } else {
                            string efName = string.Empty;

                            if (commandset.actCharaType == (int)BattleCharaType.Player) {
                                // 再度抽選
                                var combat2 = BattleSettingManager.Instance.GetSkillSetList(a.actCharaId, commandset.skillId);
                                // For players, only the first row returned by GetSkillSetList
                                // decides the replacement rule.
                                efName = combat2[0].effName;

                            } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                                var combatEnemy2 = BattleSettingManager.Instance.t_enemySkillSet
                                                        .Find(delegate (BattleSetting.T_EnemySkillSet p) {
                                                            return p.enemySetId == commandset.memberId && p.combatSkillId == commandset.skillId;
                                                        }
                                                );
                                efName = combatEnemy2.effName;
                            }

                            // 対象キャラクターが戦闘不能の場合
                            if (efName == "回復") {
                                // 回復ならHpの減っている優先度の高さで抽選
                                var nowCharaList = BattleSettingManager.Instance.d_nowCharaStatus.OrderBy(x => x.nowHpValue);
                                // Heals go to the living same-side actor with the lowest current
                                // HP, by absolute value rather than share of max HP. Example:
                                // actors at 120 of 500 and 90 of 100 HP give the second one, since
                                // 90 comes first in ascending order.
                                foreach (var now in nowCharaList) {
                                    if (now.actCharaType != commandset.actCharaType) { continue; }

                                    if (now.actCharaType == (int)BattleCharaType.Player) {
                                        var target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                            delegate (Actor p) {
                                                // Players are matched on charaid and enemies on
                                                // setid; dead actors are skipped, so the scan moves
                                                // on to the next-lowest HP.
                                                return p.charaid == now.memberCharaId && !p.isDead && p.charatype == (int)BattleCharaType.Player;
                                            }
                                        );
                                        if (target != null) {
                                            targetList.Add(target);
                                            break;
                                        }

                                    } else if (now.actCharaType == (int)BattleCharaType.Enemy) {
                                        var target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                            delegate (Actor p) {
                                                return p.setid == now.memberId && !p.isDead && p.charatype == (int)BattleCharaType.Enemy;
                                            }
                                        );
                                        if (target != null) {
                                            targetList.Add(target);
                                            break;
                                        }
                                    }
                                }

                                // When no living actor of that side is found, the heal falls back
                                // to the caster itself, matched by its set id and side.
                                if (targetList.Count == 0) {
                                    var self = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                                delegate (Actor p) {
                                                    return p.setid == commandset.memberId && p.charatype == commandset.actCharaType;
                                                }
                                    );
                                    targetList.Add(self);
                                }

                            } else {
                                // 弱体化か強化ならランダムで選ぶ
                                List<Actor> _party = new List<Actor>();
                                // Any other effect picks uniformly from the living Player-type
                                // actors, whichever side is acting.
                                foreach (var _chara in SingletonMonoBehaviour<BattleManager>.Instance.CharaList) {
                                    if (_chara.charatype == (int)BattleCharaType.Player && !_chara.isDead) {
                                        _party.Add(_chara);
                                    }
                                }
                                // The integer overload of Random.Range excludes its upper bound,
                                // so r runs from 0 to _party.Count - 1.
                                int r = Random.Range(0, _party.Count);
                                targetList.Add(_party[r]);
                            }
                        }

                    } else if (commandset.actionRange == 1) {
                        // 単体指定
                        var _target = SingletonMonoBehaviour<BattleManager>.Instance.CharaList.Find(
                                    delegate (Actor pa) {
                                        return pa.setid == commandset.actionTarget && pa.charatype == commandset.actCharaType;
                                    }
                                );
                        // A range-1 command hits the actor of the acting side whose setid equals
                        // actionTarget; if that actor is dead the target list stays empty, yet the
                        // action still runs, so the notice shows and SP is spent.
                        if (!_target.isDead) {
                            targetList.Add(_target);
                        }


                    } else if (commandset.actionTarget == -2) {
                        // 味方以外（自分含む）
                        foreach (var _chara in SingletonMonoBehaviour<BattleManager>.Instance.CharaList) {
                            // Every living actor on either side is taken except those whose
                            // charaid equals the caster's memberCharaId.
                            if (_chara.charaid == commandset.memberCharaId) { continue; }
                            if (!_chara.isDead) {
                                targetList.Add(_chara);
                            }
                        }



                    } else if (commandset.actionTarget == -1) {
                        // 全敵体
                        foreach (var _chara in SingletonMonoBehaviour<BattleManager>.Instance.CharaList) {
                            // Every living actor of the side opposite the acting one.
                            if (commandset.actCharaType == (int)BattleCharaType.Player) {
                                if (_chara.charatype == (int)BattleCharaType.Enemy && !_chara.isDead) {
                                    targetList.Add(_chara);
                                }
                            } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                                if (_chara.charatype == (int)BattleCharaType.Player && !_chara.isDead) {
                                    targetList.Add(_chara);
                                }
                            }
                        }

                    } else if (commandset.actionTarget == 0) {
                        // 全方位
                        foreach (var _chara in SingletonMonoBehaviour<BattleManager>.Instance.CharaList) {
                            // Every living actor of the acting side.
                            if (commandset.actCharaType == (int)BattleCharaType.Player) {
                                if (_chara.charatype == (int)BattleCharaType.Player && !_chara.isDead) {
                                    targetList.Add(_chara);
                                }
                            } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                                if (_chara.charatype == (int)BattleCharaType.Enemy && !_chara.isDead) {
                                    targetList.Add(_chara);
                                }

                            }
                        }

                    }

                }

                // 変数
                int skillid = commandset.skillId;
                List<BattleSetting.T_SkillSetList> combat = new List<BattleSetting.T_SkillSetList>();
                List<BattleSetting.T_EnemySkillSet> combatEnemy = new List<BattleSetting.T_EnemySkillSet>();

                string skillname = string.Empty;
                int expendSp = 0;
                bool isHeal = false;

                // The effect lists run parallel: entry j of each describes the same skill row, in
                // the order the rows were returned, so combat[j] or combatEnemy[j] also matches
                // effName[j] further down.
                List<string> effName = new List<string>();
                List<int> effAccrate = new List<int>();
                List<string> effAttribute = new List<string>();
                List<string> effVariable = new List<string>();
                List<int> effTime = new List<int>();
                List<string> effHitEffect = new List<string>();
                List<int> effTurn = new List<int>();
                List<int> effPower = new List<int>();
                List<string> effElement = new List<string>();


                if (a.actCharaType == (int)BattleCharaType.Player) {
                    // 行動がキャラクターの場合
                    combat = BattleSettingManager.Instance.GetSkillSetList(a.actCharaId, skillid);
                    // The first row supplies the name shown in the notice and the SP cost; enemy
                    // actions leave expendSp at 0.
                    skillname = combat[0].showName;
                    expendSp = combat[0].expendSp;

                    foreach (var c in combat) {
                        effName.Add(c.effName);
                        effAccrate.Add(c.effAccrate);
                        effAttribute.Add(c.effAttribute);
                        effVariable.Add(c.effVariable);
                        effTime.Add(c.effTime);
                        effHitEffect.Add(c.effHitEffect);
                        effTurn.Add(c.effTurn);
                        effPower.Add(c.effPower);
                        effElement.Add(c.effElement);
                    }
                } else if (a.actCharaType == (int)BattleCharaType.Enemy) {
                    // 行動が敵キャラクターの場合
                    combatEnemy = BattleSettingManager.Instance.t_enemySkillSet.FindAll(
                                delegate (BattleSetting.T_EnemySkillSet p) {
                                    return p.combatSkillId == skillid && p.enemySetId == a.actSetId;
                                }
                            );

                    // Enemy rows are all T_EnemySkillSet entries for this skill id and set id, and
                    // the first one supplies the name shown in the notice.
                    skillname = combatEnemy[0].showName;

                    foreach (var c in combatEnemy) {
                        effName.Add(c.effName);
                        effAccrate.Add(c.effAccrate);
                        effAttribute.Add(c.effAttribute);
                        effVariable.Add(c.effVariable);
                        effTime.Add(c.effTime);
                        effHitEffect.Add(c.effHitEffect);
                        effTurn.Add(c.effTurn);
                        effPower.Add(c.effPower);
                        effElement.Add(c.effElement);
                    }
                }

                // ボイスネーム
                string voice = commandset.voiceName;


                // 攻撃側の制御
                Attack(skillname, expendSp, counter, voice);

                // 被ダメージ演出
                List<string> hiteffect = new List<string>();
                // Hit-effect and buff-effect names are gathered once per action from the non-empty
                // fields of every row; the same two list objects go into every target's
                // CreateEffect_Data, so changes made to them in the effect coroutine are seen by
                // all targets.
                List<string> filename = new List<string>();
                if (a.actCharaType == (int)BattleCharaType.Player) {
                    for (int id = 0; id < combat.Count; id++) {
                        if (combat[id].effHitEffect != string.Empty) {
                            hiteffect.Add(combat[id].effHitEffect);
                        }

                        if (combat[id].buffEffect != string.Empty) {
                            filename.Add(combat[id].buffEffect);
                        }
                    }

                } else if (a.actCharaType == (int)BattleCharaType.Enemy) {
                    for (int id = 0; id < combatEnemy.Count; id++) {
                        if (combatEnemy[id].effHitEffect != string.Empty) {
                            hiteffect.Add(combatEnemy[id].effHitEffect);
                        }

                        if (combatEnemy[id].buffEffect != string.Empty) {
                            filename.Add(combatEnemy[id].buffEffect);
                        }
                    }

                }

                // Emptied before the targets are processed so that slot k belongs to target k of
                // this action.
                hiteffectIndex.Clear();

                // ダメージ等の計算
                int index = 0;
                List<int> damage = null;

                // One entry per target in targetList order; the effect coroutine and the HP step
                // after the wait both read it by that position.
                List<CreateEffect_Data> dataList = new List<CreateEffect_Data>();

                foreach (var t in targetList) {
                    // 攻撃対象一人に対しての処理
                    damage = new List<int>();
                    List<bool> isAttackSuccess = new List<bool>();
                    List<bool> isBuffDebuffSuccess = new List<bool>();

                    // After a miss the remaining rows are not rolled: attack and heal rows add
                    // false to isAttackSuccess, every other row adds false to isBuffDebuffSuccess.
                    bool isMiss = false;

                    for (int j = 0; j < effName.Count; j++) {
                        if (t.isDead) { break; }
                        if (isMiss) {
                            if (effName[j] == "攻撃" || effName[j] == "回復") {
                                isAttackSuccess.Add(false);
                            } else {
                                isBuffDebuffSuccess.Add(false);
                            }
                            continue;
                        }

                        // For an attack row, effTime[j] hits are rolled. Pass i takes the
                        // parameters of row i when that row exists and is an attack, otherwise it
                        // keeps the ones already taken, so a single attack row with effTime 3
                        // gives three DamageCalc calls with the same values. Damage values are
                        // appended across rows, so two attack rows of two hits each leave four
                        // values for the target.
                        if (effName[j] == "攻撃") {
                            int _effAccrate = -1;
                            int _effPower = -1;
                            string _effAttribute = string.Empty;
                            string _effElement = string.Empty;
                            int _effTime = 0;

                            for (int i = 0; i < effTime[j]; i++) {
                                if (effName.Count > i) {
                                    if (effName[i] == "攻撃") {
                                        _effAccrate = effAccrate[i];
                                        _effPower = effPower[i];
                                        _effAttribute = effAttribute[i];
                                        _effElement = effElement[i];
                                        _effTime = effTime[i];
                                    }
                                }

                                // A pass that has not yet met an attack row leaves _effAccrate at
                                // -1 and is skipped without a roll.
                                if (_effAccrate != -1) {
                                    damage.Add(SingletonMonoBehaviour<BattleManager>.Instance.DamageCalc(commandset, _effAccrate, _effPower, _effAttribute, _effElement, _effTime, t));

                                } else {
                                    continue;
                                }

                                // ダメージ計算
                                if (damage[damage.Count - 1] == 0) {
                                    // 攻撃失敗
                                    isAttackSuccess.Add(false);
                                    // A zero from DamageCalc counts as a miss: it is recorded, and
                                    // the remaining hits of this row and all later rows are
                                    // dropped.
                                    isMiss = true;
                                    break;
                                } else {
                                    // 攻撃成功
                                    isAttackSuccess.Add(true);
                                }
                            }

                            // When every pass was skipped, for example with rows [強化, 攻撃 with
                            // effTime 1] where the only pass sees the 強化 row, attack rows are
                            // scanned from the start and each one found is rolled once, until one
                            // whose effTime equals the number rolled so far. These rolls add no
                            // entries to isAttackSuccess.
                            if (damage.Count == 0) {
                                int _j = 0;
                                int _kaisuu = 0;
                                while (true) {
                                    if (effName[_j] == "攻撃") {
                                        _kaisuu += 1;
                                        _effAccrate = effAccrate[_j];
                                        _effPower = effPower[_j];
                                        _effAttribute = effAttribute[_j];
                                        _effElement = effElement[_j];
                                        _effTime = effTime[_j];

                                        damage.Add(SingletonMonoBehaviour<BattleManager>.Instance.DamageCalc(commandset, _effAccrate, _effPower, _effAttribute, _effElement, _effTime, t));

                                        if (effTime[_j] == _kaisuu) {
                                            break;
                                        }
                                    }
                                    _j += 1;

                                }
                            }

                            // The target's hit reaction plays half a second later, once for each
                            // attack row, whether or not it hit.
                            DOVirtual.DelayedCall(0.5f, () => {
                                t.Hit();
                            });


                        } else if (effName[j] == "回復") {
                            // 回復
                            isHeal = true;
                            // HealCalc writes the restored HP or SP into the status itself; the
                            // amount goes into damage only for the log shown by the effect
                            // coroutine. isHeal is declared outside the target loop, so once set
                            // it stays true for the remaining targets of the action.
                            int _damage = HealCalc(commandset, effAccrate[j], effVariable[j], effPower[j], t);
                            damage.Add(_damage);

                            // Zero means the heal missed: the roll failed, the variable was
                            // neither HP nor SP, or the amount rounded to zero.
                            if (_damage == 0) {
                                // 回復失敗
                                isAttackSuccess.Add(false);
                                isMiss = true;
                                break;
                            } else {
                                // 回復成功
                                isAttackSuccess.Add(true);
                            }

                        } else if (effName[j] == "弱体化" || effName[j] == "強化") {
                            // Players pass combat[j] and enemies combatEnemy[j]; both lists were
                            // built from the same rows as effName, so index j points at the row
                            // being handled. On a hit AbnormalState queues the status icon.
                            if (commandset.actCharaType == (int)BattleCharaType.Player) {
                                isBuffDebuffSuccess.Add(Buff_DebuffCalc(commandset, combat[j], effAccrate[j], effVariable[j], effPower[j], effName[j], effTurn[j], t));
                                if (isBuffDebuffSuccess[isBuffDebuffSuccess.Count - 1]) {
                                    AbnormalState(effName[j], effVariable[j], t);
                                }

                            } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                                isBuffDebuffSuccess.Add(Buff_DebuffCalc_Enemy(commandset, combatEnemy[j], effAccrate[j], effVariable[j], effPower[j], effName[j], effTurn[j], t));
                                if (isBuffDebuffSuccess[isBuffDebuffSuccess.Count - 1]) {
                                    AbnormalState(effName[j], effVariable[j], t);
                                }
                            }

                        } else if (effName[j] == "付与" || effName[j] == "付帯") {
                            // Enchant rows roll both hit and resistance in EnchantCalc, and only a
                            // success registers the ailment.
                            if (commandset.actCharaType == (int)BattleCharaType.Player) {
                                // 付与
                                isBuffDebuffSuccess.Add(EnchantCalc(commandset, effAccrate[j], effVariable[j], t));

                                if (isBuffDebuffSuccess[isBuffDebuffSuccess.Count - 1]) {
                                    EnchantStatus(combat[j], effName[j], effVariable[j], effTime[j], effHitEffect[j], effTurn[j], t);
                                }

                            } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                                isBuffDebuffSuccess.Add(EnchantCalc(commandset, effAccrate[j], effVariable[j], t));

                                if (isBuffDebuffSuccess[isBuffDebuffSuccess.Count - 1]) {
                                    EnchantStatus_Enemy(combatEnemy[j], effName[j], effVariable[j], effTime[j], effHitEffect[j], effTurn[j], t);
                                }
                            }


                        } else if (effName[j] == "消去") {
                            // Removal rolls each enchant inside EnchantRemove and adds no flag to
                            // either success list.
                            EnchantRemove(effAccrate[j], t);
                        }
                    }

                    // Each sleep row on this target, matched by memberId, memberCharaId and side,
                    // is rolled with a chance set by its effectTurn, and the rows that pass are
                    // collected into list.
                    List<BattleSetting.D_EnchantStatus> list = new List<BattleSetting.D_EnchantStatus>();
                    // エフェクトを出す前に付与の判定を行う
                    foreach (var _enchant in BattleSettingManager.Instance.d_enchantStatus) {
                        if (_enchant.memberId == t.memberid && _enchant.memberCharaId == t.charaid && _enchant.actCharaType == t.charatype) {
                            int add = -1;
                            // effectTurn 2, 3 and 4 give 25, 50 and 100; other values keep -1 and
                            // never pass. Random.Range(1, 100) returns 1 to 99, so 100 always
                            // passes and 25 passes on 25 of 99 rolls.
                            if (_enchant.statusParameter == "睡眠") {
                                // 睡眠は攻撃されたら1ターン継続
                                if (_enchant.effectTurn == 2) {
                                    add = 25;
                                } else if (_enchant.effectTurn == 3) {
                                    add = 50;
                                } else if (_enchant.effectTurn == 4) {
                                    add = 100;
                                }

                                int _r = Random.Range(1, 100);
                                if (_r <= add) {
                                    list.Add(_enchant);
                                }
                            }
                        }
                    }


                    // The delayed lambda runs after index has moved on, so it captures this copy
                    // of the target's position.
                    int _i = index;
                    // The cursor slot and the pending count are added now rather than in the
                    // delayed call, so the WaitUntil after the loop cannot see zero before the
                    // effect coroutines have started.
                    hiteffectIndex.Add(0);
                    effectRemaining++;

                    // effTime[0], the hit count of the first row, sets how many attack flags the
                    // effect coroutine reads for this target.
                    CreateEffect_Data data = new CreateEffect_Data(hiteffect, filename, isAttackSuccess, isBuffDebuffSuccess, t, effTime[0], damage, isHeal);

                    dataList.Add(data);

                    // The half-second delay lines the effects up with the Hit call scheduled
                    // above.
                    DOVirtual.DelayedCall(0.5f, () => {
                        CoroutineHandler.StartStaticCoroutine(RunEffect(dataList, _i));
                    });

                    index++;
                }


                // Each effect coroutine counts down effectRemaining when it finishes, and the action
                // does not move on until every one of them has finished.
                yield return new WaitUntil(() => effectRemaining == 0);

                foreach (var t in targetList) {
                    // Each target's damage list is taken from dataList at that target's position
                    // in targetList.
                    SingletonMonoBehaviour<BattleManager>.Instance.Damage_Hp_Sub(commandset, t, dataList[targetList.IndexOf(t)].damage);

                }

                SingletonMonoBehaviour<BattleManager>.Instance.DeadCharaUIHide(targetList);

                yield return new WaitForSeconds(1);


                // Once AnnihilationParty reports true, the remaining actions of the turn are not
                // run.
                if (SingletonMonoBehaviour<BattleManager>.Instance.AnnihilationParty()) {
                    battleEnd = true;
                    break;
                }

                counter += 1;
            }

            yield return new WaitForSeconds(0.1f);

            // An annihilation stops this coroutine and moves the battle to BattleEnd; otherwise
            // the battle moves to TurnEnd.
            if (battleEnd) {
                CoroutineHandler.StopStaticCoroutine(this.combatCoroutine);
                this.combatCoroutine = null;

                SingletonMonoBehaviour<BattleManager>.Instance.BattleStateChange(BattleStateOrder.BattleEnd);

            } else {
                SingletonMonoBehaviour<BattleManager>.Instance.BattleStateChange(BattleStateOrder.TurnEnd);
            }


            yield return null;
        }

        /// <summary>
        /// Contract for an action that one actor carries out against one target.
        /// </summary>
        public interface ICombat {
            void Exec(Actor owner, Actor target);
        }

        // A: 攻撃側
        public class CombatAttack : ICombat {
            public CombatAttack() { }

            /// <summary>
            /// 物理攻撃を実行します
            /// </summary>
            /// <param name="owner"></param>
            /// <param name="target"></param>
            public void Exec(Actor owner, Actor target) {
                foreach (var c in BattleSettingManager.Instance.d_commandSet) {

                }
            }
        }

        /// <summary>
        /// Returns true only when a skill row exists for the command and has a cut-in effect, after
        /// starting that cut-in with its sound; Combat then waits for it. Both sides are looked up
        /// in t_skillSet: players by memberCharaId, enemies by memberId.
        /// </summary>
        private bool CheckCutin(BattleSetting.D_CommandSet commandset) {
            BattleSetting.T_SkillSetList skillSet = null;

            if (commandset.actCharaType == (int)BattleCharaType.Player) {
                // キャラの場合
                skillSet = BattleSettingManager.Instance.t_skillSet.Find(delegate (BattleSetting.T_SkillSetList p) {
                    return p.combatSkillId == commandset.skillId && p.memberCharaId == commandset.memberCharaId;
                });

            } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                skillSet = BattleSettingManager.Instance.t_skillSet.Find(delegate (BattleSetting.T_SkillSetList p) {
                    return p.combatSkillId == commandset.skillId && p.memberId == commandset.memberId;
                });
            }

            if (skillSet == null) { return false; }

            if (skillSet.cutinEffect != string.Empty) {
                this.battle_cutin.Show(skillSet.cutinEffect, skillSet.cutinEffectSe);
                return true;
            }

            return false;
        }

        /// <summary>
        /// index is Combat's counter, the position of the current action, used as a position in
        /// CharaList. The actor's voice plays, its name fills %c and the skill name fills %s of the
        /// mes_battle_action01 text, and a Player's SP cost comes off its current status. Combat
        /// calls this before any roll, so the cost is paid even when every effect misses.
        /// </summary>
        private void Attack(string _skillname, int _expendSp, int index, string voiceName) {

            // 戦闘IDから取得
            var _c = SingletonMonoBehaviour<BattleManager>.Instance.CharaList[index];

            // ボイス再生
            _c.Attack(voiceName);

            int id = _c.charaid;

            var dialog = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_action01");

            string name = string.Empty;

            if (_c.charatype == (int)BattleCharaType.Player) {
                // メンバーの場合
                name = CharaStatusManager.Instance.d_hireCharaData[id].hireCharaName;

                // SP表示をはがす
                var nowmember = BattleSettingManager.Instance.GetNowCharaStatus(_c.memberid, _c.charaid, (int)BattleCharaType.Player);
                nowmember.nowSpValue -= _expendSp;

            } else if (_c.charatype == (int)BattleCharaType.Enemy) {
                // 敵の場合
                name = DataBaseHolder_GuildMaster.Instance.GetMonster().Find(delegate (Monster p) {
                    return p.id == _c.charaid;
                }).name;
            }

            string skillname = _skillname;
            string _name = dialog.message.Replace("%c", name);
            string name2 = _name.Replace("%s", skillname);

            battle_notice.Show(name2);

        }

        /// <summary>
        /// Spawns a named effect under BattleController/BattleEffect at the unit's position raised
        /// by one on y, plus the given offsets. Example: a unit at (2, 0, 5) with addx 0.3 and addy
        /// -0.2 gives (2.3, 0.8, 5).
        /// </summary>
        private void CreateEffect(string filename, Vector3 unitPosition, float addx = 0, float addy = 0) {
            Vector3 pos = unitPosition;
            SingletonMonoBehaviour<BattleManager>.Instance.CreateEffect(GameObject.Find("BattleController/BattleEffect").gameObject,
                                                                        filename,
                                                                        new Vector3(pos.x + addx, pos.y + 1 + addy, pos.z)
                                                            );

        }

        // Runs one target's effect coroutine and counts it as finished afterwards.
        private IEnumerator RunEffect(List<CreateEffect_Data> data, int index) {
            // Yielding the Coroutine handle resumes here once the inner coroutine ends, whether by
            // yield break or by running out, so every path reaches the decrement and Combat's wait
            // can complete.
            yield return CoroutineHandler.StartStaticCoroutine(CreateEffect_Coroutine(data, index));
            effectRemaining--;
        }

        /// <summary>
        /// Plays one target's hit effects, damage or heal logs and ailment effects, reading its
        /// entry in data by index and using hiteffectIndex[index] as the position in both hiteffect
        /// and damage. For hits that are not heals it also subtracts each shown damage value from
        /// the target's current HP, clamping at zero.
        /// </summary>
        private IEnumerator CreateEffect_Coroutine(List<CreateEffect_Data> data,int index) {

            List<string> hiteffect = data[index].hiteffect;
            List<string> filenames = data[index].filenames;
            List<bool> attackResult = data[index].attackResult;
            List<bool> result = data[index].result;
            Actor t = data[index].target;
            int effTime = data[index].effTime;
            List<int> damage = data[index].damage;
            bool isHeal = data[index].isHeal;

            isEffectEnd = false;
            // When there are fewer hit-effect names than damage values, the first name is
            // repeated. Example: hiteffect [ef_a] with damage [10, 12, 8] becomes [ef_a, ef_a,
            // ef_a]; the list is shared by every target of the action, so the padding carries over
            // to them.
            if (hiteffect.Count != damage.Count) {
                while(hiteffect.Count < damage.Count) {
                    hiteffect.Add(hiteffect[0]);
                }
            }

            int i = 0;

            #region 被弾エフェクト
            while (true) {
                // Hit effects play only while the cursor is below the number of names; otherwise
                // the ailment part below follows directly.
                if (hiteffect.Count > hiteffectIndex[index]) {
                    // 攻撃成功
                    if (attackResult.Count != 0) {
                        // With attack flags, up to effTime hits are shown in order; without them,
                        // as for a skill with only buff or enchant rows, one hit effect plays and
                        // the cursor moves on.
                        for (int j = 0; j < effTime; j++) {

                            // A false flag shows the miss effect and ends the coroutine, so
                            // neither later hits nor ailment effects are shown for this target.
                            if (attackResult[j] == false) {
                                // 回避
                                CreateEffect("ef_miss", t.transform.position);
                                yield return new WaitForSeconds(0.7f);
                                isEffectEnd = true;
                                yield break;

                            } else {
                                bool damageFlag = false;

                                // A hit shows nothing when no damage value is left at the cursor
                                // or the value is zero, and the cursor then stays where it is.
                                if (damage.Count <= hiteffectIndex[index]) {
                                    damageFlag = true;

                                } else if (damage[hiteffectIndex[index]] == 0) {
                                    damageFlag = true;
                                }

                                if (!damageFlag) {
                                    if (t.charatype == (int)BattleCharaType.Player && !t.isDead) {
                                        var _status = BattleSettingManager.Instance.GetNowCharaStatus(t.memberid, t.charaid, (int)BattleCharaType.Player);

                                        var _party = SingletonMonoBehaviour<BattleManager>.Instance.battle_area_party_List.Find(
                                                            delegate (battle_area_party_member p) {
                                                                return p.charaid == t.charaid;
                                                            }
                                                        );

                                        // Multi-hit skills use shorter log timings, 0.1 and 0.2,
                                        // than single hits, 0.3 and 1; heals only show the log,
                                        // since HealCalc already applied them.
                                        if (effTime > 1) {

                                            if (isHeal) {
                                                _party.ShowHealLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                            } else {
                                                _party.ShowDamageLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                                _status.nowHpValue -= damage[hiteffectIndex[index]];
                                            }
                                        } else {

                                            if (isHeal) {
                                                _party.ShowHealLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                            } else {
                                                _party.ShowDamageLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                                _status.nowHpValue -= damage[hiteffectIndex[index]];
                                            }
                                        }

                                        // Current HP is clamped so that repeated hits never take
                                        // it below zero.
                                        if (_status.nowHpValue < 0) {
                                            _status.nowHpValue = 0;
                                        }


                                    } else if (t.charatype == (int)BattleCharaType.Enemy && !t.isDead) {
                                        // Enemy panels come from BattleManager's list, matched by
                                        // setid against the target's memberid.
                                        var enemy = SingletonMonoBehaviour<BattleManager>.Instance.battle_area_enemy_List.Find(
                                                            delegate (battle_area_enemy p) {
                                                                return p.setid == t.memberid;
                                                            }
                                                        );

                                        var _status = BattleSettingManager.Instance.GetNowCharaStatus(t.memberid, t.charaid, (int)BattleCharaType.Enemy);

                                        if (effTime > 1) {
                                            if (isHeal) {
                                                enemy.ShowHealLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                            } else {
                                                enemy.ShowDamageLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                                _status.nowHpValue -= damage[hiteffectIndex[index]];
                                            }
                                        } else {
                                            if (isHeal) {
                                                enemy.ShowHealLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                            } else {
                                                enemy.ShowDamageLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                                _status.nowHpValue -= damage[hiteffectIndex[index]];
                                            }
                                        }

                                        if (_status.nowHpValue < 0) {
                                            _status.nowHpValue = 0;
                                        }
                                    }

                                    Vector3 pos = t.transform.position;

                                    float addx = 0;
                                    float addy = 0;

                                    // Hits after the first are scattered by up to half a unit in x
                                    // and y so repeated effects do not fully overlap.
                                    if (j != 0) {
                                        addx = Random.Range(-0.5f, 0.5f);
                                        addy = Random.Range(-0.5f, 0.5f);
                                    }

                                    CreateEffect(hiteffect[hiteffectIndex[index]], pos, addx, addy);
                                    // The cursor moves only after a shown hit, so damage values
                                    // and effect names stay paired.
                                    hiteffectIndex[index] = hiteffectIndex[index] + 1;

                                    // Multi-hit skills wait 0.3 seconds between hits; single hits
                                    // go straight to the 0.7-second pause below.
                                    if (effTime > 1) {
                                        yield return new WaitForSeconds(0.3f);
                                    }

                                }
                            }

                        }

                        yield return new WaitForSeconds(0.7f);
                    }
                    // 強化魔法
                    else {
                        CreateEffect(hiteffect[hiteffectIndex[index]], t.transform.position);
                        hiteffectIndex[index] = hiteffectIndex[index] + 1;

                        yield return new WaitForSeconds(0.7f);
                    }

                }

                #endregion

                // エフェクト数だけ繰り返し
                var target = BattleSettingManager.Instance.GetNowCharaStatus(t.memberid, t.charaid, t.charatype);

                // 生きているか判定
                if (target.nowHpValue > 0) {
                    // ステータス異常計算
                    if (result.Count == 0) {
                        // With no buff or enchant flags there is nothing more to show for this
                        // target.
                        isEffectEnd = true;
                        yield break;
                    } else {
                        if (result.Count > i) {
                            // Each flag plays the buff effect at the same position in filenames on
                            // success, or the miss effect on failure, 0.7 seconds apart, and the
                            // coroutine ends after the last flag. Names and flags are paired only
                            // by position.
                            while (true) {
                                if (result.Count == i) {
                                    isEffectEnd = true;
                                    yield break;
                                }

                                if (result[i] == false) {

                                    CreateEffect("ef_miss", t.transform.position);
                                    i++;

                                } else {

                                    CreateEffect(filenames[i], t.transform.position);
                                    i++;
                                }

                                yield return new WaitForSeconds(0.7f);

                            }

                        } else {

                            if (i == filenames.Count) {
                                break;
                            }

                            if (result[i] == true) {
                                CreateEffect(filenames[i], t.transform.position);
                            } else {
                                CreateEffect("ef_miss", t.transform.position);
                            }

                            i += 1;

                            yield return new WaitForSeconds(0.7f);
                        }


                    }

                } else {
                    // A target whose current HP, read again after the hit effects, is 0 or below
                    // gets no ailment effects.
                    isEffectEnd = true;
                    yield break;
                }


            }
            this.isEffectEnd = true;
        }

        /// <summary>
        /// Returns the amount restored, or 0 on a miss. The roll is 1 to 99 against effAccrate, so
        /// 100 always hits. The amount is the caster's lowAtkValue times effPower percent, rounded
        /// with Mathf.Round, which sends halves to the even neighbour. Example: lowAtkValue 120 and
        /// effPower 50 give 60; a target at 450 of 480 HP is set to 480, and the method still
        /// returns 60.
        /// </summary>
        private int HealCalc(BattleSetting.D_CommandSet commandset, int effAccrate, string effVariable, int effPower, Actor target) {
            int damage = 0;
            string targetname = target.memberid.ToString() + target.charaid.ToString();
            int r = Random.Range(1, 100);

            if (r <= effAccrate) {
                // 必中で通常命中
                int id = -1;

                // The caster's member id comes from s_battleParty for players and from
                // d_enemyGroupSet for enemies, and is used only to fetch the caster's current
                // status.
                if (commandset.actCharaType == (int)BattleCharaType.Player) {
                    id = PartySettingManager.Instance.s_battleParty.Find(
                                                delegate (PartySetting.S_BattleParty p) {
                                                    return p.partyCharaId == commandset.memberCharaId;
                                                }).memberId;

                } else if (commandset.actCharaType == (int)BattleCharaType.Enemy) {
                    id = BattleSettingManager.Instance.d_enemyGroupSet.Find(
                                                delegate (BattleSetting.D_EnemyGroupSet p) {
                                                    return p.enemySetId == commandset.memberId && p.actCharaType == (int)BattleCharaType.Enemy;
                                                }).enemySetId;

                }
                // The caster's status supplies lowAtkValue; the target's current status is raised
                // and its set status gives the cap.
                var nowacter = BattleSettingManager.Instance.GetNowCharaStatus(id, commandset.memberCharaId, commandset.actCharaType);
                var nowTarget = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);

                // HPを回復する
                if (effVariable == "HP") {
                    float a = (float)nowacter.lowAtkValue * effPower * 0.01f;
                    damage = (int)Mathf.Round(a);

                    if (BattleSettingManager.Instance.GetSetCharaStatus(target.memberid, target.charaid, target.charatype).maxHpValue
                                                    < (damage + nowTarget.nowHpValue)) {
                        nowTarget.nowHpValue = BattleSettingManager.Instance.GetSetCharaStatus(target.memberid, target.charaid, target.charatype).maxHpValue;
                    } else {
                        nowTarget.nowHpValue = damage + nowTarget.nowHpValue;
                    }


                } else if (effVariable == "SP") {
                    // SP uses the same lowAtkValue formula and is capped at maxSpValue.
                    float a = (float)nowacter.lowAtkValue * effPower * 0.01f;
                    damage = (int)Mathf.Round(a);

                    if (BattleSettingManager.Instance.GetSetCharaStatus(target.memberid, target.charaid, target.charatype).maxSpValue
                                                    < (damage + nowTarget.nowSpValue)) {
                        nowTarget.nowSpValue = BattleSettingManager.Instance.GetSetCharaStatus(target.memberid, target.charaid, target.charatype).maxSpValue;
                    } else {
                        nowTarget.nowSpValue = damage + nowTarget.nowSpValue;
                    }
                }
            }

            return damage;
        }

        /// <summary>
        /// Rolls a player's buff or debuff against effAccrate and registers it on a hit; the return
        /// value is the hit roll alone, which Combat uses to decide whether to show the status
        /// icon.
        /// </summary>
        private bool Buff_DebuffCalc(BattleSetting.D_CommandSet commandset, BattleSetting.T_SkillSetList skillSet, int effAccrate, string effVariable, int effPower, string effName, int effTurn, Actor target) {
            bool isHit = false;

            int r = Random.Range(1, 100);

            if (r <= effAccrate) {
                // 命中
                isHit = true;

                // 追加の判定
                int bd = BattleSettingManager.Instance.d_abnormalStatus.FindIndex(
                            delegate (BattleSetting.D_AbnormalStatus p) {
                                return p.memberId == target.memberid && target.charaid == p.memberCharaId && p.actCharaType == target.charatype && p.effectName == effName && effVariable == p.statusParameter;
                            }
                        );
                // A hit on a target that already carries the same effect name and parameter only
                // resets that entry's effectCount to 1 and returns true, so the effect is
                // refreshed rather than stacked and its value is not recalculated.
                if (bd > -1) {
                    BattleSettingManager.Instance.d_abnormalStatus[bd].effectCount = 1;
                    return isHit;
                }


                int id = PartySettingManager.Instance.s_battleParty.Find(
                                                          delegate (PartySetting.S_BattleParty p) {
                                                              return p.partyCharaId == commandset.memberCharaId;
                                                          }).memberId;

                var acter = BattleSettingManager.Instance.GetNowCharaStatus(id, commandset.memberCharaId, commandset.actCharaType);
                var nowTarget = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);

                int calcValue = -1;
                var targetSet = BattleSettingManager.Instance.GetSetCharaStatus(target.memberid, target.charaid, target.charatype);
                // The value is worked out by BattleManager from the target's current and set
                // status and effPower, then stored with the turn count, an effect count of 1, the
                // ailment icon looked up by effName plus effVariable, and the skill's recovery
                // rates and damage value.
                calcValue = SingletonMonoBehaviour<BattleManager>.Instance.BuffDebuff_Calc(effVariable, effName, nowTarget, targetSet, effPower);

                var icon = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(effName + effVariable);
                BattleSettingManager.Instance.Set_AbnormalStatus(target.memberid, target.charaid, target.charatype, effName,
                                                                effVariable, calcValue, effTurn, 1, icon.iconimage,
                                                                skillSet.buffRecoveryRate1, skillSet.buffRecoveryRate2, skillSet.buffRecoveryRate3,
                                                                skillSet.buffRecoveryRate4, skillSet.buffRecoveryRate5, skillSet.buffDamageValue);
            }

            return isHit;
        }

        /// <summary>
        /// Returns true only when both rolls succeed: the hit roll against effAccrate, then a
        /// resistance roll against the target's lowResValue. An empty effVariable always returns
        /// false.
        /// </summary>
        private bool EnchantCalc(BattleSetting.D_CommandSet commandset, int effAccrate, string effVariable, Actor target) {
            bool isHit = false;

            int r = Random.Range(1, 100);
            if (r <= effAccrate) {
                // 命中
                if (effVariable == string.Empty) {
                    // 効果パラメータが空白ならレジストカット無視
                    isHit = false;

                } else {

                    int l = Random.Range(1, 100);

                    var nowTarget = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);

                    // Rolls at or below lowResValue resist. Example: effAccrate 80 and lowResValue
                    // 30 land on 80 of 99 hit rolls, then on 69 of 99 resistance rolls.
                    if (l <= nowTarget.lowResValue) {
                        // レジスト成功
                        isHit = false;

                    } else {
                        // 命中成功
                        isHit = true;
                    }


                }

            }

            return isHit;
        }

        /// <summary>
        /// Shows the status icon of effName plus effVariable on the target's panel half a second
        /// later, in step with the hit effect. Players are found in partyset_panel by charaid,
        /// enemies in this object's enemy panel list by charaid and setid.
        /// </summary>
        private void AbnormalState(string effName, string effVariable, Actor target) {

            var aliment = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(effName + effVariable);

            if (target.charatype == (int)BattleCharaType.Player) {
                var party = SingletonMonoBehaviour<BattleManager>.Instance.partyset_panel.Find(
                            delegate (battle_partyset_panel p) {
                                return p.charaid == target.charaid;
                            }
                        );

                DOVirtual.DelayedCall(0.5f, () => {
                    party.SetStatusIcon(aliment.iconimage);
                });

            } else {
                var enemy = this.battle_area_enemy.Find(
                            delegate (battle_area_enemy p) {
                                return p.charaid == target.charaid && p.setid == target.setid;
                            }
                        );

                DOVirtual.DelayedCall(0.5f, () => {
                    enemy.SetStatusIcon(aliment.iconimage);
                });
            }


        }

        /// <summary>
        /// Applies a player-cast enchant to the target: shows its icon, marks action-blocking
        /// ailments in the battle action and group tables, then registers the enchant or refreshes
        /// an existing one. The existing-entry lookup matches target, side, effect name and
        /// parameter, and is made before anything else changes.
        /// </summary>
        private void EnchantStatus(BattleSetting.T_SkillSetList skillSet, string effName, string effVariable, int effTime,
                                    string effHitEffect, int effTurn, Actor target) {

            var aliment = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(effName + effVariable);

            // 追加の判定
            int bd = BattleSettingManager.Instance.d_enchantStatus.FindIndex(
                        delegate (BattleSetting.D_EnchantStatus p) {
                            return p.memberId == target.memberid && target.charaid == p.memberCharaId && p.actCharaType == target.charatype && p.effectName == effName && effVariable == p.statusParameter;
                        }
                    );


            // For any effect name other than these three, the hit effect is spawned effTime times
            // at once at the target's position.
            if (effName != "攻撃" && effName != "付帯" && effName != "付与") {
                for (var i = effTime; i > 0; i--) {
                    var pos = target.transform.position;
                    CreateEffect(effHitEffect, pos);
                }
            }


            battle_partyset_panel partyPanel = null;

            // アイコンをだす
            if (target.charatype == (int)BattleCharaType.Player) {
                partyPanel = SingletonMonoBehaviour<BattleManager>.Instance.partyset_panel.Find(
                                delegate (battle_partyset_panel p) {
                                    return p.charaid == target.charaid;
                                }
                            );

                DOVirtual.DelayedCall(0.5f, () => {
                    partyPanel.SetAlimentIcon(aliment.iconimage);
                });


            } else if (target.charatype == (int)BattleCharaType.Enemy) {
                var enemy = this.battle_area_enemy.Find(
                            delegate (battle_area_enemy p) {
                                return p.charaid == target.charaid && p.setid == target.setid;
                            }
                        );

                DOVirtual.DelayedCall(0.5f, () => {
                    enemy.SetAlimentIcon(aliment.iconimage);
                });

            }

            // 行動不可の状態異常だった場合、action_state を2にする
            if (aliment.eff_variable == "睡眠" || aliment.eff_variable == "石化" || aliment.eff_variable == "麻痺") {
                // The ailment's eff_variable decides the blocking; all three, "石化" included, set
                // status 2, which makes Combat show the ailment notice and skip the actor's turn.
                // A battle action already at 1 is left alone.
                var mergedSet = BattleSettingManager.Instance.GetMergedGroup(target.setid, target.charatype, false);

                var battleAction = BattleSettingManager.Instance.GetBattleAction(target.setid, target.charatype);

                // 石化中は上書きしない
                if (battleAction.conditionStatus != 1) {
                    battleAction.conditionStatus = 2;

                    if (target.charatype == (int)BattleCharaType.Player) {
                        var unitset = BattleSettingManager.Instance.GetPartyGroup(target.setid);
                        unitset.memberConditionStatus = 2;
                        // The battle action, the party or enemy group and the merged group all get
                        // the same status, because target selection reads the merged group and
                        // ChangeTarget reads the party and enemy groups.
                        mergedSet.mergeConditionStatus = 2;
                        partyPanel.DeadPanelColor(1f);

                    } else if (target.charatype == (int)BattleCharaType.Enemy) {
                        var unitset = BattleSettingManager.Instance.GetEnemyGroup(target.setid);
                        unitset.enemyConditionStatus = 2;
                        mergedSet.mergeConditionStatus = 2;

                    }
                }
            }

            // A repeated enchant only resets effectCount to 1; otherwise a new enchant is
            // registered with the skill's recovery rates and damage value.
            if (bd > -1) {
                BattleSettingManager.Instance.d_enchantStatus[bd].effectCount = 1;

            } else {
                BattleSettingManager.Instance.Set_EnchantStatus(target.memberid, target.charaid, target.charatype, effName,
                                                                effVariable, effTurn, 1, aliment.iconimage,
                                                                skillSet.buffRecoveryRate1, skillSet.buffRecoveryRate2, skillSet.buffRecoveryRate3,
                                                                skillSet.buffRecoveryRate4, skillSet.buffRecoveryRate5, skillSet.buffDamageValue);
            }

        }

        /// <summary>
        /// Rolls each enchant on the target, matched by memberId and side, against effAccrate; each
        /// miss shows the miss effect. Hits are collected first and removed after the loop, since
        /// removing from d_enchantStatus while enumerating it would make the foreach throw.
        /// </summary>
        private void EnchantRemove(int effAccrate, Actor target) {
            List<BattleSetting.D_EnchantStatus> removeList = new List<BattleSetting.D_EnchantStatus>();

            foreach (var rem in BattleSettingManager.Instance.d_enchantStatus) {
                if (rem.memberId == target.memberid && rem.actCharaType == target.charatype) {
                    int r = Random.Range(1, 100);

                    if (r <= effAccrate) {
                        removeList.Add(rem);
                    } else {
                        Vector3 pos = target.transform.position;
                        CreateEffect("ef_miss", pos);
                    }
                }
            }

            // Rows of an actor whose battle action status is 1 are skipped and stay in
            // d_enchantStatus. Otherwise the action status goes back to 0 for each removed row,
            // poison included, and the row's icon is taken off the panel.
            foreach (var rem in removeList) {
                var mergedSet = BattleSettingManager.Instance.GetMergedGroup(target.setid, target.charatype, false);
                var battleAction = BattleSettingManager.Instance.GetBattleAction(target.setid, target.charatype);

                // 石化はとけない
                if (battleAction.conditionStatus == 1) { continue; }

                battleAction.conditionStatus = 0;

                if (rem.actCharaType == (int)BattleCharaType.Player) {
                    var partyPanel = SingletonMonoBehaviour<BattleManager>.Instance.partyset_panel.Find(
                                delegate (battle_partyset_panel p) {
                                    return p.charaid == rem.memberCharaId;
                                }
                            );

                    partyPanel.DeleteAlimentIcon(rem.iconImage);

                    // 毒はキャラ枠表示無し
                    if (rem.statusParameter != "毒") {
                        partyPanel.DefaultPanelColor();

                        // Non-poison removals also reset the group and merged-group status to 0,
                        // so all three status tables agree again.
                        var unitset = BattleSettingManager.Instance.GetPartyGroup(target.setid);
                        unitset.memberConditionStatus = 0;
                        mergedSet.mergeConditionStatus = 0;
                    }


                } else if (rem.actCharaType == (int)BattleCharaType.Enemy) {
                    // Enemy panels come from BattleManager's list, matched by setid against the
                    // enchant's memberId.
                    var enemyPanel = SingletonMonoBehaviour<BattleManager>.Instance.battle_area_enemy_List.Find(
                                delegate (battle_area_enemy p) {
                                    return p.setid == rem.memberId;
                                }
                            );

                    enemyPanel.DeleteAlimentIcon(rem.iconImage);


                    if (rem.statusParameter != "毒") {
                        var unitset = BattleSettingManager.Instance.GetEnemyGroup(target.setid);
                        unitset.enemyConditionStatus = 0;
                        mergedSet.mergeConditionStatus = 0;
                    }
                }

                // stateをもとに戻す
                BattleSettingManager.Instance.d_enchantStatus.Remove(rem);
            }

        }

        // 死んでいない別の味方に切り替える
        private int ChangeTarget(int _charaType) {
            // Candidates are the set ids of groups whose status is 0 or 2, taken from the party
            // groups when _charaType is 0 and from the enemy groups when it is 1; the random pick
            // is written into slot 0, which is returned. Example: groups A at 0, B at 1 and C at 2
            // give [A, C]; if C is picked the list becomes [C, C] and C is returned.
            List<int> setIdList = new List<int>();

            if (_charaType == 0) {
                // 生きてたりスタン状態のキャラ
                foreach (var p in BattleSettingManager.Instance.d_partyGroupSet) {
                    if (p.memberConditionStatus == 0 || p.memberConditionStatus == 2) {
                        setIdList.Add(p.memberSetId);
                    }
                }

                if (setIdList.Count > 0) {
                    // ランダムで選ぶ
                    var setid = SystemUtility_GuildMaster.RandomChoice(setIdList);
                    setIdList[0] = setid;
                }

            } else if (_charaType == 1) {
                // 生きてたりスタン状態のキャラ
                foreach (var p in BattleSettingManager.Instance.d_enemyGroupSet) {
                    if (p.enemyConditionStatus == 0 || p.enemyConditionStatus == 2) {
                        setIdList.Add(p.enemySetId);
                    }
                }

                if (setIdList.Count > 0) {
                    // ランダムで選ぶ
                    var setid = SystemUtility_GuildMaster.RandomChoice(setIdList);
                    setIdList[0] = setid;
                }

            }

            return setIdList[0];
        }

        /// <summary>
        /// Enemy version of Buff_DebuffCalc: the caster's set id comes from d_enemyGroupSet and the
        /// recovery rates from the enemy skill row, while the hit roll, the refresh rule and the
        /// registered values are the same.
        /// </summary>
        private bool Buff_DebuffCalc_Enemy(BattleSetting.D_CommandSet commandset, BattleSetting.T_EnemySkillSet skillSet, int effAccrate, string effVariable, int effPower, string effName, int effTurn, Actor target) {
            bool isHit = false;

            int r = Random.Range(1, 100);

            if (r <= effAccrate) {
                // 命中
                isHit = true;

                // 追加の判定
                int bd = BattleSettingManager.Instance.d_abnormalStatus.FindIndex(
                            delegate (BattleSetting.D_AbnormalStatus p) {
                                return p.memberId == target.memberid && target.charaid == p.memberCharaId && p.actCharaType == target.charatype && p.effectName == effName && effVariable == p.statusParameter;
                            }
                        );
                // As in the player version, a repeated effect only resets effectCount to 1 and
                // still counts as a hit.
                if (bd > -1) {
                    BattleSettingManager.Instance.d_abnormalStatus[bd].effectCount = 1;
                    return isHit;
                }

                int id = BattleSettingManager.Instance.d_enemyGroupSet.Find(
                                                        delegate (BattleSetting.D_EnemyGroupSet p) {
                                                            return p.enemySetId == commandset.memberId;
                                                        }).enemySetId;

                var acter = BattleSettingManager.Instance.GetNowCharaStatus(id, commandset.memberCharaId, commandset.actCharaType);
                var nowTarget = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);

                var targetSet = BattleSettingManager.Instance.GetSetCharaStatus(target.memberid, target.charaid, target.charatype);
                int calcValue = -1;

                calcValue = SingletonMonoBehaviour<BattleManager>.Instance.BuffDebuff_Calc(effVariable, effName, nowTarget, targetSet, effPower);

                var icon = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(effName + effVariable);
                BattleSettingManager.Instance.Set_AbnormalStatus(target.memberid, target.charaid, target.charatype, effName,
                                                                effVariable, calcValue, effTurn, 1, icon.iconimage,
                                                                skillSet.buffRecoveryRate1, skillSet.buffRecoveryRate2, skillSet.buffRecoveryRate3,
                                                                skillSet.buffRecoveryRate4, skillSet.buffRecoveryRate5, skillSet.buffDamageValue);
            }

            return isHit;
        }

        /// <summary>
        /// Enemy version of EnchantStatus, with the same icon, blocking and refresh rules.
        /// </summary>
        private void EnchantStatus_Enemy(BattleSetting.T_EnemySkillSet skillSet, string effName, string effVariable, int effTime,
                            string effHitEffect, int effTurn, Actor target) {

            var aliment = DataBaseHolder_GuildMaster.Instance.GetStatusAilment(effName + effVariable);

            // 追加の判定
            int bd = BattleSettingManager.Instance.d_enchantStatus.FindIndex(
                        delegate (BattleSetting.D_EnchantStatus p) {
                            return p.memberId == target.memberid && target.charaid == p.memberCharaId && p.actCharaType == target.charatype && p.effectName == effName && effVariable == p.statusParameter;
                        }
                    );


            // Unlike the player version, every name but "攻撃" spawns the hit effect, so enchant
            // rows cast by enemies spawn it effTime times at once.
            if (effName != "攻撃") {
                for (var i = effTime; i > 0; i--) {
                    CreateEffect(effHitEffect, target.transform.position);
                }
            }

            battle_partyset_panel partyPanel = null;

            // アイコンをだす
            if (target.charatype == (int)BattleCharaType.Player) {
                partyPanel = SingletonMonoBehaviour<BattleManager>.Instance.partyset_panel.Find(
                                delegate (battle_partyset_panel p) {
                                    return p.charaid == target.charaid;
                                }
                            );
                DOVirtual.DelayedCall(0.5f, () => {
                    partyPanel.SetAlimentIcon(aliment.iconimage);
                });


            } else if (target.charatype == (int)BattleCharaType.Enemy) {
                var enemy = this.battle_area_enemy.Find(
                            delegate (battle_area_enemy p) {
                                return p.charaid == target.charaid && p.setid == target.setid;
                            }
                        );
                DOVirtual.DelayedCall(0.5f, () => {
                    enemy.SetAlimentIcon(aliment.iconimage);
                });
            }


            // 行動不可の状態異常だった場合、action_state を2にする
            if (aliment.eff_variable == "睡眠" || aliment.eff_variable == "石化" || aliment.eff_variable == "麻痺") {
                var mergedSet = BattleSettingManager.Instance.GetMergedGroup(target.setid, target.charatype, false);

                var battleAction = BattleSettingManager.Instance.GetBattleAction(target.setid, target.charatype);

                if (battleAction.conditionStatus != 1) {
                    battleAction.conditionStatus = 2;

                    if (target.charatype == (int)BattleCharaType.Player) {
                        var unitset = BattleSettingManager.Instance.GetPartyGroup(target.setid);
                        unitset.memberConditionStatus = 2;
                        mergedSet.mergeConditionStatus = 2;
                        partyPanel.DeadPanelColor(1f);

                    } else if (target.charatype == (int)BattleCharaType.Enemy) {
                        var unitset = BattleSettingManager.Instance.GetEnemyGroup(target.setid);
                        unitset.enemyConditionStatus = 2;
                        mergedSet.mergeConditionStatus = 2;

                    }
                }
            }

            if (bd > -1) {
                BattleSettingManager.Instance.d_enchantStatus[bd].effectCount = 1;

            } else {
                BattleSettingManager.Instance.Set_EnchantStatus(target.memberid, target.charaid, target.charatype, effName,
                                                                effVariable, effTurn, 1, aliment.iconimage,
                                                                skillSet.buffRecoveryRate1, skillSet.buffRecoveryRate2, skillSet.buffRecoveryRate3,
                                                                skillSet.buffRecoveryRate4, skillSet.buffRecoveryRate5, skillSet.buffDamageValue);
            }

        }
    }
}
