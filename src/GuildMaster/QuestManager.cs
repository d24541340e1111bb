/*
 * Tracks main quests and dispatch side quests for a guild, from becoming available through
 * ordering, completion and reward payout. SetQuestList and SetSideQuestList copy database rows
 * into the d_ dictionaries. SetQuestSet and SetSideQuestSet then use in-game variables to decide
 * which quests become available. Ordering a quest moves it into the order dictionaries and flips
 * dispatch flags on characters and parties held by PartySettingManager and CharaStatusManager.
 * Main-quest rewards pile up through ClearQuestTemporarilySaved and are paid out together by
 * SetQuestReportResourceItem. Side quests age one week per Advance_SideQuestReport call and become
 * pending reports when due, which ReportScreenDisplay pays out and drops.
 */
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System;
using UnityEngine;
using GuildMaster;
using DG.Tweening;

namespace GuildMaster
{
	public class QuestManager
	{
		/// <summary>
		/// Backing field for the single shared manager; it is created on the first read of
		/// Instance.
		/// </summary>
		private static QuestManager instance = null;

		/// <summary>
		/// Scratch value written by Advance_SideQuestReport for each order it visits; it ends up
		/// holding the last visited order's progress plus one, and no other method here reads it.
		/// </summary>
		private int weekCount = 0;
		/// <summary>
		/// memberId and disPathCharaId act as hidden arguments to PresetDispatchProcessing:
		/// DispatchCompletion sets both before each call, and the character key is built from them.
		/// </summary>
		private int memberId = 0;
		private int disPathCharaId = 0;
		/// <summary>
		/// Scratch slots for the five combat skill levels. CharacterExperienceValue copies the
		/// currently equipped levels into them before building a new S_EquipCombatSkill, so their
		/// values persist between calls.
		/// </summary>
		private int combatSkillIdLevel1 = 0;
		private int combatSkillIdLevel2 = 0;
		private int combatSkillIdLevel3 = 0;
		private int combatSkillIdLevel4 = 0;
		private int combatSkillIdLevel5 = 0;
		/// <summary>
		/// Dispatch flag written into each rebuilt S_DispatchParty in SetSideQuestOrder; it is set
		/// to 1 right before every use.
		/// </summary>
		private int dispathFlag = 1;

		/// <summary>
		/// Side-quest master rows keyed by side quest id, filled by SetSideQuestList and read when
		/// ordering and reporting.
		/// </summary>
		public Dictionary<int, QuestMasterData.D_SideQuestList> d_sideQuestList { get; private set; }
		/// <summary>
		/// Pending side-quest reports keyed by side quest id. Advance_SideQuestReport adds one when
		/// a dispatch finishes, and ReportScreenDisplay removes it after payout.
		/// </summary>
		public Dictionary<int, QuestMasterData.D_SideQuestReport> d_sideQuestReport { get; private set; }
		/// <summary>
		/// Main-quest master rows keyed by quest id, filled by SetQuestList.
		/// </summary>
		public Dictionary<int, QuestMasterData.D_QuestList> d_questList { get; private set; }
		/// <summary>
		/// The s_ dictionaries hold the state that ResetSaveList swaps in as a whole; each is keyed
		/// by quest id or side quest id.
		/// </summary>
		public Dictionary<int, QuestSaveData.S_QuestSet> s_questSet { get; private set; }
		public Dictionary<int, QuestSaveData.S_QuestOrder> s_questOrder { get; private set; }
		public Dictionary<int, QuestSaveData.S_QuestClear> s_questClear { get; private set; }
		/// <summary>
		/// Running total of main-quest rewards awaiting payout. It is null until the first cleared
		/// quest is banked, and after each payout it is reset to zeros rather than to null.
		/// </summary>
		public QuestTimeData.T_QuestReportResource t_questReportResource { get; private set; }
		/// <summary>
		/// Reward item ids banked alongside the resource total and handed to the inventory by
		/// SetQuestReportResourceItem.
		/// </summary>
		public List<QuestTimeData.T_QuestReportItem> t_questReportItem { get; private set; }

		public Dictionary<int, QuestSaveData.S_SideQuestOrder> s_sideQuestOrder { get; private set; }
		public Dictionary<int, QuestSaveData.S_SideQuestSet> s_sideQuestSet { get; private set; }
        /// <summary>
        /// One entry per member slot of each finished side quest, empty slots with id -1 included.
        /// CharacterExperienceValue picks the entries whose clearSideQuestId matches a report.
        /// </summary>
        public List<QuestTimeData.T_PartyMemberList> t_partyMemberList { get; private set; }

        /// <summary>
        /// Creates every collection empty and then runs SetSideQuestSet. Because d_sideQuestList is
        /// still empty at that point, the call adds no entries, but it does read
        /// GuildStatusManager.Instance; t_questReportResource stays null.
        /// </summary>
        public QuestManager()
        {
            d_sideQuestList = new Dictionary<int, QuestMasterData.D_SideQuestList>();
            d_sideQuestReport = new Dictionary<int, QuestMasterData.D_SideQuestReport>();
            d_questList = new Dictionary<int, QuestMasterData.D_QuestList>();
            s_questSet = new Dictionary<int, QuestSaveData.S_QuestSet>();
            s_questOrder = new Dictionary<int, QuestSaveData.S_QuestOrder>();
            s_questClear = new Dictionary<int, QuestSaveData.S_QuestClear>();
            t_questReportItem = new List<QuestTimeData.T_QuestReportItem>();

            s_sideQuestOrder = new Dictionary<int, QuestSaveData.S_SideQuestOrder>();
            s_sideQuestSet = new Dictionary<int, QuestSaveData.S_SideQuestSet>();
            t_partyMemberList = new List<QuestTimeData.T_PartyMemberList>();
            SetSideQuestSet();//初期実行
        }

