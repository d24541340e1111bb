/*
 * Holds all the data for one battle in a single shared instance that is created on first use. This
 * covers setup recorded before a fight, per-turn and per-character state during it, the result
 * afterwards, and the skill, AI and status tables loaded for it. Callers fill it through the Set
 * methods, which mostly append records to lists, and read it back through Get methods that search
 * those lists by set id, character id and character type. DataClear_TurnEnd, DataClear and
 * ClearList each discard more state than the one before, and single records they null out are
 * rebuilt by their setters. After a fight, SetBattleReportResource moves report rewards into guild
 * resources and the backpack. ResetSkillClearFlag tallies the party's adventure skills and uses
 * the tallies to unlock dungeon traps and locks and to roll rewards for mining, fishing and
 * gathering cells.
 */
namespace GuildMaster {
    using System.Collections.Generic;
    using System;
    // 戦闘設定管理クラス
    public class BattleSettingManager {
        
        //---------=ここから=---------
        //戦闘前に保存するパラメーター
        public List<BattleSetting.S_BackPackList> s_backpackList { get; private set; }
        /// <summary>
        /// Single record holding the battle BGM and background. Set_BattleSetting updates it in
        /// place, or recreates it after DataClear or ClearList has set it to null.
        /// </summary>
        public BattleSetting.D_BattleSetting d_battleSetting { get; private set; }
        /// <summary>
        /// Publicly settable and never assigned by the constructor, so it starts as null. Neither
        /// DataClear nor ClearList touches it, so it outlives battles until Set_EdgarSkill or
        /// ResetSaveFlag replaces it.
        /// </summary>
        public BattleSetting.S_EdgarSkill s_edgarSkill { get; set; }
        //戦闘中に保存するパラメータ(内のパラメータは戦闘終了時に破棄）
        public BattleSetting.D_BattleEscape d_battleEscape{ get; private set; }             // 逃げ判定
        /// <summary>
        /// Holds the turn count. It is nulled by both DataClear and ClearList, and
        /// Set_BattleTurnCount recreates it when it is null.
        /// </summary>
        public BattleSetting.D_BattleTurnCount d_battleTurnCount { get; private set; }     //戦闘フルターン数
        /// <summary>
        /// Filled by Set_EnemyGroup from the dungeon's enemy list. GetEnemyGroup searches it by
        /// enemy set id.
        /// </summary>
        public List<BattleSetting.D_EnemyGroupSet> d_enemyGroupSet{get;private set;}
        /// <summary>
        /// Filled by Set_PlayerGroup with one entry per occupied party slot. GetPartyGroup searches
        /// it by the slot number assigned there.
        /// </summary>
        public List<BattleSetting.D_PartyGroupSet> d_partyGroupSet{ get; private set; }
        /// <summary>
        /// Emptied at every turn end by DataClear_TurnEnd. It holds only the current turn's
        /// actions, and GetBattleAction searches them by set id and character type.
        /// </summary>
        public List<BattleSetting.D_BattleAction> d_battleAction{ get; private set; }
        /// <summary>
        /// Maximum stats per character, appended by Set_CharaStatus. Duplicates are not checked, so
        /// GetSetCharaStatus returns the earliest matching entry.
        /// </summary>
        public List<BattleSetting.D_SetCharaStatus> d_setCharaStatus{get;private set;}
        /// <summary>
        /// Current in-battle stats per character, appended by SetNowCharaStatus and read through
        /// GetNowCharaStatus by member id, character id and type.
        /// </summary>
        public List<BattleSetting.D_NowCharaStatus> d_nowCharaStatus{ get; private set; }
        //戦闘後に保存するパラメータ（戦闘後UIで破棄）
        public BattleSetting.D_BattleReport d_battleReport{get;private set;}
        /// <summary>
        /// Appended to by Set_DropResourceItem. DataClear leaves it as is; only ClearList empties
        /// it.
        /// </summary>
        public List<BattleSetting.D_DropResourceItem> d_dropResourceItem{get;private set;}
        /// <summary>
        /// Merged-group entries from Set_MergeGroupSet. GetMergedGroup matches on the type either
        /// equal or not equal to the given one, depending on its isEnemy flag.
        /// </summary>
        public List<BattleSetting.D_MergedGroupSet>  d_mergedGroupSet { get; private set; }
        //---------ここまで---------

        //---------=ここから=---------マスターデータ
        public List<BattleSetting.D_CommandSet> d_commandSet{ get; private set; }
        /// <summary>
        /// Player skill rows added by Set_SkillSet. DataClear empties them even though they sit
        /// under the master-data heading.
        /// </summary>
        public List<BattleSetting.T_SkillSetList> t_skillSet{ get; private set; }           //スキルデータベース
        /// <summary>
        /// Enemy skill rows added by Set_EnemySkillSet and emptied by DataClear.
        /// </summary>
        public List<BattleSetting.T_EnemySkillSet> t_enemySkillSet{ get; private set; }     //エネミースキルデータベース
        /// <summary>
        /// Enemy AI rows added by Set_EnemyAiList in call order. They are emptied by DataClear.
        /// </summary>
        public List<BattleSetting.T_EnamyAiList> t_enemyAiList{ get; private set; }
        /// <summary>
        /// Abnormal-status entries are appended per effect application without merging. DataClear
        /// and ClearList both empty the list.
        /// </summary>
        public List<BattleSetting.D_AbnormalStatus> d_abnormalStatus{ get; private set; }             //補助効果リスト
        /// <summary>
        /// Enchant entries are appended per effect without merging. They are emptied by DataClear
        /// and ClearList.
        /// </summary>
        public List<BattleSetting.D_EnchantStatus> d_enchantStatus{ get; private set; }    //エンチャントリスト
        //---------ここまで---------
        public BattleSetting.D_BattleCommand d_battleCommand{ get; private set; }
        /// <summary>
        /// Defeat voices, one per party member added by Set_PlayerGroup. DataClear does not clear
        /// this list; only ClearList does.
        /// </summary>
        public List<BattleSetting.T_LoseVoice> t_losevoice{ get; private set; }

        /// <summary>
        /// Every list starts empty and every single record starts filled with empty strings, zeros
        /// or false. This way the getters return objects rather than null until a clear method
        /// nulls them.
        /// </summary>
        public BattleSettingManager() {
            this.s_backpackList = new List<BattleSetting.S_BackPackList>();
            // Starts with an empty label and monster group 0. SetBattleCommand overwrites both
            // fields later.
            this.d_battleCommand = new BattleSetting.D_BattleCommand(string.Empty, 0);
            this.d_battleSetting = new BattleSetting.D_BattleSetting(string.Empty, string.Empty );

            this.d_battleEscape = new BattleSetting.D_BattleEscape(false);
            this.d_battleTurnCount = new BattleSetting.D_BattleTurnCount(0);
            this.d_enemyGroupSet = new List<BattleSetting.D_EnemyGroupSet>();
            this.d_partyGroupSet = new List<BattleSetting.D_PartyGroupSet>();
            this.d_battleAction = new List<BattleSetting.D_BattleAction>();
            this.d_setCharaStatus = new List<BattleSetting.D_SetCharaStatus>();
            this.d_nowCharaStatus = new List<BattleSetting.D_NowCharaStatus>();
            this.d_dropResourceItem = new List<BattleSetting.D_DropResourceItem>();
            this.d_mergedGroupSet = new List<BattleSetting.D_MergedGroupSet>();
            
            this.d_commandSet = new List<BattleSetting.D_CommandSet>();
            this.t_skillSet = new List<BattleSetting.T_SkillSetList>();
            this.t_enemySkillSet = new List<BattleSetting.T_EnemySkillSet>();
            this.t_enemyAiList = new List<BattleSetting.T_EnamyAiList>();
            this.d_abnormalStatus = new List<BattleSetting.D_AbnormalStatus>();
            this.d_enchantStatus = new List<BattleSetting.D_EnchantStatus>();

            // Empty report with zero rewards and empty icons. SetBattleCommand-style rebuilding is
            // not needed here because SetBattleReport and SetBattleReportResource always assign a
            // whole new record.
            this.d_battleReport = new BattleSetting.D_BattleReport(0, 0, 0, 0, 0, string.Empty, 0, string.Empty, 0, string.Empty, 0, string.Empty);
            this.t_losevoice = new List<BattleSetting.T_LoseVoice>();
        }

