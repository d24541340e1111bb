/*
 * Builds and runs the help screen. Start registers the help sprites with the resource manager.
 * Initialize, which needs the ResourceManager and HelpSceneController objects to exist in the
 * scene, lays out the background, explanation images and info images from database rows. It also
 * wires the back button and a radio group of up to twenty help topics, then shows the info image
 * for the toggle that starts active. Toggle clicks go through ButtonClick, which hides the visible
 * info image, frees its high-priority sprite and loads the chosen one. Both methods use fullPath
 * and reset it to the folder name after each load, so each of them recomputes it first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using CaltaDex.AdvSystem;
using System.Linq;
using System;


namespace CaltaDex.UI
{
    /// @cond  非表示化

    /// <summary>
    /// ヘルプUI処理クラス
    /// </summary>
    public class HelpController : UIBaseObjectController
    {
        #region フィールド

        /// <summary>
        /// ヘルプボタンリスト
        /// </summary>
        string[] helpButton = new string[]
        {
            "help_btn_menu1", 
            "help_btn_menu2",
            "help_btn_menu3",
            "help_btn_menu4",
            "help_btn_menu5",
            "help_btn_menu6",
            "help_btn_menu7",
            "help_btn_menu8",
            "help_btn_menu9",
            "help_btn_menu10",
            "help_btn_menu11",
            "help_btn_menu12",
            "help_btn_menu13",
            "help_btn_menu14",
            "help_btn_menu15",
            "help_btn_menu16",
            "help_btn_menu17",
            "help_btn_menu18",
            "help_btn_menu19",
            "help_btn_menu20"
        };
        
        /// <summary>
        /// 画像オブジェクトリスト
        /// </summary>
        List<ImageController> imageList;
        
        /// <summary>
        /// 情報画像リスト
        /// </summary>
        List<ImageController> infoImageList;

        /// <summary>
        /// 情報画像リストの辞書
        /// </summary>
        Dictionary<string, ImageController> infoImageDictionary;
        
        /// <summary>
        /// ラジオボタンコントローラー
        /// </summary>
        RadioButtonController radioButton;

        /// <summary>
        /// 画像のフルパスを格納する変数
        /// </summary>
        string fullPath;

        /// <summary>
        /// 画像のフォルダ名
        /// </summary>
        const string LastDirectoryName = "help/";

        /// <summary>
        /// ヘルプの画像のフォルダへのパス
        /// </summary>
        const string HelpPath = "/uigis/sys/help/";

        /// <summary>
        /// リソースマネージャー
        /// </summary>
        private ResourceManager mgr;

        /// <summary>
        /// ボタンクリッククラスイベント
        /// </summary>
        static UnityAction clickActionFirst, clickActionSecond;
        
        #endregion

        #region 公開メソッド

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <remarks>
        /// 最初の一回のみ実行される。シーン切り替え
        /// </remarks>
        protected override void Start()
        {           
            // Start only registers the help scene sprites and does not call Initialize, so layout
            // happens only when a caller invokes Initialize.
            LoadSprites loadObj = new LoadSprites();

            // スプライトをすべてリソースマネージャに登録
            loadObj.HelpSceneSprites();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // リソースマネージャのスプライト修正
            mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            mgr.SetupPackInfoData();

            // ヘルプ画面再生中フラグ
            StatusManager.isShowHelp = true;

            // uigis.binが使える状態かどうか            
            if (!mgr.CheckUigisSpriteBinFile())
            {
                // Without a usable uigis.bin, images are read as loose PNG files, so the prefix is
                // an absolute path under StreamingAssets followed by /uigis/sys/help/.
                fullPath = Application.streamingAssetsPath + HelpPath;
            }
            else
            {
                // With the bin available, the bare HelpPath is kept, because it is both the key
                // into spriteDataDic and the prefix matched inside the bin's file names.
                fullPath = HelpPath;
            }

            GameObject rootObj = GameObject.Find("HelpSceneController");

            // Gameobject検索
            Transform imageObject = rootObj.transform.Find("ImageObject");

            // The list is recreated on each call, so calling Initialize again replaces the
            // previous references instead of appending to them.
            imageList = new List<ImageController>();

            // BG画像
            ImageController bg = imageObject.Find("BackGround").GetComponent<ImageController>();
            System.DBUtility.GetInstance().UISetupFromDB(bg, LastDirectoryName, "help_area_bg");


            // ヘルプ説明画像リストの作成
            var images = imageObject.GetComponentsInChildren<ImageController>();
            // The child ImageController count is only an upper bound, since it also counts
            // BackGround. The loop looks for HelpImage1, HelpImage2 and so on, and stops at the
            // first missing number: with HelpImage1 and HelpImage3 present, only HelpImage1 is
            // kept.
            for (int i = 0; i < images.Length; i++)
            {
                int no = i + 1;
                var image = FindChild(imageObject.gameObject, "HelpImage" + no);

                if (image == null)
                {
                    break;
                }
                imageList.Add(image.GetComponent<ImageController>());
            }

            for (int i = 0; i < imageList.Count; i++)
            {
                int no = i + 1;
                // Explanation image N is configured from the database row help_imageN in the help/
                // folder.
                System.DBUtility.GetInstance().UISetupFromDB(imageList[i], LastDirectoryName, "help_image" + no);                
            }

            // ヘルプ画像リストの作成
            Transform infoImageObject = rootObj.transform.Find("InfoImageObject");

            infoImageList = new List<ImageController>();
            infoImageDictionary = new Dictionary<string, ImageController>();
            var infoImages = infoImageObject.GetComponentsInChildren<ImageController>();

            // This uses the same numbered search as above, so list position i holds
            // InfoImage(i+1). The toggle index relies on that mapping later.
            for (int i = 0; i < infoImages.Length; i++)
            {
                int no = i + 1;
                var image = FindChild(infoImageObject.gameObject, "InfoImage" + no);

                if (image == null)
                {
                    break;
                }
                infoImageList.Add(image.GetComponent<ImageController>());
            }

            // 画像を設定
            for (int i = 0; i < infoImageList.Count; i++)
            {
                int no = i + 1;
                // All info images start hidden; only the one for the active toggle is shown
                // further down.
                infoImageList[i].SetActive(false);

                // Keys run help_info_image1 to help_info_imageN, the names ButtonClick reads from
                // a button row's uigishelptext. Numbering from i keeps the keys distinct, so Add
                // does not meet a duplicate.
                infoImageDictionary.Add("help_info_image" + no, infoImageList[i]);
            }

            //// ボタン
            Transform buttonObject = rootObj.transform.Find("ButtonObject");

            //// 戻るボタンを作成
            ButtonController backButton = buttonObject.Find("BackButton").GetComponent<ButtonController>();

            System.DBUtility.GetInstance().UISetupFromDB(backButton, LastDirectoryName, "help_btn_back");

            //// ボタンが選択された時の処理
            backButton.onEnter.AddListener(delegate
            {
                NormalButtonSelect("help_btn_back");
            });

            //// ボタンが押されたときの処理
            backButton.onUp.AddListener(delegate
            {
                // Called without an index, ButtonClick only clears isShowHelp and plays the click
                // sound, then returns.
                ButtonClick("help_btn_back");
            });

            // 戻るボタン処理
            backButton.onUp.AddListener(delegate
            {              
                // UnityEvent runs listeners in the order they were added, so the click sound
                // starts before the scene goes back with a black fade.
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Black);                
            });

            // ゲーム表示中でない
            if (!StatusManager.isGameDisplay)
            {
                // The flag is read once, when Initialize runs. If no game was displayed then,
                // leaving help also re-enables the adventure scene's message window UI, and does
                // nothing if that scene object is not found.
                backButton.onUp.AddListener(delegate
                {                    
                    GameObject advScene = GameObject.Find("AdventureSceneController");

                    if (advScene == null)
                        return;

                    Transform msgObj = advScene.transform.Find("MessageWindowObject").Find("UIObject");
                    msgObj.gameObject.SetActive(true);
                });
            }
            radioButton = buttonObject.Find("SelectHelpButton").GetComponent<RadioButtonController>();

            // This configures the radio group from the twenty helpButton rows. The loop below
            // indexes ToggleButtonList with the same i, so the list needs at least
            // helpButton.Length entries.
            System.DBUtility.GetInstance().UISetupFromDB(radioButton, LastDirectoryName, helpButton);

            //=================
            
            // ラジオボタンの初期化
            // アクティブなラジオボタンのトグルリストのインデックスを取得して処理を行う
            radioButton.SetActive(true);
            for (int i = 0; i < helpButton.Length; i++)
            {
                // Inactive toggles get no listeners, so they neither play sounds nor switch
                // images.
                if (!radioButton.ToggleButtonList[i].IsActive())
                {
                    continue;
                }

                // トグルリスト要素選択
                string taskName = helpButton[i];
                // Copies of the name and index are captured because a closure over i would see the
                // loop's final value when the button is pressed later.
                int num = i;

                // ボタンが選択された時の処理
                radioButton.ToggleButtonList[i].onEnter.AddListener(delegate
                {
                    NormalButtonSelect(taskName);
                });

                // ボタンが押されたときの処理
                radioButton.ToggleButtonList[i].onUp.AddListener(delegate
                {
                    ButtonClick(taskName, num);
                });
            }

            // 初期状態のアクティブなトグルのインデックス取得
            int idx = radioButton.GetActiveToggleIndex();

            // Toggle index i maps to infoImageList[i]. For example, active toggle 0 shows
            // InfoImage1 and loads help_info_image1.
            infoImageList[idx].SetActive(true);

            int no1 = idx + 1;

            // スプライトローダー：ヘルプボタンのUIGIS名で画像を取得
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dataSourse = dataBaseHolder.GetUigis("help_info_image" + no1);
            if (!mgr.CheckUigisSpriteBinFile())
            {
                // The image loads at high priority, the same priority ButtonClick frees with
                // SpriteRemoveSetPriority when switching topics.
                mgr.Load(fullPath + dataSourse.uigismodulename + ".png", (int)LoadSprites.Priority.High);
            }
            else
            { 
                var path = fullPath + dataSourse.uigismodulename + ".png";
                // This sets up the bin's entries under the HelpPath key. The entry whose fileName
                // contains the built path is then picked and loaded as a sprite.
                mgr.SetupSpriteData("uigis.bin", HelpPath, path);

                // .binファイルからスプライトを取得して、表示する
                var data = mgr.spriteDataDic[HelpPath].ToList().Find(x => x.fileName.Contains(path));

                mgr.LoadBinSprite(data.fileName, data.fileData, (int)LoadSprites.Priority.High);
            }


            // fullPath is overwritten with the folder name for UISetupFromDB, which is why
            // ButtonClick recomputes it before loading again.
            fullPath = LastDirectoryName;
            System.DBUtility.GetInstance().UISetupFromDB(infoImageList[idx], fullPath, "help_info_image" + no1);
        }

        /// <summary>
        /// 削除処理
        /// </summary>
        protected override void OnDestroy()
        {
            // クリック許可設定
            StatusManager.isCanNotClick = false;

            // Destroying the help screen sets both StatusManager flags to false, whatever they
            // were while help was open.
            StatusManager.isNotAdvSceneBack = false;
        }

        /// <summary>
        /// ヘルプシーンアップデート処理
        /// </summary>
        public void UpdateScene()
        {
        }
        #endregion

        #region 各種ボタンの操作
        /// <summary>
        /// ボタンが選択されたときの処理
        /// </summary>
        /// <remarks>
        /// ボタンが上からホバーされたときにマウスカーソルUIGISからボタン選択音を設定し、
        /// ボタン選択音を鳴らすメソッド
        /// </remarks>
        /// <param name="buttonUigisStr">ボタンUIGISの文字列</param>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string sceneStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dataSourse = dataBaseHolder.GetUigis(sceneStr);

            // The row's cursor sound is placed in system SE slot 0 and that slot is played; the
            // click sound in ButtonClick uses the same slot.
            AudioManager.Instance.TestSysSeSetUp(dataSourse.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタンが押されたときの処理(シーン切り替えボタン)
        /// </summary>
        /// <remarks>
        /// ボタンが押されたときのボタン決定音の設定とボタン決定音を鳴らすメソッド
        /// </remarks>
        /// <param name="buttonUigisStr">ボタンUIGISの文字列</param>
        public void ButtonClick(string buttonUigisStr, int nextNum = -1)
        {
            // ヘルプ画面再生中フラグ
            StatusManager.isShowHelp = false;

            // uigis.binが使える状態かどうか            
            if (! mgr.CheckUigisSpriteBinFile())
            {
                // fullPath is recomputed here because the previous load left it set to help/.
                fullPath = Application.streamingAssetsPath + HelpPath;
            }
            else
            {
                fullPath = HelpPath;
            }

            string sceneStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dataSourse = dataBaseHolder.GetUigis(sceneStr);
            
            AudioManager.Instance.TestSysSeSetUp(dataSourse.uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE(0);

            // -1 is the default the back button uses: only the sound plays and no image switch
            // happens.
            if (nextNum == -1)
            {
                return;
            }



            // 表示中の説明画像を消して、ボタンで指定された画像を表示する

            for (int i = 0; i < infoImageList.Count; i++)
            {
                if (!infoImageList[i].IsActive())
                {
                    continue;
                }
                infoImageList[i].SetActive(false);

                // This frees the high-priority sprite of the image being hidden before the next
                // one loads at that priority. The break stops after the first visible image, since
                // this class shows one at a time.
                mgr.SpriteRemoveSetPriority((int)LoadSprites.Priority.High);
                break;
            }

            // The button row's uigishelptext names the dictionary key of the image to show, e.g.
            // help_info_image3; a key not in the dictionary throws KeyNotFoundException.
            infoImageDictionary[dataSourse.uigishelptext].SetActive(true);

            // 表示する説明画像のUIGIS
            UiDataSourse uigis = dataBaseHolder.GetUigis(dataSourse.uigishelptext);

            // ヘルプ説明画像
            int no1 = nextNum + 1;

            // スプライトローダー：ヘルプボタンのUIGIS名で画像を取得
            if (!mgr.CheckUigisSpriteBinFile())
            {
                mgr.Load(fullPath + uigis.uigismodulename + ".png", (int)LoadSprites.Priority.High);
            }
            else
            {
                var path = fullPath + uigis.uigismodulename + ".png";
                mgr.SetupSpriteData("uigis.bin", HelpPath, path);

                // .binファイルからスプライトを取得して、表示する
                var data = mgr.spriteDataDic[HelpPath].ToList().Find(x => x.fileName.Contains(path));

                mgr.LoadBinSprite(data.fileName, data.fileData, (int)LoadSprites.Priority.High);
            }
            fullPath = LastDirectoryName;
            // This configures infoImageList[nextNum], which is help_info_image(nextNum+1): num 2
            // gives help_info_image3. The shown and configured images match only when the row's
            // uigishelptext names that same image.
            System.DBUtility.GetInstance().UISetupFromDB(infoImageList[nextNum], fullPath, "help_info_image" + no1);
        }        
        #endregion
    }
    /// @endcond
}
