/*
 * Declares the battle system's data records as public nested classes of BattleSetting. They cover
 * battle reports and drops, party, enemy and merged group entries, fixed and current combatant
 * stats, status effects, chosen commands, skill tables, enemy AI rows and lose voices. None of the
 * types holds logic beyond assignment: each constructor that takes arguments copies them one for
 * one into the properties of the same name, so a record is only as valid as the values its creator
 * passes. Several types repeat the memberId, memberCharaId and actCharaType triple, which lets
 * rows of different types describe the same combatant. Most properties are publicly settable, so
 * other code can update a record after creating it.
 */
namespace GuildMaster
{
    /// <summary>
    /// Holds no fields of its own. Its nested types are reached as BattleSetting.Name and can be
    /// created without any BattleSetting instance, because C# nested classes do not need an outer
    /// object.
    /// </summary>
    public class BattleSetting
    {
        /// <summary>
        /// Empty, so an instance carries no state and creating one has no effect on any nested
        /// record.
        /// </summary>
        public BattleSetting()
        {
        }

        /// <summary>
        /// Post-battle totals: four resource values and up to four items. Each item is an id paired
        /// with an icon string in a numbered slot rather than a collection, so a fifth item would
        /// need new properties and a new parameter pair.
        /// </summary>
        public class D_BattleReport
        {
            /// <summary>
            /// Declaring this constructor removes the implicit parameterless one, so every creator
            /// must pass all twelve values. The int and string parameters alternate per item slot,
            /// so swapping two slots' ids or two slots' icons still compiles.
            /// </summary>
            public D_BattleReport(int _battleReportExpValue, int _battleReportOreValue, int _battleReportQuartzValue, int _battleReportMoneyValue, int _battleReportItem1Id, string _battleReportItem1Icon, int _battleReportItem2Id, string _battleReportItem2Icon, int _battleReportItem3Id, string _battleReportItem3Icon, int _battleReportItem4Id, string _battleReportItem4Icon)
            {
                battleReportExpValue = _battleReportExpValue;
                battleReportOreValue = _battleReportOreValue;
                battleReportQuartzValue = _battleReportQuartzValue;
                battleReportMoneyValue = _battleReportMoneyValue;
                battleReportItem1Id = _battleReportItem1Id;
                battleReportItem1Icon = _battleReportItem1Icon;
                battleReportItem2Id = _battleReportItem2Id;
                battleReportItem2Icon = _battleReportItem2Icon;
                battleReportItem3Id = _battleReportItem3Id;
                battleReportItem3Icon = _battleReportItem3Icon;
                battleReportItem4Id = _battleReportItem4Id;
                battleReportItem4Icon = _battleReportItem4Icon;
            }

            public int battleReportExpValue { get; set; }
            public int battleReportOreValue { get; set; }
            public int battleReportQuartzValue { get; set; }
            public int battleReportMoneyValue { get; set; }
            /// <summary>
            /// Slots run from 1 to 4, and each ItemN id pairs only with the ItemN icon. Nothing
            /// here fixes which id or icon value marks an unused slot, so callers decide that
            /// themselves.
            /// </summary>
            public int battleReportItem1Id { get; set; }
            public string battleReportItem1Icon { get; set; }
            public int battleReportItem2Id { get; set; }
            public string battleReportItem2Icon { get; set; }
            public int battleReportItem3Id { get; set; }
            public string battleReportItem3Icon { get; set; }
            public int battleReportItem4Id { get; set; }
            public string battleReportItem4Icon { get; set; }
        }

        /// <summary>
        /// Has the same six-value shape as D_PartyGroupSet and D_EnemyGroupSet. Every setter is
        /// private except mergeConditionStatus, so after construction only the condition status can
        /// be changed from outside.
        /// </summary>
        public class D_MergedGroupSet
        {
            /// <summary>
            /// Sets every property once. The class has no other members that write them, so the
            /// five private-set values stay as given for the object's lifetime.
            /// </summary>
            public D_MergedGroupSet(int _mergeSetid, int _mergeCharaId, int _mergeSpdValue, int _mergeConditionStatus, int _mergeCharaType, string _mergeAnimeFile)
            {
                mergeSetid = _mergeSetid;
                mergeCharaId = _mergeCharaId;
                mergeSpdValue = _mergeSpdValue;
                // mergeConditionStatus is the only public-set property in this class, so a later
                // status change is made by assigning it directly instead of rebuilding the entry.
                mergeConditionStatus = _mergeConditionStatus;
                mergeCharaType = _mergeCharaType;
                mergeAnimeFile = _mergeAnimeFile;
            }

            // 対象パーティID
            public int mergeSetid
            {
                get;
                // A private setter lets only code inside this class assign the value, and the
                // constructor is the only place that does.
                private set;
            }

            // 合体キャラクターID
            public int mergeCharaId
            {
                get;
                private set;
            }

            // 素早さパラメータ
            public int mergeSpdValue
            {
                get;
                private set;
            }

            // 状態
            public int mergeConditionStatus { get; set; }

            // 行動番号
            public int mergeCharaType
            {
                get;
                private set;
            }