        /// <summary>
        /// Backing field for Instance. It stays null until the getter first runs.
        /// </summary>
        private static BattleSettingManager instance = null;
        public static BattleSettingManager Instance{
            get{
                // The instance is created lazily on the first read of Instance. Later reads return
                // that same object, so all callers share one battle state.
                if(instance == null){
                    instance = new BattleSettingManager();
                }
                // 戦闘設定管理クラスをリターン
                return instance;
            }
        }

        // すべてのリストを削除
        public void ClearList(){
            // Full reset. Records are set to null and lists are emptied, including the backpack,
            // drop resources, report and defeat voices that DataClear keeps. s_edgarSkill is left
            // untouched.
            this.s_backpackList.Clear();
            this.d_battleCommand = null;
            this.d_battleSetting = null;

            this.d_battleEscape = null;
            this.d_battleTurnCount = null;
            this.d_enemyGroupSet.Clear();
            this.d_partyGroupSet.Clear();
            this.d_battleAction.Clear();
            this.d_setCharaStatus.Clear();
            this.d_nowCharaStatus.Clear();
            this.d_dropResourceItem.Clear();
            this.d_mergedGroupSet.Clear();
        
            this.d_commandSet.Clear();
            this.t_skillSet.Clear();
            this.t_enemySkillSet.Clear();
            this.t_enemyAiList.Clear();
            this.d_abnormalStatus.Clear();
            this.d_enchantStatus.Clear();
            
           this.d_battleReport = null;
            this.t_losevoice.Clear();
        }
        
        /// <summary>
        /// 戦闘開始時のコマンドを保存
        /// </summary>
        public void SetBattleCommand(string _goLabel , int _monsterGroupId){
            // Updates the existing record in place when one exists, so anyone holding that object
            // sees the new values. It creates a new record only when ClearList has nulled it.
            if(this.d_battleCommand == null){
                this.d_battleCommand = new BattleSetting.D_BattleCommand(_goLabel , _monsterGroupId);
            }else{
                this.d_battleCommand.goLabel = _goLabel;
                this.d_battleCommand.monsterGroupId = _monsterGroupId;
            }
        }

        /// <summary>
        /// キャラの現在のステータスを取ってくる戦闘補正を加味
        /// </summary>
        public BattleSetting.D_NowCharaStatus GetNowCharaStatus(int memberid , int charaid , int charatype){
            // List.Find returns the first entry matching all three keys, or null when none does.
            // Because SetNowCharaStatus appends without checking, a repeated key still returns the
            // earliest entry.
            return this.d_nowCharaStatus.Find(p => p.actCharaType == charatype && p.memberId == memberid && p.memberCharaId == charaid);
        }
        public BattleSetting.D_SetCharaStatus GetSetCharaStatus(int memberid , int charaid , int charatype){
            // Same three-key lookup over the maximum-stat list. It yields null when the character
            // has no entry.
            return this.d_setCharaStatus.Find(p => p.actCharaType == charatype && p.memberId == memberid && p.memberCharaId == charaid);
        }

        /// <summary>
        /// Restores the two members that persist across battles from a saved list. The backpack
        /// list and Edgar skill record are replaced by the saved object's values.
        /// </summary>
        public void ResetSaveFlag(BattleSettingSaveList battleSettingSaveList)
        {
            this.s_backpackList = battleSettingSaveList.s_backpackList;
            this.s_edgarSkill = battleSettingSaveList.s_edgarSkill;
        }
        
        /// <summary>
        /// 戦闘したち系のデータを破棄
        /// </summary>
        public void DataClear(){
            //戦闘後に保存するパラメータ（戦闘後に破棄）
            this.d_battleEscape = null;
            // DataClear nulls the escape, setting and turn-count records and empties the in-battle
            // and skill lists. It keeps the backpack, Edgar skill, battle command, report, drop
            // resources and defeat voices for after-battle use.
            this.d_battleSetting = null;
            this.d_battleTurnCount = null;
            this.d_battleAction.Clear();
            this.d_setCharaStatus.Clear();
            this.d_nowCharaStatus.Clear();
            this.d_mergedGroupSet.Clear();
            this.d_partyGroupSet.Clear();
            this.d_enemyGroupSet.Clear();
            this.d_enchantStatus.Clear();
            this.d_abnormalStatus.Clear();
            this.d_commandSet.Clear();

            this.t_skillSet.Clear();
            this.t_enemyAiList.Clear();
            this.t_enemySkillSet.Clear();
        }

        /// <summary>
        /// Per-turn reset that drops only queued commands and actions. Character stats, statuses
        /// and skill tables survive into the next turn.
        /// </summary>
        public void DataClear_TurnEnd(){
            this.d_commandSet.Clear();
            this.d_battleAction.Clear();
        }

        //以降セットのみ-----

        /// <summary>
        /// そのときの状態(回復スキル等バフ、デバフ数値発動条件)
        /// </summary>
        public void Set_EnchantStatus(int _memberId, int _memberCharaId ,int _actCharaType ,string _effectName ,string _statusParameter , int _effectTurn , int _effectCount , 
            string _iconImage , int _recoveryRate01 , int _recoveryRate02 , int _recoveryRate03 , int _recoveryRate04,int _recoveryRate05,  int _damageRateValue){
            // Each call appends a new entry. Applying the same effect twice to one character
            // leaves two entries in d_enchantStatus.
            BattleSetting.D_EnchantStatus enchant = new BattleSetting.D_EnchantStatus(_memberId , _memberCharaId , _actCharaType , _effectName , _statusParameter , 
                _effectTurn , _effectCount , _iconImage , _recoveryRate01 , _recoveryRate02 , _recoveryRate03 , _recoveryRate04 , _recoveryRate05 , _damageRateValue);
            this.d_enchantStatus.Add(enchant);
        }

        public void Set_AbnormalStatus(int _memberId, int _memberCharaId, int _actCharaType, string _effectName, string _statusParameter, int _effectValue , int _effectTurn, int _effectCount, string _iconImage , int recoveryRate01 , int recoveryRate02 , int recoveryRate03 , int recoveryRate4,int recoveryRate05, int _damageRateValue){
            // Same append-only pattern as enchants. The record's last constructor argument is
            // always 0 here.
            BattleSetting.D_AbnormalStatus abnorstatus = new BattleSetting.D_AbnormalStatus(_memberId , _memberCharaId , _actCharaType , _effectName , _statusParameter , _effectValue , _effectTurn , 
                _effectCount , _iconImage  , recoveryRate01, recoveryRate02 , recoveryRate03 , recoveryRate4 , recoveryRate05 ,_damageRateValue , 0);
            this.d_abnormalStatus.Add(abnorstatus);
        }

        //エネミーAI
        public void Set_EnemyAiList(int _actionNo , string _actionCondition, string _actionOperator , int _actionOperand , string _action , string _actionTarget , int _actionRate , int _skillIndex){
            // Rows are appended in call order, so the list order is the order the caller supplied.
            BattleSetting.T_EnamyAiList aiEnemy = new BattleSetting.T_EnamyAiList(_actionNo , _actionCondition , _actionOperator , _actionOperand , _action , _actionTarget , _actionRate , _skillIndex);
            this.t_enemyAiList.Add(aiEnemy);
        }

