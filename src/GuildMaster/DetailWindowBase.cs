/*
 * Holds display data for skill and dungeon detail windows, plus a base window that switches
 * between a parameter view and a reinforce mode. ShowReinforceButton enters reinforce mode and
 * reveals the reinforce button. WindowClose then either clears the text (parameter view) or just
 * returns to the parameter view (reinforce mode), and hides the window in both cases. Disabling
 * the window hides the reinforce button, so ShowReinforceButton has to be called again after each
 * reopen.
 */
using System.Collections.Generic;
using TMPro;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;

namespace GuildMaster
{
    //技能詳細ウィンドウのパラメーター
    public class DetailWindowParam_AdvSkill
    {
        public string showname;
        public string iconimage;
        public string iconimagesmall;
        public string groupidimage;
        public string skilliconimage;
        public string detailstext;

        /// <summary>
        /// Plain value holder; the constructor copies each argument into the matching field without
        /// checks, so null strings pass straight through.
        /// </summary>
        public DetailWindowParam_AdvSkill(string _showname, string _iconimage, string _iconimagesmall, string _groupidimage
                                             , string _skilliconimage, string _detailstext)
        {
            showname = _showname;
            iconimage = _iconimage;
            iconimagesmall = _iconimagesmall;
            groupidimage = _groupidimage;
            skilliconimage = _skilliconimage;
            detailstext = _detailstext;
        }

    }
    //ダンジョン詳細ウィンドウのパラメーター
    public class DetailWindowParam
    {
        public string showName;
        public string info_icon_image;
        public string infoIcon1_image;
        public string infoIcon2_image;
        public string detailtext1;
        public string detailtext2;
        public string detailtext3;
        public string detailtext4;
        public int payvalue1;
        public int payvalue2;
        public int payvalue3;
        public int required1;
        public int required2;
        public int required3;
        /// <summary>
        /// Arguments map one-to-one onto fields in declaration order; the numbered pay and required
        /// values are positional, so swapping two arguments silently mislabels them.
        /// </summary>
        public DetailWindowParam(string _showName, string _info_icon_image, string _infoIcon1_image, string _infoIcon2_image
            , string _detailtext1, string _detailtext2, string _detailtext3, string _detailtext4
            , int _payvalue1, int _payvalue2, int _payvalue3, int _required1, int _required2, int _required3)
        {
            showName = _showName;
            info_icon_image = _info_icon_image;
            infoIcon1_image = _infoIcon1_image;
            infoIcon2_image = _infoIcon2_image;
            detailtext1 = _detailtext1;
            detailtext2 = _detailtext2;
            detailtext3 = _detailtext3;
            detailtext4 = _detailtext4;
            payvalue1 = _payvalue1;
            payvalue2 = _payvalue2;
            payvalue3 = _payvalue3;
            required1 = _required1;
            required2 = _required2;
            required3 = _required3;
        }
    }

    public class DetailWindowBase : AbstractObject
    {
        //ウィンドウの表示モード列挙型
        public enum WindowType
        {
            ParamShow,              //パラメーター表示モード
            StrengScene,            //強化画面モード
        }
        /// <summary>
        /// Stays null here; a subclass has to assign it before the window is disabled or an event
        /// is registered, otherwise those calls throw NullReferenceException.
        /// </summary>
        protected ButtonController reinforceButton = null;              //<強化画面へ遷移ボタン

        protected List<ImageController> uiimageList = new List<ImageController>();
        /// <summary>
        /// Starts empty; ParamReset clears only the text objects placed in this list and leaves
        /// images untouched.
        /// </summary>
        protected List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        //ウィンドウモード（外部セット変数）
        public WindowType windowType { get; set; } = WindowType.ParamShow;

        //非表示時の分岐処理
        protected override void OnDisable()
        {
            //強化ボタン強制OFF
            reinforceButton.SetActive(false);
        }

        //パラメーターセット処理
        public virtual void Initialize(DetailWindowParam param)
        {

        }

        //子持ちパラメーターリセット
        public void ParamReset()
        {
            //UIのリセット
            foreach(var textmesh in textmeshList)
            {
                textmesh.text = string.Empty;
            }
        }

        //ウィンドウクローズ処理
        public void WindowClose()
        {
            // Clearing happens only in the parameter view; closing from reinforce mode keeps the
            // shown text and just drops back to the parameter view.
            if(windowType == WindowType.ParamShow)
            {
                ParamReset();
            }   
            else if(windowType == WindowType.StrengScene)
            {
                //強化から来ているからパラメーター表示へ戻す
                windowType = WindowType.ParamShow;
            }
            //ウィンドウクローズ
            SetActive(false);
        }
        //強化ボタンへイベントを登録する
        public void SetReinforceButtonEvent(UnityAction reinforceButtonEvent)
        {
            // Listeners accumulate: calling this twice with the same action makes one press run it
            // twice.
            reinforceButton.onUp.AddListener(reinforceButtonEvent);
        }

        //強化ボタン表示処理
        public void ShowReinforceButton()
        {
            //モード切り替えも行う
            windowType = WindowType.StrengScene;

            // The mode change and the button display go together; WindowClose relies on the
            // StrengScene mode to skip clearing the text.
            reinforceButton.SetActive(true);
        }
    }
}
