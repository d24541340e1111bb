// Stand-in for UnityEngine.UI.Dropdown (engine UI): a list of options with the chosen index, reported on change;
// a click shows the options as child objects (DropdownList/Item0, Item1 ...), a click on one chooses it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler
    {
        /// <summary>One shown option: a click on it chooses it and closes the list.</summary>
        public class DropdownItem : MonoBehaviour, IPointerClickHandler
        {
            public Dropdown dropdown;
            public int index;

            public virtual void OnPointerClick(PointerEventData eventData)
            {
                dropdown.value = index;
                dropdown.Hide();
            }
        }

        private GameObject m_List;

        /// <summary>
        /// Holds only an image in this stub; Unity's OptionData also carries text.
        /// </summary>
        public class OptionData
        {
            public OptionData()
            {
            }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        /// <summary>
        /// With no options this stub stores the input unclamped; Unity in play mode ignores a set
        /// while there are no options, and otherwise clamps to 0..Count-1.
        /// </summary>
        private void Set(int input, bool sendCallback)
        {
            int v = input;
            if (m_Options.Count > 0)
            {
                v = Math.Max(0, Math.Min(input, m_Options.Count - 1));
            }
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            Show();
        }

        /// <summary>Shows the options under this object, one child per option with its image.</summary>
        public void Show()
        {
            if (m_List != null)
            {
                return;
            }
            m_List = new GameObject("DropdownList");
            m_List.transform.SetParent(transform, false);
            for (int i = 0; i < m_Options.Count; i++)
            {
                var item = new GameObject("Item" + i);
                item.transform.SetParent(m_List.transform, false);
                item.AddComponent<Image>().sprite = m_Options[i].image;
                var entry = item.AddComponent<DropdownItem>();
                entry.dropdown = this;
                entry.index = i;
            }
        }

        public void Hide()
        {
            if (m_List != null)
            {
                Destroy(m_List);
                m_List = null;
            }
        }
    }
}
