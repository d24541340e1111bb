/*
 * Handles a character card dropped onto one of four battle party slots. OnDrop reads the character
 * id from the dragged ViewItemParts and rejects characters already in the battle party. It then
 * loads the character's large party icon and works out the party index from this slot's object
 * name. If the slot already shows a portrait, it lowers the previous occupant's adventure skill
 * counts in PartySettingManager and removes that occupant's skill icons, dispatch entry and
 * portrait. It then registers the new character, counts up and shows its skills, plays its voice
 * and saves the state. Setup must run first, because new portraits are created under the object it
 * stores.
 */
using CaltaDex;
using CaltaDex.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using System.Linq;


namespace GuildMaster
{
	public class DropPartySelectMember : UIBaseObjectController,IDropHandler,IPointerEnterHandler,IPointerExitHandler
	{
		/// <summary>
		/// New portraits are first created under this object by UIManager.Create and then moved
		/// under this slot.
		/// </summary>
		GameObject parent;
		/// <summary>
		/// Holds the dragged object seen by the last OnDrop; only that call reads it.
		/// </summary>
		GameObject dropObject;

		/// <summary>
		/// Raised only at the end of a drop that got through every check, after party data is saved
		/// and the portrait placed.
		/// </summary>
		public UnityEvent onDrop = new UnityEvent();

		/// <summary>
		/// Must be called before any drop is handled, because OnDrop creates the portrait under
		/// this parent.
		/// </summary>
		public void Setup(GameObject _parent)
		{
			parent = _parent;
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (eventData.pointerDrag == null)
			{
				return;
			}
		}
		public void OnPointerExit(PointerEventData eventData)
		{
			if (eventData.pointerDrag == null)
			{
				return;
			}
		}

		//ドロップされた時のイベント
		public void OnDrop(PointerEventData eventData)
		{
			// A drop with no dragged object is ignored.
			if (eventData.pointerDrag == null)
			{
				return;
			}

			dropObject = eventData.pointerDrag;
			if(dropObject == null)
			{
				return;
			}

			// Only items with a ViewItemParts carry a character id, so anything else dropped here
			// is ignored.
			if (dropObject.GetComponent<ViewItemParts>() == null)
			{
				return;
			}

			int charaid = dropObject.GetComponent<ViewItemParts>().Id;
			//キャラクターIDを引っ込抜いてくれば良い

			if (DispatchSceneManager.Instance.CheckRegisterChara(charaid, DispatchSceneManager.PartyType.Battle))
			{
				// A character already in the battle party cannot fill a second slot, so the drop
				// changes nothing.
				return;
			}
			
			// The icon is loaded into ResourceManager before the portrait refers to it as
			// "chara/<name>" further down. It comes from the packed gameui.bin when that file
			// exists, and otherwise from a PNG at the same relative path under StreamingAssets.
			ResourceManager resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
			string charaResourcename = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaid).icon_party_big;

			if (resource.CheckGameUigisSpriteBinFile())
			{
				string fileName = "/gameui/chara/" + charaResourcename + ".png";

				resource.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
				SpriteData[] gameSpriteDatas = resource.spriteDataDic["/gameui/chara/"];

				// The packed entry is matched by its full path, for example
				// "/gameui/chara/<name>.png".
				SpriteData getGuiSprite = gameSpriteDatas.ToList().Find(data => data.fileName == fileName);
				resource.LoadBinSprite(getGuiSprite.fileName, getGuiSprite.fileData, -10);
			}
			else
			{
				string pngPath = Application.streamingAssetsPath + "/gameui/chara/" + charaResourcename + ".png";
				resource.Load(pngPath, -10);
			}

			string gameObjectName = gameObject.name;
			int index = -1;
			string xoffsetUigisStr = string.Empty;
			string interval = string.Empty;
			