            // アニメーションファイル
            public string mergeAnimeFile
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Unlike the other records, this one is built in two steps. The parameterless constructor
        /// leaves packid and packitemid at 0 and packItemIcon null, and Set then fills all three.
        /// </summary>
        public class S_BackPackList
        {
            /// <summary>
            /// Private setters make Set the only way to change these three values from outside the
            /// class.
            /// </summary>
            public int packid { get; private set; }
            public int packitemid { get; private set; }
            public string packItemIcon { get; private set; }

            public S_BackPackList()
            {
            }

            /// <summary>
            /// Overwrites all three values together and can be called again to reuse the object.
            /// For example, after Set(2, 15, icon), packid is 2 and packitemid is 15, whatever an
            /// earlier call stored. No argument is checked, so a null icon is stored as null.
            /// </summary>
            public void Set(int _packid, int _packitemid, string _packItemIcon)
            {
                this.packid = _packid;
                this.packitemid = _packitemid;
                this.packItemIcon = _packItemIcon;
            }
        }

        /// <summary>
        /// Pairs a label string with a monster group id. Its members are public fields rather than
        /// auto-properties, and both stay writable after construction.
        /// </summary>
        public class D_BattleCommand
        {
            public string goLabel;
            public int monsterGroupId;

            /// <summary>
            /// Stores the label exactly as given, with no check for null or empty text.
            /// </summary>
            public D_BattleCommand(string _goLabel, int _monsterGroupId)
            {
                goLabel = _goLabel;
                monsterGroupId = _monsterGroupId;
            }
        }

        /// <summary>
        /// Two strings stored as given. Both setters are public, so either value can be replaced
        /// after construction.
        /// </summary>
        public class D_BattleSetting
        {
            public D_BattleSetting(string _battlebgm, string _battlebackground)
            {
                battlebgm = _battlebgm;
                battlebackground = _battlebackground;
            }

            public string battlebgm { get; set; }
            public string battlebackground { get; set; }
        }

        /// <summary>
        /// Carries the same six member values as D_PartyGroupSet, with identical names and types,
        /// plus edgarSkillFlag and partyId. A party entry can therefore be copied into one field by
        /// field.
        /// </summary>
        public class S_EdgarSkill
        {
            /// <summary>
            /// The eight parameters follow the property order, with edgarSkillFlag first and
            /// partyId last. Both are ints, so passing them in swapped order compiles without
            /// error.
            /// </summary>
            public S_EdgarSkill(int _edgarSkillFlag, int _memberSetId, int _memberCharaId, int _memberSpdValue, int _memberConditionStatus, int _actCharaType, string _memberAnimeFile, int _partyId)
            {
                edgarSkillFlag = _edgarSkillFlag;
                memberSetId = _memberSetId;
                memberCharaId = _memberCharaId;
                memberSpdValue = _memberSpdValue;
                memberConditionStatus = _memberConditionStatus;
                actCharaType = _actCharaType;
                memberAnimeFile = _memberAnimeFile;
                partyId = _partyId;
            }

            /// <summary>
            /// An int rather than a bool, so nothing in this class restricts it to 0 and 1, and any
            /// value is stored as passed.
            /// </summary>
            public int edgarSkillFlag { get; set; }
            public int memberSetId { get; set; }
            public int memberCharaId { get; set; }
            public int memberSpdValue { get; set; }
            public int memberConditionStatus { get; set; }
            public int actCharaType { get; set; }
            public string memberAnimeFile { get; set; }
            public int partyId { get; set; }
        }

        /// <summary>
        /// Wraps a single bool in a settable object. Every holder of the same instance sees a
        /// change made through the setter.
        /// </summary>
        public class D_BattleEscape
        {
            public D_BattleEscape(bool _escapeFlag)
            {
                escapeFlag = _escapeFlag;
            }

            public bool escapeFlag { get; set; }
        }

        /// <summary>
        /// Wraps a single int count. The setter accepts any int, including zero or negative values,
        /// with no bounds check.
        /// </summary>
        public class D_BattleTurnCount
        {
            public D_BattleTurnCount(int _countTurnValue)
            {
                countTurnValue = _countTurnValue;
            }

            public int countTurnValue { get; set; }
        }

        // パーティーモデル表示
        public class D_PartyGroupSet
        {
            /// <summary>
            /// Uses the same parameter order and types as D_EnemyGroupSet and D_MergedGroupSet, so
            /// converting between them maps position to position.
            /// </summary>
            public D_PartyGroupSet(int _memberSetId, int _memberCharaId, int _memberSpdValue, int _memberConditionStatus, int _actCharaType, string _memberAnimeFile)
            {
                memberSetId = _memberSetId;
                memberCharaId = _memberCharaId;
                // The speed value is stored as passed; nothing here clamps it or orders entries by
                // it.
                memberSpdValue = _memberSpdValue;
                memberConditionStatus = _memberConditionStatus;
                actCharaType = _actCharaType;
                memberAnimeFile = _memberAnimeFile;
            }

            //対象メンバーセットID
            public int memberSetId { get; set; }

            // 対象メンバーID
            public int memberCharaId { get; set; }

            // 素早さパラメータ
            public int memberSpdValue { get; set; }

            // 状態
            public int memberConditionStatus { get; set; }

            // 行動番号
            public int actCharaType { get; set; }

            // アニメーションファイル
            public string memberAnimeFile { get; set; }

        }

