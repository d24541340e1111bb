// Stand-in for TMPro.TMP_Dropdown (text package): a list of options with the chosen index, reported on change.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();
        [SerializeField] private TMP_Text m_CaptionText;

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        public TMP_Text captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; }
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

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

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
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (var o in options)
            {
                m_Options.Add(new OptionData(o));
            }
            RefreshShownValue();
        }

        public void AddOptions(List<OptionData> options)
        {
            m_Options.AddRange(options);
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.text = (m_Value >= 0 && m_Value < m_Options.Count) ? m_Options[m_Value].text : string.Empty;
            }
        }
    }
}