        /// <summary>
        /// 戦闘中のキャラの状態、基本ステータス＋戦闘除法
        /// </summary>
        public void SetNowCharaStatus(int _memberId , int _memberCharaId , int _actCharaType , int _nowHpValue , int _nowSpValue , int _lowAtkValue , int _lowDefValue ,int _lowSpdValue , int _lowCriticalValue , int _AvoideValue , 
        int _lowFireValue , int _lowWaterValue , int _lowThunderValue , int _lowLightValue , int _lowDarkValue , int _lowResValue , int _lowPreValue , int _lowMrsValue ,
        int _buffAtkValue=0 , int _buffDefValue=0 ,int _buffSpdValue=0 , int _buffCriticalValue=0 , int _buffAvoideValue=0 , 
        int _buffFireValue=0 , int _buffWaterValue=0 , int _buffThunderValue=0 , int _buffLightValue=0 , int _buffDarkValue=0 , int _buffResValue=0 , int _buffPreValue=0 , int _buffMrsValue=0 ,
        int _debuffAtkValue=0 , int _debuffDefValue=0 , int _debuffSpdValue=0 , int _debuffCriticalValue=0 , int _debuffAvoideValue=0 , 
        int _debuffFireValue=0 , int _debuffWaterValue=0 , int _debuffThunderValue=0 , int _debuffLightValue=0 , int _debuffDarkValue=0 , int _debuffResValue=0 , int _debuffPreValue=0 , int _debuffMrsValue=0)
        {
            // Every buff and debuff argument defaults to 0, so a caller can record base values
            // alone. The new entry is appended, and earlier entries for the same character are not
            // replaced.
            BattleSetting.D_NowCharaStatus nowStatus = new BattleSetting.D_NowCharaStatus(_memberId , _memberCharaId , _actCharaType , _nowHpValue , _nowSpValue , _lowAtkValue , _lowDefValue , _lowSpdValue , _lowCriticalValue , _AvoideValue , 
            _lowFireValue , _lowWaterValue , _lowThunderValue , _lowLightValue , _lowDarkValue , _lowResValue , _lowPreValue , _lowMrsValue , 
            _buffAtkValue , _buffDefValue ,_buffSpdValue , _buffCriticalValue ,_buffAvoideValue ,
            _buffFireValue , _buffWaterValue , _buffThunderValue , _buffLightValue , _buffDarkValue , _buffResValue , _buffPreValue , _buffMrsValue ,
            _debuffAtkValue , _debuffDefValue , _debuffSpdValue , _debuffCriticalValue , _debuffAvoideValue , 
            _debuffFireValue , _debuffWaterValue , _debuffThunderValue , _debuffLightValue , _debuffDarkValue , _debuffResValue , _debuffPreValue , _debuffMrsValue);

            this.d_nowCharaStatus.Add(nowStatus);
        }

        public void Set_SkillSet(int _partyId, int _memberId, int _memberCharaId , int _combatSkillId , int _combatSkillLevel , 
        string _showName , int _expendSp , string _cutinEffect , string _cutinEffectSe , string _oneSelfEffect , string _iconImage , string _effName , string _effVariable ,
        string _effAttribute , string _effElement , int _effAccrate , int _effPower , int _effTurn , string _effRange,string _effTarget , int _effTime , string _effHitEffect , 
        string _buffEffect , string _buffconImage , int _buffActionFlag , int _buffRecoveryDamageFlag , int _buffDamageFlag , int _buffDamageValue , int _buffEndBattleFlag ,
        int _buffRecoveryRate1 , int _buffRecoveryRate2 , int _buffRecoveryRate3 , int _buffRecoveryRate4 ,　int _buffRecoveryRate5)
        {
            // Builds one skill row from the given values and appends it. GetSkillSetList later
            // filters these rows by character id and combat skill id, so one character may have
            // several rows per skill.
            BattleSetting.T_SkillSetList skillset = new BattleSetting.T_SkillSetList(_partyId , _memberId , _memberCharaId , _combatSkillId , _combatSkillLevel , _showName , _expendSp , _cutinEffect , _cutinEffectSe , _oneSelfEffect , _iconImage , _effName ,
            _effVariable , _effAttribute , _effElement , _effAccrate , _effPower , _effTurn , _effRange ,_effTarget , _effTime , _effHitEffect , _buffEffect , _buffconImage , _buffActionFlag , _buffRecoveryDamageFlag , _buffDamageFlag , _buffDamageValue , _buffEndBattleFlag,
            _buffRecoveryRate1, _buffRecoveryRate2, _buffRecoveryRate3, _buffRecoveryRate4 , _buffRecoveryRate5);
            this.t_skillSet.Add(skillset);
        }

        public void Set_EnemySkillSet(int _enemySetId , int _enemyCharaId , int _combatSkillId , int _combatSkillLevel ,
            string _showName , string _cutinEffect , string _cutinEffectSe , string _oneSelfEffect , string _effName , string _effVariable , 
            string _effAttribute , string _effElement , int _effAccrate , int _effPower , int _effTurn , int _effTime , 
            string _effHitEffect , string _buffEffect , string _buffIconImage , int _buffActionFlag , int _buffRecoveryDamageFlag , int _buffDamageFlag , int _buffDamageValue , int _buffEndBattleFlag,
            int _buffRecoveryRate1, int _buffRecoveryRate2, int _buffRecoveryRate3, int _buffRecoveryRate4 , int _buffRecoveryRate5)
        {
            // Builds one enemy skill row and appends it to t_enemySkillSet without checking for
            // duplicates.
            BattleSetting.T_EnemySkillSet enemySkillSet = new BattleSetting.T_EnemySkillSet( _enemySetId , _enemyCharaId , _combatSkillId , _combatSkillLevel , _showName , _cutinEffect , _cutinEffectSe ,
            _oneSelfEffect , _effName , _effVariable , _effAttribute , _effElement , _effAccrate , _effPower , _effTurn ,  _effTime , _effHitEffect , _buffEffect , 
            _buffIconImage , _buffActionFlag , _buffRecoveryDamageFlag , _buffDamageFlag , _buffDamageValue , _buffEndBattleFlag ,
            _buffRecoveryRate1,_buffRecoveryRate2,_buffRecoveryRate3,_buffRecoveryRate4, _buffRecoveryRate5);
            this.t_enemySkillSet.Add(enemySkillSet);
        }
        
