/*
 * Holds one category record of five values, id, definename, showname, iconimage and groupid, which
 * the constructor copies in order into public settable properties without checks. The three string
 * parameters sit together, so their order must be kept.
 */
namespace GuildMaster
{
    public class ItemSkillCategory
    {
         public ItemSkillCategory(int _id, string _definename, string _showname, string _iconimage, int _groupid)
        {
            this.id = _id;
            this.definename = _definename;
            this.showname = _showname;
            this.iconimage = _iconimage;
            this.groupid = _groupid;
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

        public string iconimage
        {
            get;
            set;
        }

        public int groupid
        {
            get;
            set;
        }


    }
}
