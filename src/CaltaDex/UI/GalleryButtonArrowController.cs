/*
 * Sets up a gallery's left and right arrow buttons and hands them to other code. SetupComponent
 * finds both buttons among the children, applies their UI setup from the database, and attaches
 * handlers that play the cursor sound on enter and the click sound on up. It must run before the
 * getters or the Set methods, which use the fields it assigns. Listeners added through those
 * methods join the sound listeners on the same events.
 */
using CaltaDex.AdvSystem;
using CaltaDex.System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    public class GalleryButtonArrowController : UIBaseObjectController
    {
        #region member コントローラ格納用

        /// <summary>
        /// SetupComponent assigns both arrow fields; they are null until it runs.
        /// </summary>
        private ButtonController gallery_btn_arrowright;

        private ButtonController gallery_btn_arrowleft;

        #endregion member コントローラ格納用

        #region member 暫定対応 LastDirectoryName

        /// <summary>
        /// Folder prefix used for the database UI setup of both arrows.
        /// </summary>
        private const string LastDirectoryName = "extra/";

        #endregion member 暫定対応 LastDirectoryName

        #region member コントローラの取得

        /// <summary>
        /// The imageUIName argument is not read; the two buttons are found by fixed child names,
        /// which also serve as their UI keys.
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            //ギャラリーのコントローラの取得を行う
            gallery_btn_arrowleft = FindChild(gameObject, "gallery_btn_arrowleft").GetComponent<ButtonController>();
            gallery_btn_arrowright = FindChild(gameObject, "gallery_btn_arrowright").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(gallery_btn_arrowleft, LastDirectoryName, "gallery_btn_arrowleft");
            DBUtility.GetInstance().UISetupFromDB(gallery_btn_arrowright, LastDirectoryName, "gallery_btn_arrowright");

            // Each handler passes its button's own key, so the sounds come from that button's
            // database entry.
            gallery_btn_arrowleft.onEnter.AddListener(() =>
            {
                NormalButtonSelect("gallery_btn_arrowleft");
            });

            gallery_btn_arrowleft.onUp.AddListener(() =>
            {
                ButtonClick("gallery_btn_arrowleft");
            });
            
            gallery_btn_arrowright.onEnter.AddListener(() =>
            {
                NormalButtonSelect("gallery_btn_arrowright");
            });

            gallery_btn_arrowright.onUp.AddListener(() =>
            {

                ButtonClick("gallery_btn_arrowright");
            });
        }

        #endregion member コントローラの取得

        #region member 選択時のカーソルの音再生

        /// <summary>
        /// 選択音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr">クリック時に変更するUIGIS名</param>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            //↓↓↓DB参照必要↓↓↓
            string uigis = buttonUigisStr;
            // Unlike the gallery controller's version, this has no selected-state check and plays
            // on every enter.
            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiDataSourse data = dataBaseHolder.GetUigis(uigis);

            //再生する音の設定
            AudioManager.Instance.TestSysSeSetUp(data.uigissndcursorfilename, (int)SoundManager.SystemSECategory.button_cursor);

            //その場で再生
            AudioManager.Instance.PlaySysSE((int)SoundManager.SystemSECategory.button_cursor);
        }

        #endregion member 選択時のカーソルの音再生

        #region member クリック時の音再生

        /// <summary>
        /// クリック時に鳴らす音
        /// </summary>
        /// <param name="buttonUigisStr">クリック時に変更するUIGIS名</param>
        private void ButtonClick(string buttonUigisStr)
        {
            //↓↓↓DB参照必要↓↓↓
            string uigis = buttonUigisStr;

            DataBaseHolder dataBaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            UiDataSourse data = dataBaseHolder.GetUigis(uigis);

            // The click sound file goes into the button_cursor slot as well, replacing whatever
            // cursor sound was set there.
            AudioManager.Instance.TestSysSeSetUp(data.uigissndclickfileName, (int)SoundManager.SystemSECategory.button_cursor);

            //再生
            AudioManager.Instance.PlaySysSE((int)SoundManager.SystemSECategory.button_cursor);
        }

        #endregion member クリック時の音再生

        #region member コントローラのプロパティ

        /// <summary>
        /// 矢印左の取得
        /// </summary>
        /// <returns>矢印左コントローラ</returns>
        public ButtonController GetArrowLeft() { return gallery_btn_arrowleft; }

        /// <summary>
        /// 矢印右の取得
        /// </summary>
        /// <returns>矢印右コントローラ</returns>
        public ButtonController GetArrowRight() { return gallery_btn_arrowright; }

        #endregion member コントローラのプロパティ

        #region member カーソル合わせ時の処理

        /// <summary>
        /// カーソル合わせ時の処理(左)
        /// </summary>
        public void SetArrowLeft_OnCursor(UnityAction call)
        {
            // Adds to the existing enter listeners instead of replacing them, so the cursor sound
            // still plays along with call.
            gallery_btn_arrowleft.onEnter.AddListener(call);
        }

        /// <summary>
        /// カーソル合わせ時の処理(右)
        /// </summary>
        public void SetArrowRight_OnCursor(UnityAction call)
        {
            gallery_btn_arrowright.onEnter.AddListener(call);
        }

        #endregion member カーソル合わせ時の処理

        #region member クリック時の処理

        /// <summary>
        /// クリック時の処理(左)
        /// </summary>
        public void SetArrowLeft_Click(UnityAction call)
        {
            // Adds to the existing up listeners, so the click sound still plays along with call.
            gallery_btn_arrowleft.onUp.AddListener(call);
        }

        /// <summary>
        /// クリック時の処理(右)
        /// </summary>
        public void SetArrowRight_Click(UnityAction call)
        {
            gallery_btn_arrowright.onUp.AddListener(call);
        }

        #endregion member クリック時の処理
    }
}
