/*
 * Nothing happens until Initialize sets the started flag; after that each UpdateScene adds frame
 * time, and either the timer or a click calls GoToTitle, whose finished flag stops any later
 * request.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CaltaDex.AdvSystem;

namespace CaltaDex.UI
{
    /// <summary>
    /// Boot screen (view "BootController"): shown for BootTime seconds, or until clicked, then the
    /// title screen replaces it.
    /// </summary>
    public class BootController : UIBaseObjectController, IPointerClickHandler
    {
        /// <summary>Seconds the boot screen stays.</summary>
        private const float BootTime = 2.0f;

        private float elapsedTime = 0f;
        private bool isStarted = false;
        private bool isFinished = false;

        public void Initialize()
        {
            elapsedTime = 0f;
            isStarted = true;
            isFinished = false;
        }

        public void UpdateScene()
        {
            if (!isStarted || isFinished)
            {
                return;
            }
            // Frame times add up, so at 60 frames per second about 120 frames reach the 2.0-second
            // limit.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= BootTime)
            {
                GoToTitle();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isStarted && !isFinished)
            {
                GoToTitle();
            }
        }

        private void GoToTitle()
        {
            // Set before SetScene so that a click and the timer in the same frame start the title
            // only once.
            isFinished = true;
            SceneManager.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.Black);
        }
    }
}
