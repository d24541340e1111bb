using UnityEngine;
using DG.Tweening;
using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace CaltaDex
{
    /// <summary>
    /// Scene wrapper for the save/load screen; SceneManager.SceneType (Save or Load) picks the
    /// tab it opens on.
    /// </summary>
    public class SaveLoadSceneController : SceneBase
    {
        private SaveLoadController controller;

        public override void Create()
        {
            controller = UIManager.Create<SaveLoadController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "SaveLoadController", string.Empty, false);
        }

        public override void Initialize()
        {
            // The screen turns its save tab off when it opens over the title. The title's Load
            // button clears this flag and New game sets it, so it is set here from what is shown.
            StatusManager.isSceneFromTitle = Object.FindObjectOfType<TitleController>() != null;
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            if (controller != null)
            {
                controller.UpdateScene();
            }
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
            // Alpha snaps to 0 before a fade-in and to 1 before a fade-out.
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
