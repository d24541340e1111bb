/*
 * Builds the four member panels of the dispatch screen for the side quest chosen in LoadSceneParam
 * and keeps them in step with PartySettingManager's dispatch party. Initialize positions each
 * panel from UI data, hides the skill backdrop and enables drag-and-drop only on panels within the
 * quest's member limit, and wires each close button to play sounds and remove that member.
 * Removing a member lowers the dispatch skill count of each of its equipped adventure skills,
 * empties its party slot and destroys its icon and skill icons. After the panels are built,
 * SetCharacter reloads the party from a quest already under way, dropping dismissed members, and
 * SetActiveCloseButton shows the close buttons of occupied slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.UI;
using CaltaDex;

/// <summary>選択メンバーを設定します。</summary>
namespace GuildMaster
{
	public class DispatchSelectMember : UIBaseObjectController 
	{
		/// <summary>
		/// Skill backdrop image for each panel, added in panel order 1-4.
		/// </summary>
		private List<ImageController> psetList = new List<ImageController>();
		/// <summary>
		/// Close button for each panel. The remove handler and SetActiveCloseButton index this list
		/// by slot, so entries must be added in panel order.
		/// </summary>
		private List<ButtonController> cloasButtonList = new List<ButtonController>();
		public void Initialize()
		{

			string[] str = {"dispatch_area_pset1", "dispatch_area_pset2",
				"dispatch_area_pset3", "dispatch_area_pset4"};

			// 1-based panel number, used to build child object names and to compare against the
			// quest's member limit.
			int jj = 1;
			int num = LoadSceneParam.Instance.selectSideQuestNumber;
			QuestMasterData.D_SideQuestList list = QuestManager.Instance.d_sideQuestList [num];
			foreach (string s in str)
			{
				Transform trans = FindChild (this.gameObject, s);
				// Each panel is positioned from the UI data entry that shares its object name.
				trans.gameObject.GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(s).disp_x,DataBaseHolder_GuildMaster.Instance.GetGUigis(s).disp_y);
				ImageController skillSelectImage = FindChild (trans.gameObject, "dispatch_bg_skill_p" + jj.ToString ()).GetComponent<ImageController> ();
				DBUtility_GuildMaster.Instance.UISetupFromDB(skillSelectImage , "quest/", "dispatch_bg_skill_p" + jj.ToString ());
				// Panels numbered up to sideQuestMaxValue are usable and have their backdrop
				// hidden. With a limit of 2, panels 1 and 2 hide it and panels 3 and 4 keep it.
				if (list.sideQuestMaxValue >= jj) {
					skillSelectImage.SetActive (false);
				}

				ButtonController closeButton = FindChild(trans.gameObject, "dispatch_btn_pset" + jj + "_close").GetComponent<ButtonController> ();
				DBUtility_GuildMaster.Instance.UISetupFromDB (closeButton, "quest/", "dispatch_btn_pset" + jj + "_close");

				string sysse = "dispatch_btn_pset" + jj + "_close";
				// sysse and closeButton are declared inside the loop body, so each listener refers
				// to its own panel's button and name.
				closeButton.onEnter.AddListener(delegate {NormalButtonSelect(sysse);});
				closeButton.onUp.AddListener(delegate {NormalButtonClick(sysse);});
				// Removes the member held in this panel's slot.
				closeButton.onUp.AddListener(delegate
					{
						int memberNum = 0;
						// The checks run in order and a later match overrides an earlier one.
						// "dispatch_btn_pset3_close" contains only "3", which gives slot 2.
						if(closeButton.name.Contains("1")){
							memberNum = 0;
						}
						if(closeButton.name.Contains("2")){
							memberNum = 1;
						}
						if(closeButton.name.Contains("3")){
							memberNum = 2;
						}
						if(closeButton.name.Contains("4")){
							memberNum = 3;
						}

						PartySetting.S_DispatchParty tmpDispatch = PartySettingManager.Instance.s_dispatchParty[memberNum];
						int id = tmpDispatch.memberId;
						int charaId = tmpDispatch.partyCharaId;

						// Equipped-skill keys are memberId and charaId joined as text, so member
						// 12 with chara 5 gives "125". The dictionary lookups below throw if the
						// key is absent.
						string key = id.ToString() + charaId.ToString();
						List<int> charaSkillList = new List<int>();
						charaSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill [id.ToString() + charaId.ToString ()].adventureSkillId1);
						charaSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill [id.ToString() + charaId.ToString ()].adventureSkillId2);
						charaSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill [id.ToString() + charaId.ToString ()].adventureSkillId3);
						charaSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill [id.ToString() + charaId.ToString ()].adventureSkillId4);
						// A zero id marks an empty skill slot and is skipped. For every other
						// skill, the dispatch count drops by one and the record is replaced, now
						// carrying this member's id.
						for (int k = 0; k < charaSkillList.Count; k++)
						{
							if (charaSkillList[k] != 0)
							{
								int dispatchSkillCount = PartySettingManager.Instance.s_dispatchSkill[charaSkillList[k]].dispatchSkillCount - 1;
								PartySetting.S_DispatchSkill tmpDispatchSkill = new PartySetting.S_DispatchSkill(charaSkillList[k], id, dispatchSkillCount);
								PartySettingManager.Instance.s_dispatchSkill[charaSkillList[k]] = tmpDispatchSkill;
							}
						}


						// The slot is emptied only after id and charaId were read above, because
						// the icon removal below still needs charaId.
						PartySettingManager.Instance.s_dispatchParty[memberNum] = new PartySetting.S_DispatchParty(memberNum+1,-1 ,-1 ,-1);

						int id2 = memberNum + 1;
						GameObject charaPanel = FindChild (this.gameObject, s).gameObject;
						// GameObject.Find searches the whole scene by path, so the skill panel is
						// located by slot number rather than under this panel.
						GameObject charaSkillPanel = GameObject.Find("PartySkill/PartySkillIcon" + id2).gameObject;
						ImageController[] charaObjc = charaPanel.GetComponentsInChildren<ImageController>();
						IconSkill[] charaSkillObjc = charaSkillPanel.GetComponentsInChildren<IconSkill>();
						cloasButtonList[memberNum].SetActive (false);
						ImageGroup imageGroup = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation (charaId);
						foreach(ImageController img in charaObjc)
						{
							// Only the image named after this character's big party icon is
							// destroyed; the panel's other images stay.
							if(img.name == "chara/" + imageGroup.icon_party_big)
							{
								Destroy(img.gameObject);
							}
						}
						// Every skill icon in this slot's skill panel is destroyed.
						foreach(IconSkill ico in charaSkillObjc)
						{
							Destroy(ico.gameObject);
						}
					});
				// Close buttons start hidden; a drop or SetActiveCloseButton shows them.
				closeButton.SetActive (false);

				psetList.Add (skillSelectImage);
				cloasButtonList.Add (closeButton);

                // Drops are accepted only on panels within the member limit. A drop shows the
                // close button and moves it to the last sibling so it draws over the panel's other
                // children.
                if (list.sideQuestMaxValue >= jj)
				{
					DropDispatchSelectMember selectMember = trans.GetComponent<DropDispatchSelectMember>();
					if (selectMember != null)
					{
						selectMember.Setup(trans.gameObject);
						selectMember.onDrop.AddListener(delegate {closeButton.SetActive(true);
							closeButton.gameObject.transform.SetAsLastSibling();});
					}
				}

				jj++;
			}
			// SetCharacter runs first so the party slots are filled from a quest under way before
			// the close buttons of those slots are shown.
			SetCharacter ();
			SetActiveCloseButton ();
		}
		/// <summary>
		/// Plays the cursor sound listed in the button's UI entry on system SE channel 0. A button
		/// with no entry plays nothing.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr){
			string uigisInex = buttonUigisStr;

			G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis (uigisInex);
			if (uigis == null) {
				return;
			}
			AudioManager.Instance.SysSeSetUp_ForGame (uigis.snd_cursor, 0);
			AudioManager.Instance.PlaySysSE (0);
		}

		/// <summary>
		/// Works like NormalButtonSelect but plays the click sound.
		/// </summary>
		private void NormalButtonClick(string buttonUigisStr){
			string uigisInex = buttonUigisStr;

			G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis (uigisInex);
			if (uigis == null) {
				return;
			}
			AudioManager.Instance.SysSeSetUp_ForGame (uigis.snd_click, 0);
			AudioManager.Instance.PlaySysSE (0);

		}

		/// <summary>
		/// When the chosen side quest is already under way, copies its four chara and member ids
		/// into dispatch slots 0-3 by editing the existing entries, so the party list needs four
		/// non-null entries.
		/// </summary>
		private void SetCharacter()
		{
			// クエストNoを元に
			// クエストを参加してる場合はパーティ編成にいれる
			int num = LoadSceneParam.Instance.selectSideQuestNumber;
			if (PartySettingManager.Instance.s_currentSideQuest.ContainsKey (num)) {
				PartySettingManager.Instance.s_dispatchParty [0].partyCharaId = PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId01;
				PartySettingManager.Instance.s_dispatchParty [1].partyCharaId = PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId02;
				PartySettingManager.Instance.s_dispatchParty [2].partyCharaId = PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId03;
				PartySettingManager.Instance.s_dispatchParty [3].partyCharaId = PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId04;

				PartySettingManager.Instance.s_dispatchParty [0].memberId = PartySettingManager.Instance.s_currentSideQuest [num].member01Id;
				PartySettingManager.Instance.s_dispatchParty [1].memberId = PartySettingManager.Instance.s_currentSideQuest [num].member02Id;
				PartySettingManager.Instance.s_dispatchParty [2].memberId = PartySettingManager.Instance.s_currentSideQuest [num].member03Id;
				PartySettingManager.Instance.s_dispatchParty [3].memberId = PartySettingManager.Instance.s_currentSideQuest [num].member04Id;

				// 編成している人が解雇済みかチェックする
				Dictionary<string, CharaStatus.S_MemberChara> memberCharaDic = CharaStatusManager.Instance.s_memberCharaDic;
				string key = PartySettingManager.Instance.s_dispatchParty [0].memberId.ToString () + PartySettingManager.Instance.s_dispatchParty [0].partyCharaId.ToString ();
				if (memberCharaDic.ContainsKey (key) && memberCharaDic [key].dismissFlag == 1) {
					PartySettingManager.Instance.s_dispatchParty [0].partyCharaId = -1;
					PartySettingManager.Instance.s_dispatchParty [0].memberId = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].member01Id = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId01 = -1;
					List<PartySetting.S_DispatchPartyPreset> presetDispatchParty = PartySettingManager.Instance.s_dispatchPartyPreset;
					for(int i = 0; i < presetDispatchParty.Count; i++){
						// Presets are matched by chara id only, so any preset position holding
						// this character is cleared along with its member id.
						if (presetDispatchParty [i].presetChara01Id == memberCharaDic [key].memberCharaId) {
							presetDispatchParty [i].presetChara01Id = -1;
							presetDispatchParty [i].presetmember01Id = -1;
						}
						if (presetDispatchParty [i].presetChara02Id == memberCharaDic [key].memberCharaId) {
							presetDispatchParty [i].presetChara02Id = -1;
							presetDispatchParty [i].presetmember02Id = -1;
						}
						if (presetDispatchParty [i].presetChara03Id == memberCharaDic [key].memberCharaId) {
							presetDispatchParty [i].presetChara03Id = -1;
							presetDispatchParty [i].presetmember03Id = -1;
						}
						if (presetDispatchParty [i].presetChara04Id == memberCharaDic [key].memberCharaId) {
							presetDispatchParty [i].presetChara04Id = -1;
							presetDispatchParty [i].presetmember04Id = -1;
						}
					}
				}

				// Same dismissal check for slot 1, clearing the quest's second member fields.
				string key2 = PartySettingManager.Instance.s_dispatchParty [1].memberId.ToString () + PartySettingManager.Instance.s_dispatchParty [1].partyCharaId.ToString ();
				if (memberCharaDic.ContainsKey (key2) && memberCharaDic [key2].dismissFlag == 1) {
					PartySettingManager.Instance.s_dispatchParty [1].partyCharaId = -1;
					PartySettingManager.Instance.s_dispatchParty [1].memberId = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].member02Id = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId02 = -1;
					List<PartySetting.S_DispatchPartyPreset> presetDispatchParty = PartySettingManager.Instance.s_dispatchPartyPreset;
					for(int i = 0; i < presetDispatchParty.Count; i++){
						if (presetDispatchParty [i].presetChara01Id == memberCharaDic [key2].memberCharaId) {
							presetDispatchParty [i].presetChara01Id = -1;
							presetDispatchParty [i].presetmember01Id = -1;
						}
						if (presetDispatchParty [i].presetChara02Id == memberCharaDic [key2].memberCharaId) {
							presetDispatchParty [i].presetChara02Id = -1;
							presetDispatchParty [i].presetmember02Id = -1;
						}
						if (presetDispatchParty [i].presetChara03Id == memberCharaDic [key2].memberCharaId) {
							presetDispatchParty [i].presetChara03Id = -1;
							presetDispatchParty [i].presetmember03Id = -1;
						}
						if (presetDispatchParty [i].presetChara04Id == memberCharaDic [key2].memberCharaId) {
							presetDispatchParty [i].presetChara04Id = -1;
							presetDispatchParty [i].presetmember04Id = -1;
						}
					}
				}

				// Same dismissal check for slot 2, clearing the quest's third member fields.
				string key3 = PartySettingManager.Instance.s_dispatchParty [2].memberId.ToString () + PartySettingManager.Instance.s_dispatchParty [2].partyCharaId.ToString ();
				if (memberCharaDic.ContainsKey (key3) && memberCharaDic [key3].dismissFlag == 1) {
					PartySettingManager.Instance.s_dispatchParty [2].partyCharaId = -1;
					PartySettingManager.Instance.s_dispatchParty [2].memberId = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].member03Id = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId03 = -1;
					List<PartySetting.S_DispatchPartyPreset> presetDispatchParty = PartySettingManager.Instance.s_dispatchPartyPreset;
					for(int i = 0; i < presetDispatchParty.Count; i++){
						if (presetDispatchParty [i].presetChara01Id == memberCharaDic [key3].memberCharaId) {
							presetDispatchParty [i].presetChara01Id = -1;
							presetDispatchParty [i].presetmember01Id = -1;
						}
						if (presetDispatchParty [i].presetChara02Id == memberCharaDic [key3].memberCharaId) {
							presetDispatchParty [i].presetChara02Id = -1;
							presetDispatchParty [i].presetmember02Id = -1;
						}
						if (presetDispatchParty [i].presetChara03Id == memberCharaDic [key3].memberCharaId) {
							presetDispatchParty [i].presetChara03Id = -1;
							presetDispatchParty [i].presetmember03Id = -1;
						}
						if (presetDispatchParty [i].presetChara04Id == memberCharaDic [key3].memberCharaId) {
							presetDispatchParty [i].presetChara04Id = -1;
							presetDispatchParty [i].presetmember04Id = -1;
						}
					}
				}

				// Same dismissal check for slot 3, clearing the quest's fourth member fields.
				string key4 = PartySettingManager.Instance.s_dispatchParty [3].memberId.ToString () + PartySettingManager.Instance.s_dispatchParty [3].partyCharaId.ToString ();
				if (memberCharaDic.ContainsKey (key4) && memberCharaDic [key4].dismissFlag == 1) {
					PartySettingManager.Instance.s_dispatchParty [3].partyCharaId = -1;
					PartySettingManager.Instance.s_dispatchParty [3].memberId = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].member04Id = -1;
					PartySettingManager.Instance.s_currentSideQuest [num].dispathCharaId04 = -1;
					List<PartySetting.S_DispatchPartyPreset> presetDispatchParty = PartySettingManager.Instance.s_dispatchPartyPreset;
					for(int i = 0; i < presetDispatchParty.Count; i++){
						if (presetDispatchParty [i].presetChara01Id == memberCharaDic [key4].memberCharaId) {
							presetDispatchParty [i].presetChara01Id = -1;
							presetDispatchParty [i].presetmember01Id = -1;
						}
						if (presetDispatchParty [i].presetChara02Id == memberCharaDic [key4].memberCharaId) {
							presetDispatchParty [i].presetChara02Id = -1;
							presetDispatchParty [i].presetmember02Id = -1;
						}
						if (presetDispatchParty [i].presetChara03Id == memberCharaDic [key4].memberCharaId) {
							presetDispatchParty [i].presetChara03Id = -1;
							presetDispatchParty [i].presetmember03Id = -1;
						}
						if (presetDispatchParty [i].presetChara04Id == memberCharaDic [key4].memberCharaId) {
							presetDispatchParty [i].presetChara04Id = -1;
							presetDispatchParty [i].presetmember04Id = -1;
						}
					}
				}

				// A quest already under way finishes here, and the loop below runs only when the
				// quest has no record yet.
				return;
			}

			for(int i = 0; i < PartySettingManager.Instance.s_dispatchParty.Count; i++)
			{
				int charaId = PartySettingManager.Instance.s_dispatchParty[i].partyCharaId;

				ImageGroup imageGrp = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId);
				if (imageGrp == null) {
					continue;
				}
			}
		}
		/// <summary>
		/// For each slot whose chara id has character image data, shows its close button and brings
		/// it to the front. Slots without image data keep their current button state.
		/// cloasButtonList must already be filled by Initialize, with at least as many entries as
		/// the dispatch party.
		/// </summary>
		public void SetActiveCloseButton(){
			for (int i = 0; i < PartySettingManager.Instance.s_dispatchParty.Count; i++) {
				int charaId = PartySettingManager.Instance.s_dispatchParty [i].partyCharaId;

				ImageGroup imageGrp = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation (charaId);
				if (imageGrp == null) {
					continue;
				}

				cloasButtonList [i].SetActive (true);
				cloasButtonList [i].gameObject.transform.SetAsLastSibling ();
			}
		}

	}


}
