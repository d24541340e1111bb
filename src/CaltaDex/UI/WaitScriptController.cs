using System;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Script waits of the ADV screen: \WAIT (timed) and \WAIT_ACT (until the player acts).
    /// </summary>
    public class WaitScriptController : UIBaseObjectController
    {
        /// <summary>What may cut a timed wait short.</summary>
        public enum CancelType : int
        {
            AllTypeCancel,
            ClickCancel,
            NotCancel,
        }

        /// <summary>The player action a script waits for.</summary>
        public enum UserActionWaitType : int
        {
            None,
            Click,
        }

        public void Wait(int waitTime, CancelType cancelType, Action action)
        {
            throw new NotImplementedException();
        }

        public void StopWait()
        {
            throw new NotImplementedException();
        }

        public void WaitCancel()
        {
            throw new NotImplementedException();
        }

        public void UserActionWait(string nextURL)
        {
            throw new NotImplementedException();
        }

        public void StopUsertActionWait()
        {
            throw new NotImplementedException();
        }
    }
}