        /// <summary>
        /// どのグループが何をするか順番の保存
        /// </summary>
        public void Set_CommandSet(int _memberId , int _memberCharaId , int _actCharaType , int _actionRange , int _actionTarget , int _skillId , int _skillLevel , string _skillName ,string _actionEffect , int skillIndex){
            //スキルボイスを新たにメモリ上に保存
            string skillMotion = string.Empty;
            // Only the Player type reads voices from the character image data; every other type
            // value is treated as a monster. The chosen voice is stored with the command so it is
            // ready when the action plays.
            if(_actCharaType == (int)BattleCharaType.Player){
                // プレイヤー
                ImageGroup charaImage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(_memberCharaId);
                // skillIndex 0 to 4 picks vo_skill1 to vo_skill5. For example, index 2 gives
                // vo_skill3. Any other index leaves skillMotion empty.
                if(skillIndex == 0){
                    skillMotion = charaImage.vo_skill1;
                }else if(skillIndex == 1){
                    skillMotion = charaImage.vo_skill2;
                }else if(skillIndex == 2){
                    skillMotion = charaImage.vo_skill3;
                }else if(skillIndex == 3){
                    skillMotion = charaImage.vo_skill4;
                }else if(skillIndex == 4){
                    skillMotion = charaImage.vo_skill5;
                }
            }else{
                // モンスター
                MonsterSe monsterMotion = DataBaseHolder_GuildMaster.Instance.GetMonsterSe(_memberCharaId);
                // Monsters have four voice slots, so skillIndex 0 to 3 maps to vo_skill1 to
                // vo_skill4. Index 4 or higher leaves skillMotion empty.
                if(skillIndex == 0){
                    skillMotion = monsterMotion.vo_skill1;
                }else if(skillIndex == 1){
                    skillMotion = monsterMotion.vo_skill2;
                }else if(skillIndex == 2){
                    skillMotion = monsterMotion.vo_skill3;
                }else if(skillIndex == 3){
                    skillMotion = monsterMotion.vo_skill4;
                }
            }

            // Commands are appended in selection order. Back_CommandSet undoes the most recent
            // one, and DataClear_TurnEnd drops all of them.
            BattleSetting.D_CommandSet setCommand = new BattleSetting.D_CommandSet(_memberId, _memberCharaId, _actCharaType, _actionRange, _actionTarget, _skillId , _skillLevel , _skillName , _actionEffect , skillMotion);
            this.d_commandSet.Add(setCommand);
        }

        /// <summary>
        /// コマンドを一つ前の状態に戻す
        /// </summary>
        public void Back_CommandSet(){
            // Removes the last queued command. It needs at least one command present, because on
            // an empty list RemoveAt(-1) throws ArgumentOutOfRangeException.
            this.d_commandSet.RemoveAt(this.d_commandSet.Count - 1);
        }

        /// <summary>
        /// 戦闘開始時の配置
        /// </summary>
        public void Set_BattleAction(int _actNumber , int _actSetId , int _actCharaId , int _actCharaType , int _conditionStatus){
            // Each call appends one action entry for this turn. GetBattleAction finds it by set id
            // and character type.
            BattleSetting.D_BattleAction battleAction = new BattleSetting.D_BattleAction(_actNumber , _actSetId , _actCharaId , _actCharaType , _conditionStatus);
            this.d_battleAction.Add(battleAction);
        }

        /// <summary>
        /// 最大ステータスの保存
        /// </summary>
        public void Set_CharaStatus(int _memberId, int _memberCharaId , int _actCharaType , int _nowLevel , int _nowExpValue , int _nextExpValue ,int _maxHpValue , int _maxSpValue , 
        int _maxAtkValue , int _maxDefValue , int _maxSpdValue , int _maxCriticalValue , int _maxAvoideValue , 
        int _maxFireValue , int _maxWaterValue , int _maxThunderValue , int _maxLightValue , int _maxDarkValue , int _maxResValue , int _maxPreValue , int _maxMrsValue){

            // Appends a maximum-stat snapshot, including level and experience values, for one
            // character.
            BattleSetting.D_SetCharaStatus setCharaStatus = new BattleSetting.D_SetCharaStatus(_memberId , _memberCharaId , _actCharaType , _nowLevel , _nowExpValue , _nextExpValue , _maxHpValue , _maxSpValue , 
            _maxAtkValue , _maxDefValue , _maxSpdValue , _maxCriticalValue , _maxAvoideValue , 
            _maxFireValue , _maxWaterValue , _maxThunderValue , _maxLightValue , _maxDarkValue , _maxResValue , _maxPreValue , _maxMrsValue);

            this.d_setCharaStatus.Add(setCharaStatus);
        }

        /// <summary>
        /// グループ合体情報　ソピアは別
        /// </summary>
        public void Set_MergeGroupSet(int _mergeSetid , int _mergeCharaId , int _mergeSpdValue , int _mergeConditionStatus , int _mergeCharaType , string _mergeAnimeFile){
            // Appends one merged-group entry. It is later found by set id together with character
            // type.
            BattleSetting.D_MergedGroupSet mergedGroup = new BattleSetting.D_MergedGroupSet(_mergeSetid , _mergeCharaId , _mergeSpdValue , _mergeConditionStatus , _mergeCharaType , _mergeAnimeFile);
            this.d_mergedGroupSet.Add(mergedGroup);
        }

        /// <summary>
        /// 戦闘のフルターン数保存
        /// </summary>     
        public void Set_BattleTurnCount(int countValue){
            // Updates the existing record in place, or creates a new one when it was nulled by
            // DataClear or ClearList.
            if(this.d_battleTurnCount == null){
                this.d_battleTurnCount = new BattleSetting.D_BattleTurnCount(countValue);
            }else{
                this.d_battleTurnCount.countTurnValue = countValue;
            }
        }

        /// <summary>
        /// 戦闘の逃走設定
        /// </summary>
        public void Set_BattleEscape(int _escapeFlag){
            // Maps the flag to the stored boolean. 0 gives true, 1 gives false, and any other
            // value also gives false.
            bool escapeResult = false;
            if(_escapeFlag == 0){
                escapeResult = true;
            }else if(_escapeFlag == 1){
                escapeResult = false;
            }

            // Same update-or-create pattern as the other single records. An existing object is
            // modified rather than replaced.
            if(this.d_battleEscape == null){
                this.d_battleEscape = new BattleSetting.D_BattleEscape(escapeResult);
            }else{
                this.d_battleEscape.escapeFlag = escapeResult;
            }
        }

        /// <summary>
        /// エドガースキルの発動
        /// </summary>
        public void Set_EdgarSkill(int _edgarSkillFlag , int _memberSetId , int _memberCharaId , int _memberSpdValue , int _memberConditionStatus , int _actCharaType , string _memberAnimeFile, int _partyId){
            // On the first call, every argument including the flag is used. On later calls, the
            // flag from the existing record is kept and _edgarSkillFlag is ignored, while the
            // other fields come from the new arguments.
            if(this.s_edgarSkill == null){
                this.s_edgarSkill = new BattleSetting.S_EdgarSkill(_edgarSkillFlag , _memberSetId , _memberCharaId , _memberSpdValue , _memberConditionStatus , _actCharaType , _memberAnimeFile , _partyId);
            }else{
                this.s_edgarSkill = new BattleSetting.S_EdgarSkill(this.s_edgarSkill.edgarSkillFlag , _memberSetId , _memberCharaId , _memberSpdValue , _memberConditionStatus , _actCharaType , _memberAnimeFile , _partyId);
            }
        }

        /// <summary>
        /// 戦闘の雰囲気
        /// </summary>
        public void Set_BattleSetting(string bgm , string bg){
            // Writes the BGM and background into the existing record, or creates a record if a
            // clear method set it to null.
            if(this.d_battleSetting == null){
                this.d_battleSetting = new BattleSetting.D_BattleSetting(bgm , bg);
            }else{
                this.d_battleSetting.battlebgm = bgm;
                this.d_battleSetting.battlebackground = bg;
            }
        }

        /// <summary>
        /// 敵のユニット
        /// </summary>
        public void Set_EnemyGroup(int tipValue){
            // Picks the enemies from DungeonManager whose tile value matches tipValue and whose
            // floor is the party's current floor. Each match becomes one group entry in
            // d_enemyGroupSet.
            int floorId = DungeonManager.Instance.s_unitPosition.dungeonFloorId;
            foreach(DungeonSaveData.D_EnemyList enemy in DungeonManager.Instance.d_enemyList.Values){
                if(tipValue == enemy.tipIdValue && floorId == enemy.dungeonFloorId){
                    // The monster's image group is looked up in the monster master list by enemy
                    // id.
                    string imageGroup = DataBaseHolder_GuildMaster.Instance.GetMonster().Find(p => p.id == enemy.enemyId).imagegroup;
                    BattleSetting.D_EnemyGroupSet enemyGroupSet = new BattleSetting.D_EnemyGroupSet(enemy.positionValue , enemy.enemyId , enemy.enemySpd , 0 , 1 , imageGroup);
                    this.d_enemyGroupSet.Add(enemyGroupSet);
                }   
            }
        }

