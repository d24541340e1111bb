/*
 * Defines the record shapes for dungeon play as classes nested in DungeonSaveData. Each is a set
 * of public auto-properties filled by a constructor that copies every argument into the same-named
 * property, in parameter order, with no checks or defaults. Every S_-prefixed type here is one
 * that DungeonSaveList gathers from DungeonManager.Instance; none of the D_ or T_ types appear
 * there. Rows relate only through shared int fields such as dungeonFloorId, tipIdValue, memberId
 * and memberCharaId. Nothing here enforces that those values agree across types.
 */
using UnityEngine;




using DG.Tweening;

namespace GuildMaster
{
    /// <summary>
    /// Holds no state of its own and only encloses the records, which are named as
    /// DungeonSaveData.S_TurnCount and so on.
    /// </summary>
    public class DungeonSaveData
    {
        /// <summary>
        /// Sets nothing up; C# nested classes are constructed without an outer instance, so none of
        /// the records needs one of these.
        /// </summary>
        public DungeonSaveData()
        {

        }
        
        //ダンジョン状態保存
        //現在位置(シナリオパート用)
        public class S_SetDungeon
        {
            /// <summary>
            /// Stores the floor id as given; zero or negative ids are kept, as no record in this
            /// class checks ranges.
            /// </summary>
            public S_SetDungeon(int _dungeonFloorId)
            {
                dungeonFloorId = _dungeonFloorId;
            }

            /// <summary>
            /// Public setter, so the floor can be changed on the same instance after construction,
            /// and any holder of the reference sees the change.
            /// </summary>
            public int dungeonFloorId { get; set; }
        }
        //ステータス変動を考慮したキャラクターステータス
        public class S_StatusControl
        {
            /// <summary>
            /// Takes 22 ints in a fixed order: three identity ids, conditionStatus, level and the
            /// two experience values, hp and sp, then the thirteen stats from nowAtkValue to
            /// nowMrsValue. Every parameter is an int, so a swapped argument still compiles and
            /// silently lands in the wrong property; callers must follow this order exactly.
            /// </summary>
            public S_StatusControl(int _partyId, int _memberId, int _memberCharaId, int _conditionStatus, int _nowLevel, int _nowExpValue, int _nextExpValue, int _nowHpValue, int _nowSpValue, int _nowAtkValue, int _nowDefValue, int _nowSpdValue, int _nowCriticalValue, int _nowAvoideValue, int _nowFireValue, int _nowWaterValue, int _nowThunderValue, int _nowLightValue, int _nowDarkValue, int _nowResValue, int _nowPreValue, int _nowMrsValue)
            {
                partyId = _partyId;
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                conditionStatus = _conditionStatus;
                nowLevel = _nowLevel;
                nowExpValue = _nowExpValue;
                nextExpValue = _nextExpValue;
                nowHpValue = _nowHpValue;
                nowSpValue = _nowSpValue;
                nowAtkValue = _nowAtkValue;
                nowDefValue = _nowDefValue;
                nowSpdValue = _nowSpdValue;
                nowCriticalValue = _nowCriticalValue;
                nowAvoideValue = _nowAvoideValue;
                nowFireValue = _nowFireValue;
                nowWaterValue = _nowWaterValue;
                nowThunderValue = _nowThunderValue;
                nowLightValue = _nowLightValue;
                nowDarkValue = _nowDarkValue;
                nowResValue = _nowResValue;
                nowPreValue = _nowPreValue;
                nowMrsValue = _nowMrsValue;
            }

            /// <summary>
            /// DungeonSaveList keeps these records in a Dictionary keyed by string; nothing in this
            /// class produces that key from these ids.
            /// </summary>
            public int partyId { get; set; }
            public int memberId { get; set; }
            public int memberCharaId { get; set; }

            /// <summary>
            /// A plain int with no named values defined here, so its meaning rests entirely on the
            /// code that reads it.
            /// </summary>
            public int conditionStatus { get; set; }

            /// <summary>
            /// nowExpValue and nextExpValue are stored independently; no rule here keeps one below
            /// the other or raises nowLevel when the threshold is reached.
            /// </summary>
            public int nowLevel { get; set; }
            public int nowExpValue { get; set; }
            public int nextExpValue { get; set; }

