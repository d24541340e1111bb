/*
 * Gathers the eight character tables held by CharaStatusManager.Instance into one object with the
 * same property names: equipment, member stats, both skill loadouts, hire offers, the employed
 * list, damage and stat bonuses. All eight are read once, in the constructor. The properties
 * cannot be reassigned from outside, though the collections themselves stay mutable.
 */
using System.Collections.Generic;

namespace GuildMaster
{
    public class CharaStatusSaveList
    {
        /// <summary>
        /// Reads CharaStatusManager.Instance eight times, so the manager's data should be in place
        /// before this object is built; it holds whatever the manager returns at that moment and is
        /// not refreshed afterwards.
        /// </summary>
        public CharaStatusSaveList()
        {
            this.s_equipItem = CharaStatusManager.Instance.s_equipItem;
            this.s_memberCharaDic = CharaStatusManager.Instance.s_memberCharaDic;
            this.s_equipAdvSkill = CharaStatusManager.Instance.s_equipAdvSkill;
            this.s_equipCombatSkill = CharaStatusManager.Instance.s_equipCombatSkill;

            this.s_hireCharaDic = CharaStatusManager.Instance.s_hireCharaDic;
            this.s_employment = CharaStatusManager.Instance.s_employment; // Listを入れる

            this.s_damageStatus = CharaStatusManager.Instance.s_damageStatus;
            this.s_statusChangeValueDic = CharaStatusManager.Instance.s_statusChangeValueDic;
        }

        public Dictionary<string, CharaStatus.S_EquipItem> s_equipItem { get; private set; }                     //キャラの装備アイテムステータス
        public Dictionary<string, CharaStatus.S_MemberChara> s_memberCharaDic { get; private set; }             //キャラ個人ステータス
        public Dictionary<string, CharaStatus.S_EquipCombatSkill> s_equipCombatSkill { get; private set; }  //キャラの装備中の戦闘スキル
        public Dictionary<string, CharaStatus.S_EquipAdventureSkill> s_equipAdvSkill { get; private set; }    //キャラの装備中の冒険スキル
        /// <summary>
        /// The only table keyed by int; every other dictionary here is keyed by string.
        /// </summary>
        public Dictionary<int, CharaStatus.S_HireChara> s_hireCharaDic { get; private set; } //キャラ作成時ステータス
        public List<CharaStatus.S_Employment> s_employment { get; private set; }  //雇用ステータス　List
        public Dictionary<string, CharaStatus.S_DamageStatus> s_damageStatus { get; private set; }               //キャラの負傷状態
        public Dictionary<string, CharaStatus.S_StatusChangeValue> s_statusChangeValueDic { get; private set; }    //キャラの装備・スキルから与えられるステータス加減算値
    }
}
