/*
 * Holds the game's party setup state in one lazily created shared instance: battle and dispatch
 * parties, their presets, a battle party save list, battle and dispatch skill tables, side quest
 * data and a voice table. The constructor and ClearList both seed four battle parties, four
 * dispatch parties and their presets, numbered 1 to 4, with every other slot set to -1.
 * PartySettingSaveList captures the manager's current collections, and ResetSaveList puts such a
 * set back. SetVariableFlag copies skill counts into in-game flags held by GlobalManager, and
 * SetPartySettingVoice rebuilds the voice table from CharaStatusManager's member list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace GuildMaster
{
    public class PartySettingManager
    {
        /// <summary>
        /// Number of entries seeded into each party and preset list. Party ids run from 1 to
        /// ListCount, so 4 gives ids 1, 2, 3 and 4.
        /// </summary>
        private readonly int ListCount = 4;
        
        /// <summary>
        /// Backing field for Instance. It stays null until Instance is first read.
        /// </summary>
        private static PartySettingManager instance = null;

        public static PartySettingManager Instance
        {
            get
            {
                // The first read creates the manager, which runs the constructor and seeds the
                // four default parties. Later reads return that same object. The constructor is
                // public, so an object made with new elsewhere is a separate manager that Instance
                // never returns.
                if (instance == null)
                {
                    instance = new PartySettingManager();
                }
                return instance;
            }
        }
        
        //Listに設定するパーティデータ
        public List<PartySetting.S_BattleParty> s_battleParty { get; private set; }
        /// <summary>バトルのパーティプリセットデータ</summary>
        public List<PartySetting.S_BattlePartyPreset> s_battlePartyPreset { get; private set; }   
        //途中退出用保存
        public List<PartySetting.S_BattlePartySave> s_battlePartySave { get; private set; }
        /// <summary>依頼用名誉スキルデータ</summary>
        public Dictionary<int, PartySetting.S_DispatchSkill> s_dispatchSkill { get; private set; }
        /// <summary>バトル用名誉スキルデータ</summary>
        public Dictionary<int, PartySetting.S_BattleSkill> s_battleSkill { get; private set; }        
        /// <summary>依頼のパーティデータ</summary>
        public List<PartySetting.S_DispatchParty> s_dispatchParty { get; private set; }
        /// <summary>依頼のパーティプリセットデータ</summary>
        public List<PartySetting.S_DispatchPartyPreset> s_dispatchPartyPreset { get; private set; }
        /// <summary>サイドクエスト用データ</summary>
        public Dictionary<int, PartySetting.S_CurrentSideQuest> s_currentSideQuest { get; private set; }
        /// <summary>ボイス用データ</summary>
        public Dictionary<string, PartySetting.T_PartyVoice> t_partyVoice { get; private set; }
        
        /// <summary>
        /// Starts all nine collections empty, then seeds only the party and preset lists. The
        /// skill, save, side quest and voice collections stay empty until other code or
        /// ResetSaveList fills them.
        /// </summary>
        public PartySettingManager()
        {   
            s_battleParty = new List<PartySetting.S_BattleParty>();
            s_battlePartyPreset = new List<PartySetting.S_BattlePartyPreset>();
            s_battlePartySave = new List<PartySetting.S_BattlePartySave>();
            s_dispatchSkill = new Dictionary<int, PartySetting.S_DispatchSkill>();
            s_battleSkill = new Dictionary<int, PartySetting.S_BattleSkill>();
            s_dispatchParty = new List<PartySetting.S_DispatchParty>();
            s_dispatchPartyPreset = new List<PartySetting.S_DispatchPartyPreset>();
            s_currentSideQuest = new Dictionary<int, PartySetting.S_CurrentSideQuest>();
            t_partyVoice = new Dictionary<string, PartySetting.T_PartyVoice>();
            
            // Each pass adds one entry to each of the four party and preset lists, so every list
            // ends with ListCount entries in id order: index 0 holds party 1 and index 3 holds
            // party 4.
            for (int listNumber = 0; listNumber < ListCount; listNumber++)
            {
                int partyNum = listNumber + 1;
                // A battle party takes its id, then -1 for member, character, speed value and
                // flag.
                PartySetting.S_BattleParty battleParty = new PartySetting.S_BattleParty(partyNum, -1, -1, -1, -1);
                s_battleParty.Add(battleParty);
                // Dispatch parties have no speed slot, so only three -1 values follow the id.
                PartySetting.S_DispatchParty dispatchParty = new PartySetting.S_DispatchParty(partyNum, -1, -1, -1);
                s_dispatchParty.Add(dispatchParty);
                // A preset takes its id, then four groups of member, character and flag, twelve -1
                // values in all. The local shares the property's name, so this. is needed to reach
                // the list.
                PartySetting.S_DispatchPartyPreset s_dispatchPartyPreset = new PartySetting.S_DispatchPartyPreset(partyNum, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
                this.s_dispatchPartyPreset.Add(s_dispatchPartyPreset);
                PartySetting.S_BattlePartyPreset s_battlePartyPreset = new PartySetting.S_BattlePartyPreset(partyNum, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
                this.s_battlePartyPreset.Add(s_battlePartyPreset);
            }
        }
        
        
        /// <summary>
        /// Returns all nine collections, the voice table included, to the state the constructor
        /// leaves. It clears and refills the existing objects rather than making new ones. Any
        /// PartySettingSaveList that still holds these same objects is therefore emptied and
        /// reseeded as well.
        /// </summary>
        public void ClearList()
        {
            s_battleParty.Clear();
            s_battlePartyPreset.Clear();
            s_battlePartySave.Clear();
            s_dispatchSkill.Clear();
            s_battleSkill.Clear();
            s_dispatchParty.Clear();
            s_dispatchPartyPreset.Clear();
            s_currentSideQuest.Clear();
            t_partyVoice.Clear();
            
            // Same seeding loop as the constructor, so after a clear the party and preset lists
            // again hold four entries numbered 1 to 4, with -1 in every other slot.
            for (int listNumber = 0; listNumber < ListCount; listNumber++)
            {
                int partyNum = listNumber + 1;
                PartySetting.S_BattleParty battleParty = new PartySetting.S_BattleParty(partyNum, -1, -1, -1, -1);
                s_battleParty.Add(battleParty);
                PartySetting.S_DispatchParty dispatchParty = new PartySetting.S_DispatchParty(partyNum, -1, -1, -1);
                s_dispatchParty.Add(dispatchParty);
                PartySetting.S_DispatchPartyPreset s_dispatchPartyPreset = new PartySetting.S_DispatchPartyPreset(partyNum, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
                this.s_dispatchPartyPreset.Add(s_dispatchPartyPreset);
                PartySetting.S_BattlePartyPreset s_battlePartyPreset = new PartySetting.S_BattlePartyPreset(partyNum, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
                this.s_battlePartyPreset.Add(s_battlePartyPreset);
            }
            
        }
        
        /// <summary>
        /// Swaps in the eight collections held by the given save list. The objects are taken as
        /// they are, not copied, so the manager and the save list then share them. A null or short
        /// list is kept as given, and nothing here re-adds the four default entries. The voice
        /// table is not part of a save list and keeps its current content.
        /// </summary>
        public void ResetSaveList(PartySettingSaveList partySettingSaveList)
        {
            // Each line replaces the manager's reference. The objects held before are no longer
            // reachable through the manager but stay alive in any save list that still refers to
            // them.
            s_battleParty = partySettingSaveList.s_battleParty;
            s_battlePartyPreset = partySettingSaveList.s_battlePartyPreset;
            s_battlePartySave = partySettingSaveList.s_battlePartySave;
            s_dispatchSkill = partySettingSaveList.s_dispatchSkill;
            s_battleSkill = partySettingSaveList.s_battleSkill;
            s_dispatchParty = partySettingSaveList.s_dispatchParty;
            s_dispatchPartyPreset = partySettingSaveList.s_dispatchPartyPreset;
            s_currentSideQuest = partySettingSaveList.s_currentSideQuest;
        }
        
        /// <summary>
        /// Writes the counts of battle skills 1 to 15 into the in-game flags flg_advskill_01 to
        /// flg_advskill_15 as decimal strings. A skill missing from s_battleSkill counts as 0. Only
        /// flag names that GlobalManager already lists are passed to UpdateIngame, and skill ids
        /// outside 1 to 15 are ignored.
        /// </summary>
        public void SetVariableFlag()
        {
            // The flag list is read once, before any update, and only its keys are used, to decide
            // which names get written.
            Dictionary<string, string> nowFlgData = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            GlobalManager globalManager = SingletonMonoBehaviour<GlobalManager>.Instance;
            // This is the same dictionary object as s_battleSkill, so the ContainsKey checks below
            // and the reads through nowBattleSkill agree.
            Dictionary<int, PartySetting.S_BattleSkill> nowBattleSkill = s_battleSkill;
            // Every count starts at 0, and that 0 is the value written for a skill id with no
            // entry.
            int skill_01 = 0;
            int skill_02 = 0;
            int skill_03 = 0;
            int skill_04 = 0;
            int skill_05 = 0;
            int skill_06 = 0;
            int skill_07 = 0;
            int skill_08 = 0;
            int skill_09 = 0;
            int skill_10 = 0;
            int skill_11 = 0;
            int skill_12 = 0;
            int skill_13 = 0;
            int skill_14 = 0;
            int skill_15 = 0;

            // Example: if s_battleSkill maps 3 to an entry with battleSkillCount 2 and has no key
            // 4, skill_03 becomes 2 and skill_04 stays 0. When both flags exist, flg_advskill_03
            // is then set to "2" and flg_advskill_04 to "0".
            if (s_battleSkill.ContainsKey(1))
            {
                skill_01 = nowBattleSkill[1].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(2))
            {
                skill_02 = nowBattleSkill[2].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(3))
            {
                skill_03 = nowBattleSkill[3].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(4))
            {
                skill_04 = nowBattleSkill[4].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(5))
            {
                skill_05 = nowBattleSkill[5].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(6))
            {
                skill_06 = nowBattleSkill[6].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(7))
            {
                skill_07 = nowBattleSkill[7].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(8))
            {
                skill_08 = nowBattleSkill[8].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(9))
            {
                skill_09 = nowBattleSkill[9].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(10))
            {
                skill_10 = nowBattleSkill[10].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(11))
            {
                skill_11 = nowBattleSkill[11].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(12))
            {
                skill_12 = nowBattleSkill[12].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(13))
            {
                skill_13 = nowBattleSkill[13].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(14))
            {
                skill_14 = nowBattleSkill[14].battleSkillCount;
            }
            if (s_battleSkill.ContainsKey(15))
            {
                skill_15 = nowBattleSkill[15].battleSkillCount;
            }
            // Each write has its own guard, so one absent flag does not stop the others. The
            // two-digit suffix pairs flag NN with skill id NN.
            if (nowFlgData.ContainsKey("flg_advskill_01"))
            {
                globalManager.UpdateIngame("flg_advskill_01", skill_01.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_02"))
            {
                globalManager.UpdateIngame("flg_advskill_02", skill_02.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_03"))
            {
                globalManager.UpdateIngame("flg_advskill_03", skill_03.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_04"))
            {
                globalManager.UpdateIngame("flg_advskill_04", skill_04.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_05"))
            {
                globalManager.UpdateIngame("flg_advskill_05", skill_05.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_06"))
            {
                globalManager.UpdateIngame("flg_advskill_06", skill_06.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_07"))
            {
                globalManager.UpdateIngame("flg_advskill_07", skill_07.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_08"))
            {
                globalManager.UpdateIngame("flg_advskill_08", skill_08.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_09"))
            {
                globalManager.UpdateIngame("flg_advskill_09", skill_09.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_10"))
            {
                globalManager.UpdateIngame("flg_advskill_10", skill_10.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_11"))
            {
                globalManager.UpdateIngame("flg_advskill_11", skill_11.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_12"))
            {
                globalManager.UpdateIngame("flg_advskill_12", skill_12.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_13"))
            {
                globalManager.UpdateIngame("flg_advskill_13", skill_13.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_14"))
            {
                globalManager.UpdateIngame("flg_advskill_14", skill_14.ToString());
            }
            if (nowFlgData.ContainsKey("flg_advskill_15"))
            {
                globalManager.UpdateIngame("flg_advskill_15", skill_15.ToString());
            }
        }
        
        /// <summary>
        /// Rebuilds t_partyVoice from scratch, with one entry for each member that is neither
        /// dispatched nor dismissed. Each entry holds the vo_selectparty and vo_breakparty values
        /// from that member's image group. Clearing first means members who are now dispatched or
        /// dismissed drop out of the table.
        /// </summary>
        public void SetPartySettingVoice()
        {
            t_partyVoice.Clear();
            
            Dictionary<string, CharaStatus.S_MemberChara> memberCharaDic = CharaStatusManager.Instance.s_memberCharaDic;

            foreach (var charaData in memberCharaDic)
            {
                // Only a value of exactly 1 in either flag excludes the member; any other value,
                // such as 0, keeps it.
                if (charaData.Value.isDispatch == 1 || charaData.Value.dismissFlag == 1)
                {
                    continue;
                }
                // The member's character id selects its hire data, whose hireImageGroup then
                // selects the image group that carries the voice names. Neither lookup checks
                // first whether the entry exists.
                CharaStatus.D_HireCharaData s_dataCharaData = CharaStatusManager.Instance.d_hireCharaData[charaData.Value.memberCharaId];
                ImageGroup imageGroup = DataBaseHolder_GuildMaster.Instance.GetImageGroup(s_dataCharaData.hireImageGroup);

                string partySetVoice = imageGroup.vo_selectparty;
                string partyOffVoice = imageGroup.vo_breakparty;
                int partyMemberId = charaData.Value.memberId;
                int partyCharaId = charaData.Value.memberCharaId;

                // The key joins the two ids as text with no separator, so member 3 with character
                // 15 gives "315". Add throws if that key is already in the table, so each member
                // and character pair must give a distinct string.
                string key = partyMemberId.ToString() + partyCharaId.ToString();
                
                PartySetting.T_PartyVoice tPartyVoice = new PartySetting.T_PartyVoice(partySetVoice,partyOffVoice,partyMemberId,partyCharaId);
                t_partyVoice.Add(key,tPartyVoice);
            }
            
            
        }
        
    }

    /// <summary>
    /// Gathers the eight collections of PartySettingManager that are kept together for saving. The
    /// voice table is left out; SetPartySettingVoice can rebuild it from the member list.
    /// </summary>
    public class PartySettingSaveList
    {
        //Listに設定するパーティデータ
        public List<PartySetting.S_BattleParty> s_battleParty { get; private set; }
        /// <summary>バトルのパーティプリセットデータ</summary>
        public List<PartySetting.S_BattlePartyPreset> s_battlePartyPreset { get; private set; }   
        //途中退出用保存
        public List<PartySetting.S_BattlePartySave> s_battlePartySave { get; private set; }
        /// <summary>依頼用名誉スキルデータ</summary>
        public Dictionary<int, PartySetting.S_DispatchSkill> s_dispatchSkill { get; private set; }
        /// <summary>バトル用名誉スキルデータ</summary>
        public Dictionary<int, PartySetting.S_BattleSkill> s_battleSkill { get; private set; }        
        /// <summary>依頼のパーティデータ</summary>
        public List<PartySetting.S_DispatchParty> s_dispatchParty { get; private set; }
        /// <summary>依頼のパーティプリセットデータ</summary>
        public List<PartySetting.S_DispatchPartyPreset> s_dispatchPartyPreset { get; private set; }
        /// <summary>サイドクエスト用データ</summary>
        public Dictionary<int, PartySetting.S_CurrentSideQuest> s_currentSideQuest { get; private set; }
        
        /// <summary>
        /// Reads the collections from PartySettingManager.Instance, creating the manager first if
        /// it does not exist yet. It keeps references, not copies, so later edits through the
        /// manager show up here too, until ResetSaveList gives the manager other objects.
        /// </summary>
        public PartySettingSaveList()
        {   
            s_battleParty = PartySettingManager.Instance.s_battleParty;
            s_battlePartyPreset = PartySettingManager.Instance.s_battlePartyPreset;
            s_battlePartySave = PartySettingManager.Instance.s_battlePartySave;
            s_dispatchSkill = PartySettingManager.Instance.s_dispatchSkill;
            s_battleSkill = PartySettingManager.Instance.s_battleSkill;
            s_dispatchParty = PartySettingManager.Instance.s_dispatchParty;
            s_dispatchPartyPreset = PartySettingManager.Instance.s_dispatchPartyPreset;
            s_currentSideQuest = PartySettingManager.Instance.s_currentSideQuest;;
        }

    }
    
    /// <summary>
    /// Container for the nested record types stored in the manager's lists and dictionaries. It has
    /// no members of its own.
    /// </summary>
    public class PartySetting
    {
        /// <summary>
        /// One side quest with up to four assigned members; each slot, 01 to 04, holds a member id,
        /// a character id and a flag. Unlike the other records, it exposes settable properties
        /// rather than fields.
        /// </summary>
        public class S_CurrentSideQuest
        {
            public S_CurrentSideQuest(int _sideQuestId, int _member01Id,int _dispathCharaId01,int _dispath01Flag,int _member02Id,int _dispathCharaId02,int _dispath02Flag,
                                    int _member03Id,int _dispathCharaId03,int _dispath03Flag,int _member04Id,int _dispathCharaId04,int _dispath04Flag)
            {
                sideQuestId = _sideQuestId;
                member01Id = _member01Id;
                dispathCharaId01 = _dispathCharaId01;
                dispath01Flag = _dispath01Flag;
                member02Id = _member02Id;
                dispathCharaId02 = _dispathCharaId02;
                dispath02Flag = _dispath02Flag;
                member03Id = _member03Id;
                dispathCharaId03 = _dispathCharaId03;
                dispath03Flag = _dispath03Flag;
                member04Id = _member04Id;
                dispathCharaId04 = _dispathCharaId04;
                dispath04Flag = _dispath04Flag;
            }
            
            public int sideQuestId { get; set; }
            public int member01Id { get; set; }
            public int dispathCharaId01 { get; set; }
            public int dispath01Flag { get; set; }
            public int member02Id { get; set; }
            public int dispathCharaId02 { get; set; }
            public int dispath02Flag { get; set; }
            public int member03Id { get; set; }
            public int dispathCharaId03 { get; set; }
            public int dispath03Flag { get; set; }
            public int member04Id { get; set; }
            public int dispathCharaId04 { get; set; }
            public int dispath04Flag { get; set; }
        }
        
        /// <summary>
        /// One battle party entry. The manager seeds ids 1 to 4 with -1 in the other four values.
        /// </summary>
        public class S_BattleParty
        {
            public S_BattleParty(int _partyId, int _memberId, int _partyCharaId, int _nowSpdValue, int _dispathFlag)
            {
                partyId = _partyId;
                memberId = _memberId;
                partyCharaId = _partyCharaId;
                nowSpdValue = _nowSpdValue;
                dispathFlag = _dispathFlag;
            }
            public int partyId { get; set; }
            public int memberId { get; set; }
            public int partyCharaId { get; set; }
            public int nowSpdValue { get; set; }
            public int dispathFlag { get; set; }
        }

        /// <summary>
        /// A stored battle party layout: an id, then four slots of member id, character id and
        /// flag. The constructor's arguments follow the same order, slot by slot.
        /// </summary>
        public class S_BattlePartyPreset
        {
            public int presetId;
            public int presetmember01Id;
            public int presetChara01Id;
            public int presetdispath01Flag;
            public int presetmember02Id;
            public int presetChara02Id;
            public int presetdispath02Flag;
            public int presetmember03Id;
            public int presetChara03Id;
            public int presetdispath03Flag;
            public int presetmember04Id;
            public int presetChara04Id;
            public int presetdispath04Flag;

            public S_BattlePartyPreset(int _presetId,int _presetmember01Id,int _presetChara01Id,int _presetdispath01Flag,int _presetmember02Id,int _presetChara02Id,int _presetdispath02Flag,
                int _presetmember03Id,int _presetChara03Id,int _presetdispath03Flag,int _presetmember04Id,int _presetChara04Id,int _presetdispath04Flag)
            {
                this.presetId = _presetId;
                this.presetmember01Id = _presetmember01Id;
                this.presetChara01Id = _presetChara01Id;
                this.presetdispath01Flag = _presetdispath01Flag;
                this.presetmember02Id = _presetmember02Id;
                this.presetChara02Id = _presetChara02Id;
                this.presetdispath02Flag = _presetdispath02Flag;
                this.presetmember03Id = _presetmember03Id;
                this.presetChara03Id = _presetChara03Id;
                this.presetdispath03Flag = _presetdispath03Flag;
                this.presetmember04Id = _presetmember04Id;
                this.presetChara04Id = _presetChara04Id;
                this.presetdispath04Flag = _presetdispath04Flag;
            }
        }
        
        /// <summary>
        /// A battle skill entry, kept in s_battleSkill under its skill id. SetVariableFlag reads
        /// only battleSkillCount, and only for keys 1 to 15.
        /// </summary>
        public class S_BattleSkill
        {
            public int battleSkillId;
            public int battleSkillValue;
            public int battleSkillCount;

            public S_BattleSkill(int _battleSkillId, int _battleSkillValue,int _battleSkillCount)
            {
                this.battleSkillId = _battleSkillId;
                this.battleSkillValue = _battleSkillValue;
                this.battleSkillCount = _battleSkillCount;
            }
        }
        
        //途中退出用保存
        public class S_BattlePartySave
        {
            /// <summary>
            /// Same five values as S_BattleParty, but held as fields; entries are kept in
            /// s_battlePartySave, which the manager never seeds.
            /// </summary>
            public int partyId;
            public int memberId;
            public int partyCharaId;
            public int nowSpdValue;
            public int dispathFlag;

            public S_BattlePartySave(int _partyId, int _memberId, int _partyCharaId, int _nowSpdValue, int _dispathFlag)
            {
                this.partyId = _partyId;
                this.memberId = _memberId;
                this.partyCharaId = _partyCharaId;
                this.nowSpdValue = _nowSpdValue;
                this.dispathFlag = _dispathFlag;
            }
        }
        
        /// <summary>
        /// Dispatch counterpart of S_BattleSkill, stored in s_dispatchSkill. The manager only
        /// creates, clears and swaps that table and never reads these values.
        /// </summary>
        public class S_DispatchSkill
        {
            public int dispatchSkillId;
            public int dispatchSkillValue;
            public int dispatchSkillCount;

            public S_DispatchSkill(int _dispatchSkillId, int _dispatchSkillValue,int _dispatchSkillCount)
            {
                dispatchSkillId = _dispatchSkillId;
                dispatchSkillValue = _dispatchSkillValue;
                dispatchSkillCount = _dispatchSkillCount;
            }
        }
        
        /// <summary>
        /// One dispatch party entry: S_BattleParty without the speed value. The constructor
        /// parameter _dispatchFlag feeds the field dispathFlag.
        /// </summary>
        public class S_DispatchParty
        {
            public int partyId;
            public int memberId;
            public int partyCharaId;
            public int dispathFlag;

            public S_DispatchParty(int _partyId, int _memberId, int _partyCharaId, int _dispatchFlag)
            {
                this.partyId = _partyId;
                this.memberId = _memberId;
                this.partyCharaId = _partyCharaId;
                this.dispathFlag = _dispatchFlag;
            }
        }

        /// <summary>
        /// Dispatch version of S_BattlePartyPreset, with the same thirteen values in the same
        /// order. The manager seeds presets 1 to 4 with -1 in all twelve slot values.
        /// </summary>
        public class S_DispatchPartyPreset
        {
            public int presetId;
            public int presetmember01Id;
            public int presetChara01Id;
            public int presetdispath01Flag;
            public int presetmember02Id;
            public int presetChara02Id;
            public int presetdispath02Flag;
            public int presetmember03Id;
            public int presetChara03Id;
            public int presetdispath03Flag;
            public int presetmember04Id;
            public int presetChara04Id;
            public int presetdispath04Flag;

            public S_DispatchPartyPreset(int _presetId,int _presetmember01Id,int _presetChara01Id,int _presetdispath01Flag,int _presetmember02Id,int _presetChara02Id,
                int _presetdispath02Flag,int _presetmember03Id,int _presetChara03Id,int _presetdispath03Flag,int _presetmember04Id,int _presetChara04Id,int _presetdispath04Flag)
            {
                this.presetId = _presetId;
                this.presetmember01Id = _presetmember01Id;
                this.presetChara01Id = _presetChara01Id;
                this.presetdispath01Flag = _presetdispath01Flag;
                this.presetmember02Id = _presetmember02Id;
                this.presetChara02Id = _presetChara02Id;
                this.presetdispath02Flag = _presetdispath02Flag;
                this.presetmember03Id = _presetmember03Id;
                this.presetChara03Id = _presetChara03Id;
                this.presetdispath03Flag = _presetdispath03Flag;
                this.presetmember04Id = _presetmember04Id;
                this.presetChara04Id = _presetChara04Id;
                this.presetdispath04Flag = _presetdispath04Flag;
            }
        }
        
        /// <summary>
        /// One voice table entry built by SetPartySettingVoice. It holds the two voice names from
        /// the image group and the member and character ids whose text forms its key.
        /// </summary>
        public class T_PartyVoice
        {
            public string partySetVoice;
            public string partyOffVoice;
            public int partyMemberId;
            public int partyCharaId;
            

            public T_PartyVoice(string _partySetVoice,string _partyOffVoice, int _partyMemberId,int _partyCharaId)
            {
                this.partySetVoice = _partySetVoice;
                this.partyOffVoice = _partyOffVoice;
                this.partyMemberId = _partyMemberId;
                this.partyCharaId = _partyCharaId;

            }
        }
    }
}
