/*
 * Holds one item data row plus two enums for equipment slots and item categories. The constructor
 * copies every argument into the public settable property of the same name, with no checks or
 * derived values. Apart from definename, levelup and detailstext1, every member is an int, so
 * misordered int arguments compile without warning.
 */
namespace GuildMaster
{
    public class ItemData
    {
        /// <summary>
        /// Equipment slot of a member: weapon, armor and the two accessory slots.
        /// </summary>
        public enum ItemType
        {
            /// <summary>
            /// Values start at 1, so default(ItemType), which is 0, matches no named member; an
            /// unset ItemType field must not be read as Weapon.
            /// </summary>
            Weapon = 1,
            Armor = 2,
            /// <summary>
            /// The two accessory slots are 3 and 4. Cast to ItemCategory, AccessoryFirst gives
            /// Accessory (3), but AccessorySecond gives 4, which names no ItemCategory member.
            /// </summary>
            AccessoryFirst = 3,
            AccessorySecond = 4,
        }

        /// <summary>
        /// Item category: the group id of an item (gd_item.groupid), the same ids the item list
        /// filters use.
        /// </summary>
        public enum ItemCategory
        {
            /// <summary>
            /// ItemCategory shares the values 1 and 2 with ItemType but is a separate enum, so
            /// moving between the two needs an explicit cast, which keeps the numbers and not the
            /// names.
            /// </summary>
            Weapon = 1,
            Armor = 2,
            Accessory = 3,
        }

        /// <summary>
        /// Parameter order matters: for example, swapping _buymoney and _sellmoney, both ints,
        /// compiles and stores each amount in the other's property.
        /// </summary>
        public ItemData(int _id, int _itemno, string _definename, int _itemlevel, string _levelup, int _buymoney, int _sellmoney, int _materialname1, int _payvalue1, int _materialname2, int _payvalue2, int _hp_max, int _sp_max, int _atk, int _def, int _spd, int _critical, int _avoide, int _tol_fire, int _tol_water, int _tol_thunder, int _tol_light, int _tol_dark, int _tol_res, int _tol_prs, int _tol_mrs, int _adventurerskill, string _detailstext1)
        {
            this.id = _id;
            this.itemno = _itemno;
            this.definename = _definename;
            this.itemlevel = _itemlevel;
            this.levelup = _levelup;
            this.buymoney = _buymoney;
            this.sellmoney = _sellmoney;
            // materialname1 and materialname2 are ints, each paired with the payvalue of the same
            // number; nothing rejects a zero or negative pay value.
            this.materialname1 = _materialname1;
            this.payvalue1 = _payvalue1;
            this.materialname2 = _materialname2;
            this.payvalue2 = _payvalue2;
            // The stat values from hp_max to tol_mrs are stored as given; this class does not add
            // them to any other record.
            this.hp_max = _hp_max;
            this.sp_max = _sp_max;
            this.atk = _atk;
            this.def = _def;
            this.spd = _spd;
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
            // adventurerskill is a single int stored unchanged; no lookup happens here.
            this.adventurerskill = _adventurerskill;
            this.detailstext1 = _detailstext1;
        }

        public int id
        {
            get;
            set;
        }

        public int itemno
        {
            get;
            set;
        }

        public string definename
        {
            get;
            set;
        }

        public int itemlevel
        {
            get;
            set;
        }

        public string levelup
        {
            get;
            set;
        }

        public int buymoney
        {
            get;
            set;
        }

        public int sellmoney
        {
            get;
            set;
        }

        public int materialname1
        {
            get;
            set;
        }

        public int payvalue1
        {
            get;
            set;
        }

        public int materialname2
        {
            get;
            set;
        }

        public int payvalue2
        {
            get;
            set;
        }

        public int hp_max
        {
            get;
            set;
        }

        public int sp_max
        {
            get;
            set;
        }

        public int atk
        {
            get;
            set;
        }

        public int def
        {
            get;
            set;
        }

        public int spd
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

        public int adventurerskill
        {
            get;
            set;
        }

        public string detailstext1
        {
            get;
            set;
        }


    }
}
