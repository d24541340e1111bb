/*
 * Wraps a MapResearchController UI object as a scene. Create builds it under the scene prefab
 * parent and loads the map textures; the other overrides pass initialization, per-frame updates,
 * visibility and fading on to that controller or its CanvasGroup. Create must run before any other
 * method, because every method except UpdateScene uses the controller without a null check.
 */
using CaltaDex.AdvSystem;
using DG.Tweening;
using GuildMaster;
namespace CaltaDex.UI {
    public class MapResearchSceneController : SceneBase {
        MapResearchController controller;
        public MapResearchSceneController () {}
        public override void Create () {
            controller = UIManager.Create<MapResearchController> (SystemUtility_GuildMaster.GetScenePrefabParent (), "MapResearchController");
            new LoadSceneTexture ().Map ();
        }
        public override void Initialize () {
            controller.Initialize ();
        }
        public override void UpdateScene () {
            if (controller != null) {
                controller.UpdateScene ();
            }
        }
        public override void Destroy () {
            UnityEngine.Object.Destroy (controller.gameObject);
        }
        public override UnityEngine.CanvasGroup GetCanvasGroup () {
            return controller.GetComponent<UnityEngine.CanvasGroup> ();
        }
        public override Tweener Fade (float endValue, float duration) {
            var canvasGroup = controller.GetComponent<UnityEngine.CanvasGroup> ();
            // A fade to 1 starts from fully transparent and a fade to 0 starts from opaque, so
            // both tweens cover the full range. Any other end value tweens from the current alpha.
            if (endValue == 1f) {
                canvasGroup.alpha = 0f;
            } else if (endValue == 0f) {
                canvasGroup.alpha = 1f;
            }
            return canvasGroup.DOFade (endValue, duration);
        }
        public override void SetActive (bool flag) {
            controller.SetActive (flag);
        }
        public override bool GetActive () {
            return controller.gameObject.activeSelf;
        }
    }
}
