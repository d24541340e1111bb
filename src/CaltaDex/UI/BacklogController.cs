namespace CaltaDex.UI
{
    /// <summary>
    /// Backlog screen (view "BacklogController"): the messages read so far in the story
    /// (ScriptParser.BackLogList), oldest first, in a page view (LogPanelViewController) scrolled
    /// to the newest. While it is shown the story takes no input; its Back button closes it.
    /// </summary>
    public class BacklogController : UIBaseObjectController
    {
        private LogPanelViewController logPanelView;

        public void Initialize()
        {
            StatusManager.isShowBacklog = true;
            StatusManager.isNotUserAction = true;

            logPanelView = UIManager.Create<LogPanelViewController>(gameObject, "LogPanelView");
            foreach (BackLogData data in GameManager.Instance.AdvSystemCore.ScriptParser.BackLogList)
            {
                logPanelView.AddLogPanel(data);
            }
            // The newest line is at the bottom.
            logPanelView.SetNormalizePosition(0f);
        }

        protected override void OnDestroy()
        {
            StatusManager.isShowBacklog = false;
            StatusManager.isNotUserAction = false;
            logPanelView = null;
        }
    }
}