            /// <summary>
            /// nowHpValue and nowSpValue have no counterpart in S_AddStatusChara, whose add fields
            /// start at attack; the thirteen fields from nowAtkValue to nowMrsValue line up name
            /// for name with addAtkValue to addMrsValue there.
            /// </summary>
            public int nowHpValue { get; set; }
            public int nowSpValue { get; set; }
            public int nowAtkValue { get; set; }
            public int nowDefValue { get; set; }
            public int nowSpdValue { get; set; }
            public int nowCriticalValue { get; set; }
            public int nowAvoideValue { get; set; }
            public int nowFireValue { get; set; }
            public int nowWaterValue { get; set; }
            public int nowThunderValue { get; set; }
            public int nowLightValue { get; set; }
            public int nowDarkValue { get; set; }
            public int nowResValue { get; set; }
            public int nowPreValue { get; set; }
            public int nowMrsValue { get; set; }
        }

        //増減推移
        public class S_BattleDamage
        {
            /// <summary>
            /// Member ids come first, then hp and sp amounts, stored as given; a negative value is
            /// kept, and nothing here fixes whether a positive value lowers or raises hp.
            /// </summary>
            public S_BattleDamage(int _memberId, int _memberCharaId, int _damageHpValue, int _damageSpValue)
            {
                memberId = _memberId;                
                memberCharaId = _memberCharaId;                
                damageHpValue = _damageHpValue;
                damageSpValue = _damageSpValue;

            }

            /// <summary>
            /// The same memberId and memberCharaId pair that S_StatusControl and S_AddStatusChara
            /// carry is the only shared field connecting a damage row to a status row.
            /// </summary>
            public int memberId { get; set; }
            public int memberCharaId { get; set; }

            /// <summary>
            /// Only hp and sp changes have fields here; other stats have no damage entry in this
            /// record.
            /// </summary>
            public int damageHpValue { get; set; }
            public int damageSpValue { get; set; }
        }

        //ステータス変動を適応したキャラクターステータス(保存)
        public class S_AddStatusChara
        {
            /// <summary>
            /// Takes 17 ints: statusId, the two member ids, the thirteen add values from
            /// addAtkValue to addMrsValue, and continueValue last. Because all are ints, an
            /// argument-order mistake is not caught by the compiler.
            /// </summary>
            public S_AddStatusChara(int _statusId, int _memberId, int _memberCharaId, int _addAtkValue, int _addDefValue, int _addSpdValue, int _addCriticalValue, int _addAvoideValue, int _addFireValue, int _addWaterValue, int _addThunderValue, int _addLightValue, int _addDarkValue, int _addResValue, int _addPreValue, int _addMrsValue, int _continueValue)
            {
                statusId = _statusId;
                memberId = _memberId;
                memberCharaId = _memberCharaId;
                addAtkValue = _addAtkValue;
                addDefValue = _addDefValue;
                addSpdValue = _addSpdValue;
                addCriticalValue = _addCriticalValue;
                addAvoideValue = _addAvoideValue;
                addFireValue = _addFireValue;
                addWaterValue = _addWaterValue;
                addThunderValue = _addThunderValue;
                addLightValue = _addLightValue;
                addDarkValue = _addDarkValue;
                addResValue = _addResValue;
                addPreValue = _addPreValue;
                addMrsValue = _addMrsValue;
                continueValue = _continueValue;
            }

            /// <summary>
            /// Shares its name with D_AddStatusValue.statusId; no reference between the two classes
            /// exists beyond that field.
            /// </summary>
            public int statusId { get; set; }
            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int addAtkValue { get; set; }
            public int addDefValue { get; set; }
            public int addSpdValue { get; set; }
            public int addCriticalValue { get; set; }
            public int addAvoideValue { get; set; }
            public int addFireValue { get; set; }
            public int addWaterValue { get; set; }
            public int addThunderValue { get; set; }
            public int addLightValue { get; set; }
            public int addDarkValue { get; set; }
            public int addResValue { get; set; }
            public int addPreValue { get; set; }
            public int addMrsValue { get; set; }
            /// <summary>
            /// An int with no bound here; zero and negative values are stored unchanged.
            /// </summary>
            public int continueValue { get; set; }
        }

