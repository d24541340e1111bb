using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Drop-down list of the UI, on the object of its Dropdown component. The options are images;
    /// OnValueChanged reports the index of the option chosen.
    /// </summary>
    public class DropdownController : UIBaseObjectController, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        /// <summary>Raised with the new index when the choice changes.</summary>
        public UnityEvent<int> OnValueChanged = new UnityEvent<int>();

        private Dropdown dropdownComponent;
        private bool isListening = false;

        /// <summary>Dropdown component on this object.</summary>
        public Dropdown DropdownComponent
        {
            get
            {
                if (dropdownComponent == null)
                {
                    dropdownComponent = GetComponent<Dropdown>();
                }
                return dropdownComponent;
            }
        }

        /// <summary>Makes one option per sprite, in order, and starts reporting changes.</summary>
        public void Initialize(Sprite[] optionImages)
        {
            DropdownComponent.options.Clear();
            foreach (Sprite sprite in optionImages)
            {
                Dropdown.OptionData option = new Dropdown.OptionData();
                option.image = sprite;
                DropdownComponent.options.Add(option);
            }

            if (!isListening)
            {
                isListening = true;
                DropdownComponent.onValueChanged.AddListener(ValueChanged);
            }
        }

        /// <summary>Index of the chosen option.</summary>
        public int GetValue()
        {
            return DropdownComponent.value;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (DropdownComponent.IsInteractable())
            {
                onEnter.Invoke();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (DropdownComponent.IsInteractable())
            {
                onExit.Invoke();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && DropdownComponent.IsInteractable())
            {
                onUp.Invoke();
            }
        }

        private void ValueChanged(int value)
        {
            OnValueChanged.Invoke(value);
        }
    }
}
