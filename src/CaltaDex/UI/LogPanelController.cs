using UnityEngine;
using TMPro;

namespace CaltaDex.UI
{
    /// <summary>
    /// One entry of the backlog (view "LogPanel"): the speaker and the message of a line read.
    /// View: texts "NameText" and "MessageText".
    /// </summary>
    public class LogPanelController : UIBaseObjectController
    {
        /// <summary>Shows the entry.</summary>
        public void SetLogData(BackLogData data)
        {
            SetText("NameText", data.charaName);
            SetText("MessageText", data.message);
        }

        private void SetText(string childName, string value)
        {
            Transform child = transform.Find(childName);
            if (child == null)
            {
                return;
            }
            TextMeshProUGUI text = child.GetComponent<TextMeshProUGUI>();
            if (text != null)
            {
                text.text = value;
            }
        }
    }
}
