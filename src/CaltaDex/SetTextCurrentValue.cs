using System;

namespace CaltaDex
{
    /// <summary>
    /// The text on screen: who speaks and what is said. A save shows it in its panel.
    /// </summary>
    [Serializable]
    public class SetTextCurrentValue
    {
        [Serializable]
        public class TextCurrentValue
        {
            public string CharaName = string.Empty;
            public string SendMessage = string.Empty;
        }

        public TextCurrentValue currentValue = new TextCurrentValue();

        public TextCurrentValue GetTextCurrentValue()
        {
            return currentValue;
        }

        public void SetCurrentValue(string charaName, string sendMessage)
        {
            currentValue.CharaName = charaName;
            currentValue.SendMessage = sendMessage;
        }
    }
}
