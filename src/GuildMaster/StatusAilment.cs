/*
 * Holds one status ailment row as plain settable properties; the constructor copies its 15
 * arguments into the same-named properties in order, with no checks or derived values, and every
 * setter is public.
 */
namespace GuildMaster
{
    /// <summary>
    /// One row of the status ailment table (gd_statusailment), keyed by eff_name and eff_variable.
    /// </summary>
    public class StatusAilment
    {
        /// <summary>
        /// All arguments after iconimage are ints, so swapping two of them, such as damage and
        /// damage_rate, compiles and stores wrong values unnoticed.
        /// </summary>
        public StatusAilment(int _id, string _eff_name, string _eff_variable, string _buff_effect, string _iconimage, int _cant_action, int _recovery_damaged, int _damage, int _damage_rate, int _continued_until_end, int _recovery_rate_01, int _recovery_rate_02, int _recovery_rate_03, int _recovery_rate_04, int _recovery_rate_05)
        {
            this.id = _id;
            this.eff_name = _eff_name;
            this.eff_variable = _eff_variable;
            this.buff_effect = _buff_effect;
            this.iconimage = _iconimage;
            this.cant_action = _cant_action;
            this.recovery_damaged = _recovery_damaged;
            this.damage = _damage;
            this.damage_rate = _damage_rate;
            this.continued_until_end = _continued_until_end;
            this.recovery_rate_01 = _recovery_rate_01;
            this.recovery_rate_02 = _recovery_rate_02;
            this.recovery_rate_03 = _recovery_rate_03;
            this.recovery_rate_04 = _recovery_rate_04;
            this.recovery_rate_05 = _recovery_rate_05;
        }

        public int id { get; set; }
        public string eff_name { get; set; }
        public string eff_variable { get; set; }
        public string buff_effect { get; set; }
        public string iconimage { get; set; }
        /// <summary>
        /// cant_action, recovery_damaged and continued_until_end are stored as ints, not bools, so
        /// any value the row holds is kept.
        /// </summary>
        public int cant_action { get; set; }
        public int recovery_damaged { get; set; }
        public int damage { get; set; }
        public int damage_rate { get; set; }
        public int continued_until_end { get; set; }
        /// <summary>
        /// The five recovery rates are separate numbered properties rather than an array, so code
        /// needing one by index must pick it by name.
        /// </summary>
        public int recovery_rate_01 { get; set; }
        public int recovery_rate_02 { get; set; }
        public int recovery_rate_03 { get; set; }
        public int recovery_rate_04 { get; set; }
        public int recovery_rate_05 { get; set; }
    }
}
