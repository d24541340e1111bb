namespace GuildMaster
{
    /// <summary>
    /// What the quest detail window shows: four icon names, the quest name, the floor text, the
    /// reward gold, the goal text and the info text.
    /// </summary>
    public class DetailWindowQuestParam
    {
        public DetailWindowQuestParam(string _icon1, string _icon2, string _icon3, string _icon4, string _name, string _floortext, int _gold, string _goaltext, string _infotext)
        {
            this.icon1 = _icon1;
            this.icon2 = _icon2;
            this.icon3 = _icon3;
            this.icon4 = _icon4;
            this.name = _name;
            this.floortext = _floortext;
            this.gold = _gold;
            this.goaltext = _goaltext;
            this.infotext = _infotext;
        }

        public string icon1 { get; private set; }
        public string icon2 { get; private set; }
        public string icon3 { get; private set; }
        public string icon4 { get; private set; }
        public string name { get; private set; }
        public string floortext { get; private set; }
        public int gold { get; private set; }
        public string goaltext { get; private set; }
        public string infotext { get; private set; }
    }
}