        /// <summary>
        /// 味方のユニット
        /// </summary>
        public void Set_PlayerGroup(){
            // Party slots with memberId -1 are empty. They are counted out first, because the
            // placement of each present member depends on how many members are present.
            List<PartySetting.S_BattleParty> battleParty = PartySettingManager.Instance.s_battleParty;
            
            int existMemberCount = 0;
            foreach(PartySetting.S_BattleParty partyMember in battleParty){
                if(partyMember.memberId != -1){
                    existMemberCount++;
                }
            }

            // partyCounter is the 1-based position among present members only. Empty slots are
            // skipped before it is used.
            int partyCounter = 1;
            foreach(PartySetting.S_BattleParty partyMember in battleParty){
                if(partyMember.memberId == -1){
                    continue;
                }

                // Stays -1 when the count of present members is not 1 to 4.
                int actSetId = -1;
                string animeFile = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(partyMember.partyCharaId).animefilename;
                
                // 戦闘で負けたときのボイス
                string losePointVoice = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(partyMember.partyCharaId).vo_impossible;
                // A defeat voice is recorded for every present member, and the list is not cleared
                // before this loop.
                BattleSetting.T_LoseVoice losevoice = new BattleSetting.T_LoseVoice(partyMember.memberId , partyMember.partyCharaId , losePointVoice);
                t_losevoice.Add(losevoice);
                
                // Placement by party size: one member uses slot 2; two use 4 and 6; three use 1, 3
                // and 8; four use 1, 3, 7 and 9. For example, the third of four present members
                // gets slot 7.
                if(existMemberCount == 1){
                    actSetId = 2;
                }else if(existMemberCount == 2){
                    if(partyCounter == 1){
                        actSetId = 4;
                    }else{
                        actSetId = 6;
                    }
                    
                    partyCounter++;
                }else if(existMemberCount == 3){
                    if(partyCounter == 1){
                        actSetId = 1;
                    }else if(partyCounter == 2){
                        actSetId = 3;
                    }else{
                        actSetId = 8;
                    }
                    partyCounter++;
                }else if(existMemberCount == 4){
                    if(partyCounter == 1){
                        actSetId = 1;
                    }else if(partyCounter == 2){
                        actSetId = 3;
                    }else if(partyCounter == 3){
                        actSetId = 7;
                    }else{
                        actSetId = 9;
                    }
                    partyCounter++;
                }

                int conditionStatus = 0;
                // The key joins the three ids as digits without separators. For example, party 1,
                // member 3 and character 12 give "1312". A member without an entry keeps condition
                // 0.
                string statusKey = partyMember.partyId.ToString() + partyMember.memberId.ToString() + partyMember.partyCharaId.ToString();
                if(DungeonManager.Instance.s_statusControl.ContainsKey(statusKey)){
                    conditionStatus = DungeonManager.Instance.s_statusControl[statusKey].conditionStatus;
                }

                // Speed comes from the party setting's current value, and the placement slot
                // chosen above becomes the set id that GetPartyGroup searches.
                BattleSetting.D_PartyGroupSet partySet = new BattleSetting.D_PartyGroupSet(actSetId , partyMember.partyCharaId , partyMember.nowSpdValue , conditionStatus , 0 , animeFile);
                this.d_partyGroupSet.Add(partySet);
            }    
        }

        /// <summary>
        /// ドロップリソース
        /// </summary>
        public void Set_DropResourceItem(int _dropMoneyValue , int _dropOreValue , int _dropQuartzValue , int _dropWoodValue , int _dropStoneValue , int _dropClothValue){
            // Appends one set of dropped resource amounts per call.
            BattleSetting.D_DropResourceItem dropResourceItem = new BattleSetting.D_DropResourceItem(_dropMoneyValue , _dropOreValue , _dropQuartzValue , _dropWoodValue , _dropStoneValue , _dropClothValue);
            this.d_dropResourceItem.Add(dropResourceItem);
        }
        /// <summary>
        /// 戦闘のリザルト
        /// </summary>
        public void SetBattleReport(int _battleReportExpValue , int _battleReportOreValue , int _battleReportQuartzValue , int _battleReportMoneyValue , int _battleReportItem1Id , string _battleReportItem1Icon , int _battleReportItem2Id , string _battleReportItem2Icon , int _battleReportItem3Id , string _battleReportItem3Icon , int _battleReportItem4Id , string _battleReportItem4Icon){
            // Replaces the whole report record; nothing from an earlier report is merged in.
            this.d_battleReport = new BattleSetting.D_BattleReport(_battleReportExpValue , _battleReportOreValue , _battleReportQuartzValue , _battleReportMoneyValue , _battleReportItem1Id , _battleReportItem1Icon , _battleReportItem2Id , _battleReportItem2Icon , _battleReportItem3Id , _battleReportItem3Icon , _battleReportItem4Id , _battleReportItem4Icon);
        }

        /// <summary>
        /// 戦闘のリザルト
        /// </summary>
        public void SetBattleReport(){
            // Builds a report with fixed values: 300 for each reward and item ids 1, 2, 3 and 0 at
            // quality "1".
            string itemQuality = "1";

            int getMoney = 300;
            int getOre = 300;
            int getMana = 300;
            int getExp = 300;
            int itemId1 = 1;
            int itemId2 = 2;
            int itemId3 = 3;
            int itemId4 = 0;
            string icon1 = string.Empty;
            // Icon keys are the item id and quality joined as strings, so item 2 looks up "21". A
            // missing key leaves that icon empty.
            if(ItemListManager.Instance.d_itemImageList.ContainsKey(itemId1.ToString()+itemQuality)){
                icon1 = ItemListManager.Instance.d_itemImageList[itemId1.ToString()+itemQuality].backPackIcon;
            }
            string icon2 = string.Empty;
            if(ItemListManager.Instance.d_itemImageList.ContainsKey(itemId2.ToString()+itemQuality)){
                icon2 = ItemListManager.Instance.d_itemImageList[itemId2.ToString()+itemQuality].backPackIcon;
            }
            string icon3 = string.Empty;
            if(ItemListManager.Instance.d_itemImageList.ContainsKey(itemId3.ToString()+itemQuality)){
                icon3 = ItemListManager.Instance.d_itemImageList[itemId3.ToString()+itemQuality].backPackIcon;
            }
            string icon4 = string.Empty;
            if(ItemListManager.Instance.d_itemImageList.ContainsKey(itemId4.ToString()+itemQuality)){
                icon4 = ItemListManager.Instance.d_itemImageList[itemId4.ToString()+itemQuality].backPackIcon;
            }

            // The argument order is experience, ore, quartz, money. The local getMana therefore
            // lands in the quartz field, which SetBattleReportResource later adds to the third
            // guild resource.
            BattleSetting.D_BattleReport battleReport = new BattleSetting.D_BattleReport(getExp , getOre , getMana , getMoney , itemId1 , icon1 , itemId2 , icon2 , itemId3 , icon3 , itemId4 , icon4);
            d_battleReport = battleReport;
        }

        /// <summary>
        /// 戦闘開始時のコマンドを保存
        /// </summary>
        public void SetBattleCommand(BattleSetting.D_BattleCommand obj){
            // Replaces the record reference itself, unlike the other overload, which edits an
            // existing object in place.
            d_battleCommand = obj;
        }
        