			// The slot is known only by this object's name. party_area_pset1 to party_area_pset4
			// give party index 0 to 3 and the two G_Uigis keys for that row's skill icons. For
			// example, party_area_pset3 gives index 2, party_area_skill_p3 and
			// party_area_skillset3. Any other name returns here, after the icon has already been
			// loaded.
			if (gameObjectName == "party_area_pset1")
			{
				index = 0;
				xoffsetUigisStr = "party_area_skill_p1";
				interval = "party_area_skillset1";
			}
			else if (gameObjectName == "party_area_pset2")
			{
				index = 1;
				xoffsetUigisStr = "party_area_skill_p2";
				interval = "party_area_skillset2";
			}
			else if (gameObjectName == "party_area_pset3")
			{
				index = 2;
				xoffsetUigisStr = "party_area_skill_p3";
				interval = "party_area_skillset3";
			}
			else if (gameObjectName == "party_area_pset4")
			{
				index = 3;
				xoffsetUigisStr = "party_area_skill_p4";
				interval = "party_area_skillset4";
			}
			else
			{
				//対応するスロットがない場合
				return;
			}

			// Skill icon rows are numbered from 1, so index 2 looks up PartySkill/PartySkillIcon3.
			int pnum = index + 1;
            GameObject skillsIcons = GameObject.Find("PartySkill/PartySkillIcon" + pnum).gameObject;