        // d_battle_actionデータ
        public class D_BattleAction
        {
            /// <summary>
            /// Unlike the group-set records, this stores no speed or animation file: only the
            /// action number, the target triple and a condition status.
            /// </summary>
            public D_BattleAction(int _actNumber, int _actSetId, int _actCharaId, int _actCharaType, int _conditionStatus)
            {
                actNumber = _actNumber;
                actSetId = _actSetId;
                actCharaId = _actCharaId;
                actCharaType = _actCharaType;
                conditionStatus = _conditionStatus;
            }

            // 行動番号
            public int actNumber { get; set; }

            // 対象メンバーセットID
            public int actSetId { get; set; }

            // 対象メンバーID
            public int actCharaId { get; set; }

            // 対象メンバータイプ
            public int actCharaType { get; set; }
            // 状態
            public int conditionStatus { get; set; }
        }

        // d_set_chara_statusデータ
        public class D_SetCharaStatus
        {
            /// <summary>
            /// Takes twenty-one ints in a fixed order: the three identifiers, the level and two
            /// experience values, max HP and SP, then the thirteen stats from Atk through Mrs.
            /// Every parameter is an int, so a reordering here still compiles against existing
            /// callers, and any change to the order has to be repeated at each call site.
            /// </summary>
            public D_SetCharaStatus(int _memberId, int _memberCharaId, int _actCharaType, int _nowLevel, int _nowExpValue, int _nextExpValue, int _maxHpValue, int _maxSpValue, int _maxAtkValue, int _maxDefValue, int _maxSpdValue, int _maxCriticalValue, int _maxAvoideValue, int _maxFireValue, int _maxWaterValue, int _maxThunderValue, int _maxLightValue, int _maxDarkValue, int _maxResValue, int _maxPreValue, int _maxMrsValue)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                actCharaType = _actCharaType;
                nowLevel = _nowLevel;
                nowExpValue = _nowExpValue;
                // nextExpValue is held alongside nowExpValue, but this class neither compares them
                // nor changes nowLevel.
                nextExpValue = _nextExpValue;
                maxHpValue = _maxHpValue;
                maxSpValue = _maxSpValue;
                maxAtkValue = _maxAtkValue;
                maxDefValue = _maxDefValue;
                maxSpdValue = _maxSpdValue;
                maxCriticalValue = _maxCriticalValue;
                maxAvoideValue = _maxAvoideValue;
                maxFireValue = _maxFireValue;
                maxWaterValue = _maxWaterValue;
                maxThunderValue = _maxThunderValue;
                maxLightValue = _maxLightValue;
                maxDarkValue = _maxDarkValue;
                maxResValue = _maxResValue;
                maxPreValue = _maxPreValue;
                maxMrsValue = _maxMrsValue;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int actCharaType { get; set; }
            public int nowLevel { get; set; }
            public int nowExpValue { get; set; }
            public int nextExpValue { get; set; }
            /// <summary>
            /// The max set has one entry for each stat that D_NowCharaStatus splits into low, buff
            /// and debuff values. It also has max HP and SP, which pair with nowHpValue and
            /// nowSpValue there.
            /// </summary>
            public int maxHpValue { get; set; }
            public int maxSpValue { get; set; }
            public int maxAtkValue { get; set; }
            public int maxDefValue { get; set; }
            public int maxSpdValue { get; set; }
            public int maxCriticalValue { get; set; }
            public int maxAvoideValue { get; set; }
            public int maxFireValue { get; set; }
            public int maxWaterValue { get; set; }
            public int maxThunderValue { get; set; }
            public int maxLightValue { get; set; }
            public int maxDarkValue { get; set; }
            public int maxResValue { get; set; }
            public int maxPreValue { get; set; }
            public int maxMrsValue { get; set; }
        }

