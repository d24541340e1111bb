using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// A set of independent toggles (several may be on at once): the ToggleButtonControllers
    /// under this object, in hierarchy order.
    /// </summary>
    public class MultiToggleButtonController : UIBaseObjectController
    {
        /// <summary>The toggles, in hierarchy order.</summary>
        public ToggleButtonController[] MultiToggleButtons = new ToggleButtonController[0];

        protected override void Awake()
        {
            base.Awake();
            CollectToggles();
        }

        /// <summary>Sets up toggle i with imageUINames[i] (directory + module name).</summary>
        public void SetupComponent(string[] imageUINames)
        {
            CollectToggles();
            for (int i = 0; i < imageUINames.Length && i < MultiToggleButtons.Length; i++)
            {
                MultiToggleButtons[i].SetupComponent(imageUINames[i]);
            }
        }

        private void CollectToggles()
        {
            MultiToggleButtons = GetComponentsInChildren<ToggleButtonController>(true);
        }
    }
}
