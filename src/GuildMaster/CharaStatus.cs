/*
 * Plain data records for the guild's characters, all nested inside CharaStatus: hire offers,
 * growth increments, base stat sheets, the employed list, each member's current stats, equipment
 * and skill loadouts, bonus totals and damage. Every record has one constructor that copies each
 * argument into the public get/set property of the same name, with no checks. Values such as
 * negative levels or unknown ids therefore pass through unchanged. The member-scoped records all
 * carry the pair memberId and memberCharaId, the shared fields through which one member's stats,
 * loadouts, bonuses and damage can be matched to one another.
 */
using UnityEngine;

namespace GuildMaster
{
    /// <summary>
    /// Has no state of its own and serves as the enclosing scope, so the records are named as
    /// CharaStatus.S_MemberChara and so on, as the save list does.
    /// </summary>
    public class CharaStatus
    {
        /// <summary>
        /// Sets nothing; an instance gives no access to any data, since the records are nested
        /// types rather than members.
        /// </summary>
        public CharaStatus()
        {

        }

        /// <summary>
        /// conditionStatus of a member: 0 is normal (1 fallen and 2 unable to act are set as plain ints).
        /// </summary>
        public enum E_CONDITION
        {
            /// <summary>
            /// The field this describes is an int, so comparisons need (int)E_CONDITION.NOMAL,
            /// which is 0; the other states have no named member to cast.
            /// </summary>
            NOMAL = 0,
        }

        /// <summary>
        /// isDispatch of a member: 1 while the member is away on a dispatch.
        /// </summary>
        public enum E_DispatchState
        {
            /// <summary>
            /// S_MemberChara.isDispatch is an int, so a check reads isDispatch ==
            /// (int)E_DispatchState.Dispatch; no member names the value for a member who is not
            /// away.
            /// </summary>
            Dispatch = 1,
        }
        // 雇う際のキャラ情報Data保持クラス
        public class S_HireChara
        {
            /// <summary>
            /// Stores each of the nine values as given; the four equipment arguments follow the
            /// same weapon, armor, accessory 1, accessory 2 order as the slots of S_EquipItem.
            /// </summary>
            public S_HireChara
                (int _hireId, int _hireCharaId, int _hireCharaCost, int _hireCharaLevel
                , int _hireEquipWeapon, int _hireEquipArmor, int _hireEquipAccessory1, int _hireEquipAccessory2, int _hireNewFlag)
            {
                this.hireId = _hireId;
                this.hireCharaId = _hireCharaId;
                this.hireCharaCost = _hireCharaCost;
                this.hireCharaLevel = _hireCharaLevel;
                this.hireEquipWeapon = _hireEquipWeapon;
                this.hireEquipArmor = _hireEquipArmor;
                this.hireEquipAccessory1 = _hireEquipAccessory1;
                this.hireEquipAccessory2 = _hireEquipAccessory2;
                this.hireNewFlag = _hireNewFlag;
            }

            /// <summary>
            /// hireId is a separate value from hireCharaId; the save list's s_hireCharaDic is keyed
            /// by int, and nothing here makes that key equal either one.
            /// </summary>
            public int hireId { get; set; }
            public int hireCharaId { get; set; }
            public int hireCharaCost { get; set; }
            public int hireCharaLevel { get; set; }
            public int hireEquipWeapon { get; set; }
            public int hireEquipArmor { get; set; }
            public int hireEquipAccessory1 { get; set; }
            public int hireEquipAccessory2 { get; set; }
            /// <summary>
            /// Held as an int like the other flags in these records (dismissFlag, isDispatch), so
            /// its meaning rests on the values callers write.
            /// </summary>
            public int hireNewFlag { get; set; }
        }

