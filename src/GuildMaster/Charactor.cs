/*
 * Carries one character record as public settable properties that the constructor fills one-to-one
 * from its arguments, without checks or computed fields. Four members are strings (definename,
 * name, imagegroup, growtype) and the rest are ints, so the compiler misses most mistakes in
 * argument order.
 */
namespace GuildMaster
{
    public class Charactor
    {
        /// <summary>
        /// The long run of int parameters from _hp_ini to _tol_mrs must match the property order
        /// exactly. For example, passing _hp_max where _hp_ini belongs compiles and silently swaps
        /// the two values.
        /// </summary>
        public Charactor(int _id, string _definename, string _name, string _imagegroup, int _class_name, int _equipclass, int _race, int _employcost, int _hp_ini, int _hp_max, int _sp_ini, int _sp_max, int _atk_ini, int _atk_max, int _def_ini, int _def_max, int _spd_ini, int _spd_max, int _critical, int _avoide, int _tol_fire, int _tol_water, int _tol_thunder, int _tol_light, int _tol_dark, int _tol_res, int _tol_prs, int _tol_mrs, string _growtype)
        {
            this.id = _id;
            this.definename = _definename;
            this.name = _name;
            this.imagegroup = _imagegroup;
            this.class_name = _class_name;
            this.equipclass = _equipclass;
            this.race = _race;
            this.employcost = _employcost;
            // Each stat comes as an _ini and _max pair that is stored as passed. The class neither
            // orders the pair nor derives any value between them, so any value in between has to
            // be computed outside this class.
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
            this.growtype = _growtype;
        }

        public int id
        {
            get;
            set;
        }

        public string definename
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }

        public string imagegroup
        {
            get;
            set;
        }

        /// <summary>
        /// class_name holds an int, not a string, so it cannot be shown as text without converting
        /// it first.
        /// </summary>
        public int class_name
        {
            get;
            set;
        }

        public int equipclass
        {
            get;
            set;
        }

        public int race
        {
            get;
            set;
        }

        public int employcost
        {
            get;
            set;
        }

        public int hp_ini
        {
            get;
            set;
        }

        public int hp_max
        {
            get;
            set;
        }

        public int sp_ini
        {
            get;
            set;
        }

        public int sp_max
        {
            get;
            set;
        }

        public int atk_ini
        {
            get;
            set;
        }

        public int atk_max
        {
            get;
            set;
        }

        public int def_ini
        {
            get;
            set;
        }

        public int def_max
        {
            get;
            set;
        }

        public int spd_ini
        {
            get;
            set;
        }

        public int spd_max
        {
            get;
            set;
        }

        public int critical
        {
            get;
            set;
        }

        public int avoide
        {
            get;
            set;
        }

        /// <summary>
        /// The eight tol_ values are separate int properties with no shared container, so any code
        /// that walks all of them must list each one.
        /// </summary>
        public int tol_fire
        {
            get;
            set;
        }

        public int tol_water
        {
            get;
            set;
        }

        public int tol_thunder
        {
            get;
            set;
        }

        public int tol_light
        {
            get;
            set;
        }

        public int tol_dark
        {
            get;
            set;
        }

        public int tol_res
        {
            get;
            set;
        }

        public int tol_prs
        {
            get;
            set;
        }

        public int tol_mrs
        {
            get;
            set;
        }

        /// <summary>
        /// growtype is kept as a string and is not parsed here; an empty or null value is stored
        /// unchanged.
        /// </summary>
        public string growtype
        {
            get;
            set;
        }




    }
}
