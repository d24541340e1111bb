/*
 * Sets up the employment screen and turns a right click into a back action. Initialize shows an
 * info message, puts it back whenever the pointer leaves the back button, and hands the status and
 * icon panels to the scroll list once both are initialized. UpdateScene checks for the right click
 * each time it is called and skips it while a fade, a wait or an overlay is active.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using UnityEngine;

namespace GuildMaster
{
	public class EmployController : UIBaseObjectController
	{
		private EmployIconUI employIconUi;
		private EmployStatusUI employStatusUi;
		private EmployScroll employScroll;

		public EmployController()
		{
		}

		/// <summary>
		/// The icon and status panels are initialized before the scroll, which receives both of
		/// them.
		/// </summary>
		public void Initialize()
		{
			CommonUI component = base.FindChild(base.gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();
			CaltaDex.LoadDatabase loadDataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
			CaltaDex.Dialog_msg dataBase = loadDataBase.GetDialogMsg("info_employment01");
			// Leaving the back button restores the same info message that is set on the line
			// below.
			component.GetBackButton().onExit.AddListener(delegate
			{
				component.SetMessageText(dataBase.message);
			});
			component.SetMessageText(dataBase.message);
			employIconUi = base.FindChild(base.gameObject, "Canvas/IconUI").GetComponent<EmployIconUI>();
			employStatusUi = base.FindChild(base.gameObject, "Canvas/StatusUI").GetComponent<EmployStatusUI>();
			employScroll = base.FindChild(base.gameObject, "Canvas/EmployScroll").GetComponent<EmployScroll>();
			employIconUi.Initialize();
			employStatusUi.Initialize();
			employScroll.Initialize(employStatusUi, employIconUi);
		}

		private void NormalButtonClick(string buttonUigisStr)
		{
			string id = buttonUigisStr;
			G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(id);
			if (gUigis != null)
			{
				SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click);
				SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE();
			}
		}

		public void UpdateScene()
		{
			// A right click acts as back only when no fade, wait, dialog, popup menu, detail
			// window, backpack or backlog is active; each check returns early. The guild update
			// flag is set before the back action, and the right-click flag is cleared after it.
			if (Input.GetMouseButtonDown(1))
			{
				if (SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.IsFading)
				{
					return;
				}
				if (StatusManager.isWaiting)
				{
					return;
				}
				if (StatusManager.isShowDialog)
				{
					return;
				}
				if (StatusManager.isShowPopupmenu)
				{
					return;
				}
				if (StatusManager.isShowDetailWindow)
				{
					return;
				}
				if (StatusManager.isShowBackpack)
				{
					return;
				}
				if (StatusManager.isShowBacklog)
				{
					return;
				}
				LoadSceneParam.Instance.isGuildUpdate = true;
				CaltaDex.SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Black);
				StatusManager.isRightClickReturnScene = false;
			}
		}
	}
}