        // キャラ育成データ保持クラス
        public class D_AddStatusData
        {
            /// <summary>
            /// Carries charaId but no memberId, unlike the member records, so it is tied to a
            /// character id rather than to one hired member.
            /// </summary>
            public D_AddStatusData
                (int _charaId, int _addHpValue, float _addSpValue, int _addAtkValue, int _addDefValue, int _addSpdValue)
            {
                this.charaId = _charaId;
                this.addHpValue = _addHpValue;
                this.addSpValue = _addSpValue;
                this.addAtkValue = _addAtkValue;
                this.addDefValue = _addDefValue;
                this.addSpdValue = _addSpdValue;
            }
            public int charaId { get; set; }
            public int addHpValue { get; set; }
            /// <summary>
            /// The only float among these records, so SP growth can be fractional here while the SP
            /// fields of the member and bonus records are int; adding it to them needs an explicit
            /// cast, which drops the fraction (2.5 becomes 2).
            /// </summary>
            public float addSpValue { get; set; }
            public int addAtkValue { get; set; }
            public int addDefValue { get; set; }
            public int addSpdValue { get; set; }
        }

        // キャラステータスデータ保持クラス
        public class D_HireCharaData
        {
            /// <summary>
            /// Takes 36 positional arguments, most of them int, so swapping two neighbours (for
            /// example fire and water) still compiles and silently stores each value in the wrong
            /// property.
            /// </summary>
            public D_HireCharaData
                (int _hireCharaId, string _hireCharaName, string _hireImageGroup, string _hireCharaRace, string _hireCharaClass, string _hireEmployCost, int _hireExpValue, int _hireNextExpValue
                , int _hireNowHpValue, int _hireHpValue, int _hireNowSpValue, int _hireSpValue, int _hireAtkValue
                , int _hireDefValue, int _hireSpdValue, int _hireCriticalValue, int _hireAvoideValue, int _hireFireValue
                , int _hireWaterValue, int _hireThunderValue, int _hireLightValue, int _hireDarkValue, int _hireResValue
                , int _hirePreValue, int _hireMrsValue, int _hireAdventureSkillId1, int _hireAdventureSkillId2, int _hireAdventureSkillId3
                , int _hireAdventureSkillId4, int _hireCombatSkillId1, int _hireCombatSkillId2, int _hireCombatSkillId3, int _hireCombatSkillId4
                , int _hireCombatSkillId5
                , string _hireCharaEmployVoice, string _hireCharaHireVoice)
            {
                this.hireCharaId = _hireCharaId;
                this.hireCharaName = _hireCharaName;
                this.hireImageGroup = _hireImageGroup;
                this.hireCharaRace = _hireCharaRace;
                this.hireCharaClass = _hireCharaClass;
                this.hireEmployCost = _hireEmployCost;
                this.hireExpValue = _hireExpValue;
                this.hireNextExpValue = _hireNextExpValue;
                this.hireNowHpValue = _hireNowHpValue;
                this.hireHpValue = _hireHpValue;
                this.hireNowSpValue = _hireNowSpValue;
                this.hireSpValue = _hireSpValue;
                this.hireAtkValue = _hireAtkValue;
                this.hireDefValue = _hireDefValue;
                this.hireSpdValue = _hireSpdValue;
                this.hireCriticalValue = _hireCriticalValue;
                this.hireAvoideValue = _hireAvoideValue;
                this.hireFireValue = _hireFireValue;
                this.hireWaterValue = _hireWaterValue;
                this.hireThunderValue = _hireThunderValue;
                this.hireLightValue = _hireLightValue;
                this.hireDarkValue = _hireDarkValue;
                this.hireResValue = _hireResValue;
                this.hirePreValue = _hirePreValue;
                this.hireMrsValue = _hireMrsValue;
                this.hireAdventureSkillId1 = _hireAdventureSkillId1;
                this.hireAdventureSkillId2 = _hireAdventureSkillId2;
                this.hireAdventureSkillId3 = _hireAdventureSkillId3;
                this.hireAdventureSkillId4 = _hireAdventureSkillId4;
                this.hireCombatSkillId1 = _hireCombatSkillId1;
                this.hireCombatSkillId2 = _hireCombatSkillId2;
                this.hireCombatSkillId3 = _hireCombatSkillId3;
                this.hireCombatSkillId4 = _hireCombatSkillId4;
                this.hireCombatSkillId5 = _hireCombatSkillId5;
                this.hireCharaEmployVoice = _hireCharaEmployVoice;
                this.hireCharaHireVoice = _hireCharaHireVoice;
            }

