/*
 * Holds one skill record as plain settable values. The constructor copies each argument, unchanged
 * and in order, into the property of the same name, and nothing else in the class reads or changes
 * them. There is no validation, default or derived value, so whatever the caller passes, including
 * null strings or out-of-range numbers, is what later readers get.
 */
namespace GuildMaster
{
    public class AdvSkill
    {
        /// <summary>
        /// Arguments are positional and many share a type. Swapping two neighbouring ints or
        /// strings, such as _min_level and _max_level, still compiles but stores each value in the
        /// other's property, so call sites must keep this exact order.
        /// </summary>
        public AdvSkill(int _id, string _definename, string _showname, string _skillname_en, string _icon_image, string _icon_image_small, int _groupid, int _skillicon, int _min_level, int _max_level, int _equippossible1, int _equippossible2, int _equippossible3, int _equippossible4, int _equippossible5, int _equippossible6, int _equippossible7, int _equippossible8, string _race_class, string _effecttext)
        {
            this.id = _id;
            this.definename = _definename;
            this.showname = _showname;
            this.skillname_en = _skillname_en;
            this.icon_image = _icon_image;
            this.icon_image_small = _icon_image_small;
            this.groupid = _groupid;
            this.skillicon = _skillicon;
            // min_level and max_level are stored separately as given; nothing here keeps min_level
            // at or below max_level.
            this.min_level = _min_level;
            this.max_level = _max_level;
            this.equippossible1 = _equippossible1;
            this.equippossible2 = _equippossible2;
            this.equippossible3 = _equippossible3;
            this.equippossible4 = _equippossible4;
            this.equippossible5 = _equippossible5;
            this.equippossible6 = _equippossible6;
            this.equippossible7 = _equippossible7;
            this.equippossible8 = _equippossible8;
            this.race_class = _race_class;
            this.effecttext = _effecttext;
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

        public string showname
        {
            get;
            set;
        }

        public string skillname_en
        {
            get;
            set;
        }

        public string icon_image
        {
            get;
            set;
        }

        public string icon_image_small
        {
            get;
            set;
        }

        public int groupid
        {
            get;
            set;
        }

        public int skillicon
        {
            get;
            set;
        }

        public int min_level
        {
            get;
            set;
        }

        public int max_level
        {
            get;
            set;
        }

        /// <summary>
        /// The eight equippossible values are separate properties rather than an array, so code
        /// that checks all of them has to name equippossible1 through equippossible8 one by one.
        /// </summary>
        public int equippossible1
        {
            get;
            set;
        }

        public int equippossible2
        {
            get;
            set;
        }

        public int equippossible3
        {
            get;
            set;
        }

        public int equippossible4
        {
            get;
            set;
        }

        public int equippossible5
        {
            get;
            set;
        }

        public int equippossible6
        {
            get;
            set;
        }

        public int equippossible7
        {
            get;
            set;
        }

        public int equippossible8
        {
            get;
            set;
        }

        public string race_class
        {
            get;
            set;
        }

        public string effecttext
        {
            get;
            set;
        }



    }
}
