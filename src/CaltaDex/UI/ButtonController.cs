using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace CaltaDex.UI
{
    /// <summary>
    /// Button of the UI. It forwards the pointer events of its object to UnityEvents (enter, exit,
    /// down, up as SelectableController does, and click) while the Button component is
    /// interactable and enabled. SetupComponent
    /// takes the image name without suffix and sets the sprites of the four states:
    /// name_off (normal), name_over (highlighted), name_on (pressed), name_na (disabled).
    /// </summary>
    public class ButtonController : SelectableController, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        private Button buttonComponent;
        private TextMeshProUGUI buttonText;

        /// <summary>Button component on this object.</summary>
        public Button ButtonComponent
        {
            get
            {
                if (buttonComponent == null)
                {
                    buttonComponent = GetComponent<Button>();
                }
                return buttonComponent;
            }
        }

        /// <summary>Label of the button: the first text under it, inactive ones included.</summary>
        public TextMeshProUGUI ButtonText
        {
            get
            {
                if (buttonText == null)
                {
                    buttonText = GetComponentInChildren<TextMeshProUGUI>(true);
                }
                return buttonText;
            }
            set
            {
                buttonText = value;
            }
        }

        protected override Selectable SelectableComponent
        {
            get { return ButtonComponent; }
        }

        /// <summary>
        /// Sets the state sprites from imageUIName (directory + module name). When no "_off"
        /// sprite exists the name itself is used as the normal sprite. An empty name keeps the
        /// sprites of the view.
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            if (string.IsNullOrEmpty(imageUIName))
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
            Sprite over = ImageController.LoadSprite(imageUIName + "_over");
            Sprite pressed = ImageController.LoadSprite(imageUIName + "_on");
            Sprite disabled = ImageController.LoadSprite(imageUIName + "_na");

            Image image = GetTargetImage();
            if (image != null)
            {
                image.sprite = normal;
            }

            if (ButtonComponent != null)
            {
                SpriteState state = ButtonComponent.spriteState;
                state.highlightedSprite = over != null ? over : normal;
                state.pressedSprite = pressed != null ? pressed : normal;
                state.disabledSprite = disabled != null ? disabled : normal;
                ButtonComponent.spriteState = state;
            }
        }

        /// <summary>Sets the label text.</summary>
        public void SetText(string text)
        {
            if (ButtonText != null)
            {
                ButtonText.text = text;
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsInteractable())
            {
                onClick.Invoke();
            }
        }

        /// <summary>Image the state sprites go to: the Button's target image, else this object's.</summary>
        protected Image GetTargetImage()
        {
            Image image = null;
            if (ButtonComponent != null)
            {
                image = ButtonComponent.image;
            }
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            return image;
        }
    }
}
