/*
 * Opens dialogs and notice windows under the shared UI canvas and keeps the most recent one of
 * each. Later calls can then read a dialog's outcome or start a notice that was already prepared.
 * A notice must be set with NoticeSet before NoticeAct runs, because the notice field is null
 * until then.
 */
using CaltaDex.UI;
using UnityEngine;
using CaltaDex;

namespace CaltaDex.System
{
    public class DialogWrapper
    {
        private DialogObjectController dialog;
        private NoticeWindowController notice;

        public DialogWrapper()
        {
        }

        /// <summary>
        /// Each call builds a fresh dialog object named DialogObject from the prefab UIManager maps
        /// to this type, and it replaces the stored one.
        /// </summary>
        public void ShowDialog(string showText, string buttonType, string okTarget, string noTarget)
        {
            dialog = UIManager.Create<DialogObjectController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "DialogObject");

            dialog.Show(showText, buttonType, okTarget, noTarget);
        }

        public string GetDialogTargetLabel()
        {
            return dialog.GetTargetLabel();
        }

        public int GetDialogResult()
        {
            return dialog.GetDialogResult();
        }

        public void NoticeSet(string showText, string iconImage, NoticeWindowController.PositionType positionType, string colorValue)
        {
            notice = UIManager.Create<NoticeWindowController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "NoticeWindow");

            notice.SetParam(showText, iconImage, positionType, colorValue);
        }

        public void NoticeAct(NoticeWindowController.AnimationType animationType, int viewTime, bool isCompel)
        {
            notice.Show(animationType, viewTime, isCompel);
        }
    }
}
