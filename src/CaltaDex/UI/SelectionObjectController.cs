/*
 * Builds and runs a choice menu for the adventure script. Each ExtensionButton pairs one created
 * ButtonController with its menu index, permit value, display text, jump label and help text, and
 * SelectionObjectController keeps these entries in buttonList. Callers add or replace entries
 * through SetMenu, which hides the new button, or AddExtensionButton. They then call ShowMenu to
 * show the buttons, optionally shuffle their data, register listeners, and apply images, text and
 * permit. Releasing an enabled button plays the click sound, calls GetSelectLable to jump the
 * script to that entry's label and resume it, and then destroys the whole menu object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using CaltaDex.System;

namespace CaltaDex.UI
{
    //選択肢メニュー内で使用する用のボタン
    public class ExtensionButton
    {
        /// <summary>
        /// Lookups by menu index return the first entry with this value.
        /// </summary>
        public int menuIndex;                  //名部獲得用索引
        public int selectPermit;               //選択の許可（非表示、通常、選択不許可の３種類）#0：非表示 1:通常 2：選択不許可
        public string showText;                //表示用テキスト
        public string selectLabel;             //分岐ラベル
        public string helpText;                //ヘルプ用テキスト
        /// <summary>
        /// Unlike the other fields, the button is not swapped by ShowMenu's shuffle.
        /// </summary>
        public ButtonController button;        //Ui用のボタン

        public ExtensionButton(int menuIndex, int selectPermit, string showText, string selectLabel, string helpText, ButtonController buttonController)
        {
            this.menuIndex = menuIndex;
            this.selectPermit = selectPermit;
            this.showText = showText;
            this.selectLabel = selectLabel;
            this.helpText = helpText;
            button = buttonController;
        }

        /// <summary>
        /// Updates the data fields only; the linked button's text and state stay as they are until
        /// ShowMenu applies them.
        /// </summary>
        public void SetMenuParameter(int menuIndex, int selectPermit, string showText, string selectLabel, string helpText)
        {
            this.menuIndex = menuIndex;
            this.selectPermit = selectPermit;
            this.showText = showText; 
            this.selectLabel = selectLabel;
            this.helpText = helpText;
        }
    }

    public class SelectionObjectController : UIBaseObjectController
    {
        private const string LastDirectryName = "select/";
        private const int MaxCreateNum = 9;

        private int selectionButtonNum = 5;          //選択ボタンの数

        /// <summary>
        /// Holds the value WaitNextMessage returns when a choice is made.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Last label chosen or set through SetLabel; GetLabel reads it back.
        /// </summary>
        private string resultLabel = "";            //選択した分岐ラベル
        /// <summary>
        /// Signature for per-button callbacks, which receive the button's position in buttonList.
        /// </summary>
        public delegate string Function(int index);
        private List<ExtensionButton> buttonList = new List<ExtensionButton>();
        public List<ExtensionButton> ButtonList { get { return buttonList; } }        

        #region Monobehavior
        /// <summary>
        /// Awake and Start are overridden with empty bodies and no base calls, so the base class
        /// versions do not run for this component.
        /// </summary>
        protected override void Awake()
        {
        }

        protected override void Start()
        {

        }

        private void Update()
        {
        }

        public void SettingSelection()
        {

        }

        /// <summary>
        /// Ignores the given name and always sets up the common menu frame image.
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            const string commonLastName = "select/menu_frame";
            base.SetupComponent(commonLastName);
        }

        public void DeleteObject()
        {
            // Destroys the whole menu together with its child buttons.
            Destroy(gameObject);
        }

        #endregion

        #region 外部関数

        /// <summary>
        /// endPos is an offset added to the button's current world position, not a target. The
        /// returned sequence lets callers chain more tweens, as SetClickedFadeOutButton does.
        /// </summary>
        public Sequence SetJumpAnimButton(ButtonController buttonObject, Vector3 endPos, float jumpPower, int numJump, float time)
        {
            //指定の位置にジャンプするアニメ
            Sequence jumpSequence = buttonObject.transform.DOJump(buttonObject.transform.position + endPos, jumpPower, numJump, time);
            //ボタンイメージを選択状態のイメージで固定する
            buttonObject.ButtonComponent.image.sprite = buttonObject.ButtonComponent.spriteState.pressedSprite;
            // SpriteState is a struct, so it is copied, changed and assigned back. Setting the
            // highlighted sprite to the pressed one keeps hovering from changing the look.
            var spriteState = buttonObject.ButtonComponent.spriteState;
            spriteState.highlightedSprite = buttonObject.ButtonComponent.spriteState.pressedSprite;
            buttonObject.ButtonComponent.spriteState = spriteState;
            //ボタン操作を出来ないようにする
            buttonObject.ButtonComponent.enabled = false;

            return jumpSequence;
        }

        public void SetFadeOutButton(ButtonController buttonObject)
        {           
            if (buttonObject == null)
                return;

            // Fades the image and the text at the same time and disables the button; a null button
            // does nothing.
            AlphaFader fader = new AlphaFader();
            //イメージのフェード
            Image buttonImage = buttonObject.ButtonComponent.GetComponent<Image>();
            //テキストのフェード
            TextMeshProUGUI buttonText = buttonObject.ButtonComponent.GetComponentInChildren<TextMeshProUGUI>();
            //同時にフェード処理実行
            fader.FadeOutImage(buttonImage);
            fader.FadeOutText(buttonText);
            //ボタン操作を出来ないようにする
            buttonObject.ButtonComponent.enabled = false;
        }

        public void SetClickedFadeOutButton(ButtonController buttonObject, Sequence sequence)
        {
            if (buttonObject == null)
                return;

            AlphaFader fader = new AlphaFader();
            //イメージのフェード
            UnityEngine.UI.Image buttonImage = buttonObject.ButtonComponent.GetComponent<UnityEngine.UI.Image>();
            //テキストのフェード
            TextMeshProUGUI buttonText = buttonObject.ButtonComponent.GetComponentInChildren<TextMeshProUGUI>();
            //同時にフェード処理実行
            Tween Image = fader.SequenceFadeOutImage(buttonImage);
            // The image fade is appended after whatever the sequence already holds, and the text
            // fade is joined so both run together. The caller still owns and plays the sequence.
            sequence.Append(Image);
            Tween Text = fader.SequenceFadeOutText(buttonText);
            sequence.Join(Text);
        }

        public void ClearSelectionButton()
        {
            for (int i = 0; i < buttonList.Count; ++i)
            {            
                // Removes all four kinds of listeners from every button, so ShowMenu can register
                // them again without stacking. The buttons themselves stay.
                buttonList[i].button.onDown.RemoveAllListeners();
                buttonList[i].button.onEnter.RemoveAllListeners();
                buttonList[i].button.onUp.RemoveAllListeners();
                buttonList[i].button.onExit.RemoveAllListeners();
            }                
        }

        public void ClearButtonEvent(ButtonController buttonObject, UnityAction method)
        {
            // Only onDown and onUp are touched; onEnter and onExit keep the method.
            buttonObject.onDown.RemoveListener(method);
            buttonObject.onUp.RemoveListener(method);
        }

        //テキスト設定
        public void SetSelectionText(params string[] texts)
        {
            // If there are more texts than buttons, nothing is set at all; fewer texts set only
            // the first buttons.
            if (texts.Length > buttonList.Count)
            {
                Debug.Log("ボタン登録数に対してテキスト配列数が多すぎます");
                return;
            }

            for (int i = 0; i < texts.Length; ++i)
            {
                //メニュー表示には使われていないが、テキストは登録できるようにしておく
                buttonList[i].button.SetText(texts[i]);
            }
        }

        public void SetMenu(int menuIndex, string showText, string selectLabel, int selectPerimt = 1, string helpText = "")
        {
            //選択オブジェクト内に目的の選択肢がなかった場合は、新規登録を行う
            if (IsSelectionObjectIndex(menuIndex))
                AddExtensionButton(menuIndex, showText, selectLabel, selectPerimt, helpText);
            else//選択オブジェクト内にあった場合は、削除した上で再登録を行う
            {
                // The existing entry is destroyed and removed, and the new one is appended, so it
                // moves to the end. Example: entries with indices 1, 2, 3 and a call to SetMenu(2,
                // ...) leave the order 1, 3, 2.
                ExtensionButton selectionButton = buttonList.Find(x => x.menuIndex == menuIndex);
                int index = buttonList.IndexOf(selectionButton);
                Destroy(selectionButton.button.gameObject);

                buttonList.RemoveAt(index);
                AddExtensionButton(menuIndex, showText, selectLabel, selectPerimt, helpText);
            }

            //設定を反映するため一度非表示にする
            ExtensionButton getButton = GetExtensionButton(menuIndex);
            // The new button stays hidden until ShowMenu; the parameters written again are the
            // ones just passed in.
            getButton.button.SetActive(false);
            getButton.SetMenuParameter(menuIndex, selectPerimt, showText, selectLabel, helpText);
        }

        //選択肢ボタン追加
        public void AddExtensionButton(int menuIndex, string showText, string selectLabel, int selectPerimt = 1, string helpText = "")
        {
            // Creates the button under this object using the inherited imageUIName; the button is
            // not hidden here.
            ButtonController button = UIManager.Create<ButtonController>(gameObject, "selection", imageUIName);

            buttonList.Add(new ExtensionButton(menuIndex, selectPerimt, showText, selectLabel, helpText, button));
        }

        //index数のボタンを削除
        public void DeleteExtensionButton(int index)
        {
            // Destroys the child at the same position as the list entry, so child order is
            // expected to match buttonList order. Unity applies Destroy later in the frame, so the
            // loop can keep walking the children.
            int count = 0;
            foreach (Transform item in gameObject.transform)
            {
                if (count == index)
                    Destroy(item.gameObject);

                count++;
            }

            buttonList.Remove(buttonList[index]);
        }

        //選択肢ボタンを全削除
        public void ClearExtensionButton()
        {
            // Destroys every child of this object, not only the ones in buttonList.
            foreach (Transform item in gameObject.transform)
            {
                Destroy(item.gameObject);
            }

            buttonList.Clear();
        }

        public void ShowMenu(bool isRandom = false)
        {
            //メニュー上に表示
            for (int i = 0; i < buttonList.Count; ++i)
            {
                // All buttons are shown first; SetObjectPermit later hides the ones with permit 0.
                buttonList[i].button.SetActive(true);
            }

            if (isRandom == true)
            {
                //ランダム表示
                List<ExtensionButton> tempList = buttonList.OrderBy(x => Guid.NewGuid()).ToList();

                List<string> tempShowText = new List<string>();
                List<string> tempSelectLabel = new List<string>();
                List<int> tempSelectPermit = new List<int>();
                List<string> tempHelpText = new List<string>();

                for (int i = 0; i < tempList.Count; ++i)
                {
                    string StrTemp1 = tempList[i].showText;
                    string StrTemp2 = tempList[i].selectLabel;

                    tempShowText.Add(StrTemp1);
                    tempSelectLabel.Add(StrTemp2);
                    tempSelectPermit.Add(tempList[i].selectPermit);
                    tempHelpText.Add(tempList[i].helpText);
                }

                //順番を強制的に変更する
                for (int j = 0; j < tempShowText.Count; ++j)
                {
                    buttonList[j].showText = tempShowText[j];
                    buttonList[j].selectLabel = tempSelectLabel[j];
                    buttonList[j].selectPermit = tempSelectPermit[j];
                    buttonList[j].helpText = tempHelpText[j];
                }
            }

            //メニューにオブジェクトを渡して表示する
            RegisterEventButton();

            // Both the listeners registered just above and the settings below read the shuffled
            // fields, so each button's text, label and permit stay matched.
            for (int i = 0; i < buttonList.Count; ++i)
            {
                //選択肢ボタンの画像設定
                SetButtonImage(i);
                SetButtonText(i);
                SetObjectPermit(i);
            }
        }

        //選択肢ボタンの画像設定 ー＞ dbのadv_UIset08から参照して表示する。
        public void SetButtonImage(int index)
        {
            // Every button gets the same background entry.
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(buttonList[index].button, LastDirectryName, "adv_bg_select");
        }

        //選択肢ボタンのテキスト設定
        public void SetButtonText(int index)
        {
            string text = buttonList[index].showText;
            // showText is saved first and written after the DB setup and offsets, so it is the
            // text finally shown.
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(buttonList[index].button.ButtonText, "adv_area_select_text");
            //念の為ここでも再度位置設定をする
            var DataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse DataSource = DataBase.GetUigis("adv_area_select_text");

            RectTransform rectTransform = buttonList[index].button.ButtonText.GetComponent<RectTransform>();
            // Insets the text by uigisdispX on the left and right and by uigisdispY at the top,
            // with none at the bottom. Example: X 20 and Y 10 give offsetMin (20, 0) and offsetMax
            // (-20, -10).
            rectTransform.offsetMax = new Vector2(-DataSource.uigisdispX, -DataSource.uigisdispY);
            rectTransform.offsetMin = new Vector2(DataSource.uigisdispX, 0);
            buttonList[index].button.SetText(text);
        }

        //オブジェクトの選択状態を更新する
        public void SetObjectPermit(int idex)
        {
            //ボタンを非表示にする
            if (buttonList[idex].selectPermit == 0)
            {
                // Permit 0 hides the object, permit 2 only turns off interaction, and permit 1
                // changes nothing.
                GameObject selectionNot = buttonList[idex].button.transform.gameObject;
                selectionNot.SetActive(false);
            }

            //ボタンを選択不能にする
            if (buttonList[idex].selectPermit == 2)
                buttonList[idex].button.ButtonComponent.interactable = false;
        }

        //クリック時の処理を登録する
        public void SetOnDownRegisterButton(int index, Function function)
        {


            //１が通常、それ以外なら関数を実行しないようにする
            if (buttonList[index].selectPermit != 1)
                return;
            //取得した分岐ラベルを登録
            buttonList[index].button.onUp.AddListener(() =>
            {
                // Runs on release, and only buttons with permit 1 get it: plays the click sound,
                // calls the callback with this button's list index, then destroys the whole menu,
                // so only one choice is taken.
                UiDataSourse uiSE = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_bg_select");
                AudioManager.Instance.TestSysSeSetUp(uiSE.uigissndclickfileName);
                AudioManager.Instance.PlaySysSE();

                function(index);
                Destroy(gameObject);
            });
        }

        public void SetOnEnterRegisterButton(int index, Function function)
        {
            //１が通常、それ以外なら関数を実行しないようにする
            if (buttonList[index].selectPermit != 1)
                return;

            //ヘルプ用テキストを登録(onEnter)
            buttonList[index].button.onEnter.AddListener(() =>
            {
                // Hovering plays the cursor sound and calls the callback; only buttons with permit
                // 1 get this listener.
                UiDataSourse uiSE = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_bg_select");
                AudioManager.Instance.TestSysSeSetUp(uiSE.uigissndcursorfilename);
                AudioManager.Instance.PlaySysSE();

                function(index);
            });
        }

        //ラベルを取得する
        public string GetSelectLable(int index)
        {
            // Stores the label and sets the flags that let the script continue. It then jumps
            // within the file being read to that label, clears the message text and advances the
            // script.
            resultLabel = buttonList[index].selectLabel;

            //次のスクリプトに飛ばす処理
            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;

            //現在探索しているファイル取得
            string filename = GameManager.Instance.AdvSystemCore.ScriptParser.nowReadFileName;
            //ジャンプスクリプト（ラベルを飛ばす）
            GameManager.Instance.AdvSystemCore.ScriptJump(filename, resultLabel);
            StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.None;

            GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText = "";
            GameManager.Instance.AdvSystemCore.ScriptProgress();

            //次のスクリプトを読み込むまで待機　こんな時こそコルーチン
            MessageTextController messageTextController = AdventureController.GetMessageText();
            // Keeps the wait coroutine returned by the message text controller.
            coroutine = messageTextController.WaitNextMessage();

            return buttonList[index].selectLabel;
        }

        public void SetLabel(string value)
        {
            resultLabel = value;
        }

        public string GetLabel()
        {
            return resultLabel;
        }
        
        //テキストを取得する
        public string GetHelpText(int index)
        {
            string text = buttonList[index].helpText;

            Debug.Log(buttonList[index].helpText);
            return text;
        }
        
        //すべてのイベントボタンを展開
        public void RegisterEventButton()
        {
            //選択肢オブジェクトのクリックをコントロールする
            for (int i = 0; i < buttonList.Count; ++i)
            {
                //選択時の処理
                SetOnDownRegisterButton(i, new Function(GetSelectLable));
                //カーソルを合わせた時の処理
                SetOnEnterRegisterButton(i, new Function(GetHelpText));
            }
        }
        #endregion

        #region 内部関数

        //選択オブジェクト内に入力されているか調査する
        public bool IsSelectionObjectIndex(int index)
        {
            //選択肢ボタン群の状態の調査
            ExtensionButton style = buttonList.Find(x => x.menuIndex == index);

            // True means the index is not used yet.
            if (style == null)
                return true;

            return false;
        }

        //選択肢ボタンの取得
        public ExtensionButton GetExtensionButton(int index)
        {
            // Returns null when no entry has the index.
            ExtensionButton selectionButton = buttonList.Find(x => x.menuIndex == index);
            return selectionButton;
        }
        
        //ボタン状態を一括で変化させる
        public void SetActiveButtonObjects(bool isActive = false)
        {
            for (int i = 0; i < buttonList.Count; ++i)
            {
                buttonList[i].button.SetActive(isActive);
            }
        }
        #endregion
    }
}
