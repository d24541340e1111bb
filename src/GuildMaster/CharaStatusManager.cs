/*
 * Keeps the guild's member records in one shared instance: per-member stats, equipped items,
 * combat and adventure skills, equipment stat bonuses, carried damage, hire candidates and hire
 * tables. The member dictionaries share one key: the member number's digits followed by the
 * character id's digits. Hiring runs through ClickCharaHireButton, which calls
 * CheckPossessionItems and AddItem to put starting gear into ItemListManager while summing that
 * gear's bonuses in fields that are copied and then zeroed. Dismissal flags the member, removes
 * its other records and clears it from parties. Loading swaps in the saved dictionaries, then
 * recomputes experience, level stats and equipment bonuses in that order.
 */
using System.Collections.Generic;
using System.Linq;

namespace GuildMaster
{
    /// <summary>
    /// The constructor is public, so Instance gives the shared copy only when every caller goes
    /// through it; any other instance gets its own separate collections.
    /// </summary>
    public class CharaStatusManager
    {
        /// <summary>
        /// Set on the first read of Instance and kept from then on; nothing in this class sets it
        /// back to null.
        /// </summary>
        private static CharaStatusManager instance = null;

        /// <summary>
        /// Incremented once for each hire candidate built in SetHireChara and SetSecondWeekLater,
        /// and passed as that candidate's first constructor value. ClearList and ResetSaveList
        /// leave it alone, so the numbering carries on.
        /// </summary>
        private int charaNum = 0;                  // 雇用の通しナンバー
        /// <summary>
        /// Member number of the hire in progress. ClickCharaHireButton sets it before
        /// CheckPossessionItems and AddItem read it, so those two produce the right numbers only
        /// when called during a hire.
        /// </summary>
        private int memberCount = 0;               // メンバのナンバリング
        /// <summary>
        /// These combat and adventure skill fields hold the skill ids for the hire in progress.
        /// They are filled either by SetSkill or straight from the hire level's experience row,
        /// then copied into the new member's skill entries. They are not cleared when a hire ends;
        /// the next hire overwrites them.
        /// </summary>
        private int combSkill1 = 0;                // 戦闘スキルの保持数値
        private int combSkill2 = 0;                // 同上
        private int combSkill3 = 0;                // 同上
        private int combSkill4 = 0;                // 同上
        private int combSkill5 = 0;                // 同上
        private int advSkill1 = 0;                 // 冒険スキルの保持数値
        private int advSkill2 = 0;                 // 同上
        private int advSkill3 = 0;                 // 同上
        private int advSkill4 = 0;                 // 同上
        /// <summary>
        /// Highest hold number in the item list. CheckPossessionItems seeds it and AddItem
        /// increments it before each new item, so every starting item gets the next free number.
        /// </summary>
        private int number = 0;                    // 最大の所持番号を取得する変数
        /// <summary>
        /// Item id of the slot being given. CheckPossessionItems sets it just before each AddItem
        /// call, and AddItem reads it from here rather than taking it as a parameter.
        /// </summary>
        private int itemNumber = 0;                // 装備解除時に渡される情報
        /// <summary>
        /// This and the following add fields sum the stats of every starting item that AddItem
        /// creates during one hire. ClickCharaHireButton copies the totals into the new status
        /// change entry and sets them all back to zero at its end.
        /// </summary>
        private int addHpValue = 0;                // 主人公のHP初期化値
        private int addSpValue = 0;                // 主人公のSP初期化値
        private int addAtkValue = 0;               // 主人公のATK初期化値
        private int addDefValue = 0;               // 主人公のDEF初期化値
        private int addSpdValue = 0;               // 主人公のSPD初期化値
        private int addCriticalValue = 0;          // 主人公の会心初期化値
        private int addAvoideValue = 0;            // 主人公の回避初期化値
        private int addFireValue = 0;              // 主人公の火耐性初期化値
        private int addWaterValue = 0;             // 主人公の水耐性初期化値
        private int addThunderValue = 0;           // 主人公の雷耐性初期化値
        private int addLightValue = 0;             // 主人公の光耐性初期化値
        private int addDarkValue = 0;              // 主人公の闇耐性初期化値
        private int addResValue = 0;               // 主人公の抵抗耐性初期化値
        private int addPreValue = 0;               // 主人公の石化耐性初期化値
        private int addMrsValue = 0;               // 主人公の睡眠耐性初期化値

        /// <summary>
        /// Creates each collection only when it is still null. On a new instance all of them are
        /// null, so every collection starts empty. The d_ tables are filled later by
        /// SetHireCharaData, not here.
        /// </summary>
        public CharaStatusManager()
        {
            if (s_memberCharaDic == null)
            { s_memberCharaDic = new Dictionary<string, CharaStatus.S_MemberChara>(); }
            if (s_equipItem == null)
            { s_equipItem = new Dictionary<string, CharaStatus.S_EquipItem>(); }
            if (s_equipCombatSkill == null)
            { s_equipCombatSkill = new Dictionary<string, CharaStatus.S_EquipCombatSkill>(); }
            if (s_hireCharaDic == null)
            { s_hireCharaDic = new Dictionary<int, CharaStatus.S_HireChara>(); }
            if (d_addStatusData == null)
            { d_addStatusData = new Dictionary<int, CharaStatus.D_AddStatusData>(); }
            if (d_hireCharaData == null)
            { d_hireCharaData = new Dictionary<int, CharaStatus.D_HireCharaData>(); }
            if (s_employment == null)
            { s_employment = new List<CharaStatus.S_Employment>(); }
            if (s_equipAdvSkill == null)
            { s_equipAdvSkill = new Dictionary<string, CharaStatus.S_EquipAdventureSkill>(); }
            if (s_statusChangeValueDic == null)
            { s_statusChangeValueDic = new Dictionary<string, CharaStatus.S_StatusChangeValue>(); }
            if (s_damageStatus == null)
            { s_damageStatus = new Dictionary<string, CharaStatus.S_DamageStatus>(); }
        }

        // 装備品ステータス
        public Dictionary<string, CharaStatus.S_EquipItem> s_equipItem { get; private set; }

        // メンバー個別ステータス
        public Dictionary<string, CharaStatus.S_MemberChara> s_memberCharaDic { get; private set; }

        // メンバー個別装備戦闘スキル
        public Dictionary<string, CharaStatus.S_EquipCombatSkill> s_equipCombatSkill { get; private set; }

        // メンバー個別装備冒険スキル
        public Dictionary<string, CharaStatus.S_EquipAdventureSkill> s_equipAdvSkill { get; private set; }

        // 雇用キャラステータス
        public Dictionary<int, CharaStatus.S_HireChara> s_hireCharaDic { get; private set; }

        // 基礎値上昇表データ
        public Dictionary<int, CharaStatus.D_AddStatusData> d_addStatusData { get; private set; }

        // 雇用キャラデータ
        public Dictionary<int, CharaStatus.D_HireCharaData> d_hireCharaData { get; private set; }

        // 雇用状況
        public List<CharaStatus.S_Employment> s_employment { get; private set; }

        // ダメージステータス
        public Dictionary<string, CharaStatus.S_DamageStatus> s_damageStatus { get; private set; }

        // メンバー個別装備品ステータス加算値
        public Dictionary<string, CharaStatus.S_StatusChangeValue> s_statusChangeValueDic { get; private set; }

