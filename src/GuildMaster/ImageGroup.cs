/*
 * Holds one image group record as a set of public settable properties. The constructor copies each
 * argument into the property of the same name, and every member but id is a string. Nothing here
 * loads, checks or combines these strings, so an empty or null entry stays that way until some
 * other code uses it.
 */
namespace GuildMaster
{
    public class ImageGroup
    {
        /// <summary>
        /// All 38 string parameters after _id share one type, so the compiler cannot catch a
        /// misplaced argument. Passing _cutin_b where _cutin_s belongs, for example, swaps the two
        /// values silently, so calls must keep exactly this order.
        /// </summary>
        public ImageGroup(int _id, string _definename, string _identify, string _icon_party_small, string _icon_party_big, string _icon_chara_select, string _image_chara, string _image_chara_zoom, string _unit_gildevent, string _icon_guld, string _battle_status, string _cutin_s, string _se_cutin_s, string _cutin_b, string _se_cutin_b, string _animefilename, string _vo_employ, string _vo_hire, string _vo_dismiss, string _vo_selectparty, string _vo_breakparty, string _vo_skillup, string _vo_godungeon, string _vo_getitem, string _vo_trap, string _vo_return, string _vo_battlestart1, string _vo_battlestart2, string _vo_skill1, string _vo_skill2, string _vo_skill3, string _vo_skill4, string _vo_skill5, string _vo_result, string _vo_impossible, string _vo_dispatch1, string _vo_dispatch2, string _vo_dispatchresult1, string _vo_dispatchresult2)
        {
            this.id = _id;
            this.definename = _definename;
            this.identify = _identify;
            this.icon_party_small = _icon_party_small;
            this.icon_party_big = _icon_party_big;
            this.icon_chara_select = _icon_chara_select;
            this.image_chara = _image_chara;
            this.image_chara_zoom = _image_chara_zoom;
            this.unit_gildevent = _unit_gildevent;
            this.icon_guld = _icon_guld;
            this.battle_status = _battle_status;
            // cutin_s and cutin_b each come with a se_cutin_ string of the same suffix, stored
            // right after it. The pairs are matched only by this naming and order, not by any
            // structure.
            this.cutin_s = _cutin_s;
            this.se_cutin_s = _se_cutin_s;
            this.cutin_b = _cutin_b;
            this.se_cutin_b = _se_cutin_b;
            this.animefilename = _animefilename;
            // The vo_ properties start here and run to the end of the list. They are separate
            // strings with no collection over them, so code that chooses one by situation must
            // name it directly.
            this.vo_employ = _vo_employ;
            this.vo_hire = _vo_hire;
            this.vo_dismiss = _vo_dismiss;
            this.vo_selectparty = _vo_selectparty;
            this.vo_breakparty = _vo_breakparty;
            this.vo_skillup = _vo_skillup;
            this.vo_godungeon = _vo_godungeon;
            this.vo_getitem = _vo_getitem;
            this.vo_trap = _vo_trap;
            this.vo_return = _vo_return;
            // vo_battlestart1 and vo_battlestart2 are two independent strings; the class does not
            // pick between them.
            this.vo_battlestart1 = _vo_battlestart1;
            this.vo_battlestart2 = _vo_battlestart2;
            // vo_skill1 to vo_skill5 are five separate properties rather than an array, so the
            // caller has to map an index from 1 to 5 to a property.
            this.vo_skill1 = _vo_skill1;
            this.vo_skill2 = _vo_skill2;
            this.vo_skill3 = _vo_skill3;
            this.vo_skill4 = _vo_skill4;
            this.vo_skill5 = _vo_skill5;
            this.vo_result = _vo_result;
            this.vo_impossible = _vo_impossible;
            // vo_dispatch1, vo_dispatch2, vo_dispatchresult1 and vo_dispatchresult2 are the last
            // four values and are assigned in that order, matching the tail of the parameter list.
            this.vo_dispatch1 = _vo_dispatch1;
            this.vo_dispatch2 = _vo_dispatch2;
            this.vo_dispatchresult1 = _vo_dispatchresult1;
            this.vo_dispatchresult2 = _vo_dispatchresult2;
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

        /// <summary>
        /// identify is a plain string alongside definename; the class does not require either to be
        /// unique or non-empty.
        /// </summary>
        public string identify
        {
            get;
            set;
        }

        public string icon_party_small
        {
            get;
            set;
        }

        public string icon_party_big
        {
            get;
            set;
        }

        public string icon_chara_select
        {
            get;
            set;
        }

        public string image_chara
        {
            get;
            set;
        }

        public string image_chara_zoom
        {
            get;
            set;
        }

        /// <summary>
        /// unit_gildevent and icon_guld are plain strings stored as given.
        /// </summary>
        public string unit_gildevent
        {
            get;
            set;
        }

        public string icon_guld
        {
            get;
            set;
        }

        public string battle_status
        {
            get;
            set;
        }

        public string cutin_s
        {
            get;
            set;
        }

        public string se_cutin_s
        {
            get;
            set;
        }

        public string cutin_b
        {
            get;
            set;
        }

        public string se_cutin_b
        {
            get;
            set;
        }

        /// <summary>
        /// animefilename is a single string stored as given, with no path or extension handling.
        /// </summary>
        public string animefilename
        {
            get;
            set;
        }

        public string vo_employ
        {
            get;
            set;
        }

        public string vo_hire
        {
            get;
            set;
        }

        public string vo_dismiss
        {
            get;
            set;
        }

        public string vo_selectparty
        {
            get;
            set;
        }

        public string vo_breakparty
        {
            get;
            set;
        }

        public string vo_skillup
        {
            get;
            set;
        }

        public string vo_godungeon
        {
            get;
            set;
        }

        public string vo_getitem
        {
            get;
            set;
        }

        public string vo_trap
        {
            get;
            set;
        }

        public string vo_return
        {
            get;
            set;
        }

        public string vo_battlestart1
        {
            get;
            set;
        }

        public string vo_battlestart2
        {
            get;
            set;
        }

        public string vo_skill1
        {
            get;
            set;
        }

        public string vo_skill2
        {
            get;
            set;
        }

        public string vo_skill3
        {
            get;
            set;
        }

        public string vo_skill4
        {
            get;
            set;
        }

        public string vo_skill5
        {
            get;
            set;
        }

        public string vo_result
        {
            get;
            set;
        }

        public string vo_impossible
        {
            get;
            set;
        }

        public string vo_dispatch1
        {
            get;
            set;
        }

        public string vo_dispatch2
        {
            get;
            set;
        }

        public string vo_dispatchresult1
        {
            get;
            set;
        }

        public string vo_dispatchresult2
        {
            get;
            set;
        }



    }
}
