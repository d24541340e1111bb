/*
 * Wires the shared title, back and exit buttons and the help window under this object to database
 * records, navigation handlers and sounds. One of the two Initialize overloads must run before the
 * properties are used. Both find the children by fixed names, style them from records keyed by the
 * scene name, and add listeners. Releasing a button runs a navigation handler on the system
 * utility singleton and then plays a click sound, and hovering plays a cursor sound. Both sounds
 * are looked up with the same record key used for styling that button.
 */
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.System;
using CaltaDex.AdvSystem;

using GuildMaster;

namespace CaltaDex.UI
{
	public class SystemCommonUI : MonoBehaviour
	{
		/// <summary>
		/// ヘルプウィンドウテキスト
		/// </summary>
		public HelpWindowText HelpWindow { get; private set; }

		/// <summary>
		/// タイトルボタン
		/// </summary>
		public ButtonController TitleButton { get; private set; }

		/// <summary>
		/// 終了ボタン
		/// </summary>
		public ButtonController ExitButton { get; private set; }

		/// <summary>
		/// 戻るボタン
		/// </summary>
		public ButtonController BackButton { get; private set; }

		/// <summary>
		/// OnDestroy
		/// 終了時処理
		/// </summary>
		private void OnDestroy()
        {
			// Drops the references when Unity destroys the object; the child components themselves
			// are not destroyed here.
			HelpWindow = null;
			TitleButton = null;
			ExitButton = null;
			BackButton = null;
        }

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(string UIDirectoryName, string sceneName)
		{
			// ボタン
			var buttonTrans = transform.Find("SystemButtonGrid").transform;
			// The three children must sit under SystemButtonGrid with exactly these names, or Find
			// returns null and the chained GetComponent call throws.
			TitleButton = buttonTrans.Find("TitleButton").GetComponent<ButtonController>();
			BackButton = buttonTrans.Find("BackButton").GetComponent<ButtonController>();
			ExitButton = buttonTrans.Find("ExitButton").GetComponent<ButtonController>();
			// Record keys are the scene name plus a fixed suffix, e.g. sceneName "config" gives
			// "config_btn_title"; the hover and click sound listeners below rebuild these same
			// keys.
			DBUtility.GetInstance ().UISetupFromDB (TitleButton, UIDirectoryName, sceneName + "_btn_title");
			DBUtility.GetInstance ().UISetupFromDB (BackButton, UIDirectoryName, sceneName + "_btn_back");
			DBUtility.GetInstance ().UISetupFromDB (ExitButton, UIDirectoryName, sceneName + "_btn_exit");

			// ボタンによる処理の変更
			TitleButton.onUp.AddListener(SystemUtility.GetInstance().TitleButton_Click);

			// The back handler is wrapped in a lambda so it can pass the black fade type, which a
			// plain method reference like the title and exit handlers cannot do.
			BackButton.onUp.AddListener(()=>
				{
					SystemUtility.GetInstance().BackButton_Click(
						SceneManager.FadeType.Black);
				});

			ExitButton.onUp.AddListener(SystemUtility.GetInstance().ExitButton_Click);


			// Listeners are appended, so a release first runs the navigation handler added above
			// and then the click sound; calling Initialize a second time would register every
			// listener again.
			TitleButton.onEnter.AddListener(()=>{ButtonSelect(sceneName + "_btn_title");});
			BackButton.onEnter.AddListener(()=>{ButtonSelect(sceneName + "_btn_back");});
			ExitButton.onEnter.AddListener(()=>{ButtonSelect(sceneName + "_btn_exit");});
			TitleButton.onUp.AddListener(()=>{ButtonClick(sceneName + "_btn_title");});
			BackButton.onUp.AddListener(()=>{ButtonClick(sceneName + "_btn_back");});
			ExitButton.onUp.AddListener(()=>{ButtonClick(sceneName + "_btn_exit");});

			// ヘルプウィンドウテキスト
			HelpWindow = transform.Find("HelpWindow").GetComponent<HelpWindowText>();
			// The help window is blanked and its exit text set empty before the three hover texts
			// are attached to their buttons.
			HelpWindow.SetupComponent(string.Empty);
			DBUtility.GetInstance ().UISetupFromDB (HelpWindow.GetComponentInChildren <ImageController>(), UIDirectoryName, sceneName + "_bg_help");
			// Unlike the other setup calls, this one for the help text area takes no directory
			// name.
			DBUtility.GetInstance ().UISetupFromDB (HelpWindow.helpWindowText, sceneName + "_area_helptext");
			HelpWindow.SetShowText(string.Empty);
			HelpWindow.ExitText = string.Empty;
			HelpWindow.SetEnterShowText("タイトル画面に戻ります。", TitleButton);
			HelpWindow.SetEnterShowText("ゲームを終了します。", ExitButton);
			HelpWindow.SetEnterShowText("前の画面に戻ります。", BackButton);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(string UIDirectoryName, string sceneName, string galleryName)
		{
			// ボタン
			var buttonTrans = transform.Find("SystemButtonGrid").transform;
			TitleButton = buttonTrans.Find("TitleButton").GetComponent<ButtonController>();
			BackButton = buttonTrans.Find("BackButton").GetComponent<ButtonController>();
			ExitButton = buttonTrans.Find("ExitButton").GetComponent<ButtonController>();
			// galleryName is inserted directly before the suffix with no separator, e.g. "menu"
			// and "cg" give "menu_btn_cgtitle".
			DBUtility.GetInstance ().UISetupFromDB (TitleButton, UIDirectoryName, sceneName + "_btn_" + galleryName + "title");
			DBUtility.GetInstance ().UISetupFromDB (BackButton, UIDirectoryName, sceneName + "_btn_" + galleryName + "back");
			DBUtility.GetInstance ().UISetupFromDB (ExitButton, UIDirectoryName, sceneName + "_btn_" + galleryName + "exit");

			// ボタンによる処理の変更
			TitleButton.onUp.AddListener(SystemUtility.GetInstance().TitleButton_Click);

			BackButton.onUp.AddListener(()=>
				{
					// This back handler is the only behavioral difference from the two-argument
					// overload: it calls the CG-specific back method.
					SystemUtility.GetInstance().CGBackButton_Click(
						SceneManager.FadeType.Black);
				});

			ExitButton.onUp.AddListener(SystemUtility.GetInstance().ExitButton_Click);


			TitleButton.onEnter.AddListener(()=>{ButtonSelect(sceneName + "_btn_" + galleryName + "title");});
			BackButton.onEnter.AddListener(()=>{ButtonSelect(sceneName + "_btn_" + galleryName + "back");});
			ExitButton.onEnter.AddListener(()=>{ButtonSelect(sceneName + "_btn_" + galleryName + "exit");});
			TitleButton.onUp.AddListener(()=>{ButtonClick(sceneName + "_btn_" + galleryName + "title");});
			BackButton.onUp.AddListener(()=>{ButtonClick(sceneName + "_btn_" + galleryName + "back");});
			ExitButton.onUp.AddListener(()=>{ButtonClick(sceneName + "_btn_" + galleryName + "exit");});

			// ヘルプウィンドウテキスト
			HelpWindow = transform.Find("HelpWindow").GetComponent<HelpWindowText>();
			HelpWindow.SetupComponent(string.Empty);
			// Help records follow the same pattern, e.g. "menu" and "cg" give "menu_bg_cghelp" and
			// "menu_area_cghelptext".
			DBUtility.GetInstance ().UISetupFromDB (HelpWindow.GetComponentInChildren <ImageController>(), UIDirectoryName, sceneName + "_bg_" + galleryName + "help");
			DBUtility.GetInstance ().UISetupFromDB (HelpWindow.helpWindowText, sceneName + "_area_" + galleryName + "helptext");
			HelpWindow.SetShowText(string.Empty);
			HelpWindow.ExitText = string.Empty;
			HelpWindow.SetEnterShowText("タイトル画面に戻ります。", TitleButton);
			HelpWindow.SetEnterShowText("ゲームを終了します。", ExitButton);
			HelpWindow.SetEnterShowText("前の画面に戻ります。", BackButton);
		}

        /// <summary>
        /// 選択ボタンサウンド
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        private void ButtonSelect(string buttonUigisStr )
        {
            // Looks up the record for the key and plays its cursor sound. The file is loaded into
            // system sound slot 0 just before slot 0 is played, so hover and click sounds share
            // that one slot.
            string dataStr = buttonUigisStr;
            var dataComp = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse database = dataComp.GetUigis(dataStr);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(database.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
		/// 決定音
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        private void ButtonClick(string buttonUigisStr)
        {
            string dataStr = buttonUigisStr;
            var dataComp = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse database = dataComp.GetUigis(dataStr);
            // Same flow as ButtonSelect, but it loads the record's click sound file instead.
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(database.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }
    }
}
