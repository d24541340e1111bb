using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace CaltaDex
{
    /// <summary>
    /// \JUMPTOTITLE: leaves the scenario for the title screen; the pictures, waits and menu of
    /// the scenario go with it.
    /// </summary>
    public class JumpToTitle
    {
        public JumpToTitle()
        {
        }

        public void JumpTitle()
        {
            var wrapperManager = GameManager.Instance.WrapperManager;
            wrapperManager.SelectWrapper.DeleteMenuObject();
            wrapperManager.WaitWrapper.WaitCancel();
            wrapperManager.GraphicWrapper.Destroy();
            AudioManager.Instance.AllStopSound(false);

            StatusManager.isSceneFromTitle = false;
            StatusManager.isSceneFromGame = false;
            StatusManager.isGameDisplay = false;
            SceneManager.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.Black);
        }
    }
}
