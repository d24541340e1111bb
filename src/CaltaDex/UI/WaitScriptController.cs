using System;
using System.Collections;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Script waits of the ADV screen: \WAIT (timed, in milliseconds) and \WAIT_ACT (until the
    /// player clicks). While one runs StatusManager.isScriptWait holds the script; when it ends
    /// StatusManager.isNextOrder lets the script go on.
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

        private Coroutine waitCoroutine;
        private Action endAction;
        private CancelType cancelType;

        /// <summary>True while a timed wait runs.</summary>
        public bool IsWaiting
        {
            get { return waitCoroutine != null; }
        }

        public void Wait(int waitTime, CancelType cancelType, Action action)
        {
            StopWaitCoroutine();
            this.cancelType = cancelType;
            endAction = action;
            StatusManager.isScriptWait = true;
            StatusManager.isWaiting = true;
            StatusManager.isNextOrder = false;
            waitCoroutine = StartCoroutine(WaitTime(waitTime / 1000f));
        }

        private IEnumerator WaitTime(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            waitCoroutine = null;
            EndWait();
        }

        private void EndWait()
        {
            StatusManager.isScriptWait = false;
            StatusManager.isWaiting = false;
            Action action = endAction;
            endAction = null;
            if (action != null)
            {
                action();
            }
            StatusManager.isNextOrder = true;
        }

        private void StopWaitCoroutine()
        {
            if (waitCoroutine != null)
            {
                StopCoroutine(waitCoroutine);
                waitCoroutine = null;
            }
        }

        /// <summary>Drops the timed wait; the script is not moved on.</summary>
        public void StopWait()
        {
            StopWaitCoroutine();
            endAction = null;
            StatusManager.isScriptWait = false;
            StatusManager.isWaiting = false;
        }

        /// <summary>Cuts a cancelable timed wait short; the script goes on.</summary>
        public void WaitCancel()
        {
            if (waitCoroutine == null || cancelType == CancelType.NotCancel)
            {
                return;
            }
            StopWaitCoroutine();
            EndWait();
        }

        /// <summary>Holds the script until the player clicks (UserAction).</summary>
        public void UserActionWait(string nextURL)
        {
            StatusManager.UserActionWait = UserActionWaitType.Click;
            StatusManager.isScriptWait = true;
            StatusManager.isNextOrder = false;
        }

        /// <summary>Drops a click wait; the script is not moved on.</summary>
        public void StopUsertActionWait()
        {
            if (StatusManager.UserActionWait != UserActionWaitType.None)
            {
                StatusManager.UserActionWait = UserActionWaitType.None;
                StatusManager.isScriptWait = false;
            }
        }

        /// <summary>The player clicked during a click wait: the script goes on.</summary>
        public void UserAction()
        {
            if (StatusManager.UserActionWait == UserActionWaitType.None)
            {
                return;
            }
            StatusManager.UserActionWait = UserActionWaitType.None;
            StatusManager.isScriptWait = false;
            StatusManager.isNextOrder = true;
        }
    }
}
