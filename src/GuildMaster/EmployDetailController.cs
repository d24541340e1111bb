/*
 * Prepares the employ detail screen. Initialize hides the shared back button, message image and
 * text, reads the clicked character number, and passes it with a prepared detail window to the
 * icon UI. NormalButtonClick plays the click sound configured for a named button.
 */
using Ease = DG.Tweening.Ease;
using Random = UnityEngine.Random;
using TMPro;
using System;
using UnityEngine;
using CaltaDex;
using UnityEngine.UI;

namespace GuildMaster
{
    public class EmployDetailController : UIBaseObjectController
    {
        EmployDetailIconUI detailUI;

        int pageIndex;
        public void Initialize()
        {
            //2.このシーンに必要な初期化
            CommonUI commonui = GetComponentInChildren<CommonUI>();
            commonui.SetButtonActive(CommonUI.ButtonType.cmd_btn_back, false);
            commonui.SetImageActive(CommonUI.UIImageType.cmd_common_message, false);
            commonui.SetTextActive(false);
            pageIndex = LoadSceneParam.Instance.employCharaClickNumber;
            // The detail window is initialized before it is handed to the icon UI, so the icon UI
            // receives a ready window.
            DetailWindowCommon detailWindow = FindChild(this.gameObject, "Canvas/DetailWindowCommon").GetComponent<DetailWindowCommon>();
            detailWindow.Initialize();

            detailUI = FindChild(this.gameObject, "Canvas/IconUI").GetComponent<EmployDetailIconUI>();
            detailUI.Initialize(detailWindow, pageIndex);
        }
        void NormalButtonClick(string buttonUigisStr)
        {
            string uiName = buttonUigisStr;

            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uiName);
            if (uigis == null)
            {
                return;
            }

            // Slot 0 is loaded with the click sound and then played from that slot; a name with no
            // G_Uigis entry returns before any sound.
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);

        }

        public void UpdateScene()
        {

        }
    }
}
