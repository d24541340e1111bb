using UnityEngine;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    /// <summary>
    /// Opens the confirmation dialog and the notices of the game from message keys of the dialog
    /// message table. One dialog is open at a time and every DialogManager sees the same one, so
    /// a manager that did not create it can still ask whether it is open.
    /// Pressing yes, no or OK closes the dialog before the listeners given with Set...ButtonEvent
    /// run, so those listeners already see it closed.
    /// </summary>
    public class DialogManager
    {
        /// <summary>Seconds a notice stays when opened by NoticeCreate.</summary>
        private const int NoticeViewTime = 2000;

        private static DialogObjectController dialog = null;
        private static bool isClose = true;

        public DialogManager()
        {
        }

        /// <summary>
        /// Opens the dialog showing the message of taskName (the key itself when the table has no
        /// such key) under parent (the current canvas when null). buttonType ButtonTypeOk gives a
        /// single OK button; SetOkButtonEvent does the same afterwards.
        /// </summary>
        public void Create(string taskName, GameObject parent = null, string buttonType = null)
        {
            if (dialog != null)
            {
                Destory();
            }

            if (parent == null)
            {
                parent = GameManager.Instance.CanvasManager.GetCanvasObject();
            }

            dialog = UIManager.Create<DialogObjectController>(parent, "DialogObject");
            dialog.SetMessage(GetMessage(taskName));
            dialog.SetOkOnly(buttonType == DialogObjectController.ButtonTypeOk);
            dialog.transform.SetAsLastSibling();

            isClose = false;
            StatusManager.isShowDialog = true;

            dialog.GetYesButton().onUp.AddListener(Close);
            dialog.GetNoButton().onUp.AddListener(Close);
        }

        /// <summary>
        /// Opens a notice showing the message of taskName under parent (the current canvas when
        /// null). Returns null, and shows nothing, when the table has no such key.
        /// </summary>
        public NoticeWindowController NoticeCreate(string taskName, GameObject parent = null)
        {
            Dialog_msg msg = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg(taskName);
            if (msg == null)
            {
                return null;
            }

            if (parent == null)
            {
                parent = GameManager.Instance.CanvasManager.GetCanvasObject();
            }

            NoticeWindowController notice = UIManager.Create<NoticeWindowController>(parent, "NoticeWindow");
            notice.transform.SetAsLastSibling();
            notice.SetParam(msg.message, string.Empty, NoticeWindowController.PositionType.Center, string.Empty);
            notice.Show(NoticeWindowController.AnimationType.Fade, NoticeViewTime, false);
            return notice;
        }

        /// <summary>Replaces oldText with newText in the dialog message.</summary>
        public void ChangeMessageText(string oldText, string newText)
        {
            if (dialog == null)
            {
                return;
            }
            dialog.SetMessage(dialog.GetMessage().Replace(oldText, newText));
        }

        /// <summary>Adds a listener to the yes button.</summary>
        public void SetYesButtonEvent(UnityAction call)
        {
            dialog.GetYesButton().onUp.AddListener(call);
        }

        /// <summary>Adds a listener to the no button.</summary>
        public void SetNoButtonEvent(UnityAction call)
        {
            dialog.GetNoButton().onUp.AddListener(call);
        }

        /// <summary>Makes the dialog an OK dialog and adds a listener to its button.</summary>
        public void SetOkButtonEvent(UnityAction call)
        {
            dialog.SetOkOnly(true);
            dialog.GetYesButton().onUp.AddListener(call);
        }

        public ButtonController GetYesButtonEvent()
        {
            return dialog.GetYesButton();
        }

        public ButtonController GetNoButtonEvent()
        {
            return dialog.GetNoButton();
        }

        /// <summary>True while no dialog is open (it was answered or closed).</summary>
        public bool IsClose()
        {
            return isClose;
        }

        /// <summary>True while the dialog object exists (it goes at the end of the frame it is closed in).</summary>
        public bool IsCreateDialog()
        {
            return dialog != null;
        }

        /// <summary>Closes the dialog.</summary>
        public void Destory()
        {
            Close();
        }

        private static void Close()
        {
            isClose = true;
            StatusManager.isShowDialog = false;
            if (dialog != null)
            {
                Object.Destroy(dialog.gameObject);
            }
        }

        private static string GetMessage(string taskName)
        {
            Dialog_msg msg = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg(taskName);
            if (msg == null)
            {
                return taskName;
            }
            return msg.message;
        }
    }
}