        //ステータス変更情報
        public class D_AddStatusValue
        {
            /// <summary>
            /// Unlike S_AddStatusChara's one field per stat, this record names its target and
            /// change kind as strings and carries a single int amount.
            /// </summary>
            public D_AddStatusValue(int _statusId, string _statusTarget, string _statusChangeClass, int _statusChangeValue, int _statusContinueValue)
            {
                statusId = _statusId;
                statusTarget = _statusTarget;
                statusChangeClass = _statusChangeClass;
                statusChangeValue = _statusChangeValue;
                statusContinueValue = _statusContinueValue;
            }

            public int statusId { get; set; }
            /// <summary>
            /// Free text; no accepted values are defined here, so any string, including null, is
            /// stored.
            /// </summary>
            public string statusTarget { get; set; }
            public string statusChangeClass { get; set; }
            public int statusChangeValue { get; set; }
            public int statusContinueValue { get; set; }
        }

        //消費値変更情報
        public class D_ExpendStatusValue
        {
            /// <summary>
            /// Order is targetValue, changeStatus, changeValue; targetValue is a string here,
            /// whereas D_TrapList.targetValue is an int.
            /// </summary>
            public D_ExpendStatusValue(string _targetValue, string _changeStatus, int _changeValue)
            {
                targetValue = _targetValue;
                changeStatus = _changeStatus;
                changeValue = _changeValue;
            }

            public string targetValue { get; set; }
            public string changeStatus { get; set; }
            public int changeValue { get; set; }
        }

        /// <summary>
        /// Ties one dungeonFloorId to five names for that floor; all five strings are stored
        /// unchecked and may be null or empty.
        /// </summary>
        public class D_SelectDungeon
        {
            public D_SelectDungeon(int _dungeonFloorId, string _mapfilename, string _dungeonbgm, string _battlebgm, string _battlebackground, string _shownameimage)
            {
                dungeonFloorId = _dungeonFloorId;
                mapfilename = _mapfilename;
                dungeonbgm = _dungeonbgm;
                battlebgm = _battlebgm;
                battlebackground = _battlebackground;
                shownameimage = _shownameimage;
            }

            public int dungeonFloorId { get; set; }
            public string mapfilename { get; set; }
            public string dungeonbgm { get; set; }
            /// <summary>
            /// D_MonsterList carries fields with these same two names, so one value keyed by floor
            /// here and another keyed by floor and tipIdValue there can coexist.
            /// </summary>
            public string battlebgm { get; set; }
            public string battlebackground { get; set; }
            public string shownameimage { get; set; }
        }

        /// <summary>
        /// Wraps a single int; DungeonSaveList holds one S_TurnCount directly rather than a
        /// collection of them.
        /// </summary>
        public class S_TurnCount
        {
            public S_TurnCount(int _turnCountValue)
            {
                turnCountValue = _turnCountValue;
            }

            /// <summary>
            /// Only storage; the count changes solely through this public setter on whatever
            /// instance a caller holds.
            /// </summary>
            public int turnCountValue { get; set; }
        }
        