        /// <summary>
        /// 戦闘のリザルトからリソースの保存するだけ
        /// </summary>
        public void SetBattleReportResource(){
            //ギルド所持リソース(金・鉱石・マナ)の増加処理系のみゲットリストに反映
            if(GuildStatusManager.Instance.s_guildResourceItem.ContainsKey("R_金")){
                // Money is added only when the guild already has that resource key, and the total
                // is capped at 999999. For example, 999800 plus 300 becomes 999999.
                GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue += d_battleReport.battleReportMoneyValue;
                if(GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue > 999999){
                    GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue = 999999;
                }
            }
            if(GuildStatusManager.Instance.s_guildResourceItem.ContainsKey("R_鉱石")){
                // Ore is capped at 999. The next block adds the report's quartz value to the third
                // resource key under the same 999 cap.
                GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue += d_battleReport.battleReportOreValue;
                if(GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue > 999){
                    GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue = 999;
                }
            }
            if(GuildStatusManager.Instance.s_guildResourceItem.ContainsKey("R_マナ")){
                GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue += d_battleReport.battleReportQuartzValue;
                if(GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue > 999){
                    GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue = 999;
                }
            }

            //所持アイテム

            //現在の配列カウント
            int arrayCount = s_backpackList.Count;
            
            // Four fresh entries are created, and each is added only if its item exists.
            BattleSetting.S_BackPackList item1 = new BattleSetting.S_BackPackList();
            BattleSetting.S_BackPackList item2 = new BattleSetting.S_BackPackList();
            BattleSetting.S_BackPackList item3 = new BattleSetting.S_BackPackList();
            BattleSetting.S_BackPackList item4 = new BattleSetting.S_BackPackList();
            
            // 一個目
            int itemId1 = d_battleReport.battleReportItem1Id;
            // Any of the four report item ids for which GetItem returns null is skipped.
            // arrayCount advances only after an item is added, so backpack indices stay
            // consecutive. For example, a backpack of 5 with items 1 to 3 found and item 4 missing
            // gets indices 5, 6 and 7.
            Item myItem1 = DataBaseHolder_GuildMaster.Instance.GetItem(itemId1);
            if(myItem1 != null){
                item1.Set(arrayCount , itemId1 , myItem1.backpack_iconimage);
                s_backpackList.Add(item1);
                arrayCount++;
            }
            // 二個目
            int itemId2 = d_battleReport.battleReportItem2Id;
            Item myItem2 = DataBaseHolder_GuildMaster.Instance.GetItem(itemId2);
            if(myItem2 != null){
                item2.Set(arrayCount , itemId2 , myItem2.backpack_iconimage);
                s_backpackList.Add(item2);
                arrayCount++;
            }
            // 三個目
            int itemId3 = d_battleReport.battleReportItem3Id;
            Item myItem3 = DataBaseHolder_GuildMaster.Instance.GetItem(itemId3);
            if(myItem3 != null){
                item3.Set(arrayCount , itemId3 , myItem3.backpack_iconimage);
                s_backpackList.Add(item3);
                arrayCount++;
            }
            // 四個目
            int itemId4 = d_battleReport.battleReportItem4Id;
            Item myItem4 = DataBaseHolder_GuildMaster.Instance.GetItem(itemId4);
            // arrayCount is not advanced after the fourth item because nothing uses it afterwards.
            if(myItem4 != null){
                item4.Set(arrayCount , itemId4 , myItem4.backpack_iconimage);
                s_backpackList.Add(item4);
            }

            // The report is reset to zeros after being applied, so a second call adds no more
            // resources.
            d_battleReport = new BattleSetting.D_BattleReport(0 , 0 , 0 , 0 , 0 , string.Empty , 0 , string.Empty , 0 , string.Empty , 0 , string.Empty);
        }
    