            public int hireCharaId { get; set; }
            public string hireCharaName { get; set; }
            public string hireImageGroup { get; set; }
            public string hireCharaRace { get; set; }
            public string hireCharaClass { get; set; }
            /// <summary>
            /// Stored as a string, whereas S_HireChara.hireCharaCost is an int, so using it as a
            /// number means parsing it first.
            /// </summary>
            public string hireEmployCost { get; set; }
            public int hireExpValue { get; set; }
            public int hireNextExpValue { get; set; }
            /// <summary>
            /// HP and SP each have a hireNow value beside a plain value; the constructor does not
            /// check one against the other.
            /// </summary>
            public int hireNowHpValue { get; set; }
            public int hireHpValue { get; set; }
            public int hireNowSpValue { get; set; }
            public int hireSpValue { get; set; }
            public int hireAtkValue { get; set; }
            public int hireDefValue { get; set; }
            public int hireSpdValue { get; set; }
            public int hireCriticalValue { get; set; }
            public int hireAvoideValue { get; set; }
            public int hireFireValue { get; set; }
            public int hireWaterValue { get; set; }
            public int hireThunderValue { get; set; }
            public int hireLightValue { get; set; }
            public int hireDarkValue { get; set; }
            public int hireResValue { get; set; }
            public int hirePreValue { get; set; }
            public int hireMrsValue { get; set; }
            /// <summary>
            /// Four adventure and five combat skill ids, the same counts as the slots in
            /// S_EquipAdventureSkill and S_EquipCombatSkill; this sheet holds ids only, with no
            /// skill levels.
            /// </summary>
            public int hireAdventureSkillId1 { get; set; }
            public int hireAdventureSkillId2 { get; set; }
            public int hireAdventureSkillId3 { get; set; }
            public int hireAdventureSkillId4 { get; set; }
            public int hireCombatSkillId1 { get; set; }
            public int hireCombatSkillId2 { get; set; }
            public int hireCombatSkillId3 { get; set; }
            public int hireCombatSkillId4 { get; set; }
            public int hireCombatSkillId5 { get; set; }

            /// <summary>
            /// Both voice strings are kept as given, null included; nothing here checks them.
            /// </summary>
            public string hireCharaEmployVoice{ get; set; }
            public string hireCharaHireVoice { get; set; }
        }

        //雇われてるキャラ保持クラス
        public class S_Employment
        {
            /// <summary>
            /// Holds a single id; the save list keeps these in a List rather than a dictionary, so
            /// the same id can appear more than once unless callers prevent it.
            /// </summary>
            public S_Employment
                (int _empolyCharaId)
            {
                this.empolyCharaId = _empolyCharaId;
            }
            public int empolyCharaId { get; set; }
        }

        // 装備・スキルの合計値保持クラス
        public class S_StatusChangeValue
        {
            /// <summary>
            /// Takes seventeen ints: the member pair, then one value per stat in the same order as
            /// the now values of S_MemberChara, from HP through Mrs. Values are signed, so both
            /// increases and decreases fit.
            /// </summary>
            public S_StatusChangeValue
                (int _memberId, int _memberCharaId, int _extHpValue, int _extSpValue, int _extAtkValue, int _extDefValue, int _extSpdValue, int _extCriticalValue,
                int _extAvoideValue, int _extFireValue, int _extWaterValue, int _extThunderValue, int _extLightValue, int _extDarkValue, int _extResValue, int _extPreValue, int _extMrsValue)
            {
                this.memberId = _memberId;
                this.memberCharaId = _memberCharaId;
                this.extHpValue = _extHpValue;
                this.extSpValue = _extSpValue;
                this.extAtkValue = _extAtkValue;
                this.extDefValue = _extDefValue;
                this.extSpdValue = _extSpdValue;
                this.extCriticalValue = _extCriticalValue;
                this.extAvoideValue = _extAvoideValue;
                this.extFireValue = _extFireValue;
                this.extWaterValue = _extWaterValue;
                this.extThunderValue = _extThunderValue;
                this.extLightValue = _extLightValue;
                this.extDarkValue = _extDarkValue;
                this.extResValue = _extResValue;
                this.extPreValue = _extPreValue;
                this.extMrsValue = _extMrsValue;
            }
            /// <summary>
            /// Together with memberCharaId, names the member these totals belong to, matching the
            /// same pair in S_MemberChara.
            /// </summary>
            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int extHpValue { get; set; }
            public int extSpValue { get; set; }
            public int extAtkValue { get; set; }
            public int extDefValue { get; set; }
            public int extSpdValue { get; set; }
            public int extCriticalValue { get; set; }
            public int extAvoideValue { get; set; }
            public int extFireValue { get; set; }
            public int extWaterValue { get; set; }
            public int extThunderValue { get; set; }
            public int extLightValue { get; set; }
            public int extDarkValue { get; set; }
            public int extResValue { get; set; }
            public int extPreValue { get; set; }
            public int extMrsValue { get; set; }
        }

