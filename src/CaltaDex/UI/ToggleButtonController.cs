using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Toggle of the UI. It sits on the object of its Toggle component and forwards the pointer
    /// events of the object to UnityEvents while the toggle is interactable. SetupComponent takes
    /// the image name without suffix: name_off is the toggle's own image, name_on the check
    /// graphic shown while on, name_over the highlighted sprite and name_na the disabled one.
    /// </summary>
    public class ToggleButtonController : SelectableController
    {
        /// <summary>Number given by the owner (for example the track number of a list).</summary>
        public int IndexValue = 0;

        private Toggle toggleComponent;

        /// <summary>Toggle component on this object.</summary>
        public Toggle ToggleComponent
        {
            get
            {
                if (toggleComponent == null)
                {
                    toggleComponent = GetComponent<Toggle>();
                }
                return toggleComponent;
            }
        }

        protected override Selectable SelectableComponent
        {
            get { return ToggleComponent; }
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            if (string.IsNullOrEmpty(imageUIName) || ToggleComponent == null)
            {
                return;
            }

            Sprite normal = LoadNormalSprite(imageUIName);
            if (normal == null)
            {
                // No sprite by that name (for example the object name UIManager passes): the
                // view's sprites stay.
                return;
            }
            Sprite on = ImageController.LoadSprite(imageUIName + "_on");
            Sprite over = ImageController.LoadSprite(imageUIName + "_over");
            Sprite disabled = ImageController.LoadSprite(imageUIName + "_na");

            Image image = ToggleComponent.image;
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            if (image != null)
            {
                image.sprite = normal;
            }

            Image check = ToggleComponent.graphic as Image;
            if (check != null)
            {
                check.sprite = on != null ? on : normal;
            }

            SpriteState state = ToggleComponent.spriteState;
            state.highlightedSprite = over != null ? over : normal;
            state.pressedSprite = on != null ? on : normal;
            state.selectedSprite = normal;
            state.disabledSprite = disabled != null ? disabled : normal;
            ToggleComponent.spriteState = state;
        }

        /// <summary>Turns the toggle on or off (its group and listeners are told).</summary>
        public void SetIsOn(bool flag)
        {
            ToggleComponent.isOn = flag;
        }
    }
}
