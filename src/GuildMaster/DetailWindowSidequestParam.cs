namespace GuildMaster
{
    /// <summary>
    /// What the side quest detail window shows: the side quest id, the reward, the weeks left,
    /// the name, the rank, the detail text, three icon names and three skill icon names.
    /// </summary>
    public class DetailWindowSidequestParam
    {
        public DetailWindowSidequestParam(int _sidequestId, string _goal, string _weekCountText, string _name, string _rank, string _detail, string _icon1, string _icon2, string _icon3, string _skillIcon1, string _skillIcon2, string _skillIcon3)
        {
            this.sidequestId = _sidequestId;
            this.goal = _goal;
            this.weekCountText = _weekCountText;
            this.name = _name;
            this.rank = _rank;
            this.detail = _detail;
            this.icon1 = _icon1;
            this.icon2 = _icon2;
            this.icon3 = _icon3;
            this.skillIcon1 = _skillIcon1;
            this.skillIcon2 = _skillIcon2;
            this.skillIcon3 = _skillIcon3;
        }

        public int sidequestId { get; private set; }
        public string goal { get; private set; }
        public string weekCountText { get; private set; }
        public string name { get; private set; }
        public string rank { get; private set; }
        public string detail { get; private set; }
        public string icon1 { get; private set; }
        public string icon2 { get; private set; }
        public string icon3 { get; private set; }
        public string skillIcon1 { get; private set; }
        public string skillIcon2 { get; private set; }
        public string skillIcon3 { get; private set; }
    }
}