        //メンバーキャラデータ保持クラス
        public class S_MemberChara
        {
            /// <summary>
            /// Takes 22 ints in property order with isDispatch last, after the fifteen stat values;
            /// every parameter is an int, so a mis-ordered call still compiles.
            /// </summary>
            public S_MemberChara(
                int _memberId, int _memberCharaId, int _dismissFlag, int _nowLevel, int _nowExpValue, int _nextExpValue,
                int _nowHpValue, int _nowSpValue, int _nowAtkValue, int _nowDefValue, int _nowSpdValue
                , int _nowCriticalValue, int _nowAvoideValue, int _nowFireValue, int _nowWaterValue, int _nowThunderValue, int _nowLightValue, int _nowDarkValue, int _nowResValue, int _nowPreValue, int _nowMrsValue, int _isDispatch)
            {
                this.memberId = _memberId;
                this.memberCharaId = _memberCharaId;
                this.dismissFlag = _dismissFlag;
                this.nowLevel = _nowLevel;
                this.nowExpValue = _nowExpValue;
                this.nextExpValue = _nextExpValue;
                this.nowHpValue = _nowHpValue;
                this.nowSpValue = _nowSpValue;
                this.nowAtkValue = _nowAtkValue;
                this.nowDefValue = _nowDefValue;
                this.nowSpdValue = _nowSpdValue;
                this.nowCriticalValue = _nowCriticalValue;
                this.nowAvoideValue = _nowAvoideValue;
                this.nowFireValue = _nowFireValue;
                this.nowWaterValue = _nowWaterValue;
                this.nowThunderValue = _nowThunderValue;
                this.nowLightValue = _nowLightValue;
                this.nowDarkValue = _nowDarkValue;
                this.nowResValue = _nowResValue;
                this.nowPreValue = _nowPreValue;
                this.nowMrsValue = _nowMrsValue;
                this.isDispatch = _isDispatch;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int dismissFlag { get; set; }
            public int nowLevel { get; set; }
            /// <summary>
            /// Both experience values are stored, not derived; nothing here raises nowLevel when
            /// nowExpValue reaches nextExpValue.
            /// </summary>
            public int nowExpValue { get; set; }
            public int nextExpValue { get; set; }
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

            public int isDispatch { get; set; }
        }

