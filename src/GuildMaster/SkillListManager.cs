/*
 * Builds in-memory lookup tables of adventurer and combat skills from DataBaseHolder_GuildMaster
 * and runs the two-step upgrade of an equipped combat skill. Initialize fills d_adventureSkillDic
 * keyed by skill id. It fills d_combatSkillDic keyed by skill id followed by level, resolving
 * category and material icons through GetItemSkillCategory. ClickSkillButton checks the level cap
 * set by a guild structure and the held materials, writes the costs into GuildStatusManager's
 * t_resourceItem and remembers the member and character ids. ClickStrengtheningButton must run
 * after it: it deducts those costs and raises the matching equipped skill level by one.
 * GetResource hands its results back through the resourceValue and defineName fields rather than a
 * return value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GuildMaster
{
	/// <summary>
	/// スキルリスト管理共通クラス
	/// </summary>
	public class SkillListManager
	{
		/// <summary>
		/// Created on first access to Instance and shared from then on.
		/// </summary>
		private static SkillListManager instance = null;
		/// <summary>
		/// Scratch output of GetResource: the held amount of the material last looked up, read
		/// right after each call.
		/// </summary>
		private int resourceValue;
		/// <summary>
		/// Set by ClickSkillButton and read by ClickStrengtheningButton to build the equipment key,
		/// so the two calls must use the same manager.
		/// </summary>
		private int setMemberId;
		private int setCharactorId;
		/// <summary>
		/// Scratch output of GetResource: the key of the material last looked up, copied into each
		/// T_ResourceItem.
		/// </summary>
		private string defineName = string.Empty;

		/// <summary>
		/// The constructor is public as well, so new SkillListManager() yields separate, empty
		/// tables that do not share state with Instance.
		/// </summary>
		public static SkillListManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SkillListManager();
				}

				return instance;
			}
		}

		/// <summary>
		/// Keyed by the skill id as a string, e.g. skill 7 is stored under "7".
		/// </summary>
		public Dictionary<string, SkillList.D_AdventureSkillList> d_adventureSkillDic { get; private set; }
		/// <summary>
		/// Keyed by skill id followed by level, e.g. skill 12 at level 3 is stored under "123".
		/// Each combat skill gets five entries.
		/// </summary>
		public Dictionary<string, SkillList.D_CombatSkillList> d_combatSkillDic { get; private set; }

		// コンストラクタ
		public SkillListManager()
		{
			// On a new object both properties are still null, so both dictionaries are always
			// created here.
			if (d_adventureSkillDic == null)
			{
				d_adventureSkillDic = new Dictionary<string, SkillList.D_AdventureSkillList>();
			}
			if (d_combatSkillDic == null)
			{
				d_combatSkillDic = new Dictionary<string, SkillList.D_CombatSkillList>();
			}
		}

		/// <summary>
		/// リストをクリア
		/// </summary>
		public void ClearList()
		{
			d_adventureSkillDic.Clear();
			d_combatSkillDic.Clear();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			// Dictionary.Add throws ArgumentException on an existing key, so calling Initialize a
			// second time without ClearList fails at the first repeated id.
			SetAdventureSkillList();
			SetCombatSkillList();
		}

		/// <summary>
		/// 冒険者スキルをリストにセット
		/// </summary>
		private void SetAdventureSkillList()
		{
			// Each row becomes one entry; two rows with the same id make Add throw.
			List<AdvSkill> _advSkillList = DataBaseHolder_GuildMaster.Instance.GetAdvSkillList();

			for (int i = 0; i < _advSkillList.Count; i++)
			{
				int skillId = _advSkillList[i].id;
				string showName = _advSkillList[i].showname;
				string iconImage = _advSkillList[i].icon_image;
				string iconImageSmall = _advSkillList[i].icon_image_small;
				// groupid and skillicon are both ids into the same item/skill category table. Only
				// each category's icon image name is kept.
				string groupIdImage = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(_advSkillList[i].groupid).iconimage;
				string skillIconImage = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(_advSkillList[i].skillicon).iconimage;
				string detailsText = _advSkillList[i].effecttext;

				SkillList.D_AdventureSkillList _d_advSkillList = new SkillList.D_AdventureSkillList(skillId,
					showName, iconImage, iconImageSmall, groupIdImage, skillIconImage, detailsText);
				d_adventureSkillDic.Add(skillId.ToString(), _d_advSkillList);
			}
		}

		/// <summary>
		/// 戦闘スキルをリストにセット
		/// </summary>
		private void SetCombatSkillList()
		{
			List<CombatSkill> _combatSkillList = DataBaseHolder_GuildMaster.Instance.GetCombatSkillList();
			string searchCombatSkillName = string.Empty;

			for (int i = 0; i < _combatSkillList.Count; i++)
			{
				int skillId = _combatSkillList[i].id;
				int groupId = _combatSkillList[i].groupid;
				string showName = _combatSkillList[i].showname;
				string iconImage = _combatSkillList[i].icon_image;
				string iconImageSmall = _combatSkillList[i].icon_image_small;
				string detailsText1 = _combatSkillList[i].detailstext1;
				// These values are set once per skill, outside the level loop. A level with no
				// CombatSkillData row therefore repeats the previous level's texts and costs. The
				// empty strings and -1 reach an entry only while no level row has been found yet.
				string detailsText2 = string.Empty;
				string detailsText3 = string.Empty;
				string groupIdImage = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(groupId).iconimage;
				string definename = _combatSkillList[i].definename;
				string levelupText = string.Empty;
				string useMaterial1Resouse = string.Empty;
				int useMaterial1 = -1;
				string useMaterial1Text = string.Empty;
				string useMaterial2Resouse = string.Empty;
				int useMaterial2 = -1;
				string useMaterial2Text = string.Empty;
				string useMaterial3Resouse = string.Empty;
				int useMaterial3 = -1;
				string useMaterial3Text = string.Empty;

				// 戦闘スキルレベルは5まで
				for (int j = 1; j <  6; j ++)
				{
					// Level rows are named by appending the level to the skill's definename, e.g.
					// "slash" at level 3 looks up "slash3".
					searchCombatSkillName = definename + j.ToString();
					CombatSkillData _combatSkillData = DataBaseHolder_GuildMaster.Instance.GetCombatSkillData(searchCombatSkillName);
					// The next level's row supplies the after-upgrade text. At level 5 this looks
					// up the suffix 6, so that entry gets an empty detailsText3 unless such a row
					// exists.
					CombatSkillData _nextCombatSkillData = DataBaseHolder_GuildMaster.Instance.GetCombatSkillData(definename + (j + 1).ToString());

					if (_combatSkillData != null)
					{
						detailsText2 = _combatSkillData.detailstext3;
						if (_nextCombatSkillData != null)
						{
							detailsText3 = _nextCombatSkillData.detailstext3;
						}
						else
						{
							detailsText3 = string.Empty;
						}
						levelupText = _combatSkillData.levelup;

						// Costs are copied as they are, even zero or negative. Only a positive
						// amount makes the code look up the material and fill its name and icon.
						useMaterial1 = _combatSkillData.payvalue1;
						useMaterial2 = _combatSkillData.payvalue2;
						useMaterial3 = _combatSkillData.payvalue3;

						if (useMaterial1 > 0)
						{
							int materialName = _combatSkillData.materialname1;
							ItemSkillCategory _itemSkillCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(materialName);
							useMaterial1Resouse = _itemSkillCategory.iconimage;
							useMaterial1Text = _itemSkillCategory.definename;
						}
						else
						{
							// An empty name marks the slot as unused; ClickSkillButton tests for
							// exactly this empty string.
							useMaterial1Resouse = string.Empty;
							useMaterial1Text = string.Empty;
						}

						if (useMaterial2 > 0)
						{
							int materialName = _combatSkillData.materialname2;
							ItemSkillCategory _itemSkillCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(materialName);
							useMaterial2Resouse = _itemSkillCategory.iconimage;
							useMaterial2Text = _itemSkillCategory.definename;
						}
						else
						{
							useMaterial2Resouse = string.Empty;
							useMaterial2Text = string.Empty;
						}

						if (useMaterial3 > 0)
						{
							int materialName = _combatSkillData.materialname3;
							ItemSkillCategory _itemSkillCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(materialName);
							useMaterial3Resouse = _itemSkillCategory.iconimage;
							useMaterial3Text = _itemSkillCategory.definename;
						}
						else
						{
							useMaterial3Resouse = string.Empty;
							useMaterial3Text = string.Empty;
						}
					}

					// Each useMaterialNText (the category definename) goes into the
					// useMaterialNResouse parameter and each icon image into useMaterialN.
					// ClickSkillButton later uses useMaterialNResouse as the key into
					// s_guildResourceItem.
					SkillList.D_CombatSkillList _d_combatSkillList = new SkillList.D_CombatSkillList(skillId,
					showName, j, iconImage, iconImageSmall, groupIdImage, detailsText1, detailsText2, detailsText3, levelupText,
					useMaterial1Text, useMaterial1Resouse, useMaterial1, useMaterial2Text, useMaterial2Resouse, useMaterial2,
					useMaterial3Text, useMaterial3Resouse, useMaterial3);
					// The key is built from the numeric skill id, not from definename, matching
					// the lookup in ClickSkillButton.
					searchCombatSkillName = skillId.ToString() + j.ToString();
					d_combatSkillDic.Add(searchCombatSkillName, _d_combatSkillList);
				}
			}
		}

		/// <summary>
		/// 強化ボタンをクリックしたとき
		/// </summary>
		public bool ClickSkillButton(int _skillId, int _skillLevel, int _memberId, int _memberCharaId)
		{
			int skillId = _skillId;
			int skillLevel = _skillLevel;
			// The ids are stored before any check, so they are replaced even when this method
			// returns false.
			setMemberId = _memberId;
			setCharactorId = _memberCharaId;

			// Looks the row up by id and level, unlike the lookup by name that SetCombatSkillList
			// uses.
			CombatSkillData combatSkillData =
				DataBaseHolder_GuildMaster.Instance.GetCombatSkillData(skillId, skillLevel);

			// The effect attribute chooses which guild structure caps the skill level: "physical"
			// uses structure 2, "magic" uses 4, and any other value falls back to 0.
			string combatSkillEffectType = combatSkillData.eff_attribute1;
			int structId = 0;
			// 物理攻撃の場合
			if (combatSkillEffectType ==  "physical")
			{
				structId = 2;
			}
			// 魔法攻撃の場合
			else if (combatSkillEffectType ==  "magic")
			{
				structId = 4;
			}
			GuildStatus.S_StructureStatus
				s_structureStatus = GuildStatusManager.Instance.s_structureStatus[structId];

			// e.g. with structLevel 3, a skill at level 2 may be upgraded, while a skill at level
			// 3 makes the method return false.
			int structLevel = s_structureStatus.structLevel;
			// スキルレベルが上限でなかったら
			if (skillLevel < structLevel)
			{
				string searchId = skillId.ToString() + skillLevel.ToString();
				// The entry for the current level holds the cost of upgrading from it, e.g. skill
				// 12 at level 2 reads key "122".
				SkillList.D_CombatSkillList _d_combatSkillList = d_combatSkillDic[searchId];
				string useMaterial1Resouse = _d_combatSkillList.useMaterial1Resouse;
				int useMaterial1 = _d_combatSkillList.useMaterialValue1;
				string useMaterial2Resouse = _d_combatSkillList.useMaterial2Resouse;
				int useMaterial2 = _d_combatSkillList.useMaterialValue2;
				string useMaterial3Resouse = _d_combatSkillList.useMaterial3Resouse;
				int useMaterial3 = _d_combatSkillList.useMaterialValue3;
				string definename = string.Empty;
				int value = 0;
				GuildStatus.T_ResourceItem _t_resourceItem = null;

				//1つ目に消費する素材をセット
				if (useMaterial1Resouse == string.Empty)
				{
					if(useMaterial2Resouse == string.Empty)
					{
						if(useMaterial3Resouse == string.Empty)
						{
							// No material is needed, so this clears t_resourceItem and
							// returns true.
							GuildStatusManager.Instance.t_resourceItem.Clear();
							return true;
						}
						else
						{
							GetResource(useMaterial3Resouse);

							// The held amount must be strictly greater than the cost, e.g. 5 held
							// against a cost of 3 passes, while 3 against 3 does not.
							if(resourceValue > useMaterial3)
							{
								GuildStatusManager.Instance.t_resourceItem.Clear();

								// GetResource has just set defineName to the material key being
								// checked, so each entry is filled right after its own GetResource
								// call.
								definename = this.defineName;
								value = useMaterial3;
								_t_resourceItem = new GuildStatus.T_ResourceItem(definename, value);
								GuildStatusManager.Instance.t_resourceItem.Add(_t_resourceItem);
								return true;
							}
							else
							{
								return false;
							}
						}
					}
					else
					{
						GetResource(useMaterial2Resouse);

						if(resourceValue > useMaterial2)
						{
							GuildStatusManager.Instance.t_resourceItem.Clear();

							definename = this.defineName;
							value = useMaterial2;
							_t_resourceItem = new GuildStatus.T_ResourceItem(definename, value);
							GuildStatusManager.Instance.t_resourceItem.Add(_t_resourceItem);

							if(useMaterial3Resouse == string.Empty)
							{
								return true;
							}
							else
							{
								GetResource(useMaterial3Resouse);

								if(resourceValue > useMaterial3)
								{
									definename = this.defineName;
									value = useMaterial3;
									_t_resourceItem = new GuildStatus.T_ResourceItem(definename, value);
									GuildStatusManager.Instance.t_resourceItem.Add(_t_resourceItem);
								}
								else
								{
									return false;
								}
							}
						}
						else
						{
							return false;
						}
					}
				}
				else
				{
					GetResource(useMaterial1Resouse);

					if(resourceValue > useMaterial1)
					{
						// Removes entries left by an earlier check so that only this upgrade's
						// costs remain.
						GuildStatusManager.Instance.t_resourceItem.Clear();

						definename = this.defineName;
						value = useMaterial1;
						_t_resourceItem = new GuildStatus.T_ResourceItem(definename, value);
						GuildStatusManager.Instance.t_resourceItem.Add(_t_resourceItem);

						if(useMaterial2Resouse == string.Empty)
						{
							return true;
						}
						else
						{
							GetResource(useMaterial2Resouse);

							if(resourceValue > useMaterial2)
							{
								definename = this.defineName;
								value = useMaterial2;
								_t_resourceItem = new GuildStatus.T_ResourceItem(definename, value);
								GuildStatusManager.Instance.t_resourceItem.Add(_t_resourceItem);
								
								if(useMaterial3Resouse == string.Empty)
								{
									return true;
								}
								else
								{
									GetResource(useMaterial3Resouse);

									if(resourceValue > useMaterial3)
									{
										definename = this.defineName;
										value = useMaterial3;
										_t_resourceItem = new GuildStatus.T_ResourceItem(definename, value);
										GuildStatusManager.Instance.t_resourceItem.Add(_t_resourceItem);
									}
									else
									{
										return false;
									}
								}
							}
							else
							{
								// Returning false here leaves the first material's entry in
								// t_resourceItem.
								return false;
							}
						}
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				return false;
			}
		// Reached only after the third material passed inside one of the two nested branches.
		return true;
		}

		/// <summary>
		/// 所持素材の数量を取得
		/// </summary>
		/// <param name="_useMaterialResource">Use material.</param>
		private void GetResource(string _useMaterialResource)
		{
			// Sets defineName before the lookup, so callers can read it afterwards as the key of
			// the material just checked.
			defineName = _useMaterialResource;
			GuildStatus.S_GuildResourceItem
				s_resourceGuildItem = GuildStatusManager.Instance.s_guildResourceItem[defineName];

			// The amount is only read here; nothing is reserved until ClickStrengtheningButton
			// deducts it.
			resourceValue = s_resourceGuildItem.resouceValue;
		}

		/// <summary>
		/// 強化ボタンをクリック時
		/// </summary>
		/// <param name="_skillId">Skill identifier.</param>
		public void ClickStrengtheningButton(int _skillId)
		{
			// Holds the entries written by the most recent ClickSkillButton call. The list is not
			// cleared after the deduction.
			List<GuildStatus.T_ResourceItem> _t_resourceItem = GuildStatusManager.Instance.t_resourceItem;

			foreach(GuildStatus.T_ResourceItem _resourceItem in _t_resourceItem)
			{
				string payResourceName = _resourceItem.payResourceName;
				int payValue = _resourceItem.payResourceValue;
				GuildStatus.S_GuildResourceItem
					s_resourceGuildItem = GuildStatusManager.Instance.s_guildResourceItem[payResourceName];

				// e.g. holding 10 of a material with a cost of 3 leaves 7.
				int subjectValue = s_resourceGuildItem.resouceValue - payValue;
				GuildStatusManager.Instance.s_guildResourceItem[payResourceName].resouceValue = subjectValue;
			}

			// Concatenates the ids stored by ClickSkillButton, e.g. member 2 and character 15 give
			// "215".
			string searchId = setMemberId.ToString() + setCharactorId.ToString();
			CharaStatus.S_EquipCombatSkill
				s_equipCombatSkill = CharaStatusManager.Instance.s_equipCombatSkill[searchId];

			// Only the first equipped slot whose id equals _skillId is raised by one. If no slot
			// matches, no level changes, although the materials have already been deducted.
			if (_skillId ==  s_equipCombatSkill.combatSkillId1)
			{
				int combatSkillLevelUpValue = s_equipCombatSkill.combatSkillLevel1 +1;
				CharaStatusManager.Instance.s_equipCombatSkill[searchId].combatSkillLevel1 = combatSkillLevelUpValue;
			}
			else if (_skillId ==  s_equipCombatSkill.combatSkillId2)
			{
				int combatSkillLevelUpValue = s_equipCombatSkill.combatSkillLevel2 + 1;
				CharaStatusManager.Instance.s_equipCombatSkill[searchId].combatSkillLevel2 = combatSkillLevelUpValue;
			}
			else if (_skillId ==  s_equipCombatSkill.combatSkillId3)
			{
				int combatSkillLevelUpValue = s_equipCombatSkill.combatSkillLevel3 + 1;
				CharaStatusManager.Instance.s_equipCombatSkill[searchId].combatSkillLevel3 = combatSkillLevelUpValue;
			}
			else if (_skillId ==  s_equipCombatSkill.combatSkillId4)
			{
				int combatSkillLevelUpValue = s_equipCombatSkill.combatSkillLevel4 + 1;
				CharaStatusManager.Instance.s_equipCombatSkill[searchId].combatSkillLevel4 = combatSkillLevelUpValue;
			}
			else if (_skillId ==  s_equipCombatSkill.combatSkillId5)
			{
				int combatSkillLevelUpValue = s_equipCombatSkill.combatSkillLevel5 + 1;
				CharaStatusManager.Instance.s_equipCombatSkill[searchId].combatSkillLevel5 = combatSkillLevelUpValue;
			}
		}
	}
}
