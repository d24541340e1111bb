/*
 * Keeps the state of one dungeon run in a single shared instance: floors reached, party status
 * snapshots, accumulated battle damage, hidden and explored tiles, and per-floor lists of traps,
 * chests, events, locks, harvest points, monsters, enemies and floor jumps. SelectDungeon builds a
 * floor by walking its database cells and filling those lists, with reward rolls done by
 * GetRewardResult and enemy creation done by SetMonsterList, SetMonsterPos and SetMonsterInfo.
 * Party data comes in from PartySettingManager and CharaStatusManager through SetStatusControl.
 * ChangeFloor_ClearData, ResetDataList and ClearList each empty a different subset, so the one
 * called decides what survives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CaltaDex.AdvSystem;




// ゲームマスター
namespace GuildMaster
{
    //ダンジョンマネージャ-
    public class DungeonManager
    {

        #region プロパティ

        /// <summary>
        /// The instance is created on the first read of this property. After that, every caller
        /// shares the same object and the same collections, so any list one system fills is the
        /// list another system reads.
        /// </summary>
        public static DungeonManager Instance
        {
            // getter
            get
            {
                if( null == instance ) {
                    instance = new DungeonManager();
                }
                return instance;
            }
        }

        //1F用
        public List<DungeonSaveData.S_SetDungeon> s_setDungeon { get; private set; }

        //MeBmerCharaＩｄごとに状態異常表示のControl処理
        public Dictionary<string, DungeonSaveData.S_StatusControl> s_statusControl { get; private set; }

        //追加ステータスを出力するやつ
        public List<DungeonSaveData.S_AddStatusChara> s_addStatusChara { get; private set; }

        //バフをかけた時は作る
        public List<DungeonSaveData.D_AddStatusValue> d_addStatusValue { get; private set; }

        //誰かが消費する場合に作る
        public List<DungeonSaveData.D_ExpendStatusValue> d_expendStatusValue { get; private set; }
        //ターンカウント
        public DungeonSaveData.S_TurnCount s_turnCount { get; private set; }

        //選択したダンジョン、階層
        public DungeonSaveData.D_SelectDungeon d_selectDungeon { get; private set; }

        //print単位でEnemy情報の書き換え
        public Dictionary<string, DungeonSaveData.D_EnemyList> d_enemyList { get; private set; }

        //print Memberid ごとにダメージ確保
        public Dictionary<string, DungeonSaveData.S_BattleDamage> s_battleDamage { get; private set; }

        //クリアしたダンジョンの記憶用
        public Dictionary<int, DungeonSaveData.S_ClearDungeon> s_clearDungeon { get; private set; }

        //敵集団がクリアしたら記憶して再発生を止める
        public Dictionary<int, DungeonSaveData.S_ClearEnemyGroup> s_clearEnemyGroup { get; private set; }

        //生成後のクエスト変数をセーブするため
        public Dictionary<int, DungeonSaveData.S_ClearVariable> s_clearVariable { get; private set; }

        //隠れる場所、実はない場所を記憶
        public List<DungeonSaveData.S_HideArea> s_hideArea { get; private set; }
        //現在の隠れる場所、実はない場所を記憶
        public List<DungeonSaveData.S_NowHideArea> s_nowHideArea { get; private set; }

        //探索済みを記憶
        public List<DungeonSaveData.S_AchieveArea> s_AchieveArea { get; private set; }

        //トラップ用
        public List<DungeonSaveData.D_TrapList> d_trapList { get; private set; }
        //宝箱用
        public List<DungeonSaveData.D_ChestList> d_chestList { get; private set; }

        //イベント用
        public List<DungeonSaveData.D_DungeonEventList> d_dungeonEventList { get; private set; }

        //ロック用
        public List<DungeonSaveData.D_LockList> d_lockList { get; private set; }

        //釣りポイント用
        public List<DungeonSaveData.D_FishList> d_fishList { get; private set; }

        //採集ポイント用
        public List<DungeonSaveData.D_GatherList> d_gatherList { get; private set; }

        //採掘ポイント用
        public List<DungeonSaveData.D_MineList> d_mineList { get; private set; }


        //モンスター用
        public List<DungeonSaveData.D_MonsterList> d_monsterList { get; private set; }

        //階層移動用
        public List<DungeonSaveData.D_JumpFloorList> d_jumpFloorList { get; private set; }

        //スキル報酬情報
        public List<DungeonSaveData.D_PerceptionList> d_perceptionList { get; private set; }

        //報酬獲得(アイテム)
        public List<DungeonSaveData.D_EventRewardItem> d_eventRewardItem { get; private set; }

        //報酬獲得(資源)
        public List<DungeonSaveData.D_EventRewardResource> d_eventRewardResource { get; private set; }

        //バッドエンド用スクリプト
        public DungeonSaveData.D_BatEndList d_batendlist { get; private set; }

        //現在位置
        public DungeonSaveData.D_UnitPosition d_unitPosition { get; private set; }

        //実際位置
        public DungeonSaveData.S_UnitPosition s_unitPosition { get; private set; }

        //アイテム報酬のボイス用
        public List<DungeonSaveData.T_ItemVoice> t_itmeVoice { get; private set; }

        /// <summary>
        /// The four voice lists below are filled by SetEventVoice from each party character's image
        /// group, and a voice name is added only when it is not an empty string. Both ResetDataList
        /// and ClearList empty all five voice lists.
        /// </summary>
        public List<DungeonSaveData.T_TrapVoice> t_trapVoice { get; private set; }
        public List<DungeonSaveData.T_ReturnVoice> t_returnVoice { get; private set; }
        public List<DungeonSaveData.T_ResultVoice> t_resultVoice { get; private set; }
        /// <summary>
        /// Both battle-start voices of a character go into this one list. This list can therefore
        /// hold up to two entries per party character on each SetEventVoice call.
        /// </summary>
        public List<DungeonSaveData.T_BattleVoice> t_battleVoice { get; private set; }

        //現在読み込んでるイベント情報
        public DungeonSaveData.T_NowActiveEvent t_nowActiveEvent { get; private set; }

        //パス立ち入り禁止フラグのリセット用
        public DungeonSaveData.T_LosePassFlagReset t_losePassFlagReset { get; private set; }

        //ダンジョンのロック解除履歴
        public List<DungeonSaveData.S_UnLoackList> s_unlockList { get; private set; }

        #endregion


        #region コンストラクタ
        /// <summary>
        /// Starts every list and dictionary empty and gives the single-record fields their starting
        /// values: both positions at -1, an empty active event, an empty bad-end script pair, a
        /// selection for floor 0 with empty names, and a pass-flag reset record of (-1, -1).
        /// s_turnCount is the only record left null here, and it stays null until Set_TurnCount
        /// runs.
        /// </summary>
        public DungeonManager()
        {
            s_setDungeon = new List<DungeonSaveData.S_SetDungeon>();
            s_statusControl = new Dictionary<string, DungeonSaveData.S_StatusControl>();
            s_addStatusChara = new List<DungeonSaveData.S_AddStatusChara>();
            d_enemyList = new Dictionary<string, DungeonSaveData.D_EnemyList>();
            s_hideArea = new List<DungeonSaveData.S_HideArea>();
            s_nowHideArea = new List<DungeonSaveData.S_NowHideArea>();
            s_AchieveArea = new List<DungeonSaveData.S_AchieveArea>();

            //場所ごとのトラップリストを記憶する用
            d_trapList = new List<DungeonSaveData.D_TrapList>();

            //場所ごとの宝箱リストを記憶する用
            d_chestList = new List<DungeonSaveData.D_ChestList>();

            //場所ごとのイベントリストを記憶する用
            d_dungeonEventList = new List<DungeonSaveData.D_DungeonEventList>();
            
            //場所ごとのロックリストを記憶する用
            d_lockList = new List<DungeonSaveData.D_LockList>();

            //場所ごとの釣りポイントリストを記憶する用
            d_fishList = new List<DungeonSaveData.D_FishList>();

            //場所ごとの採集ポイントリストを記憶する用
            d_gatherList = new List<DungeonSaveData.D_GatherList>();

            //場所ごとの採掘ポイントリストを記憶する用
            d_mineList = new List<DungeonSaveData.D_MineList>();

            //場所ごとのモンスターリストを記憶する用
            d_monsterList = new List<DungeonSaveData.D_MonsterList>();

            //ジャンプリスト
            d_jumpFloorList = new List<DungeonSaveData.D_JumpFloorList>();

            // Damage is keyed by the concatenated member and party chara ids, the same key
            // CharaStatusManager uses. Set_BattleDamage and ResetDamageStatus both build that key.
            s_battleDamage = new Dictionary<string, DungeonSaveData.S_BattleDamage>();

            d_addStatusValue = new List<DungeonSaveData.D_AddStatusValue>();
            d_expendStatusValue = new List<DungeonSaveData.D_ExpendStatusValue>();

            // Perception entries are emptied only by ClearList. Floor changes and ResetDataList
            // keep them.
            d_perceptionList = new List<DungeonSaveData.D_PerceptionList>();
            d_eventRewardItem = new List<DungeonSaveData.D_EventRewardItem>();
            d_eventRewardResource = new List<DungeonSaveData.D_EventRewardResource>();

            t_itmeVoice = new List<DungeonSaveData.T_ItemVoice>();
            t_trapVoice = new List<DungeonSaveData.T_TrapVoice>();
            t_returnVoice = new List<DungeonSaveData.T_ReturnVoice>();
            t_resultVoice = new List<DungeonSaveData.T_ResultVoice>();
            t_battleVoice = new List<DungeonSaveData.T_BattleVoice>();
            //ステージクリア状態記憶用
            s_clearDungeon = new Dictionary<int, DungeonSaveData.S_ClearDungeon>();

            //敵出現 一度クリアした敵は再生成しない
            s_clearEnemyGroup = new Dictionary<int, DungeonSaveData.S_ClearEnemyGroup>();
            //ダンジョン表示変数
            s_clearVariable = new Dictionary<int, DungeonSaveData.S_ClearVariable>();


            // An empty name and label are the same pair SetBadEndList stores when no party
            // character qualifies for a bad-end script.
            d_batendlist = new DungeonSaveData.D_BatEndList(string.Empty,string.Empty);
            s_unlockList = new List<DungeonSaveData.S_UnLoackList>();

            // The position fields are still null at this point, so both setters take their create
            // branch and build new records instead of updating existing ones.
            Set_UnitPosition(-1);
            Set_SaveUnitPosition(-1, -1);

            // t_nowActiveEvent is also null here, so this call creates the record that later calls
            // only overwrite.
            Set_NowActiveEvent(string.Empty,string.Empty);
    
            // SetMonsterList reads battlebackground and battlebgm from this record whenever a
            // monster group leaves them empty. So this record, or the one Set_SelectDungeon
            // builds, has to exist before any monsters are set up.
            d_selectDungeon = new DungeonSaveData.D_SelectDungeon(0,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty);

            //クエスト進行中のパス立ち入り禁止フラグのリセット
            t_losePassFlagReset = new DungeonSaveData.T_LosePassFlagReset(-1, -1);
            
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Clears the run's transient data before loading the "TestMain" scene. Records that
        /// ResetDataList does not touch survive the return to the guild, such as reached floors,
        /// persistent hide areas, explored tiles, battle damage and clear data.
        /// </summary>
        public void GoBackGuildScene()
        {
            BackGuild_ClearData();
            SingletonMonoBehaviour<SceneManager>.Instance.LoadScene("TestMain");
        }


        /// <summary>
        /// Drops the battle setting manager's skill reference and then calls ResetDataList with its
        /// default loadFlag of true. Because of that flag, status snapshots, added statuses and
        /// current-visit hide records are emptied too.
        /// </summary>
        private void BackGuild_ClearData()
        {
            BattleSettingManager.Instance.s_edgarSkill = null;

            ResetDataList();
        }

        //クリアする
        public void ClearList()
        {
            // This is the complete wipe. Unlike ResetDataList and ChangeFloor_ClearData, it also
            // empties the persistent records: reached floors, hide areas, explored tiles, damage,
            // clear data and the unlock history.
            s_setDungeon.Clear();
            s_statusControl.Clear();
            s_addStatusChara.Clear();
            d_enemyList.Clear();
            s_hideArea.Clear();
            s_nowHideArea.Clear();
            s_AchieveArea.Clear();

            d_trapList.Clear();
            d_chestList.Clear();
            d_dungeonEventList.Clear();
            d_lockList.Clear();
            d_fishList.Clear();
            d_gatherList.Clear();
            d_mineList.Clear();
            d_monsterList.Clear();
            d_jumpFloorList.Clear();
            // Battle damage is emptied only here. ResetSaveList replaces it with the loaded save's
            // dictionary.
            s_battleDamage.Clear();

            d_addStatusValue.Clear();
            d_expendStatusValue.Clear();
            
            d_perceptionList.Clear();
            d_eventRewardItem.Clear();
            d_eventRewardResource.Clear();

            t_itmeVoice.Clear();
            t_trapVoice.Clear();
            t_returnVoice.Clear();
            t_resultVoice.Clear();
            t_battleVoice.Clear();
            // The clear dictionaries are emptied only here. SetClearQuestVariable relies on that,
            // because its Add throws when it meets a quest id that is already stored.
            s_clearDungeon.Clear();
            s_clearEnemyGroup.Clear();
            s_clearVariable.Clear();

            s_unlockList.Clear();
            // Unlike the constructor, ClearList leaves these three references null. Code that
            // reads d_batendlist, d_unitPosition or d_selectDungeon afterwards has to wait until
            // SetBadEndList, Set_UnitPosition or Set_SelectDungeon rebuilds them. SetMonsterList
            // reads d_selectDungeon directly.
            d_batendlist = null;

            d_unitPosition = null;
            // s_unitPosition is not nulled, so this call takes the update branch and writes -1, -1
            // into the existing record.
            Set_SaveUnitPosition(-1, -1);

            Set_NowActiveEvent(string.Empty,string.Empty);

            d_selectDungeon = null;



        }

        //HP負のダメージを受けたときに不正が出るので補正
        private void ResetDamageStatus()
        {
            // Reads the live battle party. For each filled slot that has both stored damage and a
            // status snapshot, it lowers the stored damage whenever it is larger than what the
            // member currently has.
            List<PartySetting.S_BattleParty> battlePartyList = PartySettingManager.Instance.s_battleParty;
    
            foreach (PartySetting.S_BattleParty x in battlePartyList)
            {

                // A memberId or partyCharaId of -1 marks an empty party slot. Such slots are
                // skipped before any dictionary lookup.
                if (x.memberId == -1)
                {
                    continue;
                }

                if (x.partyCharaId == -1)
                {
                    continue;
                }

                // The member key is memberId followed by partyCharaId as text, so member 1 with
                // chara 5 gives "15". The two indexers just below run before the damage check, so
                // a filled slot missing from CharaStatusManager throws even if it has no damage.
                string print = x.memberId.ToString() + x.partyCharaId.ToString();
                CharaStatus.S_MemberChara s_memberchara = CharaStatusManager.Instance.s_memberCharaDic[print];
                CharaStatus.S_StatusChangeValue s_statusChangeValue = CharaStatusManager.Instance.s_statusChangeValueDic[print];
                // Members with no recorded damage have nothing to correct.
                if (!s_battleDamage.ContainsKey(print))
                {
                    continue;
                }

                DungeonSaveData.S_BattleDamage s_battleDamage_value = s_battleDamage[print];

              
                // Status snapshots use partyId in front of the member key, matching
                // SetStatusControl. For example, party 2, member 1 and chara 5 give "215".
                string identrfier = x.partyId.ToString() + x.memberId.ToString() + x.partyCharaId.ToString();
                if (!s_statusControl.ContainsKey(identrfier))
                {
                    continue;
                }
                DungeonSaveData.S_StatusControl statusControl = s_statusControl[identrfier];


                //計算
                int nowHPValue = s_memberchara.nowHpValue + s_statusChangeValue.extHpValue;
                // Current HP here is the base HP plus the extra HP. Example: snapshot HP 80,
                // stored damage 60 and current HP 30 fail the check because 30 < 60. Then 80 - 60
                // = 20, and 30 - 20 = 10, so the stored damage becomes 10.
                if (nowHPValue < s_battleDamage_value.damageHpValue)
                {
                    //sStatus　１００－ s_batleDamage　５０＝ ５０
                    int tmpvalue1 = statusControl.nowHpValue - s_battleDamage_value.damageHpValue;
                    //v　５０ － t　５０＝ ０
                    int tmpvalue2 = nowHPValue - tmpvalue1;
                    //damagevalue ５０＝　０
                    s_battleDamage_value.damageHpValue = tmpvalue2;
                }

                // SP goes through the same steps. Example: snapshot SP 40, stored damage 30 and
                // current SP 20 give 40 - 30 = 10, then 20 - 10 = 10, so the stored damage becomes
                // 10.
                int nowSPValue = s_memberchara.nowSpValue + s_statusChangeValue.extSpValue;
                if (nowSPValue < s_battleDamage_value.damageSpValue)
                {
                    int tmpvalue1 = statusControl.nowSpValue - s_battleDamage_value.damageSpValue;
                    int tmpvalue2 = nowSPValue - tmpvalue1;
                    s_battleDamage_value.damageSpValue = tmpvalue2;
                }

            }
        }

        /// <summary>
        /// Points the persistent fields at the collections held by the loaded save object. List and
        /// dictionary references are assigned, so later changes here also change the save object's
        /// collections. The floor content lists are not restored from the save. They stay as they
        /// are until a reset or the next SelectDungeon.
        /// </summary>
        public void ResetSaveList(DungeonSaveList dungeonSaveList)
        {
            s_AchieveArea = dungeonSaveList.s_AchieveArea;
            s_addStatusChara = dungeonSaveList.s_addStatusChara;
            s_battleDamage = dungeonSaveList.s_battleDamage;
            s_clearDungeon = dungeonSaveList.s_clearDungeon;
            s_clearEnemyGroup = dungeonSaveList.s_clearEnemyGroup;
            s_clearVariable = dungeonSaveList.s_clearVariable;

            s_unlockList = dungeonSaveList.s_unlockList;

            s_setDungeon = dungeonSaveList.s_setDungeon;
            s_statusControl = dungeonSaveList.s_statusControl;
            s_turnCount = dungeonSaveList.s_turnCount;
            s_hideArea = dungeonSaveList.s_hideArea;
            s_nowHideArea = dungeonSaveList.s_nowHideArea;
            s_unitPosition = dungeonSaveList.s_unitPosition;


            // This has to run after status control and battle damage are replaced, because it
            // compares the restored damage with the restored snapshots.
            ResetDamageStatus();

            //セーブボタンを押して、最後にやり直しボタンの減らない不正をなおす
            Set_UnitPosition(-1);

        }


        /// <summary>
        /// Creates the on-map position record the first time, and after that only overwrites its
        /// value. ResetDataList is the one path that swaps in a new record.
        /// </summary>
        public void Set_UnitPosition(int _dungeonPositionValue)
        {
            if (d_unitPosition == null)
            {
                d_unitPosition = new DungeonSaveData.D_UnitPosition(_dungeonPositionValue);
            }
            else
            {
                d_unitPosition.dungeonPositionValue = _dungeonPositionValue;
            }

        }

        
        /// <summary>
        /// Same pattern as Set_UnitPosition, but for the saved position, which also carries a floor
        /// id. -1, -1 is the value that the constructor, ClearList and ResetDataList write.
        /// </summary>
        public void Set_SaveUnitPosition(int _dungeonFloorId, int _dungeonPositionValue)
        {
            if (s_unitPosition == null)
            {
                s_unitPosition = new DungeonSaveData.S_UnitPosition(_dungeonFloorId, _dungeonPositionValue);
            }
            else
            {
                s_unitPosition.dungeonFloorId = _dungeonFloorId;
                s_unitPosition.dungeonPositionValue = _dungeonPositionValue;
            }
        }
        /// <summary>
        /// Adds to the list with no duplicate check, so two calls for the same floor and tile give
        /// two item rewards. SelectDungeon adds to this list directly for every item roll.
        /// </summary>
        public void Set_EventRewardItem(int _dungeonFloorId, int _tipValue, int _rewardItemId, string _rewardItemIcon)
        {
            DungeonSaveData.D_EventRewardItem d_eventRewardItem_value = new DungeonSaveData.D_EventRewardItem(_dungeonFloorId,_tipValue,_rewardItemId,_rewardItemIcon);
            d_eventRewardItem.Add(d_eventRewardItem_value);
        }

       
        
        /// <summary>
        /// Same as Set_EventRewardItem, for resource rewards. ChangeFloor_ClearData and
        /// ResetDataList empty both reward lists.
        /// </summary>
        public void Set_EventRewardResource(int _dungeonFloorId, int _tipValue, int _rewardResourceId, int _rewardResourceValue)
        {
            DungeonSaveData.D_EventRewardResource d_eventRewardResource_value = new DungeonSaveData.D_EventRewardResource(_dungeonFloorId,_tipValue,_rewardResourceId,_rewardResourceValue);
            d_eventRewardResource.Add(d_eventRewardResource_value);
        }

        
        /// <summary>
        /// Adds one tile to the list each call, with no duplicate check.
        /// </summary>
        public void Set_PerceptionList(int _tipValue)
        {
            DungeonSaveData.D_PerceptionList d_perceptionList_value = new DungeonSaveData.D_PerceptionList(_tipValue);
            d_perceptionList.Add(d_perceptionList_value);

        }

        
        /// <summary>
        /// Adds up damage per member key. A -1 in either id marks an empty slot and is ignored. The
        /// first hit for a member is stored exactly as passed. Later hits are added to the stored
        /// value and then capped at the HP and SP in that member's status snapshot.
        /// </summary>
        public void Set_BattleDamage(int _memberid,int _memberCharaId,int _damageHpValue,int _damageSpValue)
        {
            if (_memberid == -1 || _memberCharaId == -1)
            {
                return;
            }
            
            // The damage record is built before the key check, but it is stored only on the first
            // hit for a member.
            DungeonSaveData.S_BattleDamage s_battleDamage_val = new DungeonSaveData.S_BattleDamage(_memberid,_memberCharaId,_damageHpValue,_damageSpValue);
            string print = _memberid.ToString() + _memberCharaId.ToString();

            if (!s_battleDamage.ContainsKey(print))
            {
                s_battleDamage.Add(print, s_battleDamage_val);
            }
            else
            {
                DungeonSaveData.S_BattleDamage s_battleDamage_valInDic = s_battleDamage[print];
                s_battleDamage_valInDic.damageHpValue = s_battleDamage_valInDic.damageHpValue + _damageHpValue;
                s_battleDamage_valInDic.damageSpValue = s_battleDamage_valInDic.damageSpValue + _damageSpValue;

                // Finds the snapshot by member and chara id, without looking at the party. If no
                // snapshot matches, Find returns a default pair with a null Value, and the
                // comparisons below throw. So SetStatusControl must have created a snapshot before
                // a member's second hit.
                DungeonSaveData.S_StatusControl statusControl =
                    s_statusControl.ToList().Find(x => (x.Value.memberId == _memberid && x.Value.memberCharaId == _memberCharaId)).Value;

                //最大値を超えてたら、
                if (s_battleDamage_valInDic.damageHpValue >= statusControl.nowHpValue)
                {
                    // Example: snapshot HP 50, stored damage 30 and a new hit of 25 give 55. Since
                    // 55 >= 50, the stored damage becomes 50.
                    s_battleDamage_valInDic.damageHpValue = statusControl.nowHpValue;

                }

                if (s_battleDamage_valInDic.damageSpValue >= statusControl.nowSpValue)
                {
                    s_battleDamage_valInDic.damageSpValue = statusControl.nowSpValue;
                }

                // Writes the changed record back under the same member key.
                s_battleDamage[print] = s_battleDamage_valInDic;
            }

        }
        
        /// <summary>
        /// Adds an explored floor and tile with no duplicate check. The list is emptied only by
        /// ClearList, and ResetSaveList replaces it.
        /// </summary>
        public void Set_AchieveArea(int _floorid,int _tileIndex)
        {
            DungeonSaveData.S_AchieveArea s_Achieve = new DungeonSaveData.S_AchieveArea(_floorid, _tileIndex);
            s_AchieveArea.Add(s_Achieve);
        }
        
        /// <summary>
        /// Creates the active-event record the first time and afterwards overwrites its name and
        /// label. An empty pair is what the constructor and ClearList write.
        /// </summary>
        public void Set_NowActiveEvent(string _scriptName,string _scriptLabel)
        {
            if (t_nowActiveEvent == null)
            {
                t_nowActiveEvent = new DungeonSaveData.T_NowActiveEvent(_scriptName, _scriptLabel);
            }
            else
            {
                t_nowActiveEvent.scriptLabel = _scriptLabel;
                t_nowActiveEvent.scriptName = _scriptName;

            }
        }

        //ロックリストの制作
        public void Set_UnlockDataList(int _dugeonFloorId, int _tipIdValue)
        {
            // Adds a floor and tile pair only once. The skill and flag SetLockList overloads check
            // this list, and when a pair is already present they stop before touching its hide
            // record or adding a lock entry.
            DungeonSaveData.S_UnLoackList ret = s_unlockList.Find(x=> x.dungeonFloorId == _dugeonFloorId && x.tipIdValue == _tipIdValue);
            if (ret != null)
            {
                return;
            }

            DungeonSaveData.S_UnLoackList ret2 = new DungeonSaveData.S_UnLoackList(_dugeonFloorId,_tipIdValue);

            s_unlockList.Add(ret2);


        }
        /// <summary>
        /// Looks up the floor behind a dungeon define name. Only the first time that floor is seen,
        /// it queues the "mes_dungeon_addflor" guild dialog if that dialog is not already queued,
        /// sets an in-game variable to "1", and records the floor. SetJumpFloorList uses that
        /// record to decide whether stairs to the floor are open.
        /// </summary>
        public void SetDungeon(string _dungeonDefine)
        {
            Dungeon dungeon = DataBaseHolder_GuildMaster.Instance.GetDungeon(_dungeonDefine);
            int dungeonFloorId = dungeon.floorid;

            

            var ret = s_setDungeon.Find(p => p.dungeonFloorId == dungeonFloorId);
            if (ret == null)
            {
                // Checks the dialog queue first, so reaching several new floors still leaves a
                // single "mes_dungeon_addflor" entry.
                GuildStatus.T_GuildDialogMsg td = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_dungeon_addflor");
                if (td == null)
                {
                    GuildStatus.T_GuildDialogMsg td2 = new GuildStatus.T_GuildDialogMsg("mes_dungeon_addflor");
                    GuildStatusManager.Instance.t_guildDialogMsg.Add(td2);

                }

                SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame("$VAR_01_第１章", "1");

                DungeonSaveData.S_SetDungeon dcv = new DungeonSaveData.S_SetDungeon(dungeonFloorId);
                s_setDungeon.Add(dcv);
            }

        }


        /// <summary>
        /// Rebuilds a status snapshot for each filled party slot. Each value is the member's
        /// current value plus its extra value, floored at zero and capped at upper limits. The
        /// earlier abnormal condition is carried over. Set_BattleDamage caps damage against these
        /// snapshots, and Set_AddStatusChara scales buffs from them.
        /// </summary>
        public void SetStatusControl()
        {
            // Loops over a copy of the party list.
            List<PartySetting.S_BattleParty> ret = PartySettingManager.Instance.s_battleParty.ToList();
            foreach (PartySetting.S_BattleParty x in ret)
            {
                if (x.partyCharaId == -1)
                {
                    continue;
                }

                if (x.memberId == -1)
                {
                    continue;
                }

                int i = x.memberId;
                int j = x.partyCharaId;

                //前回の状態異常
                int pre_abnormalValue = 0;
                // Reads the previous condition under the partyId + memberId + partyCharaId key
                // before the new snapshot replaces it. A member with no earlier snapshot starts
                // from condition 0.
                string idid = x.partyId.ToString() + x.memberId.ToString() + x.partyCharaId.ToString();
                if (s_statusControl.ContainsKey(idid))
                {
                    pre_abnormalValue = s_statusControl[idid].conditionStatus;
                }


                CharaStatus.S_MemberChara s_memberChara = null;
                CharaStatus.S_StatusChangeValue s_statusValue = null;
                //メンバーＩＤ～　パーティメンバーＩＤ
                string memberid_print = i.ToString() + j.ToString();
                // Members missing from CharaStatusManager's member dictionary are skipped. The
                // change-value dictionary is then read with the same key and throws if that key is
                // absent.
                if (CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(memberid_print))
                {
                    s_memberChara = CharaStatusManager.Instance.s_memberCharaDic[memberid_print];
                    s_statusValue = CharaStatusManager.Instance.s_statusChangeValueDic[memberid_print];
                }
                else
                {
                    continue;
                }

                int hpValue = s_memberChara.nowHpValue;
                // Extra HP is added only when the carried condition is 0. Example: current HP 80
                // and extra HP 20 give 100 with condition 0, but 80 with any other condition. All
                // other stats always include their extra value.
                if (pre_abnormalValue == 0)
                {
                    hpValue += s_statusValue.extHpValue;
                }
                int spValue = s_memberChara.nowSpValue + s_statusValue.extSpValue;
                int atkValue = s_memberChara.nowAtkValue + s_statusValue.extAtkValue;
                int defvalue = s_memberChara.nowDefValue + s_statusValue.extDefValue;
                int spdValue = s_memberChara.nowSpdValue + s_statusValue.extSpdValue;
                int criValue = s_memberChara.nowCriticalValue + s_statusValue.extCriticalValue;
                int avoValue = s_memberChara.nowAvoideValue + s_statusValue.extAvoideValue;
                int firValue = s_memberChara.nowFireValue + s_statusValue.extFireValue;
                int watValue = s_memberChara.nowWaterValue + s_statusValue.extWaterValue;
                int thuValue = s_memberChara.nowThunderValue + s_statusValue.extThunderValue;
                int ligValue = s_memberChara.nowLightValue + s_statusValue.extLightValue;
                int darValue = s_memberChara.nowDarkValue + s_statusValue.extDarkValue;
                int resValue = s_memberChara.nowResValue + s_statusValue.extResValue;
                int preValue = s_memberChara.nowPreValue + s_statusValue.extPreValue;
                int mrsValue = s_memberChara.nowMrsValue + s_statusValue.extMrsValue;

                // Each of the fifteen stats is raised to 0 if the sum came out negative.
                if (hpValue < 0)
                {
                    hpValue = 0;
                }
                if (spValue < 0)
                {
                    spValue = 0;
                }
                if (atkValue < 0)
                {
                    atkValue = 0;
                }
                if (defvalue < 0)
                {
                    defvalue = 0;
                }
                if (spdValue < 0)
                {
                    spdValue = 0;
                }
                if (criValue < 0)
                {
                    criValue = 0;
                }
                if (avoValue < 0)
                {
                    avoValue = 0;
                }
                if (firValue < 0)
                {
                    firValue = 0;
                }
                if (watValue < 0)
                {
                    watValue = 0;
                }
                if (thuValue < 0)
                {
                    thuValue = 0;
                }
                if (ligValue < 0)
                {
                    ligValue = 0;
                }
                if (darValue < 0)
                {
                    darValue = 0;
                }
                if (resValue < 0)
                {
                    resValue = 0;
                }
                if (preValue < 0)
                {
                    preValue = 0;
                }
                if (mrsValue < 0)
                {
                    mrsValue = 0;
                }

                // HP and the thirteen stats from ATK onward are lowered to 999 when they are above
                // it. Example: ATK 950 plus extra 80 gives 1030, which is stored as 999.
                if (hpValue > 999)
                {
                    hpValue = 999;
                }
                if (spValue > 9999)
                {
                    spValue = 999;
                }
                if (atkValue > 999)
                {
                    atkValue = 999;
                }
                if (defvalue > 999)
                {
                    defvalue = 999;
                }
                if (spdValue > 999)
                {
                    spdValue = 999;
                }
                if (criValue > 999)
                {
                    criValue = 999;
                }
                if (avoValue > 999)
                {
                    avoValue = 999;
                }
                if (firValue > 999)
                {
                    firValue = 999;
                }
                if (watValue > 999)
                {
                    watValue = 999;
                }
                if (thuValue > 999)
                {
                    thuValue = 999;
                }
                if (ligValue > 999)
                {
                    ligValue = 999;
                }
                if (darValue > 999)
                {
                    darValue = 999;
                }
                if (resValue > 999)
                {
                    resValue = 999;
                }
                if (preValue > 999)
                {
                    preValue = 999;
                }
                if (mrsValue > 999)
                {
                    mrsValue = 999;
                }


                int nowLevel = s_memberChara.nowLevel;

                // Level, current experience and next-level experience are copied from the member
                // unchanged. Only the summed stats are clamped.
                DungeonSaveData.S_StatusControl s_statusControl_value =
                    new DungeonSaveData.S_StatusControl(x.partyId, i, j, pre_abnormalValue, s_memberChara.nowLevel, s_memberChara.nowExpValue, s_memberChara.nextExpValue, hpValue, spValue,
                        atkValue, defvalue, spdValue, criValue, avoValue, firValue, watValue, thuValue, ligValue, darValue, resValue, preValue, mrsValue);

                // Builds the same partyId + memberId + partyCharaId key again to store the new
                // snapshot.
                idid = x.partyId.ToString() + i.ToString() + j.ToString();

                var ret2 = s_statusControl.ToList().Find(x2 => x2.Value.partyId == x.partyId);
                if (ret2.Value != null)
                {
                    s_statusControl.Remove(ret2.Key);
                }

                // Replaces or adds the snapshot under that key, so each key holds at most one
                // snapshot.
                if (s_statusControl.ContainsKey(idid))
                {
                    s_statusControl[idid] = s_statusControl_value;
                }
                else
                {
                    s_statusControl.Add(idid, s_statusControl_value);
                }
            }
        }

        /// <summary>
        /// Creates the turn counter the first time. Later calls set the same object back to 168.
        /// </summary>
        public void Set_TurnCount()
        {
            if (s_turnCount == null)
            {
                s_turnCount = new DungeonSaveData.S_TurnCount(168);
            }
            else
            {
                s_turnCount.turnCountValue = 168;
            }

        }

        //現在の掲示物行って押したときの情報
        public void Set_SelectDungeon(int floorid)
        {
            // Builds a new selection record from the floor's database row: map file, dungeon BGM,
            // battle BGM, battle background and name image. SetMonsterList falls back to this
            // record's battle BGM and background.
            Dungeon dungeon = DataBaseHolder_GuildMaster.Instance.GetDungeon(floorid);

            string mapFilename = dungeon.mapfilename;
            
            string dungeonBGMname = dungeon.dungeonbgm;
            string battleBGMname = dungeon.battlebgm;
            string battleBackgroundname = dungeon.battlebackground;

            string showNameImage = dungeon.shownameimage;
    
            d_selectDungeon = new DungeonSaveData.D_SelectDungeon(floorid, mapFilename, dungeonBGMname, battleBGMname, battleBackgroundname, showNameImage);
        }


        /// <summary>
        /// Turns each pending buff in d_addStatusValue into per-member additions in
        /// s_addStatusChara. A "random" target gets one filled slot. Any other target gets every
        /// snapshot in s_statusControl. Each addition is a snapshot stat scaled by calc, placed
        /// only in the column named by statusChangeClass, and every other column stays 0.
        /// </summary>
        public void Set_AddStatusChara()
        {
            //生存してるメンバーを取得
            List<PartySetting.S_BattleParty> ret = new List<PartySetting.S_BattleParty>();
            // Random targets are picked from these filled slots. Status snapshots are not
            // consulted until after the pick.
            foreach (PartySetting.S_BattleParty x in PartySettingManager.Instance.s_battleParty)
            {
                if (x.memberId != -1 && x.partyCharaId != -1)
                {
                    ret.Add(x);
                }
            }


            foreach (DungeonSaveData.D_AddStatusValue x in this.d_addStatusValue)
            {
                // The target string is compared exactly. Only "random" picks a single member; any
                // other value, including different letter case, buffs everyone.
                if (x.statusTarget == "random")
                {
                    //生存してるメンバーからランダムに１人を選択して、
                    int randvalue = UnityEngine.Random.Range(0, ret.Count - 1);
                    // Shuffles the candidates by sorting them on new GUIDs, then takes the entry
                    // at the random index.
                    List<PartySetting.S_BattleParty> shaffleList = ret.OrderBy(x2 => Guid.NewGuid()).ToList();
                    PartySetting.S_BattleParty s_battleParty = shaffleList[randvalue];

                    int statusId = x.statusId;
                    int memberid = s_battleParty.memberId;
                    int memberCharaId = s_battleParty.partyCharaId;

                    // The chosen member's snapshot is found by member and chara id. The stat read
                    // inside calc needs it, so SetStatusControl must have run for this member
                    // first.
                    DungeonSaveData.S_StatusControl val = this.s_statusControl.ToList().Find(x2 => (x2.Value.memberId == memberid && x2.Value.memberCharaId == memberCharaId)).Value;

                    // Example: snapshot ATK 120 with a change of 25 gives calc 30. A class that
                    // matches none of the thirteen names gives an entry with every column at 0.
                    int addAtkValue = 0;
                    if (x.statusChangeClass == "ATK")
                    {
                        addAtkValue = calc(val.nowAtkValue, x.statusChangeValue);
                    }

                    int addDefValue = 0;
                    if (x.statusChangeClass == "DEF")
                    {
                        addDefValue = calc(val.nowDefValue, x.statusChangeValue);
                    }

                    int addSpdValue = 0;
                    if (x.statusChangeClass == "SPD")
                    {
                        addSpdValue = calc(val.nowSpdValue, x.statusChangeValue);
                    }

                    int addCriValue = 0;
                    if (x.statusChangeClass == "CRI")
                    {
                        addCriValue = calc(val.nowCriticalValue, x.statusChangeValue);
                    }

                    int addAvoValue = 0;
                    if (x.statusChangeClass == "AVO")
                    {
                        addAvoValue = calc(val.nowAvoideValue, x.statusChangeValue);
                    }

                    int addFireValue = 0;
                    if (x.statusChangeClass == "FIRE")
                    {
                        addFireValue = calc(val.nowFireValue, x.statusChangeValue);
                    }

                    int addWatValue = 0;
                    if (x.statusChangeClass == "WATER")
                    {
                        addWatValue = calc(val.nowWaterValue, x.statusChangeValue);
                    }

                    int addTunderValue = 0;
                    if (x.statusChangeClass == "THUNDER")
                    {
                        addTunderValue = calc(val.nowThunderValue, x.statusChangeValue);
                    }

                    int addLightValue = 0;
                    if (x.statusChangeClass == "LIGHT")
                    {
                        addLightValue = calc(val.nowLightValue, x.statusChangeValue);
                    }

                    int addDarkValue = 0;
                    if (x.statusChangeClass == "DARK")
                    {
                        addDarkValue = calc(val.nowDarkValue, x.statusChangeValue);
                    }

                    int addResValue = 0;
                    if (x.statusChangeClass == "RES")
                    {
                        addResValue = calc(val.nowResValue, x.statusChangeValue);
                    }


                    int addPreValue = 0;
                    if (x.statusChangeClass == "PRE")
                    {
                        addPreValue = calc(val.nowPreValue, x.statusChangeValue);
                    }

                    int addMrsValue = 0;

                    if (x.statusChangeClass == "MRS")
                    {
                        addMrsValue = calc(val.nowMrsValue, x.statusChangeValue);
                    }

                    // The duration is copied from the pending buff unchanged.
                    int continueValue = x.statusContinueValue;

                    DungeonSaveData.S_AddStatusChara s_addStatusChara_val = new DungeonSaveData.S_AddStatusChara(statusId, memberid, memberCharaId,
                        addAtkValue, addDefValue, addSpdValue, addCriValue, addAvoValue, addFireValue, addWatValue, addTunderValue, addLightValue,
                        addDarkValue, addResValue, addPreValue, addMrsValue, continueValue);

                    // Each call adds new entries, and d_addStatusValue is not emptied here.
                    // Calling this twice before ResetDataList clears the pending list adds every
                    // buff twice.
                    this.s_addStatusChara.Add(s_addStatusChara_val);
                }
                else
                {

                    //生存してるメンバーに対して
                    foreach (KeyValuePair<string, DungeonSaveData.S_StatusControl> vv in s_statusControl)
                    {
                        // Every snapshot is targeted, whatever party it belongs to. Slots are not
                        // filtered by empty ids the way the random branch filters them.
                        DungeonSaveData.S_StatusControl val = vv.Value;

                        int statusId = x.statusId;
                        int memberid = val.memberId;
                        int memberCharaId = val.memberCharaId;

                        int addAtkValue = 0;
                        if (x.statusChangeClass == "ATK")
                        {
                            addAtkValue = calc(val.nowAtkValue, x.statusChangeValue);
                        }

                        int addDefValue = 0;
                        if (x.statusChangeClass == "DEF")
                        {
                            addDefValue = calc(val.nowDefValue, x.statusChangeValue);
                        }

                        int addSpdValue = 0;
                        if (x.statusChangeClass == "SPD")
                        {
                            addSpdValue = calc(val.nowSpdValue, x.statusChangeValue);
                        }

                        int addCriValue = 0;
                        if (x.statusChangeClass == "CRI")
                        {
                            addCriValue = calc(val.nowCriticalValue, x.statusChangeValue);
                        }

                        int addAvoValue = 0;
                        if (x.statusChangeClass == "AVO")
                        {
                            addAvoValue = calc(val.nowAvoideValue, x.statusChangeValue);
                        }

                        int addFireValue = 0;
                        if (x.statusChangeClass == "FIRE")
                        {
                            addFireValue = calc(val.nowFireValue, x.statusChangeValue);
                        }

                        int addWatValue = 0;
                        if (x.statusChangeClass == "WATER")
                        {
                            addWatValue = calc(val.nowWaterValue, x.statusChangeValue);
                        }

                        int addTunderValue = 0;
                        if (x.statusChangeClass == "THUNDER")
                        {
                            addTunderValue = calc(val.nowThunderValue, x.statusChangeValue);
                        }

                        int addLightValue = 0;
                        if (x.statusChangeClass == "LIGHT")
                        {
                            addLightValue = calc(val.nowLightValue, x.statusChangeValue);
                        }

                        int addDarkValue = 0;
                        if (x.statusChangeClass == "DARK")
                        {
                            addDarkValue = calc(val.nowDarkValue, x.statusChangeValue);
                        }

                        int addResValue = 0;
                        if (x.statusChangeClass == "RES")
                        {
                            addResValue = calc(val.nowResValue, x.statusChangeValue);
                        }


                        int addPreValue = 0;
                        if (x.statusChangeClass == "PRE")
                        {
                            addPreValue = calc(val.nowPreValue, x.statusChangeValue);
                        }

                        int addMrsValue = 0;

                        if (x.statusChangeClass == "MRS")
                        {
                            addMrsValue = calc(val.nowMrsValue, x.statusChangeValue);
                        }

                        int continueValue = x.statusContinueValue;

                        DungeonSaveData.S_AddStatusChara s_addStatusChara_val = new DungeonSaveData.S_AddStatusChara(statusId, memberid, memberCharaId,
                            addAtkValue, addDefValue, addSpdValue, addCriValue, addAvoValue, addFireValue, addWatValue, addTunderValue, addLightValue,
                            addDarkValue, addResValue, addPreValue, addMrsValue, continueValue);

                        this.s_addStatusChara.Add(s_addStatusChara_val);

                    }

                }



            }
        }

  
        /// <summary>
        /// Adds the record to the list. Only ClearList empties this list; ResetDataList does not.
        /// </summary>
        public void Set_ExpendStatusValue(DungeonSaveData.D_ExpendStatusValue d_ExpendStatusValue)
        {


            this.d_expendStatusValue.Add(d_ExpendStatusValue);


        }

        //モンスターグループの枠が全部開いてたらfalse
        public bool CheckEnemyPos(MonsterGroup monsterGroup)
        {
            //１つでもあいてたら/trueに処理が通る
            int blankValue = 0;

            // Counts the slots whose define is not an empty string. A null slot is also not equal
            // to string.Empty, so it counts as filled.
            if (monsterGroup.pos1_1 != string.Empty)
            {
                blankValue++;
            }

            if (monsterGroup.pos1_2 != string.Empty)
            {
                blankValue++;
            }

            if (monsterGroup.pos1_3 != string.Empty)
            {
                blankValue++;
            }
        
            if (monsterGroup.pos2_1 != string.Empty)
            {
                blankValue++;
            }

            if (monsterGroup.pos2_2 != string.Empty)
            {
                blankValue++;
            }

            if (monsterGroup.pos2_3 != string.Empty)
            {
                blankValue++;
            }
        
            if (monsterGroup.pos3_1 != string.Empty)
            {
                blankValue++;
            }

            if (monsterGroup.pos3_2 != string.Empty)
            {
                blankValue++;
            }

            if (monsterGroup.pos3_3 != string.Empty)
            {
                blankValue++;
            }

            // Returns false only when all nine slots are empty strings.
            if (blankValue == 0)
            {
                return false;
            }

            return true;
        }

        //レベル固定処理 のため、乱数で１敵流れてきて
        public DungeonSaveData.D_EnemyList GetEnemyList(int _dungeonFloorId, int _tipValue, int _posType, int _enemyLevel, Monster monster)
        {
            // Builds one enemy record from a monster row and returns it without storing it.
            // Example: hp_ini 100, hp_max 200 and level 4 give 100 + 100 / 4 = 125. A level of 0
            // throws DivideByZeroException.
            DungeonSaveData.D_EnemyList val = null;

            int tipValue = _tipValue;
            int positionValue = _posType;

            int enemyId = monster.id;

            int level = _enemyLevel;

            int hpValue = monster.hp_ini + (monster.hp_max - monster.hp_ini) / _enemyLevel;
            int spValue = monster.sp_ini + (monster.sp_max - monster.sp_ini) / _enemyLevel;
            int atkValue = monster.atk_ini + (monster.atk_max - monster.atk_ini) / _enemyLevel;
            int defValue = monster.def_ini + (monster.def_max - monster.def_ini) / _enemyLevel;
            int spdValue = monster.spd_ini + (monster.spd_max - monster.spd_ini) / _enemyLevel;

            // Critical, avoid, the eight tolerances, the drops and the AI command are copied
            // without any level scaling.
            int criValue = monster.critical;
            int avoValue = monster.avoide;

            int fireValue = monster.tol_fire;
            int waterValue = monster.tol_water;
            int thunderValue = monster.tol_thunder;
            int lightValue = monster.tol_light;
            int darkValue = monster.tol_dark;
            int resValue = monster.tol_res;
            int preValue = monster.tol_prs;
            int mrsValue = monster.tol_mrs;

            // Experience, money, ore and quartz use the same ini + (max - ini) / level form as the
            // combat stats.
            int expValue = monster.expvalue_ini + (monster.expvalue_max - monster.expvalue_ini) / _enemyLevel;
            int moneyValue = monster.reward_money_ini + (monster.reward_money_max - monster.reward_money_ini) / _enemyLevel;
            int oreValue = monster.reward_ore_ini + (monster.reward_ore_max - monster.reward_ore_ini) / _enemyLevel;
            int quartzValue = monster.reward_quartz_ini + (monster.reward_quartz_max - monster.reward_quartz_ini) / _enemyLevel;


            int dropRate1Value = monster.droprate1;
            int dropItemID1Value = monster.dropitem1id;

            int dropRate2Value = monster.droprate2;
            int dropItemID2Value = monster.dropitem2id;

            int dropRate3Value = monster.droprate3;
            int dropItemID3Value = monster.dropitem3id;

            int dropRate4Value = monster.droprate4;
            int dropItemID4Value = monster.dropitem4id;

            string aiCommandValue = monster.aicommand;


            val = new DungeonSaveData.D_EnemyList(_dungeonFloorId, tipValue, positionValue, enemyId, level,
                    hpValue, spValue, atkValue, defValue, spdValue,
                    criValue, avoValue, fireValue, waterValue,
                    thunderValue, lightValue, darkValue, resValue, preValue, mrsValue,
                    expValue, moneyValue, oreValue, quartzValue,
                    dropRate1Value, dropItemID1Value, dropRate2Value, dropItemID2Value,
                    dropRate3Value, dropItemID3Value, dropRate4Value, dropItemID4Value,
                    aiCommandValue
                );

            return val;

        }

        /// <summary>
        /// Empties only the per-floor content and pending reward lists. Unlike ResetDataList, it
        /// keeps status snapshots, added statuses, pending buffs, hide records, the jump list,
        /// voices and both positions.
        /// </summary>
        public void ChangeFloor_ClearData()
        {
            //最下層に行くとき取得してるか
            d_mineList.Clear();
            d_eventRewardResource.Clear();
            d_eventRewardItem.Clear();
            d_fishList.Clear();
            d_gatherList.Clear();

            //最下層に行くときリセット
            d_enemyList.Clear();

            //ここまではは最下層に行くとき再設定
            d_trapList.Clear();
            d_chestList.Clear();
            d_dungeonEventList.Clear();

            d_lockList.Clear();

            d_monsterList.Clear();
        }


        //マップの情報をここで更新
        public void SelectDungeon(int _floorId)
        {

            //隠れる場所か？
            bool ifSetHidePlace = false;
            // Finds out whether this floor already has hide records. With none, ifSetHidePlace
            // lets tiles that finish their branch get a persistent hide record. With no
            // current-visit record, the mine, fish, gather, trap, chest, event and monster-group
            // steps may create one.
            DungeonSaveData.S_HideArea hidePlace = this.s_hideArea.Find(x => x.dungeonFloorId == _floorId);
            if (hidePlace == null)
            {
                ifSetHidePlace = true;
            }

            //現在の隠れる場所 実はない場所か
            bool ifSetNowHidePlace = false;
            DungeonSaveData.S_NowHideArea nowHidePlace = this.s_nowHideArea.Find(x => x.dungeonFloorId == _floorId);
            if (nowHidePlace == null)
            {
                ifSetNowHidePlace = true;
            }

            // Adds the party's voice lines. The voice lists are not emptied first, so a second
            // build without ResetDataList or ClearList repeats them.
            SetEventVoice();

            DataBaseHolder_GuildMaster holder = DataBaseHolder_GuildMaster.Instance;

            // Visits every cell of the floor. A cell can enter several harvest blocks and then
            // exactly one branch of the else-if chain further down.
            List<DungeonCell> dungeonCells = holder.GetDungeonCell().FindAll(x => x.floorid == _floorId);
    
    
            foreach (DungeonCell cell in dungeonCells)
            {
                //採掘場所
                if (cell.definemineid != 0)
                {

                    // On a floor's first build, a mine tile gets a current-visit hide record with
                    // pass flag 0.
                    if (ifSetNowHidePlace == true)
                    {
                        DungeonSaveData.S_NowHideArea s_nowHideArea_value = new DungeonSaveData.S_NowHideArea(_floorId, cell.tiledid, 0);
                        this.s_nowHideArea.Add(s_nowHideArea_value);
                    }

                    List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_HideArea s_hideArea =  s_hideAreaList.Find(x=>x.tipIdValue == cell.tiledid);

                    // A pass flag of 1 in the persistent hide record skips the rest of this cell,
                    // including the else-if chain.
                    if (s_hideArea != null)
                    {
                        //隠した場所はあたり判定と判探をしない
                        if (s_hideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    List<DungeonSaveData.S_NowHideArea> s_nowhideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowhideAreaList.Find(x => x.tipIdValue == cell.tiledid);
                    // A pass flag of 1 in the current-visit record also skips the rest of the
                    // cell.
                    if (s_nowHideArea != null)
                    {
                        //実はなかったところは殺さない
                        if (s_nowHideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    // A mine entry already present for this floor and tile means the tile was
                    // built before. The cell is skipped, so no rewards are rolled again.
                    DungeonSaveData.D_MineList val = d_mineList.Find(x => x.dungeonFloorId == _floorId && x.tipIdValue == cell.tiledid);
                    if (val != null)
                    {
                        continue;
                    }


                    int tipValue = cell.tiledid;
                    int getValueFlag = 0;
                    string veiw = string.Empty;

                    // Flag 1 and "mes_dungeon_mine02" require the battle skill under key 13 with a
                    // count above 0. Otherwise the entry gets flag 0 and "mes_dungeon_mine01".
                    if (PartySettingManager.Instance.s_battleSkill.ContainsKey(13) && PartySettingManager.Instance.s_battleSkill[13].battleSkillCount > 0)
                    {
                        getValueFlag = 1;
                    }


                    if (getValueFlag == 0)
                    {
                        veiw = "mes_dungeon_mine01";
                    }
                    else
                    {
                        veiw = "mes_dungeon_mine02";
                    }

                    DungeonSaveData.D_MineList d_mineList_value = new DungeonSaveData.D_MineList(_floorId, tipValue, getValueFlag, veiw);
                    // The mine entry is added before the skill check, so the tile counts as built
                    // even when no reward is rolled. Without the skill, later cells of the same
                    // floor can still be processed.
                    this.d_mineList.Add(d_mineList_value);

                    if (!PartySettingManager.Instance.s_battleSkill.ContainsKey(13))
                    {
                        continue;
                    }

                    if (PartySettingManager.Instance.s_battleSkill[13].battleSkillCount == 0)
                    {
                        continue;
                    }

                    int battleSkillValue = PartySettingManager.Instance.s_battleSkill[13].battleSkillCount;

                    DungeonMine mineDB = holder.GetDungeonMine(cell.definemineid);
                    // Rolls once per skill count; for example, a count of 3 means three draws,
                    // each adding one reward. Without the skill, the two checks above skip the
                    // rest of the cell.
                    for (int x = 0; x < battleSkillValue; x++)
                    {
                        // Picks a result from 1 to 5, weighted by the five mine rates. The mine
                        // data row with the same master id and number gives the reward.
                        int result = GetRewardResult(1, mineDB.minerate01, 2, mineDB.minerate02, 3, mineDB.minerate03,
                            4, mineDB.minerate04, 5, mineDB.minerate05);

                        List<DungeonMineData> list = holder.GetDungeonMineData().FindAll(x2 => x2.masterid == mineDB.id);
                        DungeonMineData mine = list.Find(x2 => x2.number == result);

                        int classValue = mine.classvalue;
                        int mineValue = mine.minerid;
                        int resValue = mine.minevalue;

                        int backPackValue = mineValue;

                        // Class 1 gives an item reward carrying the item's backpack icon. Any
                        // other class gives a resource reward whose amount is minevalue.
                        if (classValue == 1)
                        {
                            Item item = holder.GetItem(mineValue);
                            string itemIcon = item.backpack_iconimage;

                            DungeonSaveData.D_EventRewardItem val2 = new DungeonSaveData.D_EventRewardItem(_floorId, cell.tiledid, backPackValue, itemIcon);

                            this.d_eventRewardItem.Add(val2);
                        }
                        else
                        {
                            int resValue2 = resValue;
                            DungeonSaveData.D_EventRewardResource val2 = new DungeonSaveData.D_EventRewardResource(_floorId, cell.tiledid, backPackValue, resValue2);
                            this.d_eventRewardResource.Add(val2);
                        }
                    }

                }

//釣り場所
            
                if (cell.definefishid != 0)
                {

                    // Fishing follows the same steps as mining: a current-visit record on first
                    // build, hide checks, a duplicate check, then skill key 14, fish rates and
                    // fish data rows.
                    if (ifSetNowHidePlace == true)
                    {
                        DungeonSaveData.S_NowHideArea s_nowHideArea_value = new DungeonSaveData.S_NowHideArea(_floorId, cell.tiledid, 0);
                        this.s_nowHideArea.Add(s_nowHideArea_value);
                    }

                    List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_HideArea s_hideArea =  s_hideAreaList.Find(x=>x.tipIdValue == cell.tiledid);

                    if (s_hideArea != null)
                    {
                        //隠した場所はあたり判定と判探をしない
                        if (s_hideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    List<DungeonSaveData.S_NowHideArea> s_nowhideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowhideAreaList.Find(x => x.tipIdValue == cell.tiledid);
                    if (s_nowHideArea != null)
                    {
                        //実はなかったところは殺さない
                        if (s_nowHideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    DungeonSaveData.D_FishList val = d_fishList.Find(x => x.dungeonFloorId == _floorId && x.tipIdValue == cell.tiledid);
                    if (val != null)
                    {
                        continue;
                    }

                    int tipValue = cell.tiledid;
                    int getValueFlag = 0;
                    string veiw = string.Empty;

                    // Skill key 14 with a count above 0 selects flag 1 and "mes_dungeon_fish02".
                    // Otherwise the entry gets flag 0 and "mes_dungeon_fish01".
                    if (PartySettingManager.Instance.s_battleSkill.ContainsKey(14) && PartySettingManager.Instance.s_battleSkill[14].battleSkillCount > 0)
                    {
                        getValueFlag = 1;
                    }


                    if (getValueFlag == 0)
                    {
                        veiw = "mes_dungeon_fish01";
                    }
                    else
                    {
                        veiw = "mes_dungeon_fish02";
                    }

                    DungeonSaveData.D_FishList val3 = new DungeonSaveData.D_FishList(_floorId, tipValue, getValueFlag, veiw);
                    this.d_fishList.Add(val3);


                    if (!PartySettingManager.Instance.s_battleSkill.ContainsKey(14))
                    {
                        continue;
                    }

                    if (PartySettingManager.Instance.s_battleSkill[14].battleSkillCount == 0)
                    {
                        continue;
                    }

                    int battleSkillValue = PartySettingManager.Instance.s_battleSkill[14].battleSkillCount;

                    DungeonFish fishDB = holder.GetDungeonFish(cell.definefishid);
                    // One draw per skill count. A class 1 draw gives an item, and any other class
                    // gives a resource of fishvalue.
                    for (int x = 0; x < battleSkillValue; x++)
                    {
                        int result = GetRewardResult(1, fishDB.fishrate01, 2, fishDB.fishrate02, 3, fishDB.fishrate03,
                            4, fishDB.fishrate04, 5, fishDB.fishrate05);

                        List<DungeonFishData> list = holder.GetDungeonFishData().FindAll(x2 => x2.masterid == fishDB.id);
                        DungeonFishData fishData2 = list.Find(x2 => x2.number == result);

                        int classValue = fishData2.classvalue;
                        int fishValue = fishData2.fishid;
                        int resValue = fishData2.fishvalue;

                        int backPackValue = fishValue;

                        if (classValue == 1)
                        {
                            Item item = holder.GetItem(fishValue);
                            string itemIcon = item.backpack_iconimage;

                            DungeonSaveData.D_EventRewardItem val2 = new DungeonSaveData.D_EventRewardItem(_floorId, cell.tiledid, backPackValue, itemIcon);

                            this.d_eventRewardItem.Add(val2);
                        }
                        else
                        {
                            int resValue2 = resValue;
                            DungeonSaveData.D_EventRewardResource val2 = new DungeonSaveData.D_EventRewardResource(_floorId, cell.tiledid, backPackValue, resValue2);
                            this.d_eventRewardResource.Add(val2);
                        }

                    }

                }


                //採集
                if (cell.definegatherid != 0)
                {

                    // Gathering follows the same steps again, using skill key 15, gather rates and
                    // gather data rows.
                    if (ifSetNowHidePlace == true)
                    {
                        DungeonSaveData.S_NowHideArea s_nowHideArea_value = new DungeonSaveData.S_NowHideArea(_floorId, cell.tiledid, 0);
                        this.s_nowHideArea.Add(s_nowHideArea_value);
                    }

                    List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_HideArea s_hideArea =  s_hideAreaList.Find(x=>x.tipIdValue == cell.tiledid);

                    if (s_hideArea != null)
                    {
                        //隠した場所はあたり判定と判探をしない
                        if (s_hideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    List<DungeonSaveData.S_NowHideArea> s_nowhideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowhideAreaList.Find(x => x.tipIdValue == cell.tiledid);
                    if (s_nowHideArea != null)
                    {
                        //実はなかったところは殺さない
                        if (s_nowHideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    DungeonSaveData.D_GatherList val = d_gatherList.Find(x => x.dungeonFloorId == _floorId && x.tipIdValue == cell.tiledid);
                    if (val != null)
                    {
                        continue;
                    }

                    int tipValue = cell.tiledid;
                    int getValueFlag = 0;
                    string veiw = string.Empty;

                    // Skill key 15 with a count above 0 selects flag 1 and "mes_dungeon_gather02".
                    // Otherwise the entry gets flag 0 and "mes_dungeon_gather01".
                    if (PartySettingManager.Instance.s_battleSkill.ContainsKey(15) && PartySettingManager.Instance.s_battleSkill[15].battleSkillCount > 0)
                    {
                        getValueFlag = 1;
                    }


                    if (getValueFlag == 0)
                    {
                        veiw = "mes_dungeon_gather01";
                    }
                    else
                    {
                        veiw = "mes_dungeon_gather02";
                    }

                    DungeonSaveData.D_GatherList d_gatherList_value = new DungeonSaveData.D_GatherList(_floorId, tipValue, getValueFlag, veiw);
                    this.d_gatherList.Add(d_gatherList_value);

                    if (!PartySettingManager.Instance.s_battleSkill.ContainsKey(15))
                    {
                        continue;
                    }

                    if (PartySettingManager.Instance.s_battleSkill[15].battleSkillCount == 0)
                    {
                        continue;
                    }

                    int battleSkillValue = PartySettingManager.Instance.s_battleSkill[15].battleSkillCount;

                    DungeonGather gatherDB = holder.GetDungeonGather(cell.definegatherid);
                    // One draw per skill count. A class 1 draw gives an item, and any other class
                    // gives a resource of gathervalue.
                    for (int x = 0; x < battleSkillValue; x++)
                    {
                        int result = GetRewardResult(1, gatherDB.gatherrate01, 2, gatherDB.gatherrate02, 3, gatherDB.gatherrate03,
                            4, gatherDB.gatherrate04, 5, gatherDB.gatherrate05);

                        List<DungeonGatherData> list = holder.GetDungeonGatherData().FindAll(x2 => x2.masterid == gatherDB.id);
                        DungeonGatherData gatherData = list.Find(x2 => x2.number == result);

                        int classValue = gatherData.classvalue;
                        int gatherValue = gatherData.gatherid;
                        int resValue = gatherData.gathervalue;

                        int backPackValue = gatherValue;

                        if (classValue == 1)
                        {
                            Item item = holder.GetItem(gatherValue);
                            string itemIcon = item.backpack_iconimage;

                            DungeonSaveData.D_EventRewardItem val2 = new DungeonSaveData.D_EventRewardItem(_floorId, cell.tiledid, backPackValue, itemIcon);

                            this.d_eventRewardItem.Add(val2);
                        }
                        else
                        {
                            int resValue2 = resValue;
                            DungeonSaveData.D_EventRewardResource val2 = new DungeonSaveData.D_EventRewardResource(_floorId, cell.tiledid, backPackValue, resValue2);
                            this.d_eventRewardResource.Add(val2);
                        }

                    }

                }

                // Exactly one branch below handles the cell, checked in this order: skill lock,
                // trap, fish, mine, gather, chest, event, flag lock, monster group, and finally
                // jump or nothing. Branches that continue skip the persistent hide record at the
                // end. The other branches leave tipValueFinal at the tile id and battleFlag at 0.
                int tipValueFinal = 0;
                int battleFlag = 0;

                // A cell with an adventure skill lock never reaches the trap branch or any later
                // branch, even if it defines those too.
                if (cell.advskillid != 0)
                {
                    tipValueFinal = cell.tiledid;

                    battleFlag = 0;

                    SetLockList(cell, tipValueFinal);

                }
                else if (cell.definetrapid != 0)
                {
                    DungeonTrap dungeonTrap = holder.GetDungeonTrap(cell.definetrapid);

                    // A trap with respawnflag 0 gets a current-visit hide record on the floor's
                    // first build. Traps with any other respawnflag skip that step.
                    if (dungeonTrap.respawnflag == 0)
                    {
                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;

                        //任意タイプの場合は作る
                        if (ifSetNowHidePlace == true)
                        {

                            DungeonSaveData.S_NowHideArea s_nowHideArea_value = new DungeonSaveData.S_NowHideArea(_floorId, tipValueFinal, battleFlag);
                            this.s_nowHideArea.Add(s_nowHideArea_value);
                        }


                    }

                    List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    // A pass flag of 1 in either hide record stops the cell before SetTrapList
                    // runs.
                    DungeonSaveData.S_HideArea s_hideArea = s_hideAreaList.Find(x => x.tipIdValue == cell.tiledid);
                    if (s_hideArea != null)
                    {
                        //隠した場所はあたり判定と判探をしない
                        if (s_hideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    List<DungeonSaveData.S_NowHideArea> s_nowhideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == _floorId);
                    DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowhideAreaList.Find(x => x.tipIdValue == cell.tiledid);
                    if (s_nowHideArea != null)
                    {
                        //実はなかったところは殺さない
                        if (s_nowHideArea.passFlag == 1)
                        {
                            continue;
                        }
                    }

                    // SetTrapList ignores a floor and tile it already holds.
                    SetTrapList(dungeonTrap, cell.floorid, cell.tiledid);
                
                    // nextrespawnflag 0 lets the tile reach the persistent hide record at the end.
                    // Any other value stops the cell here.
                    if (dungeonTrap.nextrespawnflag == 0)
                    {
                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (cell.definefishid != 0)
                {

                    // This branch is reached only for fish cells without a skill lock or a trap.
                    // The harvest block above has already built the fish entry, so this branch
                    // only decides whether the tile gets a persistent hide record.
                    DungeonFish dungeonFish = holder.GetDungeonFish(cell.definefishid);
                    if (dungeonFish.nextrespawnflag == 0)
                    {

                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (cell.definemineid != 0)
                {

                    // Same hide-record decision for mine cells, based on the mine row's
                    // nextrespawnflag.
                    DungeonMine dungeonMine = holder.GetDungeonMine(cell.definemineid);
                    if (dungeonMine.nextrespawnflag == 0)
                    {

                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (cell.definegatherid != 0)
                {

                    // Same hide-record decision for gather cells, based on the gather row's
                    // nextrespawnflag.
                    DungeonGather dungeonGather = holder.GetDungeonGather(cell.definegatherid);
                    if (dungeonGather.nextrespawnflag == 0)
                    {

                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (cell.definechestid != 0)
                {

                    DungeonChest dungeonChest = holder.GetDungeonChest(cell.definechestid);

                    // A chest with respawnflag 0 gets a current-visit hide record on first build.
                    // SetChestList then registers a mimic as a monster and rolls the contents.
                    if (dungeonChest.respawnflag == 0)
                    {
                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                        //任意タイプの場合は作る


                        if (ifSetNowHidePlace == true)
                        {

                            DungeonSaveData.S_NowHideArea s_nowHideArea_value = new DungeonSaveData.S_NowHideArea(_floorId, tipValueFinal, battleFlag);
                            this.s_nowHideArea.Add(s_nowHideArea_value);
                        }

                    }

                    SetChestList(cell, dungeonChest, cell.tiledid, ifSetNowHidePlace);

                    // nextrespawnflag 0 keeps the chest tile for the persistent hide record. Any
                    // other value stops the cell here.
                    if (dungeonChest.nextrespawnflag == 0)
                    {

                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;
                    }

                }
                else if (cell.defineeventid != 0)
                {
                    DungeonEvent dungeonEvent = holder.GetDungeonEvent(cell.defineeventid);
                    // An event with respawnflag 0 gets a current-visit hide record on first build,
                    // like traps and chests.
                    if (dungeonEvent.respawnflag == 0)
                    {
                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                        //任意タイプの場合は作る
                        if (ifSetNowHidePlace == true)
                        {

                            DungeonSaveData.S_NowHideArea s_nowHideArea_value2 = new DungeonSaveData.S_NowHideArea(_floorId, tipValueFinal, battleFlag);
                            this.s_nowHideArea.Add(s_nowHideArea_value2);
                        }
                    }

                    // SetDungeonEventList may clear pass flags on this tile when the event's
                    // required quest is done, and it skips tiles that stay hidden.
                    SetDungeonEventList(dungeonEvent, cell.floorid, cell.tiledid);

                    if (dungeonEvent.nextrespawnflag == 0)
                    {
                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;
                    }
                }
                    //ロック解除方法　専用
                else if (cell.lock_flg != string.Empty)
                {
                    // This lock depends on an in-game flag name instead of a skill, so it uses the
                    // string overload of SetLockList.
                    tipValueFinal = cell.tiledid;
                    battleFlag = 0;

                    SetLockList(cell, cell.lock_flg, tipValueFinal);

                }
                else if (cell.definegroupid != 0)
                {

                    //任意タイプの場合は作る
                    if (ifSetNowHidePlace == true)
                    {
                        // A monster-group tile gets a current-visit hide record on first build,
                        // before SetMonsterList checks the pass flags.
                        DungeonSaveData.S_NowHideArea s_nowHideArea_value = new DungeonSaveData.S_NowHideArea(_floorId, cell.tiledid, 0);
                        this.s_nowHideArea.Add(s_nowHideArea_value);
                    }


                    // SetMonsterList makes its own random draw of group entry and level. The
                    // System.Random draw below is a separate draw, used only to decide whether the
                    // tile gets a persistent hide record.
                    this.SetMonsterList(cell, cell.tiledid, ifSetNowHidePlace);

                    RandomGroup randomGroup = holder.GetRandomGroup(cell.definegroupid);
                    List<RandomGroupData> ret2 = holder.GetRandomGroupData().FindAll(x => x.id == randomGroup.id);

                    var value = new System.Random();
                    RandomGroupData randomGroupData = ret2[value.Next(ret2.Count)];


                    MonsterGroup monsterGroup = holder.GetMonsterGroup(randomGroupData.monstergroupid1);
                    // A first monster group with respawn 1 stops the cell here. Any other respawn
                    // value keeps the tile for the hide record.
                    if (monsterGroup.respawn != 1)
                    {
                        tipValueFinal = cell.tiledid;
                        battleFlag = 0;
                    }
                    else
                    {
                        continue;

                    }



                }
                else
                {

					// A cell with no content but a jump target gets a jump entry. Like a
					// completely empty cell, it never gets a persistent hide record.
					if (cell.jumpfloor != 0) {
                        //リスト作る
                        tipValueFinal = cell.tiledid;

                        this.SetJumpFloorList(cell, tipValueFinal,_floorId);
                        
                        continue;                        
                    }

					continue;
                }



                // On a floor's first build, every tile that reached this point is recorded with
                // pass flag 0. Later builds find these records, and a pass flag of 1 on them hides
                // the tile.
                if (ifSetHidePlace == true)
                {
                    DungeonSaveData.S_HideArea s_hideArea_value = new DungeonSaveData.S_HideArea(_floorId, tipValueFinal, battleFlag);
                    this.s_hideArea.Add(s_hideArea_value);
                }

            }

            // The bad-end script is chosen after the floor is built, using the party and in-game
            // variables as they are at that moment.
            SetBadEndList();
        }


        //ダンジョン内で変わるクエスト変数
        public void SetClearQuestVariable(int questOrderId,int questid, string questAchieveItemId)
        {
            DungeonSaveData.S_ClearVariable s_clearVariable_val = new DungeonSaveData.S_ClearVariable(questOrderId,questid, questAchieveItemId);
                // Dictionary.Add throws ArgumentException when the quest id is already stored.
                // Each quest id can therefore be added once, until ClearList empties the
                // dictionary or ResetSaveList replaces it.
                this.s_clearVariable.Add(questid, s_clearVariable_val);
        }

        /// <summary>
        /// Candidates are party characters that have a bad-end row and an in-game variable that
        /// exists and is not 1. A character whose variable is absent is not a candidate. With no
        /// candidates, the stored script name and label are empty strings.
        /// </summary>
        public void SetBadEndList()
        {
            List<int> resultlist = new List<int>();
            foreach (PartySetting.S_BattleParty y in PartySettingManager.Instance.s_battleParty)
            {

                int partyCharaIdValue = y.partyCharaId;

                // Slots are not filtered here, so an empty slot's -1 id is also passed to
                // GetBatEndScript.
                BatEndScript batEndScript1 = DataBaseHolder_GuildMaster.Instance.GetBatEndScript(partyCharaIdValue);
                if (batEndScript1 == null)
                {
                    continue;
                }
    
                string variableName = batEndScript1.variablename;

                int flag = 0;
                Dictionary<string, string> dic = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
                if (dic.ContainsKey(variableName))
                {
                    // int.Parse throws FormatException if the stored variable is not an integer.
                    flag = int.Parse(dic[variableName]);

                    if (flag != 1)
                    {
                        resultlist.Add(partyCharaIdValue);
                    }
                }
            }


            string makescriptname = string.Empty;
            string makescriptlabel = string.Empty;

            if (resultlist.Count != 0)
            {


                int randValue = UnityEngine.Random.Range(0, resultlist.Count - 1);
                // Shuffles the candidate ids with new GUIDs and takes the entry at the random
                // index.
                List<int> batEndScriptIdList = resultlist.OrderBy(x => Guid.NewGuid()).ToList();
                int result2 = batEndScriptIdList[randValue];

                // Looks the same row up twice, once for the script name and once for the label.
                makescriptname = DataBaseHolder_GuildMaster.Instance.GetBatEndScript(result2).scriptname;
                makescriptlabel = DataBaseHolder_GuildMaster.Instance.GetBatEndScript(result2).scriptlabel;

                d_batendlist = new DungeonSaveData.D_BatEndList(makescriptname, makescriptlabel);
            }
            else
            {
                d_batendlist = new DungeonSaveData.D_BatEndList(makescriptname, makescriptlabel);

            }

        }


        //任意のシーンで処理される。　特定のシチュエーションでアドベンチャーシーンに移行してるとき再処理される
        public void ReSet_BadEndScript(string _scriptFileName, string _scriptLabelName)
        {
            // Replaces the chosen script with the caller's pair. The next SelectDungeon call
            // chooses again through SetBadEndList and overwrites it.
            d_batendlist = new DungeonSaveData.D_BatEndList(_scriptFileName, _scriptLabelName);


        }



        //ステップのジャンプごとにまっさらにする
        public void ResetDataList(bool loadFlag = true)
        {
            // Unlike the setters, this swaps in new position records at -1. Any reference another
            // component kept to the old records no longer follows these fields.
            s_unitPosition = new DungeonSaveData.S_UnitPosition(-1,-1);
            d_unitPosition = new DungeonSaveData.D_UnitPosition(-1);

            //ロード終了を読んだ時は残しておき、継続してバトルしたグループの中からまた出してしまうバグに対応
            if (loadFlag)
            {
                // With loadFlag false, status snapshots, added statuses and current-visit hide
                // records are kept. Everything else this method empties is emptied regardless of
                // the flag.
                s_statusControl.Clear();
            }

            //戦闘開始を読んだ時に始めから戦闘を読み直したら残っている情報を使って
            //再戦してしまったので、ここで、これから先状態異常追加は残す
            if (loadFlag)
            {
                s_addStatusChara.Clear();
            }

            // Pending buffs are emptied regardless of loadFlag. Set_AddStatusChara must therefore
            // run before this reset if the buffs are to take effect.
            d_addStatusValue.Clear();
            if (loadFlag)
            {
                //移動すると宝箱すら残っている
                s_nowHideArea.Clear();
            }
            // These are the same twelve floor lists that LoadFromAdvResetDataList checks, so that
            // method returns true right after this reset.
            d_trapList.Clear();
            d_fishList.Clear();
            d_mineList.Clear();
            d_gatherList.Clear();
            d_chestList.Clear();
            d_dungeonEventList.Clear();

            //ここは消してもバグがなくなるのか、どいうか結実値により最下層も含め全部確定してしまうため
            d_lockList.Clear();
            
            d_monsterList.Clear();
            d_enemyList.Clear();
            d_jumpFloorList.Clear();
            d_eventRewardItem.Clear();
            d_eventRewardResource.Clear();

            // Voices are emptied here, so the next SelectDungeon adds the party's voices to empty
            // lists.
            t_trapVoice.Clear();
            t_battleVoice.Clear();
            t_itmeVoice.Clear();
            t_returnVoice.Clear();
            t_resultVoice.Clear();


        }

        //各リストがすべて空かどうかを確認する
        public bool LoadFromAdvResetDataList()
        {
            //何も作ってなければすべて取れてないはず。true
            if (d_trapList.Count == 0 && d_fishList.Count == 0 && d_mineList.Count == 0 && d_gatherList.Count == 0 &&
                d_chestList.Count == 0 && d_dungeonEventList.Count == 0 && d_lockList.Count == 0 && d_monsterList.Count == 0 &&
                d_enemyList.Count == 0 && d_jumpFloorList.Count == 0 && d_eventRewardItem.Count == 0 && d_eventRewardResource.Count == 0)
            {
                // Returns true when all twelve floor content and reward lists are empty, which is
                // the state right after ResetDataList or before any floor is built. Status, hide
                // and voice data are not checked.
                return true;
            }

            return false;
        }


        /// <summary>
        /// For each slot with a chara id, finds the image group with the same id and adds each
        /// non-empty voice name to its list. Slots are filtered only by partyCharaId, not by
        /// memberId. A character with no image group is skipped.
        /// </summary>
        public void SetEventVoice()
        {

            List<PartySetting.S_BattleParty> batleChara = PartySettingManager.Instance.s_battleParty;

            foreach (PartySetting.S_BattleParty chara in batleChara)
            {

                if (chara.partyCharaId == -1)
                {
                    continue;
                }

                ImageGroup img = DataBaseHolder_GuildMaster.Instance.GetImageGroup().Find(x => x.id == chara.partyCharaId);
                if (img == null)
                {
                    continue;
                }

                if (img.vo_getitem != string.Empty)
                {
                    DungeonSaveData.T_ItemVoice t_itemVoice = new DungeonSaveData.T_ItemVoice(img.vo_getitem);
                    t_itmeVoice.Add(t_itemVoice);
                }


                if (img.vo_trap != string.Empty)
                {
                    DungeonSaveData.T_TrapVoice t_trapVoice = new DungeonSaveData.T_TrapVoice(img.vo_trap);
                    this.t_trapVoice.Add(t_trapVoice);
                }

                if (img.vo_return != string.Empty)
                {
                    DungeonSaveData.T_ReturnVoice t_returnVoice = new DungeonSaveData.T_ReturnVoice(img.vo_return);
                    this.t_returnVoice.Add(t_returnVoice);
                }

                if (img.vo_result != string.Empty)
                {
                    DungeonSaveData.T_ResultVoice t_resultVoice = new DungeonSaveData.T_ResultVoice(img.vo_result);
                    this.t_resultVoice.Add(t_resultVoice);
                }
                if (img.vo_battlestart1 != string.Empty)
                {
                    DungeonSaveData.T_BattleVoice t_battleVoice = new DungeonSaveData.T_BattleVoice(img.vo_battlestart1);
                    this.t_battleVoice.Add(t_battleVoice);
                }

                if (img.vo_battlestart2 != string.Empty)
                {
                    DungeonSaveData.T_BattleVoice t_battleVoice = new DungeonSaveData.T_BattleVoice(img.vo_battlestart2);
                    this.t_battleVoice.Add(t_battleVoice);
                }





            }

        }




        /// <summary>
        /// Builds a weight table from the five id and rate pairs, leaving out pairs whose rate is
        /// 0, and returns the key that ProbabilityRatio.GetResult gives back. Example: rates 50, 0,
        /// 30, 20, 0 give the table {1:50, 3:30, 4:20}. Repeating an id with non-zero rates makes
        /// Dictionary.Add throw.
        /// </summary>
        public int GetRewardResult(int id1, int reward1, int id2, int reward2, int id3, int reward3,
            int id4, int reward4, int id5, int reward5)
        {

            int result = 0;
            Dictionary<int, int> dict = new Dictionary<int, int>();

            int idValue = 0;
            int rewardValue = 0;
            if (reward1 != 0)
            {
                idValue = id1;
                rewardValue = reward1;
                dict.Add(idValue, rewardValue);
            }

            if (reward2 != 0)
            {
                idValue = id2;
                rewardValue = reward2;
                dict.Add(idValue, rewardValue);
            }

            if (reward3 != 0)
            {
                idValue = id3;
                rewardValue = reward3;
                dict.Add(idValue, rewardValue);
            }

            if (reward4 != 0)
            {
                idValue = id4;
                rewardValue = reward4;
                dict.Add(idValue, rewardValue);
            }

            if (reward5 != 0)
            {
                idValue = id5;
                rewardValue = reward5;
                dict.Add(idValue, rewardValue);
            }

            result = ProbabilityRatio<int>.GetResult(dict);
            return result;

        }





        //詳細化で作られたをタイプの新たな追加

        private void SetTrapList(DungeonTrap dungeonTrap, int _floorId, int tipValue)
        {

            // Keeps one trap entry per floor and tile. An existing entry is left untouched, so
            // trap rolls are not repeated.
            DungeonSaveData.D_TrapList val = d_trapList.Find(x => x.dungeonFloorId == _floorId && x.tipIdValue == tipValue);
            if (val != null)
            {
                return;
            }


            int targetValue = dungeonTrap.targetvalue;
            int hpValue = dungeonTrap.hpdamagevalue;
            int spValue = dungeonTrap.spdamagevalue;

            int respawnFlag = dungeonTrap.respawnflag;
            int nextRespawnFlag = dungeonTrap.nextrespawnflag;

            bool resultFlag = false;
            string result = dungeonTrap.remove_message;

            int removeLV = dungeonTrap.removetrap_lv;

            // The trap level is the count of the battle skill under key 6, or 0 without that
            // skill. Example: a level of 2 against removetrap_lv 3 keeps resultFlag false and
            // remove_message. A required level of 0 is met even without the skill.
            int trapLv = 0;
            if (PartySettingManager.Instance.s_battleSkill.ContainsKey(6))
            {
                trapLv = PartySettingManager.Instance.s_battleSkill[6].battleSkillCount;
            }

            if (trapLv >= removeLV)
            {
                //解除できる
                resultFlag = true;
                result = dungeonTrap.activate_message;
            }


            // The entry records whether the trap was handled, which party target it hits, its HP
            // and SP damage, the chosen message and both respawn flags.
            DungeonSaveData.D_TrapList d_trapList_value = new DungeonSaveData.D_TrapList(_floorId, tipValue, resultFlag, targetValue, hpValue, spValue, result, respawnFlag, nextRespawnFlag);

            this.d_trapList.Add(d_trapList_value);
        }


        /// <summary>
        /// Registers a mimic's enemy as a monster on the same tile first. SetMonsterList applies
        /// its own hide and duplicate checks, and an enemyid of 0 makes it fall back to the cell's
        /// random group. After that, one chest entry is built per floor and tile.
        /// </summary>
        private void SetChestList(DungeonCell dungeonCell, DungeonChest dungeonChecst, int tipValue, bool nonNowFlag)
        {

            int enemyValue = 0;

            if (dungeonChecst.mimickflag == 1)
            {
                //ミミックはモンスターとして登録
                enemyValue = dungeonChecst.enemyid;
                SetMonsterList(dungeonCell, tipValue, nonNowFlag, enemyValue);
            }

            DungeonSaveData.D_ChestList val = d_chestList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
            if (val != null)
            {
                //ロック解除したらもう入らない
                return;
            }


            // The item comes from up to five id and rate pairs, leaving out rate 0. Two slots with
            // the same item id and non-zero rates make Dictionary.Add throw.
            Dictionary<int, int> dict = new Dictionary<int, int>();
            int idValue = 0;
            int rewardValue = 0;
            if (dungeonChecst.itemrate01 != 0)
            {
                idValue = dungeonChecst.itemid01;
                rewardValue = dungeonChecst.itemrate01;
                dict.Add(idValue, rewardValue);
            }

            if (dungeonChecst.itemrate02 != 0)
            {
                idValue = dungeonChecst.itemid02;
                rewardValue = dungeonChecst.itemrate02;
                dict.Add(idValue, rewardValue);
            }

            if (dungeonChecst.itemrate03 != 0)
            {
                idValue = dungeonChecst.itemid03;
                rewardValue = dungeonChecst.itemrate03;
                dict.Add(idValue, rewardValue);
            }

            if (dungeonChecst.itemrate04 != 0)
            {
                idValue = dungeonChecst.itemid04;
                rewardValue = dungeonChecst.itemrate04;
                dict.Add(idValue, rewardValue);
            }

            if (dungeonChecst.itemrate05 != 0)
            {
                idValue = dungeonChecst.itemid05;
                rewardValue = dungeonChecst.itemrate05;
                dict.Add(idValue, rewardValue);
            }

            int val1 = ProbabilityRatio<int>.GetResult(dict);


            int itemValue = val1;

            // A mimic chest keeps its rolled item and money in the entry, next to the mimic flag
            // and enemy id.
            int mimickFlag = dungeonChecst.mimickflag;
            int enemyIdValue = dungeonChecst.enemyid;
            int moneyValue = dungeonChecst.rewardvalue;


            int respawnFlag = dungeonChecst.respawnflag;
            int nextRespawnFlag = dungeonChecst.nextrespawnflag;

            string vieW = string.Empty;
            if (dungeonChecst.mimickflag == 1)
            {
                //調べると食われる
                vieW = "mes_dungeon_chest01";
            }
            else
            {
                //調べると開く
                vieW = "mes_dungeon_chest02";
            }
            DungeonSaveData.D_ChestList d_chestList_value = new DungeonSaveData.D_ChestList(dungeonCell.floorid, tipValue, mimickFlag, enemyIdValue, itemValue, moneyValue, respawnFlag, nextRespawnFlag, vieW);



            this.d_chestList.Add(d_chestList_value);
        }



        /// <summary>
        /// Keeps one event entry per floor and tile. A tile that is still hidden gets no entry, and
        /// since the duplicate check only looks at this list, the tile is checked again on the next
        /// SelectDungeon.
        /// </summary>
        private void SetDungeonEventList(DungeonEvent dungeonEvent, int _floorId, int tipValue)
        {
            DungeonSaveData.D_DungeonEventList val = d_dungeonEventList.Find(x => x.dungeonFloorId == _floorId && x.tipIdValue == tipValue);
            if (val != null)
            {
                //ロック解除したらもう入らない
                return;
            }


            //隠てるのロック解除を指定してる場合と、所持品で調査してる場合はどうするかを２回処理
            List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == _floorId);
            DungeonSaveData.S_HideArea s_hideArea = s_hideAreaList.Find(x => x.tipIdValue == tipValue);

            List<DungeonSaveData.S_NowHideArea> s_nowHideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == _floorId);
            DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowHideAreaList.Find(x => x.tipIdValue == tipValue);

            // An empty requireflag leaves unlockFlag at 1. Otherwise a variable value of 1 keeps
            // it at 1 and any other value sets it to 0. A missing variable also leaves it at 1.
            string requireFlag = dungeonEvent.requireflag;

            int unlockFlag = 1;
            if (requireFlag != string.Empty)
            {

                if (SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames().ContainsKey(requireFlag))
                {
                    string ret = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()[requireFlag];
                    int flags = int.Parse(ret);

                    //クエストが完了してないときfalse
                    if (flags != 1)
                    {
                        unlockFlag = 0;
                    }
                    else //クエストが終わってる
                    {
                        //隠し場所等をその後封印する可能性もあるため再度
                        OrderQuest orderQuest = DataBaseHolder_GuildMaster.Instance.GetOrderQuest().Find(x=>x.requireflag == requireFlag);
                        if (orderQuest != null)
                        {
                            if (QuestManager.Instance.s_questOrder.ContainsKey(orderQuest.id))
                            {
                                if (s_hideArea != null && s_hideArea.passFlag == 1)
                                {
                                    s_hideArea.passFlag = 0;
                                }

                                if (s_nowHideArea != null && s_nowHideArea.passFlag == 1)
                                {
                                    s_nowHideArea.passFlag = 0;
                                }
                            }
                        }


                    }
                }

            }


            // Any hide record for this tile that still has pass flag 1 stops the method, so no
            // event entry is added.
            if (s_hideArea != null && s_hideArea.passFlag == 1)
            {
                return;
            }

            if (s_nowHideArea != null && s_nowHideArea.passFlag == 1)
            {
                return;
            }

            string scriptName = dungeonEvent.scriptname;
            string scriptLabel = dungeonEvent.scriptlabel;

            int respawnFlag = dungeonEvent.respawnflag;
            int nextRespawnFlag = dungeonEvent.nextrespawnflag;

            string requireflag = dungeonEvent.requireflag;

            DungeonSaveData.D_DungeonEventList d_dungeonEventList_value = new DungeonSaveData.D_DungeonEventList(_floorId, tipValue, unlockFlag, scriptName, scriptLabel, respawnFlag, nextRespawnFlag, requireflag);
            this.d_dungeonEventList.Add(d_dungeonEventList_value);
        }




        //DB上にセットされたロック
        private void SetLockList(DungeonCell dungeonCell, int tipValue)
        {

            // Keeps one skill-lock entry per floor and tile. unlockFlag is 1 when the party's
            // count for the cell's adventure skill is at least the level the cell asks for.
            // Example: requiring 2 with a count of 3 unlocks with advskillunlockmsg, while a count
            // of 1 keeps advskilllockmsg. The skill id itself is stored as FlagValue.
            DungeonSaveData.D_LockList val = d_lockList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
            if (val != null)
            {
                //ロック解除したらもう入らない
                return;
            }



            int advSkillId = dungeonCell.advskillid;

            int advSkillLvInFloor = dungeonCell.advskilllevelvalue;

            int getSkillLv = 0;

            if (PartySettingManager.Instance.s_battleSkill.ContainsKey(advSkillId))
            {
                getSkillLv = PartySettingManager.Instance.s_battleSkill[advSkillId].battleSkillCount;
            }

            int unlockFlag = 0;

            string viewText = dungeonCell.advskilllockmsg;
            int FlagValue = advSkillId;

            if (advSkillLvInFloor <= getSkillLv)
            {
                unlockFlag = 1;
                viewText = dungeonCell.advskillunlockmsg;

            }

            List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == dungeonCell.floorid);
            DungeonSaveData.S_HideArea s_hideArea = s_hideAreaList.Find(x => x.tipIdValue == tipValue);
            // When the persistent hide record has pass flag 1 and the tile is already in
            // s_unlockList, the method stops without a lock entry. Otherwise the flag is cleared
            // to 0, and an unlocked tile is also added to s_unlockList.
            if (s_hideArea != null)
            {
                if (s_hideArea.passFlag == 1 && unlockFlag == 1)
                {
                    //ミミックがロックの解除をすることでバグを回避
                    var ret3 = s_unlockList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
                    if (ret3 != null)
                    {
                        return;
                    }

                    s_hideArea.passFlag = 0;

                    Set_UnlockDataList(dungeonCell.floorid, tipValue);
                }
                else if (s_hideArea.passFlag == 1 && unlockFlag == 0)
                {
                    //ミミックがロックの解除をすることでバグを回避
                    var ret3 = s_unlockList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
                    if (ret3 != null)
                    {
                        return;
                    }

                    s_hideArea.passFlag = 0;

                }
            }
    
            List<DungeonSaveData.S_NowHideArea> s_nowHideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == dungeonCell.floorid);
            DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowHideAreaList.Find(x => x.tipIdValue == tipValue);
            // When the current-visit record has pass flag 1, an unlocked tile stops the method
            // here. A locked tile instead has the flag cleared to 0, so it goes on to get its lock
            // entry.
            if (s_nowHideArea != null)
            {
                if (s_nowHideArea.passFlag == 1 && unlockFlag == 1)
                {
                    return;
                }
                else if (s_nowHideArea.passFlag == 1 && unlockFlag == 0)
                {
                    s_nowHideArea.passFlag = 0;
                }

            }

            DungeonSaveData.D_LockList D_lockist = new DungeonSaveData.D_LockList(dungeonCell.floorid, tipValue, unlockFlag, viewText, FlagValue);



            this.d_lockList.Add(D_lockist);
        }

        //クエストのクリア状態でよむ
        private void SetLockList(DungeonCell dungeonCell, string lock_flg,int tipValue)
        {
            // Flag lock: handles hide records the same way as the skill overload, but unlockFlag
            // is 1 only when the in-game variable named by lock_flg parses to 1. A missing
            // variable counts as 0. FlagValue is always 5, and the messages come from lock_message
            // and unlock_message.
            DungeonSaveData.D_LockList val = d_lockList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
            if (val != null)
            {
                //ロック解除したらもう入らない
                return;
            }



            GlobalManager gManager = SingletonMonoBehaviour<GlobalManager>.Instance;

            var ret = gManager.GetAllIngames();

            int clearEvent = 0;
            if (ret.ContainsKey(lock_flg))
            {
                string tmp = ret[lock_flg];
                // int.Parse throws FormatException if the stored value is not an integer.
                clearEvent = int.Parse(tmp);
            }

            int unlockFlag = 0;
            string viewText = dungeonCell.lock_message;
            int FlagValue = 5;//表示タイプ別分け


            if (clearEvent == 1)
            {
                unlockFlag = 1;
                viewText = dungeonCell.unlock_message;
            }

            List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == dungeonCell.floorid);
            DungeonSaveData.S_HideArea s_hideArea = s_hideAreaList.Find(x => x.tipIdValue == tipValue);
            if (s_hideArea != null)
            {
                if (s_hideArea.passFlag == 1 && unlockFlag == 1)
                {
                    //ミミックがロックの解除をすることでバグを回避
                    var ret3 = s_unlockList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
                    if (ret3 != null)
                    {
                        return;
                    }

                    s_hideArea.passFlag = 0;

                    Set_UnlockDataList(dungeonCell.floorid, tipValue);
                }
                else if (s_hideArea.passFlag == 1 && unlockFlag == 0)
                {
                    //ミミックがロックの解除をすることでバグを回避
                    var ret3 = s_unlockList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
                    if (ret3 != null)
                    {
                        return;
                    }

                    s_hideArea.passFlag = 0;

                }
            }
    
    
            List<DungeonSaveData.S_NowHideArea> s_nowHideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == dungeonCell.floorid);
            DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowHideAreaList.Find(x => x.tipIdValue == tipValue);
            if (s_nowHideArea != null)
            {
                if (s_nowHideArea.passFlag == 1 && unlockFlag == 1)
                {
                    return;
                }
                else if (s_nowHideArea.passFlag == 1 && unlockFlag == 0)
                {
                    s_nowHideArea.passFlag = 0;
                }

            }

            DungeonSaveData.D_LockList D_lockist = new DungeonSaveData.D_LockList(dungeonCell.floorid, tipValue, unlockFlag, viewText, FlagValue);



            this.d_lockList.Add(D_lockist);
        }



        /// <summary>
        /// Adds one monster entry and its enemies per floor and tile. It returns early when either
        /// hide record has pass flag 1 or an entry already exists. With _enemySet 0, a random group
        /// entry and level are drawn. Otherwise _enemySet is used directly as the monster group id,
        /// at level 0.
        /// </summary>
        public void SetMonsterList(DungeonCell dungeonCell, int tipValue, bool nonNowFlag = true, int _enemySet = 0)
        {

            List<DungeonSaveData.S_HideArea> s_hideAreaList = this.s_hideArea.FindAll(x => x.dungeonFloorId == dungeonCell.floorid);
            DungeonSaveData.S_HideArea s_hideArea =  s_hideAreaList.Find(x=>x.tipIdValue == tipValue);

            if (s_hideArea != null)
            {
                //隠した場所はあたり判定と判探をしない
                if (s_hideArea.passFlag == 1)
                {
                    return;
                }
            }

            List<DungeonSaveData.S_NowHideArea> s_nowhideAreaList = this.s_nowHideArea.FindAll(x => x.dungeonFloorId == dungeonCell.floorid);
            DungeonSaveData.S_NowHideArea s_nowHideArea = s_nowhideAreaList.Find(x => x.tipIdValue == tipValue);
            if (s_nowHideArea != null)
            {
                //隠した場所はあたり判定と判探をしない
                if (s_nowHideArea.passFlag == 1)
                {
                    return;
                }
            }

            DungeonSaveData.D_MonsterList val = d_monsterList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
            if (val != null)
            {
                return;
            }

            if (_enemySet == 0)
            {

                RandomGroup randomGroup = DataBaseHolder_GuildMaster.Instance.GetRandomGroup(dungeonCell.definegroupid);
                // The randomGroup lookup throws if the cell's definegroupid has no row.
                List<RandomGroupData> ret2 = DataBaseHolder_GuildMaster.Instance.GetRandomGroupData().FindAll(x => x.id == randomGroup.id);
                //ランダムグループから１つを選択
                int randvalue = UnityEngine.Random.Range(0, ret2.Count - 1);
                // Shuffles the group's entries with new GUIDs and takes the entry at the random
                // index.
                List<RandomGroupData> shaffleList = ret2.OrderBy(x2 => Guid.NewGuid()).ToList();
                RandomGroupData randomGroupData = shaffleList[randvalue];

                int lefLevel = randomGroupData.level_min1;
                int maxLevel = randomGroupData.level_max1;
                // The integer Range excludes its upper bound, so adding 1 makes the level
                // inclusive. For example, 3 and 5 give 3, 4 or 5.
                int retvalue = UnityEngine.Random.Range(lefLevel, maxLevel + 1);


                MonsterGroup monsterGroup = DataBaseHolder_GuildMaster.Instance.GetMonsterGroup(randomGroupData.monstergroupid1);

                //敵の背景情報
                string battleBackgroundName = monsterGroup.battlebackground;
                // An empty battle background or BGM on the monster group falls back to the values
                // of the current floor selection.
                if (battleBackgroundName == string.Empty)
                {
                    battleBackgroundName = d_selectDungeon.battlebackground;
                }

                //敵のBGM情報
                string battleBGMName = monsterGroup.battlebgm;
                if (battleBGMName == string.Empty)
                {
                    battleBGMName = d_selectDungeon.battlebgm;
                }

                //逃走可否
                int escapeValue = monsterGroup.escape;

                DungeonSaveData.D_MonsterList val2 = new DungeonSaveData.D_MonsterList(dungeonCell.floorid, tipValue, escapeValue, battleBackgroundName, battleBGMName);

                // The monster entry is added before the enemies are placed. A failure while
                // placing enemies therefore leaves an entry whose enemies are incomplete.
                this.d_monsterList.Add(val2);
                SetMonsterPos(randomGroupData, monsterGroup, dungeonCell.floorid, tipValue, retvalue);

            }
            else
            {
                MonsterGroup monsterGroup = DataBaseHolder_GuildMaster.Instance.GetMonsterGroup(_enemySet);

                //敵の背景情報
                string battleBackgroundName = monsterGroup.battlebackground;
                if (battleBackgroundName == string.Empty)
                {
                    battleBackgroundName = d_selectDungeon.battlebackground;
                }

                //敵のBGM情報
                string battleBGMName = monsterGroup.battlebgm;
                if (battleBGMName == string.Empty)
                {
                    battleBGMName = d_selectDungeon.battlebgm;
                }

                //逃走可否
                int escapeValue = monsterGroup.escape;

                DungeonSaveData.D_MonsterList val3 = new DungeonSaveData.D_MonsterList(dungeonCell.floorid, tipValue, escapeValue, battleBackgroundName, battleBGMName);

                this.d_monsterList.Add(val3);
                // A fixed group passes no random entry and level 0, so SetMonsterInfo leaves every
                // scaled value at its ini value.
                SetMonsterPos(null, monsterGroup, dungeonCell.floorid, tipValue, 0);



            }
        }


        private void SetMonsterPos(RandomGroupData randomGroup, MonsterGroup monsterGroup, int _floorId, int _tipIdValue, int _enemyLevel)
        {
            // Maps the 3x3 slot grid to positions 1 to 9, row by row: pos1_1 is 1, pos2_1 is 4 and
            // pos3_3 is 9. An enemy is created for each slot whose define is not an empty string.
            int positionValue = 0;
            string enemyDefine = string.Empty;

            if (monsterGroup.pos1_1 != string.Empty)
            {
                positionValue = 1;
                enemyDefine = monsterGroup.pos1_1;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos1_2 != string.Empty)
            {
                positionValue = 2;
                enemyDefine = monsterGroup.pos1_2;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos1_3 != string.Empty)
            {
                positionValue = 3;
                enemyDefine = monsterGroup.pos1_3;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos2_1 != string.Empty)
            {
                positionValue = 4;
                enemyDefine = monsterGroup.pos2_1;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos2_2 != string.Empty)
            {
                positionValue = 5;
                enemyDefine = monsterGroup.pos2_2;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos2_3 != string.Empty)
            {
                positionValue = 6;
                enemyDefine = monsterGroup.pos2_3;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos3_1 != string.Empty)
            {
                positionValue = 7;
                enemyDefine = monsterGroup.pos3_1;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos3_2 != string.Empty)
            {
                positionValue = 8;
                enemyDefine = monsterGroup.pos3_2;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }

            if (monsterGroup.pos3_3 != string.Empty)
            {
                positionValue = 9;
                enemyDefine = monsterGroup.pos3_3;
                SetMonsterInfo(randomGroup, _floorId, _tipIdValue, positionValue, enemyDefine, _enemyLevel);
            }
        }

        private void SetMonsterInfo(RandomGroupData _randomGroupData, int _floorId, int _tipIdValue, int _positionValue, string _enemyDefine, int _enemyLevel)
        {
            // The gap is 1 plus the level span, taken from the random entry or from the monster's
            // own range. Each scaled stat is ini + (max - ini) / gap * level, dividing before
            // multiplying. Example: hp_ini 100, hp_max 200, range 3 to 5 and level 3 give gap 3, a
            // step of 100 / 3 = 33, and HP 199.
            Monster monster = DataBaseHolder_GuildMaster.Instance.GetMonster(_enemyDefine);

            int level = _enemyLevel;

            int lefLevelGap = 1;

            if (_randomGroupData != null)
            {
                lefLevelGap = lefLevelGap + (_randomGroupData.level_max1 - _randomGroupData.level_min1);
            }
            else
            {
                lefLevelGap = lefLevelGap + (monster.maxlevel - monster.minlevel);
            }



            int hpValue = monster.hp_ini + (monster.hp_max - monster.hp_ini) / lefLevelGap * _enemyLevel;
            int spValue = monster.sp_ini + (monster.sp_max - monster.sp_ini) / lefLevelGap * _enemyLevel;
            int atkValue = monster.atk_ini + (monster.atk_max - monster.atk_ini) / lefLevelGap * _enemyLevel;
            int defValue = monster.def_ini + (monster.def_max - monster.def_ini) / lefLevelGap * _enemyLevel;
            int spdValue = monster.spd_ini + (monster.spd_max - monster.spd_ini) / lefLevelGap * _enemyLevel;

            // Critical, avoid, the tolerances, the drops and the AI command are copied from the
            // monster row without scaling.
            int criValue = monster.critical;
            int avoValue = monster.avoide;

            int fireValue = monster.tol_fire;
            int waterValue = monster.tol_water;
            int thunderValue = monster.tol_thunder;
            int lightValue = monster.tol_light;
            int darkValue = monster.tol_dark;
            int resValue = monster.tol_res;
            int preValue = monster.tol_prs;
            int mrsValue = monster.tol_mrs;

            // Experience, money, ore and quartz scale with the same gap and level as the combat
            // stats.
            int expValue = monster.expvalue_ini + (monster.expvalue_max - monster.expvalue_ini) / lefLevelGap * _enemyLevel;
            int moneyValue = monster.reward_money_ini + (monster.reward_money_max - monster.reward_money_ini) / lefLevelGap * _enemyLevel;
            int oreValue = monster.reward_ore_ini + (monster.reward_ore_max - monster.reward_ore_ini) / lefLevelGap * _enemyLevel;
            int quartzValue = monster.reward_quartz_ini + (monster.reward_quartz_max - monster.reward_quartz_ini) / lefLevelGap * _enemyLevel;


            int dropRate1Value = monster.droprate1;
            int dropItemID1Value = monster.dropitem1id;

            int dropRate2Value = monster.droprate2;
            int dropItemID2Value = monster.dropitem2id;

            int dropRate3Value = monster.droprate3;
            int dropItemID3Value = monster.dropitem3id;

            int dropRate4Value = monster.droprate4;
            int dropItemID4Value = monster.dropitem4id;

            string aiCommandValue = monster.aicommand;

            // The enemy key is the tile id followed by the position, so tile 12 at position 3
            // gives "123". The floor is not part of the key, and an existing key is overwritten.
            string identifier = _tipIdValue.ToString() + _positionValue.ToString();
            DungeonSaveData.D_EnemyList val2 = new DungeonSaveData.D_EnemyList(_floorId, _tipIdValue, _positionValue, monster.id, level,
                    hpValue, spValue, atkValue, defValue, spdValue,
                    criValue, avoValue, fireValue, waterValue,
                    thunderValue, lightValue, darkValue, resValue, preValue, mrsValue,
                    expValue, moneyValue, oreValue, quartzValue,
                    dropRate1Value, dropItemID1Value, dropRate2Value, dropItemID2Value,
                    dropRate3Value, dropItemID3Value, dropRate4Value, dropItemID4Value,
                    aiCommandValue
                );

            if (!this.d_enemyList.ContainsKey(identifier))
            {
                this.d_enemyList.Add(identifier, val2);
            }
            else
            {
                this.d_enemyList[identifier] = val2;
            }
        }


        private void SetJumpFloorList(DungeonCell dungeonCell,int tipValue,int _floorId)
        {

            // Keeps one jump entry per floor and tile. A target smaller than the current floor is
            // treated as going up and is immediate. Target -1 is the exit and is always unlocked.
            // Any other target is unlocked only if that floor is recorded in s_setDungeon.
            DungeonSaveData.D_JumpFloorList val = d_jumpFloorList.Find(x => x.dungeonFloorId == dungeonCell.floorid && x.tipIdValue == tipValue);
            if (val != null)
            {
                return;
            }


            int floorId = 0;
            int immediateFlag = 0;
            int unLockFlag = 0;
            string retVal = string.Empty;
            //今の階層と飛ぶ階層の大小で上か下かを実装,そしてunlockflagも記述
            if (_floorId > dungeonCell.jumpfloor)
            {

                //１F出口条件
                if (dungeonCell.jumpfloor == -1)
                {
                    // Example: on floor 3, a target of -1 gives an immediate, unlocked exit with
                    // "mes_dungeon_exit".
                    floorId = dungeonCell.jumpfloor;
                    immediateFlag = 1;
                    unLockFlag = 1;
                    retVal = "mes_dungeon_exit";
                }
                else
                {

                    floorId = dungeonCell.jumpfloor;
                    immediateFlag = 1;
                    
                    // Example: from floor 3 to 2, the jump is immediate and uses
                    // "mes_dungeon_stair_up" if floor 2 was reached. Otherwise it stays locked
                    // with "mes_dungeon_noflor".
                    DungeonSaveData.S_SetDungeon setDungeon = s_setDungeon.Find(x => x.dungeonFloorId == floorId);
                    if (setDungeon != null)
                    {
                        unLockFlag = 1;
                        retVal = "mes_dungeon_stair_up";
                    }
                    else
                    {
                        unLockFlag = 0;
                        retVal = "mes_dungeon_noflor";
                    }

                    
                }
            }
            else
            {
                // A target equal to or larger than the current floor is not immediate. It uses
                // "mes_dungeon_stair_down" when the floor was reached, and "mes_dungeon_noflor"
                // with unlock 0 when it was not.
                floorId = dungeonCell.jumpfloor;
                immediateFlag = 0;

                //下層に飛ぶ条件
                DungeonSaveData.S_SetDungeon setDungeon = s_setDungeon.Find(x => x.dungeonFloorId == floorId);
                if (setDungeon != null)
                {
                    unLockFlag = 1;
                    retVal = "mes_dungeon_stair_down";
                }
                else
                {
                    unLockFlag = 0;
                    retVal = "mes_dungeon_noflor";
                }

            }

            // The entry stores the floor id passed in, while the duplicate check uses the cell's
            // floor. The two match when SelectDungeon is the caller, because it filters cells by
            // that floor.
            DungeonSaveData.D_JumpFloorList val2 = new DungeonSaveData.D_JumpFloorList(_floorId, tipValue,floorId,immediateFlag,unLockFlag,retVal);

            this.d_jumpFloorList.Add(val2);
        }

        #endregion


        #region プライベートメソッド



        /// <summary>
        /// Scales a stat by a whole-number percentage and rounds the result with Mathf.RoundToInt.
        /// For example, 120 at 25 gives 30, and 250 at -20 gives -50, so a negative change produces
        /// a negative addition.
        /// </summary>
        private int calc(int value1, int statusChangeValue)
        {

            float percent = statusChangeValue * 0.01f;
            float value2 = value1 * percent;

            int result = Mathf.RoundToInt(value2);
            return result;

        }

        #endregion

        // メンバー
        static DungeonManager instance = null;
    }
}
