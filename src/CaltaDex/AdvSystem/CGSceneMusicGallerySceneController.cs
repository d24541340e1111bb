/*
 * Drives the combined CG, event-scene and music gallery as one SceneBase scene. Create
 * instantiates the parent gallery controller, and Initialize then looks up the three tab
 * controllers as named children of it, so Initialize must come before UpdateScene and Destroy.
 * Each frame only the controller for the tab that SceneManager reports is updated. Destroy tears
 * down the CG gallery before the parent object.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.AdvSystem
{
    public class CGSceneMusicGallerySceneController : SceneBase
    {
        private CGSceneMusicGalleryController galleryController = null;
        private CGGalleryController cgGalleryController = null;
        private SceneGalleryController sceneGalleryController = null;
        private MusicGalleryController musicGalleryController = null;

        public override void Create()
        {
            galleryController = UIManager.Create<CGSceneMusicGalleryController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "CGSceneGalleryController", string.Empty, false);
        }

        public override void Initialize()
        {
            galleryController.Initialize();
            // The child lookups use fixed object names. If a child is missing, Find returns null
            // and calling GetComponent on it throws here.
            cgGalleryController = galleryController.transform.Find("CGGalleryController").GetComponent<CGGalleryController>();
            sceneGalleryController = galleryController.transform.Find("SceneGalleryController").GetComponent<SceneGalleryController>();
            musicGalleryController = galleryController.transform.Find("MusicGalleryController").GetComponent<MusicGalleryController>();
        }

        public override void UpdateScene()
        {
            // Tab types other than Visual, Event and Music update nothing.
            if (SceneManager.Instance.GetSceneType() == SceneManager.TabType.Visual)
            {
                cgGalleryController.UpdateScene();
            }
            else if(SceneManager.Instance.GetSceneType() == SceneManager.TabType.Event)
            {
                sceneGalleryController.UpdateScene();
            }
            else if(SceneManager.Instance.GetSceneType() == SceneManager.TabType.Music)
            {
                if (galleryController != null)
                {
                    // The music controller is fetched again if it is still null, so that tab can
                    // update even when the reference set in Initialize is missing.
                    if (musicGalleryController == null)
                    {
                        musicGalleryController = galleryController.transform.Find("MusicGalleryController").GetComponent<MusicGalleryController>();
                    }
                    musicGalleryController.UpdateScene();
                }
            }
        }

        public override void Destroy()
        {
            // Needs Initialize to have run, since cgGalleryController is only assigned there.
            cgGalleryController.Destroy();
            Object.Destroy(galleryController.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return galleryController.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = galleryController.GetComponent<CanvasGroup>();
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
            galleryController.gameObject.SetActive(flag);
        }

        public override bool GetActive()
        {
            return galleryController.gameObject.activeSelf;
        }
    }
}
