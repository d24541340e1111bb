using CaltaDex.System;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// The ADV system: the CaltaDex database, the camera of the ADV screen and the script
    /// interpreter (ScriptParser), which it loads scenario files into and moves along. The ADV
    /// screen (AdventureController) calls ScriptProgress whenever StatusManager.isNextOrder is set.
    /// </summary>
    public class AdvSystemCore
    {
        public DataBaseHolder DatabaseHolder;

        public ScriptParser ScriptParser;

        public Camera mainCamera;

        public AdvSystemCore()
        {
            DatabaseHolder = new DataBaseHolder();
            ScriptParser = new ScriptParser();
            mainCamera = Camera.main;
            if (mainCamera == null)
            {
                // The ADV screen's camera, kept across engine scene loads.
                GameObject cameraObject = new GameObject("Main Camera");
                cameraObject.tag = "MainCamera";
                mainCamera = cameraObject.AddComponent<Camera>();
                UnityEngine.Object.DontDestroyOnLoad(cameraObject);
            }
        }

        /// <summary>
        /// Loads a scenario file (StreamingAssets/scripts/fileName) and sets the interpreter after
        /// label. With no file name the page kept in the loaded save (the command state that
        /// ResetCommndClassList took) is shown again. The script starts running on the next frame
        /// of the ADV screen.
        /// </summary>
        public void LoadScenarioFile(string fileName, string label, string saveType, int saveId, bool flag)
        {
            ScriptGameOrder.Instance.SceneChangeFlag = false;
            if (string.IsNullOrEmpty(fileName))
            {
                SetCommandManager commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
                ScriptParser.LoadAtLine(commandManager.scriptFileName, commandManager.scriptLineNumber);
            }
            else
            {
                ScriptParser.Load(fileName, label);
            }
            StatusManager.isNextOrder = true;
            StatusManager.isScriptWait = false;
        }

        public void LoadScenarioFile(string fileName, string label)
        {
            LoadScenarioFile(fileName, label, string.Empty, -1, false);
        }

        /// <summary>Moves the interpreter to label (in fileName, or a global label).</summary>
        public void ScriptJump(string fileName, string label)
        {
            ScriptParser.Jump(fileName, label);
        }

        /// <summary>Runs the script on until a line waits.</summary>
        public void ScriptProgress()
        {
            ScriptParser.Progress();
        }

        /// <summary>
        /// Before a save is loaded: the menu and waits of the running script go, and the command
        /// state of the save (text, thumbnail, script position) is taken.
        /// </summary>
        public void ResetCommndClassList(PackSaveData packSaveData)
        {
            WrapperManager wrapperManager = GameManager.Instance.WrapperManager;
            wrapperManager.SelectWrapper.DeleteMenuObject();
            wrapperManager.WaitWrapper.WaitCancel();
            wrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(packSaveData);
            StatusManager.UserActionWait = CaltaDex.UI.WaitScriptController.UserActionWaitType.None;
        }
    }
}