		/// <summary>
		/// Builds the manager on the first read; later reads return the same object.
		/// </summary>
		public static QuestManager Instance {
			get {
				if (instance == null) {
					instance = new QuestManager ();
				}
				return instance;
			}
		}
		/// <summary>
		/// Empties every master, save and temporary collection, then reruns SetSideQuestSet. That
		/// call adds nothing because d_sideQuestList was just cleared, and t_questReportResource is
		/// left as it is.
		/// </summary>
		public void ClearList(){
			d_sideQuestList.Clear ();
			d_sideQuestReport.Clear ();
			d_questList.Clear ();
			s_questSet.Clear ();
			s_questOrder.Clear ();
			s_questClear.Clear ();
			t_questReportItem.Clear ();
			s_sideQuestOrder.Clear ();
			s_sideQuestSet.Clear ();
			t_partyMemberList.Clear ();
			SetSideQuestSet ();
		}
		/// <summary>
		/// Points the five save dictionaries at the loaded object's dictionaries, so later changes
		/// made here go straight into questSaveList's collections. Master data and temporary report
		/// data are kept.
		/// </summary>
		public void ResetSaveList(QuestSaveList questSaveList){
			s_questSet = questSaveList.s_questSet;
			s_questOrder = questSaveList.s_questOrder;
			s_questClear = questSaveList.s_questClear;
			s_sideQuestOrder = questSaveList.s_sideQuestOrder;
			s_sideQuestSet = questSaveList.s_sideQuestSet;
		}
		/// <summary>
		/// Registers an uncleared record (flag 0) for the quest. Dictionary.Add throws
		/// ArgumentException if the id is already present, so the record must have been removed, as
		/// CancelQuestOrder does, before the same quest is ordered again.
		/// </summary>
		public void SetQuestClear(int _questid){
			QuestSaveData.S_QuestClear data = new QuestSaveData.S_QuestClear (_questid,0);
			s_questClear.Add (_questid, data);
		}
		/// <summary>
		/// Makes main quests available. For every in-game variable in group 4, each quest whose
		/// required variable name and value both match gets an S_QuestSet entry, unless it already
		/// has one.
		/// </summary>
		public void SetQuestSet(){
			List<GuildStatus.D_VariableValue> nowGuildStatus = GuildStatusManager.Instance.d_variableValue.FindAll ( x => x.variablegroup == 4 );
			foreach ( GuildStatus.D_VariableValue data in nowGuildStatus ) {
				string vaiableName = data.variablename;
				int vaiableValue = data.variablevalue;
				foreach (KeyValuePair<int,QuestMasterData.D_QuestList> kvp in d_questList) {
					if ( vaiableName != kvp.Value.questRequireVar ) {
						continue;
					}
					if (vaiableValue != kvp.Value.questRequireVarValue) {
						continue;
					}
					int questValue = 0;
					// A new entry is numbered one past the highest questValue so far: with
					// existing values 1, 2 and 5 the next quest gets 6, and the very first quest
					// gets 1.
					if ( s_questSet.Count != 0 ) {
						questValue = s_questSet.Max(x=>x.Value.questValue);
					}
					if (s_questSet.ContainsKey( kvp.Value.questId )) {
						continue;
					}
					questValue++;
					int value = questValue;
					int questId = kvp.Value.questId;
					int storyMode = kvp.Value.questmode;
                    int questClearFlag = 0;
					int questStateFlag = 0;
                    // The stratum floor comes from the database Quest row, not from d_questList.
                    Quest quest = DataBaseHolder_GuildMaster.Instance.GetQuest(questId);
                    int stratumFloor = quest.stratum_floor;
					// A new entry starts with clear flag 0 and state flag 0; SetQuestOrder later
					// sets the state flag to 1.
					QuestSaveData.S_QuestSet setData = new QuestSaveData.S_QuestSet (value,questId, storyMode, questClearFlag, questStateFlag, stratumFloor);
					s_questSet.Add (questId, setData);
				}
			}
		}
		/// <summary>
		/// Marks ordered quests as cleared. A quest counts once DungeonManager holds a clear
		/// variable for it and the in-game variable named by its achieve item id reads exactly "1";
		/// any other value, or a missing variable, leaves the flag unchanged.
		/// </summary>
		public void SetQuestClear(){
			foreach ( KeyValuePair<int,QuestSaveData.S_QuestClear> kvp in s_questClear ) {
				int questId = kvp.Value.questId;
				if (DungeonManager.Instance.s_clearVariable.ContainsKey(questId)) {
					string item = DungeonManager.Instance.s_clearVariable[questId].questAchieveItemId;
                    Dictionary<string, string> nowInGame = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
                    if ( nowInGame.ContainsKey( item ))
                    {
                        string flagvalue = nowInGame[item];
                        if (flagvalue == "1"){
							// This changes a field of the stored object without replacing the
							// dictionary entry, so the key set is untouched and the foreach
							// enumeration stays valid.
							s_questClear [questId].isClearFlag = 1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Orders a main quest; a second call for the same id does nothing. The quest must already
		/// be in s_questSet, or the indexer below throws KeyNotFoundException.
		/// </summary>
		public void SetQuestOrder(int questid){
			if (s_questOrder.ContainsKey (questid)) {
                return;
			}
			// The order index is the count before adding, so it is zero-based: with two quests
			// already ordered, the new one gets 2. The same value is passed to DungeonManager as
			// the clear-variable slot.
			int value = s_questOrder.Count;
			s_questSet [questid].questStateFlag = 1;
			int storyMode = s_questSet [questid].questStoryMode;
            int stratumFloor = DataBaseHolder_GuildMaster.Instance.GetQuest(questid).stratum_floor;
            QuestSaveData.S_QuestOrder quest = new QuestSaveData.S_QuestOrder(value, questid, storyMode, stratumFloor);
            s_questOrder.Add (questid, quest);
			// Writes "1" to the quest's order flag, then creates its uncleared record. The early
			// return above keeps SetQuestClear's Add from seeing the same id twice while the order
			// exists.
			CheckOrderQuestVariable (questid, true);
			SetQuestClear(questid);
			// Only quests with a non-empty achieve item id get a DungeonManager clear variable,
			// which SetQuestClear() later checks when deciding whether the quest is cleared.
			if (d_questList.ContainsKey(questid)&&d_questList[questid].questAchieveItemId != string.Empty){
				DungeonManager.Instance.SetClearQuestVariable(value,questid,d_questList[questid].questAchieveItemId);
			}
		}

		/// <summary>
		/// Undoes SetQuestOrder: drops the order, the clear record and the dungeon clear variable,
		/// sets the state flag back to 0 and writes "0" to the order flag. Ids that were never
		/// ordered are ignored.
		/// </summary>
		public void CancelQuestOrder(int questid){
			if (s_questOrder.ContainsKey (questid)) {
				s_questOrder.Remove (questid);
				s_questClear.Remove(questid);
				DungeonManager.Instance.s_clearVariable.Remove (questid);
				s_questSet [questid].questStateFlag = 0;
				CheckOrderQuestVariable (questid, false);
			}
		}
		/// <summary>
		/// Mirrors the ordered state into the in-game variable named by the OrderQuest's
		/// requireflag, "1" for true and "0" for false. Nothing is written when the database has no
		/// OrderQuest for the id or when that variable does not already exist, so this never
		/// creates new in-game variables.
		/// </summary>
		void CheckOrderQuestVariable(int id, bool flag){
            OrderQuest quest = DataBaseHolder_GuildMaster.Instance.GetOrderQuest(id);
            if (quest == null)
            {
                return;
            }
            string requireFlag = quest.requireflag;
            Dictionary<string, string> nowDic = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            if (nowDic.ContainsKey(requireFlag))
            {
                int valueset = 0;
                if (flag)
                {
                    valueset = 1;
                }
				SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame( requireFlag, valueset.ToString());
            }
		}

        /// <summary>
        /// Banks a cleared quest's rewards for a later SetQuestReportResourceItem payout. Both
        /// s_questClear and d_questList must hold the id, and a quest that is not cleared adds
        /// nothing.
        /// </summary>
        public void ClearQuestTemporarilySaved(int _questId)
        {
            if (s_questClear[_questId].isClearFlag == 1)
            {//クリアしているか判定
                QuestMasterData.D_QuestList data = d_questList[_questId];//クエストの情報
                // The first banked quest creates the total, passing its values in the order exp,
                // ore, quartz, stone, wood, cloth, money, fame; later quests add field by field.
                if (t_questReportResource == null)
                {
                    //御礼リスト
                    int ore = data.questRewardOreValue;//報酬に設定した種類を増やします
                    int quartz = data.questRewardQuartzValue;//報酬に設定した種類を増やします
                    int stone = data.questRewardStoneValue;//報酬に設定した種類を増やします
                    int wood = data.questRewardWoodValue;//報酬に設定した種類を増やします
                    int cloth = data.questRewardClothValue;//報酬に設定した種類を増やします
                    int gold = data.questRewardValue;//報酬に設定した種類を増やします
                    int exp = data.questRewardExpValue;//報酬に設定した種類を増やします
                    int fame = data.questRewardFameValue;//報酬に設定した種類を増やします
                    t_questReportResource = new QuestTimeData.T_QuestReportResource(exp,ore, quartz, stone, wood, cloth, gold, fame);
                }
                else
                {
                    //御礼リスト
                    t_questReportResource.reportQuestOreValue += data.questRewardOreValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestQuartzValue += data.questRewardQuartzValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestStoneValue += data.questRewardStoneValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestWoodValue += data.questRewardWoodValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestClothValue += data.questRewardClothValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestMoneyValue += data.questRewardValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestExpValue += data.questRewardExpValue;//報酬に設定した種類を増やします
                    t_questReportResource.reportQuestFameValue += data.questRewardFameValue;
                }

                //アイテム追加
                if (data.questRewardItem1Id != 0 )
                {
                    //御礼リストに報酬を保存
                    QuestTimeData.T_QuestReportItem item = new QuestTimeData.T_QuestReportItem(data.questRewardItem1Id);
                    t_questReportItem.Add(item);
                }
                if (data.questRewardItem2Id != 0)
                {
                    //御礼リストに報酬を保存
                    QuestTimeData.T_QuestReportItem item = new QuestTimeData.T_QuestReportItem(data.questRewardItem2Id);
                    t_questReportItem.Add(item);
                }
                if (data.questRewardItem3Id != 0)
                {
                    //御礼リストに報酬を保存
                    QuestTimeData.T_QuestReportItem item = new QuestTimeData.T_QuestReportItem(data.questRewardItem3Id);
                    t_questReportItem.Add(item);
                }
            }
        }

        /// <summary>
        /// Pays out everything banked by ClearQuestTemporarilySaved, in this order: resources,
        /// experience for the battle party, adventure-skill use counts, fame with guild level-ups,
        /// items, and finally emptying the bank. t_questReportResource must not be null, so at
        /// least one cleared quest must have been banked since construction.
        /// </summary>
        public void SetQuestReportResourceItem()
        {
            //御礼リストに報酬を保存
            int ore = t_questReportResource.reportQuestOreValue;
            int quartz = t_questReportResource.reportQuestQuartzValue;
            int stone = t_questReportResource.reportQuestStoneValue;
            int wood = t_questReportResource.reportQuestWoodValue;
            int cloth = t_questReportResource.reportQuestClothValue;
            int money = t_questReportResource.reportQuestMoneyValue;
            int exp = t_questReportResource.reportQuestExpValue;
            int fame = t_questReportResource.reportQuestFameValue;
                
            // Reads the current stock of six guild resources; each key must exist in
            // s_guildResourceItem, or the indexer throws KeyNotFoundException.
            int inmiyo = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;
            int yyug = GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue;
            int kekk = GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue;
            int save = GuildStatusManager.Instance.s_guildResourceItem["R_石材"].resouceValue;
            int addd = GuildStatusManager.Instance.s_guildResourceItem["R_資材"].resouceValue;
            int nuno = GuildStatusManager.Instance.s_guildResourceItem["R_布"].resouceValue;
                
            // Money is capped at 999999 and the other five resources at 999. For example, 990 ore
            // plus 25 gives 1015, which is stored as 999; sums under the cap are stored as they
            // are.
            inmiyo += money;
            if (inmiyo > 999999)
            {
                inmiyo = 999999;
            }
            // Ore goes to R_鉱石, quartz to R_マナ, stone to R_石材, wood to R_資材 and cloth to R_布.
            yyug += ore;
            if (yyug > 999 )
            {
                yyug = 999;
            }
            kekk += quartz;
            if (kekk > 999)
            {
                kekk = 999;
            }
            save += stone;
            if (save > 999)
            {
                save = 999;
            }
            addd += wood;
            if (addd > 999)
            {
                addd = 999;
            }
            nuno += cloth;
            if (nuno > 999)
            {
                nuno = 999;
            }
            GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue = inmiyo;
            GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue = yyug;
            GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue = kekk;
            GuildStatusManager.Instance.s_guildResourceItem["R_石材"].resouceValue = save;
            GuildStatusManager.Instance.s_guildResourceItem["R_資材"].resouceValue = addd;
            GuildStatusManager.Instance.s_guildResourceItem["R_布"].resouceValue = nuno;
                
            //経験値増加
            List<PartySetting.S_BattleParty> battleMember = PartySettingManager.Instance.s_battleParty;
            // Experience goes to each filled battle slot; partyCharaId -1 marks an empty one. A
            // member is skipped when the status-control entry keyed by partyId, memberId and
            // partyCharaId has conditionStatus 1, or when it is already at level 50 or above.
            foreach ( PartySetting.S_BattleParty data in battleMember ) {
                if (data.partyCharaId == -1)
                {
                    continue;
                }
                int memberIdData = data.memberId;
                int charaId= data.partyCharaId;
                // Character keys are the two ids' decimal digits joined as text, so memberId 1
                // with charaId 23 gives "123"; that entry must exist.
                string Key = memberIdData.ToString()+charaId.ToString();
                CharaStatus.S_MemberChara charaData = CharaStatusManager.Instance.s_memberCharaDic[Key];
                string NameKey = data.partyId.ToString() + data.memberId.ToString() + data.partyCharaId.ToString();
                if (DungeonManager.Instance.s_statusControl.ContainsKey(NameKey))
                {
                    if (DungeonManager.Instance.s_statusControl[NameKey].conditionStatus == 1)
                    {
                        continue;
                    }
                }
                if ( charaData.nowLevel >= 50 )
                {
                    continue;
                }
                int nowExp = charaData.nowExpValue;
                int nextExp = charaData.nextExpValue;
                int addnowExp = nowExp+exp;
                // When the sum reaches the threshold, LevelUp is called repeatedly with the full
                // summed experience. The loop ends only once charaData.nextExpValue, as updated by
                // LevelUp, rises above that sum.
                if (addnowExp >= nextExp )
                {
                    CharaParam param = new CharaParam();
                    while(true)
                    {
                        if (addnowExp >= nextExp )
                        {
                            param.LevelUp(charaData,addnowExp);
                            nextExp = charaData.nextExpValue;
                            continue;
						}
						else
						{
							break;
						}
					}
                }
                else
                {
                    // Below the threshold, the sum is stored and the record is written back under
                    // the same key.
                    charaData.nowExpValue = addnowExp;
                    Key = memberIdData.ToString() + charaId.ToString();
                    CharaStatusManager.Instance.s_memberCharaDic[Key] = charaData;
                }
			}
            //使用スキルの増加
            Dictionary<int, int> skillHoldCountDic = new Dictionary<int, int>();
            foreach (KeyValuePair<string, CharaStatus.S_EquipAdventureSkill> kvp in CharaStatusManager.Instance.s_equipAdvSkill)
            {
                CharaStatus.S_EquipAdventureSkill data = kvp.Value;
                int charaId = data.memberId;
                int hireId = data.memberCharaId;
                PartySetting.S_BattleParty SearchData = PartySettingManager.Instance.s_battleParty.Find(x=>x.memberId == charaId && x.partyCharaId == hireId);
                if( SearchData == null ){
                    continue;
                }
                if ( data.adventureSkillId1 != 0 )
                {
                    if ( !skillHoldCountDic.ContainsKey(data.adventureSkillId1) )
                    {
                        skillHoldCountDic.Add( data.adventureSkillId1, 1);
                    }
                    else
                    {
                        skillHoldCountDic[data.adventureSkillId1]++;
                    }
                }
                if ( data.adventureSkillId2 != 0 )
                {
                    if (!skillHoldCountDic.ContainsKey(data.adventureSkillId2))
                    {
                        skillHoldCountDic.Add(data.adventureSkillId2, 1);
                    }
                    else
                    {
                        skillHoldCountDic[data.adventureSkillId2]++;
                    }
                }
                if ( data.adventureSkillId3 != 0 )
                {
                    if (!skillHoldCountDic.ContainsKey(data.adventureSkillId3))
                    {
                        skillHoldCountDic.Add(data.adventureSkillId3, 1);
                    }
                    else
                    {
                        skillHoldCountDic[data.adventureSkillId3]++;
                    }
                }
                if ( data.adventureSkillId4 != 0 )
                {
                    if (!skillHoldCountDic.ContainsKey(data.adventureSkillId4))
                    {
                        skillHoldCountDic.Add(data.adventureSkillId4, 1);
                    }
                    else
                    {
                        skillHoldCountDic[data.adventureSkillId4]++;
                    }
                }
            }
            // Skills not yet listed are added with 0 as their second value and the count as their
            // third. For listed skills, battleSkillCount is replaced by this payout's count rather
            // than added to.
            foreach( KeyValuePair<int, int > item2 in skillHoldCountDic){
                if (!PartySettingManager.Instance.s_battleSkill.ContainsKey(item2.Key))
                {
                    PartySetting.S_BattleSkill setData = new PartySetting.S_BattleSkill(item2.Key, 0, item2.Value);
                    PartySettingManager.Instance.s_battleSkill.Add(item2.Key, setData); ;
                }
                else
                {
                    PartySettingManager.Instance.s_battleSkill[item2.Key].battleSkillCount = item2.Value;
                }
            }

            //有名度増加
            int nowFame = GuildStatusManager.Instance.s_guildNowStatus.gildNowFameValue;
            int nextFame = GuildStatusManager.Instance.s_guildNowStatus.gildNextFameValue;
            nowFame += fame;
            if (nowFame >= nextFame && nextFame != -1 )
            {

				// Worked example: with 80 fame, a threshold of 100 and 150 gained, the sum 230
				// leaves 130 here. The next pass stores 130, raises the level and reads the new
				// threshold, say 200; 130 - 200 is negative, so the loop stops with 130 kept.
				nowFame = nowFame - nextFame;
                bool questFlag = false;
                bool itemFlag = false;
                bool dispatchFlag = false;
                // Each pass of this loop raises the guild one level, and the fame left is then
                // checked against the new level's famevalue. A famevalue of -1 ends the loop with
                // the remaining fame stored.
                while (nowFame >= 0){
                    GuildStatusManager.Instance.s_guildNowStatus.gildNowFameValue = nowFame;
                    GuildStatusManager.Instance.s_guildNowStatus.gildLevel++;
                    int LevelCount = GuildStatusManager.Instance.s_guildNowStatus.gildLevel;
                    GuildLevel LevelData = DataBaseHolder_GuildMaster.Instance.GetGuildLevel(LevelCount);
                    GuildStatusManager.Instance.s_guildNowStatus.gildNextFameValue = LevelData.famevalue;
                    // questFlag, dispatchFlag and itemFlag record whether any level gained in this
                    // payout raised the member cap, raised the side-quest cap, or has a structure
                    // row. They choose which dialog messages are queued below.
                    if (GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue < LevelData.maxhirevalue)
                    {
                        questFlag = true;
                    }
                    GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue = LevelData.maxhirevalue;
                    if( GuildStatusManager.Instance.s_guildNowStatus.gildSideQuestValue < LevelData.maxsidequestValue )
                    {
                        dispatchFlag = true;
                    }
                    GuildStatusManager.Instance.s_guildNowStatus.gildSideQuestValue = LevelData.maxsidequestValue;
                    GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue = LevelData.maxitemvalue;
                    // Once the item cap covers the number of items held, the set-item flag is
                    // cleared; this method never sets it.
                    if ( GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag )
                    {
                        if ( GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue >= ItemListManager.Instance.s_holdItem.Count)
                        {
                            GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag = false;
                        }
                    }
                    GuildStructureData structureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData().Find(x=>x.gildlevel == GuildStatusManager.Instance.s_guildNowStatus.gildLevel);
                    if ( structureData != null )
                    {
                        itemFlag = true;
                    }
					nextFame = LevelData.famevalue;
					if (nextFame == -1)
					{
						break;
					}
					nowFame = nowFame - nextFame;
				}
                // Writes the guild level, as text, into the in-game variable $VAR_00_プロローグ.
                SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame("$VAR_00_プロローグ", GuildStatusManager.Instance.s_guildNowStatus.gildLevel.ToString());
                //ギルドの昇格メッセージ
                GuildStatus.T_GuildDialogMsg msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_guildlevelup");
				// Messages are queued only when no level-up message is pending yet. If one is
				// already pending, none of the three follow-up messages is added either, and each
				// follow-up is itself added at most once.
				if ( msgData == null ) {
					GuildStatus.T_GuildDialogMsg Data = new GuildStatus.T_GuildDialogMsg("mes_return_guildlevelup");
					GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
					//ギルドメンバーの拡大
					msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_increasemember");
					if (questFlag && msgData ==null)
					{
						Data = new GuildStatus.T_GuildDialogMsg("mes_return_increasemember");
						GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
					}
					//ギルド派遣数解禁
					msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_dispatchmaxup");
					if (dispatchFlag && msgData == null)
					{
						Data = new GuildStatus.T_GuildDialogMsg("mes_return_dispatchmaxup");
						GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
					}
					//ギルド解禁
					msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_facilitymaxup");
					if (itemFlag && msgData == null)
					{
						Data = new GuildStatus.T_GuildDialogMsg("mes_return_facilitymaxup");
						GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
					}
				}
            }
            else
            {
                GuildStatusManager.Instance.s_guildNowStatus.gildNowFameValue = nowFame;
            }

            //保存されたアイテムを持たせる
            foreach( QuestTimeData.T_QuestReportItem data3 in t_questReportItem){
                ItemListManager.Instance.AddItem(data3.reportQuestItemId);
			}
            //保存したものをリセットする
            t_questReportResource = new QuestTimeData.T_QuestReportResource(0,0,0,0,0,0,0,0);
            t_questReportItem.Clear();
		}

		/// <summary>
		/// サイドクエストの派遣中リスト
		/// </summary>
		/// <param name="questid">Questid.</param>
		public void SetCurrentSideQuest(int questid){
			// Snapshots the current dispatch party into s_currentSideQuest under questid.
			// s_dispatchParty needs at least four entries, since slots 0 to 3 are read, and an
			// existing record for questid is left unchanged.
			List<int> memberIdlist = new List<int>();
			List<int> dispatchFlaglist = new List<int>();
			List<int> dispatchCharaIdlist = new List<int>();
			List<PartySetting.S_DispatchParty> dispatchList = PartySettingManager.Instance.s_dispatchParty;
			foreach(PartySetting.S_DispatchParty data in dispatchList){
				memberIdlist.Add (data.memberId);
				dispatchFlaglist.Add (data.dispathFlag);
				dispatchCharaIdlist.Add (data.partyCharaId);
			}
			PartySetting.S_CurrentSideQuest currentSideQuestData = new PartySetting.S_CurrentSideQuest (questid,
				memberIdlist [0], dispatchCharaIdlist [0],  dispatchFlaglist [0],
				memberIdlist [1], dispatchCharaIdlist [1],  dispatchFlaglist [1],
				memberIdlist [2], dispatchCharaIdlist [2],  dispatchFlaglist [2],
				memberIdlist [3], dispatchCharaIdlist [3],  dispatchFlaglist [3]);
			if (!PartySettingManager.Instance.s_currentSideQuest.ContainsKey(questid)) {
				PartySettingManager.Instance.s_currentSideQuest.Add( questid, currentSideQuestData );
			}
		}

        /// <summary>
        /// Advances every running side quest by one week. The loop walks a copy of s_sideQuestOrder
        /// because it overwrites entries and DispatchCompletion removes them, which would break
        /// enumeration of the dictionary itself.
        /// </summary>
        public void Advance_SideQuestReport()
		{
			List<KeyValuePair<int, QuestSaveData.S_SideQuestOrder >> s_clearQuest = s_sideQuestOrder.ToList ();
			foreach (KeyValuePair<int, QuestSaveData.S_SideQuestOrder > kvp in s_clearQuest) {
				QuestSaveData.S_SideQuestOrder questOrderData = kvp.Value;
				int weekProgress = questOrderData.sideQuestProgressWeek;
				int weekClear = questOrderData.sideQuestClearWeek;
				// A quest finishes on the call where progress plus one reaches its clear week.
				// With a clear week of 3, the first two calls store progress 1 and 2, and the
				// third call completes it.
				weekCount = weekProgress + 1;
				if (weekCount < weekClear) {
					weekProgress = weekCount;
					questOrderData.sideQuestProgressWeek = weekProgress;
					s_sideQuestOrder [questOrderData.sideQuestId] = questOrderData;
					continue;
				}
				int sideQuestId1 = questOrderData.sideQuestId;
				string showname1 = questOrderData.sideQuestShowName;
				int skillFlag = questOrderData.sideQuestAddSkillFlag;

				// The master row must exist for the id. Reward items with no database Item row are
				// reported as id 0 with an empty icon, so ItemProcessing skips them.
				QuestMasterData.D_SideQuestList d_sideQuest = d_sideQuestList [questOrderData.sideQuestId];
				string icon_image1 = d_sideQuest.sideQuestIconImage1;
				int rewardExp = d_sideQuest.sideQuestRewardExpValue;
				int rewardOre = d_sideQuest.sideQuestRewardOreValue;
				int rewardQuartz = d_sideQuest.sideQuestRewardQuartzValue;
				int rewardStone = d_sideQuest.sideQuestRewardStoneValue;
				int rewardWood = d_sideQuest.sideQuestRewardWoodValue;
				int rewardCloth = d_sideQuest.sideQuestRewardClothValue;
				int rewardGold = d_sideQuest.sideQuestRewardValue;
				int rewardFame = d_sideQuest.sideQuestRewardFameValue;
				int ritem1 = d_sideQuest.sideQuestRewardItem1Id;
				Item itemData = DataBaseHolder_GuildMaster.Instance.GetItem (ritem1);
				string itemIconImage1 = string.Empty;
				int itemId1 = 0;
				if ( itemData != null ) {
					itemIconImage1 = itemData.iconimage;
					itemId1 = d_sideQuest.sideQuestRewardItem1Id;
				}
				int ritem2 = d_sideQuest.sideQuestRewardItem2Id;
				itemData = DataBaseHolder_GuildMaster.Instance.GetItem (ritem2);
				string itemIconImage2 = string.Empty;
				int itemId2 = 0;
				if ( itemData != null ) {
					itemIconImage2 = itemData.iconimage;
					itemId2 = d_sideQuest.sideQuestRewardItem2Id;
				}
				int ritem3 = d_sideQuest.sideQuestRewardItem3Id;
				itemData = DataBaseHolder_GuildMaster.Instance.GetItem (ritem3);
				string itemIconImage3 = string.Empty;
				int itemId3 = 0;
				if ( itemData != null ) {
					itemIconImage3 = itemData.iconimage;
					itemId3 = d_sideQuest.sideQuestRewardItem3Id;
				}

				string addIconImage4 = string.Empty;
				int itemId4 = 0;
				// The bonus item is reported only when the order earned the add-skill flag in
				// SetSideQuestOrder.
				if (questOrderData.sideQuestAddSkillFlag == 1)
				{
					int ritem4 =  d_sideQuest.sideQuestRewardAddItemId;
					itemData = DataBaseHolder_GuildMaster.Instance.GetItem (ritem4);
					if ( itemData != null ) {
						addIconImage4 = itemData.iconimage;
						itemId4 = d_sideQuest.sideQuestRewardAddItemId;
					}
				}
					QuestMasterData.D_SideQuestReport reportData = new QuestMasterData.D_SideQuestReport (
					sideQuestId1, icon_image1, showname1, 
					rewardExp, rewardOre, rewardQuartz, rewardStone, rewardWood, rewardCloth, rewardGold,
					itemId1, itemIconImage1, itemId2, itemIconImage2, itemId3, itemIconImage3, 
					itemId4, addIconImage4, rewardFame, skillFlag);
					// Add throws if an unpaid report for the same side quest is still pending, so
					// ReportScreenDisplay must remove the old one before the quest can complete
					// again.
					d_sideQuestReport.Add( sideQuestId1, reportData );

					this.DispatchCompletion (questOrderData);
			}
		}

		/// <summary>
		/// Ends a dispatch. It removes the order, marks the side quest as not running and cleared,
		/// zeroes the four dispatch flags of its current record, and releases each of the four
		/// members. The set record and the current record must both exist for the id.
		/// </summary>
		void DispatchCompletion(QuestSaveData.S_SideQuestOrder data){
			s_sideQuestOrder.Remove (data.sideQuestId);
			QuestSaveData.S_SideQuestSet sideQuestSetData = s_sideQuestSet [data.sideQuestId];
			sideQuestSetData.sideQuestStateFlag = 0;
			sideQuestSetData.sideQuestClearFlag = 1;
			s_sideQuestSet [data.sideQuestId] = sideQuestSetData;
			PartySetting.S_CurrentSideQuest currentData = PartySettingManager.Instance.s_currentSideQuest [data.sideQuestId];
			currentData.dispath01Flag = 0;
			currentData.dispath02Flag = 0;
			currentData.dispath03Flag = 0;
			currentData.dispath04Flag = 0;
			PartySettingManager.Instance.s_currentSideQuest [data.sideQuestId] = currentData;

			int member01 = currentData.member01Id;
			int member01DispatchId = currentData.dispathCharaId01;
			int member02 = currentData.member02Id;
			int member02DispatchId = currentData.dispathCharaId02;
			int member03 = currentData.member03Id;
			int member03DispatchId = currentData.dispathCharaId03;
			int member04 = currentData.member04Id;
			int member04DispatchId = currentData.dispathCharaId04;
			int setMemberId = 0;
			int setDispatchId = 0;
			int clearSideQuestId = data.sideQuestId;
			QuestTimeData.T_PartyMemberList partyData = null;

			// Each slot, empty or not, is recorded in t_partyMemberList for the later experience
			// payout. memberId and disPathCharaId are then set so that PresetDispatchProcessing
			// releases that member; it does nothing for -1.
			memberId = member01;
			disPathCharaId = member01DispatchId;
			setMemberId = memberId;
			setDispatchId = disPathCharaId;
			partyData = new QuestTimeData.T_PartyMemberList (setMemberId, setDispatchId, clearSideQuestId);
			t_partyMemberList.Add (partyData);
			this.PresetDispatchProcessing ();

			memberId = member02;
			disPathCharaId = member02DispatchId;
			setMemberId = memberId;
			setDispatchId = disPathCharaId;
			partyData = new QuestTimeData.T_PartyMemberList (setMemberId, setDispatchId, clearSideQuestId);
			t_partyMemberList.Add (partyData);
			this.PresetDispatchProcessing ();

			memberId = member03;
			disPathCharaId = member03DispatchId;
			setMemberId = memberId;
			setDispatchId = disPathCharaId;
			partyData = new QuestTimeData.T_PartyMemberList (setMemberId, setDispatchId, clearSideQuestId);
			t_partyMemberList.Add (partyData);
			this.PresetDispatchProcessing ();

			memberId = member04;
			disPathCharaId = member04DispatchId;
			setMemberId = memberId;
			setDispatchId = disPathCharaId;
			partyData = new QuestTimeData.T_PartyMemberList (setMemberId, setDispatchId, clearSideQuestId);
			t_partyMemberList.Add (partyData);
			this.PresetDispatchProcessing ();
		}
		/// <summary>
		/// Releases the member held in memberId and disPathCharaId. It clears the dispatch flag in
		/// every dispatch preset and battle preset (only the first matching slot per preset), marks
		/// the character as not dispatched, and clears the flag on the first matching
		/// dispatch-party and battle-party entries. The character key must exist in
		/// s_memberCharaDic.
		/// </summary>
		void PresetDispatchProcessing() {
			if ( memberId == -1 ) {
				return;
			}
			List<PartySetting.S_DispatchPartyPreset> list3 = PartySettingManager.Instance.s_dispatchPartyPreset;
			for( int c = 0; c < list3.Count; ++c ) {
				if( memberId == list3[c].presetmember01Id){
					list3[c].presetdispath01Flag = 0;
				}else if( memberId == list3[c].presetmember02Id){
					list3[c].presetdispath02Flag = 0;
				}else if( memberId == list3[c].presetmember03Id){
					list3[c].presetdispath03Flag = 0;
				}else if( memberId == list3[c].presetmember04Id){
					list3[c].presetdispath04Flag = 0;
				}
				PartySettingManager.Instance.s_dispatchPartyPreset[c]= list3[c];
			}
			string Key = memberId.ToString() + disPathCharaId.ToString();
			CharaStatus.S_MemberChara data5 = CharaStatusManager.Instance.s_memberCharaDic[Key];
			data5.isDispatch = 0;
			CharaStatusManager.Instance.s_memberCharaDic[Key] = data5;
			// 編集中パーティ
			List<PartySetting.S_DispatchParty> list = PartySettingManager.Instance.s_dispatchParty;
			for( int n = 0; n < list.Count; ++n ) {
				if (memberId == list[n].memberId)
				{
					list[n].dispathFlag = 0;
					PartySettingManager.Instance.s_dispatchParty[n] = list[n];
					break;
				}
			}
			// 出撃中パーティ
			List<PartySetting.S_BattleParty> selectMemberList = PartySettingManager.Instance.s_battleParty;
			for( int l = 0; l < selectMemberList.Count; ++l ) {
				if (memberId == selectMemberList[l].memberId)
				{
					selectMemberList[l].dispathFlag = 0;
					PartySettingManager.Instance.s_battleParty[l]= selectMemberList[l];
					break;
				}
			}
			// 出撃中パーティ
			List<PartySetting.S_BattlePartyPreset> bPartyPreList = PartySettingManager.Instance.s_battlePartyPreset;
			for( int j = 0; j < bPartyPreList.Count; ++j ) {
				if( memberId == bPartyPreList[j].presetmember01Id){
					bPartyPreList[j].presetdispath01Flag = 0;
				}else if( memberId == bPartyPreList[j].presetmember02Id){
					bPartyPreList[j].presetdispath02Flag = 0;
				}else if( memberId == bPartyPreList[j].presetmember03Id){
					bPartyPreList[j].presetdispath03Flag = 0;
				}else if( memberId == bPartyPreList[j].presetmember04Id){
					bPartyPreList[j].presetdispath04Flag = 0;
				}
				PartySettingManager.Instance.s_battlePartyPreset[j] = bPartyPreList[j];
			}
		}
		/// <summary>
		/// Pays out one side-quest report: resources and fame first, then experience for the
		/// members recorded for it, then items. Finally the report is removed so the quest can
		/// report again.
		/// </summary>
		public void ReportScreenDisplay(QuestMasterData.D_SideQuestReport sideQuestReport)
		{
			// 報酬獲得
			this.AdditionOfCompensation(sideQuestReport);
			// 経験値獲得
			this.CharacterExperienceValue(sideQuestReport);
			// アイテム処理
			this.ItemProcessing(sideQuestReport);
            d_sideQuestReport.Remove(sideQuestReport.reportSideQuestOrderId);
        }
        /// <summary>
        /// Each resource is added only when its reward is positive, using the same caps as main
        /// quests: 999999 for money and 999 for the others.
        /// </summary>
        private void AdditionOfCompensation(QuestMasterData.D_SideQuestReport sideQuestReport)
		{
			// 御礼リストの報酬を加算
;			if (sideQuestReport.reportSideQuestOreValue > 0) {
				var addValue = GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"];//報酬に設定した種類を増やします
				int nowValue = addValue.resouceValue;
				nowValue += sideQuestReport.reportSideQuestOreValue;
				if (nowValue > 999) {
					nowValue = 999;
				}
				GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue = nowValue;
			}

			if (sideQuestReport.reportSideQuestQuartzValue > 0) {
				var addValue = GuildStatusManager.Instance.s_guildResourceItem["R_マナ"];//報酬に設定した種類を増やします
				int nowValue = addValue.resouceValue;
				nowValue += sideQuestReport.reportSideQuestQuartzValue;
				if (nowValue > 999) {
					nowValue = 999;
				}
				GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue = nowValue;
			}
			if (sideQuestReport.reportSideQuestStoneValue > 0) {

				var addValue = GuildStatusManager.Instance.s_guildResourceItem["R_石材"];//報酬に設定した種類を増やします
				int nowValue = addValue.resouceValue;
				nowValue += sideQuestReport.reportSideQuestStoneValue;
				if (nowValue > 999) {
					nowValue = 999;
				}
				GuildStatusManager.Instance.s_guildResourceItem["R_石材"].resouceValue = nowValue;
			}
			if (sideQuestReport.reportSideQuestWoodValue > 0) {

				var addValue = GuildStatusManager.Instance.s_guildResourceItem["R_資材"];//報酬に設定した種類を増やします
				int nowValue = addValue.resouceValue;
				nowValue += sideQuestReport.reportSideQuestWoodValue;
				if (nowValue > 999) {
					nowValue = 999;
				}
				GuildStatusManager.Instance.s_guildResourceItem["R_資材"].resouceValue = nowValue;
			}
			if (sideQuestReport.reportSideQuestClothValue > 0) {

				var addValue = GuildStatusManager.Instance.s_guildResourceItem["R_布"];//報酬に設定した種類を増やします
				int nowValue = addValue.resouceValue;
				nowValue += sideQuestReport.reportSideQuestClothValue;
				if (nowValue > 999) {
					nowValue = 999;
				}
				GuildStatusManager.Instance.s_guildResourceItem["R_布"].resouceValue = nowValue;
			}
			if (sideQuestReport.reportSideQuestMoneyValue > 0) {

				var addValue = GuildStatusManager.Instance.s_guildResourceItem["R_金"];//報酬に設定した種類を増やします
				int nowValue = addValue.resouceValue;
				nowValue += sideQuestReport.reportSideQuestMoneyValue;
				if (nowValue > 999999) {
					nowValue = 999999;
				}
				GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue = nowValue;
			}

			// Fame here raises at most one level per report. At 90 of 100 with 30 gained, the
			// level goes up and 20 is kept, even if 20 already meets the new threshold. At the top
			// level (threshold -1) the method returns and the fame is not added.
			if (sideQuestReport.reportSideQuestFameValue > 0){
				// Works on a local copy of the status and stores it back once all changes are
				// made.
				GuildStatus.S_GuildNowStatus nowGuildStatus = GuildStatusManager.Instance.s_guildNowStatus;
				int nowValue = nowGuildStatus.gildNowFameValue;

				int nextValue = nowGuildStatus.gildNextFameValue;
				int addvalue = nowValue + sideQuestReport.reportSideQuestFameValue;
				if ( nextValue == -1 ) {
					return;
				}
				if (nextValue <= addvalue) {
					bool questFlag = false;
					bool increasenumFlag = false;
					int setValue = addvalue - nextValue;
					int levelCount = nowGuildStatus.gildLevel + 1;
					GuildLevel LevelData = DataBaseHolder_GuildMaster.Instance.GetGuildLevel(levelCount);

					nowGuildStatus.gildLevel = levelCount;
					nowGuildStatus.gildNowFameValue = setValue;
					nowGuildStatus.gildNextFameValue = LevelData.famevalue;
					if (nowGuildStatus.gildMaxMemberValue < LevelData.maxhirevalue) {
						questFlag = true;
					}
					nowGuildStatus.gildMaxMemberValue = LevelData.maxhirevalue;
					if(nowGuildStatus.gildSideQuestValue < LevelData.maxsidequestValue){
						increasenumFlag = true;
					}
					nowGuildStatus.gildSideQuestValue = LevelData.maxsidequestValue;
					nowGuildStatus.gildMaxItemValue = LevelData.maxitemvalue;
					if ( nowGuildStatus.gildSetItemFlag ) {
						if ( nowGuildStatus.gildMaxItemValue >= ItemListManager.Instance.s_holdItem.Count) {
							nowGuildStatus.gildSetItemFlag = false;
						}
					}
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame("$VAR_00_プロローグ", GuildStatusManager.Instance.s_guildNowStatus.gildLevel.ToString());
                    //ギルドの昇格メッセージ
                    GuildStatus.T_GuildDialogMsg msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_guildlevelup");
					// As with main quests, follow-up messages are queued only when no level-up
					// message is pending, and each one at most once. The facility message is
					// queued only when a structure row exists for the new level.
					if (msgData == null)
					{
						GuildStatus.T_GuildDialogMsg Data = new GuildStatus.T_GuildDialogMsg("mes_return_guildlevelup");
						GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
						//ギルドメンバーの拡大
						msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_increasemember");
						if (questFlag && msgData == null)
						{
							Data = new GuildStatus.T_GuildDialogMsg("mes_return_increasemember");
							GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
						}
						//ギルド派遣数解禁
						msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_dispatchmaxup");
						if (increasenumFlag && msgData == null)
						{
							Data = new GuildStatus.T_GuildDialogMsg("mes_return_dispatchmaxup");
							GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
						}
						//ギルド解禁
						msgData = GuildStatusManager.Instance.t_guildDialogMsg.Find(x => x.dialogDefineName == "mes_return_facilitymaxup");
						GuildStructureData structureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData().Find(x=>x.gildlevel == levelCount);
						if (structureData != null && msgData == null)
						{
							Data = new GuildStatus.T_GuildDialogMsg("mes_return_facilitymaxup");
							GuildStatusManager.Instance.t_guildDialogMsg.Add(Data);
						}
					}
				}else{
					nowGuildStatus.gildNowFameValue = addvalue;
				}
				GuildStatusManager.Instance.s_guildNowStatus = nowGuildStatus;
			}
		}
		/// <summary>
		/// Grants a report's experience to every member entry recorded for that side quest. Entries
		/// whose character key is missing, or whose nextExpValue is 0 or less, are skipped.
		/// </summary>
		private void CharacterExperienceValue(QuestMasterData.D_SideQuestReport sideQuestReport)
		{
			List<QuestTimeData.T_PartyMemberList> memberList = t_partyMemberList;
			for(int i = 0; i < memberList.Count; i++) {
				if (memberList[i].clearSideQuestId != sideQuestReport.reportSideQuestOrderId) {
					continue;
				}

				int memberIdData = memberList[i].clearMemberId;
				int charaId= memberList[i].clearCharaId;
				string Key = memberIdData.ToString()+charaId.ToString();
				if (!CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(Key))
				{
					continue;
				}

				CharaStatus.S_MemberChara charaData = CharaStatusManager.Instance.s_memberCharaDic[Key];
				int nowExp = charaData.nowExpValue;
				int nextExp = charaData.nextExpValue;
				int addnowExp = nowExp+sideQuestReport.reportSideQuestExpValue;//*** サイドクエスト報酬　経験値 ***
				if (nextExp <= 0) {
					continue;
				}
				if (nextExp <= addnowExp) {
					// Each pass raises one level, rebuilds the stats and skills, and reads the
					// next threshold. A threshold of 0 or less from the experience table stops the
					// loop.
					while (nextExp <= addnowExp) {
						if (nextExp <= 0) {
							break;
						}
						charaData.nowLevel += 1;//レベルアップ
						CharaStatus.D_AddStatusData list = CharaStatusManager.Instance.d_addStatusData[memberList[i].clearCharaId];
						Charactor data = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaId);
						// Stats grow linearly from the ini value at level 1 to the max value at
						// level 50, using integer division. With hp_ini 100 and hp_max 590, level
						// 11 gives 490 * 10 / 49 = 100, so HP is 200; level 50 gives exactly 590.
						int hp = (data.hp_max - data.hp_ini) * (charaData.nowLevel-1);
						int sp = (data.sp_max - data.sp_ini) * (charaData.nowLevel-1);
						int atk = (data.atk_max - data.atk_ini) * (charaData.nowLevel-1);
						int def = (data.def_max - data.def_ini) * (charaData.nowLevel-1);
						int spd = (data.spd_max - data.spd_ini) * (charaData.nowLevel-1);
						hp = hp / 49;
						sp = sp / 49;
						atk = atk / 49;
						def = def / 49;
						spd = spd / 49;
						charaData.nowHpValue = hp + data.hp_ini;
						charaData.nowSpValue = sp + data.sp_ini;
						charaData.nowAtkValue = atk + data.atk_ini;
						charaData.nowDefValue = def + data.def_ini;
						charaData.nowSpdValue = spd + data.spd_ini;

						// The experience row key is growtype followed by the new level's digits,
						// and that row must exist.
						string key = data.growtype;
						string findData = key + charaData.nowLevel.ToString();
						Experience expData = DataBaseHolder_GuildMaster.Instance.GetExperience(findData);
						nextExp = expData.expvalue;
						charaData.nextExpValue = nextExp;

						CharaStatusManager.Instance.s_memberCharaDic[Key] = charaData;
						// Skill ids that the experience row gives for this level: five combat
						// skills, then four adventure skills. A 0 means no change, and the loops
						// below fill it from the skill already equipped in that slot.
						int[] skillIdSet = new int[]{ expData.combatskill1, expData.combatskill2, expData.combatskill3,
							expData.combatskill4, expData.combatskill5, expData.adventurerskill1, 
							expData.adventurerskill2, expData.adventurerskill3, expData.adventurerskill4};
						string CombatAdvkey = memberIdData.ToString () + charaId.ToString ();
						CharaStatus.S_EquipCombatSkill comData = CharaStatusManager.Instance.s_equipCombatSkill [CombatAdvkey];
						CharaStatus.S_EquipAdventureSkill advData = CharaStatusManager.Instance.s_equipAdvSkill [CombatAdvkey];
						int count = 0;
						// This loop also copies each equipped combat skill level into the shared
						// level fields, so the levels are kept while the ids may change.
						for (count = 0; count < 5; count++) {
							if (skillIdSet [count] == 0) {
								if (count == 0) {
									skillIdSet [count] = comData.combatSkillId1;
								}
								if (count == 1) {
									skillIdSet [count] = comData.combatSkillId2;
								}
								if (count == 2) {
									skillIdSet [count] = comData.combatSkillId3;
								}
								if (count == 3) {
									skillIdSet [count] = comData.combatSkillId4;
								}
								if (count == 4) {
									skillIdSet [count] = comData.combatSkillId5;
								}
							}
							if (count == 0) {
								combatSkillIdLevel1 = comData.combatSkillLevel1;
							}
							if (count == 1) {
								combatSkillIdLevel2 = comData.combatSkillLevel2;
							}
							if (count == 2) {
								combatSkillIdLevel3 = comData.combatSkillLevel3;
							}
							if (count == 3) {
								combatSkillIdLevel4 = comData.combatSkillLevel4;
							}
							if (count == 4) {
								combatSkillIdLevel5 = comData.combatSkillLevel5;
							}
						}
						CharaStatus.S_EquipCombatSkill comSetData = new CharaStatus.S_EquipCombatSkill (memberIdData, charaId, 
							skillIdSet[0],combatSkillIdLevel1,skillIdSet[1],combatSkillIdLevel2,skillIdSet[2],combatSkillIdLevel3,skillIdSet[3],combatSkillIdLevel4,skillIdSet[4],combatSkillIdLevel5);
						CharaStatusManager.Instance.s_equipCombatSkill [CombatAdvkey] = comSetData;

						// count carries on from 5, so this loop covers the four adventure slots, 5
						// to 8.
						for (; count < 9; count++) {
							if (skillIdSet [count] == 0) {
								if (count == 5) {
									skillIdSet [count] = advData.adventureSkillId1;
								}

								if (count == 6) {
									skillIdSet [count] = advData.adventureSkillId2;
								}

								if (count == 7) {
									skillIdSet [count] = advData.adventureSkillId3;
								}

								if (count == 8) {
									skillIdSet [count] = advData.adventureSkillId4;
								}
							}
						}
						CharaStatus.S_EquipAdventureSkill advSetData = new CharaStatus.S_EquipAdventureSkill(memberIdData,charaId,skillIdSet[5],skillIdSet[6],skillIdSet[7],skillIdSet[8]);
						CharaStatusManager.Instance.s_equipAdvSkill[CombatAdvkey] = advSetData;

					}
					// After level-ups the full summed experience is kept, except at level 50.
					if ( charaData.nowLevel != 50 ) {
						charaData.nowExpValue = addnowExp;
					}
				} else {
					charaData.nowExpValue = addnowExp;
					CharaStatusManager.Instance.s_memberCharaDic[Key] = charaData;
				}
			}
		}

		/// <summary>
		/// Adds each of the four reported items whose id is non-zero, with the bonus item last.
		/// </summary>
		private void ItemProcessing(QuestMasterData.D_SideQuestReport sideQuestReport)
		{
			int[] itemId = new int[]{ sideQuestReport.reportSideQuestItem1Id,sideQuestReport.reportSideQuestItem2Id,sideQuestReport.reportSideQuestItem3Id,sideQuestReport.reportSideQuestAddItemId };
			for (int i = 0; i < itemId.Length; i++) {
				if (itemId [i] != 0) {
					ItemListManager.Instance.AddItem (itemId[i]);
				}
			}
		}

		/// <summary>
		/// Converts a database Quest into a d_questList row once per id; later calls with the same
		/// id do nothing. All four icon categories must exist in the database.
		/// </summary>
		public void SetQuestList(Quest data){
			if (d_questList.ContainsKey( data.id )) {
				return;
			}
			int questId = data.id;
			string questIcon = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(data.icon_quest).iconimage;
			string floorIcon = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(data.icon_questfloor).iconimage;
			string goalIcon = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(data.icon_goal).iconimage;
			string rewardIcon = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(data.reward_icon).iconimage;
			bool achieveItemFlag = false;
			// An achieveitemvalue of 1 becomes true; any other value becomes false.
			if (data.achieveitemvalue == 1) {
				achieveItemFlag = true;
			}
			QuestMasterData.D_QuestList questData = new QuestMasterData.D_QuestList (
				questId, data.definename, questIcon, data.showname, data.questmode,
				floorIcon, data.stratum_floor, data.floortext, goalIcon, data.reward_money, rewardIcon,
				data.achievegoalview, data.quest_text, data.rewardlevel, data.orderscript, data.reportscript,
				data.achievebattleset, data.achievebattlevalue, data.achievemonsterset, data.achievemonstervalue,
				data.achievedungeonset, data.achievedungeonvalue, data.achieveitemset, achieveItemFlag,
				data.achieveplaceset, data.achieveplacevalue, data.lowitemno, data.lowitemvalue,
				data.reward_expvalue, data.reward_ore, data.reward_quartz, data.reward_stone, data.reward_wood, data.reward_cloth,
				data.reward_item1, data.reward_item2, data.reward_item3, data.reward_famevalue, data.achieveaction,
				data.requireflag, data.requireflagvalue);
			d_questList.Add( questId , questData);
		}

		/// <summary>
		/// Converts a database SideQuest into a d_sideQuestList row once per id. A missing icon
		/// category or skill leaves the matching icon as an empty string.
		/// </summary>
		public void SetSideQuestList( SideQuest data ){
			if (d_sideQuestList.ContainsKey( data.id )) {
				return;
			}
			int id = data.id;
			string questIcon = string.Empty;
			var questCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(data.icon_sidequest);
			if ( questCategory != null ) {
				questIcon = questCategory.iconimage;
			}
			string rewardIcon = string.Empty;
			var rewardCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(data.reward_icon);
			if ( rewardCategory != null ) {
				rewardIcon = rewardCategory.iconimage;
			}
			string skill1Icon = string.Empty;
			var skill1 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.require_skill1);
			if ( skill1 != null ) {
				skill1Icon = skill1.icon_image_small;
			}
			string skill2Icon = string.Empty;
			var skill2 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.require_skill2);
			if ( skill2 != null ) {
				skill2Icon = skill2.icon_image_small;
			}
			string skill3Icon = string.Empty;
			var skill3 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.require_skill3);
			if ( skill3 != null ) {
				skill3Icon = skill3.icon_image_small;
			}
			QuestMasterData.D_SideQuestList sideQuestData = new QuestMasterData.D_SideQuestList (
				id, data.definename, questIcon, data.showname, rewardIcon, data.reward_money, data.questweek,
				data.require_skill1, skill1Icon, data.level_skill1,
				data.require_skill2, skill2Icon, data.level_skill2,
				data.require_skill3, skill3Icon, data.level_skill3,
				data.quest_text, data.orderscript, data.reportscript, data.reorderflag,
				data.requireflag, data.requireflagvalue, data.minmember, data.maxmember, data.nowgild_level,
				data.add_skill1, data.add_level1, data.add_skill2, data.add_level2, data.add_skill3, data.add_level3,
				data.reward_expvalue, data.reward_ore, data.reward_quartz, data.reward_stone, data.reward_wood, data.reward_cloth,
				data.reward_item1, data.reward_item2, data.reward_item3, data.add_reward_item, data.reward_famevalue);
			d_sideQuestList.Add( id , sideQuestData );
		}

		/// <summary>
		/// Makes side quests available. For every group-5 in-game variable, each side quest whose
		/// required variable name and value match gets an S_SideQuestSet entry. A new entry takes
		/// the next sideQuestValue (1 when none exist) and starts with clear flag 1 only if the
		/// guild level is above the quest's guild level value.
		/// </summary>
		public void SetSideQuestSet(){
			List<GuildStatus.D_VariableValue> variableList = GuildStatusManager.Instance.d_variableValue;
			foreach (GuildStatus.D_VariableValue data in variableList) {
				if (data.variablegroup != 5) {
					continue;
				}
				string vaiableName = data.variablename;
				int vaiableValue = data.variablevalue;
			List<KeyValuePair<int, QuestMasterData.D_SideQuestList>> searchSideQuestList = d_sideQuestList.ToList();
			foreach (KeyValuePair<int, QuestMasterData.D_SideQuestList> kvp in searchSideQuestList) {
					QuestMasterData.D_SideQuestList questData =  kvp.Value;
					if ( vaiableName != questData.sideQuestRequireVar ) {
						continue;
					}
					if ( vaiableValue != questData.sideQuestRequireVarValue ) {
						continue;
					}
					// An existing entry is updated at most once: its level flag turns 1 when the
					// guild level exceeds the quest's value, and later calls skip entries whose
					// level flag is non-zero.
					if (s_sideQuestSet.ContainsKey(questData.sideQuestId) ) {
						QuestSaveData.S_SideQuestSet setData = s_sideQuestSet[questData.sideQuestId];
						if ( setData.sideQuestLevelFlag != 0 ) {
							continue;
						}
						int GildLevelValue = questData.sideQuestGildLevelValue;
						GuildStatus.S_GuildNowStatus gildData = GuildStatusManager.Instance.s_guildNowStatus;
						if ( gildData.gildLevel > GildLevelValue ) {
							s_sideQuestSet[questData.sideQuestId].sideQuestLevelFlag = 1;
						}
					} else {
						int questSetId = 1;
						if ( s_sideQuestSet.Count != 0 ) {
							questSetId = s_sideQuestSet.Max(x=>x.Value.sideQuestValue);
							questSetId++;
						}
						int sideQuestId = questData.sideQuestId;
						int sideQuestStateFlag = 0;
						int Flag = 0;
						int GildLevelValue = questData.sideQuestGildLevelValue;
						GuildStatus.S_GuildNowStatus gildData = GuildStatusManager.Instance.s_guildNowStatus;
						int sideQuestClearFlag = 0;
						if ( gildData.gildLevel > GildLevelValue ) {
							sideQuestClearFlag = 1;
						}
						QuestSaveData.S_SideQuestSet setData = new QuestSaveData.S_SideQuestSet(questSetId, sideQuestId, sideQuestStateFlag, Flag, sideQuestClearFlag);
						s_sideQuestSet.Add (sideQuestId, setData);
					}
				}
			}
		}
		/// <summary>
		/// Starts a side quest with the current dispatch party. The set row and master row must
		/// exist, and the id must not already be ordered, since Dictionary.Add throws on a
		/// duplicate.
		/// </summary>
		public void SetSideQuestOrder(int _sideQuestId){
			QuestSaveData.S_SideQuestSet data2 = s_sideQuestSet [_sideQuestId];
			QuestMasterData.D_SideQuestList data = d_sideQuestList [_sideQuestId];
			int sideQuestAddSkill1Id = data.sideQuestAddSkill1Id;
			int sideQuestAddLevel1Value = data.sideQuestAddLevel1Value;
			int sideQuestAddSkill2Id = data.sideQuestAddSkill2Id;
			int sideQuestAddLevel2Value = data.sideQuestAddLevel2Value;
			int sideQuestAddSkill3Id = data.sideQuestAddSkill3Id;
			int sideQuestAddLevel3Value = data.sideQuestAddLevel3Value;
			int sideQuestAddFlag = 0;
			PartySetting.S_DispatchSkill skillData1 = null;
			PartySetting.S_DispatchSkill skillData2 = null;
			PartySetting.S_DispatchSkill skillData3 = null;

			// The bonus flag becomes 1 only if all three add skills exist in s_dispatchSkill with
			// values at or above the required levels. For example, required levels 2, 1, 3 against
			// values 2, 4, 3 pass, while any missing skill or lower value leaves the flag at 0.
			if (PartySettingManager.Instance.s_dispatchSkill.ContainsKey (sideQuestAddSkill1Id)) {
				skillData1 = PartySettingManager.Instance.s_dispatchSkill [sideQuestAddSkill1Id];
				int dispatchSkillValue = skillData1.dispatchSkillValue;
				if (sideQuestAddLevel1Value <= skillData1.dispatchSkillValue) {
					if (PartySettingManager.Instance.s_dispatchSkill.ContainsKey (sideQuestAddSkill2Id)) {
						skillData2 = PartySettingManager.Instance.s_dispatchSkill [sideQuestAddSkill2Id];
						if (sideQuestAddLevel2Value <= skillData2.dispatchSkillValue) {
							if (PartySettingManager.Instance.s_dispatchSkill.ContainsKey (sideQuestAddSkill3Id)) {
								skillData3 = PartySettingManager.Instance.s_dispatchSkill [sideQuestAddSkill3Id];
								if (sideQuestAddLevel3Value <= skillData3.dispatchSkillValue) {
									sideQuestAddFlag = 1;
								}
							}
						}
	               }
	            }
            }

            Dictionary<int,QuestSaveData.S_SideQuestOrder> ListData = s_sideQuestOrder;
			// The order id is the count plus one, so the first order gets 1.
			int setOrder = 1;
            if (ListData.Count != 0)
            {
				setOrder = ListData.Count + 1;
            }

			int sideQuestOrderId = setOrder;
			int sideQuestId = data2.sideQuestId;
			string sideQuestName = data.sideQuestShowName;
			int sideQuestWeek = data.sideQuestWeekValue;
			// Progress starts at week 0, and Advance_SideQuestReport adds one per call.
			int recordWeekCount = 0;
			QuestSaveData.S_SideQuestOrder setData = new QuestSaveData.S_SideQuestOrder (sideQuestOrderId, sideQuestId, sideQuestName, sideQuestWeek, recordWeekCount, sideQuestAddFlag);
			s_sideQuestOrder.Add (sideQuestId, setData);
			List<int> memberIdBef = new List<int>();
			List<int> idBef = new List<int>();
			// Reads the first four dispatch-party entries and expects them to carry partyId 1 to 4
			// in that order, because the k-th matched entry is read at list index k-1. Each filled
			// slot is marked dispatched and rebuilt with the flag set, while empty slots keep -1
			// as their character id.
			for (int i = 0; i < 4; i++) {
				PartySetting.S_DispatchParty bPartyData = PartySettingManager.Instance.s_dispatchParty [i];
				if (bPartyData.partyId == 1) {
					memberIdBef.Add (bPartyData.memberId);
					idBef.Add (-1);
					if (memberIdBef [0] != -1) {
						idBef [0] = bPartyData.partyCharaId;
						dispathFlag = 1;
						DispatchProcessing (_sideQuestId, bPartyData.partyId,idBef[0],memberIdBef[0]);
						PartySetting.S_DispatchParty partyData = new PartySetting.S_DispatchParty(i,memberIdBef[0],idBef[0],dispathFlag);
						PartySettingManager.Instance.s_dispatchParty[i] = partyData;
					}
				}else if (bPartyData.partyId == 2) {
					memberIdBef.Add (bPartyData.memberId);
					idBef.Add (-1);
					if (memberIdBef [1] != -1) {
						idBef [1] = bPartyData.partyCharaId;
						dispathFlag = 1;
						DispatchProcessing (_sideQuestId,bPartyData.partyId, idBef [1],memberIdBef[1]);
						PartySetting.S_DispatchParty partyData = new PartySetting.S_DispatchParty(i,memberIdBef[1],idBef[1],dispathFlag);
						PartySettingManager.Instance.s_dispatchParty[i] = partyData;
					}
				}else if (bPartyData.partyId == 3) {
					memberIdBef.Add (bPartyData.memberId);
					idBef.Add (-1);
					if (memberIdBef [2] != -1) {
						idBef [2] = bPartyData.partyCharaId;
						dispathFlag = 1;
						DispatchProcessing (_sideQuestId, bPartyData.partyId,idBef [2],memberIdBef[2]);
						PartySetting.S_DispatchParty partyData = new PartySetting.S_DispatchParty(i,memberIdBef[2],idBef[2],dispathFlag);
						PartySettingManager.Instance.s_dispatchParty[i] = partyData;
					}
				}else if (bPartyData.partyId == 4) {
					memberIdBef.Add (bPartyData.memberId);
					idBef.Add (-1);
					if (memberIdBef [3] != -1) {
						idBef [3] = bPartyData.partyCharaId;
						dispathFlag = 1;
						DispatchProcessing (_sideQuestId, bPartyData.partyId,idBef [3],memberIdBef[3]);
						PartySetting.S_DispatchParty partyData = new PartySetting.S_DispatchParty(i,memberIdBef[3],idBef[3],dispathFlag);
						PartySettingManager.Instance.s_dispatchParty[i] = partyData;
					}
				}
			}
			// Records the four member ids and character ids, with -1 for empty slots, as the side
			// quest's current party.
			Register_CurrentSideQuest (sideQuestId, idBef, memberIdBef);
		}

		/// <summary>
		/// Marks one member as dispatched: the character record, the first matching slot of each
		/// dispatch preset and battle preset, and every battle-party entry with that member id. The
		/// member key must exist in s_memberCharaDic.
		/// </summary>
		void DispatchProcessing(int _sideQuestId, int _partyId, int _dispathCharaId, int _memberId){
			string Key = _memberId.ToString () + _dispathCharaId.ToString ();
			CharaStatus.S_MemberChara data5 = CharaStatusManager.Instance.s_memberCharaDic [Key];
			data5.isDispatch = 1;
			CharaStatusManager.Instance.s_memberCharaDic [Key] = data5;
			// 候補パーティ
			List<PartySetting.S_DispatchPartyPreset> list3 = PartySettingManager.Instance.s_dispatchPartyPreset;
			for( int c = 0; c < list3.Count; ++c ) {
				if( list3[c].presetmember01Id == _memberId){
					list3[c].presetdispath01Flag = 1;
				}else if( list3[c].presetmember02Id == _memberId){
					list3[c].presetdispath02Flag = 1;
				}else if( list3[c].presetmember03Id == _memberId){
					list3[c].presetdispath03Flag = 1;
				}else if( list3[c].presetmember04Id == _memberId){
					list3[c].presetdispath04Flag = 1;
				}
				PartySettingManager.Instance.s_dispatchPartyPreset[c] = list3[c];
			}
			// 出撃中パーティ
			List<PartySetting.S_BattleParty> selectMemberList = PartySettingManager.Instance.s_battleParty;
			for( int l = 0; l < selectMemberList.Count; ++l ) {
				if (selectMemberList[l].memberId == _memberId)
				{
					selectMemberList[l].dispathFlag = 1;
				}
				PartySettingManager.Instance.s_battleParty[l] = selectMemberList[l];
			}
			// 出撃中パーティ
			List<PartySetting.S_BattlePartyPreset> bPartyPreList = PartySettingManager.Instance.s_battlePartyPreset;
			for( int j = 0; j < bPartyPreList.Count; ++j ) {
				if( bPartyPreList[j].presetmember01Id == _memberId){
					bPartyPreList[j].presetdispath01Flag = 1;
				}else if( bPartyPreList[j].presetmember02Id == _memberId){
					bPartyPreList[j].presetdispath02Flag = 1;
				}else if( bPartyPreList[j].presetmember03Id == _memberId){
					bPartyPreList[j].presetdispath03Flag = 1;
				}else if( bPartyPreList[j].presetmember04Id == _memberId){
					bPartyPreList[j].presetdispath04Flag = 1;
				}
				PartySettingManager.Instance.s_battlePartyPreset[j] = bPartyPreList[j];
			}
		}
		/// <summary>
		/// Stores the side quest's four members and character ids with all four dispatch flags set
		/// to 1, replacing any existing record. Both lists need at least four entries.
		/// </summary>
		public void Register_CurrentSideQuest (int _sideQuestId, List<int> _dispathCharaId,List<int> _memberId){
			int dispatchCharaId = _dispathCharaId [0];
			int memberId = _memberId [0];
			int dispathFlag1 = 1;
			int dispatchCharaId2 = _dispathCharaId [1];
			int memberId2 = _memberId [1];
			int dispathFlag2 = 1;
			int dispatchCharaId3 = _dispathCharaId [2];
			int memberId3 = _memberId [2];
			int dispathFlag3 = 1;
			int dispatchCharaId4 = _dispathCharaId [3];
			int memberId4 = _memberId [3];
			int dispathFlag4 = 1;
			if (PartySettingManager.Instance.s_currentSideQuest.ContainsKey (_sideQuestId)) {
				PartySetting.S_CurrentSideQuest currentSideQuest = new PartySetting.S_CurrentSideQuest (_sideQuestId, memberId,
					                                                 dispatchCharaId, dispathFlag1, memberId2, dispatchCharaId2, dispathFlag2, memberId3, dispatchCharaId3, dispathFlag3, memberId4, dispatchCharaId4, dispathFlag4);
				PartySettingManager.Instance.s_currentSideQuest [_sideQuestId] = currentSideQuest;
			} else {
				PartySetting.S_CurrentSideQuest currentSideQuest = new PartySetting.S_CurrentSideQuest (_sideQuestId, memberId,
					                                                 dispatchCharaId, dispathFlag1, memberId2, dispatchCharaId2, dispathFlag2, memberId3, dispatchCharaId3, dispathFlag3, memberId4, dispatchCharaId4, dispathFlag4);

				PartySettingManager.Instance.s_currentSideQuest.Add (_sideQuestId,currentSideQuest);
			}
		}
	}
}