        // メンバー装備アイテムデータ保持クラス
        public class S_EquipItem
        {
            /// <summary>
            /// Each of the four slots is given as a pair of ints, equipX then equipXItem, so the
            /// arguments alternate between the two for the weapon, the armor and both accessories.
            /// </summary>
            public S_EquipItem(int _memberId, int _memberCharaId, int _equipWeapon, int _equipWeaponItem, int _equipArmor, int _equipArmorItem,
                int _equipAccessory1, int _equipAccessory1Item, int _equipAccessory2, int _equipAccessory2Item)
            {
                this.memberId = _memberId;
                this.memberCharaId = _memberCharaId;
                this.equipWeapon = _equipWeapon;
                this.equipWeaponItem = _equipWeaponItem;
                this.equipArmor = _equipArmor;
                this.equipArmorItem = _equipArmorItem;
                this.equipAccessory1 = _equipAccessory1;
                this.equipAccessory1Item = _equipAccessory1Item;
                this.equipAccessory2 = _equipAccessory2;
                this.equipAccessory2Item = _equipAccessory2Item;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int equipWeapon { get; set; }
            public int equipWeaponItem { get; set; }
            public int equipArmor { get; set; }
            public int equipArmorItem { get; set; }
            public int equipAccessory1 { get; set; }
            public int equipAccessory1Item { get; set; }
            public int equipAccessory2 { get; set; }
            public int equipAccessory2Item { get; set; }
        }
        // メンバー装備スキルデータ保持クラス
        public class S_EquipCombatSkill
        {
            /// <summary>
            /// Five id and level pairs in slot order; a level travels with its id, so moving a
            /// skill to another slot means moving both values.
            /// </summary>
            public S_EquipCombatSkill(int _memberId, int _memberCharaId, int _combatSkillId1, int _combatSkillLevel1,
                int _combatSkillId2, int _combatSkillLevel2, int _combatSkillId3, int _combatSkillLevel3,
                int _combatSkillId4, int _combatSkillLevel4, int _combatSkillId5, int _combatSkillLevel5)
            {
                this.memberId = _memberId;
                this.memberCharaId = _memberCharaId;
                this.combatSkillId1 = _combatSkillId1;
                this.combatSkillLevel1 = _combatSkillLevel1;
                this.combatSkillId2 = _combatSkillId2;
                this.combatSkillLevel2 = _combatSkillLevel2;
                this.combatSkillId3 = _combatSkillId3;
                this.combatSkillLevel3 = _combatSkillLevel3;
                this.combatSkillId4 = _combatSkillId4;
                this.combatSkillLevel4 = _combatSkillLevel4;
                this.combatSkillId5 = _combatSkillId5;
                this.combatSkillLevel5 = _combatSkillLevel5;
            }

            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int combatSkillId1 { get; set; }
            public int combatSkillLevel1 { get; set; }
            public int combatSkillId2 { get; set; }
            public int combatSkillLevel2 { get; set; }
            public int combatSkillId3 { get; set; }
            public int combatSkillLevel3 { get; set; }
            public int combatSkillId4 { get; set; }
            public int combatSkillLevel4 { get; set; }
            public int combatSkillId5 { get; set; }
            public int combatSkillLevel5 { get; set; }
        }

        // メンバー装備アドベンチャースキルデータ保持クラス
        public class S_EquipAdventureSkill
        {
            /// <summary>
            /// Four ids and no levels, unlike the combat skill record.
            /// </summary>
            public S_EquipAdventureSkill(int _memberId, int _memberCharaId, int _adventureSkillId1, int _adventureSkillId2, int _adventureSkillId3,
                int _adventureSkillId4)
            {
                this.memberId = _memberId;
                this.memberCharaId = _memberCharaId;
                this.adventureSkillId1 = _adventureSkillId1;
                this.adventureSkillId2 = _adventureSkillId2;
                this.adventureSkillId3 = _adventureSkillId3;
                this.adventureSkillId4 = _adventureSkillId4;
            }
            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int adventureSkillId1 { get; set; }
            public int adventureSkillId2 { get; set; }
            public int adventureSkillId3 { get; set; }
            public int adventureSkillId4 { get; set; }
        }

        // メンバー負傷ステータス保持クラス
        public class S_DamageStatus
        {
            /// <summary>
            /// Holds HP and SP damage apart from the member's stored stats, so recording damage
            /// here leaves S_MemberChara.nowHpValue and nowSpValue unchanged.
            /// </summary>
            public S_DamageStatus(int _memberId, int _memberCharaId, int _damageHpValue, int _damageSpValue)
            {
                this.memberId = _memberId;
                this.memberCharaId = _memberCharaId;
                this.damageHpValue = _damageHpValue;
                this.damageSpValue = _damageSpValue;
            }
            public int memberId { get; set; }
            public int memberCharaId { get; set; }
            public int damageHpValue { get; set; }
            public int damageSpValue { get; set; }
        }

    }
}
