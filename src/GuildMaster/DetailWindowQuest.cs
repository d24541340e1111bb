namespace GuildMaster
{
    /// <summary>
    /// Detail window of a quest: name, floor, reward, goal, description and four icons.
    /// View: texts "Text/name", "Text/floortext", "Text/gold", "Text/goaltext", "Text/infotext"
    /// and ImageControllers "Image/icon1" to "Image/icon4".
    /// </summary>
    public class DetailWindowQuest : DetailWindowParts
    {
        private const string IconDirectory = "common/";

        protected override string[] TextKeys
        {
            get { return new string[] { "name", "floortext", "gold", "goaltext", "infotext" }; }
        }

        protected override string[] ImageKeys
        {
            get { return new string[] { "icon1", "icon2", "icon3", "icon4" }; }
        }

        /// <summary>Fills the window and shows it.</summary>
        public void Show(DetailWindowQuestParam param)
        {
            FindParts();
            SetText("name", param.name);
            SetText("floortext", param.floortext);
            SetText("gold", param.gold.ToString());
            SetText("goaltext", param.goaltext);
            SetText("infotext", param.infotext);
            SetImage("icon1", IconDirectory, param.icon1);
            SetImage("icon2", IconDirectory, param.icon2);
            SetImage("icon3", IconDirectory, param.icon3);
            SetImage("icon4", IconDirectory, param.icon4);
            SetActive(true);
        }
    }
}
