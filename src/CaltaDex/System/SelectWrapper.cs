/*
 * Builds a selection menu one entry at a time, then shows it and reports the chosen label. The
 * menu object is created on the first SetMenu call and kept until one of the delete methods drops
 * it.
 */
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;

namespace CaltaDex.System
{
    // セレクト用ラッパー
    public class SelectWrapper
    {
        private SelectionObjectController select;

        public SelectWrapper()
        {
        }

        public SelectionObjectController Select
        {
            get
            {
                return select;
            }

            set
            {
                select = value;
            }
        }


        public void SetMenu(int menuIndex, string showText, string selectLabel, int selectPermit, string helpText)
        {
            if (select == null)
            {
                // The object is named SelectObject, but its prefab comes from the type, so
                // SelectionObject is loaded. Setup runs under that name before the database setup
                // is applied.
                select = UIManager.Create<SelectionObjectController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                    "SelectObject");

                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(select, "select", "adv_area_select");
            }

            select.SetMenu(menuIndex, showText, selectLabel, selectPermit, helpText);

        }

        public void DeleteMenu()
        {
            if (select != null)
            {
                select.DeleteObject();
            }

            // Resetting these wait flags lets the script move on once the menu is gone;
            // DeleteMenuObject drops the object without touching them.
            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;
            StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.None;
            select = null;
        }

        public void DeleteMenuObject()
        {
            if (select != null)
            {
                select.DeleteObject();
            }

            select = null;
        }

        public void ShowMenu(bool isRandom)
        {
            // Needs a prior SetMenu call, since select stays null until then.
            select.ShowMenu(isRandom);
        }

        public string GetSelectLabel()
        {
            if (select != null)
            {
                return select.GetLabel();
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
