/*
 * Drives one save/load slot panel. Initialize finds the child components by name, sets them up
 * from UI database entries, adds the sound and relay listeners, starts the looping new-icon tweens
 * and then applies the given status. SetSaveDataParam decrypts the slot file chosen by type and
 * id, then fills or clears the message, thumbnail and date, and reapplies the current status.
 * SetFilePanelStatus stores the status and calls UpdateFilePanel. UpdateFilePanel shows the fore
 * panel by whether the file exists, then shows, hides, enables or disables the delete, change and
 * lock buttons for that status. While the status is Change, Update pulses the fade overlay's
 * alpha, and every button press is raised again as a public UnityEvent for the owner.
 */
using CaltaDex.System;
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    // ファイルパネル制御のメインコード.
    public class FilePanelController : UIBaseObjectController
    {
        public struct TextData
        {
            public string text;
            public TextData(string text)
            {
                this.text = text;
            }
        }
        public enum FilePanelMode
        {
            Save,
            Load
        }

        /// <summary>
        /// Normal enables the delete, change and lock buttons, Lock hides change and delete, and
        /// Change disables the buttons and lets Update pulse the fade overlay.
        /// </summary>
        public enum FilePanelStatus
        {
            Normal,
            Lock,
            Change,
        }

        /// <summary>
        /// The values are separate bits, but every check in this class compares with ==, so only a
        /// single value ever matches a branch.
        /// </summary>
        [Flags]
        public enum FilePanelType
        {
            NormalSave = 1,
            QuickSave = 2,
            AutoSave = 4,
        }

        private ButtonController panelButton;
        private GameObject forePanel;
        private ImageController thumbnailImage;
        private ImageController fadePanel;

        private ImageController newIcon;
        private ImageController animNewIcon;
        /// <summary>
        /// Set only by ShowNewIcon and HideNewIcon, and FilePanelViewController searches its panels
        /// by this flag.
        /// </summary>
        public bool showNewIconFlag = false;

        private TextMeshProUGUI messageText;
        private TextMeshProUGUI dateText;

        private RepeatButtonController dataDeleteButton;

        private RepeatButtonController dataChangeButton;

        private ToggleButtonController dataLockButton;

        /// <summary>
        /// These events forward presses, cursor enter and cursor exit from the plate and its three
        /// small buttons, and the lock press also flips the status inside this class.
        /// </summary>
        public UnityEvent onPanelClick = new UnityEvent();

        public UnityEvent onPanelCursor = new UnityEvent();

        public UnityEvent onPanelExit = new UnityEvent();

        public UnityEvent onChangeClick = new UnityEvent();

        public UnityEvent onDeleteClick = new UnityEvent();

        public UnityEvent onLockClick = new UnityEvent();

        /// <summary>
        /// Set by SetSaveDataParam after it reads the slot, so later calls return at once, and
        /// SaveToData clears it to force a fresh read.
        /// </summary>
        private bool isLoad;

        /// <summary>
        /// Holds the most recent SetAlpha tween on the fade overlay, so UpdateFilePanel can finish
        /// it when the status returns to Normal.
        /// </summary>
        private Tweener alphaResult;

        /// <summary>
        /// Folder prefix passed to UISetupFromDB for this panel's image entries.
        /// </summary>
        private const string LastDirectoryName = "file/";

        /// <summary>
        /// fadeIn and fadeOut record the current direction of the Change-mode pulse, nowFade stops
        /// a new tween from starting until alpha crosses a threshold, and first removes the delay
        /// from the very first fade-in. None of these are reset when the status changes.
        /// </summary>
        private bool fadeIn;
        private bool fadeOut;
        private bool nowFade;
        private bool first = true;

        /// <summary>
        /// Global slot number, built into every save file name this panel reads, checks or deletes.
        /// </summary>
        public int id
        {
            get;
            private set;
        }

        /// <summary>
        /// Last write time of the slot file, or DateTime(0), the minimum value, when the slot has
        /// no data.
        /// </summary>
        public DateTime dateTime
        {
            get;
            private set;
        }

        public FilePanelType filePanelType
        {
            get;
            private set;
        }

        /// <summary>
        /// Setting this directly does not refresh the view, so use SetFilePanelStatus to have
        /// UpdateFilePanel run.
        /// </summary>
        public FilePanelStatus filePanelStatus
        {
            get;
            set;
        }

        public ToggleButtonController DataLock
        {
            get
            {
                return dataLockButton;
            }
        }

        /// <summary>
        /// Drops this panel's references to its child components and to the stored tween.
        /// </summary>
        protected override void OnDestroy()
        {
            this.panelButton = null;
            this.forePanel = null;
            this.thumbnailImage = null;
            this.fadePanel = null;
            this.newIcon = null;
            this.animNewIcon = null;
            this.messageText = null;
            this.dateText = null;
            this.dataDeleteButton = null;
            this.dataChangeButton = null;
            this.dataLockButton = null;
            this.alphaResult = null;
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="panelIndex"></param>
        public void Initialize(int panelIndex, FilePanelType panelType, FilePanelStatus panelStatus)
        {
            //パネルのインデックスを格納.
            this.id = panelIndex;
            //パネルの表示タイプを格納.
            this.filePanelType = panelType;

            //セーブファイルの情報を参照して、パネルの初期化を行います.

            //トリガーを管理するボタンコンポーネントを参照しておく.
            this.panelButton = FindChild(this.gameObject, "BackGround").GetComponent<ButtonController>();
            //ボタンイベントにイベントを入れていく.
            DBUtility.GetInstance().UISetupFromDB(this.panelButton, LastDirectoryName, "sl_btn_saveplate");
            // These sound listeners are added before the relay listeners, so on enter or release
            // the cursor or click sound is set up and played before onPanelCursor or onPanelClick
            // is raised.
            panelButton.onEnter.AddListener(() => { ButtonSelect("sl_btn_saveplate"); });
            panelButton.onUp.AddListener(() => { ButtonClick("sl_btn_saveplate"); });
            //追加ポイント・カーソルが来たときの動作.
            this.panelButton.onEnter.AddListener(this.PanelButton_OnCursor);
            //追加ポイント・カーソルが離れたときの動作.
            this.panelButton.onExit.AddListener(this.PanelButton_ExitCursor);
            //追加ポイント・ボタンが押されたときの動作.
            this.panelButton.onUp.AddListener(this.PanelButton_Click);

            //スクリーンショット画像を変更するためのコンポーネントを参照しておく.
            this.forePanel = base.transform.Find("ForePanel").gameObject;
            // The thumbnail takes its size and position from the "sl_area_thumbnail" entry, and
            // OnPanelData uses the same entry's size when it assigns the saved image.
            this.thumbnailImage = FindChild(this.forePanel, "ScreenShot").GetComponent<ImageController>();
            UiDataSourse dat = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_area_thumbnail");
            this.thumbnailImage.SetSize(dat.uigisareawidth, dat.uigisareaheight);
            this.thumbnailImage.SetPosition(dat.uigisinitialX, dat.uigisinitialY);

            //通知のテキストコンポーネント参照.
            this.messageText = FindChild(this.forePanel, "MessageText").GetComponent<TextMeshProUGUI>();
            DBUtility.GetInstance().UISetupFromDB(this.messageText, "sl_area_savetext");
            //通知のテキストコンポーネント参照.
            this.dateText = FindChild(this.forePanel, "DateText").GetComponent<TextMeshProUGUI>();
            // Cleared so the slot shows no date until OnPanelData sets one from the file time.
            this.dateText.text = string.Empty;
            DBUtility.GetInstance().UISetupFromDB(this.dateText, "sl_area_savedate");

            //新データ追加アイコンの参照.
            this.newIcon = FindChild(this.forePanel, "NewIcon").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(this.newIcon, LastDirectoryName, "sl_tip_new");

            // The animated icon uses the same sprite as newIcon and loops forever on its own
            // (loops -1), scaling to 1.4 by 1.3 over 1 second.
            this.animNewIcon = FindChild(this.forePanel, "AnimNewIcon").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(this.animNewIcon, LastDirectoryName, "sl_tip_new");

            // ポインタのゆらゆらアニメーション.
            animNewIcon.GetComponent<RectTransform>().DOScale(new Vector3(1.4f, 1.3f), 1).SetLoops(-1);
            // Fades the animated copy to alpha 0 over 1.5 seconds, looping forever, so the scale
            // and fade cycles run on separate timers.
            SetAlphaLoop(animNewIcon, 0.0f, 1.5f, -1);

            //フェードパネルの参照.
            this.fadePanel = FindChild(this.forePanel, "FadePanel").GetComponent<ImageController>();
            // The overlay copies the plate's image, position and sizeDelta so it covers the plate
            // exactly.
            this.fadePanel.SetupComponent("sl_btn_saveplate");
            this.fadePanel.SetPosition(panelButton.GetPosition());
            this.fadePanel.GetComponent<RectTransform>().sizeDelta = panelButton.GetComponent<RectTransform>().sizeDelta;

            //データを削除するボタンを参照しておく.
            this.dataDeleteButton = FindChild(this.forePanel, "DeleteIcon").GetComponent<RepeatButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.dataDeleteButton, LastDirectoryName, "sl_btn_trush");
            // Each small button reacts on release (onUp) and forwards the press through its own
            // public event.
            this.dataDeleteButton.onUp.AddListener(this.DeleteButton_Click);

            //データを入れ替えするボタンを参照しておく.
            this.dataChangeButton = FindChild(this.forePanel, "DataChangeIcon").GetComponent<RepeatButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.dataChangeButton, LastDirectoryName, "sl_btn_move");
            this.dataChangeButton.onUp.AddListener(this.ChangeButton_Click);

            //データをロックするボタンを参照しておく.
            this.dataLockButton = FindChild(this.forePanel, "DataLockIcon").GetComponent<ToggleButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.dataLockButton, LastDirectoryName, "sl_btn_lock");
            this.dataLockButton.onUp.AddListener(this.LockButton_Click);

            // Starts a 1-second fade of the overlay to alpha 0, and if the status below is Normal,
            // UpdateFilePanel completes this tween at once.
            alphaResult = SetAlpha(fadePanel, 0.0f, 1.0f);

            //ロックパネルならば状態を変更しておく.
            if (panelStatus == FilePanelStatus.Lock)
            {
                // The toggle is checked before the status is applied so that a locked slot shows
                // its lock.
                this.dataLockButton.ToggleComponent.isOn = true;
            }
            // UpdateFilePanel runs here and checks the disk, so the fore panel's visibility is set
            // before any save data has been read.
            this.SetFilePanelStatus(panelStatus);
        }

        /// <summary>
        /// メッセージテキストを変更.
        /// </summary>
        /// <param name="message"></param>
        public void SetMessageText(string message)
        {
            this.messageText.text = message;
        }

        /// <summary>
        /// データがある場合の処理.
        /// </summary>
        private void OnPanelData(PackSaveData data)
        {
            // Story saves show the current text line. Other saves show the month name, the week
            // and "週目". For example, week 2 of a month named X gives "X 2週目", and a dungeon save
            // adds the floor's name after a "<br>" line break.
            if (data.saveListManager.loadSceneType == BattleSceneManager.BATTLE_SCENE_TYPE.STORY)
            {
                this.messageText.text = data.CommandMgr.TextCurrentValue.GetTextCurrentValue().SendMessage;
            }
            else
            {
                int month = data.saveListManager.guildStatusSaveList.s_guildNowDate.gildNowMonth;
                int week = data.saveListManager.guildStatusSaveList.s_guildNowDate.gildNowWeek;

                GuildMaster.Month m = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetMonth(month);
                string message = m.showname_jp + " " + week.ToString() + "週目";

                if (data.saveListManager.loadSceneType == BattleSceneManager.BATTLE_SCENE_TYPE.DUNGEON)
                {
                    int floor = data.saveListManager.dungeonSaveList.s_unitPosition.dungeonFloorId;
                    GuildMaster.Dungeon dun = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetDungeon(floor);
                    message = message + "<br>" + dun.showname;
                }
                this.messageText.text = message;
            }

            //スクリーンショット画像を変更するためのコンポーネントを参照しておく//定数より参照
            UiDataSourse dat = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("sl_area_thumbnail");

            this.thumbnailImage.SetActive(true);
            // Shows the saved thumbnail at the width and height from the same "sl_area_thumbnail"
            // entry used in Initialize.
            this.thumbnailImage.SetupComponent(data.SavePanelThumbnail, dat.uigisareawidth, dat.uigisareaheight);


            // The date is the file's last write time, not a value stored in the save, and AutoSave
            // panels get no date here.
            if (this.filePanelType == FilePanelType.NormalSave)
            {
                // This is the same path that IsExistSaveData checks and DeleteSaveData removes.
                this.dateTime = global::System.IO.File.GetLastWriteTime(SaveUtility.SaveDataPath + SaveUtility.RenameSaveFileName("Save", this.id.ToString()));
                this.dateText.text = this.dateTime.ToString();
            }
            else if (this.filePanelType == FilePanelType.QuickSave)
            {
                this.dateTime = global::System.IO.File.GetLastWriteTime(SaveUtility.SaveDataPath + SaveUtility.RenameSaveFileName("QuickSave", this.id.ToString()));
                this.dateText.text = this.dateTime.ToString();
            }
        }
        /// <summary>
        /// データがない場合の処理.
        /// </summary>
        private void NoPanelData()
        {
            this.messageText.text = string.Empty;
            this.thumbnailImage.SetActive(false);
            // Also hides the thumbnail and empties both texts, so nothing from an earlier read is
            // left on the panel.
            this.dateTime = new DateTime(0);
            this.dateText.text = string.Empty;
        }

        /// <summary>
        /// セーブデータをパネルにセットアップする.
        /// </summary>
        public void SetSaveDataParam(int panelid, FilePanelType paneltype)
        {
            // Once a panel is loaded it does not read or decrypt the file again until isLoad is
            // cleared.
            if (this.isLoad)
                return;

            PackSaveData data = null;
            string filename = string.Empty;
            // The file name prefix depends on the type, and a value matching no case leaves
            // filename empty.
            switch (paneltype)
            {
                case FilePanelType.NormalSave:
                    filename = SaveUtility.RenameSaveFileName("Save", panelid.ToString());
                    break;
                case FilePanelType.AutoSave:
                    filename = SaveUtility.RenameSaveFileName("AutoSave", panelid.ToString());
                    break;
                case FilePanelType.QuickSave:
                    filename = SaveUtility.RenameSaveFileName("QuickSave", panelid.ToString());
                    break;
            }

            DataEncrypt encrypt = new DataEncrypt();
            // The panel is filled only when ReadAndDecript returns true with data, and any other
            // result clears it.
            if (encrypt.ReadAndDecript(filename, out data) == true)
            {

                //セーブデータがある場合だけデータを反映させる.
                this.OnPanelData(data);
            }
            else
            {
                //セーブデータがないことを通知する.
                this.NoPanelData();
            }

            // Set even when no data was found, so an empty slot is not read again either.
            this.isLoad = true;
            // Reapplying the status makes UpdateFilePanel match the fore panel and buttons to the
            // file now on disk.
            this.SetFilePanelStatus(this.filePanelStatus);
        }

        /// <summary>
        /// Checks or clears the toggle and sets Lock or Normal, but does not change the plate's
        /// raycastTarget as ForcePanelLock and LockButton_Click do.
        /// </summary>
        public void SetDataLockParam(bool isLock)
        {
            FilePanelStatus status;
            if (isLock)
            {
                status = FilePanelStatus.Lock;
                this.dataLockButton.ToggleComponent.isOn = true;
            }
            else
            {
                status = FilePanelStatus.Normal;
                this.dataLockButton.ToggleComponent.isOn = false;
            }

            this.SetFilePanelStatus(status);
        }

        /// <summary>
        /// Hides both icons and clears the flag together, so GetShowNewIconPanelValue no longer
        /// finds this panel.
        /// </summary>
        public void HideNewIcon()
        {
            this.newIcon.gameObject.SetActive(false);
            this.animNewIcon.gameObject.SetActive(false);
            this.showNewIconFlag = false;
        }

        public void ShowNewIcon()
        {
            this.newIcon.gameObject.SetActive(true);
            this.animNewIcon.gameObject.SetActive(true);
            this.showNewIconFlag = true;
        }

        /// <summary>
        /// パネルの表示をきりかえる.
        /// </summary>
        /// <param name="isActive"></param>
        public void SetActiveForePanel(bool isActive)
        {
            this.forePanel.SetActive(isActive);
        }

        /// <summary>
        /// クイックロード・オートロード入力用.
        /// </summary>
        /// <param name="isEnableButton"></param>
        public void UpdateFileSwapMode(bool isEnableButton)
        {
            // In Normal the three small buttons are enabled or disabled and delete and lock also
            // stop or start taking taps, while the change button's raycastTarget is left alone.
            if (filePanelStatus == FilePanelStatus.Normal)
            {
                // 各種ボタンを使えなくする.
                this.dataDeleteButton.SetInteractive(isEnableButton);
                this.dataChangeButton.SetInteractive(isEnableButton);
                this.dataLockButton.SetInteractive(isEnableButton);

                //タップも利かなくする.
                this.dataDeleteButton.GetComponent<Image>().raycastTarget = isEnableButton;
                // Also sets the Toggle graphic's raycastTarget, so the lock control ignores taps
                // on it when disabled.
                this.dataLockButton.ToggleComponent.graphic.raycastTarget = isEnableButton;
            }
            else if (filePanelStatus == FilePanelStatus.Lock)
            {
                // In Lock the plate itself is turned off, since change and delete are already
                // hidden and only the lock button stays usable.
                this.panelButton.SetInteractive(isEnableButton);
                this.dataLockButton.SetInteractive(isEnableButton);
                //タップも利かなくする.
                this.dataLockButton.ToggleComponent.graphic.raycastTarget = isEnableButton;
                this.dataDeleteButton.GetComponent<Image>().raycastTarget = isEnableButton;
            }
        }

        /// <summary>
        /// Always removes the NormalSave ("Save") file for this id, whatever the panel type. isLoad
        /// is not cleared, so a loaded panel is not re-read, and the following UpdateFilePanel
        /// hides the fore panel once the file is gone.
        /// </summary>
        public void DeleteSaveData()
        {
            SystemUtility.GetInstance().DeleteFile(SaveUtility.SaveDataPath + SaveUtility.RenameSaveFileName("Save", this.id.ToString()));
            this.SetSaveDataParam(this.id, this.filePanelType);
            this.UpdateFilePanel();
        }

        /// <summary>
        /// Clearing isLoad before SetSaveDataParam makes it read the new file, so the message,
        /// thumbnail and date match the save just written.
        /// </summary>
        public void SaveToData()
        {
            SaveUtility.Save(this.id.ToString());
            this.isLoad = false;
            this.SetSaveDataParam(this.id, this.filePanelType);
            this.UpdateFilePanel();
        }

        /// <summary>
        /// Only NormalSave and QuickSave panels change the fore panel's visibility by file
        /// existence, and an AutoSave panel keeps it as it was.
        /// </summary>
        public void UpdateFilePanel()
        {
            if (filePanelType == FilePanelType.NormalSave)
            {
                if (IsExistSaveData())
                {
                    this.SetActiveForePanel(true);
                }
                else
                {
                    this.SetActiveForePanel(false);
                }
            }
            else
            if (filePanelType == FilePanelType.QuickSave)
            {
                if (IsExistQuickSaveData())
                {
                    this.SetActiveForePanel(true);
                }
                else
                {
                    this.SetActiveForePanel(false);
                }
            }
            // In Normal the three buttons are enabled and each is shown only if its database entry
            // is visible, and delete and change take taps again.
            if (filePanelStatus == FilePanelStatus.Normal)
            {
                DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                this.dataChangeButton.SetInteractive(true);
                this.dataDeleteButton.SetInteractive(true);
                this.dataLockButton.SetInteractive(true);


                UiDataSourse dat = dataBase.GetUigis("sl_btn_move");
                if (dat.uigisvisible == true)
                {
                    this.dataChangeButton.SetActive(true);
                }
                else
                {
                    this.dataChangeButton.SetActive(false);
                }
                dat = dataBase.GetUigis("sl_btn_trush");
                if (dat.uigisvisible == true)
                {
                    this.dataDeleteButton.SetActive(true);
                }
                else
                {
                    this.dataDeleteButton.SetActive(false);
                }
                dat = dataBase.GetUigis("sl_btn_lock");
                if (dat.uigisvisible == true)
                {
                    this.dataLockButton.SetActive(true);
                }
                else
                {
                    this.dataLockButton.SetActive(false);
                }

                this.dataDeleteButton.GetComponent<Image>().raycastTarget = true;
                this.dataChangeButton.GetComponent<Image>().raycastTarget = true;

                // Jumps the stored fade to its end value (alpha 0) with its callbacks, then hides
                // the overlay and resets it to clear white, so a later Change starts pulsing from
                // transparent.
                alphaResult.Complete(true);
                fadePanel.SetActive(false);
                fadePanel.ImageComponent.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            }
            else if (filePanelStatus == FilePanelStatus.Change)
            {
                // In Change all three buttons are disabled, delete and change stop taking taps,
                // and the overlay is shown for Update to pulse.
                this.dataChangeButton.SetInteractive(false);
                this.dataDeleteButton.SetInteractive(false);
                this.dataLockButton.SetInteractive(false);
                this.dataDeleteButton.GetComponent<Image>().raycastTarget = false;
                this.dataChangeButton.GetComponent<Image>().raycastTarget = false;
                this.fadePanel.SetActive(true);
            }
            else if (filePanelStatus == FilePanelStatus.Lock)
            {
                // In Lock only change and delete are hidden, and the lock button stays so the slot
                // can be unlocked.
                this.dataChangeButton.SetActive(false);
                this.dataDeleteButton.SetActive(false);
            }
        }

        public bool IsExistSaveData()
        {
            // Same path as DeleteSaveData and the NormalSave date read in OnPanelData.
            if (global::System.IO.File.Exists(SaveUtility.SaveDataPath + SaveUtility.RenameSaveFileName("Save", this.id.ToString())))
            {
                return true;
            }
            return false;
        }

        public bool IsExistQuickSaveData()
        {
            // QuickSave version of IsExistSaveData, using the "QuickSave" prefix and the same id.
            if (global::System.IO.File.Exists(SaveUtility.SaveDataPath + SaveUtility.RenameSaveFileName("QuickSave", this.id.ToString())))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// このパネルをロックしておく.
        /// </summary>
        public void ForcePanelLock()
        {
            // Besides checking the toggle, turns off the plate's raycastTarget so the locked slot
            // ignores clicks.
            this.dataLockButton.ToggleComponent.isOn = true;
            this.panelButton.GetComponent<Image>().raycastTarget = false;
            this.SetFilePanelStatus(FilePanelStatus.Lock);
        }

        /// <summary>
        /// データ入れ替えボタンが押された時.
        /// </summary>
        private void ChangeButton_Click()
        {
            this.onChangeClick.Invoke();
        }

        /// <summary>
        /// 削除ボタンが押された時.
        /// </summary>
        private void DeleteButton_Click()
        {
            this.onDeleteClick.Invoke();
        }

        /// <summary>
        /// ロックボタンが押された時.
        /// </summary>
        private void LockButton_Click()
        {
            // The event is raised before the status flips, so listeners still see the old status.
            // Normal and Lock then swap, with the plate's raycastTarget following, and in Change
            // nothing flips.
            this.onLockClick.Invoke();
           
            if(filePanelStatus == FilePanelStatus.Normal)
            {
                this.panelButton.GetComponent<Image>().raycastTarget = false;
                this.SetFilePanelStatus(FilePanelStatus.Lock);
            }else if(filePanelStatus == FilePanelStatus.Lock)
            {
                this.panelButton.GetComponent<Image>().raycastTarget = true;
                this.SetFilePanelStatus(FilePanelStatus.Normal);
            }
        }

        /// <summary>
        /// Reads the cursor sound file name from the entry, loads it into system SE slot 0 and
        /// plays it, and ButtonClick uses the same slot 0 for the click sound.
        /// </summary>
        private void ButtonSelect(string taskName)
        {
            DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dat = dataBase.GetUigis(taskName);
            AudioManager.Instance.TestSysSeSetUp(dat.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        private void ButtonClick(string taskName)
        {
            DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            UiDataSourse dat = dataBase.GetUigis(taskName);
            AudioManager.Instance.TestSysSeSetUp(dat.uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE(0);
        }



        private void PanelButton_OnCursor()
        {
            this.onPanelCursor.Invoke();
        }

        private void PanelButton_ExitCursor()
        {
            this.onPanelExit.Invoke();
        }

        private void PanelButton_Click()
        {
            this.onPanelClick.Invoke();
        }

        /// <summary>
        /// Use this to change status, because the property setter alone does not call
        /// UpdateFilePanel.
        /// </summary>
        public void SetFilePanelStatus(FilePanelStatus status)
        {
            this.filePanelStatus = status;
            this.UpdateFilePanel();
        }

        /// <summary>
        /// Runs the pulse only in Change status. For example, from alpha 0 it fades in to 0.5 over
        /// 1 second, turns at 0.49 to fade out to 0 over 1 second, and turns again at 0.11.
        /// </summary>
        private void Update()
        {
            //転送モード時.
            if (filePanelStatus == FilePanelStatus.Change)
            {
                Color col = fadePanel.ImageComponent.color;
                // Thresholds of 0.11 and 0.49 turn the pulse around before alpha fully reaches 0
                // or 0.5, and each direction starts only once because of the flags.
                if (col.a <= 0.11f && !fadeIn)
                {
                    fadeOut = false;
                    fadeIn = true;
                    nowFade = false;
                }
                if (col.a >= 0.49f && !fadeOut)
                {
                    fadeIn = false;
                    fadeOut = true;
                    nowFade = false;
                }
                if (!nowFade)
                {
                    if (fadeOut)
                    {
                        // Only the fade-out tween is stored in alphaResult, which is the tween
                        // UpdateFilePanel completes.
                        alphaResult = SetAlpha(fadePanel, 0.0f, 1.0f);
                        nowFade = true;
                    }
                    if (fadeIn)
                    {
                        float time;
                        // The very first fade-in starts at once, and later ones wait 0.5 seconds
                        // at the low point before rising.
                        if (first)
                        {
                            time = 0.0f;
                        }
                        else
                        {
                            time = 0.5f;
                        }
                        first = false;
                        SetAlphaDelay(fadePanel, 0.5f, 1.0f, time);
                        nowFade = true;
                    }
                }
            }
        }

        /// <summary>
        /// Tweens only the alpha of the image's color to the target over time seconds and returns
        /// the tweener so the caller can complete it.
        /// </summary>
        Tweener SetAlpha(ImageController image, float alpha, float time)
        {
            var ResultTween = DOTween.ToAlpha(
            () => image.ImageComponent.color,
            color => image.ImageComponent.color = color,
            alpha, time);
            return ResultTween;
        }

        /// <summary>
        /// Like SetAlpha but repeats loopTime times, where -1 means forever, and does not return
        /// the tween.
        /// </summary>
        void SetAlphaLoop(ImageController image, float alpha, float time, int loopTime)
        {
            var ResultTween = DOTween.ToAlpha(
            () => image.ImageComponent.color,
            color => image.ImageComponent.color = color,
            alpha, time).SetLoops(loopTime);
        }

        /// <summary>
        /// Like SetAlpha but starts after delay seconds, and does not return the tween.
        /// </summary>
        void SetAlphaDelay(ImageController image, float alpha, float time, float delay)
        {
            var ResultTween = DOTween.ToAlpha(
            () => image.ImageComponent.color,
            color => image.ImageComponent.color = color,
            alpha, time).SetDelay(delay);
        }
    }
}
