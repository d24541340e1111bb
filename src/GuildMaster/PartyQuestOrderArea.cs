/*
 * Fills the party screen's quest order panel from the first held quest order. Initialize links the
 * text and image children to database layout settings, then SetParam shows that quest's four icons
 * and its name, floor, reward and goal text. When no quest order is held, the panel hides itself
 * and SetParam is not called.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine.UI;

namespace GuildMaster
{
	public class PartyQuestOrderArea : UIBaseObjectController
	{

		private enum UIImageType
		{
			party_bg_detail,
			party_area_info_icon01,
			party_area_info_icon02,
			party_area_info_icon03,
			party_area_info_icon04,
		}

		private enum TextMeshType
		{
			party_area_info_name,
			party_area_info_floor,
			party_area_reward,
			party_area_info_require,
		}

		private List<ImageController> uiList = new List<ImageController>();
		private List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();

		private readonly string directory = "quest/";
		
		/// <summary>
		/// Texts are set up with no directory and images with "quest/". In both loops, child i is
		/// found by the name of enum value i, which SetParam relies on when it indexes the lists by
		/// enum.
		/// </summary>
		public void Initialize()
		{
			//文字の表示を作成
			Transform texts = FindChild(this.gameObject, "Text");
			for (int count = 0; texts.childCount > count; ++count)
			{
				textMeshList.Add(FindChild(texts.gameObject, System.Enum.GetName(typeof(TextMeshType), count)).GetComponent<TextMeshProUGUI>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(textMeshList[count], System.Enum.GetName(typeof(TextMeshType), count));
			}

			//UIの作成
			Transform images = FindChild(this.gameObject, "Image");
			for (int count = 0; images.childCount > count; ++count)
			{
				uiList.Add(FindChild(images.gameObject, System.Enum.GetName(typeof(UIImageType), count)).GetComponent<ImageController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[count], directory, System.Enum.GetName(typeof(UIImageType), count));
			}

			//クエストオーダーを持っていなければ表示しない
			var questOrderList = QuestManager.Instance.s_questOrder.ToList();//今はこっちのほうが早いので。
			
			if (questOrderList.Count == 0)
			{
				// With no quest order, the panel is hidden and no quest data is read.
				SetActive(false);
				return;
			}

			SetParam(questOrderList[0].Value.questId);
			
	
		}//initialize終わり

		private void SetParam(int _questid)
		{

			// The quest id must be a key of d_questList. Icon sprites come from the "common/"
			// folder, and the numeric reward is turned into text.
			var questData = QuestManager.Instance.d_questList[_questid];

			//当たったクエストをもとにクエストの情報を取得する。
			uiList[(int)UIImageType.party_area_info_icon01].ChangeSprite("common/" + questData.questIconImage1);
			uiList[(int)UIImageType.party_area_info_icon02].ChangeSprite("common/" + questData.questIconImage2);
			uiList[(int)UIImageType.party_area_info_icon03].ChangeSprite("common/" + questData.questIconImage3);
			uiList[(int)UIImageType.party_area_info_icon04].ChangeSprite("common/" + questData.questIconImage4);


			//クエスト名、階層、報酬、達成条件
			textMeshList[(int)TextMeshType.party_area_info_name].text = questData.questShowName;
			textMeshList[(int)TextMeshType.party_area_info_floor].text = questData.questFloorText;
			textMeshList[(int)TextMeshType.party_area_reward].text = questData.questRewardValue.ToString();
			textMeshList[(int)TextMeshType.party_area_info_require].text = questData.questGoalText;
		
		}

	}
}