			//もし該当のオブジェクトがすでにあれば削除する
			ImageController imageobject = this.gameObject.GetComponentInChildren<ImageController>();
			// An ImageController child means the slot already holds a portrait, so the previous
			// occupant is taken out before the new one goes in.
			if (imageobject != null)
			{
				// The previous occupant is read from the saved battle party at this index, not
				// from the portrait.
				int memberId = PartySettingManager.Instance.s_battleParty[index].memberId;
				int partyCharaId = PartySettingManager.Instance.s_battleParty[index].partyCharaId;

				//アドベンチャースキルを外す場合はアドベンチャースキルのレベルを下げる

				List<int> advSkillIds = new List<int>();
				// Equipped skills are keyed by member id and chara id joined as text; for example,
				// member 3 and chara 12 give "312".
				advSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId1);
				advSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId2);
				advSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId3);
				advSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId4);

				// Each of the four skill ids found in s_battleSkill has its count lowered by one,
				// and the entry is rewritten with the previous member id. Ids missing from the
				// table are left alone.
				for (int i = 0; i < advSkillIds.Count; i++)
				{
					int adventureCount = 0; // ライブラリで確認したスキルのカウント
                    if (PartySettingManager.Instance.s_battleSkill.ContainsKey(advSkillIds[i]))
                    {
                    	adventureCount = PartySettingManager.Instance.s_battleSkill[advSkillIds[i]].battleSkillCount - 1;

                    	var temp = new PartySetting.S_BattleSkill(advSkillIds[i], memberId, adventureCount);
                    	PartySettingManager.Instance.s_battleSkill[advSkillIds[i]] = temp;
                    }
				}
				//アドベンチャースキルを見つける
                IconSkill[] skilliconObjects = skillsIcons.GetComponentsInChildren<IconSkill>();
                // Every IconSkill in this slot's skill row is destroyed so the new character's
                // icons do not sit beside the old ones.
                if (skilliconObjects != null)
                {
                    foreach(var skillicon in skilliconObjects)
                    {
                        if(skillicon != null)
                        {
                            Destroy(skillicon.gameObject);
                        }
                    }
                }

                // The old dispatch entry is removed before AddDispatchChara below fills the same
                // index.
                DispatchSceneManager.Instance.RemoveDispatchChara(index, DispatchSceneManager.PartyType.Battle);

                Destroy(imageobject.gameObject);
			}

			DispatchSceneManager.Instance.AddDispatchChara(index, charaid, DispatchSceneManager.PartyType.Battle);

			// s_memberCharaDic is re-keyed by memberCharaId to find the member that owns the
			// dropped character. ToDictionary throws if two entries share a memberCharaId.
			var charaFromCharacaId = CharaStatusManager.Instance.s_memberCharaDic.ToDictionary(a => a.Value.memberCharaId);
			int monsterId = charaFromCharacaId[charaid].Value.memberId; // メンバーID
			// This is the same member-then-chara text key, used further down to find the party
			// voice.
			string memberIndex = monsterId.ToString() + charaid.ToString();

			List<int> AdvSkillIds = new List<int>();
			AdvSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[monsterId.ToString() + charaid.ToString()].adventureSkillId1);
			AdvSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[monsterId.ToString() + charaid.ToString()].adventureSkillId2);
			AdvSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[monsterId.ToString() + charaid.ToString()].adventureSkillId3);
			AdvSkillIds.Add(CharaStatusManager.Instance.s_equipAdvSkill[monsterId.ToString() + charaid.ToString()].adventureSkillId4);

			// The skill row's position comes from this slot's disp_x and disp_y, and the
			// HorizontalLayoutGroup spacing comes from initial_value of the interval record.
			G_Uigis gUitisData = DataBaseHolder_GuildMaster.Instance.GetGUigis(xoffsetUigisStr);
			skillsIcons.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)gUitisData.disp_x, (float)gUitisData.disp_y);

			G_Uigis gUitis = DataBaseHolder_GuildMaster.Instance.GetGUigis(interval);

			skillsIcons.GetComponent<HorizontalLayoutGroup>().spacing = (float)gUitis.initial_value;

			// Each equipped skill adds one to its count in s_battleSkill, or creates the entry
			// with count 1 if it is absent. Id 0 marks an empty equip slot and is neither counted
			// nor shown. For example, a skill already at 2 through another member becomes 3.
			for (int i = 0; i < AdvSkillIds.Count; i++)
			{
				int adventureCount = 0; // ライブラリで確認したスキルのカウント

				if (PartySettingManager.Instance.s_battleSkill.ContainsKey(AdvSkillIds[i]))
				{
					if (AdvSkillIds[i] != 0) // MEMO: 0は何もスキルが入っていない場合のスキルID
                    {
                    	adventureCount = PartySettingManager.Instance.s_battleSkill[AdvSkillIds[i]].battleSkillCount + 1;

                    	var temp = new PartySetting.S_BattleSkill(AdvSkillIds[i], monsterId, adventureCount);
                    	PartySettingManager.Instance.s_battleSkill[AdvSkillIds[i]] = temp;
                    }
				}
				else
				{
					//攻撃スキルを持っていない場合はkeyが検出されない
          			if (AdvSkillIds[i] != 0) // MEMO: 0は何もスキルが入っていない場合のスキルID
					{
						var temp = new PartySetting.S_BattleSkill(AdvSkillIds[i], monsterId, 1);
						PartySettingManager.Instance.s_battleSkill.Add(AdvSkillIds[i], temp);
					}
				}

				if (AdvSkillIds[i] != 0) // MEMO: 0は何もスキルが入っていない場合のスキルID
				{
					// Icons are named skill1 to skill4 after their equip position, and the
					// position i is also passed to Initialize.
					int xoffset = i + 1;
					IconSkill skillicon = UIManager.Create<IconSkill>(skillsIcons, "skill" + xoffset, string.Empty, false);

					CharaStatus.S_EquipAdventureSkill skill = CharaStatusManager.Instance.s_equipAdvSkill[monsterId.ToString() + charaid.ToString()];
					string iconName = string.Empty;

					// Takes the small icon of the skill equipped at position i, read from the same
					// record as the ids above.
					if (i == 0)
					{
						iconName = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill.adventureSkillId1).icon_image_small;
					}
					if (i == 1)
					{
						iconName = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill.adventureSkillId2).icon_image_small;
					}
					if (i == 2)
					{
						iconName = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill.adventureSkillId3).icon_image_small;
					}
					if (i == 3)
					{
						iconName = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(skill.adventureSkillId4).icon_image_small;
					}

					skillicon.Initialize("icon/", "common/", iconName, string.Empty, string.Empty, 1, i);
				}
			}

			string partySetVoice = PartySettingManager.Instance.t_partyVoice[memberIndex].partySetVoice;
			// Nothing plays when partySetVoice is empty.
			if (partySetVoice != string.Empty)
			{
				AudioManager.Instance.SeSetUp_ForGame(partySetVoice, (int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
				AudioManager.Instance.PlaySE((int)AudioManager.AUDIO_TYPE.AUDIO_SE1);
			}

			//状態を変化させ保存するメソッド
			PartySettingManager.Instance.SetVariableFlag();

			// The portrait is created under parent, then moved under this slot at local origin, so
			// the next drop on this slot finds it with GetComponentInChildren.
			ImageController child = UIManager.Create<ImageController>(parent, "item", string.Empty, false);
			{
				//アイコンを追加
				child.SetupComponent("chara/" + charaResourcename);
				child.transform.SetParent(this.gameObject.transform);
				child.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);
			}

			//イベントを発生
			onDrop.Invoke();
		}
	}
}
