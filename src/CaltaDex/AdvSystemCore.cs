using System;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// The ADV system: the CaltaDex database, the camera of the ADV screen and the script
    /// interpreter (ScriptParser), which it loads scenario files into and moves along.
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
        }

        /// <summary>
        /// Loads a scenario file (StreamingAssets/scripts/fileName) and sets the interpreter at
        /// label; with no file name, the position kept in save saveType/saveId is loaded.
        /// </summary>
        public void LoadScenarioFile(string fileName, string label, string saveType, int saveId, bool flag)
        {
            throw new NotImplementedException();
        }

        public void LoadScenarioFile(string fileName, string label)
        {
            LoadScenarioFile(fileName, label, string.Empty, -1, false);
        }

        /// <summary>Moves the interpreter to label in fileName.</summary>
        public void ScriptJump(string fileName, string label)
        {
            throw new NotImplementedException();
        }

        /// <summary>Runs the script on from the current line.</summary>
        public void ScriptProgress()
        {
            throw new NotImplementedException();
        }

        /// <summary>Drops the current commands' state and takes the saved one.</summary>
        public void ResetCommndClassList(PackSaveData packSaveData)
        {
            throw new NotImplementedException();
        }
    }
}
