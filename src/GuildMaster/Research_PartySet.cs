/*
 * Shows one battle party member on the research screen: portrait, HP and SP figures, name and
 * adventure skill icons. Set links the image, button and text children to database layout settings
 * and gives the button hover and click sounds. Initialize then records the party slot and
 * character and draws the icon and figures. After that, Update refreshes the figures each frame
 * while the slot holds a member. NoCharacter hides the parts and disables the button for an empty
 * slot, and DeadPanelColor greys out every part.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine.UI;

namespace GuildMaster
{
	public class Research_PartySet : UIBaseObjectController
	{

		private int hp;
		private int sp;
		/// <summary>
		/// Member and party ids last read from the battle party by SetParam; both are -1 until
		/// then.
		/// </summary>
		private int memberid = -1;
		private int partyid = -1;
		private string key = string.Empty;

		private enum ButtonType
		{
			research_btn_partyset1,
		}

		private enum UIImageType
		{
			research_bg_partyset1_advskill,
			research_area_partyset1_image,
			research_icon_partyset1_hp,
			research_icon_partyset1_sp,
			research_partyset1_hpslash,
			research_partyset1_spslash,
		}

		private enum TextMeshType
		{
			research_area_partyset1_hpnow,
			research_area_partyset1_hpmax,
			research_area_partyset1_spnow,
			research_area_partyset1_spmax,
			research_area_partyset1_name,
		}
		/// <summary>
		/// Filled by Set in enum order, so each list can be indexed by its enum values.
		/// </summary>
		private List<ImageController> uiList = new List<ImageController>();
		private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();
		private List<ButtonController> buttonList = new List<ButtonController>();

		/// <summary>
		/// Skill icons made by SetIcon, kept so DeadPanelColor can tint them as well.
		/// </summary>
		private List<ImageController> skillIconList = new List<ImageController>();

		/// <summary>
		/// Index into s_battleParty. It stays -1 until Initialize, which keeps Update idle.
		/// </summary>
		private int partyId = -1;

		public int charaid = -1;

		private readonly string directory = "battle/";
		/// <summary>
		/// SetParam uses this to read HP and SP for a given party, member and chara.
		/// </summary>
		private CharaParam data = new CharaParam();

		/// <summary>
		/// Must run before Initialize, because SetIcon and SetParam index uiList and textmeshList.
		/// </summary>
		public void Set()
		{
			Transform images = FindChild(this.gameObject, "Image");
			for (int count = 0; images.childCount > count; ++count)
			{
				uiList.Add(FindChild(images.gameObject, System.Enum.GetName(typeof(UIImageType), count)).GetComponent<ImageController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[count], directory, System.Enum.GetName(typeof(UIImageType), count));
			}

			Transform buttons = FindChild(this.gameObject, "Button");
			for (int count = 0; buttons.childCount > count; ++count)
			{
				buttonList.Add(FindChild(buttons.gameObject, System.Enum.GetName(typeof(ButtonType), count)).GetComponent<ButtonController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[count], directory, System.Enum.GetName(typeof(ButtonType), count));

				{
					// Each listener gets its own copy of the name, so it plays the sounds of the
					// button it was added to.
					string enterSe = System.Enum.GetName(typeof(ButtonType), count);
					buttonList[count].onEnter.AddListener(() =>
					{
						NormalButtonSelect(enterSe);
					});
				}

				{
					string upSe = System.Enum.GetName(typeof(ButtonType), count);
					buttonList[count].onUp.AddListener(() =>
					{
						NormalButtonClick(upSe);
					});
				}
			}

			Transform texts = FindChild(this.gameObject, "Text");
			for (int count = 0; texts.childCount > count; ++count)
			{
				textmeshList.Add(FindChild(texts.gameObject, System.Enum.GetName(typeof(TextMeshType), count)).GetComponent<TextMeshProUGUI>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[count], System.Enum.GetName(typeof(TextMeshType), count));
			}
		}

		private void Update()
		{
		    // No slot has been set yet, so there is nothing to refresh.
		    if (partyId == -1)
			{
				return;
		    }

		    // memberId -1 marks an empty slot. Otherwise the figures are re-read every frame using
		    // the slot's current partyCharaId.
		    if (PartySettingManager.Instance.s_battleParty[partyId].memberId != -1)
		    {
			    SetParam(PartySettingManager.Instance.s_battleParty[partyId].partyCharaId);
		    }
		}

		public void Initialize(int index, int _charaid)
		{
			charaid = _charaid;
			partyId = index;
			// SetIcon and SetParam read the battle party through partyId, so it is stored first.
			SetIcon(charaid);
			SetParam(charaid);
		}

		public ButtonController GetPanel()
		{
			return buttonList[(int)ButtonType.research_btn_partyset1];
		}

		//ボタンの情報はなくしておく
		//UIは見えなくする
		public void NoCharacter()
		{
			FindChild(this.gameObject, "Text").gameObject.SetActive(false);
			foreach (var ui in uiList)
			{
				ui.SetActive(false);
			}
			
			// Works without Set: if the button list is still empty, the buttons are linked here so
			// the panel button can be disabled. In that case uiList is empty, so no image is
			// hidden.
			if (buttonList.Count == 0)
			{
				Transform buttons = FindChild(this.gameObject, "Button");
				for (int count = 0; buttons.childCount > count; ++count)
				{
					buttonList.Add(FindChild(buttons.gameObject, System.Enum.GetName(typeof(ButtonType), count)).GetComponent<ButtonController>());
					DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[count], directory, System.Enum.GetName(typeof(ButtonType), count));
				}
			}
			
			buttonList[(int)ButtonType.research_btn_partyset1].SetInteractive(false);
		}

		/// <summary>
		/// Plays the cursor sound from the button's G_Uigis record; nothing plays when the record
		/// is missing.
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
		/// Plays the click sound from the button's G_Uigis record; nothing plays when the record is
		/// missing.
		/// </summary>
		private void NormalButtonClick(string buttonUigisStr)
		{
			string uigisName = buttonUigisStr;

			G_Uigis uigisData = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisName);
			if (uigisData == null) return;

			AudioManager.Instance.SysSeSetUp_ForGame(uigisData.snd_click, (int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
			AudioManager.Instance.PlaySysSE((int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
		}

		public void SetParam(int charaid)
		{
			//基本情報をセット
			if (charaid == -1)
			{
				return;
			}

			memberid = PartySettingManager.Instance.s_battleParty[partyId].memberId;
			partyid = PartySettingManager.Instance.s_battleParty[partyId].partyId;
			// Two text keys are built: member id then chara id, and the same with the party id in
			// front. For example, party 1, member 3 and chara 12 give "312" and "1312".
			string memberindex = memberid.ToString()+ charaid.ToString();
			string partyindex = partyid.ToString() + memberindex;

		    // The texts change only when DungeonManager has a status entry under the party key;
		    // otherwise the earlier text stays.
		    if (DungeonManager.Instance.s_statusControl.ContainsKey(partyindex))
		    {
			    // Two figures come from the dungeon status entry and two from CharaParam for the
			    // same party, member and chara. The name comes from the hire data for charaid.
			    textmeshList[(int) TextMeshType.research_area_partyset1_hpmax].text = DungeonManager.Instance.s_statusControl[partyindex].nowHpValue.ToString();
			    textmeshList[(int) TextMeshType.research_area_partyset1_hpnow].text = data.GetCharaStatusParam(partyid, memberid, charaid).hp.ToString();
			    textmeshList[(int)TextMeshType.research_area_partyset1_spnow].text = data.GetCharaStatusParam(partyid, memberid, charaid).sp.ToString();
			    textmeshList[(int)TextMeshType.research_area_partyset1_spmax].text = DungeonManager.Instance.s_statusControl[partyindex].nowSpValue.ToString();
			    textmeshList[(int)TextMeshType.research_area_partyset1_name].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCharaName;
		    }
		}

		private void SetIcon(int charaid)
		{
			if (charaid == -1)
			{
				return;
			}

			int memberId = PartySettingManager.Instance.s_battleParty[partyId].memberId;
			int partyid = PartySettingManager.Instance.s_battleParty[partyId].partyId;
			string memberindex = memberId.ToString() + charaid.ToString();

			//キャラクター情報取得
			ResourceManager resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
			string charaResourcename = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaid).battle_status;

			if (resource.CheckGameUigisSpriteBinFile())
			{
				string fileName = "/gameui/chara/" + charaResourcename + ".png";

				resource.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
				SpriteData[] gameSpriteDatas = resource.spriteDataDic["/gameui/chara/"];

				SpriteData getGuiSprite = gameSpriteDatas.ToList().Find(data => data.fileName == fileName);
				resource.LoadBinSprite(getGuiSprite.fileName, getGuiSprite.fileData, -10);
			}
			else
			{
				string pngPath = Application.streamingAssetsPath + "/gameui/chara/" + charaResourcename + ".png";
				resource.Load(pngPath, -10);
			}

			uiList[(int)UIImageType.research_area_partyset1_image].ChangeSprite("chara/" + charaResourcename);

			//アドベンチャースキルを並べる
			List<string> AdvSkillIcons = CharaStatusManager.Instance.GetAdventureSkillIcon(memberindex, false);
			HorizontalLayoutGroup advskills = FindChild(this.gameObject, "AdvSkill").GetComponent<HorizontalLayoutGroup>();
			advskills.spacing = (float)DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_partyset1_skillset").initial_value;
			
			foreach (var icon in AdvSkillIcons)
			{
				var parent = FindChild(this.gameObject, "AdvSkill").GetComponent<UIBaseObjectController>();
				var xpos = DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_partyset1_skill").disp_x;
				var ypos = DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_partyset1_skill").disp_y;
				// The row position is set again on each pass, to the same G_Uigis values.
				parent.SetPosition(xpos, ypos);
                
				ImageController skillicon = UIManager.Create<ImageController>(parent.gameObject, "skill", string.Empty, false);
				// With raycastTarget off, pointer events pass through the icons to what lies
				// beneath.
				skillicon.GetComponent<Image>().raycastTarget = false;

				skillicon.SetupComponent("icon/" + icon);
				skillIconList.Add(skillicon);
			}
		}

		/// <summary>
		/// Tints every image, text, button and skill icon the same grey at 0.6 alpha.
		/// </summary>
		public void DeadPanelColor()
		{
			foreach (var ui in uiList)
			{
				ui.ImageComponent.color = new Color(0.4f,0.4f,0.4f,0.6f);	
			}

			foreach (var textmesh in textmeshList)
			{
				textmesh.color = new Color(0.4f, 0.4f, 0.4f, 0.6f);
			}

			foreach (var button in buttonList)
			{
				button.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, 0.6f);
			}

			foreach (var skillicon in skillIconList)
			{
				skillicon.ImageComponent.color = new Color(0.4f, 0.4f, 0.4f, 0.6f);
			}
		}
		
		
	}

	
}