        /// <summary>
        /// メンバー個別ステータスのインスタンス生成
        /// </summary>
        public static CharaStatusManager Instance
        {
            get
            {
                // Creates the instance on the first read; every later read returns that same
                // object.
                if (instance == null)
                {
                    instance = new CharaStatusManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// クリアリスト
        /// </summary>
        public void ClearList()
        {
            // The collections are emptied in place, so any other holder of these same dictionary
            // objects, such as a save list passed to ResetSaveList, sees them empty too.
            s_memberCharaDic.Clear();
            s_equipItem.Clear();
            // The combat skill dictionary is replaced by a new one rather than emptied, so a
            // reference to it taken earlier still holds the old entries.
            s_equipCombatSkill = new Dictionary<string, CharaStatus.S_EquipCombatSkill>();
            s_hireCharaDic.Clear();
            // The d_ tables are emptied as well. SetHireCharaData has to run again before hire
            // data lookups, add-status lookups or hiring can work.
            d_addStatusData.Clear();
            d_hireCharaData.Clear();
            s_employment.Clear();
            s_equipAdvSkill.Clear();
            s_statusChangeValueDic.Clear();
            s_damageStatus.Clear();
        }

        /// <summary>
        /// セーブデータを反映させる
        /// </summary>
        /// <param name="charaStatusSaveList">Chara status save list.</param>
        public void ResetSaveList(CharaStatusSaveList charaStatusSaveList)
        {
            // リストをセーブデータの物と差し替える
            s_equipItem = charaStatusSaveList.s_equipItem;
            // The manager takes the save list's own collection objects, so later changes made here
            // also show in charaStatusSaveList, and the other way round. d_addStatusData and
            // d_hireCharaData are not part of the swap and keep their current contents.
            s_memberCharaDic = charaStatusSaveList.s_memberCharaDic;
            s_equipAdvSkill = charaStatusSaveList.s_equipAdvSkill;
            s_equipCombatSkill = charaStatusSaveList.s_equipCombatSkill;
            s_hireCharaDic = charaStatusSaveList.s_hireCharaDic;
            s_employment = charaStatusSaveList.s_employment;
            s_damageStatus = charaStatusSaveList.s_damageStatus;
            s_statusChangeValueDic = charaStatusSaveList.s_statusChangeValueDic;

            // ステータス計算
            CharaExpReset();
            // The order matters. Experience is raised first; then CharaLevelStatusReset caps
            // levels at 50 and rewrites base stats and damage; ResetEquipCharaStatus runs last and
            // rebuilds equipment bonuses from ItemListManager.s_holdItemStatus, which must already
            // hold every equipped item's key.
            CharaLevelStatusReset();
            ResetEquipCharaStatus();
        }

        /// <summary>
        /// メンバー個別経験値をリセット
        /// </summary>
        void CharaExpReset()
        {
            // Walks the members by position, taking the i-th pair from a fresh list copy on each
            // pass. Only value fields are written, never keys, so the count stays fixed while the
            // loop runs.
            for (int i = 0; i < s_memberCharaDic.Count; i++)
            {
                CharaStatus.S_MemberChara smc = s_memberCharaDic.ToList()[i].Value;
                // Rebuilds the dictionary key from the member's own fields; for example, member 3
                // with character 15 gives "315". This finds the entry only when saved keys follow
                // that same format.
                string key = smc.memberId.ToString() + smc.memberCharaId.ToString();
                // Members above level 50 keep their experience untouched; CharaLevelStatusReset
                // then sets their level to 50.
                if (smc.nowLevel > 50)
                {
                    continue;
                }

                // キャラクター情報を取得
                Charactor charactor = DataBaseHolder_GuildMaster.Instance.GetCharactor(smc.memberCharaId);
                string growType = charactor.growtype;

                // 各キャラ、現在のレベル-1の値を取ってくる
                int number = smc.nowLevel - 1;
                // The row looked up is the one for the level below the current one: level 5 reads
                // growtype followed by "4". At level 1 the key ends in "0"; when no such row
                // exists, experience is null and nothing changes.
                string growKey = growType + number.ToString();

                // 経験値データ取得
                Experience experience = DataBaseHolder_GuildMaster.Instance.GetExperience(growKey);
                // 次の経験値が元々の経験値を超えていたなら経験値を差し替える
                if (experience != null && experience.expvalue > smc.nowExpValue)
                {
                    // Experience is only raised to the table value, never lowered, so a member who
                    // already has more keeps it. The write goes through the indexer to the stored
                    // member object.
                    s_memberCharaDic[key].nowExpValue = experience.expvalue;
                }
            }
        }

        /// <summary>
        /// レベルデータを再取得
        /// </summary>
        void CharaLevelStatusReset()
        {
            // Recomputes each member's HP, SP, ATK, DEF and SPD from the character table and keeps
            // carried damage consistent with the new maximums. Every member needs an entry in
            // s_damageStatus under the same key, or the indexer below throws KeyNotFoundException.
            for (int i = 0; i < s_memberCharaDic.Count; i++)
            {
                CharaStatus.S_MemberChara smc = s_memberCharaDic.ToList()[i].Value;
                string key = smc.memberId.ToString() + smc.memberCharaId.ToString();

                // キャラクター情報を取得
                Charactor charactor = DataBaseHolder_GuildMaster.Instance.GetCharactor(smc.memberCharaId);

                // 各キャラ、50レベル以下かを調べる
                if (smc.nowLevel < 50)
                {
                    // Below level 50 the stats come from StatusCalculation; level 50 and above
                    // take the table maximums, and any level above 50 is pulled back to 50. For
                    // example, hp_max 300 and hp_ini 100 at level 10 give 136.
                    int hp = StatusCalculation(charactor.hp_max, charactor.hp_ini, smc.nowLevel);
                    int sp = StatusCalculation(charactor.sp_max, charactor.sp_ini, smc.nowLevel);
                    int atk = StatusCalculation(charactor.atk_max, charactor.atk_ini, smc.nowLevel);
                    int def = StatusCalculation(charactor.def_max, charactor.def_ini, smc.nowLevel);
                    int spd = StatusCalculation(charactor.spd_max, charactor.spd_ini, smc.nowLevel);

                    string keyDam = smc.memberId.ToString() + smc.memberCharaId.ToString();
                    // damage is the stored object itself, so the field changes below update
                    // s_damageStatus directly.
                    CharaStatus.S_DamageStatus damage = s_damageStatus[keyDam];

                    // 値が負の値になってしまった場合の対処
                    if (hp < damage.damageHpValue)
                    {
                        // When the damage exceeds the new maximum, it is reset so that the HP left
                        // over stays the same. Old HP 150 with damage 120 leaves 30; with a new
                        // maximum of 100 the damage becomes 100 - 30 = 70, leaving 30 again. The
                        // left-over amount is read from nowHpValue before that field is
                        // overwritten below.
                        int subHp = s_memberCharaDic[key].nowHpValue - damage.damageHpValue;
                        subHp = hp - subHp;
                        damage.damageHpValue = subHp;
                    }

                    // SP follows the same rule as HP, using the SP left over before nowSpValue is
                    // replaced.
                    if (sp < damage.damageSpValue)
                    {
                        int subSp = s_memberCharaDic[key].nowSpValue - damage.damageSpValue;
                        subSp = sp - subSp;
                        damage.damageSpValue = subSp;
                    }

                    // nowHpValue and nowSpValue hold the maximums for the level; the damage entry
                    // carries what has been lost.
                    s_memberCharaDic[key].nowHpValue = hp;
                    s_memberCharaDic[key].nowSpValue = sp;
                    s_memberCharaDic[key].nowAtkValue = atk;
                    s_memberCharaDic[key].nowDefValue = def;
                    s_memberCharaDic[key].nowSpdValue = spd;
                }
                else
                {
                    // 50レベル超えてしまってる場合は50に戻す
                    s_memberCharaDic[key].nowLevel = 50;
                    // keyDam equals key. The level was already written to the stored member
                    // object, which smc also refers to, so smc reads 50 from here on.
                    string keyDam = smc.memberId.ToString() + smc.memberCharaId.ToString();
                    CharaStatus.S_DamageStatus damage = s_damageStatus[keyDam];
                    // 値が負の値になってしまった場合の対処
                    if (charactor.hp_max < damage.damageHpValue)
                    {
                        // Same left-over rule as above, measured against the table maximum: old HP
                        // 150, damage 120 and hp_max 100 give damage 70.
                        int subHp = s_memberCharaDic[key].nowHpValue - damage.damageHpValue;
                        subHp = charactor.hp_max - subHp;
                        damage.damageHpValue = subHp;
                    }

                    // Written only after the damage check, because that check reads the old
                    // nowHpValue.
                    s_memberCharaDic[key].nowHpValue = charactor.hp_max;

                    if (charactor.sp_max < damage.damageSpValue)
                    {
                        int subSp = s_memberCharaDic[key].nowSpValue - damage.damageSpValue;
                        subSp = charactor.sp_max - subSp;
                        damage.damageSpValue = subSp;
                    }

                    // SP is likewise written only after its damage check has read the old value;
                    // ATK, DEF and SPD simply take the table maximums.
                    s_memberCharaDic[key].nowSpValue = charactor.sp_max;
                    s_memberCharaDic[key].nowAtkValue = charactor.atk_max;
                    s_memberCharaDic[key].nowDefValue = charactor.def_max;
                    s_memberCharaDic[key].nowSpdValue = charactor.spd_max;
                }
            }
        }

        /// <summary>
        /// ステータス計算処理
        /// </summary>
        /// <returns>The calculation.</returns>
        /// <param name="_maxValue">Max value.</param>
        /// <param name="_minValue">Minimum value.</param>
        /// <param name="_nowLevel">Now level.</param>
        int StatusCalculation(int _maxValue, int _minValue, int _nowLevel)
        {
            // Places a stat on a straight line from _minValue at level 1 to _maxValue at level 50.
            // subValue / 49 is integer division done before the result reaches the float, so the
            // fraction is dropped. Example: max 300, min 100, level 10 gives 200 * 9 = 1800, then
            // 1800 / 49 = 36, result 136. Level 1 gives 100 and level 50 gives 300. When _maxValue
            // is below _minValue, the division truncates toward zero.
            int returnVal = 0;

            int subValue = (_maxValue - _minValue) * (_nowLevel - 1);

            float divisionValue = subValue / 49;

            returnVal = (int)divisionValue + _minValue;

            return returnVal;
        }

        /// <summary>
        /// Rebuilds every member's equipment bonuses from scratch. For each equipment entry, the
        /// matching status change values are set to zero, then the current stats of each filled
        /// slot's held item are added through SetStatusChangeValue.
        /// </summary>
        void ResetEquipCharaStatus()
        {
            // 現在キャラの装備がかみ合ってるかどうかを確認して
            foreach (var item in s_equipItem)
            {
                CharaStatus.S_EquipItem stuff = item.Value;
                string key = stuff.memberId.ToString() + stuff.memberCharaId.ToString();
                // Every equipment entry needs a status change entry under the same key, or this
                // throws KeyNotFoundException. Hiring creates both, and dismissal removes both.
                CharaStatus.S_StatusChangeValue val = s_statusChangeValueDic[key];
                val.extHpValue = 0;
                val.extSpValue = 0;
                val.extAtkValue = 0;
                val.extDefValue = 0;
                val.extSpdValue = 0;
                val.extCriticalValue = 0;
                val.extAvoideValue = 0;
                val.extFireValue = 0;
                val.extWaterValue = 0;
                val.extThunderValue = 0;
                val.extLightValue = 0;
                val.extDarkValue = 0;
                val.extResValue = 0;
                val.extPreValue = 0;
                val.extMrsValue = 0;

                // 武器が空だったらスルー
                if (stuff.equipWeapon != 0 && stuff.equipWeaponItem != 0)
                {
                    // A slot counts only when both its hold number and its item id are non-zero.
                    // The key joins them with an underscore: hold number 13 and item 1203 give
                    // "13_1203", the same format AddItem uses for s_holdItemStatus.
                    string itemKey = stuff.equipWeapon.ToString() + "_" + stuff.equipWeaponItem.ToString();
                    SetStatusChangeValue(val, itemKey);
                }

                // 防具が空だったらスルー
                if (stuff.equipArmor != 0 && stuff.equipArmorItem != 0)
                {
                    string itemKey = stuff.equipArmor.ToString() + "_" + stuff.equipArmorItem.ToString();
                    SetStatusChangeValue(val, itemKey);
                }

                // ランクアック用指輪が空だったらスルー
                if (stuff.equipAccessory1 != 0 && stuff.equipAccessory1Item != 0)
                {
                    // Both accessory slots are handled the same way, each adding its own item's
                    // values, so the bonuses of two rings stack.
                    string itemKey = stuff.equipAccessory1.ToString() + "_" + stuff.equipAccessory1Item.ToString();
                    SetStatusChangeValue(val, itemKey);
                }

                // ランクアック用指輪が空だったらスルー
                if (stuff.equipAccessory2 != 0 && stuff.equipAccessory2Item != 0)
                {
                    string itemKey = stuff.equipAccessory2.ToString() + "_" + stuff.equipAccessory2Item.ToString();
                    SetStatusChangeValue(val, itemKey);
                }
            }
        }

        /// <summary>
        /// Adds one held item's current stat values onto the given totals. The item key must exist
        /// in ItemListManager.s_holdItemStatus, or the indexer throws KeyNotFoundException. Because
        /// values are added, the caller zeroes the totals first.
        /// </summary>
        void SetStatusChangeValue(CharaStatus.S_StatusChangeValue statusChangeValueData, string itemKey)
        {
            ItemList.S_HoldItemStatus holdItemStatuData = ItemListManager.Instance.s_holdItemStatus[itemKey];
            statusChangeValueData.extHpValue += holdItemStatuData.nowHpValue;
            statusChangeValueData.extSpValue += holdItemStatuData.nowSpValue;
            statusChangeValueData.extAtkValue += holdItemStatuData.nowAtkValue;
            statusChangeValueData.extDefValue += holdItemStatuData.nowDefValue;
            statusChangeValueData.extSpdValue += holdItemStatuData.nowSpdValue;
            statusChangeValueData.extCriticalValue += holdItemStatuData.nowCriticalValue;
            statusChangeValueData.extAvoideValue += holdItemStatuData.nowAvoideValue;
            statusChangeValueData.extFireValue += holdItemStatuData.nowFireValue;
            statusChangeValueData.extWaterValue += holdItemStatuData.nowWaterValue;
            statusChangeValueData.extThunderValue += holdItemStatuData.nowThunderValue;
            statusChangeValueData.extLightValue += holdItemStatuData.nowLightValue;
            statusChangeValueData.extDarkValue += holdItemStatuData.nowDarkValue;
            statusChangeValueData.extResValue += holdItemStatuData.nowResValue;
            statusChangeValueData.extPreValue += holdItemStatuData.nowPreValue;
            statusChangeValueData.extMrsValue += holdItemStatuData.nowMrsValue;
        }

        /// <summary>
        /// メンバー雇用ボタンの実処理
        /// </summary>
        /// <param name="hireChara">Hire chara.</param>
        public void ClickCharaHireButton(CharaStatus.S_HireChara hireChara)
        {
            // 雇用されているかを登録する
            CharaStatus.S_Employment employment = new CharaStatus.S_Employment(hireChara.hireCharaId);
            // The employment record is added before any check, so it stays even when the method
            // returns early below. SetHireChara reads this list to leave out characters already
            // recorded.
            s_employment.Add(employment);

            // メンバーの所持者数を記録する
            // 現在のメンバー数を調べる
            if (s_memberCharaDic.Count != 0)
            {
                // すでに雇ってるキャラの場合は処理を抜ける
                foreach (var member in s_memberCharaDic)
                {
                    // Any existing entry with this character id ends the hire, including one whose
                    // dismissFlag is 3, since dismissal keeps the member entry.
                    if (member.Value.memberCharaId == hireChara.hireCharaId)
                    {
                        return;
                    }
                }

                // The new member number is one above the highest in use: members 1, 2 and 5 give
                // 6. Dismissed members stay in the dictionary, so their numbers are not handed out
                // again.
                int maxCount = s_memberCharaDic.Max(x => x.Value.memberId);
                memberCount = maxCount + 1;
            }
            else
            {
                // With no members at all, the numbering starts at 1.
                memberCount = 1;
            }

            // 現在雇えるかどうかを確認する
            int possibleCount = GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue;
            // Only members with dismissFlag 0 count. The hire goes ahead while that count is
            // below gildMaxMemberValue.
            List<KeyValuePair<string, CharaStatus.S_MemberChara>> nowMemberInTheGuild = s_memberCharaDic.ToList().FindAll(x => x.Value.dismissFlag == 0);
            // Members flagged 3 by dismissal are left out of this count, so they free a place for
            // a new hire.
            int nowMemberCount = nowMemberInTheGuild.Count;

            // 雇用可能人数を超えている場合は雇用をキャンセルする
            if (possibleCount <= nowMemberCount)
            {
                // Example: a limit of 4 with three active members lets the hire go on; with four
                // active members the method returns here, and only the employment record has been
                // added.
                return;
            }

            // キャラデータ取得
            Charactor charactor = DataBaseHolder_GuildMaster.Instance.GetCharactor(hireChara.hireCharaId);
            string growType = charactor.growtype;

            // 雇用情報から必要な経験ランク、レベルを整理して確保する
            int charaLevel = hireChara.hireCharaLevel;
            // The experience row for the hire level: level 3 reads growtype followed by "3". The
            // method expects this row to exist, since its fields are read below without testing
            // for null.
            string growKey = growType + charaLevel.ToString();
            Experience experience = DataBaseHolder_GuildMaster.Instance.GetExperience(growKey);

            // レベル2以上下のキャラだった場合のみスキル等を獲得する
            if (charaLevel >= 2)
            {
                // From level 2 up, SetSkill gathers skills from every level row from 1 through the
                // hire level, so skills learned at lower levels are kept.
                SetSkill(growType, charaLevel);
            }
            else
            {
                // 現在レベルのスキルを設定
                advSkill1 = experience.adventurerskill1;
                // At level 1 or below, only this row's skills are used, zeros included, which also
                // overwrites whatever an earlier hire left in these fields.
                advSkill2 = experience.adventurerskill2;
                advSkill3 = experience.adventurerskill3;
                advSkill4 = experience.adventurerskill4;

                combSkill1 = experience.combatskill1;
                combSkill2 = experience.combatskill2;
                combSkill3 = experience.combatskill3;
                combSkill4 = experience.combatskill4;
                combSkill5 = experience.combatskill5;
            }

            // expTmp comes from the experience table at the hire level, while expValue below comes
            // from the hire data.
            int expTmp = experience.expvalue;
            // d_hireCharaData must already hold this character. SetHireCharaData fills it, and
            // SetLevelAboveStatus may raise its stats for hires above level 1. Those stats become
            // the new member's starting stats.
            CharaStatus.D_HireCharaData hireCharaData = d_hireCharaData[hireChara.hireCharaId];

            // ステータス加算
            // メンバー雇用情報を登録
            int mNumber = memberCount;
            int charaId = hireChara.hireCharaId;
            int shop = 2;                                    // 2は雇用
            int level = hireChara.hireCharaLevel;
            int expValue = hireCharaData.hireExpValue;    // ここは雇われてるキャラ分だった値を加算
            int hpValue = hireCharaData.hireHpValue;      // ここも同上
            int spValue = hireCharaData.hireSpValue;      // ここも同上
            int atkValue = hireCharaData.hireAtkValue;    // ここも同上
            int defValue = hireCharaData.hireDefValue;    // ここも同上
            int spdValue = hireCharaData.hireSpdValue;    // ここも同上
            int critical = hireCharaData.hireCriticalValue;    // ここも同上
            int avoide = hireCharaData.hireAvoideValue;    // ここも同上
            int fire = hireCharaData.hireFireValue;       // ここも同上
            int water = hireCharaData.hireWaterValue;     // ここも同上
            int thunder = hireCharaData.hireThunderValue;    // ここも同上
            int light = hireCharaData.hireLightValue;    // ここも同上
            int dark = hireCharaData.hireDarkValue;     // ここも同上
            int res = hireCharaData.hireResValue;        // ここも同上
            int pre = hireCharaData.hirePreValue;        // ここも同上
            int mrs = hireCharaData.hireMrsValue;        // ここも同上
            int dismissFlag = 0;                                   // ここは固定
            // dismissFlag 0 marks an active member; the limit check above counts only these.
            CharaStatus.S_MemberChara memberCharacData = new CharaStatus.S_MemberChara(mNumber, charaId, shop, level, expValue, expTmp, hpValue, spValue, atkValue, defValue, spdValue, critical, avoide, fire, water, thunder, light, dark, res, pre, mrs, dismissFlag);

            // The same key, member number followed by character id, is built again for each
            // dictionary below; member 6 and character 15 give "615".
            string keyMember = mNumber.ToString() + charaId.ToString();
            s_memberCharaDic.Add(keyMember, memberCharacData);

            // 装備の付与も含める
            int weapon = hireChara.hireEquipWeapon;
            int armor = hireChara.hireEquipArmor;
            int accessory1 = hireChara.hireEquipAccessory1;
            int accessory2 = hireChara.hireEquipAccessory2;

            // 装備スロットを決める
            // 所持数取得
            // CheckPossessionItems gives every starting item at once, so it runs once.
            if (weapon != 0 || armor != 0 || accessory1 != 0 || accessory2 != 0)
            {
                // CheckPossessionItems creates the equipment entry for this key itself, filling
                // each slot with the new item's hold number and id.
                CheckPossessionItems(hireChara);
            }

            // 装備品を付与する
            mNumber = memberCount;
            charaId = hireChara.hireCharaId;
            int eWeapon = 0;
            int eWeaponItem = 0;
            int eArmor = 0;
            int eArmorItem = 0;
            int eAccessory1 = 0;
            int eAccessory1Item = 0;
            int eAccessory2 = 0;
            int eAccessory2Item = 0;

            string keyEquip = mNumber.ToString() + charaId.ToString();

            // An entry is missing here only when the hire has no starting equipment; the member
            // then gets an entry with every slot at 0.
            if (!s_equipItem.ContainsKey(keyEquip))
            {
                CharaStatus.S_EquipItem equipItemData = new CharaStatus.S_EquipItem(mNumber, charaId, eWeapon, eWeaponItem, eArmor, eArmorItem, eAccessory1, eAccessory1Item, eAccessory2, eAccessory2Item);
                s_equipItem.Add(keyEquip, equipItemData);
            }

            // キャラ固有スキルを付与する
            mNumber = memberCount;
            charaId = hireChara.hireCharaId;
            int advSkill01 = advSkill1;
            int advSkill02 = advSkill2;
            int advSkill03 = advSkill3;
            int advSkill04 = advSkill4;

            // The adventure skill ids are the ones that SetSkill or the level row left in the
            // fields.
            CharaStatus.S_EquipAdventureSkill equipAdvSkillData = new CharaStatus.S_EquipAdventureSkill(mNumber, charaId, advSkill01, advSkill02, advSkill03, advSkill04);

            string keyAdvSkill = mNumber.ToString() + charaId.ToString();
            s_equipAdvSkill.Add(keyAdvSkill, equipAdvSkillData);

            // キャラスキルも加算
            mNumber = memberCount;
            charaId = hireChara.hireCharaId;
            int comSkillId01 = combSkill1;
            // Every combat slot starts at skill level 1, including slots whose id is 0.
            int comSkillLevel01 = 1;
            int comSkillId02 = combSkill2;
            int comSkillLevel02 = 1;
            int comSkillId03 = combSkill3;
            int comSkillLevel03 = 1;
            int comSkillId04 = combSkill4;
            int comSkillLevel04 = 1;
            int comSkillId05 = combSkill5;
            int comSkillLevel05 = 1;
            CharaStatus.S_EquipCombatSkill equipCombSkillData = new CharaStatus.S_EquipCombatSkill(mNumber, charaId, comSkillId01, comSkillLevel01, comSkillId02, comSkillLevel02, comSkillId03, comSkillLevel03, comSkillId04, comSkillLevel04, comSkillId05, comSkillLevel05);

            string keyCommSkill = mNumber.ToString() + charaId.ToString();
            s_equipCombatSkill.Add(keyCommSkill, equipCombSkillData);

            // 装備切り替え分のデータを作る
            mNumber = memberCount;
            charaId = hireChara.hireCharaId;
            // The totals that AddItem summed for the starting items become the new member's bonus
            // entry; with no starting equipment they are all 0. ResetEquipCharaStatus later
            // recomputes this same entry from the held items' current values.
            int addHpValue = this.addHpValue;
            int addSpValue = this.addSpValue;
            int addAtkValue = this.addAtkValue;
            int addDefValue = this.addDefValue;
            int addSpdValue = this.addSpdValue;
            int addCriticalValue = this.addCriticalValue;
            int addAvoideValue = this.addAvoideValue;
            int addFireValue = this.addFireValue;
            int addWaterValue = this.addWaterValue;
            int addThunderValue = this.addThunderValue;
            int addLightValue = this.addLightValue;
            int addDarkValue = this.addDarkValue;
            int addResValue = this.addResValue;
            int addPreValue = this.addPreValue;
            int addMrsValue = this.addMrsValue;

            CharaStatus.S_StatusChangeValue statusChangeValueData = new CharaStatus.S_StatusChangeValue(mNumber, charaId, addHpValue, addSpValue, addAtkValue, addDefValue, addSpdValue, addCriticalValue, addAvoideValue, addFireValue, addWaterValue, addThunderValue, addLightValue, addDarkValue, addResValue, addPreValue, addMrsValue);

            string keyEquipSta = mNumber.ToString() + charaId.ToString();
            s_statusChangeValueDic.Add(keyEquipSta, statusChangeValueData);

            // 現在の雇用者数を追加
            GuildStatus.S_GuildNowStatus gnStatus = GuildStatusManager.Instance.s_guildNowStatus;
            // The guild status is read, incremented and written back as a whole.
            gnStatus.gildNowMemberValue++;
            GuildStatusManager.Instance.s_guildNowStatus = gnStatus;

            // 金銭の消費
            int cost = hireChara.hireCharaCost;
            // The hire cost is taken from the gold resource entry by plain subtraction.
            int goldValue = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;
            GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue = goldValue - cost;

            // 雇用したキャラクターのダメージデータを作る
            mNumber = memberCount;
            charaId = hireChara.hireCharaId;
            int hpDam = 0;
            int spDam = 0;
            string damageKey = mNumber.ToString() + charaId.ToString();
            // Damage starts at 0 for both HP and SP. CharaLevelStatusReset and
            // ReturnGuildSetDamageStatus need this entry to exist for every member.
            CharaStatus.S_DamageStatus damageStatus = new CharaStatus.S_DamageStatus(mNumber, charaId, hpDam, spDam);
            s_damageStatus.Add(damageKey, damageStatus);

            // 最後にいじったデータを初期化
            this.addHpValue = 0;
            // The add totals are zeroed so that the next hire's AddItem calls start from nothing;
            // the skill fields are left as they are.
            this.addSpValue = 0;
            this.addAtkValue = 0;
            this.addDefValue = 0;
            this.addSpdValue = 0;
            this.addCriticalValue = 0;
            this.addAvoideValue = 0;
            this.addFireValue = 0;
            this.addWaterValue = 0;
            this.addThunderValue = 0;
            this.addLightValue = 0;
            this.addDarkValue = 0;
            this.addResValue = 0;
            this.addPreValue = 0;
            this.addMrsValue = 0;
        }

        /// <summary>
        /// スキルの取得
        /// </summary>
        /// <param name="_growType">Growtype.</param>
        /// <param name="_hireCharaLevel">Hire chara level.</param>
        private void SetSkill(string _growType, int _hireCharaLevel)
        {
            // 獲得したスキルを確認
            int levelIni = 1;
            // All nine skill fields start at 0. Each level row from 1 up to the hire level then
            // overwrites a slot only with a non-zero id, so the highest level that fills a slot
            // wins. Example: slot 1 gets 10 at level 1 and 12 at level 3, so a level 3 hire ends
            // with 12. A slot that is never filled stays 0.
            combSkill1 = 0;
            combSkill2 = 0;
            combSkill3 = 0;
            combSkill4 = 0;
            combSkill5 = 0;
            advSkill1 = 0;
            advSkill2 = 0;
            advSkill3 = 0;
            advSkill4 = 0;

            // 保持しているスキルを更新する
            for (; _hireCharaLevel >= levelIni; levelIni++)
            {
                string expKey = _growType + levelIni.ToString();

                // Each level from 1 up needs a row, since exp is read without testing for null.
                Experience exp = DataBaseHolder_GuildMaster.Instance.GetExperience(expKey);

                // 戦闘スキルは5個
                if (exp.combatskill1 > 0)
                {
                    combSkill1 = exp.combatskill1;
                }
                if (exp.combatskill2 > 0)
                {
                    combSkill2 = exp.combatskill2;
                }
                if (exp.combatskill3 > 0)
                {
                    combSkill3 = exp.combatskill3;
                }
                if (exp.combatskill4 > 0)
                {
                    combSkill4 = exp.combatskill4;
                }
                if (exp.combatskill5 > 0)
                {
                    combSkill5 = exp.combatskill5;
                }

                // 冒険スキルは4個
                if (exp.adventurerskill1 > 0)
                {
                    advSkill1 = exp.adventurerskill1;
                }
                if (exp.adventurerskill2 > 0)
                {
                    advSkill2 = exp.adventurerskill2;
                }
                if (exp.adventurerskill3 > 0)
                {
                    advSkill3 = exp.adventurerskill3;
                }
                if (exp.adventurerskill4 > 0)
                {
                    advSkill4 = exp.adventurerskill4;
                }
            }
        }
        /// <summary>
        /// 今所持してるアイテム数と装備の試算
        /// </summary>
        /// <param name="hireChara">Hire chara.</param>
        void CheckPossessionItems(CharaStatus.S_HireChara hireChara)
        {
            // 所持品で所持品なし状態だったら除外する
            Dictionary<string, ItemList.S_HoldItem> holdItemDic = ItemListManager.Instance.s_holdItem;
            // number is seeded with the highest hold number currently held, or 0 for an empty
            // list, and AddItem adds 1 before each use. With a highest number of 12, the weapon
            // becomes 13 and the armor 14.
            if (holdItemDic.Count != 0)
            {
                number = holdItemDic.Max(x => x.Value.holdNumber);
            }
            else
            {
                // 所持品が空なら0番からスタート
                number = 0;
            }

            // 同じならアイテムを付与
            int mNumber = memberCount;
            int charaId = hireChara.hireCharaId;

            int iWeapon = 0;
            int iWeaponItem = 0;
            int iArmor = 0;
            int iArmorItem = 0;
            int iAccessory1 = 0;
            int iAccessory1Item = 0;
            int iAccessory2 = 0;
            int iAccessory2Item = 0;

            string keyEquipItem = string.Empty;

            // 武器
            if (hireChara.hireEquipWeapon != 0)
            {
                // itemNumber must be set before AddItem, which reads it. Afterwards, number holds
                // the hold number that AddItem just used.
                itemNumber = hireChara.hireEquipWeapon;

                AddItem(hireChara);

                iWeapon = number;
                iWeaponItem = itemNumber;
            }

            // メンバー情報と照らし合わせて一致してるなら付与する
            keyEquipItem = memberCount.ToString() + charaId.ToString();
            // During a hire no entry exists yet at this point, so the weapon block creates one
            // holding the weapon and zeros. The armor and accessory blocks then find it and set
            // their own slot. A slot whose starting item is 0 is written as 0.
            if (s_equipItem.ContainsKey(keyEquipItem))
            {
                s_equipItem[keyEquipItem].equipWeapon = iWeapon;
                s_equipItem[keyEquipItem].equipWeaponItem = iWeaponItem;
            }
            else
            {
                CharaStatus.S_EquipItem equipitemData = new CharaStatus.S_EquipItem(mNumber, charaId, iWeapon, iWeaponItem, iArmor, iArmorItem, iAccessory1, iAccessory1Item, iAccessory2, iAccessory2Item);
                s_equipItem.Add(keyEquipItem, equipitemData);
            }

            // 防具
            if (hireChara.hireEquipArmor != 0)
            {
                itemNumber = hireChara.hireEquipArmor;

                AddItem(hireChara);

                iArmor = number;
                iArmorItem = itemNumber;
            }

            // メンバー情報と照らし合わせて一致してるなら付与する
            keyEquipItem = memberCount.ToString() + charaId.ToString();
            if (s_equipItem.ContainsKey(keyEquipItem))
            {
                s_equipItem[keyEquipItem].equipArmor = iArmor;
                s_equipItem[keyEquipItem].equipArmorItem = iArmorItem;
            }
            else
            {
                CharaStatus.S_EquipItem equipitemData = new CharaStatus.S_EquipItem(mNumber, charaId, iWeapon, iWeaponItem, iArmor, iArmorItem, iAccessory1, iAccessory1Item, iAccessory2, iAccessory2Item);
                s_equipItem.Add(keyEquipItem, equipitemData);
            }

            // 指輪
            if (hireChara.hireEquipAccessory1 != 0)
            {
                itemNumber = hireChara.hireEquipAccessory1;

                AddItem(hireChara);

                iAccessory1 = number;
                iAccessory1Item = itemNumber;
            }

            // メンバー情報と照らし合わせて一致してるなら付与する
            keyEquipItem = memberCount.ToString() + charaId.ToString();
            // Each slot block checks the key again, so the code works whichever slot happens to
            // create the entry.
            if (s_equipItem.ContainsKey(keyEquipItem))
            {
                s_equipItem[keyEquipItem].equipAccessory1 = iAccessory1;
                s_equipItem[keyEquipItem].equipAccessory1Item = iAccessory1Item;
            }
            else
            {
                CharaStatus.S_EquipItem equipitemData = new CharaStatus.S_EquipItem(mNumber, charaId, iWeapon, iWeaponItem, iArmor, iArmorItem, iAccessory1, iAccessory1Item, iAccessory2, iAccessory2Item);
                s_equipItem.Add(keyEquipItem, equipitemData);
            }

            // 指輪
            if (hireChara.hireEquipAccessory2 != 0)
            {
                itemNumber = hireChara.hireEquipAccessory2;

                AddItem(hireChara);

                iAccessory2 = number;
                iAccessory2Item = itemNumber;
            }

            // メンバー情報と照らし合わせて一致してるなら付与する
            keyEquipItem = memberCount.ToString() + charaId.ToString();
            if (s_equipItem.ContainsKey(keyEquipItem))
            {
                s_equipItem[keyEquipItem].equipAccessory2 = iAccessory2;
                s_equipItem[keyEquipItem].equipAccessory2Item = iAccessory2Item;
            }
            else
            {
                CharaStatus.S_EquipItem equipitemData = new CharaStatus.S_EquipItem(mNumber, charaId, iWeapon, iWeaponItem, iArmor, iArmorItem, iAccessory1, iAccessory1Item, iAccessory2, iAccessory2Item);
                s_equipItem.Add(keyEquipItem, equipitemData);
            }
        }

        /// <summary>
        /// 雇用キャラから装備アイテムを取得した場合のアイテム追加
        /// </summary>
        /// <param name="hireChara">Hire chara.</param>
        void AddItem(CharaStatus.S_HireChara hireChara)
        {
            // 装備する中で最大のナンバーを取得する
            number = number + 1;
            // holdNumber is the incremented number, one above the previous highest, and is used
            // for both dictionary keys below.
            int holdNumber = number;
            int holdItemId = itemNumber;
            // The item is stored as equipped (flag 1) to this hire. The two fields below take the
            // member number and the character id, under the names charaId and charaNumber as they
            // stand.
            int itemEquipFlag = 1;
            int charaId = memberCount;
            int charaNumber = hireChara.hireCharaId;
            int itemLevel = 1;

            // アイテムを取得して必要な情報を取る
            Item dataBaseItem = DataBaseHolder_GuildMaster.Instance.GetItem(holdItemId);
            // GetItem must return a row for this id, since its fields are read directly.
            int itemGroupId = dataBaseItem.groupid;
            int equip01 = dataBaseItem.equippossible1;
            int equip02 = dataBaseItem.equippossible2;
            int equip03 = dataBaseItem.equippossible3;
            int equip04 = dataBaseItem.equippossible4;
            int equip05 = dataBaseItem.equippossible5;
            int equip06 = dataBaseItem.equippossible6;
            int equip07 = dataBaseItem.equippossible7;
            int equip08 = dataBaseItem.equippossible8;

            // Item data is keyed by the item id followed by the item level, both as digits: item
            // 1203 at level 1 gives "12031".
            ItemData itemData = DataBaseHolder_GuildMaster.Instance.GetItemDataList(holdItemId.ToString() + itemLevel.ToString());

            int sellMoney = itemData.sellmoney;
            int atk = itemData.atk;
            int def = itemData.def;
            int materialName1 = itemData.materialname1;
            int payValue1 = itemData.payvalue1;
            int materialName2 = itemData.materialname2;
            int payValue2 = itemData.payvalue2;

            // リストに登録
            ItemList.S_HoldItem itemStatu = new ItemList.S_HoldItem(holdNumber, holdItemId, itemEquipFlag, charaId, charaNumber, itemLevel, sellMoney, atk, def, itemGroupId, equip01, equip02, equip03, equip04, equip05, equip06, equip07, equip08, materialName1, payValue1, materialName2, payValue2);

            // The key is hold number, underscore, item id, as in "13_1203". The Add below throws
            // if s_holdItem already has that key.
            string key = holdNumber.ToString() + "_" + holdItemId.ToString();

            // 所持品に追加する
            ItemListManager.Instance.s_holdItem.Add(key, itemStatu);

            // また別のステータスとして登録、効果変動分を登録
            holdNumber = number;
            holdItemId = itemNumber;
            int hpValue = itemData.hp_max;
            int spValue = itemData.sp_max;
            int atkValue = itemData.atk;
            int defValue = itemData.def;
            int spdValue = itemData.spd;
            int criticalValue = itemData.critical;
            int avoideValue = itemData.avoide;
            int fireTole = itemData.tol_fire;
            int waterTole = itemData.tol_water;
            int thunderTole = itemData.tol_thunder;
            int lightTole = itemData.tol_light;
            int darkTole = itemData.tol_dark;
            int resTole = itemData.tol_res;
            int preTole = itemData.tol_prs;
            int mrsTole = itemData.tol_mrs;

            ItemList.S_HoldItemStatus holdItemStatu = new ItemList.S_HoldItemStatus(holdNumber, holdItemId, hpValue, spValue, atkValue, defValue, spdValue, criticalValue, avoideValue, fireTole, waterTole, thunderTole, lightTole, darkTole, resTole, preTole, mrsTole);

            // The status entry uses the same key as the held item, which is what
            // ResetEquipCharaStatus and SetStatusChangeValue look up later.
            string itemKey = holdNumber.ToString() + "_" + holdItemId.ToString();
            // 所持品ステータスに追加する
            ItemListManager.Instance.s_holdItemStatus.Add(itemKey, holdItemStatu);

            // ステータス変動加算分
            addHpValue = addHpValue + itemData.hp_max;
            // The totals grow across every AddItem call in one hire: a weapon with atk 10 and a
            // ring with atk 3 leave addAtkValue at 13.
            addSpValue = addSpValue + itemData.sp_max;
            addAtkValue = addAtkValue + itemData.atk;
            addDefValue = addDefValue + itemData.def;
            addSpdValue = addSpdValue + itemData.spd;
            addCriticalValue = addCriticalValue + itemData.critical;
            addAvoideValue = addAvoideValue + itemData.avoide;
            addFireValue = addFireValue + itemData.tol_fire;
            addWaterValue = addWaterValue + itemData.tol_water;
            addThunderValue = addThunderValue + itemData.tol_thunder;
            addLightValue = addLightValue + itemData.tol_light;
            addDarkValue = addDarkValue + itemData.tol_dark;
            addResValue = addResValue + itemData.tol_res;
            addPreValue = addPreValue + itemData.tol_prs;
            addMrsValue = addMrsValue + itemData.tol_mrs;
        }

        /// <summary>
        /// メンバー個別クラスの解雇ボタン押下
        /// </summary>
        /// <param name="memberChara">Member chara.</param>
        public void ClickCharaDismissalButton(CharaStatus.S_MemberChara memberChara)
        {
            // ギルドメンバーの所属数をチェックし、1以下に成らないようにする
            GuildStatus.S_GuildNowStatus nowGuildStatu = GuildStatusManager.Instance.s_guildNowStatus;
            // Dismissal is refused only when the count is exactly 1, so the last counted member
            // cannot be dismissed.
            if (nowGuildStatu.gildNowMemberValue == 1)
            {
                return;
            }

            // この時点で解雇していいのなら解雇処理を開始する
            // 解雇フラグを3にする
            memberChara.dismissFlag = 3;
            // The member entry is kept with dismissFlag 3 instead of being removed. The hiring
            // limit check then skips it, while its member number still counts toward the next
            // number.
            string dismissKey = memberChara.memberId.ToString() + memberChara.memberCharaId.ToString();
            s_memberCharaDic[dismissKey] = memberChara;

            // ステータス変動データも消す
            string statusChangeKey = memberChara.memberId.ToString() + memberChara.memberCharaId.ToString();
            // The status change, combat skill and adventure skill entries are removed only when
            // present, so dismissing a member that lacks one of them does not throw.
            if (s_statusChangeValueDic.ContainsKey(statusChangeKey))
            {
                s_statusChangeValueDic.Remove(statusChangeKey);
            }

            // 戦闘スキルデータを消す
            string combatSkillKey = memberChara.memberId.ToString() + memberChara.memberCharaId.ToString();
            if (s_equipCombatSkill.ContainsKey(combatSkillKey))
            {
                s_equipCombatSkill.Remove(combatSkillKey);
            }

            // 冒険スキルデータを消す
            string advSkillKey = memberChara.memberId.ToString() + memberChara.memberCharaId.ToString();
            if (s_equipAdvSkill.ContainsKey(advSkillKey))
            {
                s_equipAdvSkill.Remove(advSkillKey);
            }

            int eWeapon = 0;
            int eWeaponItem = 0;

            string equipKey = memberChara.memberId.ToString() + memberChara.memberCharaId.ToString();
            // For each slot with a non-zero hold number, the held item is marked unequipped
            // through ItemsNotImplemented; the item itself stays in the item list. The equipment
            // entry is then removed.
            if (s_equipItem.ContainsKey(equipKey))
            {
                // 装備中のアイテムを解除する
                CharaStatus.S_EquipItem returnEquip = s_equipItem[equipKey];

                // Slots are tested on the hold number only; eWeapon and eWeaponItem are reused for
                // every slot.
                if (returnEquip.equipWeapon != 0)
                {
                    eWeapon = returnEquip.equipWeapon;
                    eWeaponItem = returnEquip.equipWeaponItem;
                    ItemsNotImplemented(eWeapon, eWeaponItem);
                }

                if (returnEquip.equipArmor != 0)
                {
                    eWeapon = returnEquip.equipArmor;
                    eWeaponItem = returnEquip.equipArmorItem;
                    ItemsNotImplemented(eWeapon, eWeaponItem);
                }

                if (returnEquip.equipAccessory1 != 0)
                {
                    eWeapon = returnEquip.equipAccessory1;
                    eWeaponItem = returnEquip.equipAccessory1Item;
                    ItemsNotImplemented(eWeapon, eWeaponItem);
                }

                if (returnEquip.equipAccessory2 != 0)
                {
                    eWeapon = returnEquip.equipAccessory2;
                    eWeaponItem = returnEquip.equipAccessory2Item;
                    ItemsNotImplemented(eWeapon, eWeaponItem);
                }

                // 装備中のアイテムを解除したら装備データは削除する
                s_equipItem.Remove(equipKey);
            }

            // 出発チームのデータを削除する
            CheckDismissalDisPatchParty(memberChara);

            // パーティの編成メンバーを調べて解雇メンバがいたら消す
            CheckDismissalDispatchPartyPreset(memberChara);

            // 探索中のサイドクエストに出向いてたなら誰かを呼び戻す
            CheckDismissalCurrentSideQuest(memberChara);

            // 戦闘メンバーに編成されているメンバーなら解除する
            CheckDismissalBattleParty(memberChara);
            // All five party checks match on memberCharaId, the character id, not on the member
            // number.
            CheckDismissalBattlePartyPreset(memberChara);

            // 現在の雇用者数を減らす
            GuildStatus.S_GuildNowStatus limitedGuildStatu = GuildStatusManager.Instance.s_guildNowStatus;
            // The count is decremented only after all cleanup, matching the increment made when
            // hiring.
            limitedGuildStatu.gildNowMemberValue--;
            GuildStatusManager.Instance.s_guildNowStatus = limitedGuildStatu;
        }

        /// <summary>
        /// 解雇キャラが戦闘パーティに編成されているかどうかを調べて、戦闘キャラから削除する
        /// </summary>
        void CheckDismissalBattleParty(CharaStatus.S_MemberChara memberChara)
        {
            // Clears the dismissed character from the battle party list, matching the first entry
            // whose partyCharaId equals the character id. Find returns null when there is none,
            // and then nothing changes.
            List<PartySetting.S_BattleParty> partyList = PartySettingManager.Instance.s_battleParty;
            PartySetting.S_BattleParty battleParty = partyList.Find(x => x.partyCharaId == memberChara.memberCharaId);
            int index = 0;
            int key = 0;
            int partyId = -1;
            int partyCharaId = -1;
            int spd = 0;
            int dispatchFlag = 0;

            if (battleParty != null)
            {
                // The list position is taken as partyId - 1, so partyId 3 is replaced at index 2.
                // The list is therefore expected to be ordered by partyId, starting from 1.
                index = battleParty.partyId - 1;
                key = battleParty.partyId;
                spd = battleParty.nowSpdValue;

                // The replacement keeps the party id and the speed, puts -1 in the next two fields
                // and 0 in the flag.
                PartySetting.S_BattleParty newBattleParty = new PartySetting.S_BattleParty(key, partyId, partyCharaId, spd, dispatchFlag);

                // 解雇キャラのパーティを削除する
                PartySettingManager.Instance.s_battleParty[index] = newBattleParty;
            }
        }

        /// <summary>
        /// 解雇キャラが戦闘パーティに編成されていたかどうかを調べて、パーティを削除する
        /// </summary>
        void CheckDismissalBattlePartyPreset(CharaStatus.S_MemberChara memberChara)
        {
            // FindAll never returns null, so the null checks below always pass; a slot with no
            // match gives an empty list, and its loop does nothing.
            List<PartySetting.S_BattlePartyPreset> presetList = PartySettingManager.Instance.s_battlePartyPreset;
            // Each of the four slots is searched separately, so a preset is rewritten once for
            // each slot that held the character.
            List<PartySetting.S_BattlePartyPreset> pt01 = presetList.FindAll(x => x.presetChara01Id == memberChara.memberCharaId);
            List<PartySetting.S_BattlePartyPreset> pt02 = presetList.FindAll(x => x.presetChara02Id == memberChara.memberCharaId);
            List<PartySetting.S_BattlePartyPreset> pt03 = presetList.FindAll(x => x.presetChara03Id == memberChara.memberCharaId);
            List<PartySetting.S_BattlePartyPreset> pt04 = presetList.FindAll(x => x.presetChara04Id == memberChara.memberCharaId);
            int index = 0;
            int presetId = 0;
            int presetmember01Id = -1;
            int presetChara01Id = -1;
            int presetdispath01Flag = 0;
            int presetmember02Id = -1;
            int presetChara02Id = -1;
            int presetdispath02Flag = 0;
            int presetmember03Id = -1;
            int presetChara03Id = -1;
            int presetdispath03Flag = 0;
            int presetmember04Id = -1;
            int presetChara04Id = -1;
            int presetdispath04Flag = 0;

            if (pt01 != null)
            {
                foreach (PartySetting.S_BattlePartyPreset preset in pt01)
                {
                    presetId = preset.presetId;
                    presetmember01Id = -1;
                    presetChara01Id = -1;
                    presetdispath01Flag = 0;

                    PartySetting.S_BattlePartyPreset newPreset = new PartySetting.S_BattlePartyPreset(presetId, presetmember01Id, presetChara01Id, presetdispath01Flag, preset.presetmember02Id, preset.presetChara02Id, preset.presetdispath02Flag, preset.presetmember03Id, preset.presetChara03Id, preset.presetdispath03Flag, preset.presetmember04Id, preset.presetChara04Id, preset.presetdispath04Flag);

                    // The replacement keeps the other three slots from the preset as found and is
                    // written at list position presetId, so presetId 2 goes to index 2.
                    PartySettingManager.Instance.s_battlePartyPreset[presetId] = newPreset;
                }
            }

            if (pt02 != null)
            {
                foreach (PartySetting.S_BattlePartyPreset preset in pt02)
                {
                    index = preset.presetId - 1;
                    presetId = preset.presetId;
                    presetmember02Id = -1;
                    presetChara02Id = -1;
                    presetdispath02Flag = 0;

                    PartySetting.S_BattlePartyPreset newPreset = new PartySetting.S_BattlePartyPreset(presetId, preset.presetmember01Id, preset.presetChara01Id, preset.presetdispath01Flag, presetmember02Id, presetChara02Id, presetdispath02Flag, preset.presetmember03Id, preset.presetChara03Id, preset.presetdispath03Flag, preset.presetmember04Id, preset.presetChara04Id, preset.presetdispath04Flag);

                    // Each loop builds its replacement from the preset as FindAll found it, not
                    // from a version that an earlier loop may already have written.
                    PartySettingManager.Instance.s_battlePartyPreset[presetId] = newPreset;
                }
            }

            if (pt03 != null)
            {
                foreach (PartySetting.S_BattlePartyPreset preset in pt03)
                {
                    index = preset.presetId - 1;
                    presetId = preset.presetId;
                    presetmember03Id = -1;
                    presetChara03Id = -1;
                    presetdispath03Flag = 0;

                    PartySetting.S_BattlePartyPreset newPreset = new PartySetting.S_BattlePartyPreset(presetId, preset.presetmember01Id, preset.presetChara01Id, preset.presetdispath01Flag, preset.presetmember02Id, preset.presetChara02Id, preset.presetdispath02Flag, presetmember03Id, presetChara03Id, presetdispath03Flag, preset.presetmember04Id, preset.presetChara04Id, preset.presetdispath04Flag);

                    PartySettingManager.Instance.s_battlePartyPreset[presetId] = newPreset;
                }
            }

            if (pt04 != null)
            {
                foreach (PartySetting.S_BattlePartyPreset preset in pt04)
                {
                    index = preset.presetId - 1;
                    presetId = preset.presetId;
                    presetmember04Id = -1;
                    presetChara04Id = -1;
                    presetdispath04Flag = 0;

                    PartySetting.S_BattlePartyPreset newPreset = new PartySetting.S_BattlePartyPreset(presetId, preset.presetmember01Id, preset.presetChara01Id, preset.presetdispath01Flag, preset.presetmember02Id, preset.presetChara02Id, preset.presetdispath02Flag, preset.presetmember03Id, preset.presetChara03Id, preset.presetdispath03Flag, presetmember04Id, presetChara04Id, presetdispath04Flag);

                    PartySettingManager.Instance.s_battlePartyPreset[presetId] = newPreset;
                }
            }
        }

        /// <summary>
        /// Clears the dismissed character from the dispatch party list. The match compares the
        /// entry's memberId field with the character id, and only the first match is replaced.
        /// </summary>
        void CheckDismissalDisPatchParty(CharaStatus.S_MemberChara memberChara)
        {
            List<PartySetting.S_DispatchParty> dpList = PartySettingManager.Instance.s_dispatchParty;

            // 出発パーティの一覧にそのキャラがいるかどうかを調べる
            PartySetting.S_DispatchParty dpParty = dpList.Find(x => x.memberId == memberChara.memberCharaId);

            int key = 0;
            int memberId = -1;
            int dispatchFlag = -1;
            int spd = 0;

            if (dpParty != null)
            {
                key = dpParty.partyId;
                // The replacement keeps partyId, sets memberId and dispatchFlag to -1 and speed to
                // 0, and is written at list position partyId, so partyId 1 goes to index 1.
                PartySetting.S_DispatchParty newParty = new PartySetting.S_DispatchParty(key, memberId, dispatchFlag, spd);

                PartySettingManager.Instance.s_dispatchParty[key] = newParty;
            }
        }

        /// <summary>
        /// Removes the dismissed character from every dispatch preset slot it occupies, slot by
        /// slot, writing each replacement at list position presetId.
        /// </summary>
        void CheckDismissalDispatchPartyPreset(CharaStatus.S_MemberChara memberChara)
        {
            List<PartySetting.S_DispatchPartyPreset> presetList = PartySettingManager.Instance.s_dispatchPartyPreset;

            // 所属パーティのリストにあなたがいるか調べて
            List<PartySetting.S_DispatchPartyPreset> dp01 = presetList.FindAll(x => x.presetChara01Id == memberChara.memberCharaId);
            List<PartySetting.S_DispatchPartyPreset> dp02 = presetList.FindAll(x => x.presetChara02Id == memberChara.memberCharaId);
            List<PartySetting.S_DispatchPartyPreset> dp03 = presetList.FindAll(x => x.presetChara03Id == memberChara.memberCharaId);
            List<PartySetting.S_DispatchPartyPreset> dp04 = presetList.FindAll(x => x.presetChara04Id == memberChara.memberCharaId);

            int key = 0;
            int presetmember01Id = -1;
            int presetChara01Id = -1;
            int presetdispath01Flag = 0;
            int presetmember02Id = -1;
            int presetChara02Id = -1;
            int presetdispath02Flag = 0;
            int presetmember03Id = -1;
            int presetChara03Id = -1;
            int presetdispath03Flag = 0;
            int presetmember04Id = -1;
            int presetChara04Id = -1;
            int presetdispath04Flag = 0;

            // FindAll returns an empty list rather than null when nothing matches, so these blocks
            // simply do nothing in that case.
            if (dp01 != null)
            {
                foreach (PartySetting.S_DispatchPartyPreset preset in dp01)
                {
                    key = preset.presetId;
                    presetmember01Id = -1;
                    presetChara01Id = -1;
                    presetdispath01Flag = 0;

                    // Slot 1 goes back to -1, -1 and 0, while slots 2 to 4 are copied from the
                    // preset as found.
                    PartySetting.S_DispatchPartyPreset newPreset = new PartySetting.S_DispatchPartyPreset(key, presetmember01Id, presetChara01Id, presetdispath01Flag, preset.presetmember02Id, preset.presetChara02Id, preset.presetdispath02Flag, preset.presetmember03Id, preset.presetChara03Id, preset.presetdispath03Flag, preset.presetmember04Id, preset.presetChara04Id, preset.presetdispath04Flag);

                    PartySettingManager.Instance.s_dispatchPartyPreset[key] = newPreset;
                }
            }

            if (dp02 != null)
            {
                foreach (PartySetting.S_DispatchPartyPreset preset in dp02)
                {
                    key = preset.presetId;
                    presetmember02Id = -1;
                    presetChara02Id = -1;
                    presetdispath02Flag = 0;

                    PartySetting.S_DispatchPartyPreset newPreset = new PartySetting.S_DispatchPartyPreset(key, preset.presetmember01Id, preset.presetChara01Id, preset.presetdispath01Flag, presetmember02Id, presetChara02Id, presetdispath02Flag, preset.presetmember03Id, preset.presetChara03Id, preset.presetdispath03Flag, preset.presetmember04Id, preset.presetChara04Id, preset.presetdispath04Flag);

                    PartySettingManager.Instance.s_dispatchPartyPreset[key] = newPreset;
                }
            }

            if (dp03 != null)
            {
                foreach (PartySetting.S_DispatchPartyPreset preset in dp03)
                {
                    key = preset.presetId;
                    presetmember03Id = -1;
                    presetChara03Id = -1;
                    presetdispath03Flag = 0;

                    PartySetting.S_DispatchPartyPreset newPreset = new PartySetting.S_DispatchPartyPreset(key, preset.presetmember01Id, preset.presetChara01Id, preset.presetdispath01Flag, preset.presetmember02Id, preset.presetChara02Id, preset.presetdispath02Flag, presetmember03Id, presetChara03Id, presetdispath03Flag, preset.presetmember04Id, preset.presetChara04Id, preset.presetdispath04Flag);

                    PartySettingManager.Instance.s_dispatchPartyPreset[key] = newPreset;
                }
            }

            if (dp04 != null)
            {
                foreach (PartySetting.S_DispatchPartyPreset preset in dp04)
                {
                    key = preset.presetId;
                    presetmember04Id = -1;
                    presetChara04Id = -1;
                    presetdispath04Flag = 0;

                    PartySetting.S_DispatchPartyPreset newPreset = new PartySetting.S_DispatchPartyPreset(key, preset.presetmember01Id, preset.presetChara01Id, preset.presetdispath01Flag, preset.presetmember02Id, preset.presetChara02Id, preset.presetdispath02Flag, preset.presetmember03Id, preset.presetChara03Id, preset.presetdispath03Flag, presetmember04Id, presetChara04Id, presetdispath04Flag);

                    PartySettingManager.Instance.s_dispatchPartyPreset[key] = newPreset;
                }
            }
        }

        /// <summary>
        /// Removes the dismissed character from every current side quest slot, writing each
        /// replacement under the dictionary key equal to its sideQuestId.
        /// </summary>
        void CheckDismissalCurrentSideQuest(CharaStatus.S_MemberChara memberChara)
        {
            Dictionary<int, PartySetting.S_CurrentSideQuest> sqList = PartySettingManager.Instance.s_currentSideQuest;

            // りストで登録されてるあなたのキャラを確認する
            List<KeyValuePair<int, PartySetting.S_CurrentSideQuest>> sqPt01 = sqList.ToList().FindAll(x => x.Value.member01Id == memberChara.memberCharaId);
            // Each search works on its own list copy of the dictionary, so the writes to
            // s_currentSideQuest inside the loops below do not disturb any enumeration of the
            // dictionary itself.
            List<KeyValuePair<int, PartySetting.S_CurrentSideQuest>> sqPt02 = sqList.ToList().FindAll(x => x.Value.member02Id == memberChara.memberCharaId);
            List<KeyValuePair<int, PartySetting.S_CurrentSideQuest>> sqPt03 = sqList.ToList().FindAll(x => x.Value.member03Id == memberChara.memberCharaId);
            List<KeyValuePair<int, PartySetting.S_CurrentSideQuest>> sqPt04 = sqList.ToList().FindAll(x => x.Value.member04Id == memberChara.memberCharaId);

            int sideQuestId = 0;
            int member01Id = -1;
            int dispathCharaId01 = -1;
            int dispath01Flag = 0;
            int member02Id = -1;
            int dispathCharaId02 = -1;
            int dispath02Flag = 0;
            int member03Id = -1;
            int dispathCharaId03 = -1;
            int dispath03Flag = 0;
            int member04Id = -1;
            int dispathCharaId04 = -1;
            int dispath04Flag = 0;

            if (sqPt01 != null)
            {
                foreach (KeyValuePair<int, PartySetting.S_CurrentSideQuest> sq in sqPt01)
                {
                    sideQuestId = sq.Value.sideQuestId;
                    member01Id = -1;
                    dispathCharaId01 = -1;
                    dispath01Flag = 0;

                    PartySetting.S_CurrentSideQuest newSq = new PartySetting.S_CurrentSideQuest(sideQuestId, member01Id, dispathCharaId01, dispath01Flag, sq.Value.member02Id, sq.Value.dispathCharaId02, sq.Value.dispath02Flag, sq.Value.member03Id, sq.Value.dispathCharaId03, sq.Value.dispath03Flag, sq.Value.member04Id, sq.Value.dispathCharaId04, sq.Value.dispath04Flag);

                    // The indexer replaces the entry when the key exists and adds a new one
                    // otherwise, so this code expects each dictionary key to equal its value's
                    // sideQuestId.
                    PartySettingManager.Instance.s_currentSideQuest[sideQuestId] = newSq;
                }
            }

            if (sqPt02 != null)
            {
                foreach (KeyValuePair<int, PartySetting.S_CurrentSideQuest> sq in sqPt02)
                {
                    sideQuestId = sq.Value.sideQuestId;
                    member02Id = -1;
                    dispathCharaId02 = -1;
                    dispath02Flag = 0;

                    PartySetting.S_CurrentSideQuest newSq = new PartySetting.S_CurrentSideQuest(sideQuestId, sq.Value.member01Id, sq.Value.dispathCharaId01, sq.Value.dispath01Flag, member02Id, dispathCharaId02, dispath02Flag, sq.Value.member03Id, sq.Value.dispathCharaId03, sq.Value.dispath03Flag, sq.Value.member04Id, sq.Value.dispathCharaId04, sq.Value.dispath04Flag);

                    PartySettingManager.Instance.s_currentSideQuest[sideQuestId] = newSq;
                }
            }

            if (sqPt03 != null)
            {
                foreach (KeyValuePair<int, PartySetting.S_CurrentSideQuest> sq in sqPt03)
                {
                    sideQuestId = sq.Value.sideQuestId;
                    member03Id = -1;
                    dispathCharaId03 = -1;
                    dispath03Flag = 0;

                    PartySetting.S_CurrentSideQuest newSq = new PartySetting.S_CurrentSideQuest(sideQuestId, sq.Value.member01Id, sq.Value.dispathCharaId01, sq.Value.dispath01Flag, sq.Value.member02Id, sq.Value.dispathCharaId02, sq.Value.dispath02Flag, member03Id, dispathCharaId03, dispath03Flag, sq.Value.member04Id, sq.Value.dispathCharaId04, sq.Value.dispath04Flag);

                    PartySettingManager.Instance.s_currentSideQuest[sideQuestId] = newSq;
                }
            }

            if (sqPt04 != null)
            {
                foreach (KeyValuePair<int, PartySetting.S_CurrentSideQuest> sq in sqPt04)
                {
                    sideQuestId = sq.Value.sideQuestId;
                    member04Id = -1;
                    dispathCharaId04 = -1;
                    dispath04Flag = 0;

                    PartySetting.S_CurrentSideQuest newSq = new PartySetting.S_CurrentSideQuest(sideQuestId, sq.Value.member01Id, sq.Value.dispathCharaId01, sq.Value.dispath01Flag, sq.Value.member02Id, sq.Value.dispathCharaId02, sq.Value.dispath02Flag, sq.Value.member03Id, sq.Value.dispathCharaId03, sq.Value.dispath03Flag, member04Id, dispathCharaId04, dispath04Flag);

                    PartySettingManager.Instance.s_currentSideQuest[sideQuestId] = newSq;
                }
            }
        }

        /// <summary>
        /// 解雇時に解雇したメンバーの装備を解除する処理
        /// </summary>
        /// <param name="equipItemNumber">Equip item number.</param>
        /// <param name="equipItemId">Equip item identifier.</param>
        void ItemsNotImplemented(int equipItemNumber, int equipItemId)
        {
            // Undoes what AddItem set on a held item: the equipped flag and both character fields
            // go back to 0. The key is hold number, underscore, item id, and s_holdItem must
            // contain it, or the indexer throws KeyNotFoundException.
            int itemEquipFlag = 0;
            int itemEquipCharaNumber = 0;
            int itemEquipCharaId = 0;

            string key = equipItemNumber.ToString() + "_" + equipItemId.ToString();
            ItemListManager.Instance.s_holdItem[key].itemEquipFlag = itemEquipFlag;
            ItemListManager.Instance.s_holdItem[key].itemEquipCharaNumber = itemEquipCharaNumber;
            ItemListManager.Instance.s_holdItem[key].itemEquipCharaId = itemEquipCharaId;
        }

        /// <summary>
        /// 雇用キャラを選択
        /// </summary>
        public void SetHireChara()
        {
            // 週ごとに管理する
            GuildStatus.S_GuildNowDate nowDate = GuildStatusManager.Instance.s_guildNowDate;

            // 週が1なら1周目→与えられているデータを見る
            // 現在の月を取得する
            if (nowDate.gildNowWeek == 1)
            {
                // Week 1 rebuilds the candidate list for the current month; other weeks only add
                // candidates through SetSecondWeekLater.
                int month = nowDate.gildNowMonth;

                // 雇用データを確認して、変動フラグを持っているキャラクターと変動フラグがあって、表示されているキャラを見比べて、一致しないものがあるなら消す
                List<Hire> hire = DataBaseHolder_GuildMaster.Instance.GetHire();
                // Only hire rows with a non-empty variableflag are kept for the check below.
                List<Hire> hireFlag = hire.FindAll(x => x.variableflag != string.Empty);

                // An array copy is walked so that entries can be removed from s_hireCharaDic
                // inside the loop.
                KeyValuePair<int, CharaStatus.S_HireChara>[] hireData = s_hireCharaDic.ToArray();

                for (int i = 0; i < hireData.Length; i++)
                {
                    KeyValuePair<int, CharaStatus.S_HireChara> data = hireData[i];

                    Hire hireObj = hireFlag.Find(x => x.id == data.Key);

                    // 条件にあてはまらないものを削除する
                    if (hireObj == null)
                    {
                        // Every listed candidate whose id has no flagged row is dropped, so only
                        // flagged candidates survive from the previous list.
                        s_hireCharaDic.Remove(data.Key);
                    }
                }

                List<HireData> hireFlagData = DataBaseHolder_GuildMaster.Instance.GetHireData();

                // 月ごとの雇用キャラデータを取得して、その中に今の月のやつを引き出す
                int id = 0;
                foreach (HireData data in hireFlagData)
                {
                    // Only HireData rows for the current month add candidates.
                    if (month == data.monthid)
                    {
                        // その中でeventに記録された物かどうかを確認して
                        int evnetCount = 0;
                        // Each row is compared against every employment record; a match breaks out
                        // of the loop, and that character is skipped.
                        foreach (CharaStatus.S_Employment emp in s_employment)
                        {
                            if (data.id == emp.empolyCharaId)
                            {
                                // eventと同じIDならイベント消化済みなのでbreakする
                                break;
                            }
                            else
                            {
                                // どれにもあてはまらない場合は採用する
                                if (evnetCount == s_employment.Count - 1)
                                {
                                    // Reached only at the last employment record when no earlier
                                    // record matched. Example: with records for 4 and 9, row 7
                                    // passes index 0; at index 1 the count equals Count - 1, and
                                    // the candidate is added. Row 4 breaks at index 0.
                                    Hire hireData_1 = DataBaseHolder_GuildMaster.Instance.GetHire(data.id);
                                    if (hireData_1 != null)
                                    {
                                        charaNum++;
                                        int charaNumber = charaNum;
                                        int id_1 = hireData_1.id;
                                        int level = hireData_1.hirelevel;
                                        int weapon = hireData_1.equipWeapon;
                                        int armor = hireData_1.equipArmor;
                                        int assec1 = hireData_1.equipAccessory1;
                                        int assec2 = hireData_1.equipAccessory2;
                                        int newFlag = 1;
                                        // The cost is parsed back from the string that
                                        // SetHireCharaData stored from the character's employcost,
                                        // so d_hireCharaData must hold this id.
                                        int cost = int.Parse(d_hireCharaData[id_1].hireEmployCost);

                                        // 雇用キャラ情報に格納
                                        CharaStatus.S_HireChara hireChara = new CharaStatus.S_HireChara(charaNumber, id_1, cost, level, weapon, armor, assec1, assec2, newFlag);
                                        // In this branch, an existing candidate with the same id
                                        // is replaced by the fresh one.
                                        if (!s_hireCharaDic.ContainsKey(id_1))
                                        {
                                            s_hireCharaDic.Add(id_1, hireChara);
                                        }
                                        else
                                        {
                                            s_hireCharaDic[id_1] = hireChara;
                                        }

                                        // Raises the stats in the hire data when the hire level is
                                        // above 1.
                                        SetLevelAboveStatus(hireData_1);
                                    }
                                }
                            }

                            evnetCount++;
                        }

                        // With no employment records the loop above runs zero times, so this block
                        // adds the row instead.
                        if (s_employment.Count == 0)
                        {
                            Hire hireData_1 = DataBaseHolder_GuildMaster.Instance.GetHire(data.id);
                            if (hireData_1 != null)
                            {
                                charaNum++;
                                int charaNumber = charaNum;
                                int id_1 = hireData_1.id;
                                int level = hireData_1.hirelevel;
                                int weapon = hireData_1.equipWeapon;
                                int armor = hireData_1.equipArmor;
                                int assec1 = hireData_1.equipAccessory1;
                                int assec2 = hireData_1.equipAccessory2;
                                int newFlag = 1;
                                int cost = int.Parse(d_hireCharaData[id_1].hireEmployCost);

                                // 雇用キャラ情報に格納
                                CharaStatus.S_HireChara hireChara = new CharaStatus.S_HireChara(
                                    charaNumber,
                                    id_1,
                                    cost,
                                    level,
                                    weapon,
                                    armor,
                                    assec1,
                                    assec2,
                                    newFlag
                                );
                                // In this branch, an existing candidate is kept as it is and not
                                // replaced.
                                if (!s_hireCharaDic.ContainsKey(id_1))
                                {
                                    s_hireCharaDic.Add(id_1, hireChara);
                                }

                                SetLevelAboveStatus(hireData_1);
                            }
                        }
                    }
                    else
                    {
                        // 最後のデータなら2週目以降の処理を行う
                        if (id == hireFlagData.Count - 1)
                        {
                            SetSecondWeekLater();
                            break;
                        }
                    }

                    id++;
                }

                // ID順に並び替えをして追加し直す
                // 並び替えの処理
                List<KeyValuePair<int, CharaStatus.S_HireChara>> hireSortedList = s_hireCharaDic.OrderBy(x => x.Key).ToList();

                // リストを消して追加し直す
                s_hireCharaDic.Clear();
                // ToList copied the sorted pairs out before Clear. The OrderBy query alone is lazy
                // and would have read the emptied dictionary, so nothing would be added back.
                foreach (KeyValuePair<int, CharaStatus.S_HireChara> hireSorted in hireSortedList)
                {
                    s_hireCharaDic.Add(hireSorted.Key, hireSorted.Value);
                }
            }
            else
            {
                // Weeks other than 1 keep the current list and only add candidates from variable
                // values.
                SetSecondWeekLater();
            }
        }

        /// <summary>
        /// 雇用キャラが2週目の時に走る処理
        /// </summary>
        public void SetSecondWeekLater()
        {
            // 今の変動値を見る
            List<GuildStatus.D_VariableValue> variableValue = GuildStatusManager.Instance.d_variableValue;

            // 雇用データを取得する
            List<Hire> hire = DataBaseHolder_GuildMaster.Instance.GetHire();

            // 金銭表示に変動値がついてるかどうかを確認
            int id = 0;
            // Only variable entries in group 3 are checked. A hire row matches when both its
            // variableflag name and its variablevalue equal the entry's.
            foreach (GuildStatus.D_VariableValue variable in variableValue)
            {
                if (variable.variablegroup == 3)
                {                    // ギルド名ではなくて表示されたキャラに変動値があるかどうか
                    string variableName = variable.variablename;
                    int variableValue_1 = variable.variablevalue;

                    foreach (Hire hireObj in hire)
                    {
                        //  変動値の文字列と一致するか変動したあと数値が一致するか
                        if (variableName == hireObj.variableflag && variableValue_1 == hireObj.variablevalue)
                        {
                            // 雇用名簿にいないかどうか
                            List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberList = s_memberCharaDic.ToList();
                            // Find on a list of pairs returns a default pair with a null Value
                            // when nothing matches, which is what the null test below detects.
                            KeyValuePair<string, CharaStatus.S_MemberChara> member = memberList.Find(x => x.Value.memberCharaId == hireObj.id);

                            // いるなら次に行く
                            if (member.Value != null)
                            {
                                // A character already in the member dictionary, dismissed or not,
                                // is not listed again.
                                continue;
                            }

                            // charaNum grows with every candidate built, including ones that
                            // replace an existing entry.
                            charaNum++;
                            int charaNumber = charaNum;
                            int id_1 = hireObj.id;
                            int level = hireObj.hirelevel;
                            int weapon = hireObj.equipWeapon;
                            int armor = hireObj.equipArmor;
                            int assec1 = hireObj.equipAccessory1;
                            int assec2 = hireObj.equipAccessory2;
                            int newFlag = 1;
                            int cost = int.Parse(d_hireCharaData[id_1].hireEmployCost);

                            // 雇用キャラ情報に格納
                            CharaStatus.S_HireChara hireChara = new CharaStatus.S_HireChara(charaNumber, id_1, cost, level, weapon, armor, assec1, assec2, newFlag);

                            // The indexer adds the candidate or replaces one with the same id, so
                            // running this again leaves a single entry per id.
                            s_hireCharaDic[id_1] = hireChara;

                            SetLevelAboveStatus(hireObj);
                        }
                    }
                }
                else
                {
                    if (id == variableValue.Count - 1)
                    {
                        break;
                    }
                }

                id++;
            }
        }

        /// <summary>
        /// 雇用キャラが中途採用の時（ステータスが上がっている時）にそのキャラのステータスを再計算して格納する
        /// </summary>
        void SetLevelAboveStatus(Hire hire)
        {
            // 一度1レベルキャラになってるので、データを更新する
            if (hire.hirelevel <= 1)
            {
                // Hires at level 1 or below keep the level 1 values that SetHireCharaData stored.
                return;
            }

            // Work is done only when SetAddStatusData has made an entry for this character, and
            // then only on the hire data entry with the same character id.
            foreach (KeyValuePair<int, CharaStatus.D_AddStatusData> addStatus in d_addStatusData)
            {
                if (addStatus.Value.charaId == hire.id)
                {
                    // Only fields of the values are written below, never keys, so enumerating this
                    // dictionary while writing through the indexer does not throw.
                    Dictionary<int, CharaStatus.D_HireCharaData> hireCharaDataDic = d_hireCharaData;
                    foreach (KeyValuePair<int, CharaStatus.D_HireCharaData> hire_ in hireCharaDataDic)
                    {
                        if (hire_.Value.hireCharaId == hire.id)
                        {
                            // キャラ情報を取ってくる
                            Charactor charaObj = DataBaseHolder_GuildMaster.Instance.GetCharactor(hire_.Value.hireCharaId);
                            // The level 1 values are taken from the character table, not from the
                            // stored hire data, so repeated calls give the same result.
                            int hireHpValue = charaObj.hp_ini;
                            int hireSpValue = charaObj.sp_ini;
                            int hireAtkValue = charaObj.atk_ini;
                            int hireDefValue = charaObj.def_ini;
                            int hireSpdValue = charaObj.spd_ini;

                            // Each stat below is placed on the line from the level 1 value up to
                            // the character's maximum at level 50: max - (50 - level) * (max -
                            // ini) / 49, with integer division. Example: max 300, ini 100,
                            // level 10 gives 300 - 40 * 200 / 49 = 300 - 163 = 137. Level 50
                            // returns the maximum. An ini value above the maximum makes the
                            // result exceed it, and the checks below cut it back.

                            // ステータスを計算して再格納する
                            hireHpValue = charaObj.hp_max - (50 - hire.hirelevel) * (charaObj.hp_max - hireHpValue) / 49;
                            hireSpValue = charaObj.sp_max - (50 - hire.hirelevel) * (charaObj.sp_max - hireSpValue) / 49;
                            hireAtkValue = charaObj.atk_max - (50 - hire.hirelevel) * (charaObj.atk_max - hireAtkValue) / 49;
                            hireDefValue = charaObj.def_max - (50 - hire.hirelevel) * (charaObj.def_max - hireDefValue) / 49;
                            hireSpdValue = charaObj.spd_max - (50 - hire.hirelevel) * (charaObj.spd_max - hireSpdValue) / 49;

                            // 値が最大レベルのやつを越えている場合は計算を再調整する
                            if (hireHpValue > charaObj.hp_max)
                            {
                                hireHpValue = charaObj.hp_max;
                            }
                            if (hireSpValue > charaObj.sp_max)
                            {
                                hireSpValue = charaObj.sp_max;
                            }
                            if (hireAtkValue > charaObj.atk_max)
                            {
                                hireAtkValue = charaObj.atk_max;
                            }
                            if (hireDefValue > charaObj.def_max)
                            {
                                hireDefValue = charaObj.def_max;
                            }
                            if (hireSpdValue > charaObj.spd_max)
                            {
                                hireSpdValue = charaObj.spd_max;
                            }

                            // The results go into the d_hireCharaData entry; a later listing
                            // computes them again from the level 1 values.
                            d_hireCharaData[hire.id].hireHpValue = hireHpValue;
                            // The values are written under key hire.id, which is the same entry as
                            // hire_, because SetHireCharaData keys the table by character id.
                            d_hireCharaData[hire.id].hireSpValue = hireSpValue;
                            d_hireCharaData[hire.id].hireAtkValue = hireAtkValue;
                            d_hireCharaData[hire.id].hireDefValue = hireDefValue;
                            d_hireCharaData[hire.id].hireSpdValue = hireSpdValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 雇用キャラに付与するNewフラグをオフにする
        /// </summary>
        public void ResetHireNewFlag()
        {
            // In week 1, the flags set on newly listed candidates stay on; in any other week,
            // every candidate's flag is set to 0. hire.Value is the stored object, so the change
            // sticks.
            int nowWeek = GuildStatusManager.Instance.s_guildNowDate.gildNowWeek;
            if (nowWeek != 1)
            {
                foreach (KeyValuePair<int, CharaStatus.S_HireChara> hire in s_hireCharaDic)
                {
                    hire.Value.hireNewFlag = 0;
                }
            }
        }

        /// <summary>
        /// 元キャラクターからレベルアップ時の増分を付与する
        /// </summary>
        /// <param name="charactor">Charactor.</param>
        public void SetAddStatusData(Charactor charactor)
        {
            // Derives one character's per-level stat increases, spread over 49 steps, and adds
            // them to d_addStatusData.
            string growType = charactor.growtype;
            int charaId = charactor.id;

            // ステータス取得
            int hpIni = charactor.hp_ini;
            int hpMax = charactor.hp_max;

            int spIni = charactor.sp_ini;
            int spMax = charactor.sp_max;

            int atkIni = charactor.atk_ini;
            int atkMax = charactor.atk_max;

            int defIni = charactor.def_ini;
            int defMax = charactor.def_max;

            int spdIni = charactor.spd_ini;
            int spdMax = charactor.spd_max;

            List<Experience> experienceList = DataBaseHolder_GuildMaster.Instance.GetExperience();
            int maxLevel = 0;
            foreach (Experience experience in experienceList)
            {
                if (charactor.growtype == experience.growtype)
                {
                    maxLevel = experience.levelvalue;
                }
            }

            // メモ、小数点以下が小数第二位以下が切り捨て
            int hpAddValue = 0;
            float spAddValue = 0;
            int atkAddValue = 0;
            int defAddValue = 0;
            int spdAddValue = 0;

            // With an empty growtype, every increase stays 0.
            if (charactor.growtype != string.Empty)
            {
                // Example: hp_max 300 and hp_ini 100 give 200 / 49 = 4.08, floored to 4. Floor
                // rounds down, so a negative difference such as -10 gives -1.
                hpAddValue = (int)System.Math.Floor((float)(hpMax - hpIni) / 49);
                atkAddValue = (int)System.Math.Floor((float)(atkMax - atkIni) / 49);
                defAddValue = (int)System.Math.Floor((float)(defMax - defIni) / 49);
                spdAddValue = (int)System.Math.Floor((float)(spdMax - spdIni) / 49);

                // SP keeps one decimal, cut rather than rounded: 40 / 49 = 0.816 becomes 8.16,
                // truncated to 8, then 0.8. Truncate goes toward zero, so -0.816 becomes -0.8.
                double workSpValue = (double)(spMax - spIni) / 49;
                workSpValue = System.Math.Truncate(workSpValue * 10) / 10;
                spAddValue = (float)workSpValue;
            }

            CharaStatus.D_AddStatusData addStatus = new CharaStatus.D_AddStatusData(charaId, hpAddValue, spAddValue, atkAddValue, defAddValue, spdAddValue);

            // Add throws ArgumentException if the character already has an entry, so
            // d_addStatusData must be empty, for example after ClearList, before SetHireCharaData
            // runs again.
            d_addStatusData.Add(charaId, addStatus);
        }

        /// <summary>
        /// 探索終了時にダメージ量をプレイヤー情報に記録していく
        /// </summary>
        public void ReturnGuildSetDamageStatus()
        {
            // Copies the damage recorded in the dungeon onto each member's damage entry, then
            // empties the dungeon's record after the loop, since it cannot be cleared while being
            // enumerated.
            foreach (KeyValuePair<string, DungeonSaveData.S_BattleDamage> battleDam in DungeonManager.Instance.s_battleDamage)
            {
                // もし不正なキーが記録されていたらスルーする
                if (battleDam.Value.memberId == -1 || battleDam.Value.memberCharaId == -1)
                {
                    continue;
                }

                // The key is member number followed by character id, the same format as
                // s_damageStatus. The entry must exist, or the indexer throws
                // KeyNotFoundException.
                string damageKey = battleDam.Value.memberId.ToString() + battleDam.Value.memberCharaId.ToString();

                // ダメージ量を記録する
                s_damageStatus[damageKey].damageHpValue = battleDam.Value.damageHpValue;
                // The recorded values replace the stored damage rather than being added to it.
                s_damageStatus[damageKey].damageSpValue = battleDam.Value.damageSpValue;
            }

            // 最後に、ダンジョン側に登録されてあるバトルダメージ記録データをクリアする
            DungeonManager.Instance.s_battleDamage.Clear();
        }

        /// <summary>
        /// 雇用キャラデータをセットする
        /// </summary>
        public void SetHireCharaData()
        {
            // キャラデータから雇用データに必要な情報を置いてく
            List<Charactor> charactorList = DataBaseHolder_GuildMaster.Instance.GetCharactor();
            // Builds one hire data entry for each character that has a race row and an image group
            // row with its id. Add throws on a repeated id, so d_hireCharaData and d_addStatusData
            // must be empty first.
            foreach (Charactor charactor in charactorList)
            {
                int id = charactor.id;
                string name = charactor.name;
                string imagegroup = charactor.imagegroup;
                // The cost is stored as a string; SetHireChara and SetSecondWeekLater parse it
                // back with int.Parse.
                string employCost = charactor.employcost.ToString();
                int expValue = 0;
                int fatigueValue = 0;
                int hpIni = charactor.hp_ini;
                int hpMax = 0;
                int spIni = charactor.sp_ini;
                int atkIni = charactor.atk_ini;
                int defIni = charactor.def_ini;
                int spdIni = charactor.spd_ini;
                int critical = charactor.critical;
                int avoide = charactor.avoide;
                int fireTole = charactor.tol_fire;
                int waterTole = charactor.tol_water;
                int thunderTole = charactor.tol_thunder;
                int lightTole = charactor.tol_light;
                int darkTole = charactor.tol_dark;
                int resTole = charactor.tol_res;
                int preTole = charactor.tol_prs;
                int mrsTole = charactor.tol_mrs;

                int exp = 0;
                int advSkill_01 = 0;
                int advSkill_02 = 0;
                int advSkill_03 = 0;
                int advSkill_04 = 0;
                int commSkill_01 = 0;
                int commSkill_02 = 0;
                int commSkill_03 = 0;
                int commSkill_04 = 0;
                int commSkill_05 = 0;

                // Runs for every character before the race check, so d_addStatusData gets an entry
                // even for characters that are left out of the hire data.
                SetAddStatusData(charactor);

                // 種族を取る
                string race = string.Empty;
                string charaClass = string.Empty;
                Race raceObj = DataBaseHolder_GuildMaster.Instance.GetRace(charactor.race);
                // Without a race row, the character gets no hire data at all. Without a class row
                // or a hire row, it still gets an entry, but with experience 0 and no skills.
                if (raceObj != null)
                {
                    race = raceObj.racename;
                    // The class name is also resolved through GetRace.
                    raceObj = DataBaseHolder_GuildMaster.Instance.GetRace(charactor.class_name);
                    if (raceObj != null)
                    {
                        charaClass = raceObj.racename;

                        // 雇用データの初期値が[1]の場合は雇用否の値をちゃんとセットしてあげる
                        Hire hire = DataBaseHolder_GuildMaster.Instance.GetHire(charactor.id);
                        if (hire != null)
                        {
                            // レベル数だけ経験値を更新する（ここは雇用レベルに依存する）
                            // 基礎１ボーナス等のボーナスの値を入れてはいけない
                            for (int levelNumber = 1; hire.hirelevel >= levelNumber; levelNumber++)
                            {
                                // Same walk as SetSkill: exp ends as the value from the highest
                                // level row found, and each skill slot keeps the last non-zero id.
                                // Missing rows are skipped here rather than read.
                                Experience getExp = DataBaseHolder_GuildMaster.Instance.GetExperience(charactor.growtype + levelNumber.ToString());

                                if (getExp != null)
                                {
                                    exp = getExp.expvalue;
                                    if (getExp.adventurerskill1 > 0)
                                    {
                                        advSkill_01 = getExp.adventurerskill1;
                                    }
                                    if (getExp.adventurerskill2 > 0)
                                    {
                                        advSkill_02 = getExp.adventurerskill2;
                                    }
                                    if (getExp.adventurerskill3 > 0)
                                    {
                                        advSkill_03 = getExp.adventurerskill3;
                                    }
                                    if (getExp.adventurerskill4 > 0)
                                    {
                                        advSkill_04 = getExp.adventurerskill4;
                                    }

                                    if (getExp.combatskill1 > 0)
                                    {
                                        commSkill_01 = getExp.combatskill1;
                                    }
                                    if (getExp.combatskill2 > 0)
                                    {
                                        commSkill_02 = getExp.combatskill2;
                                    }
                                    if (getExp.combatskill3 > 0)
                                    {
                                        commSkill_03 = getExp.combatskill3;
                                    }
                                    if (getExp.combatskill4 > 0)
                                    {
                                        commSkill_04 = getExp.combatskill4;
                                    }
                                    if (getExp.combatskill5 > 0)
                                    {
                                        commSkill_05 = getExp.combatskill5;
                                    }
                                }
                            }
                        }
                    }

                    // キャラ画像取得
                    List<ImageGroup> imageGroupList = DataBaseHolder_GuildMaster.Instance.GetImageGroup();

                    // Only the first image group with the character's id is used.
                    foreach (ImageGroup imgGrup in imageGroupList)
                    {
                        if (id == imgGrup.id)
                        {
                            // IDに一致した解説等を取得
                            string guide = imgGrup.vo_employ;
                            string guideJp = imgGrup.vo_hire;

                            CharaStatus.D_HireCharaData hcData = new CharaStatus.D_HireCharaData(id, name, imagegroup, race, charaClass, employCost, expValue, exp, fatigueValue, hpIni, hpMax, spIni, atkIni, defIni, spdIni, critical, avoide, fireTole, waterTole, thunderTole, lightTole, darkTole, resTole, preTole, mrsTole, advSkill_01, advSkill_02, advSkill_03, advSkill_04, commSkill_01, commSkill_02, commSkill_03, commSkill_04, commSkill_05, guide, guideJp);

                            // Add throws ArgumentException if the id is already present.
                            d_hireCharaData.Add(id, hcData);

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// アドベンチャースキルの保持数値からアイコン名を返す
        /// </summary>
        /// <returns>The adventure skill icon.</returns>
        /// <param name="memberid_memberCharaid">Memberid member chara identifier.</param>
        public List<string> GetAdventureSkillIcon(string memberid_memberCharaid, bool isSmallIcon)
        {
            // Returns icon names for the member's non-zero adventure skill slots in slot order, so
            // the list holds 0 to 4 names; isSmallIcon picks the small image field. The key must
            // be in s_equipAdvSkill, so this throws for dismissed members, whose entry has been
            // removed.
            string key = memberid_memberCharaid;
            List<string> iconName = new List<string>();
            int skill_01 = s_equipAdvSkill[key].adventureSkillId1;
            if (skill_01 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_01).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_01).icon_image);
                }
            }
            int skill_02 = s_equipAdvSkill[key].adventureSkillId2;
            if (skill_02 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_02).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_02).icon_image);
                }
            }
            int skill_03 = s_equipAdvSkill[key].adventureSkillId3;
            if (skill_03 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_03).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_03).icon_image);
                }
            }
            int skill_04 = s_equipAdvSkill[key].adventureSkillId4;
            if (skill_04 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_04).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_04).icon_image);
                }
            }
            return iconName;
        }

        /// <summary>
        /// 戦闘スキルの保持数値からアイコン名を返す
        /// </summary>
        /// <returns>The adventure skill icon.</returns>
        /// <param name="memberid_memberCharaid">Memberid member chara identifier.</param>
        public List<string> GetCombatSkillIcon(string memberid_memberCharaid, bool isSmallIcon)
        {
            // Works like GetAdventureSkillIcon for the five combat slots, read from
            // s_equipCombatSkill, so the list holds 0 to 5 names.
            string key = memberid_memberCharaid;
            List<string> iconName = new List<string>();
            int skill_01 = s_equipCombatSkill[key].combatSkillId1;
            if (skill_01 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_01).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_01).icon_image);
                }
            }
            int skill_02 = s_equipCombatSkill[key].combatSkillId2;
            if (skill_02 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_02).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_02).icon_image);
                }
            }
            int skill_03 = s_equipCombatSkill[key].combatSkillId3;
            if (skill_03 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_03).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_03).icon_image);
                }
            }
            int skill_04 = s_equipCombatSkill[key].combatSkillId4;
            if (skill_04 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_04).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_04).icon_image);
                }
            }
            int skill_05 = s_equipCombatSkill[key].combatSkillId5;
            if (skill_05 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_05).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_05).icon_image);
                }
            }
            return iconName;
        }

        /// <summary>
        /// 雇用時の戦闘スキルアイコンの取得
        /// </summary>
        /// <returns>The combat skill icon.</returns>
        /// <param name="charaid">Charaid.</param>
        public List<string> GetCombatSkillIcon_Hire(int charaid, bool isSmallIcon)
        {
            // Reads the skill ids stored in the hire data, so it works for characters not yet
            // hired; the id must be in d_hireCharaData.
            int key = charaid;
            List<string> iconName = new List<string>();
            int skill_01 = d_hireCharaData[key].hireCombatSkillId1;
            if (skill_01 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_01).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_01).icon_image);
                }
            }
            int skill_02 = d_hireCharaData[key].hireCombatSkillId2;
            if (skill_02 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_02).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_02).icon_image);
                }
            }
            int skill_03 = d_hireCharaData[key].hireCombatSkillId3;
            if (skill_03 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_03).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_03).icon_image);
                }
            }
            int skill_04 = d_hireCharaData[key].hireCombatSkillId4;
            if (skill_04 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_04).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_04).icon_image);
                }
            }
            int skill_05 = d_hireCharaData[key].hireCombatSkillId5;
            if (skill_05 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_05).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skill_05).icon_image);
                }
            }
            return iconName;
        }

        /// <summary>
        /// 雇用時の冒険スキルアイコンの取得
        /// </summary>
        /// <returns>The adventure skill icon hire.</returns>
        /// <param name="charaid">Charaid.</param>
        public List<string> GetAdventureSkillIcon_Hire(int charaid, bool isSmallIcon)
        {
            // Adventure skill counterpart of GetCombatSkillIcon_Hire, returning 0 to 4 names taken
            // from the hire data.
            int key = charaid;
            List<string> iconName = new List<string>();
            int skill_01 = d_hireCharaData[key].hireAdventureSkillId1;
            if (skill_01 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_01).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_01).icon_image);
                }
            }
            int skill_02 = d_hireCharaData[key].hireAdventureSkillId2;
            if (skill_02 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_02).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_02).icon_image);
                }
            }
            int skill_03 = d_hireCharaData[key].hireAdventureSkillId3;
            if (skill_03 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_03).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_03).icon_image);
                }
            }
            int skill_04 = d_hireCharaData[key].hireAdventureSkillId4;
            if (skill_04 != 0)
            {
                if (isSmallIcon)
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_04).icon_image_small);
                }
                else
                {
                    iconName.Add(DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill_04).icon_image);
                }
            }
            return iconName;
        }

        /// <summary>
        /// 取得したスキルの状態を見るために、戦闘スキルのレベルを参照する
        /// </summary>
        /// <returns>The equip combat skill.</returns>
        /// <param name="index">Index.</param>
        /// <param name="key">Key.</param>
        public int GetEquipCombatSkill(int index, string key)
        {
            // index runs from 0 to 4 for slots 1 to 5, and any other index returns 0. The key must
            // exist in s_equipCombatSkill.
            int skillLevel = 0;
            if (index == 0)
            {
                skillLevel = s_equipCombatSkill[key].combatSkillLevel1;
            }
            else if (index == 1)
            {
                skillLevel = s_equipCombatSkill[key].combatSkillLevel2;
            }
            else if (index == 2)
            {
                skillLevel = s_equipCombatSkill[key].combatSkillLevel3;
            }
            else if (index == 3)
            {
                skillLevel = s_equipCombatSkill[key].combatSkillLevel4;
            }
            else if (index == 4)
            {
                skillLevel = s_equipCombatSkill[key].combatSkillLevel5;
            }
            return skillLevel;
        }

        /// <summary>
        /// アイテムを装備しているかどうかを参照する
        /// </summary>
        /// <returns>The equip item.</returns>
        /// <param name="memberid_menberCharaid">Memberid menber chara identifier.</param>
        public List<string> GetEquipItem(string memberid_menberCharaid)
        {
            string key = memberid_menberCharaid;
            List<string> iconName = new List<string>();
            int weapon = s_equipItem[key].equipWeapon;
            int weaponItem = s_equipItem[key].equipWeaponItem;
            int armor = s_equipItem[key].equipArmor;
            int armorItem = s_equipItem[key].equipArmorItem;
            int assec1 = s_equipItem[key].equipAccessory1;
            int assec1Item = s_equipItem[key].equipAccessory1Item;
            int assec2 = s_equipItem[key].equipAccessory2;
            int assec2Item = s_equipItem[key].equipAccessory2Item;
            return iconName;
        }
    }
}
