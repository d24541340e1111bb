using UnityEngine;
using TMPro;

namespace CaltaDex.UI
{
    /// <summary>
    /// Help line of a screen. Controls register a text that is shown while the pointer is over
    /// them; when the pointer leaves, ExitText is shown again.
    /// </summary>
    public class HelpWindowText : UIBaseObjectController
    {
        /// <summary>Text part that shows the help.</summary>
        public TextMeshProUGUI helpWindowText;

        /// <summary>Text shown when the pointer leaves a control.</summary>
        public string ExitText = string.Empty;

        /// <summary>Finds the text part (the first text under this object).</summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            if (helpWindowText == null)
            {
                helpWindowText = GetComponentInChildren<TextMeshProUGUI>(true);
            }
        }

        /// <summary>Shows text now.</summary>
        public void SetShowText(string text)
        {
            if (helpWindowText == null)
            {
                helpWindowText = GetComponentInChildren<TextMeshProUGUI>(true);
            }
            helpWindowText.text = text;
        }

        /// <summary>Shows text while the pointer is over the button.</summary>
        public void SetEnterShowText(string text, ButtonController button)
        {
            button.onEnter.AddListener(() => SetShowText(text));
            button.onExit.AddListener(() => SetShowText(ExitText));
        }

        /// <summary>Shows text while the pointer is over the toggle.</summary>
        public void SetEnterShowText(string text, ToggleButtonController toggle)
        {
            toggle.onEnter.AddListener(() => SetShowText(text));
            toggle.onExit.AddListener(() => SetShowText(ExitText));
        }

        /// <summary>Shows text while the pointer is over the slider.</summary>
        public void SetEnterShowText(string text, SliderController slider)
        {
            slider.onEnter.AddListener(() => SetShowText(text));
            slider.onExit.AddListener(() => SetShowText(ExitText));
        }

        /// <summary>Shows text when the pointer leaves the toggle.</summary>
        public void SetExitShowText(string text, ToggleButtonController toggle)
        {
            toggle.onExit.AddListener(() => SetShowText(text));
        }
    }
}
