/*
 * Forwards replay commands to a single ReplayMode instance that each method creates on first need.
 * Setting, ending and querying replay therefore all share that one object's state.
 */
using CaltaDex.System;
using UnityEngine;
using CaltaDex;

namespace CaltaDex.System
{
    public class ReplayModeWrapper
    {
        private ReplayMode replayMode;

        public ReplayModeWrapper()
        { }

        public void ReplaySet(string labelName)
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }
            replayMode.ReplaySet(labelName);
        }

        public void ReplayEnd()
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }
            replayMode.ReplayEnd();
        }

        /// <summary>
        /// If nothing has been set yet, this reports whatever a freshly built ReplayMode returns.
        /// </summary>
        public bool GetReplayMode()
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }
           return replayMode.GetReplayMode();
        }

        public void SetReplayMode(bool isValue)
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }
            replayMode.SetReplayMode(isValue);
        }
    }
}
