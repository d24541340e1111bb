using UnityEngine;

namespace GuildMaster
{
    /// <summary>
    /// Damage formula of the battle skills.
    /// </summary>
    public class CombatFormula
    {
        /// <summary>
        /// Damage of one skill effect on the target, or 0 when it misses.
        /// The hit roll is Random.Range(1, 100) against the effect's accuracy less the target's
        /// avoidance. The base is the actor's attack × effPower / 100 less half the target's
        /// defence (physical) or resistance (any other attribute), at least 1. The target's
        /// tolerance to the element takes its percentage off, and a critical roll (the actor's
        /// critical value, in percent) makes it 1.5 times. Attack, defence and the others are the
        /// current values with the buffs added and the debuffs taken off.
        /// </summary>
        public static int DamageCalculation(BattleSetting.D_CommandSet commandset, int effAccrate, int effPower, string effAttribute, string effElement, Actor target)
        {
            // The actor's status key is the battle party member id for party members and the
            // enemy set id for enemies, as in the heal roll.
            int id = -1;
            if (commandset.actCharaType == 0)
            {
                PartySetting.S_BattleParty party = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == commandset.memberCharaId);
                if (party != null)
                {
                    id = party.memberId;
                }
            }
            else if (commandset.actCharaType == 1)
            {
                id = commandset.memberId;
            }

            BattleSetting.D_NowCharaStatus actor = BattleSettingManager.Instance.GetNowCharaStatus(id, commandset.memberCharaId, commandset.actCharaType);
            BattleSetting.D_NowCharaStatus defender = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);
            if (actor == null || defender == null)
            {
                return 0;
            }

            // 命中判定
            int hitRate = effAccrate - Value(defender.lowAvoideValue, defender.buffAvoideValue, defender.debuffAvoideValue);
            int r = Random.Range(1, 100);
            if (r > hitRate)
            {
                return 0;
            }

            int atk = Value(actor.lowAtkValue, actor.buffAtkValue, actor.debuffAtkValue);
            int guard;
            if (effAttribute == "物理")
            {
                guard = Value(defender.lowDefValue, defender.buffDefValue, defender.debuffDefValue);
            }
            else
            {
                guard = Value(defender.lowResValue, defender.buffResValue, defender.debuffResValue);
            }

            float damage = (float)atk * effPower / 100f - guard / 2f;
            if (damage < 1f)
            {
                damage = 1f;
            }

            // 属性耐性
            int tolerance = Tolerance(defender, effElement);
            damage = damage * (100 - tolerance) / 100f;

            // 会心
            int critical = Value(actor.lowCriticalValue, actor.buffCriticalValue, actor.debuffCriticalValue);
            if (Random.Range(1, 101) <= critical)
            {
                damage = damage * 1.5f;
            }

            int result = (int)Mathf.Round(damage);
            if (result < 1)
            {
                // A hit always takes at least 1 unless the tolerance is 100 or more.
                result = tolerance >= 100 ? 0 : 1;
            }
            return result;
        }

        private static int Value(int low, int buff, int debuff)
        {
            return low + buff - debuff;
        }

        /// <summary>
        /// Tolerance of the target to the element, in percent. No element (or an unknown one)
        /// has no tolerance.
        /// </summary>
        private static int Tolerance(BattleSetting.D_NowCharaStatus s, string element)
        {
            switch (element)
            {
                case "火":
                    return Value(s.lowFireValue, s.buffFireValue, s.debuffFireValue);
                case "水":
                    return Value(s.lowWaterValue, s.buffWaterValue, s.debuffWaterValue);
                case "雷":
                    return Value(s.lowThunderValue, s.buffThunderValue, s.debuffThunderValue);
                case "天":
                case "光":
                    return Value(s.lowLightValue, s.buffLightValue, s.debuffLightValue);
                case "闇":
                    return Value(s.lowDarkValue, s.buffDarkValue, s.debuffDarkValue);
            }
            return 0;
        }
    }
}
