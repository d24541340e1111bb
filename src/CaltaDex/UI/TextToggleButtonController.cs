using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

namespace CaltaDex.UI
{
    /// <summary>
    /// Toggle shown as a line of text. SetupComponent takes the text itself. The text colour
    /// follows the state: on, hovered, off, and the base colour while not interactable.
    /// When the toggle becomes the selected object (for example by Toggle.Select()) it is switched
    /// on and onSelect is raised.
    /// </summary>
    public class TextToggleButtonController : ToggleButtonController, ISelectHandler
    {
        public UnityEvent onSelect = new UnityEvent();

        /// <summary>Text of the toggle.</summary>
        public TextMeshProUGUI Text;

        private Color baseColor = Color.white;
        private Color offColor = Color.white;
        private Color overColor = Color.white;
        private Color onColor = Color.white;
        private bool isColorSet = false;
        private bool lastIsOn = false;
        private bool lastInteractable = true;

        protected override void Awake()
        {
            base.Awake();
            FindText();
        }

        /// <summary>Sets the shown text (the name passed by UIManager.Create).</summary>
        public override void SetupComponent(string imageUIName)
        {
            this.imageUIName = imageUIName;
            FindText();
            if (Text != null)
            {
                Text.text = imageUIName;
            }
        }

        /// <summary>
        /// Text colours as HTML colour strings ("#RRGGBB"): base (not interactable), off, over
        /// (hovered) and on. A string that does not parse keeps the current colour.
        /// </summary>
        public void SetColor(string color, string color_off, string color_over, string color_on)
        {
            Color current = Text != null ? Text.color : Color.white;
            baseColor = ParseColor(color, current);
            offColor = ParseColor(color_off, current);
            overColor = ParseColor(color_over, current);
            onColor = ParseColor(color_on, current);
            isColorSet = true;
            UpdateColor();
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            UpdateColor();
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            UpdateColor();
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (IsInteractable())
            {
                // The selected entry of a list becomes the one that is on.
                if (ToggleComponent != null)
                {
                    ToggleComponent.isOn = true;
                }
                onSelect.Invoke();
            }
        }

        private void Update()
        {
            if (ToggleComponent == null)
            {
                return;
            }
            bool isOn = ToggleComponent.isOn;
            bool interactable = IsInteractable();
            if (isOn != lastIsOn || interactable != lastInteractable)
            {
                lastIsOn = isOn;
                lastInteractable = interactable;
                UpdateColor();
            }
        }

        private void UpdateColor()
        {
            if (!isColorSet || Text == null)
            {
                return;
            }
            if (!IsInteractable())
            {
                Text.color = baseColor;
            }
            else if (ToggleComponent != null && ToggleComponent.isOn)
            {
                Text.color = onColor;
            }
            else if (isPointerOver)
            {
                Text.color = overColor;
            }
            else
            {
                Text.color = offColor;
            }
        }

        private void FindText()
        {
            if (Text == null)
            {
                Text = GetComponentInChildren<TextMeshProUGUI>(true);
            }
        }

        private static Color ParseColor(string html, Color fallback)
        {
            Color color;
            if (!string.IsNullOrEmpty(html) && ColorUtility.TryParseHtmlString(html, out color))
            {
                return color;
            }
            return fallback;
        }
    }
}
