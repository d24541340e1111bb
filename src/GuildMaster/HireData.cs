/*
 * Holds three int values, id, monthid and hireflag, copied from the constructor in that order into
 * settable properties.
 */
namespace GuildMaster
{
    public class HireData
    {
        public HireData(int _id, int _monthid, int _hireflag)
        {
            this.id = _id;
            this.monthid = _monthid;
            this.hireflag = _hireflag;
        }

        public int id
        {
            get;
            set;
        }

        public int monthid
        {
            get;
            set;
        }

        public int hireflag
        {
            get;
            set;
        }


    }
}
