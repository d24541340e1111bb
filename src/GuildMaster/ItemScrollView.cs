/*
 * Wraps a ScrollViewController into an item list whose layout, button art and sounds come from
 * G_Uigis records looked up by the task names in an ItemScrollViewParam. Initialize must run
 * first. It finds the scroll view and the two extra buttons under this object, sizes and places
 * them, and hooks every button to cursor and click sounds. AddItem then passes items to the scroll
 * view with an area size read from the same view record. The top and bottom buttons also move the
 * scrollbar value by a fixed step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace GuildMaster
{
    public class ItemScrollView : UIBaseObjectController
    {
        /// <summary>
        /// Used as indexes into buttonList, so the children under "Button" must give the top button
        /// first and the bottom button second in hierarchy order.
        /// </summary>
        public enum ButtonType
        {
            /// <summary>ボタン01（選択肢の上）</summary>
            adv_scroll_top,
            /// <summary>ボタン02（選択肢の下）</summary>
            adv_scroll_bottom,
        }

        /// <summary>
        /// ScrollViewParam
        /// </summary>
        public class ItemScrollViewParam
        {
            /// <summary>
            /// Takes every name by position. For the names Initialize checks, an empty string makes
            /// it skip the matching positioning or button setup step.
            /// </summary>
            public ItemScrollViewParam(string _lastDirectory, string _scrollbuttonDirectory, string _area_view_taskname, string _area_thum_taskname, string _barName, string _barBgName, string _barupButton_taskname, string _bardownButton_taskname, string _scroll_area_taskname, string _scroll_top_button_taskname, string _scroll_bottom_button_taskname)
            {
                lastDirectory = _lastDirectory;
                scrollbuttonDirectory = _scrollbuttonDirectory;
                area_view_taskname = _area_view_taskname;
                area_thum_taskname = _area_thum_taskname;
                barName = _barName;
                barBgName = _barBgName;
                barupButton_taskName = _barupButton_taskname;
                bardownButton_taskName = _bardownButton_taskname;
                scroll_area_taskname = _scroll_area_taskname;
                scroll_top_button_taskname = _scroll_top_button_taskname;
                scroll_bottom_button_taskname = _scroll_bottom_button_taskname;
            }

            /// <summary>
            /// Read-only after construction. Each value is either a resource directory passed to
            /// UISetupFromDB or a key for GetGUigis and UISetupFromDB.
            /// </summary>
            public string lastDirectory { get; private set; }
            public string scrollbuttonDirectory { get; private set; }
            public string area_view_taskname { get; private set; }
            public string area_thum_taskname { get; private set; }
            public string barName { get; private set; }
            public string barBgName { get; private set; }
            public string barupButton_taskName { get; private set; }
            public string bardownButton_taskName { get; private set; }
            public string scroll_area_taskname { get; private set; }
            public string scroll_top_button_taskname { get; private set; }
            public string scroll_bottom_button_taskname { get; private set; }
        }

        /// <summary>
        /// Assigned only in Initialize, and every other member dereferences it, so none of them may
        /// run before Initialize.
        /// </summary>
        private ScrollViewController scrollView = null;
        /// <summary>
        /// Filled by GetComponentsInChildren in hierarchy order and indexed by ButtonType.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();

        public void Initialize(ItemScrollViewParam param)
        {
            scrollView = FindChild(gameObject, "ScrollView").GetComponent<ScrollViewController>();
            FindChild(gameObject, "Button").GetComponentsInChildren<ButtonController>(buttonList);

            // The view record serves several purposes: initial_value is used as the width,
            // max_value is read into height, and disp_x and disp_y later place the viewport.
            string taskname = param.area_view_taskname;
            int width = DataBaseHolder_GuildMaster.Instance.GetGUigis(taskname).initial_value;
            int height = DataBaseHolder_GuildMaster.Instance.GetGUigis(taskname).max_value;
            scrollView.SetupComponent(param.lastDirectory, param.barName, param.barBgName);
            // Panels are square: a thumbnail initial_value of 80, for example, gives an 80 by 80
            // panel size.
            int panelSize = DataBaseHolder_GuildMaster.Instance.GetGUigis(param.area_thum_taskname).initial_value;
            scrollView.SetParam(width, new Vector2(panelSize, panelSize));

            // スクロールバーのボタン
            DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP], param.lastDirectory, param.barupButton_taskName);
            DBUtility_GuildMaster.Instance.UISetupFromDB(scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN], param.lastDirectory, param.bardownButton_taskName);


            //上段・下段ボタン
            buttonList[(int)ButtonType.adv_scroll_top].onEnter.AddListener(() => { NormalButtonSelect(param.scroll_top_button_taskname); });
            buttonList[(int)ButtonType.adv_scroll_bottom].onEnter.AddListener(() => { NormalButtonSelect(param.scroll_bottom_button_taskname); });

            // Both buttons play their record's cursor sound on enter and its click sound on
            // release. The scrolling handlers are added further down, and only when a top-button
            // name is given.
            buttonList[(int)ButtonType.adv_scroll_top].onUp.AddListener(() => { NormalButtonClick(param.scroll_top_button_taskname); });
            buttonList[(int)ButtonType.adv_scroll_bottom].onUp.AddListener(() => { NormalButtonClick(param.scroll_bottom_button_taskname); });


            //スクロールバーのボタン
            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP].onEnter.AddListener(() => { NormalButtonSelect(param.barupButton_taskName); });
            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_UP].onUp.AddListener(() => { NormalButtonClick(param.barupButton_taskName); });

            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN].onEnter.AddListener(() => { NormalButtonSelect(param.bardownButton_taskName); });
            scrollView.ButtonList[(int)ScrollViewController.ButtonType.SCROLL_DOWN].onUp.AddListener(() => { NormalButtonClick(param.bardownButton_taskName); });


            // An empty scroll area name leaves the scrollbar where the prefab placed it. The
            // viewport check below follows the same rule.
            if (param.scroll_area_taskname != string.Empty)
            {
                scrollView.ScrollbarController.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(param.scroll_area_taskname).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(param.scroll_area_taskname).disp_y);
            }
            if (taskname != string.Empty)
            {
                scrollView.GetViewPort().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(taskname).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(taskname).disp_y);
            }
            // This one check on the top-button name controls the setup of both the top and the
            // bottom button.
            if (param.scroll_top_button_taskname != string.Empty)
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[(int)ButtonType.adv_scroll_top], param.scrollbuttonDirectory, param.scroll_top_button_taskname);
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[(int)ButtonType.adv_scroll_bottom], param.scrollbuttonDirectory, param.scroll_bottom_button_taskname);
                // Interactivity is copied from the scroll view once, here. Later changes to the
                // scroll view's state are not passed on to these buttons.
                if (scrollView.GetIntaractive())
                {
                    buttonList[(int)ButtonType.adv_scroll_top].SetInteractive(true);
                    buttonList[(int)ButtonType.adv_scroll_bottom].SetInteractive(true);
                }
                else
                {
                    buttonList[(int)ButtonType.adv_scroll_top].SetInteractive(false);
                    buttonList[(int)ButtonType.adv_scroll_bottom].SetInteractive(false);
                }
                // These are added alongside the click-sound listeners above, so a release both
                // plays the sound and moves the scrollbar.
                buttonList[(int)ButtonType.adv_scroll_top].onUp.AddListener(ScrollTopButton_Click);
                buttonList[(int)ButtonType.adv_scroll_bottom].onUp.AddListener(ScrollBottomButton_Click);
            }

            // With no bar art name, the vertical scrollbar is set to AutoHide, so Unity shows it
            // only while the content overflows the viewport.
            if (param.barName == string.Empty)
            {
                scrollView.ScrollRectComponent.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;
            }
        }
        /// <summary>
        /// Plays the cursor sound from a button's G_Uigis record. A name with no record returns
        /// without sound.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (gUigis == null)
            {
                return;
            }

            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        /// <summary>
        /// Same lookup as NormalButtonSelect, but it plays the record's click sound.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (gUigis == null)
            {
                return;
            }

            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        /// <summary>
        /// The area size comes from areawidth and areaheight of the view record, and the item size
        /// passed on is always 64 by 64.
        /// </summary>
        public void AddItem(ItemScrollViewParam param, UIBaseObjectController item)
        {
            Vector2 itemSize = new Vector2(64, 64);
            Vector2 size = new Vector2((float)DataBaseHolder_GuildMaster.Instance.GetGUigis(param.area_view_taskname).areawidth, (float)DataBaseHolder_GuildMaster.Instance.GetGUigis(param.area_view_taskname).areaheight);
            scrollView.AddItem(item, size, itemSize);
        }

        /// <summary>
        /// Returns the controller assigned in Initialize, or null if Initialize has not run.
        /// </summary>
        public ScrollViewController GetScrollView()
        {
            return scrollView;
        }

        /// <summary>
        /// Adds 0.1 to the scrollbar value. Unity's Scrollbar clamps the value to 0–1, so from 0.95
        /// one click ends at 1.
        /// </summary>
        private void ScrollTopButton_Click()
        {
            scrollView.ScrollbarController.ScrollbarComponent.value += 0.1f;
        }

        /// <summary>
        /// Subtracts the same 0.1 step, which stops at 0 because of the same clamping.
        /// </summary>
        private void ScrollBottomButton_Click()
        {
            scrollView.ScrollbarController.ScrollbarComponent.value -= 0.1f;
        }
    }
}