        public class D_JumpFloorList
        {
            /// <summary>
            /// Order is dungeonFloorId, tipIdValue, floorId, the two flags, then viewMessage.
            /// dungeonFloorId and floorId are separate ints, so passing them swapped still
            /// compiles.
            /// </summary>
            public D_JumpFloorList(int _dungeonFloorId, int _tipIdValue, int _floorId, int _isStartFlag, int _isClearFlag, string _viewMessage)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                floorId = _floorId;
                isStartFlag = _isStartFlag;
                isClearFlag = _isClearFlag;
                viewMessage = _viewMessage;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int floorId { get; set; }
            /// <summary>
            /// Both flags are ints, not bools, so any integer is accepted; this class does not
            /// limit them to zero and one.
            /// </summary>
            public int isStartFlag { get; set; }
            public int isClearFlag { get; set; }
            public string viewMessage { get; set; }
        }
        public class D_MonsterList
        {
            /// <summary>
            /// Follows the common dungeonFloorId and tipIdValue pair; escapeFlag is an int flag,
            /// and the two strings share their names with fields on D_SelectDungeon.
            /// </summary>
            public D_MonsterList(int _dungeonFloorId, int _tipIdValue, int _escapeFlag, string _battlebackground, string _battlebgm)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                escapeFlag = _escapeFlag;
                battlebackground = _battlebackground;
                battlebgm = _battlebgm;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int escapeFlag { get; set; }
            public string battlebackground { get; set; }
            public string battlebgm { get; set; }
        }
        public class D_EnemyList
        {
            /// <summary>
            /// Takes 33 arguments: 32 ints, then aiCommand as the only string. The ints run floor,
            /// tip, position and enemy id, level, hp and sp, the thirteen stats from enemyAtk to
            /// enemyMrs, and four reward amounts. Four drop pairs follow, each with the rate before
            /// the item id, so the order must be kept exactly.
            /// </summary>
            public D_EnemyList(int _dungeonFloorId, int _tipIdValue, int _positionValue, int _enemyId, int _enemyLevel, int _enemyHp, int _enemySp, int _enemyAtk, int _enemyDef, int _enemySpd, int _enemyCri, int _enemyAvo, int _enemyFire, int _enemyWater, int _enemyThunder, int _enemyLight, int _enemyDark, int _enemyRes, int _enemyPrs, int _enemyMrs, int _expValue, int _moneyValue, int _oreValue, int _quartzValue, int _dropRate1, int _dropItem1Id, int _dropRate2, int _dropItem2Id, int _dropRate3, int _dropItem3Id, int _dropRate4, int _dropItem4Id, string _aiCommand)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                positionValue = _positionValue;
                enemyId = _enemyId;
                enemyLevel = _enemyLevel;
                enemyHp = _enemyHp;
                enemySp = _enemySp;

                enemyAtk = _enemyAtk; 
                enemyDef = _enemyDef;
                enemySpd = _enemySpd;
                enemyCri = _enemyCri;
                enemyAvo = _enemyAvo;
                enemyFire = _enemyFire;
                enemyWater = _enemyWater;
                enemyThunder = _enemyThunder;
                enemyLight = _enemyLight;
                enemyDark = _enemyDark;
                enemyRes = _enemyRes;
                enemyPrs = _enemyPrs;
                enemyMrs = _enemyMrs;


                expValue = _expValue;
                moneyValue = _moneyValue;
                oreValue = _oreValue;
                quartzValue = _quartzValue;
                dropRate1 = _dropRate1;
                dropItem1Id = _dropItem1Id;
                dropRate2 = _dropRate2;
                dropItem2Id = _dropItem2Id;
                dropRate3 = _dropRate3;
                dropItem3Id = _dropItem3Id;
                dropRate4 = _dropRate4;
                dropItem4Id = _dropItem4Id;
                aiCommand = _aiCommand;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            /// <summary>
            /// No uniqueness is enforced across dungeonFloorId, tipIdValue and positionValue;
            /// duplicate rows can be constructed.
            /// </summary>
            public int positionValue { get; set; }
            public int enemyId { get; set; }
            public int enemyLevel { get; set; }
            public int enemyHp { get; set; }
            public int enemySp { get; set; }
            public int enemyAtk { get; set; }
            public int enemyDef { get; set; }
            public int enemySpd { get; set; }
            public int enemyCri { get; set; }
            public int enemyAvo { get; set; }
            public int enemyFire { get; set; }
            public int enemyWater { get; set; }
            public int enemyThunder { get; set; }
            public int enemyLight { get; set; }
            public int enemyDark { get; set; }
            public int enemyRes { get; set; }
            public int enemyPrs { get; set; }
            public int enemyMrs { get; set; }

            public int expValue { get; set; }
            public int moneyValue { get; set; }
            public int oreValue { get; set; }
            public int quartzValue { get; set; }
            /// <summary>
            /// Each rate is a raw int with no range check, and the four rates are not related to
            /// one another in this class.
            /// </summary>
            public int dropRate1 { get; set; }
            public int dropItem1Id { get; set; }
            public int dropRate2 { get; set; }
            public int dropItem2Id { get; set; }
            public int dropRate3 { get; set; }
            public int dropItem3Id { get; set; }
            public int dropRate4 { get; set; }
            public int dropItem4Id { get; set; }

