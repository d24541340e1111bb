namespace GuildMaster
{
    /// <summary>
    /// One row of the order quest table (gd_orderquest): the quest is offered once its
    /// require flag is set.
    /// </summary>
    public class OrderQuest
    {
        public OrderQuest(int _id, string _definename, string _requireflag)
        {
            this.id = _id;
            this.definename = _definename;
            this.requireflag = _requireflag;
        }

        public int id { get; set; }
        public string definename { get; set; }
        public string requireflag { get; set; }
    }
}