        // ダンジョン探索のアイテム取得予定ものはここでもプラス
        public void ResetSkillClearFlag(){
            // Tallies how many party members have each adventure skill equipped. The tally becomes
            // that skill's battleSkillCount, which the dungeon checks below treat as the party's
            // skill level.
            Dictionary<int , int> skillCount = new Dictionary<int , int>();
            foreach(KeyValuePair<string , CharaStatus.S_EquipAdventureSkill> equipAdvSkill in CharaStatusManager.Instance.s_equipAdvSkill){
                CharaStatus.S_EquipAdventureSkill equip = equipAdvSkill.Value;// Key: #partyId+#memberId+#memberCharaId EquipAdventureSkill: Charastatus_Manager
                int memId = equip.memberId;
                int memCharaId  = equip.memberCharaId;
                // パーティ内の人か判定
                PartySetting.S_BattleParty battleParty = PartySettingManager.Instance.s_battleParty.Find(x => (x.memberId == memId && x.partyCharaId == memCharaId));
                // Equip records for characters outside the current battle party are ignored.
                if(battleParty == null)continue;

                // Each of the four equip slots counts if its id is nonzero. For example, two
                // members who both equip skill 6 give skill 6 a count of 2.
                if(equip.adventureSkillId1 != 0){
                    if(!skillCount.ContainsKey(equip.adventureSkillId1)){
                        skillCount.Add(equip.adventureSkillId1 , 1);
                    }else{
                        skillCount[equip.adventureSkillId1] ++;
                    }
                }
                if(equip.adventureSkillId2 != 0){
                    if(!skillCount.ContainsKey(equip.adventureSkillId2)){
                        skillCount.Add(equip.adventureSkillId2 , 1);
                    }else{
                        skillCount[equip.adventureSkillId2] ++;
                    }
                }
                if(equip.adventureSkillId3 != 0){
                    if(!skillCount.ContainsKey(equip.adventureSkillId3)){
                        skillCount.Add(equip.adventureSkillId3 , 1);
                    }else{
                        skillCount[equip.adventureSkillId3] ++;
                    }
                }
                if(equip.adventureSkillId4 != 0){
                    if(!skillCount.ContainsKey(equip.adventureSkillId4)){
                        skillCount.Add(equip.adventureSkillId4 , 1);
                    }else{
                        skillCount[equip.adventureSkillId4] ++;
                    }
                }
            }

            // Tallied skills are created with the count or overwritten with it. Skills already in
            // s_battleSkill but absent from this tally keep their previous count.
            foreach(KeyValuePair<int , int> count in skillCount){
                if(!PartySettingManager.Instance.s_battleSkill.ContainsKey(count.Key)){
                   PartySetting.S_BattleSkill battleSkill = new PartySetting.S_BattleSkill(count.Key , 0 , count.Value);
                   PartySettingManager.Instance.s_battleSkill.Add(count.Key , battleSkill);
                }else{
                   PartySettingManager.Instance.s_battleSkill[count.Key].battleSkillCount = count.Value;
                }
            }

            //ダンジョンの罠の解除スキルのセット
            int nowSkillLevel = 0;
            // For each trap, the tally of skill 6 is compared with the trap's required removal
            // level from its cell's trap master row.
            foreach(DungeonSaveData.D_TrapList trapData in DungeonManager.Instance.d_trapList){
                // Without skill 6 the loop stops at the first trap, so no trap is cleared.
                if(PartySettingManager.Instance.s_battleSkill.ContainsKey(6)){
                    nowSkillLevel = PartySettingManager.Instance.s_battleSkill[6].battleSkillCount;
                }else{
                    nowSkillLevel = 0;
                    break;
                }
                // The trap's cell is found by floor and tile id, and its trap definition id leads
                // to the trap master row.
                DungeonCell cellData = DataBaseHolder_GuildMaster.Instance.GetDungeonCell().Find(x => x.floorid == trapData.dungeonFloorId && x.tiledid == trapData.tipIdValue);
                DungeonTrap trapDBData = DataBaseHolder_GuildMaster.Instance.GetDungeonTrap(cellData.definetrapid);
                // For example, a count of 2 clears traps whose removal level is 2 or lower, and
                // the trap's activation message is stored for display.
                if(nowSkillLevel >= trapDBData.removetrap_lv){
                    trapData.clearFlag = true;
                    trapData.viewMessage = trapDBData.activate_message;
                }
            }
            //ダンジョンのロックの解除スキルのセット
            foreach(DungeonSaveData.D_LockList lockData in DungeonManager.Instance.d_lockList){
                // Lock cells whose advskillid is 0 or whose lock_flg is not empty are skipped. The
                // rest unlock when the tally of their own skill reaches advskilllevelvalue.
                DungeonCell cellData = DataBaseHolder_GuildMaster.Instance.GetDungeonCell().Find(x => x.floorid == lockData.dungeonFloorId && x.tiledid == lockData.tipIdValue);     
                if(cellData.advskillid == 0)continue;
                if(cellData.lock_flg != string.Empty)continue;

                if(PartySettingManager.Instance.s_battleSkill.ContainsKey(cellData.advskillid)){
                    nowSkillLevel = PartySettingManager.Instance.s_battleSkill[cellData.advskillid].battleSkillCount;
                }else{
                    nowSkillLevel = 0;
                }
                // A missing skill counts as level 0, so only locks requiring level 0 or less open
                // without it.
                if(nowSkillLevel >= cellData.advskilllevelvalue){
                    lockData.clearFlag = 1;
                    lockData.dispMassage = cellData.advskillunlockmsg;
                }
            }

            // ダンジョンの調査フィールドのセット
            DungeonManager.Instance.d_eventRewardItem.Clear();
            // Both reward lists are emptied once, before the mining, fishing and gathering loops,
            // so all three rebuild them from scratch on every call.
            DungeonManager.Instance.d_eventRewardResource.Clear();
            // Mining cells use skill 13. Each visible cell is marked for display and rolled once
            // per point of the skill count.
            foreach(DungeonSaveData.D_MineList mineData in DungeonManager.Instance.d_mineList){
                DungeonCell cellData = DataBaseHolder_GuildMaster.Instance.GetDungeonCell().Find(x => x.floorid == mineData.dungeonFloorId && x.tiledid == mineData.tipIdValue);   
                
                // 隠し
                List<DungeonSaveData.S_HideArea> tempHideArea = DungeonManager.Instance.s_hideArea.FindAll( x => x.dungeonFloorId == mineData.dungeonFloorId);
                DungeonSaveData.S_HideArea hiden = tempHideArea.Find(x => x.tipIdValue == cellData.tiledid); 
                // A cell is skipped if either hide-area list has an entry with passFlag 1 for the
                // same floor and tile.
                if(hiden != null && hiden.passFlag == 1)continue;
                // 隠し解除
                List<DungeonSaveData.S_NowHideArea> tempNowHideArea = DungeonManager.Instance.s_nowHideArea.FindAll( x => x.dungeonFloorId == mineData.dungeonFloorId);
                DungeonSaveData.S_NowHideArea hiden2 = tempNowHideArea.Find(x => x.tipIdValue == cellData.tiledid); 
                if(hiden2 != null && hiden2.passFlag == 1)continue;

                if(PartySettingManager.Instance.s_battleSkill.ContainsKey(13)){
                    nowSkillLevel = PartySettingManager.Instance.s_battleSkill[13].battleSkillCount;
                }else{
                    nowSkillLevel = 0;
                }
                // When the skill count is 0 the whole loop ends. The count is the same for every
                // cell, so no mining cell would pass anyway.
                if(nowSkillLevel > 0){
                    mineData.isDispFlag = 1;
                    mineData.viewMessage = "mes_dungeon_mine02";
                }else{
                    break;
                }

                DungeonMine mineDBData = DataBaseHolder_GuildMaster.Instance.GetDungeonMine(cellData.definemineid);
                // For example, a count of 3 gives three rolls and three reward entries for this
                // cell. GetRewardResult is given the numbers 1 to 5, each paired with a rate from
                // the master row.
                for(int i = 0 ; i < nowSkillLevel ; i++){
                    int result = DungeonManager.Instance.GetRewardResult(1 ,mineDBData.minerate01 , 2 , mineDBData.minerate02 , 3 , mineDBData.minerate03 , 4 , mineDBData.minerate04 , 5 , mineDBData.minerate05);
                    List<DungeonMineData> mineDB = DataBaseHolder_GuildMaster.Instance.GetDungeonMineData().FindAll(x => x.masterid == mineDBData.id);
                    // The roll result is matched against the number field of the detail rows for
                    // this master id.
                    DungeonMineData mineDBDetail = mineDB.Find(x => x.number == result);
                    int classValue = mineDBDetail.classvalue;
                    int itemId = mineDBDetail.minerid;
                    int itemValue = mineDBDetail.minevalue;

                    int minerid = itemId;
                    // Class 1 adds an item reward with the item's backpack icon. Any other class
                    // adds a resource reward carrying the detail row's amount.
                    if(classValue == 1){
                        // アイテム取得
                        Item mineItem = DataBaseHolder_GuildMaster.Instance.GetItem(itemId);
                        string grayicon = mineItem.backpack_iconimage;
                        DungeonSaveData.D_EventRewardItem itemDetail = new DungeonSaveData.D_EventRewardItem(mineData.dungeonFloorId , mineData.tipIdValue , minerid , grayicon);
                        DungeonManager.Instance.d_eventRewardItem.Add(itemDetail);
                    }else{
                        // リソース取得
                        int minevalue = itemValue;
                        DungeonSaveData.D_EventRewardResource resourceDetail = new DungeonSaveData.D_EventRewardResource(mineData.dungeonFloorId , mineData.tipIdValue , minerid , minevalue);
                        DungeonManager.Instance.d_eventRewardResource.Add(resourceDetail);
                    }
                }
            }
             // ダンジョンの釣りフィールドのセット
            foreach(DungeonSaveData.D_FishList fishData in DungeonManager.Instance.d_fishList){
                // Fishing cells follow the same steps as mining, using skill 14 and the fish
                // master tables.
                DungeonCell cellData = DataBaseHolder_GuildMaster.Instance.GetDungeonCell().Find(x => x.floorid == fishData.dungeonFloorId && x.tiledid == fishData.tipIdValue);   
                // 隠し
                List<DungeonSaveData.S_HideArea> tempHideArea = DungeonManager.Instance.s_hideArea.FindAll( x => x.dungeonFloorId == fishData.dungeonFloorId);
                DungeonSaveData.S_HideArea hiden = tempHideArea.Find(x => x.tipIdValue == cellData.tiledid); 
                if(hiden != null && hiden.passFlag == 1)continue;
                // 隠し解除
                List<DungeonSaveData.S_NowHideArea> tempNowHideArea = DungeonManager.Instance.s_nowHideArea.FindAll( x => x.dungeonFloorId == fishData.dungeonFloorId);
                DungeonSaveData.S_NowHideArea hiden2 = tempNowHideArea.Find(x => x.tipIdValue == cellData.tiledid); 
                if(hiden2 != null && hiden2.passFlag == 1)continue;

                if(PartySettingManager.Instance.s_battleSkill.ContainsKey(14)){
                    nowSkillLevel = PartySettingManager.Instance.s_battleSkill[14].battleSkillCount;
                }else{
                    nowSkillLevel = 0;
                }
                if(nowSkillLevel > 0){
                    fishData.isDispFlag = 1;
                    fishData.viewMessage = "mes_dungeon_fish02";
                }else{
                    break;
                }

                DungeonFish fishDBData = DataBaseHolder_GuildMaster.Instance.GetDungeonFish(cellData.definefishid);
                for(int i = 0 ; i < nowSkillLevel ; i++){
                    int result = DungeonManager.Instance.GetRewardResult(1 ,fishDBData.fishrate01 , 2 , fishDBData.fishrate02 , 3 , fishDBData.fishrate03 , 4 , fishDBData.fishrate04 , 5 , fishDBData.fishrate05);
                    List<DungeonFishData> fishDB = DataBaseHolder_GuildMaster.Instance.GetDungeonFishData().FindAll(x => x.masterid == fishDBData.id);
                    DungeonFishData fishDBDetail = fishDB.Find(x => x.number == result);
                    int classValue = fishDBDetail.classvalue;
                    int itemId = fishDBDetail.fishid;
                    int itemValue = fishDBDetail.fishvalue;

                    int fishid = itemId;
                    if(classValue == 1){
                        // アイテム取得
                        Item fishItem = DataBaseHolder_GuildMaster.Instance.GetItem(itemId);
                        string grayicon = fishItem.backpack_iconimage;
                        DungeonSaveData.D_EventRewardItem itemDetail = new DungeonSaveData.D_EventRewardItem(fishData.dungeonFloorId , fishData.tipIdValue , fishid , grayicon);
                        DungeonManager.Instance.d_eventRewardItem.Add(itemDetail);
                    }else{
                        // リソース取得
                        int fishvalue = itemValue;
                        DungeonSaveData.D_EventRewardResource resourceDetail = new DungeonSaveData.D_EventRewardResource(fishData.dungeonFloorId , fishData.tipIdValue , fishid , fishvalue);
                        DungeonManager.Instance.d_eventRewardResource.Add(resourceDetail);
                    }
                }
            }
             // ダンジョンの採取フィールドのセット
            foreach(DungeonSaveData.D_GatherList gatherData in DungeonManager.Instance.d_gatherList){
                // Gathering cells follow the same steps using skill 15.
                DungeonCell cellData = DataBaseHolder_GuildMaster.Instance.GetDungeonCell().Find(x => x.floorid == gatherData.dungeonFloorId && x.tiledid == gatherData.tipIdValue);   
                // 隠し
                List<DungeonSaveData.S_HideArea> tempHideArea = DungeonManager.Instance.s_hideArea.FindAll( x => x.dungeonFloorId == gatherData.dungeonFloorId);
                DungeonSaveData.S_HideArea hiden = tempHideArea.Find(x => x.tipIdValue == cellData.tiledid); 
                if(hiden != null && hiden.passFlag == 1)continue;
                // 隠し解除
                List<DungeonSaveData.S_NowHideArea> tempNowHideArea = DungeonManager.Instance.s_nowHideArea.FindAll( x => x.dungeonFloorId == gatherData.dungeonFloorId);
                DungeonSaveData.S_NowHideArea hiden2 = tempNowHideArea.Find(x => x.tipIdValue == cellData.tiledid); 
                if(hiden2 != null && hiden2.passFlag == 1)continue;

                if(PartySettingManager.Instance.s_battleSkill.ContainsKey(15)){
                    nowSkillLevel = PartySettingManager.Instance.s_battleSkill[15].battleSkillCount;
                }else{
                    nowSkillLevel = 0;
                }
                if(nowSkillLevel > 0){
                    gatherData.isDispFlag = 1;
                    gatherData.viewMessage = "mes_dungeon_gather02";
                }else{
                    break;
                }

                DungeonGather gatherDBData = DataBaseHolder_GuildMaster.Instance.GetDungeonGather(cellData.definegatherid);
                for(int i = 0 ; i < nowSkillLevel ; i++){
                    int result = DungeonManager.Instance.GetRewardResult(1 ,gatherDBData.gatherrate01 , 2 , gatherDBData.gatherrate02 , 3 , gatherDBData.gatherrate03 , 4 , gatherDBData.gatherrate04 , 5 , gatherDBData.gatherrate05);
                    List<DungeonGatherData> gatherDB = DataBaseHolder_GuildMaster.Instance.GetDungeonGatherData().FindAll(x => x.masterid == gatherDBData.id);
                    DungeonGatherData gatherDBDetail = gatherDB.Find(x => x.number == result);
                    // Unlike the mining and fishing loops, a roll with no matching detail row is
                    // skipped here instead of being used.
                    if(gatherDBDetail == null)continue;
                    int classValue = gatherDBDetail.classvalue;
                    int itemId = gatherDBDetail.gatherid;
                    int itemValue = gatherDBDetail.gathervalue;

                    int fishid = itemId;
                    if(classValue == 1){
                        // アイテム取得
                        Item fishItem = DataBaseHolder_GuildMaster.Instance.GetItem(itemId);
                        string grayicon = fishItem.backpack_iconimage;
                        DungeonSaveData.D_EventRewardItem itemDetail = new DungeonSaveData.D_EventRewardItem(gatherData.dungeonFloorId , gatherData.tipIdValue , fishid , grayicon);
                        DungeonManager.Instance.d_eventRewardItem.Add(itemDetail);
                    }else{
                        // リソース取得
                        int gathervalue = itemValue;
                        DungeonSaveData.D_EventRewardResource resourceDetail = new DungeonSaveData.D_EventRewardResource(gatherData.dungeonFloorId , gatherData.tipIdValue , fishid , gathervalue);
                        DungeonManager.Instance.d_eventRewardResource.Add(resourceDetail);
                    }
                }
            }
        }