        // キャラクター基本パラメータ
        public class D_NowCharaStatus
        {
            /// <summary>
            /// Takes forty-four ints: three identifiers, current HP and SP, then three blocks of
            /// thirteen stats (low, buff, debuff). Each block uses the same Atk-to-Mrs order as
            /// D_SetCharaStatus. Keeping that shared order lets a caller pass one stat sequence
            /// three times without remapping, but swapping any two ints still compiles.
            /// </summary>
            public D_NowCharaStatus(int _memberId, int _memberCharaId, int _actCharaType, int _nowHpValue, int _nowSpValue,
               int _lowAtkValue, int _lowDefValue, int _lowSpdValue, int _lowCriticalValue, int _lowAvoideValue, int _lowFireValue, int _lowWaterValue, int _lowThunderValue, int _lowLightValue, int _lowDarkValue, int _lowResValue, int _lowPreValue, int _lowMrsValue,
                int _buffAtkValue, int _buffDefValue, int _buffSpdValue, int _buffCriticalValue, int _buffAvoideValue, int _buffFireValue, int _buffWaterValue, int _buffThunderValue, int _buffLightValue, int _buffDarkValue, int _buffResValue, int _buffPreValue, int _buffMrsValue,
                int _debuffAtkValue, int _debuffDefValue, int _debuffSpdValue, int _debuffCriticalValue, int _debuffAvoideValue, int _debuffFireValue, int _debuffWaterValue, int _debuffThunderValue, int _debuffLightValue, int _debuffDarkValue, int _debuffResValue, int _debuffPreValue, int _debuffMrsValue)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                actCharaType = _actCharaType;
                // Current HP and SP have no limit stored in this record. The matching maxHpValue
                // and maxSpValue are in D_SetCharaStatus under the same identifying triple.
                nowHpValue = _nowHpValue;
                nowSpValue = _nowSpValue;
                lowAtkValue = _lowAtkValue;
                lowDefValue = _lowDefValue;
                lowSpdValue = _lowSpdValue;
                lowCriticalValue = _lowCriticalValue;
                lowAvoideValue = _lowAvoideValue;
                lowFireValue = _lowFireValue;
                lowWaterValue = _lowWaterValue;
                lowThunderValue = _lowThunderValue;
                lowLightValue = _lowLightValue;
                lowDarkValue = _lowDarkValue;
                lowResValue = _lowResValue;
                lowPreValue = _lowPreValue;
                lowMrsValue = _lowMrsValue;
                // Buffs and debuffs are kept in separate fields and are not netted. A stat raised
                // by 5 and lowered by 3 holds 5 in buffAtkValue and 3 in debuffAtkValue, and no
                // combined figure is computed here.
                buffAtkValue = _buffAtkValue;
                buffDefValue = _buffDefValue;
                buffSpdValue = _buffSpdValue;
                buffCriticalValue = _buffCriticalValue;
                buffAvoideValue = _buffAvoideValue;
                buffFireValue = _buffFireValue;
                buffWaterValue = _buffWaterValue;
                buffThunderValue = _buffThunderValue;
                buffLightValue = _buffLightValue;
                buffDarkValue = _buffDarkValue;
                buffResValue = _buffResValue;
                buffPreValue = _buffPreValue;
                buffMrsValue = _buffMrsValue;
                debuffAtkValue = _debuffAtkValue;
                debuffDefValue = _debuffDefValue;
                debuffSpdValue = _debuffSpdValue;
                debuffCriticalValue = _debuffCriticalValue;
                debuffAvoideValue = _debuffAvoideValue;
                debuffFireValue = _debuffFireValue;
                debuffWaterValue = _debuffWaterValue;
                debuffThunderValue = _debuffThunderValue;
                debuffLightValue = _debuffLightValue;
                debuffDarkValue = _debuffDarkValue;
                debuffResValue = _debuffResValue;
                debuffPreValue = _debuffPreValue;
                debuffMrsValue = _debuffMrsValue;
            }
            /// <summary>
            /// memberId, memberCharaId and actCharaType repeat across this record, D_SetCharaStatus
            /// and the status-effect records, so rows for one combatant can be matched on these
            /// three values.
            /// </summary>
            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int actCharaType { get; set; }
            public int nowHpValue { get; set; }
            public int nowSpValue { get; set; }
            public int lowAtkValue { get; set; }
            public int lowDefValue { get; set; }
            public int lowSpdValue { get; set; }
            public int lowCriticalValue { get; set; }
            public int lowAvoideValue { get; set; }
            public int lowFireValue { get; set; }
            public int lowWaterValue { get; set; }
            public int lowThunderValue { get; set; }
            public int lowLightValue { get; set; }
            public int lowDarkValue { get; set; }
            public int lowResValue { get; set; }
            public int lowPreValue { get; set; }
            public int lowMrsValue { get; set; }
            public int buffAtkValue { get; set; }
            public int buffDefValue { get; set; }
            public int buffSpdValue { get; set; }
            public int buffCriticalValue { get; set; }
            public int buffAvoideValue { get; set; }
            public int buffFireValue { get; set; }
            public int buffWaterValue { get; set; }
            public int buffThunderValue { get; set; }
            public int buffLightValue { get; set; }
            public int buffDarkValue { get; set; }
            public int buffResValue { get; set; }
            public int buffPreValue { get; set; }
            public int buffMrsValue { get; set; }
            public int debuffAtkValue { get; set; }
            public int debuffDefValue { get; set; }
            public int debuffSpdValue { get; set; }
            public int debuffCriticalValue { get; set; }
            public int debuffAvoideValue { get; set; }
            public int debuffFireValue { get; set; }
            public int debuffWaterValue { get; set; }
            public int debuffThunderValue { get; set; }
            public int debuffLightValue { get; set; }
            public int debuffDarkValue { get; set; }
            public int debuffResValue { get; set; }
            public int debuffPreValue { get; set; }
            public int debuffMrsValue { get; set; }
        }