            /// <summary>
            /// Stored exactly as passed; no parsing of the command string happens in this class.
            /// </summary>
            public string aiCommand { get; set; }
        }
        public class S_HideArea
        {
            /// <summary>
            /// S_NowHideArea has the same three int fields but is a distinct type, so a value
            /// cannot move between the two lists DungeonSaveList keeps without building a new
            /// object.
            /// </summary>
            public S_HideArea(int _dungeonFloorId, int _tipIdValue, int _passFlag)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                passFlag = _passFlag;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            /// <summary>
            /// An int rather than a bool, so any value is accepted.
            /// </summary>
            public int passFlag { get; set; }
        }
        public class S_NowHideArea
        {
            public S_NowHideArea(int _dungeonFloorId, int _tipIdValue, int _passFlag)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                passFlag = _passFlag;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int passFlag { get; set; }
        }

        public class S_AchieveArea
        {
            /// <summary>
            /// Uses the name floorTileId where most other records use tipIdValue; code matching it
            /// against those records must compare the differently named fields.
            /// </summary>
            public S_AchieveArea(int _dungeonFloorId, int _floorTileId)
            {
                dungeonFloorId = _dungeonFloorId;
                floorTileId = _floorTileId;
            }

            public int dungeonFloorId { get; set; }
            public int floorTileId { get; set; }
        }

        public class D_TrapList
        {
            /// <summary>
            /// clearFlag is a bool here, while the other D_ records use int flags. Order is floor,
            /// tip, clearFlag, targetValue, hp and sp damage, viewMessage, then the two respawn
            /// ints.
            /// </summary>
            public D_TrapList(int _dungeonFloorId, int _tipIdValue, bool _clearFlag, int _targetValue, int _damageHp, int _damageSp, string _viewMessage, int _respawnFlag, int _nextRespawnFlag)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                clearFlag = _clearFlag;
                targetValue = _targetValue;
                damageHp = _damageHp;
                damageSp = _damageSp;
                viewMessage = _viewMessage;
                respawnFlag = _respawnFlag;
                nextRespawnFlag = _nextRespawnFlag;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public bool clearFlag { get; set; }
            public int targetValue { get; set; }
            public int damageHp { get; set; }
            public int damageSp { get; set; }
            public string viewMessage { get; set; }
            /// <summary>
            /// Plain ints; D_ChestList and D_DungeonEventList carry a pair with the same two names.
            /// </summary>
            public int respawnFlag { get; set; }
            public int nextRespawnFlag { get; set; }
        } 

        public class D_ChestList
        {
            /// <summary>
            /// Takes eight ints followed by viewMessage, which comes last here but before the
            /// respawn pair in D_TrapList, so argument order cannot be copied between the two.
            /// </summary>
            public D_ChestList(int _dungeonFloorId, int _tipIdValue, int _mimickFlag, int _enemyId, int _itemId, int _rewardValue, int _respawnFlag, int _nextRespawnFlag, string _viewMessage)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                mimickFlag = _mimickFlag;
                enemyId = _enemyId;
                itemId = _itemId;
                rewardValue = _rewardValue;
                respawnFlag = _respawnFlag;
                nextRespawnFlag = _nextRespawnFlag;
                viewMessage = _viewMessage;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            /// <summary>
            /// The class does not tie enemyId to mimickFlag; any combination of the two can be
            /// stored.
            /// </summary>
            public int mimickFlag { get; set; }
            public int enemyId { get; set; }
            public int itemId { get; set; }
            public int rewardValue { get; set; }
            public int respawnFlag { get; set; }
            public int nextRespawnFlag { get; set; }
            public string viewMessage { get; set; }
        }
        public class D_DungeonEventList
        {
            /// <summary>
            /// scriptName and scriptLabel form the same pair carried by D_BatEndList and
            /// T_NowActiveEvent. requireflag, the last argument, is a string rather than an int
            /// flag.
            /// </summary>
            public D_DungeonEventList(int _dungeonFloorId, int _tipIdValue, int _clearFlag, string _scriptName, string _scriptLabel, int _respawnFlag, int _nextRespawnFlag, string _requireflag)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                clearFlag = _clearFlag;
                scriptName = _scriptName;
                scriptLabel = _scriptLabel;
                respawnFlag = _respawnFlag;
                nextRespawnFlag = _nextRespawnFlag;
                requireflag = _requireflag;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int clearFlag { get; set; }
            public string scriptName { get; set; }
            public string scriptLabel { get; set; }
            public int respawnFlag { get; set; }
            public int nextRespawnFlag { get; set; }
            public string requireflag { get; set; }
        }

