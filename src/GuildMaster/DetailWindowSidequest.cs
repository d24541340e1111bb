namespace GuildMaster
{
    /// <summary>
    /// Detail window of a side quest: name, rank, reward, weeks left, description, three icons and
    /// the three skills it asks for.
    /// View: texts "Text/name", "Text/rank", "Text/goal", "Text/weekCount", "Text/detail" and
    /// ImageControllers "Image/icon1" to "Image/icon3", "Image/skillIcon1" to "Image/skillIcon3".
    /// </summary>
    public class DetailWindowSidequest : DetailWindowParts
    {
        private const string CommonDirectory = "common/";
        private const string SkillDirectory = "icon/";

        protected override string[] TextKeys
        {
            get { return new string[] { "name", "rank", "goal", "weekCount", "detail" }; }
        }

        protected override string[] ImageKeys
        {
            get { return new string[] { "icon1", "icon2", "icon3", "skillIcon1", "skillIcon2", "skillIcon3" }; }
        }

        /// <summary>Fills the window and shows it.</summary>
        public void Show(DetailWindowSidequestParam param)
        {
            FindParts();
            SetText("name", param.name);
            SetText("rank", param.rank);
            SetText("goal", param.goal);
            SetText("weekCount", param.weekCountText);
            SetText("detail", param.detail);
            SetImage("icon1", CommonDirectory, param.icon1);
            SetImage("icon2", CommonDirectory, param.icon2);
            SetImage("icon3", SkillDirectory, param.icon3);
            SetImage("skillIcon1", SkillDirectory, param.skillIcon1);
            SetImage("skillIcon2", SkillDirectory, param.skillIcon2);
            SetImage("skillIcon3", SkillDirectory, param.skillIcon3);
            SetActive(true);
        }
    }
}