        // 状態異常バフ
        public class D_AbnormalStatus
        {
            /// <summary>
            /// Takes sixteen values mixing strings and ints. The five recovery rates and the two
            /// damage values form a run of ints, so an argument shifted inside that run compiles
            /// without complaint.
            /// </summary>
            public D_AbnormalStatus(int _memberId, int _memberCharaId, int _actCharaType,
                                    string _effectName, string _statusParameter, int _effectValue, int _effectTurn, int _effectCount, string _iconImage,
                                    int _recoveryRate01, int _recoveryRate02, int _recoveryRate03, int _recoveryRate04, int _recoveryRate05,
                                    int _damageRateValue, int _damageFlag)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                actCharaType = _actCharaType;
                effectName = _effectName;
                statusParameter = _statusParameter;
                effectValue = _effectValue;
                // effectTurn and effectCount are separate ints. This class decrements neither, so
                // any per-turn countdown is done through the public setters by whoever updates the
                // record.
                effectTurn = _effectTurn;
                effectCount = _effectCount;
                iconImage = _iconImage;
                // The five numbered rates use the same names, recoveryRate01 through
                // recoveryRate05, as T_AilmentStatus, whose comments give the percentage for each
                // slot.
                recoveryRate01 = _recoveryRate01;
                recoveryRate02 = _recoveryRate02;
                recoveryRate03 = _recoveryRate03;
                recoveryRate04 = _recoveryRate04;
                recoveryRate05 = _recoveryRate05;
                // damageRateValue and damageFlag are independent ints, and this record does not
                // tie one to the other.
                damageRateValue = _damageRateValue;
                damageFlag = _damageFlag;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int actCharaType { get; set; }
            public string effectName { get; set; }
            public string statusParameter { get; set; }
            public int effectValue { get; set; }
            public int effectTurn { get; set; }
            public int effectCount { get; set; }
            public string iconImage { get; set; }
            public int recoveryRate01 { get; set; }
            public int recoveryRate02 { get; set; }
            public int recoveryRate03 { get; set; }
            public int recoveryRate04 { get; set; }
            public int recoveryRate05 { get; set; }
            public int damageRateValue { get; set; }
            public int damageFlag { get; set; }
        }


        // 付加状態用リソース
        public class D_EnchantStatus
        {
            /// <summary>
            /// Same layout as D_AbnormalStatus but with no effectValue in the constructor, so it
            /// takes fourteen parameters instead of sixteen. A call written for one type therefore
            /// will not compile against the other.
            /// </summary>
            public D_EnchantStatus(int _memberId, int _memberCharaId, int _actCharaType,
                                   string _effectName, string _statusParameter, int _effectTurn, int _effectCount, string _iconImage,
                                   int _recoveryRate01, int _recoveryRate02, int _recoveryRate03, int _recoveryRate04, int _recoveryRate05,
                                    int _damageRateValue)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                actCharaType = _actCharaType;
                effectName = _effectName;
                statusParameter = _statusParameter;
                effectTurn = _effectTurn;
                effectCount = _effectCount;
                iconImage = _iconImage;
                recoveryRate01 = _recoveryRate01;
                recoveryRate02 = _recoveryRate02;
                recoveryRate03 = _recoveryRate03;
                recoveryRate04 = _recoveryRate04;
                recoveryRate05 = _recoveryRate05;
                damageRateValue = _damageRateValue;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int actCharaType { get; set; }
            public string effectName { get; set; }
            public string statusParameter { get; set; }
            public int effectTurn { get; set; }
            public int effectCount { get; set; }
            /// <summary>
            /// Stored as given, so a null or empty icon name passes through unchanged.
            /// </summary>
            public string iconImage { get; set; }
            public int recoveryRate01 { get; set; }
            public int recoveryRate02 { get; set; }
            public int recoveryRate03 { get; set; }
            public int recoveryRate04 { get; set; }
            public int recoveryRate05 { get; set; }
            public int damageRateValue { get; set; }
            public int damageFlag { get; set; }
        }


        /// <summary>
        /// Six resource amounts. Money, ore and quartz also appear in D_BattleReport, while wood,
        /// stone and cloth exist only here, so only those three have a matching report field.
        /// </summary>
        public class D_DropResourceItem
        {
            /// <summary>
            /// The order is money, ore, quartz, wood, stone, cloth. All six are ints, so no type
            /// check catches a swapped pair, and negative amounts are accepted.
            /// </summary>
            public D_DropResourceItem(int _dropMoneyValue, int _dropOreValue, int _dropQuartzValue,
                                      int _dropWoodValue, int _dropStoneValue, int _dropClothValue)
            {
                dropMoneyValue = _dropMoneyValue;
                dropOreValue = _dropOreValue;
                dropQuartzValue = _dropQuartzValue;
                dropWoodValue = _dropWoodValue;
                dropStoneValue = _dropStoneValue;
                dropClothValue = _dropClothValue;
            }

            public int dropMoneyValue { get; set; }
            public int dropOreValue { get; set; }
            public int dropQuartzValue { get; set; }
            public int dropWoodValue { get; set; }
            public int dropStoneValue { get; set; }
            public int dropClothValue { get; set; }
        }

        /// <summary>
        /// Enemy counterpart of D_PartyGroupSet, with the same six values and constructor order
        /// under enemy-prefixed names. actCharaType keeps the same unprefixed name in both, so it
        /// reads the same way whichever side an entry comes from.
        /// </summary>
        public class D_EnemyGroupSet
        {
            public D_EnemyGroupSet(int _enemySetId, int _enemyCharaId, int _enemySpdValue, int _enemyConditionStatus, int _actCharaType, string _enemyAnimeFile)
            {
                enemySetId = _enemySetId;
                enemyCharaId = _enemyCharaId;
                enemySpdValue = _enemySpdValue;
                enemyConditionStatus = _enemyConditionStatus;
                actCharaType = _actCharaType;
                enemyAnimeFile = _enemyAnimeFile;
            }

