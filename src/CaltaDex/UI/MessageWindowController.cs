/*
 * Drives the adventure-mode message window. SetupComponent finds child objects by name, styles
 * them from UI database records, builds the wait-icon and character-icon holders, wires the hover
 * collider, and ends with the window transparent and in the Close state. Each frame, Update
 * rewrites the name plate from nameFramText, switches the wait image on or off from StatusManager
 * flags, and shows or hides MessageWindowButton based on dispValue, the button's lock and how long
 * the pointer has been outside the collider. Show fades the CanvasGroup with a tween that
 * GetMyTween exposes, while Open/CloseMessageWindow toggle GameObjects instead. SetupComponent
 * must run first, because windowUI and canvasGroup are assigned only there.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using DG.Tweening;

namespace CaltaDex.UI
{
    /// <summary>
    /// メッセージウィンドウ
    /// </summary>
    public class MessageWindowController : UIBaseObjectController
    {
        /// <summary>
        /// Pairs the animator that plays the wait animation with the SpriteRenderer that shows its
        /// frames; Update compares against and copies from this renderer's sprite.
        /// </summary>
        private class WaitIcon
        {
            public Animator controller;
            public SpriteRenderer sprite;

            public WaitIcon(Animator _controller, SpriteRenderer _sprite)
            {
                controller = _controller;
                sprite = _sprite;
            }
        }

        /// <summary>
        /// Holds the window's child parts, filled once at the end of SetupComponent; every method
        /// that touches windowUI needs that setup to have run first.
        /// </summary>
        private class MessageWindowUI
        {
            public ImageController messagewindowBg;                // メッセージウインドウのImageデータ
            public GameObject charaIcon;                            // メッセージウインドウにあるCharacterIconのゲームオブジェクト
            public GameObject bodyParts;                            // BodyパーツのGameObject
            public GameObject faceParts;                            // FaceパーツのGameObject
            public WaitIcon waitIcon;						        // ウエイトシン用のアイコン
            public ImageController waitImage;						// ウエイトシン用のアイコン
            public ImageController nameframe;                       // 名前が来る背景
            public ImageController menuBar;                         // メニューバー
            public TextMeshProUGUI nameText;                        // メッセージウインドウに表示される名前
            /// <summary>MessageWindowUIクラスのコンストラクタ</summary>
            public MessageWindowUI(ImageController _bg, GameObject _charaIcon, GameObject _face, GameObject _body, WaitIcon _waitIcon, ImageController _waitImage, ImageController _nameframe, ImageController _menuBar, TextMeshProUGUI _nametext)
            {
                messagewindowBg = _bg;
                charaIcon = _charaIcon;
                faceParts = _face;
                bodyParts = _body;
                waitIcon = _waitIcon;
                waitImage = _waitImage;
                nameframe = _nameframe;
                menuBar = _menuBar;
                nameText = _nametext;
            }
        }

        /// <summary>メッセージウインドウの状態</summary>
        public enum DispValue : int
        {
            /// <summary>表示</summary>
            Open,
            /// <summary>非表示</summary>
            Close,
            /// <summary>
            /// Show is an alias with the same underlying value as Open, so a switch or comparison
            /// treats the two as one state, and GetMessageWindowState can only return Open or
            /// Close.
            /// </summary>
            Show = Open,
        }

        private MessageWindowButton messageWindowButton;        // ボタンコンポーネント
        private GameObject UIObject;                            // UIのゲームオブジェクト
        /// <summary>
        /// Filled in SetupComponent with five parts in order: Background, NameFrame, NamePlate,
        /// WaitIcon and MenuBar; cleared and nulled in OnDestroy.
        /// </summary>
        private List<GameObject> fadeObject = new List<GameObject>();       // フェードさせるパーツ
        private ButtonController colider;                       // ボタンコンポーネント
        /// <summary>フォーカスしているか(MessageWindowButtonで使用)</summary>
        public bool isMouseOver;           // フォーカスしているか(MessageWindowButtonで使用)
        /// <summary>
        /// Grows by one per Update while the window is Open, the button is not locked and the
        /// pointer is outside the collider; past 120 the button is hidden. Colider_Enter and
        /// Show(Open) reset it to 0.
        /// </summary>
        private int mouseWaitFrame;                             // カーソルを離して何フレーム経過したかのカウント
        private MessageWindowUI windowUI;                       // メッセージウインドウのUIデータ

        private WaitIcon waitAnimaIcon;                         // ウエイトシン用のアイコンData

        /// <summary>ネームフレームに表示する名前</summary>
        public string nameFramText= string.Empty;                     // ネームフレームに表示する名前

        /// <summary>
        /// Folder prefix passed to UISetupFromDB for the frame, name frame and collider; the menu
        /// bar and wait icon use "menu/" instead.
        /// </summary>
        private const string LastDirectoryName = "adv/"; 		// パス

        private CanvasGroup canvasGroup;                        // UIの透明度を操作するゲームオブジェクト

        /// <summary>
        /// Replaced by each Show call that has a canvasGroup and read back through GetMyTween.
        /// </summary>
        private Tween fadeTween;                                // 表示非表示の切り替えに使用するトゥイーン

        /// <summary>
        /// While non-null, WaitIconUpdate will not switch the wait image back on. In this class it
        /// is only checked, stopped and reset.
        /// </summary>
        private Coroutine waitIconCoroutine = null;      // falseにするのを保留にする
        
        /// <summary>
        /// Set by Show and by the alpha open/close methods; while it is not Open, Update hides the
        /// button and skips all hover handling.
        /// </summary>
        private DispValue dispValue;                            // 表示非表示用の変数

        /// <summary>
        /// Releases every cached reference and stops the wait-icon coroutine if one is pending, so
        /// it does not resume after the object is gone.
        /// </summary>
        protected override void OnDestroy()
        {
            fadeObject.Clear();
            fadeObject = null;
            windowUI = null;
            waitAnimaIcon = null;
            colider = null;
            UIObject = null;
            messageWindowButton = null;
            canvasGroup = null;

            if (waitIconCoroutine != null)
            {
                StopCoroutine(waitIconCoroutine);
                waitIconCoroutine = null;
            }
            fadeTween = null;
        }

        /// <summary>コンポーネントのセットアップ</summary>
        public override void SetupComponent(string imageUIName)
        {
            // ResourceManagerへの参照を得る
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // ベース部分のセットアップ
            base.SetupComponent(imageUIName);
            // The button and UI root are looked up by exact scene name and path, so renaming them
            // in the scene breaks setup here and in the lazy lookups later.
            messageWindowButton = GameObject.Find("MessageWindowButton").GetComponent<MessageWindowButton>();
            UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;

            // ウインドウ情報を設定
            mouseWaitFrame = 0;
            isMouseOver = false;

            // Resets the local transform so the window sits at its parent's origin at scale 1,
            // whatever values the prefab holds.
            transform.localPosition = new Vector3(0, 0, 0);
            transform.localScale = new Vector3(1, 1, 1);

            // メッセージウインドウ
            ImageController messageWindow = transform.Find("Background").GetComponent<ImageController>();
            // Styles the text frame from the "adv_text_frame" record; SetColider reads the same
            // record to size the hover area, keeping the two in step.
            DBUtility.GetInstance().UISetupFromDB(messageWindow, LastDirectoryName, "adv_text_frame");

            // フェードさせるパーツを登録
            fadeObject.Add(messageWindow.gameObject);
            // Parts are found by fixed child names; a missing child makes Find return null and the
            // following gameObject access fails.
            fadeObject.Add(transform.Find("NameFrame").gameObject);
            fadeObject.Add(transform.Find("NamePlate").gameObject);
            fadeObject.Add(transform.Find("WaitIcon").gameObject);
            fadeObject.Add(transform.Find("MenuBar").gameObject);

            // メニューバーアイコン
            ImageController menuBar = transform.Find("MenuBar").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(menuBar, "menu/", "adv_bg_menu");

            // 名前が来る背景
            ImageController nameFrame = transform.Find("NameFrame").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(nameFrame, LastDirectoryName, "adv_bg_nameframe");

            // テキストメッシュ
            TextMeshProUGUI textMesh = transform.Find("NamePlate").GetComponent<TextMeshProUGUI>();
            DBUtility.GetInstance().UISetupFromDB(textMesh, "adv_area_name");

            // 待機アイコン
            ImageController waitIcon = transform.Find("WaitIcon").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(waitIcon, "menu/", "adv_area_waiticon");

            // Forces the wait image active here; its final state is set later in setup from the
            // database's enabled flag.
            if (!waitIcon.IsActive())
            {
                waitIcon.SetActive(true);
            }

            // 再表示のソースを取得
            UiDataSourse menuIconData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_area_waiticon");

            // 待機アイコン
            Animator waitIconAnimator = transform.Find("WaitAnima").GetComponent<Animator>();
            // Instantiate gives this animator its own copy of the loaded controller asset instead
            // of the shared resource.
            waitIconAnimator.runtimeAnimatorController = Instantiate(Resources.Load<RuntimeAnimatorController>("adv_icon_wait/adv_icon_wait_atlas_1"));
            // Full StreamingAssets path of the atlas image. It is loaded into ResourceManager,
            // then fetched again by a key without folder root or extension.
            string waitPath = Application.streamingAssetsPath + "/uigis/sys/adv/menu/adv_icon_wait/adv_icon_wait_atlas.png";
            SpriteRenderer waitSprite = transform.Find("WaitAnima").GetComponent<SpriteRenderer>();
            // Loading has to come before GetSprite, which looks the sprite up by the atlas key.
            resourceManager.Load(waitPath, 0);
            waitSprite.sprite = resourceManager.GetSprite("adv_icon_wait/adv_icon_wait_atlas");

            // 再表示のデータを元に座標を合わせる
            Vector3 positionData = new Vector3(menuIconData.uigisdispX, menuIconData.uigisdispY);
            // Sets the world position straight from the record's display coordinates; the
            // two-argument Vector3 constructor leaves z at 0.
            waitSprite.transform.position = positionData;

            // 待機アイコンのデータを登録
            waitAnimaIcon = new WaitIcon(waitIconAnimator, waitSprite);

            // キャラクターアイコン用のGameObject
            GameObject charaIcon = transform.Find("CharacterIcon").gameObject;
            UiDataSourse facePanelData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("adv_area_facepanel");
            // Places the character icon at the face-panel record's coordinates, and the next step
            // hides or shows it from that record's visible flag.
            charaIcon.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(facePanelData.uigisdispX, facePanelData.uigisdispY, 0);

            // パーツの表示非表示を設定
            charaIcon.SetActive(facePanelData.uigisvisible);

            // 表情用パーツのGameObject
            GameObject bodyParts = transform.Find("CharacterIcon/BodyParts").gameObject;
            // These two containers receive the generated "PartN" children and are emptied by
            // SetFacePanel(false).
            GameObject faceParts = transform.Find("CharacterIcon/FaceParts").gameObject;

            // メッセージウインドウのUI保持用変数にデータを登録
           windowUI = new MessageWindowUI(
                                            messageWindow,
                                            charaIcon,           
                                            faceParts,                   
                                            bodyParts,                  
                                            waitAnimaIcon,
                                            waitIcon,
                                            nameFrame,
                                            menuBar,
                                            textMesh
                                          );

            // 待機アイコンの有効無効を設定
            windowUI.waitImage.SetActive(menuIconData.uigisenabled);

            // Colider設定
            SetColider();

            // 透明度を設定
            SetMessageWindowOpacity(UserSaveData.UserConfig.Text.OpacityValue);

            // Fetched only after the opacity step. CloseAlphaMessageWindow needs both this and
            // messageWindowButton, so setup ends with alpha 0 and dispValue Close.
            canvasGroup = gameObject.GetComponent<CanvasGroup>();
            CloseAlphaMessageWindow();
        }

        /// <summary>
        /// コライダーの設定
        /// 画面を高速で開けた時に範囲外になっていた事があったので関数を追加
        /// </summary>
        private void SetColider()
        {
            RectTransform rectTransform;

            // The hover area is sized from the text frame's record. For example, dispX 0, dispY
            // -250, width 1200 and height 200 give anchoredPosition3D (0, -250, 0) and sizeDelta
            // 1200×200.
            rectTransform = GameObject.Find("MessageWindowObject/Colider/Colider")
                                    .GetComponent<RectTransform>();
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse uigisData = dataBaseHolder.GetUigis("adv_text_frame");

            rectTransform.anchoredPosition3D = new Vector3(uigisData.uigisdispX, uigisData.uigisdispY);
            rectTransform.sizeDelta = new Vector2(uigisData.uigisareawidth, uigisData.uigisareaheight);

            // Looks up the same object again to take its ButtonController, then subscribes
            // Enter/Exit. Update calls this method again whenever colider is null, and each call
            // adds another pair of listeners.
            colider = GameObject.Find("MessageWindowObject/Colider/Colider").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(colider, LastDirectoryName, "adv_text_frame");
            colider.onEnter.AddListener(Colider_Enter);
            colider.onExit.AddListener(Colider_Exit);
        }

        /// <summary>コライダーを取得</summary>
        public ButtonController GetCollider()
        {
            return colider;
        }

        /// <summary>メッセージウイントウに名前データをセット</summary>
        public void SetMessageWindowData()
        {

            // Null and empty both count as no name. Update calls this every frame, so nameFramText
            // decides what the plate shows: text set any other way is replaced on the next frame.
            if (nameFramText == string.Empty || nameFramText == null)
            {
                // 名前が表示されていたら非表示にする
                windowUI.nameText.text = string.Empty;
                // The IsActive checks on both branches mean SetActive is called only when the
                // state actually changes, even though this runs every frame.
                if (windowUI.nameframe.IsActive() == true)
                {
                    windowUI.nameframe.SetActive(false);
                }
            }
            else
            {
                // 名前を更新して表示する
                windowUI.nameText.text = nameFramText;


                // 非表示の場合名前を表示
                if (windowUI.nameframe.IsActive() == false)
                {
                    windowUI.nameframe.SetActive(true);
                }
            }
        }

        /// <summary>nameframの変更</summary>
        public void SetNamePlate(string name)
        {
            // Writes the text without touching nameFramText, so the next Update overwrites it with
            // nameFramText, or clears it and hides the frame if that is empty.
            windowUI.nameText.text = name;
            // 非表示の場合名前を表示
            if (windowUI.nameframe.IsActive() == false)
            {
                windowUI.nameframe.SetActive(true);
            }
        }

        /// <summary>立ち絵をロード</summary>
        public void SetLoadFacePanel()
        {
            // ResourceManagerへの参照を得る
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            int onLoadFlag = GameManager.Instance.AdvSystemCore.ScriptParser.onLoadFlag;

            // The body and face lists, root paths and file names all come from the script parser's
            // shared state; if either list is null, nothing is loaded and the name is not updated.
            List<string> bodyList = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyList;
            List<string> faceList = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceList;

            string bodyRootPath = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyRootPath;
            string faceRootPath = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceRootPath;

            List<string> bodyFileNames = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyFileName;
            List<string> faceFileNames = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceFileName;

            LoadSprites loadSprites = new LoadSprites();

            // 画像フォルダの画像取得
            string datPath = Application.streamingAssetsPath + "/gis.bin";
            FileInfo datFile = new FileInfo(datPath);



            if (bodyList != null && faceList != null)
            {
                // 立ち絵の名前を表示
                nameFramText = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue().CharaName;
                SetMessageWindowData();

                // If both lists have entries, they are passed to SetFacePanelImage unchanged.
                // Otherwise display paths are built from the file names, as StreamingAssets paths
                // without an extension. Both branches preload every image first.
                if (bodyList.Count != 0 && faceList.Count != 0)
                {

                    // BodyPathを追加
                    for (int i = 0; i < bodyFileNames.Count; i++)
                    {
                        // For example, root "chara/body" and file "a01" give
                        // "<streamingAssets>/chara/body/a01.png", used only for the existence
                        // check.
                        string bodyPath = Application.streamingAssetsPath + "/" + bodyRootPath + "/" + bodyFileNames[i] + ".png";
                        FileInfo bodyFile = new FileInfo(bodyPath);

                        // 対象画像が指定パスになかった場合に終了
                        if (!datFile.Exists && !bodyFile.Exists)
                        {
                            // An early return leaves earlier images preloaded but creates no panel
                            // parts, since SetFacePanelImage is never reached.
                            return;
                        }

                        loadSprites.StandCharFace(bodyRootPath, bodyFileNames[i]);
                    }

                    // FacePathを追加
                    for (int j = 0; j < faceFileNames.Count; j++)
                    {
                        string facePath = Application.streamingAssetsPath + "/" + faceRootPath + "/" + faceFileNames[j] + ".png";
                        FileInfo faceFile = new FileInfo(facePath);

                        // 対象画像が指定パスになかった場合に終了
                        if (!datFile.Exists && !faceFile.Exists)
                        {
                            return;
                        }

                        loadSprites.StandCharFace(faceRootPath, faceFileNames[j]);
                    }

                    SetFacePanelImage(bodyList, faceList);
                }
                else
                {
                    // ファイル名の作成
                    List<string> newBodyPath = new List<string>();
                    List<string> newFacePath = new List<string>();

                    // BodyPathを追加
                    for (int i = 0; i < bodyFileNames.Count; i++)
                    {
                        // The extension is added only for the existence check, so newBodyPath
                        // holds paths without ".png".
                        string bodyPath = Application.streamingAssetsPath + "/" + bodyRootPath + "/" + bodyFileNames[i];
                        FileInfo bodyFile = new FileInfo(bodyPath + ".png");

                        // 対象画像が指定パスになかった場合に終了
                        if (!datFile.Exists && !bodyFile.Exists)
                        {
                            return;
                        }

                        loadSprites.StandCharFace(bodyRootPath, bodyFileNames[i]);
                        newBodyPath.Add(bodyPath);
                    }

                    // FacePathを追加
                    for (int j = 0; j < faceFileNames.Count; j++)
                    {
                        string facePath = Application.streamingAssetsPath + "/" + faceRootPath + "/" + faceFileNames[j];
                        FileInfo faceFile = new FileInfo(facePath + ".png");

                        // 対象画像が指定パスになかった場合に終了
                        if (!datFile.Exists && !faceFile.Exists)
                        {
                            return;
                        }

                        loadSprites.StandCharFace(faceRootPath, faceFileNames[j]);
                        newFacePath.Add(facePath);
                    }
                    // After FacePanelRemove the lists are empty, not null, so control reaches this
                    // branch with empty file-name lists and SetFacePanelImage creates nothing.
                    SetFacePanelImage(newBodyPath, newFacePath);
                }


            }
        }

        /// <summary>FacePanelのデータを削除</summary>
        public void FacePanelRemove()
        {
            // Resets the parser's shared face-panel state, which SetLoadFacePanel reads;
            // afterwards the next load finds empty lists and names.
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyList.Clear();
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceList.Clear();

            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyRootPath = string.Empty;
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceRootPath = string.Empty;
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyFileName.Clear();
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceFileName.Clear();

            // Clearing the name means a later SetLoadFacePanel sets nameFramText to empty, which
            // hides the name frame.
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue().CharaName = string.Empty;
        }

        /// <summary>メッセージウインドウの透明度を変更</summary>
        public void SetMessageWindowOpacity(int alpha)
        {
            // Maps a 0–100 percentage to a 0–1 alpha, e.g. 50 gives 0.5f and 100 gives 1.0f. Only
            // the background image changes, and its RGB is reset to white.
            float alphaValue = (float)alpha * 0.01f;
            windowUI.messagewindowBg.ImageComponent.color = new Color(1f, 1f, 1f, alphaValue); //−＞透明度
        }

        /// <summary>
        /// 毎フレームにする処理
        /// ・MessageWindowButtonでマウスが離れたのを検知すると非表示にする
        ///   ※クロスフェード中は非表示にする処理が入る(表示しないとボタンの非表示処理で止まってしまう)
        /// </summary>
        private void Update()
        {
            // The name and the wait icon are refreshed before the lock and Open checks, so they
            // update even while the button is locked or the window is closed.
            SetMessageWindowData();

            // WaitIconのアクティブ状態を更新する
            WaitIconUpdate();

            // メッセージボタンを見つけられない場合
            if (messageWindowButton == null)
            {
                // Re-finds the button if the reference was lost; the lock check below dereferences
                // it.
                messageWindowButton = GameObject.Find("MessageWindowButton").GetComponent<MessageWindowButton>();
            }

            // コライダー設定
            if (colider == null)
            {
                SetColider();
            }

            // ボタンロック中は処理を止める
            if (messageWindowButton.isLock)
            {
                // While the button is locked, the button's visibility stays frozen and
                // mouseWaitFrame does not advance.
                return;
            }

            //メッセージウィンドウが非表示の時は
            //ボタンを表示させない
            if (dispValue != DispValue.Open)
            {
                if (messageWindowButton != null)
                {
                    messageWindowButton.SetActive(false);
                }
                return;
            }

            // メッセージスピードによる点滅アイコンの表示非表示
            if (windowUI.waitImage.ImageComponent.sprite != windowUI.waitIcon.sprite)
            {
                windowUI.waitImage.ImageComponent.sprite = windowUI.waitIcon.sprite.sprite;
            }

            // ポインタが重なっていない場合
            if (!isMouseOver)
            {
                // ウエイト時間をカウント
                mouseWaitFrame += 1;

                // 一定時間ｽｷｯﾌﾟｶｰｿﾙが離れていたら非表示にする
                if (mouseWaitFrame > 120)
                {

                    // メニューフレーム非表示
                    if (messageWindowButton != null)
                    {
                        messageWindowButton.SetActive(false);
                    }
                }
            }
            else
            {
                // While hovered, the button is shown every frame, including cases where
                // Colider_Enter skipped showing it because of the lock.
                messageWindowButton.SetActive(true);
            }
        }

        /// <summary>MessageWindowが表示中か</summary>
        private void WaitIconUpdate()
        {
            // Acts only while the window is flagged as shown; otherwise the wait image keeps
            // whatever state it had.
            if (StatusManager.isShowMessageWindow == true)
            {
                ////文字スピードが0の時は真
                if (StatusManager.messageTextMode == StatusManager.MESSAGE_TEXT_MODE.EMPTY)
                {
                    if (StatusManager.isMessageShowing == false)
                    {
                        // このフラグはMessageWindowControllerが保持しているよ
                        if (waitIconCoroutine == null && !windowUI.waitImage.IsActive())
                        {
                            windowUI.waitImage.SetActive(true);
                        }
                    }
                    else
                    {
                        windowUI.waitImage.SetActive(false);
                    }
                }
                else
                {
                    windowUI.waitImage.SetActive(false);
                }

            }
        }

        /// <summary>メッセージウインドウ表示の切り替え</summary>
        public void Show(DispValue dispValue, int fadeTime)
        {
            // fadeSecond is the duration given to the DoTween fade in either branch.
            float fadeSecond = Calculator.GetCalcMillisecond(fadeTime);

            // dispValue changes before the fade starts, so Update hides the button on the next
            // frame even while a fade-in or fade-out is still running.
            this.dispValue = dispValue;

            // 名前とフレームを非表示にしてから
            nameFramText = string.Empty;
            windowUI.nameText.text = string.Empty;
            windowUI.nameframe.SetActive(false);

            switch (dispValue)
            {
                case DispValue.Open:
                    // Before setup there is no canvasGroup: no tween starts and fadeTween keeps
                    // its old value, but dispValue and the name have already been changed.
                    if (canvasGroup == null)
                    {
                        break;
                    }
                    // 表示する場合
                    fadeTween = DoTweenOperator.Instance.FadeIn(canvasGroup, fadeSecond);
                    // Every call adds another GetMyTween subscription to the static event; each
                    // subscription returns whichever tween is current at that moment.
                    MessageTextController.TweenEvent += GetMyTween;
                    // ポインタが重なっていないフレームカウント初期化
                    mouseWaitFrame = 0;
                    break;
                default:

                    if (canvasGroup == null)
                    {
                        break;
                    }
                    // 非表示にする場合
                    SetFacePanel(false);
                    fadeTween = DoTweenOperator.Instance.FadeOut(canvasGroup, fadeSecond);
                    MessageTextController.TweenEvent += GetMyTween;
                    break;
            }
        }

        /// <summary>
        /// Handed to MessageTextController.TweenEvent so that code can reach the window's current
        /// fade tween.
        /// </summary>
        public Tween GetMyTween()
        {
            return fadeTween;
        }

        /// <summary>顔と体用のパスからパネルイメージのセット</summary>
        public void SetFacePanelImage(List<string> bodyImagePath, List<string> faceImagePath, string charaName = "")
        {
            // 全身画像を画面に表示
            int bodyNum = 1;
            // Children are numbered from 1: the first body path becomes "Part1" under BodyParts,
            // the second "Part2", and face numbering restarts at 1 under FaceParts.
            foreach (string body in bodyImagePath)
            {
                CreateBodyPanel(body, bodyNum);
                bodyNum += 1;
            }
            // 顔の画像を画面に表示
            int faceNum = 1;
            foreach (string face in faceImagePath)
            {
                CreateFacePanel(face, faceNum);
                faceNum += 1;
            }
        }

        /// <summary>全身のパスから全身表示</summary>
        private void CreateBodyPanel(string fileName, int num)
        {
            // 立ち絵の全身を最初に表示
            // パーツパスより生成した画像を各画像コントローラーの下に配置
            ImageController baseImageController = UIManager.Create<ImageController>(windowUI.bodyParts, "Part" + num);
            baseImageController.SetupComponent(fileName);
            if (baseImageController.isSprite)
            {
                baseImageController.SetActive(true);
            }
        }

        /// <summary>顔のパスから顔表示</summary>
        private void CreateFacePanel(string fileName, int num)
        {
            // パーツパスより生成した画像を各画像コントローラーの下に配置
            ImageController baseImageController = UIManager.Create<ImageController>(windowUI.faceParts, "Part" + num);
            baseImageController.SetupComponent(fileName);
            if (baseImageController.isSprite)
            {
                baseImageController.SetActive(true);
            }
        }

        /// <summary>顔の有効と無効</summary>
        public void SetFacePanel(bool isDisp)
        {
            // 立ち絵を消す場合
            if (!isDisp)
            {
                // Found by path each time rather than through windowUI. GetComponentsInChildren
                // without includeInactive returns only components on active objects.
                ImageController[] bodyParts = transform.Find("CharacterIcon/BodyParts").GetComponentsInChildren<ImageController>();
                ImageController[] faceParts = transform.Find("CharacterIcon/FaceParts").GetComponentsInChildren<ImageController>();
                if (bodyParts.Length != 0)
                {
                    for (int i = 0; i < bodyParts.Length; i++)
                    {
                        // Destroy takes effect at the end of the frame, so the parts can still be
                        // found by other code during the rest of this frame.
                        Destroy(bodyParts[i].gameObject);
                    }
                }
                if (faceParts.Length != 0)
                {
                    for (int i = 0; i < faceParts.Length; i++)
                    {
                        Destroy(faceParts[i].gameObject);
                    }
                }
            }
        }
        /// <summary>メッセージウィンドウを非表示状態にする</summary>
        public void CloseMessageWindow()
        {
            // Hides by deactivating objects rather than by alpha; dispValue and canvasGroup are
            // left as they are. WaitIconUpdate reads the StatusManager flag.
            StatusManager.isShowMessageWindow = false;
            if (UIObject == null)
            {
                // Re-found lazily so the call works before setup or after OnDestroy has nulled the
                // reference.
                UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            }
            UIObject.SetActive(false);
            // The collider parent is hidden as well, so no Enter/Exit events arrive while the
            // window is closed.
            GameObject.Find("MessageWindowObject").transform.Find("Colider").gameObject.SetActive(false);
        }

        /// <summary>メッセージウィンドウを表示状態にする</summary>
        public void OpenMessageWindow()
        {
            StatusManager.isShowMessageWindow = true;
            if (UIObject == null)
            {
                UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            }
            UIObject.SetActive(true);
            // Marking the pointer as over means the next Update shows the button and does not
            // count frames until a Colider_Exit arrives.
            isMouseOver = true;
            GameObject.Find("MessageWindowObject").transform.Find("Colider").gameObject.SetActive(true);
        }


        /// <summary>メッセージウィンドウの状態を返す</summary>
        public DispValue GetMessageWindowState()
        {
            if (UIObject == null)
            {
                UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            }

            // Based only on whether UIObject is active, not on dispValue or alpha, so a window
            // hidden by CloseAlphaMessageWindow still reports Open.
            if (UIObject.activeSelf)
            {
                return DispValue.Open;
            }
            else
            {
                return DispValue.Close;
            }

        }

        /// <summary>カーソルが範囲内に来た</summary>
        private void Colider_Enter()
        {
            // The lock only stops the button from being shown; the hover flag and frame counter
            // are updated either way.
            if (!messageWindowButton.isLock)
            {
                messageWindowButton.gameObject.SetActive(true);
            }
            isMouseOver = true;
            mouseWaitFrame = 0;
        }

        /// <summary>カーソルが範囲外に出た</summary>
        private void Colider_Exit()
        {
            // Only clears the flag; counting toward the 120-frame hide starts on the next Update.
            isMouseOver = false;
        }

        /// <summary>透明度でメッセージウィンドウを表示</summary>
        public void OpenAlphaMessageWindow()
        {
            // Switches state and alpha at once with no tween, unlike Show, and shows the button
            // immediately.
            dispValue = DispValue.Open;
            messageWindowButton.SetActive(true);
            canvasGroup.alpha = 1;
        }

        /// <summary>透明度でメッセージウィンドウを非表示</summary>
        public void CloseAlphaMessageWindow()
        {
            dispValue = DispValue.Close;
            // メニューフレーム非表示
            messageWindowButton.SetActive(false);
            // Needs messageWindowButton and canvasGroup to be set, which is why SetupComponent
            // calls this last.
            canvasGroup.alpha = 0f;
        }

        /// <summary>ウインドウフレームの変更</summary>
        public void SetWindowFlame()
        {
        }
    }
}
