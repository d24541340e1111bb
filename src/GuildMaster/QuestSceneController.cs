/*
 * Scene wrapper for the quest screen. It creates the QuestController under the scene prefab
 * parent, loads the quest textures, and forwards initialize, update, activation, fade and destroy
 * calls to the controller. Create must run first, because every other override uses controller.
 */
using DG.Tweening;
using CaltaDex.AdvSystem;
using UnityEngine;

namespace GuildMaster
{
    public class QuestSceneController : SceneBase
    {
        private QuestController controller = null;

        public override void Create()
        {
            // Controllerオブジェクトを作成
            controller = UIManager.Create<QuestController>(SystemUtility_GuildMaster.GetScenePrefabParent(), "QuestSceneController");
            LoadSceneTexture questLoad = new LoadSceneTexture();
            questLoad.Quest();
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            // This is the only override that checks for a missing controller, so it is the only
            // one that can be called before Create.
            if (controller != null)
            {
                controller.UpdateScene();
            }
        }

        public override void Destroy()
        {
            GameObject.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        // フェード
        public override Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = controller.GetComponent<CanvasGroup>();
            // Fading to 1 first sets alpha to 0, and fading to 0 first sets it to 1, so a full
            // fade always starts from the opposite end. Any other end value fades from the current
            // alpha.
            if (endValue == 1f)
            {
                canvasGroup.alpha = 0f;
            }
            else if (endValue == 0f)
            {
                canvasGroup.alpha = 1f;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }
}
