using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Slider (gauge) of the UI. View: this object with the child "Slider" (Slider component, with
    /// "Background", "Fill Area/Fill" and "Handle Slide Area/Handle" under it) and optional
    /// children "UpButton" and "DownButton" (ButtonControllers) that move the value by a tenth
    /// of its range. Values are given in percent (0 to 100).
    /// </summary>
    public class SliderController : UIBaseObjectController, IPointerEnterHandler, IPointerExitHandler
    {
        private const float ButtonStep = 0.1f;

        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();

        private Slider sliderComponent;
        private ButtonController upButton;
        private ButtonController downButton;
        private bool isButtonFound = false;

        /// <summary>The Slider under this object.</summary>
        public Slider SliderComponent
        {
            get
            {
                if (sliderComponent == null)
                {
                    Transform child = transform.Find("Slider");
                    sliderComponent = child != null ? child.GetComponent<Slider>() : GetComponentInChildren<Slider>(true);
                }
                return sliderComponent;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            FindButtons();
        }

        /// <summary>Sets the handle sprite (an empty name keeps it).</summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            FindButtons();
            SetPartSprite("Handle Slide Area/Handle", imageUIName);
        }

        /// <summary>Sets the sprites of the parts; an empty name keeps that part as it is.</summary>
        public void SetAllSprite(string back, string handle, string bar, string up, string down)
        {
            SetPartSprite("Background", back);
            SetPartSprite("Handle Slide Area/Handle", handle);
            SetPartSprite("Fill Area/Fill", bar);
            if (!string.IsNullOrEmpty(up) && GetUpButton() != null)
            {
                GetUpButton().SetupComponent(up);
            }
            if (!string.IsNullOrEmpty(down) && GetDownButton() != null)
            {
                GetDownButton().SetupComponent(down);
            }
        }

        /// <summary>Shows or hides the up and down buttons.</summary>
        public void SetupUpDownButtonActive(bool flag)
        {
            if (GetUpButton() != null)
            {
                GetUpButton().SetActive(flag);
            }
            if (GetDownButton() != null)
            {
                GetDownButton().SetActive(flag);
            }
        }

        public ButtonController GetUpButton()
        {
            FindButtons();
            return upButton;
        }

        public ButtonController GetDownButton()
        {
            FindButtons();
            return downButton;
        }

        /// <summary>Sets the value in percent of the range (0 = minimum, 100 = maximum).</summary>
        public void SetValue(int percent)
        {
            SliderComponent.normalizedValue = Mathf.Clamp01(percent / 100f);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onExit.Invoke();
        }

        private void FindButtons()
        {
            if (isButtonFound)
            {
                return;
            }
            isButtonFound = true;

            Transform up = transform.Find("UpButton");
            if (up != null)
            {
                upButton = up.GetComponent<ButtonController>();
                if (upButton != null)
                {
                    upButton.onUp.AddListener(() => MoveValue(ButtonStep));
                }
            }
            Transform down = transform.Find("DownButton");
            if (down != null)
            {
                downButton = down.GetComponent<ButtonController>();
                if (downButton != null)
                {
                    downButton.onUp.AddListener(() => MoveValue(-ButtonStep));
                }
            }
        }

        private void MoveValue(float step)
        {
            if (SliderComponent != null)
            {
                SliderComponent.normalizedValue = Mathf.Clamp01(SliderComponent.normalizedValue + step);
            }
        }

        private void SetPartSprite(string path, string imageUIName)
        {
            if (string.IsNullOrEmpty(imageUIName) || SliderComponent == null)
            {
                return;
            }
            Transform part = SliderComponent.transform.Find(path);
            if (part == null)
            {
                return;
            }
            Image image = part.GetComponent<Image>();
            if (image != null)
            {
                image.sprite = ImageController.LoadSprite(imageUIName);
            }
        }
    }
}