        public class S_UnitPosition
        {
            /// <summary>
            /// Pairs a floor with a position value; D_UnitPosition below holds the position alone.
            /// </summary>
            public S_UnitPosition(int _dungeonFloorId, int _dungeonPositionValue)
            {
                dungeonFloorId = _dungeonFloorId;
                dungeonPositionValue = _dungeonPositionValue;
            }
            public int dungeonFloorId { get; set; }
            public int dungeonPositionValue { get; set; }
        }
        public class D_UnitPosition
        {
            /// <summary>
            /// Stores only the position int, with no floor id, so it cannot be separated by floor
            /// the way S_UnitPosition can.
            /// </summary>
            public D_UnitPosition(int _dungeonPositionValue)
            {
                dungeonPositionValue = _dungeonPositionValue;
            }
            public int dungeonPositionValue { get; set; }
        }
        public class D_LockList
        {
            /// <summary>
            /// tipSkillId comes after the message string, the only int passed after a string in
            /// this constructor.
            /// </summary>
            public D_LockList(int _dungeonFloorId, int _tipIdValue, int _clearFlag, string _dispMassage, int _tipSkillId)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                clearFlag = _clearFlag;
                dispMassage = _dispMassage;
                tipSkillId = _tipSkillId;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int clearFlag { get; set; }
            public string dispMassage { get; set; }
            public int tipSkillId { get; set; }
        }
        public class D_FishList
        {
            /// <summary>
            /// D_FishList, D_GatherList and D_MineList have identical fields and constructor order
            /// but are separate types, so each typed list must be filled with its own class.
            /// </summary>
            public D_FishList(int _dungeonFloorId, int _tipIdValue, int _isDispFlag, string _viewMessage)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                isDispFlag = _isDispFlag;
                viewMessage = _viewMessage;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int isDispFlag { get; set; }
            public string viewMessage { get; set; }
        }
        public class D_GatherList
        {
            public D_GatherList(int _dungeonFloorId, int _tipIdValue, int _isDispFlag, string _viewMessage)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                isDispFlag = _isDispFlag;
                viewMessage = _viewMessage;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int isDispFlag { get; set; }
            public string viewMessage { get; set; }
        }
        public class D_MineList
        {
            public D_MineList(int _dungeonFloorId, int _tipIdValue, int _isDispFlag, string _viewMessage)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                isDispFlag = _isDispFlag;
                viewMessage = _viewMessage;
            }
            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int isDispFlag { get; set; }
            public string viewMessage { get; set; }
        }

        public class D_PerceptionList
        {
            /// <summary>
            /// Unlike most D_ records it carries no dungeonFloorId, only tipIdValue.
            /// </summary>
            public D_PerceptionList(int _tipIdValue)
            {
                tipIdValue = _tipIdValue;
            }
            public int tipIdValue { get; set; }
        }

