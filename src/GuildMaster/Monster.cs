/*
 * Holds one monster's table row as plain settable properties. The constructor copies each of its
 * 44 arguments into the property of the same name, in parameter order, and nothing in the class
 * reads or derives from them. No range checks are made, so a min level above the max level, an ini
 * value above its max, or a null string is stored exactly as passed. Any caller may overwrite a
 * property later, since every setter is public.
 */
namespace GuildMaster
{
    /// <summary>
    /// One row of the monster table (gd_monster). Stats and rewards come as ini/max pairs,
    /// from the lowest to the highest level of the monster; drops as rate/item pairs.
    /// </summary>
    public class Monster
    {
        /// <summary>
        /// Arguments are positional and nearly all are int, so swapping two neighbours, such as
        /// hp_ini with hp_max or droprate1 with dropitem1id, still compiles and silently stores the
        /// wrong value; every caller must pass them in exactly this order.
        /// </summary>
        public Monster(int _id, string _definename, string _name, string _imagegroup, int _race, int _minlevel, int _maxlevel, int _hp_ini, int _hp_max, int _sp_ini, int _sp_max, int _atk_ini, int _atk_max, int _def_ini, int _def_max, int _spd_ini, int _spd_max, int _critical, int _avoide, int _tol_fire, int _tol_water, int _tol_thunder, int _tol_light, int _tol_dark, int _tol_res, int _tol_prs, int _tol_mrs, int _expvalue_ini, int _expvalue_max, int _reward_money_ini, int _reward_money_max, int _reward_ore_ini, int _reward_ore_max, int _reward_quartz_ini, int _reward_quartz_max, int _droprate1, int _dropitem1id, int _droprate2, int _dropitem2id, int _droprate3, int _dropitem3id, int _droprate4, int _dropitem4id, string _aicommand)
        {
            this.id = _id;
            this.definename = _definename;
            this.name = _name;
            this.imagegroup = _imagegroup;
            this.race = _race;
            this.minlevel = _minlevel;
            this.maxlevel = _maxlevel;
            // The stat pairs are stored raw; nothing here computes a value between the ini and max
            // ends for a given level.
            this.hp_ini = _hp_ini;
            this.hp_max = _hp_max;
            this.sp_ini = _sp_ini;
            this.sp_max = _sp_max;
            this.atk_ini = _atk_ini;
            this.atk_max = _atk_max;
            this.def_ini = _def_ini;
            this.def_max = _def_max;
            this.spd_ini = _spd_ini;
            this.spd_max = _spd_max;
            this.critical = _critical;
            this.avoide = _avoide;
            this.tol_fire = _tol_fire;
            this.tol_water = _tol_water;
            this.tol_thunder = _tol_thunder;
            this.tol_light = _tol_light;
            this.tol_dark = _tol_dark;
            this.tol_res = _tol_res;
            this.tol_prs = _tol_prs;
            this.tol_mrs = _tol_mrs;
            this.expvalue_ini = _expvalue_ini;
            this.expvalue_max = _expvalue_max;
            this.reward_money_ini = _reward_money_ini;
            this.reward_money_max = _reward_money_max;
            this.reward_ore_ini = _reward_ore_ini;
            this.reward_ore_max = _reward_ore_max;
            this.reward_quartz_ini = _reward_quartz_ini;
            this.reward_quartz_max = _reward_quartz_max;
            // The four drop slots are separate rate and item id properties rather than a
            // collection, so code that walks the drops has to read all four pairs by name.
            this.droprate1 = _droprate1;
            this.dropitem1id = _dropitem1id;
            this.droprate2 = _droprate2;
            this.dropitem2id = _dropitem2id;
            this.droprate3 = _droprate3;
            this.dropitem3id = _dropitem3id;
            this.droprate4 = _droprate4;
            this.dropitem4id = _dropitem4id;
            // The AI command text is kept as a single unparsed string.
            this.aicommand = _aicommand;
        }

        public int id { get; set; }
        public string definename { get; set; }
        public string name { get; set; }
        public string imagegroup { get; set; }
        /// <summary>
        /// race is a bare int; no enum or lookup is applied to it here.
        /// </summary>
        public int race { get; set; }
        public int minlevel { get; set; }
        public int maxlevel { get; set; }
        public int hp_ini { get; set; }
        public int hp_max { get; set; }
        public int sp_ini { get; set; }
        public int sp_max { get; set; }
        public int atk_ini { get; set; }
        public int atk_max { get; set; }
        public int def_ini { get; set; }
        public int def_max { get; set; }
        public int spd_ini { get; set; }
        public int spd_max { get; set; }
        /// <summary>
        /// critical and avoide are single values with no max counterpart, unlike the stat pairs
        /// above.
        /// </summary>
        public int critical { get; set; }
        public int avoide { get; set; }
        /// <summary>
        /// The eight tol_ fields are independent ints; none is checked or combined here.
        /// </summary>
        public int tol_fire { get; set; }
        public int tol_water { get; set; }
        public int tol_thunder { get; set; }
        public int tol_light { get; set; }
        public int tol_dark { get; set; }
        public int tol_res { get; set; }
        public int tol_prs { get; set; }
        public int tol_mrs { get; set; }
        public int expvalue_ini { get; set; }
        public int expvalue_max { get; set; }
        public int reward_money_ini { get; set; }
        public int reward_money_max { get; set; }
        public int reward_ore_ini { get; set; }
        public int reward_ore_max { get; set; }
        public int reward_quartz_ini { get; set; }
        public int reward_quartz_max { get; set; }
        public int droprate1 { get; set; }
        public int dropitem1id { get; set; }
        public int droprate2 { get; set; }
        public int dropitem2id { get; set; }
        public int droprate3 { get; set; }
        public int dropitem3id { get; set; }
        public int droprate4 { get; set; }
        public int dropitem4id { get; set; }
        public string aicommand { get; set; }
    }
}
