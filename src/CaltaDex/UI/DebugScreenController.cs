using System.Collections.Generic;
using CaltaDex.AdvSystem;
using TMPro;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Debug screen (view "DebugScreenController", made with the name "DebugSceneController"): what
    /// the script checker (ScriptErrorManager of the TestMain scene) found in the scenario files,
    /// under the heading "エラーリストの表示", one message a line; the back button closes it.
    /// </summary>
    public class DebugScreenController : UIBaseObjectController
    {
        private TextMeshProUGUI errorText;

        public void Initialize()
        {
            errorText = transform.Find("ErrorText").GetComponent<TextMeshProUGUI>();
            ButtonController backButton = transform.Find("BackButton").GetComponent<ButtonController>();
            backButton.onUp.AddListener(delegate
            {
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            });

            string text = "エラーリストの表示";
            ScriptErrorManager checker = FindObjectOfType<ScriptErrorManager>();
            if (checker != null)
            {
                foreach (KeyValuePair<string, string> error in checker.returnErrorList())
                {
                    text += "\n" + error.Key;
                }
            }
            errorText.text = text;
        }

        public void UpdateScene()
        {
            // Nothing changes while the screen is shown: the checker runs once, on the first start.
        }
    }
}