            public int enemySetId { get; set; }
            public int enemyCharaId { get; set; }
            public int enemySpdValue { get; set; }
            public int enemyConditionStatus { get; set; }
            public int actCharaType { get; set; }
            public string enemyAnimeFile { get; set; }
        }

        /// <summary>
        /// Holds a chosen command for one combatant: the identifying triple, range and target as
        /// ints, and the skill's id, level, name, effect and voice strings.
        /// </summary>
        public class D_CommandSet
        {
            public D_CommandSet(int _memberId, int _memberCharaId, int _actCharaType, int _actionRange, int _actionTarget, int _skillId, int _skillLevel, string _skillName, string _actionEffect, string _voiceName)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                actCharaType = _actCharaType;
                // actionRange and actionTarget are ints here, whereas T_SkillSetList keeps
                // effRange and effTarget as strings, so filling a command from a skill row needs a
                // conversion between the two forms.
                actionRange = _actionRange;
                actionTarget = _actionTarget;
                skillId = _skillId;
                skillLevel = _skillLevel;
                skillName = _skillName;
                actionEffect = _actionEffect;
                voiceName = _voiceName;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int actCharaType { get; set; }
            public int actionRange { get; set; }
            public int actionTarget { get; set; }
            public int skillId { get; set; }
            public int skillLevel { get; set; }
            public string skillName { get; set; }
            public string actionEffect { get; set; }
            public string voiceName { get; set; }
        }

        /// <summary>
        /// One skill row for a party member, with display data, SP cost, cut-in and effect names,
        /// effect parameters and a buff block. partyId, memberId and memberCharaId together locate
        /// the owner.
        /// </summary>
        public class T_SkillSetList
        {
            /// <summary>
            /// Takes thirty-four positional parameters mixing strings and ints. Neighbouring
            /// strings such as cutinEffect and cutinEffectSe, or effAttribute and effElement, can
            /// be swapped with no compile error, so every call must follow this exact order.
            /// </summary>
            public T_SkillSetList(int _partyId, int _memberId, int _memberCharaId, int _combatSkillId, int _combatSkillLevel, string _showName, int _expendSp,
                                  string _cutinEffect, string _cutinEffectSe, string _oneSelfEffect, string _iconImage, string _effName, string _effVariable, string _effAttribute, string _effElement, int _effAccrate,
                                  int _effPower, int _effTurn, string _effRange, string _effTarget, int _effTime, string _effHitEffect, string _buffEffect, string _buffconImage, int _buffActionFlag,
                                  int _buffRecoveryDamageFlag, int _buffDamageFlag, int _buffDamageValue, int _buffEndBattleFlag, int _buffRecoveryRate1, int _buffRecoveryRate2,
                                  int _buffRecoveryRate3, int _buffRecoveryRate4, int _buffRecoveryRate5)
            {
                partyId = _partyId;
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                combatSkillId = _combatSkillId;
                combatSkillLevel = _combatSkillLevel;
                showName = _showName;
                // expendSp is stored as given. Nothing here compares it with a member's
                // nowSpValue, so this class does not reject a cost larger than the SP on hand.
                expendSp = _expendSp;
                cutinEffect = _cutinEffect;
                cutinEffectSe = _cutinEffectSe;
                oneSelfEffect = _oneSelfEffect;
                iconImage = _iconImage;
                effName = _effName;
                effVariable = _effVariable;
                effAttribute = _effAttribute;
                effElement = _effElement;
                effAccrate = _effAccrate;
                effPower = _effPower;
                effTurn = _effTurn;
                effRange = _effRange;
                effTarget = _effTarget;
                effTime = _effTime;
                effHitEffect = _effHitEffect;
                buffEffect = _buffEffect;
                // The property is spelled buffconImage here, while T_EnemySkillSet uses
                // buffIconImage for its buff icon, so code shared by both types cannot read the
                // value through one name.
                buffconImage = _buffconImage;
                buffActionFlag = _buffActionFlag;
                buffRecoveryDamageFlag = _buffRecoveryDamageFlag;
                buffDamageFlag = _buffDamageFlag;
                buffDamageValue = _buffDamageValue;
                buffEndBattleFlag = _buffEndBattleFlag;
                // These buff rates are numbered 1 to 5, while the status-effect records use 01 to
                // 05, so no name-based copy lines the two sets up.
                buffRecoveryRate1 = _buffRecoveryRate1;
                buffRecoveryRate2 = _buffRecoveryRate2;
                buffRecoveryRate3 = _buffRecoveryRate3;
                buffRecoveryRate4 = _buffRecoveryRate4;
                buffRecoveryRate5 = _buffRecoveryRate5;
            }

