/*
 * Chooses what an enemy does on its turn from its monster AI table and records the chosen commands
 * in BattleSettingManager. Exec looks up the monster's AI row and hands it to DecideSkill, which
 * walks up to eight prioritised action slots and uses ConditionCheck to test each conditional slot
 * against the battle turn counter. Kept slots are recorded with Set_EnemyAiList, and each entry of
 * the shared t_enemyAiList is then turned into a command by CertainProbabilityBranch, which
 * resolves the target keyword and calls Set_CommandSet. t_enemyAiList is cleared at the end of
 * every DecideSkill call. DecideTarget and AIData separately describe targets as set-id lists and
 * actions as plain values.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace GuildMaster
{
    /// <summary>
    /// 敵のAIクラス
    /// </summary>
    public class EnemyAI
    {
        #region //==================== メソッド機能

        /// <summary>
        /// 実行関数
        /// </summary>
        /// <returns></returns>
        public List<AIData> Exec(int setid, int charaid)
        {
            // Exec finds the Monster whose id equals charaid, then the AI row named by that
            // monster's aicommand, and runs DecideSkill; DecideSkill writes its decision to
            // BattleSettingManager rather than to this list.
            List<AIData> command = new List<AIData>();
            

            Monster monster = DataBaseHolder_GuildMaster.Instance.GetMonster().Find(p => p.id == charaid);


            // aicommand is the key handed to GetMonsterAi, and the row it returns holds the eight
            // action slots that DecideSkill reads.
            MonsterAi command_data = DataBaseHolder_GuildMaster.Instance.GetMonsterAi(monster.aicommand);


            // setid and charaid are passed on so DecideSkill can find this enemy's own group entry
            // when it builds the commands.
            DecideSkill(command_data, setid, charaid);

      
            return command;
        }

        void SetMonsterAI(MonsterAi data)
        {
            var countSet = BattleSettingManager.Instance.d_battleTurnCount;
            var enemyGroups = BattleSettingManager.Instance.d_enemyGroupSet;
        }

        /// <summary>
        /// スキル決定
        /// </summary>
        public void DecideSkill(MonsterAi data, int setid, int charaid)
        {
            // Slots are tried strictly in order from action01 to action08, and a slot whose action
            // text is empty is skipped. A slot with an empty condition is recorded but does not
            // end the search; a slot whose condition passes ConditionCheck is recorded and ends
            // it; a failed condition is simply passed over. Example: slot 1 unconditional, slot 2
            // fails, slot 3 passes, slot 4 unconditional gives slots 1 and 3 recorded, and slot 4
            // is never read.
            string actionCondition = string.Empty;
            string actionOperator = string.Empty;
            int actionOperand = -1;
            string action = string.Empty;
            string actionTarget = string.Empty;
            int actionRate = -1;
            // actIndex is the zero-based slot position, always one less than the first argument
            // given to Set_EnemyAiList (slot 1 uses 1 and 0, slot 8 uses 8 and 7).
            int actIndex = -1;


            // searchEnd becomes true only when a conditional slot passes; from then on the if
            // guarding every later slot is false.
            bool searchEnd = false;

            //行動順判定
            if (data.action01 != string.Empty)
            {
                actionCondition = data.action01_condition;
                actionOperator = data.action01_operator;
                actionOperand = data.action01_operand;
                action = data.action01;
                actionTarget = data.action01_target;
                actionRate = data.action01_rate;
                actIndex = 0;


                // With no condition the slot is recorded without calling ConditionCheck and
                // without setting searchEnd, so the following slots are still examined.
                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (1,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
           
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (1,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    // Ending the search here means no later slot, conditional or not, can add an
                    // action once a conditional slot has been chosen.
                    searchEnd = true;
                }

         
            }

            // Each later block repeats slot 1's logic with its own fields, slot number and
            // actIndex, and is skipped entirely once a passing conditional slot above it has set
            // searchEnd.
            if (data.action02 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action02_condition;
                actionOperator = data.action02_operator;
                actionOperand = data.action02_operand;
                action = data.action02;
                actionTarget = data.action02_target;
                actionRate = data.action02_rate;
                actIndex = 1;


                if (actionCondition == string.Empty)
                {
                    
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (2,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
                 
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (2,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }

          
            }

            if (data.action03 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action03_condition;
                actionOperator = data.action03_operator;
                actionOperand = data.action03_operand;
                action = data.action03;
                actionTarget = data.action03_target;
                actionRate = data.action03_rate;
                actIndex = 2;


                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (3,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
                 
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {      
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (3,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }


            }

            if (data.action04 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action04_condition;
                actionOperator = data.action04_operator;
                actionOperand = data.action04_operand;
                action = data.action04;
                actionTarget = data.action04_target;
                actionRate = data.action04_rate;
                actIndex = 3;


                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (4,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
          
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (4,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }


            }

            if (data.action05 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action05_condition;
                actionOperator = data.action05_operator;
                actionOperand = data.action05_operand;
                action = data.action05;
                actionTarget = data.action05_target;
                actionRate = data.action05_rate;
                actIndex = 4;


                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (5,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
            
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (5,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }


            }

            if (data.action06 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action06_condition;
                actionOperator = data.action06_operator;
                actionOperand = data.action06_operand;
                action = data.action06;
                actionTarget = data.action06_target;
                actionRate = data.action06_rate;
                actIndex = 5;


                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (6,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
             
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (6,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }


            }

            if (data.action07 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action07_condition;
                actionOperator = data.action07_operator;
                actionOperand = data.action07_operand;
                action = data.action07;
                actionTarget = data.action07_target;
                actionRate = data.action07_rate;
                actIndex = 6;


                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (7,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
             
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (7,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }

      
            }

            if (data.action08 != string.Empty && searchEnd == false)
            {
                actionCondition = data.action08_condition;
                actionOperator = data.action08_operator;
                actionOperand = data.action08_operand;
                action = data.action08;
                actionTarget = data.action08_target;
                actionRate = data.action08_rate;
                actIndex = 7;


                if (actionCondition == string.Empty)
                {
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (8,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);
            
                }
                else if (ConditionCheck(actionCondition, actionOperator, actionOperand))
                {
                    
                    BattleSettingManager.Instance.Set_EnemyAiList
                        (8,
                        actionCondition, actionOperator, actionOperand, action, actionTarget, actionRate, actIndex);

                    searchEnd = true;
                }

      
            }

            // elem is the first enemy group entry matching both this chara id and set id; its
            // enemySetId and enemyCharaId become the acting side of every command built below.
            var elem = BattleSettingManager.Instance.d_enemyGroupSet.Find(p => p.enemyCharaId == charaid && p.enemySetId == setid);
            // Every entry now in t_enemyAiList, in list order, becomes one call to
            // CertainProbabilityBranch and so at most one Set_CommandSet call.
            foreach (var p in BattleSettingManager.Instance.t_enemyAiList)
            {
                CertainProbabilityBranch(p, elem);
            }

            //次回もスキルを決定する為、リストクリア
            BattleSettingManager.Instance.t_enemyAiList.Clear();
        }

        /// <summary>
        /// 条件チェック
        /// </summary>
        /// <param name="_actionCondition"></param>
        /// <param name="_actionOperator"></param>
        /// <param name="_actionOperand"></param>
        /// <returns></returns>
        bool ConditionCheck(string _actionCondition, string _actionOperator, int _actionOperand)
        {
            // The result depends only on the operator code, the operand and the turn count read
            // here; the condition text itself is tested only for being empty. An operator not
            // listed below returns false.
            int turn = BattleSettingManager.Instance.d_battleTurnCount.countTurnValue;
            int currentTurn = SingletonMonoBehaviour<BattleManager>.Instance.BattleTurn;
            
            // An empty condition counts as met, matching how DecideSkill treats slots with no
            // condition.
            if (_actionCondition == string.Empty)
            {
                return true;
            }

            if (_actionOperator == "UN")
            {//設定数以上のターンならTrue
                // Example: operand 5 holds on turns 5, 6, 7 and every turn after.
                if (_actionOperand <= turn)
                {
                    return true;
                }
                else
                {
                    return false;
                }          
            }
            else if (_actionOperator == "EQ")
            {//EQは指定ターンの時、該当行動するTrue
                // Example: operand 5 holds on turn 5 only.
                if (_actionOperand == turn)
                {                  
                    return true;
                }
                else
                {
                    return false;
                }
 
            }
            else if (_actionOperator == "GR")
            {//設定数以下のターンならTrue
                // Example: operand 5 holds on every turn up to and including 5, and fails from
                // turn 6 on.
                if (_actionOperand >= turn)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else if (_actionOperator == "MU")
            {//一定ターン毎に行動True
                // The operand must be reached first: with operand 3, turns 3, 6 and 9 pass, turn 4
                // fails here, and turn 2 fails by falling through to the final return false. An
                // operand of 0 with a turn of 0 or more lets % run with a zero divisor, which
                // throws DivideByZeroException.
                if (_actionOperand <= turn)
                {
                    if (turn % _actionOperand == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (_actionOperator == "MUA1")
            {//一定ターン毎に行動True
                // Same gate as MU but the remainder must be 1: with operand 3, turns 4, 7 and 10
                // pass, while turn 1 is below the operand and fails.
                if (_actionOperand <= turn)
                {
                    if (turn % _actionOperand == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (_actionOperator == "MUA2")
            {//一定ターン毎に行動True
                if (_actionOperand <= turn)
                {
                    if (turn % _actionOperand == 2)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (_actionOperator == "MUA3")
            {//一定ターン毎に行動True
                // MUA2 to MUA4 differ from MUA1 only in the remainder required. A remainder is
                // always below the operand, so for example MUA3 with an operand of 3 or less can
                // never pass.
                if (_actionOperand <= turn)
                {
                    if (turn % _actionOperand == 3)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (_actionOperator == "MUA4")
            {//一定ターン毎に行動True
                if (_actionOperand <= turn)
                {
                    if (turn % _actionOperand == 4)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // Reached by unknown operators and by MU and MUA cases whose turn is still below the
            // operand.
            return false;
        }

        /// <summary>
        /// Turns one recorded AI entry into a command through Set_CommandSet. The skill row looked
        /// up from the entry's action supplies the skill id, display name and enemy effect, while
        /// action type and skill level are fixed at 1. The target keyword chooses the fourth and
        /// fifth arguments: self gives 1 and the enemy's own set id, enemy_random 2 with a party
        /// member's set id, friend_random 3 with an enemy's set id. Any keyword not handled below
        /// returns without a command.
        /// </summary>
        void CertainProbabilityBranch(BattleSetting.T_EnamyAiList aiData, BattleSetting.D_EnemyGroupSet enemy)
        {
            // GetCombatSkill is keyed by the action text stored in the AI entry.
            var data = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(aiData.action);

            int groupsetid = enemy.enemySetId;
            int charaid = enemy.enemyCharaId;
            int action_type = 1;        
            int skilltype = data.id;
            int skilllevel = 1;
            string skillname = data.showname;
            string effectname = data.enemy_effect;

            //自身対象行動
            if (aiData.actionTarget == "self")
            {
                BattleSettingManager.Instance.Set_CommandSet
                    (
                     groupsetid,
                     charaid,
                     action_type,
                     1,                    
                     groupsetid,
                     skilltype, skilllevel, skillname, effectname,
                     aiData.skillIndex);
                return;
            }

            //敵対象行動（敵ランダム）
            if (aiData.actionTarget == "enemy_random")
            {
                List<int> charaRandom = new List<int>();
                foreach (var elem in BattleSettingManager.Instance.d_partyGroupSet)
                {
                    //生存状態の人のみ対象にできる
                    if (elem.memberConditionStatus == 0 || elem.memberConditionStatus == 2)
                    {
                        charaRandom.Add(elem.memberSetId);
                    }
                }

                // With one candidate it is used as is; with several, RandomChoice picks one and it
                // is written into index 0 so the call below always reads index 0; with no
                // candidates, charaRandom[0] throws ArgumentOutOfRangeException.
                if (charaRandom.Count > 1)
                {
                    int chosenTarget = SystemUtility_GuildMaster.RandomChoice<int>(charaRandom);
                    charaRandom[0] = chosenTarget;
                }

                BattleSettingManager.Instance.Set_CommandSet
                    (
                     groupsetid,
                     charaid,
                     action_type,
                     2,
                     charaRandom[0],
                     skilltype, skilllevel, skillname, effectname,
                     aiData.skillIndex);
                return;
            }

            //敵対象行動（仲間ランダム）
            if (aiData.actionTarget == "friend_random")
            {
                // Same selection as enemy_random, but over the enemy group's own members, keyed by
                // enemySetId and filtered on enemyConditionStatus.
                List<int> charaRandom = new List<int>();
                foreach (var elem in BattleSettingManager.Instance.d_enemyGroupSet)
                {
                    //生存状態の人のみ対象にできる
                    if (elem.enemyConditionStatus == 0 || elem.enemyConditionStatus == 2)
                    {
                        charaRandom.Add(elem.enemySetId);
                    }
                }

                if (charaRandom.Count > 1)
                {
                    int chosenTarget = SystemUtility_GuildMaster.RandomChoice<int>(charaRandom);

                    charaRandom[0] = chosenTarget;
                }

                BattleSettingManager.Instance.Set_CommandSet
                    (
                     groupsetid,
                     charaid,
                     action_type,
                     3,
                     charaRandom[0],
                     skilltype, skilllevel, skillname, effectname,
                     aiData.skillIndex);
                return;
            }

            //敵対象行動（敵全体）
            if (aiData.actionTarget == "enemy_all")
            {              
                // The three whole-group keywords all pass 0 as the fourth argument; only the fifth
                // tells them apart: -1 here, 0 for friends_all and -2 for enemyandfriends_all.
                BattleSettingManager.Instance.Set_CommandSet
                    (
                     groupsetid,
                     charaid,
                     action_type,
                     0,
                     -1,
                     skilltype, skilllevel, skillname, effectname,
                     aiData.skillIndex);
                return;
            }

            //敵対象行動（仲間全体）
            if (aiData.actionTarget == "friends_all")
            {
                BattleSettingManager.Instance.Set_CommandSet
                    (
                     groupsetid,
                     charaid,
                     action_type,
                     0,
                     0,
                     skilltype, skilllevel, skillname, effectname,
                     aiData.skillIndex);
                return;
            }

            //敵対象行動（全体）
            if (aiData.actionTarget == "enemyandfriends_all")
            {
                BattleSettingManager.Instance.Set_CommandSet
                    (
                     groupsetid,
                     charaid,
                     action_type,
                     0,
                     -2,                 
                     skilltype, skilllevel, skillname, effectname,
                     aiData.skillIndex);
                return;
            }
        }

        /// <summary>
        /// ターゲット決定
        /// </summary>
        /// <returns></returns>
        public List<int> DecideTarget(MonsterAi data, int charaid)
        {
            // Returns set ids from d_mergedGroupSet chosen by the first slot's target keyword
            // only, since just action01_target is read. Keywords other than self, enemy_random,
            // enemy_all and friends_all return the list empty.
            List<int> decideList = new List<int>();

            //陣営の振り分け
            List<int> playerside = new List<int>();
            List<int> enemyside = new List<int>();
            // Sides are named from the acting enemy's view: Player-type entries go into enemyside
            // and Enemy-type entries into playerside, while entries of any other type are left out
            // of both.
            foreach (var p in BattleSettingManager.Instance.d_mergedGroupSet)
            {
                if (p.mergeCharaType == (int)BattleCharaType.Player)
                {
                    enemyside.Add(p.mergeSetid);
                }
                else if (p.mergeCharaType == (int)BattleCharaType.Enemy)
                {
                    playerside.Add(p.mergeSetid);
                }
            }


            string action_target = data.action01_target;

            if (action_target == "self")
            {
                //actionを起こしたキャラクターの味方陣営と一致するみならたす指定
                foreach (var p in playerside)
                {
                    // Each playerside id is looked up again among Enemy-type entries; since every
                    // such id came from an Enemy-type entry, Find always has a match and returns
                    // the first one.
                    BattleSetting.D_MergedGroupSet find = BattleSettingManager.Instance.d_mergedGroupSet.Find(e => e.mergeSetid == p && e.mergeCharaType == (int)BattleCharaType.Enemy);
                    decideList.Add(find.mergeSetid);

                }
                return decideList;
            }
            else if (action_target == "enemy_random")
            {
                // Next(n) returns a value from 0 to n-1, so any result is a valid index while
                // enemyside has members; with none, Next returns 0 and enemyside[0] throws
                // ArgumentOutOfRangeException.
                System.Random rnd = new System.Random();
                int result = rnd.Next(enemyside.Count);
                decideList.Add(enemyside[result]);
                return decideList;
            }
            else if (action_target == "friend_random")
            {
                return decideList;
            }
            else if (action_target == "enemy_all")
            {
                // enemy_all copies the whole opposing side in merged-list order, and friends_all
                // below does the same for the acting side.
                foreach (int p in enemyside)
                {
                    decideList.Add(p);
                }

                return decideList;
            }
            else if (action_target == "friends_all")
            {
                foreach (int p in playerside)
                {
                    decideList.Add(p);
                }

                return decideList;
            }
            else if (action_target == "enemyandfriends_all")
            {
                return decideList;
            }

            //味方で体力が常に最も低い対象
            else if (action_target == "friend_minhp")
            {
                return decideList;
            }
            //味方で術力が常に最も低い対象
            else if (action_target == "friend_minsp")
            {
                return decideList;
            }

             //敵で体力が常に最も低い対象
            else if (action_target == "enemy_minhp")
            {
                return decideList;
            }
            //敵で術力が常に最も低い対象
            else if (action_target == "enemy_minsp")
            {
                return decideList;
            }
            //味方で状態異常の対象
            else if (action_target == "friend_badstate")
            {
                return decideList;
            }
            //敵で状態異常の対象
            else if (action_target == "enemy_badstate")
            {
                return decideList;
            }
            //死亡している味方
            else if (action_target == "friend_dead")
            {
                return decideList;
            }
            else
            {
                return decideList;
            }



        }

        /// <summary>
        /// Holds one enemy action as plain ints and a skill name; this is the element type of the
        /// list Exec returns.
        /// </summary>
        public class AIData
        {
            public AIData(int _setid, int _charaid, int _actCharaType, int _actionRange, int _actionTarget, int _skillid, string _skillname)
            { //コンストラクタ
                this.setid = _setid;
                this.charaid = _charaid;
                this.actCharaType = _actCharaType;
                this.actionRange = _actionRange;
                this.actionTarget = _actionTarget;
                this.skillid = _skillid;
                this.skillname = _skillname;
            }

            /// <summary>
            /// Every property has a private setter and only the constructor assigns them, so an
            /// instance keeps the values it was built with.
            /// </summary>
            public int setid { get; private set; }
            public int charaid { get; private set; }
            public int actCharaType { get; private set; }
            public int actionRange { get; private set; }
            public int actionTarget { get; private set; }
            public int skillid { get; private set; }
            public string skillname { get; private set; }
        }

        #endregion
    }
}
