/*
 * Holds one combat skill record. The constructor copies every argument straight into its matching
 * property, and the class adds no logic, checks or defaults. Ints and strings alternate in the
 * parameter list, so swapping two same-typed neighbours, such as _oneself_effect and
 * _enemy_effect, compiles without warning.
 */
namespace GuildMaster
{
    public class CombatSkill
    {
        public CombatSkill(int _id, string _definename, string _showname, string _showname_en, string _icon_image, string _icon_image_small, int _groupid, int _expendsp, int _cutineffect, string _oneself_effect, string _enemy_effect, string _detailstext1, string _detailstext2, string _detailstext3)
        {
            this.id = _id;
            this.definename = _definename;
            this.showname = _showname;
            this.showname_en = _showname_en;
            this.icon_image = _icon_image;
            this.icon_image_small = _icon_image_small;
            this.groupid = _groupid;
            // expendsp is stored as given; nothing here rejects a negative value or compares it
            // with any other total.
            this.expendsp = _expendsp;
            this.cutineffect = _cutineffect;
            this.oneself_effect = _oneself_effect;
            this.enemy_effect = _enemy_effect;
            this.detailstext1 = _detailstext1;
            this.detailstext2 = _detailstext2;
            this.detailstext3 = _detailstext3;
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

        public string showname_en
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

        public int expendsp
        {
            get;
            set;
        }

        /// <summary>
        /// cutineffect is an int, while oneself_effect and enemy_effect are strings.
        /// </summary>
        public int cutineffect
        {
            get;
            set;
        }

        public string oneself_effect
        {
            get;
            set;
        }

        public string enemy_effect
        {
            get;
            set;
        }

        /// <summary>
        /// detailstext1 to detailstext3 are three independent strings. None is concatenated or
        /// required, so a null in any of them reaches readers as null.
        /// </summary>
        public string detailstext1
        {
            get;
            set;
        }

        public string detailstext2
        {
            get;
            set;
        }

        public string detailstext3
        {
            get;
            set;
        }


    }
}