            public int partyId { get; set; }
            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int combatSkillId { get; set; }
            public int combatSkillLevel { get; set; }
            public string showName { get; set; }
            public int expendSp { get; set; }
            public string cutinEffect { get; set; }
            public string cutinEffectSe { get; set; }
            public string oneSelfEffect { get; set; }
            public string iconImage { get; set; }
            public string effName { get; set; }
            public string effVariable { get; set; }
            public string effAttribute { get; set; }
            public string effElement { get; set; }
            public int effAccrate { get; set; }
            public int effPower { get; set; }
            public int effTurn { get; set; }
            public string effRange { get; set; }
            public string effTarget { get; set; }
            public int effTime { get; set; }
            public string effHitEffect { get; set; }
            public string buffEffect { get; set; }
            public string buffconImage { get; set; }
            public int buffActionFlag { get; set; }
            public int buffRecoveryDamageFlag { get; set; }
            public int buffDamageFlag { get; set; }
            public int buffDamageValue { get; set; }
            public int buffEndBattleFlag { get; set; }
            public int buffRecoveryRate1 { get; set; }
            public int buffRecoveryRate2 { get; set; }
            public int buffRecoveryRate3 { get; set; }
            public int buffRecoveryRate4 { get; set; }
            public int buffRecoveryRate5 { get; set; }
        }

        // 敵専用skillテーブル
        public class T_EnemySkillSet
        {
            /// <summary>
            /// Takes twenty-nine parameters. Compared with T_SkillSetList it is keyed by enemySetId
            /// and enemyCharaId and has no partyId, memberId, expendSp, iconImage, effRange or
            /// effTarget, so an enemy skill row carries no SP cost and no range or target text.
            /// </summary>
            public T_EnemySkillSet(int _enemySetId, int _enemyCharaId, int _combatSkillId, int _combatSkillLevel, string _showName,
                                   string _cutinEffect, string _cutinEffectSe, string _oneSelfEffect, string _effName, string _effVariable, string _effAttribute, string _effElement, int _effAccrate, int _effPower, int _effTurn, int _effTime,
                                   string _effHitEffect, string _buffEffect, string _buffIconImage, int _buffActionFlag, int _buffRecoveryDamageFlag, int _buffDamageFlag, int _buffDamageValue, int _buffEndBattleFlag,
                                   int _buffRecoveryRate1, int _buffRecoveryRate2, int _buffRecoveryRate3, int _buffRecoveryRate4, int _buffRecoveryRate5)
            {
                enemySetId = _enemySetId;
                enemyCharaId = _enemyCharaId;
                combatSkillId = _combatSkillId;
                combatSkillLevel = _combatSkillLevel;
                showName = _showName;
                cutinEffect = _cutinEffect;
                cutinEffectSe = _cutinEffectSe;
                oneSelfEffect = _oneSelfEffect;
                effName = _effName;
                effVariable = _effVariable;
                effAttribute = _effAttribute;
                effElement = _effElement;
                effAccrate = _effAccrate;
                effPower = _effPower;
                effTurn = _effTurn;
                // effTurn and effTime are adjacent ints, so passing them in reverse order compiles
                // without error.
                effTime = _effTime;
                effHitEffect = _effHitEffect;
                buffEffect = _buffEffect;
                buffIconImage = _buffIconImage;
                buffActionFlag = _buffActionFlag;
                buffRecoveryDamageFlag = _buffRecoveryDamageFlag;
                buffDamageFlag = _buffDamageFlag;
                buffDamageValue = _buffDamageValue;
                buffEndBattleFlag = _buffEndBattleFlag;
                buffRecoveryRate1 = _buffRecoveryRate1;
                buffRecoveryRate2 = _buffRecoveryRate2;
                buffRecoveryRate3 = _buffRecoveryRate3;
                buffRecoveryRate4 = _buffRecoveryRate4;
                buffRecoveryRate5 = _buffRecoveryRate5;
            }
            /// <summary>
            /// enemySetId and enemyCharaId are the only owner keys; this row has no actCharaType.
            /// </summary>
            public int enemySetId { get; set; }
            public int enemyCharaId { get; set; }
            public int combatSkillId { get; set; }
            public int combatSkillLevel { get; set; }
            public string showName { get; set; }
            public string cutinEffect { get; set; }
            public string cutinEffectSe { get; set; }
            public string oneSelfEffect { get; set; }
            public string effName { get; set; }
            public string effVariable { get; set; }
            public string effAttribute { get; set; }
            public string effElement { get; set; }
            public int effAccrate { get; set; }
            public int effPower { get; set; }
            public int effTurn { get; set; }
            public int effTime { get; set; }
            public string effHitEffect { get; set; }
            public string buffEffect { get; set; }
            public string buffIconImage { get; set; }
            public int buffActionFlag { get; set; }
            public int buffRecoveryDamageFlag { get; set; }
            public int buffDamageFlag { get; set; }
            public int buffDamageValue { get; set; }
            public int buffEndBattleFlag { get; set; }
            public int buffRecoveryRate1 { get; set; }
            public int buffRecoveryRate2 { get; set; }
            public int buffRecoveryRate3 { get; set; }
            public int buffRecoveryRate4 { get; set; }
            public int buffRecoveryRate5 { get; set; }
        }

