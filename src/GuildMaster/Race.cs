/*
 * Holds one race record: the constructor stores id, racename, groupid and iconimage as given in
 * settable properties, with no validation, so a null name or icon string is kept.
 */
namespace GuildMaster
{
    public class Race
    {
         public Race(int _id, string _racename, int _groupid, string _iconimage)
        {
            this.id = _id;
            this.racename = _racename;
            this.groupid = _groupid;
            this.iconimage = _iconimage;
        }

        public int id
        {
            get;
            set;
        }

        public string racename
        {
            get;
            set;
        }

        public int groupid
        {
            get;
            set;
        }

        public string iconimage
        {
            get;
            set;
        }


    }
}
