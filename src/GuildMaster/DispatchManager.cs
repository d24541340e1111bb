/*
 * Manages the four-slot battle and dispatch parties stored in PartySettingManager, plus four saved
 * presets for each party type. DispatchSceneManager edits the live party lists in place.
 * AddDispatchChara fills a slot or inserts one, while RemoveDispatchChara and Clear overwrite
 * slots with -1 entries, so the list length stays the same. DispatchPartyList keeps its own id
 * list for each preset, and Set also writes a matching preset record into PartySettingManager.
 * Both classes are lazily created singletons reached through Instance, and they read and write the
 * manager's lists directly rather than copies.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GuildMaster
{
	public class DispatchSceneManager
	{
		/// <summary>
		/// Number of slots in one party. Once a list reaches this length, AddDispatchChara
		/// overwrites slots instead of inserting.
		/// </summary>
		public static readonly int ListCount = 4;
		public enum PartyType
		{
			Battle 			= 0,
			Dispatch 		= 1,
		}

		/// <summary>
		/// Created by Instance on first read, with no locking, and never reset afterwards.
		/// </summary>
		private static DispatchSceneManager instance;
        public static DispatchSceneManager Instance
        {
            get
			{
                if (instance == null)
				{
                    instance = new DispatchSceneManager();
                }
                return instance;
            }
        }

		/// <summary>
		/// Puts charaId into slot index of the chosen party and returns every slot's partyCharaId
		/// in order, using -1 for a null slot. The member id, and for a battle party the current
		/// speed, come from the member whose memberCharaId equals charaId. When no member matches,
		/// memberId stays -1 and speed stays 0.
		/// </summary>
		public List<int> AddDispatchChara(int index, int charaId, PartyType type)
		{
			List<int> idList = new List<int>();
			if (type == PartyType.Battle)
			{
				int tmpCharaId = charaId;
				int spdvalue = 0;
				Dictionary<int, KeyValuePair<string, CharaStatus.S_MemberChara>> list
					= CharaStatusManager.Instance.s_memberCharaDic.ToDictionary(param => param.Value.memberCharaId);
				int memberId = -1;
				if(list.ContainsKey(charaId))
				{
					memberId = list[charaId].Value.memberId;
					spdvalue = list[charaId].Value.nowSpdValue;
				}
				// Slot ids are 1-based, so index 2 becomes id 3.
				int id = index + 1;
				PartySetting.S_BattleParty data
					= new PartySetting.S_BattleParty(id, memberId, tmpCharaId, spdvalue, 0);
				// A full list is overwritten in place. A shorter list gets an insert, which shifts
				// later entries: with three entries and index 0, the old slots 0-2 move to 1-3.
				if (PartySettingManager.Instance.s_battleParty.Count == ListCount)
				{
					PartySettingManager.Instance.s_battleParty[index] = data;
				}
				else
				{
					PartySettingManager.Instance.s_battleParty.Insert(index, data);
				}

				// The returned ids are a new list, so later edits to the party do not change it.
				for(int i = 0; i < PartySettingManager.Instance.s_battleParty.Count; i++)
				{
					if (PartySettingManager.Instance.s_battleParty[i] != null)
					{
						idList.Add(PartySettingManager.Instance.s_battleParty[i].partyCharaId);
					}
					else
					{
						idList.Add(-1);
					}
				}
			}
			else
			{
				int tmpCharaId = charaId;
				Dictionary<int, KeyValuePair<string, CharaStatus.S_MemberChara>> list
					= CharaStatusManager.Instance.s_memberCharaDic.ToDictionary(param => param.Value.memberCharaId);
				int memberId = -1;
				if(list.ContainsKey(charaId))
				{
					memberId = list[charaId].Value.memberId;
				}
				int id = index + 1;
				PartySetting.S_DispatchParty data
					= new PartySetting.S_DispatchParty(id, memberId, tmpCharaId, 0);
				// Same overwrite-or-insert rule as the battle branch, but no speed value is
				// recorded.
				if (PartySettingManager.Instance.s_dispatchParty.Count == ListCount)
				{
					PartySettingManager.Instance.s_dispatchParty[index] = data;
				}
				else
				{
					PartySettingManager.Instance.s_dispatchParty.Insert(index, data);
				}

				for(int i = 0; i < PartySettingManager.Instance.s_dispatchParty.Count; i++)
				{
					if (PartySettingManager.Instance.s_dispatchParty[i] != null)
					{
						idList.Add(PartySettingManager.Instance.s_dispatchParty[i].partyCharaId);
					}
					else
					{
						idList.Add(-1);
					}
				}
			}
			return idList;
		}

		/// <summary>
		/// Empties a slot by replacing it with an entry whose fields are all -1 except the 1-based
		/// id, so the list keeps its length. The index must already exist in the list.
		/// </summary>
		public void RemoveDispatchChara(int index, PartyType type)
		{
			int id = index + 1;
			if (type == PartyType.Battle)
			{
				PartySettingManager.Instance.s_battleParty[index]
					= new PartySetting.S_BattleParty(id, -1,-1, -1, -1);
			}
			else if (type == PartyType.Dispatch)
			{
				PartySettingManager.Instance.s_dispatchParty[index]
					= new PartySetting.S_DispatchParty(id, -1,-1, -1);
			}
		}

		/// <summary>
		/// True when any slot of the chosen party holds charaId. Cleared slots hold -1, so asking
		/// for -1 returns true after any RemoveDispatchChara or Clear.
		/// </summary>
		public bool CheckRegisterChara(int charaId, PartyType type)
		{
			bool result = false;
			if (type == PartyType.Battle)
			{
				PartySetting.S_BattleParty d = PartySettingManager.Instance.s_battleParty.Find(param => param.partyCharaId == charaId);
				if (d != null)
				{
					result = true;
				}
			}
			else if (type == PartyType.Dispatch)
			{
				PartySetting.S_DispatchParty d = PartySettingManager.Instance.s_dispatchParty.Find(param => param.partyCharaId == charaId);
				if (d != null)
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the manager's list itself, so any edit by the caller changes the shared party.
		/// </summary>
		public List<PartySetting.S_BattleParty> GetBattleCharaList()
		{
			return PartySettingManager.Instance.s_battleParty;
		}

		public List<PartySetting.S_DispatchParty> GetDispatchCharaList()
		{
			return PartySettingManager.Instance.s_dispatchParty;
		}

		/// <summary>
		/// Resets every battle slot, including its id, to -1. The dispatch party is left untouched.
		/// </summary>
		public void Clear()
		{
			for(int i = 0; i < PartySettingManager.Instance.s_battleParty.Count; i++)
			{
				PartySettingManager.Instance.s_battleParty[i]
					= new PartySetting.S_BattleParty(-1, -1,-1, -1, -1);
			}
		}
	}

	/// <summary>
	/// Stores preset id lists for each party type, four presets each, with every list starting as
	/// four -1 entries.
	/// </summary>
	public class DispatchPartyList
	{
		private List<int>[] dispatchCharaList;
		private List<int>[] battleCharaList;
		public static readonly int PresetCount = 4;


		private static DispatchPartyList instance;
        public static DispatchPartyList Instance
        {
            get
			{
                if (instance == null)
				{
                    instance = new DispatchPartyList();
                }
                return instance;
            }
        }

		public DispatchPartyList()
		{
			dispatchCharaList = new List<int>[PresetCount];
			battleCharaList = new List<int>[PresetCount];

			// The outer loop runs ListCount times over arrays sized PresetCount; both values are
			// 4.
			for(int i = 0; i < DispatchSceneManager.ListCount; i++)
			{
				dispatchCharaList[i] = new List<int>();
				battleCharaList[i] = new List<int>();
				for(int k = 0; k < PresetCount; k++)
				{
					dispatchCharaList[i].Add(-1);
					battleCharaList[i].Add(-1);
				}
			}
		}

		/// <summary>
		/// Stores the charaList object itself, not a copy, as preset index for the type, then
		/// writes a preset record into PartySettingManager at the same index. A chara id is taken
		/// from charaList only where the live party slot at that position is non-null; otherwise it
		/// is -1. The idList values are used as given. Both lists need at least four entries, and
		/// the preset list must already have an element at index.
		/// </summary>
		public void Set(int index, List<int> charaList, List<int> idList, DispatchSceneManager.PartyType type)
		{
			if (type == DispatchSceneManager.PartyType.Dispatch)
			{
				dispatchCharaList[index] = charaList;

				int m1 = -1;
				int m2 = -1;
				int m3 = -1;
				int m4 = -1;
				if (PartySettingManager.Instance.s_dispatchParty[0] != null)
				{
					m1 = charaList[0];
				}
				if (PartySettingManager.Instance.s_dispatchParty[1] != null)
				{
					m2 = charaList[1];
				}
				if (PartySettingManager.Instance.s_dispatchParty[2] != null)
				{
					m3 = charaList[2];
				}
				if (PartySettingManager.Instance.s_dispatchParty[3] != null)
				{
					m4 = charaList[3];
				}

				PartySetting.S_DispatchPartyPreset tmpDispatchPreset
					= new PartySetting.S_DispatchPartyPreset(index, idList[0], m1, 0, idList[1], m2, 0, idList[2], m3, 0, idList[3], m4, 0);
				PartySettingManager.Instance.s_dispatchPartyPreset[index] = tmpDispatchPreset;
			}
			else
			{
				battleCharaList[index] = charaList;

				int m1 = -1;
				int m2 = -1;
				int m3 = -1;
				int m4 = -1;
				if (PartySettingManager.Instance.s_battleParty[0] != null)
				{
					m1 = charaList[0];
				}
				if (PartySettingManager.Instance.s_battleParty[1] != null)
				{
					m2 = charaList[1];
				}
				if (PartySettingManager.Instance.s_battleParty[2] != null)
				{
					m3 = charaList[2];
				}
				if (PartySettingManager.Instance.s_battleParty[3] != null)
				{
					m4 = charaList[3];
				}

				PartySetting.S_BattlePartyPreset tmpBattlePreset
					= new PartySetting.S_BattlePartyPreset(index, idList[0], m1, 0, idList[1], m2, 0, idList[2], m3, 0, idList[3], m4, 0);
				PartySettingManager.Instance.s_battlePartyPreset[index] = tmpBattlePreset;
			}

		}

		/// <summary>
		/// Returns the stored list object, so a caller's edits change the preset. Battle selects
		/// the battle store; any other type selects the dispatch store.
		/// </summary>
		public List<int> Get(int index, DispatchSceneManager.PartyType type)
		{
			if(type == DispatchSceneManager.PartyType.Battle)
			{
				return battleCharaList[index];
			}
			return dispatchCharaList[index];
		}
	}
}
