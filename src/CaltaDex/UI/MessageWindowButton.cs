using UnityEngine;
using UnityEngine.Events;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>
    /// The menu button strip of the message window: "MenuButton" opens the pop-up menu and
    /// "LogButton" the backlog. While isLock is set the window does not show or hide it on hover.
    /// </summary>
    public class MessageWindowButton : UIBaseObjectController
    {
        public bool isLock;

        private const string LastDirectoryName = "menu/";

        protected override void Awake()
        {
            base.Awake();
            AddButton("MenuButton", "adv_btn_menu", AdvSystemUtility.GetInstance().MenuButton_Click);
            AddButton("LogButton", "adv_btn_backlog", AdvSystemUtility.GetInstance().BacklogButton_Click);
        }

        private void AddButton(string childName, string taskName, UnityAction action)
        {
            Transform child = transform.Find(childName);
            if (child == null)
            {
                return;
            }
            ButtonController button = child.GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(button, LastDirectoryName, taskName);
            button.onEnter.AddListener(() => PlaySe(taskName, false));
            button.onUp.AddListener(action);
            button.onUp.AddListener(() => PlaySe(taskName, true));
        }

        private void PlaySe(string taskName, bool isClick)
        {
            UiDataSourse uigisData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName);
            AudioManager.Instance.TestSysSeSetUp(isClick ? uigisData.uigissndclickfileName : uigisData.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }
    }
}