        /// <summary>
        /// 戦闘後のドロップアイテム
        /// </summary>
        public void SetBackpackItem(int _itemid){
            // The new entry's index is the current backpack size, so entries added only through
            // this method are numbered 0, 1, 2 and so on.
            BattleSetting.S_BackPackList backpack = new BattleSetting.S_BackPackList();
            Item getItemData = DataBaseHolder_GuildMaster.Instance.GetItem(_itemid);
            backpack.Set(s_backpackList.Count , _itemid , getItemData.backpack_iconimage);
            s_backpackList.Add(backpack);
        }

        // 配置部分のグループを取る
        public BattleSetting.D_PartyGroupSet GetPartyGroup(int _setid){
           // Returns the first party group placed at that slot, or null when none is.
           return  d_partyGroupSet.Find(p => p.memberSetId == _setid);
        }
        public BattleSetting.D_EnemyGroupSet GetEnemyGroup(int _setid){
            // Returns the first enemy group with that set id, or null.
            return d_enemyGroupSet.Find(p => p.enemySetId == _setid);
        }
        /// <summary>
        /// With isEnemy true, the search looks for a merged group whose type differs from
        /// _charatype. With isEnemy false, it looks for one whose type equals it.
        /// </summary>
        public BattleSetting.D_MergedGroupSet GetMergedGroup(int _setid , int _charatype , bool isEnemy){
            if(isEnemy){
                return d_mergedGroupSet.Find(p => p.mergeSetid == _setid && p.mergeCharaType != _charatype);
            }else{
                return d_mergedGroupSet.Find(p => p.mergeSetid == _setid && p.mergeCharaType == _charatype);
            }
        }

        // 配置部分のグループを取る
        public BattleSetting.D_BattleAction GetBattleAction(int _setid , int _charatype){
            // Searches only the current turn's actions, because DataClear_TurnEnd empties this
            // list at every turn end.
            return  d_battleAction.Find(p => p.actSetId == _setid && p.actCharaType == _charatype);
        }

        // 特定キャラの特定スキルの情報をDBから取る
        public List<BattleSetting.T_SkillSetList> GetSkillSetList(int _charaid , int _skillid){
            // Returns every row for that character and skill id. The result is empty, not null,
            // when none match.
            return t_skillSet.FindAll(p => p.memberCharaId == _charaid && p.combatSkillId == _skillid);
        }
    }
}
