/*
 * Reaches the WaitScriptController under the GameViewController object and passes wait requests to
 * it. The controller found by the latest lookup is cached in the wait field.
 */
using System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex.System
{
    public class WaitWrapper
    {
        WaitScriptController wait;

        public WaitWrapper()
        {
        }

        public void Wait(int waitTime = 0, WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.AllTypeCancel, Action action = null)
        {
            // 親クラスがAdv側のみのため、Advが動いてる ⇒ 直下にGameViewController
            wait = GameObject.Find("GameViewController").GetComponentInChildren<WaitScriptController>();
            wait.Wait(waitTime, cancelType, action);
        }

        /// <summary>
        /// Uses the cached controller, so a lookup must already have run through Wait,
        /// StopUserActionWait or UserActionWait.
        /// </summary>
        public void StopWait() {
            wait.StopWait();
        }

        /// <summary>
        /// ウェイトキャンセル処理
        /// </summary>
        public void WaitCancel()
        {
            if (wait != null)
            {
                wait.WaitCancel();
            }
        }

        /// <summary>
        /// ユーザウェイト中断
        /// </summary>
        public void StopUserActionWait()
        {
            var _wait = GameObject.Find("GameViewController");
            // Without a GameViewController, nothing is stopped and the cached controller is kept.
            if (_wait != null)
            {
                wait = _wait.GetComponentInChildren<WaitScriptController>();
                wait.StopUsertActionWait();
            }
        }

        public void UserActionWait(string nextURL) {
            wait = GameObject.Find("GameViewController").GetComponentInChildren<WaitScriptController>();
            // Any user wait already running is ended before the new one starts with nextURL.
            StopUserActionWait();
            wait.UserActionWait(nextURL);
        }
    }
}