        public class D_EventRewardItem
        {
            /// <summary>
            /// Item rewards carry an int id plus an icon name string; D_EventRewardResource below
            /// carries an id plus an int amount instead.
            /// </summary>
            public D_EventRewardItem(int _dungeonFloorId, int _tipIdValue, int _rewardItemId, string _rewardItemIcon)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                rewardItemId = _rewardItemId;
                rewardItemIcon = _rewardItemIcon;
            }

            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int rewardItemId { get; set; }
            public string rewardItemIcon { get; set; }
        }

        public class D_EventRewardResource
        {
            /// <summary>
            /// Keyed by the same dungeonFloorId and tipIdValue pair as D_EventRewardItem;
            /// rewardResouceValue is stored with no sign or range check.
            /// </summary>
            public D_EventRewardResource(int _dungeonFloorId, int _tipIdValue, int _rewardResouceId, int _rewardResouceValue)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
                rewardResouceId = _rewardResouceId;
                rewardResouceValue = _rewardResouceValue;
            }

            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
            public int rewardResouceId { get; set; }
            public int rewardResouceValue { get; set; }
        }

        public class D_BatEndList
        {
            /// <summary>
            /// Holds only a script name and label, with no floor or tip id.
            /// </summary>
            public D_BatEndList(string _scriptName, string _scriptLabel)
            {
                scriptName = _scriptName;
                scriptLabel = _scriptLabel;
            }

            public string scriptName { get; set; }
            public string scriptLabel { get; set; }
        }

        public class S_ClearDungeon
        {
            /// <summary>
            /// The three S_Clear types all begin with questOrderId and questId; they differ in the
            /// third field's name and type and in S_ClearEnemyGroup's extra bool.
            /// </summary>
            public S_ClearDungeon(int _questOrderId, int _questId, int _questAchieveDungeonId)
            {
                questOrderId = _questOrderId;
                questId = _questId;
                questAchieveDungeonId = _questAchieveDungeonId;
            }

            public int questOrderId { get; set; }
            public int questId { get; set; }
            public int questAchieveDungeonId { get; set; }
        }

        public class S_ClearEnemyGroup
        {
            /// <summary>
            /// questClearFlag is a bool; S_ClearDungeon and S_ClearVariable have no clear flag at
            /// all.
            /// </summary>
            public S_ClearEnemyGroup(int _questOrderId, int _questId, int _questAchieveBattleId, bool _questClearFlag)
            {
                questOrderId = _questOrderId;
                questId = _questId;
                questAchieveBattleId = _questAchieveBattleId;
                questClearFlag = _questClearFlag;
            }

            public int questOrderId { get; set; }
            public int questId { get; set; }
            public int questAchieveBattleId { get; set; }
            public bool questClearFlag { get; set; }
        }

        public class S_ClearVariable
        {
            /// <summary>
            /// questAchieveItemId is a string, while the matching third field of the other two
            /// S_Clear types is an int.
            /// </summary>
            public S_ClearVariable(int _questOrderId, int _questId, string _questAchieveItemId)
            {
                questOrderId = _questOrderId;
                questId = _questId;
                questAchieveItemId = _questAchieveItemId;
            }

            public int questOrderId { get; set; }
            public int questId { get; set; }
            public string questAchieveItemId { get; set; }
        }

        public class S_UnLoackList
        {
            /// <summary>
            /// Holds the same two ints as T_LosePassFlagReset, a floor id then a tipIdValue;
            /// DungeonSaveList keeps a list of these.
            /// </summary>
            public S_UnLoackList(int _dungeonFloorId, int _tipIdValue)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
            }

            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
        }

        public class T_ItemVoice
        {
            /// <summary>
            /// The five T_ voice classes each wrap a single string, and each is its own type, so
            /// they cannot share one typed list.
            /// </summary>
            public T_ItemVoice(string _itemVoice)
            {
                itemVoice = _itemVoice;
            }

            public string itemVoice { get; set; }
        }

        public class T_TrapVoice
        {
            public T_TrapVoice(string _trapVoice)
            {
                trapVoice = _trapVoice;
            }

            public string trapVoice { get; set; }
        }

        public class T_ReturnVoice
        {
            public T_ReturnVoice(string _returnVoice)
            {
                returnVoice = _returnVoice;
            }

            public string returnVoice { get; set; }
        }

        public class T_ResultVoice
        {
            public T_ResultVoice(string _resultVoice)
            {
                resultVoice = _resultVoice;
            }

            public string resultVoice { get; set; }
        }

        public class T_BattleVoice
        {
            public T_BattleVoice(string _battleVoice)
            {
                battleVoice = _battleVoice;
            }

            public string battleVoice { get; set; }
        }

        public class T_NowActiveEvent
        {
            /// <summary>
            /// Same two strings as D_BatEndList, in the same constructor order.
            /// </summary>
            public T_NowActiveEvent(string _scriptName, string _scriptLabel)
            {
                scriptName = _scriptName;
                scriptLabel = _scriptLabel;
            }
            public string scriptName { get; set; }
            public string scriptLabel { get; set; }
        }

        public class T_LosePassFlagReset
        {
            /// <summary>
            /// floor id then tipIdValue, the same key pair that S_HideArea and S_NowHideArea use
            /// alongside passFlag.
            /// </summary>
            public T_LosePassFlagReset(int _dungeonFloorId, int _tipIdValue)
            {
                dungeonFloorId = _dungeonFloorId;
                tipIdValue = _tipIdValue;
            }

            public int dungeonFloorId { get; set; }
            public int tipIdValue { get; set; }
        }
    }
}
