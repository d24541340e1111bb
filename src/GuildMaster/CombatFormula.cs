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
        /// avoidance. The base is the actor's ATK × effPower / 100; a physical attack takes half
        /// the target's DEF off it and a magic one does not. The target's physical (PRS) or
        /// magic (MRS) resistance and its tolerance to the element each take their percentage
        /// off, and a critical roll (the actor's CRI, in percent) makes it 1.5 times. A hit deals
        /// at least 1 unless a resistance is 100 or more. The values are the current ones
        /// (lowXxxValue), which already hold the buffs and debuffs.
        /// </summary>
        public static int DamageCalculation(BattleSetting.D_CommandSet commandset, int effAccrate, int effPower, string effAttribute, string effElement, Actor target)
        {
            // The actor's status key is the battle party member id for party members (the
            // support character, who is not in the party, keeps the member id of its command)
            // and the enemy set id for enemies.
            int id = commandset.memberId;
            if (commandset.actCharaType == (int)BattleCharaType.Player)
            {
                PartySetting.S_BattleParty party = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == commandset.memberCharaId);
                if (party != null)
                {
                    id = party.memberId;
                }
            }

            BattleSetting.D_NowCharaStatus actor = BattleSettingManager.Instance.GetNowCharaStatus(id, commandset.memberCharaId, commandset.actCharaType);
            BattleSetting.D_NowCharaStatus defender = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);
            if (actor == null || defender == null)
            {
                return 0;
            }

            // 命中判定
            int hitRate = effAccrate - defender.lowAvoideValue;
            int r = Random.Range(1, 100);
            if (r > hitRate)
            {
                return 0;
            }

            float damage = (float)actor.lowAtkValue * effPower / 100f;
            int resist;
            if (effAttribute == "magic")
            {
                resist = defender.lowMrsValue;
            }
            else
            {
                damage -= defender.lowDefValue / 2f;
                resist = defender.lowPreValue;
            }
            if (damage < 1f)
            {
                damage = 1f;
            }

            // 耐性
            int tolerance = Tolerance(defender, effElement);
            damage = damage * (100 - Mathf.Clamp(resist, 0, 100)) / 100f;
            damage = damage * (100 - Mathf.Clamp(tolerance, 0, 100)) / 100f;

            // 会心
            if (Random.Range(1, 101) <= actor.lowCriticalValue)
            {
                damage = damage * 1.5f;
            }

            int result = (int)Mathf.Round(damage);
            if (result < 1)
            {
                result = (resist >= 100 || tolerance >= 100) ? 0 : 1;
            }
            return result;
        }

        /// <summary>
        /// Tolerance of the target to the element (the names the skill data and the status
        /// parameters use), in percent. No element has no tolerance.
        /// </summary>
        private static int Tolerance(BattleSetting.D_NowCharaStatus s, string element)
        {
            switch (element)
            {
                case "FIRE":
                    return s.lowFireValue;
                case "WATER":
                    return s.lowWaterValue;
                case "THUNDER":
                    return s.lowThunderValue;
                case "LIGHT":
                    return s.lowLightValue;
                case "DARK":
                    return s.lowDarkValue;
            }
            return 0;
        }
    }
}
