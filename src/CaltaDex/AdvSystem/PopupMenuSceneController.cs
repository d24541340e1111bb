using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// Scene wrapper for the story screen's pop-up menu. It sits over the story screen; a right
    /// click or the menu's Back takes it off again (PopupMenuController.UpdateScene,
    /// AdvSystemUtility.BackButton_Click).
    /// </summary>
    public class PopupMenuSceneController : SceneBase
    {
        private PopupMenuController controller;

        public override void Create()
        {
            controller = UIManager.Create<PopupMenuController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "PopupMenuController", string.Empty, false);
        }

        public override void Initialize()
        {
            StatusManager.isShowPopupmenu = true;
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            // Save and Load hide the menu before their screen opens: when that screen is gone the
            // menu is on top again, hidden, and the story goes on.
            if (!controller.gameObject.activeSelf)
            {
                controller.Close();
                SceneManager.Instance.BackScene(SceneManager.FadeType.None);
                return;
            }
            controller.UpdateScene();
        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = controller.GetComponent<CanvasGroup>();
            if (endValue == 1)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0)
            {
                canvasGroup.alpha = 1;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }
}
