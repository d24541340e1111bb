/*
 * Builds one quest order entry on the research screen. It places the entry from the
 * research_area_quest_order layout record, links the background, icon and name to database
 * settings, and sets up the background as a button. Hovering plays the cursor sound and opens the
 * quest detail window, leaving closes it, and releasing plays the click sound.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine.UI;

namespace GuildMaster
{
	public class Research_questorder : UIBaseObjectController
	{

		private ImageController bg;
		private ImageController research_area_quest_icon;
		private TextMeshProUGUI questName;

		/// <summary>
		/// _questid must be a key of both QuestManager.s_questOrder and d_questList.
		/// </summary>
		public void Initialize(DetailWindowQuest detailWindow,int _questid)
		{
			//初期化を行う
			//まず配置を行っていく
			double xpos = DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_quest_order").disp_x;
			double ypos = DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_quest_order").disp_y;
			SetPosition(xpos, ypos);

			{

				bg = FindChild(this.gameObject, "research_quest_order_bg").GetComponent<ImageController>();
				DBUtility_GuildMaster.Instance.UISetupFromDB(bg, "battle/", "research_quest_order_bg");

				// The background's ButtonController is set up with an empty string before its
				// listeners are attached.
				bg.GetComponent<ButtonController>().SetupComponent(string.Empty);
				// The listeners capture detailWindow and _questid, so each entry opens the window
				// for its own quest.
				bg.GetComponent<ButtonController>().onEnter.AddListener(() =>
				{
					NormalButtonSelect("research_quest_order_bg");
					DetailWindowManager.Show_QuestDetailWindow(detailWindow, _questid);
				});
				bg.GetComponent<ButtonController>().onExit.AddListener(() =>
				{
					DetailWindowManager.Close_QuestDetailWindow(detailWindow);
				});

				bg.GetComponent<ButtonController>().onUp.AddListener(() =>
				{
					NormalButtonClick("research_quest_order_bg");
				});
			}

			{
				research_area_quest_icon = FindChild(this.gameObject, "research_area_quest_icon").GetComponent<ImageController>();
				DBUtility_GuildMaster.Instance.UISetupFromDB(research_area_quest_icon, "battle/", "research_area_quest_icon");

				// The icon stays visible only for questStoryMode 1; any other value hides it.
				if (QuestManager.Instance.s_questOrder[_questid].questStoryMode != 1)
				{
					research_area_quest_icon.SetActive(false);
				}
			}


			{
				questName = FindChild(this.gameObject, "research_area_quest_name").GetComponent<TextMeshProUGUI>();
				DBUtility_GuildMaster.Instance.UISetupFromDB(questName, "research_area_quest_name");
				questName.text = QuestManager.Instance.d_questList[_questid].questShowName;
			}
			
		}

		/// <summary>
		/// Plays the cursor sound from the G_Uigis record; nothing plays when the record is
		/// missing.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string uigisName = buttonUigisStr;

			G_Uigis uigisData = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);
			if (uigisData == null) return;

			AudioManager.Instance.SysSeSetUp_ForGame(uigisData.snd_cursor, (int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
			AudioManager.Instance.PlaySysSE((int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
		}

		/// <summary>
		/// Plays the click sound from the G_Uigis record; nothing plays when the record is missing.
		/// </summary>
		private void NormalButtonClick(string buttonUigisStr)
		{
			string uigisName = buttonUigisStr;

			G_Uigis uigisData = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);
			if (uigisData == null) return;

			AudioManager.Instance.SysSeSetUp_ForGame(uigisData.snd_click, (int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
			AudioManager.Instance.PlaySysSE((int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
		}
	}
}