        // 定義した"actionFlagList"の要素に基づいて、行動を決めるためのAIテーブル
        public class T_EnamyAiList
        {
            /// <summary>
            /// Condition, operator, action and target are free text stored without validation, so
            /// an unrecognised operator string is held as is.
            /// </summary>
            public T_EnamyAiList(int _actionNo, string _actionCondition, string _actionOperator, int _actionOperand, string _action, string _actionTarget, int _actionRate, int _skillIndex)
            {
                // idはすでにKeyが割り当てられているため除外してください。(AddNew時に入れておきます。)
                actionNo = _actionNo;
                actionCondition = _actionCondition;             // 行動決定の条件式
                actionOperator = _actionOperator;               // 行動決定の演算子
                actionOperand = _actionOperand;                 // 行動決定のオペランド(ここは綺麗に設定する事)
                action = _action;                               // 行動
                actionTarget = _actionTarget;                   // 対象(誰に)
                actionRate = _actionRate;                       // 行動確立(その行動を実行する確立です。　ex.) 1.自爆コマンドを100%で実行 2.魔法コマンドを50%の確立で実行　3.攻撃コマンド ...)
                skillIndex = _skillIndex;                       // タウント、か集団攻撃のようなスキルのインデックスを登録する
            }
            // table_id
            public int actionNo { get; set; }

            // AIに記述する条件
            public string actionCondition { get; set; }

            // 演算
            public string actionOperator { get; set; }

            /// <summary>
            /// The operand is an int while the condition and operator are strings, so a row can
            /// only state a whole-number threshold.
            /// </summary>
            public int actionOperand { get; set; }

            public string action { get; set; }

            public string actionTarget { get; set; }

            /// <summary>
            /// Has no range check, so values outside 0 to 100 are stored as given.
            /// </summary>
            public int actionRate { get; set; }

            /// <summary>
            /// Stored as given; nothing here checks it against the length of any skill list.
            /// </summary>
            public int skillIndex { get; set; }
        }

        // 敗北時用セリフ
        public class T_LoseVoice
        {
            /// <summary>
            /// Keyed by member id and character id only; unlike most member records it has no
            /// actCharaType.
            /// </summary>
            public T_LoseVoice(int _memberId, int _memberCharaId, string _loseVoice)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                // Stored unchanged, so a null or empty string is accepted.
                loseVoice = _loseVoice;
            }
            // キャラクタのメンバーID
            public int memberId { get; set; }

            // キャラクタのid
            public int memberCharaId { get; set; }

            // 敗北時用のボイス
            public string loseVoice { get; set; }

        }

        // 状態異常用処理テーブル
        public class T_AilmentStatus
        {
            /// <summary>
            /// Takes seventeen parameters. The flags are ints rather than bools, so nothing here
            /// limits them to 0 and 1.
            /// </summary>
            public T_AilmentStatus(int _memberId, int _memberCharaId, int _actCharaType,
                                   string _effectName, string _effVariable, int _cantActionFlag, int _recoveryDamagedFlag, int _recoveryClearFlag,
                                   int _damageFlag, int _damageRateValue, int _untilEndFlag, int _recoveryRate01, int _recoveryRate02,
                                   int _recoveryRate03, int _recoveryRate04, int _recoveryRate05, string _turnValue)
            {
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                actCharaType = _actCharaType;
                effectName = _effectName;
                effVariable = _effVariable;
                // Neither D_AbnormalStatus nor D_EnchantStatus has a matching field; this flag
                // exists only in this table.
                cantActionFlag = _cantActionFlag;
                recoveryDamagedFlag = _recoveryDamagedFlag;
                recoveryClearFlag = _recoveryClearFlag;
                damageFlag = _damageFlag;
                damageRateValue = _damageRateValue;
                untilEndFlag = _untilEndFlag;
                recoveryRate01 = _recoveryRate01;
                recoveryRate02 = _recoveryRate02;
                recoveryRate03 = _recoveryRate03;
                recoveryRate04 = _recoveryRate04;
                recoveryRate05 = _recoveryRate05;
                // turnValue is a string, while the other turn counts in these records (effectTurn,
                // effTurn) are ints. It must be parsed before any arithmetic, and the negative
                // value in its note has to survive that parsing.
                turnValue = _turnValue;
            }

            // KeyがあるからIdは不要

            // キャラクタのメンバーID
            public int memberId { get; set; }
            // キャラクタのid
            public int memberCharaId { get; set; }

            // キャラクタのコマンドの分類
            public int actCharaType { get; set; }

            // 状態の名称 (状態異常名称リスト参照)
            public string effectName { get; set; }

            // 状態の効果対象のステータス(状態異常ステータスリスト参照)
            public string effVariable { get; set; }

            // 行動不能かどうか
            public int cantActionFlag { get; set; }

            // 物理ダメージによって回復の有無
            public int recoveryDamagedFlag { get; set; }

            // 戦闘終了時解除の有無
            public int recoveryClearFlag { get; set; }

            // ダメージ増加の有無
            public int damageFlag { get; set; }

            // ダメージ増加の値
            public int damageRateValue { get; set; }

            // 戦闘終了時解除の有無
            public int untilEndFlag { get; set; }

            // 回復率(0%時、0)
            public int recoveryRate01 { get; set; }
            // 回復率(33%時、33)
            public int recoveryRate02 { get; set; }
            // 回復率(50%時、50)
            public int recoveryRate03 { get; set; }
            // 回復率(67%時、67)
            public int recoveryRate04 { get; set; }
            // 回復率(100%時、100)
            public int recoveryRate05 { get; set; }

            // 持続するターン数(1btユルス, 2btユルス, バトル後ユルス　なら1 2 -1 )
            public string turnValue { get; set; }

        }
    }
}
