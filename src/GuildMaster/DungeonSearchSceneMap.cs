/*
 * Builds the dungeon selection map: twelve floor slots are laid out from UI table rows, and each
 * floor's quest orders, taken in floor-then-id order, fill up to three hover parts on that floor's
 * slot, while floors with a set dungeon get a clickable entrance. Hovering goes through OnEnter
 * and OnExit, which share showfloor so the previously hovered slot is cleared when another is
 * entered. Clicking an entrance calls OnClickGoToDungeon. It either starts the dungeon at once or
 * opens a confirm dialog whose yes button runs WaitDialogClose. Both paths reset dungeon state,
 * copy party damage and load the DungeonSearch scene, through ChangeScene when a party voice was
 * chosen.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GuildMaster
{
	public class DungeonSearchSceneMap : UIBaseObjectController
	{
		/// <summary>
		/// Back and party buttons are handed in by Initialize; they are only touched to switch off
		/// their raycast targets when the scene change begins.
		/// </summary>
		private ButtonController backButton;
		private ButtonController partyButton;
		/// <summary>
		/// One DungeonAreaQuest per floor, added in floor order, so floor n sits at index n - 1;
		/// OnEnter relies on this.
		/// </summary>
		private readonly List<DungeonAreaQuest> dungeon_area_quest = new List<DungeonAreaQuest>();
		/// <summary>
		/// Number of floor slots; Initialize looks up children named dungeon_area_quest1 through
		/// dungeon_area_quest12.
		/// </summary>
		private readonly int dungeon_area_quest_count = 12;
		/// <summary>
		/// Floor of the last hovered quest part, or -1 before any hover.
		/// </summary>
		private int showfloor = -1;
		/// <summary>
		/// Voice picked at random from the party in Initialize; empty means no voice, and the scene
		/// is then loaded without ChangeScene.
		/// </summary>
		private string selectDungeonVoice = string.Empty;
		/// <summary>
		/// Set when ChangeScene is started and reset to null when the confirm dialog opens;
		/// WaitDialogClose checks it.
		/// </summary>
		private Coroutine yesCoroutine;

		public DungeonSearchSceneMap()
		{
		}

		public void Initialize(DungeonInfoArea dungeonInfoArea, ButtonController _backButton, ButtonController _partyButton)
		{
			List<int> floors = new List<int>();
			List<int> ids = new List<int>();
			backButton = _backButton;
			partyButton = _partyButton;
			// Copies every quest order into two parallel lists, sorted by floor and then by id.
			foreach (KeyValuePair<int, QuestSaveData.S_QuestOrder> item in QuestManager.Instance.s_questOrder.OrderBy((KeyValuePair<int, QuestSaveData.S_QuestOrder> p) => p.Value.questFloor).ThenBy((KeyValuePair<int, QuestSaveData.S_QuestOrder> p) => p.Value.questId))
			{
				floors.Add(item.Value.questFloor);
				ids.Add(item.Value.questId);
			}
			int id_count = 0;
			// All slots share one size from the dungeon_area_quest table row; positions come from
			// the rows with the numbered names.
			int AreaSix = DataBaseHolder_GuildMaster.Instance.GetGUigis("dungeon_area_quest").areawidth;
			int AreaSiy = DataBaseHolder_GuildMaster.Instance.GetGUigis("dungeon_area_quest").areaheight;
			// Orders are taken by floor, then id, so floors[k] and ids[k] stay paired. From here on,
			// ids are handed out in that order.
			floors = floors.OrderBy(delegate(int value)
			{
				return value;
			}).ToList();
			ids = ids.OrderBy(delegate(int value)
			{
				return ids.IndexOf(value);
			}).ToList();
			for (int i = 0; i < dungeon_area_quest_count; i++)
			{
				int count = 0;
				// Slots are numbered from 1, so loop index 0 is floor 1.
				int floorNum = i + 1;
				string name = "dungeon_area_quest" + floorNum;
				DungeonAreaQuest component = base.FindChild(base.gameObject, name).GetComponent<DungeonAreaQuest>();
				component.Initialize(floorNum);
				double x = 0.0;
				double y = 0.0;
				x = DataBaseHolder_GuildMaster.Instance.GetGUigis(name).disp_x;
				y = DataBaseHolder_GuildMaster.Instance.GetGUigis(name).disp_y;
				component.SetPosition(x, y);
				component.SetSize(new Vector2((float)AreaSix, (float)AreaSiy));
				// Holds one entry per quest order on this floor. Only counts 0, 1 and 2 have a
				// branch below, so at most three parts are lit on a slot.
				List<int> list = floors.FindAll((int n) => n == floorNum);
				using (List<int>.Enumerator enumerator2 = list.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						int floor = enumerator2.Current;
						// id_count runs across all floors. It advances once per filled slot and
						// takes the next id in floor order.
						int id = ids[id_count];
						// The first order on the floor uses part 1; the two branches below repeat
						// the same wiring for parts 2 and 3 with their own sound rows.
						if (count == 0)
						{
							component.SetActiveParts1(true);
							// The lambdas capture this iteration's id, floor and component, so
							// each part reports its own order to the info area.
							component.GetOnMouse1().onEnter.AddListener(delegate
							{
								OnEnter(dungeonInfoArea, component, id, floor);
							});
							component.GetOnMouse1().onExit.AddListener(delegate
							{
								OnExit(dungeonInfoArea, component);
							});
							component.GetOnMouse1().onEnter.AddListener(delegate
							{
								NormalButtonSelect("dungeon_area_q1_onmouse");
							});
							// Keys are questId + questFloor. Orders that share a sum, for example
							// id 5 on floor 3 and id 4 on floor 4 both give 8, share one key.
							Dictionary<int, KeyValuePair<int, QuestSaveData.S_QuestOrder>> dictionary = QuestManager.Instance.s_questOrder.GroupBy((KeyValuePair<int, QuestSaveData.S_QuestOrder> p) => p.Value.questId + p.Value.questFloor).ToDictionary(g => g.Key, g => g.First());
							// id + floor is the sum of this slot's own order, so the lookup hits
							// whenever the pair came from one order; a hit turns the entrance on.
							if (dictionary.ContainsKey(id + floor))
							{
								component.SetEntrance(true);
							}
							id_count++;
							count++;
						}
						else if (count == 1)
						{
							component.SetActiveParts2(true);
							component.GetOnMouse2().onEnter.AddListener(delegate
							{
								OnEnter(dungeonInfoArea, component, id, floor);
							});
							component.GetOnMouse2().onExit.AddListener(delegate
							{
								OnExit(dungeonInfoArea, component);
							});
							component.GetOnMouse2().onEnter.AddListener(delegate
							{
								NormalButtonSelect("dungeon_area_q2_onmouse");
							});
							Dictionary<int, KeyValuePair<int, QuestSaveData.S_QuestOrder>> dictionary2 = QuestManager.Instance.s_questOrder.GroupBy((KeyValuePair<int, QuestSaveData.S_QuestOrder> p) => p.Value.questId + p.Value.questFloor).ToDictionary(g => g.Key, g => g.First());
							if (dictionary2.ContainsKey(id + floor))
							{
								component.SetEntrance(true);
							}
							count++;
							id_count++;
						}
						else if (count == 2)
						{
							component.SetActiveParts3(true);
							component.GetOnMouse3().onEnter.AddListener(delegate
							{
								OnEnter(dungeonInfoArea, component, id, floor);
							});
							component.GetOnMouse3().onExit.AddListener(delegate
							{
								OnExit(dungeonInfoArea, component);
							});
							component.GetOnMouse3().onEnter.AddListener(delegate
							{
								NormalButtonSelect("dungeon_area_q3_onmouse");
							});
							Dictionary<int, KeyValuePair<int, QuestSaveData.S_QuestOrder>> dictionary3 = QuestManager.Instance.s_questOrder.GroupBy((KeyValuePair<int, QuestSaveData.S_QuestOrder> p) => p.Value.questId + p.Value.questFloor).ToDictionary(g => g.Key, g => g.First());
							if (dictionary3.ContainsKey(id + floor))
							{
								component.SetEntrance(true);
							}
							id_count++;
							count++;
						}
					}
				}
				// The entrance only gets listeners when DungeonManager has a set dungeon with this
				// floor id; the quest branches above may still have made it visible.
				DungeonSaveData.S_SetDungeon s_SetDungeon = DungeonManager.Instance.s_setDungeon.Find((DungeonSaveData.S_SetDungeon setDungeon) => setDungeon.dungeonFloorId == floorNum);
				if (s_SetDungeon != null)
				{
					component.GetEntrance().onUp.AddListener(delegate
					{
						OnClickGoToDungeon(floorNum);
						NormalButtonClick("dungeon_area_entrance1");
					});
					component.GetEntrance().onEnter.AddListener(delegate
					{
						OnEnterEntrance(dungeonInfoArea, floorNum);
						NormalButtonSelect("dungeon_area_entrance1");
					});
					component.GetEntrance().onExit.AddListener(delegate
					{
						OnExit(dungeonInfoArea, component);
					});
					component.SetEntrance(true);
				}
				dungeon_area_quest.Add(component);
			}
			// Collects the go-to-dungeon voice of each occupied party slot; partyCharaId -1 marks
			// an empty slot, and rows with no image group or an empty voice are skipped.
			List<PartySetting.S_BattleParty> list2 = PartySettingManager.Instance.s_battleParty.ToList();
			List<string> list3 = new List<string>();
			using (List<PartySetting.S_BattleParty>.Enumerator enumerator3 = list2.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					PartySetting.S_BattleParty party = enumerator3.Current;
					if (party.partyCharaId != -1)
					{
						List<ImageGroup> imageGroup = DataBaseHolder_GuildMaster.Instance.GetImageGroup();
						ImageGroup imageGroup2 = imageGroup.Find((ImageGroup x) => x.id == party.partyCharaId);
						if (imageGroup2 != null && imageGroup2.vo_godungeon != string.Empty)
						{
							list3.Add(imageGroup2.vo_godungeon);
						}
					}
				}
			}
			// With no voices, selectDungeonVoice keeps its empty value and both scene-change paths
			// load the scene directly.
			if (list3.Count <= 0)
			{
				return;
			}
			// Ordering by a fresh Guid shuffles the list, so the first entry is a random pick;
			// with voices A and B, either may be chosen on each Initialize.
			List<string> list4 = list3.OrderBy((string x) => Guid.NewGuid()).ToList();
			selectDungeonVoice = list4[0];
		}

		/// <summary>
		/// Plays the cursor sound named in the given UI row; when the row lookup returns null
		/// nothing plays.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string id = buttonUigisStr;
			G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(id);
			if (gUigis != null)
			{
				SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor);
				SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE();
			}
		}

		/// <summary>
		/// Same as NormalButtonSelect but uses the row's click sound.
		/// </summary>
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

		/// <summary>
		/// Click handler for a floor entrance, ignored while user input is blocked. With no one in
		/// the party it shows a notice and stops. Otherwise the message key depends on whether the
		/// floor has quest orders, and the dialog setting chooses between starting at once and
		/// asking first.
		/// </summary>
		private void OnClickGoToDungeon(int floor)
		{
			if (!StatusManager.isNotUserAction)
			{
				string text = string.Empty;
				List<PartySetting.S_BattleParty> list = PartySettingManager.Instance.s_battleParty.FindAll((PartySetting.S_BattleParty x) => x.partyCharaId != -1);
				List<KeyValuePair<int, QuestSaveData.S_QuestOrder>> list2 = QuestManager.Instance.s_questOrder.ToList().FindAll((KeyValuePair<int, QuestSaveData.S_QuestOrder> x) => x.Value.questFloor == floor);
				if (list.Count > 0)
				{
					// For example, a floor with no quest orders uses mes_selectfloor_startnoquest.
					text = ((list2.Count <= 0) ? "mes_selectfloor_startnoquest" : "mes_selectfloor_start");
				}
				else
				{
					text = "mes_guild_noparty";
					GameManager.Instance.DialogManager.NoticeCreate(text);
					return;
				}
				if (!CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
				{
					// Resets dungeon state for the chosen floor; WaitDialogClose runs the same
					// steps after a yes, so a change here has a twin there.
					LoadSceneParam.Instance.battleResultFlag = -1;
					DungeonManager.Instance.Set_SelectDungeon(floor);
					DungeonManager.Instance.ResetDataList(true);
					DungeonManager.Instance.SelectDungeon(floor);
					DungeonManager.Instance.SetStatusControl();
					DungeonManager.Instance.Set_TurnCount();
					DungeonManager.Instance.Set_UnitPosition(-1);
					DungeonManager.Instance.Set_SaveUnitPosition(floor, -1);
					// Emptying the table first keeps the Add calls below from meeting keys left by
					// an earlier run.
					if (DungeonManager.Instance.s_battleDamage.Count != 0)
					{
						DungeonManager.Instance.s_battleDamage.Clear();
					}
					foreach (PartySetting.S_BattleParty item in PartySettingManager.Instance.s_battleParty)
					{
						// The key joins memberId and partyCharaId as text, so memberId 2 with
						// partyCharaId 15 gives "215"; only members with a stored damage status
						// get an entry.
						string key = item.memberId + item.partyCharaId.ToString();
						if (CharaStatusManager.Instance.s_damageStatus.ContainsKey(key))
						{
							CharaStatus.S_DamageStatus sDamageStatus = CharaStatusManager.Instance.s_damageStatus[key];
							DungeonSaveData.S_BattleDamage value = new DungeonSaveData.S_BattleDamage(item.memberId, item.partyCharaId, sDamageStatus.damageHpValue, sDamageStatus.damageSpValue);
							DungeonManager.Instance.s_battleDamage.Add(key, value);
						}
					}
					if (selectDungeonVoice != string.Empty)
					{
						SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SeSetUp_ForGame(selectDungeonVoice);
						SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySE();
						// Unity runs ChangeScene up to its first yield inside StartCoroutine, so
						// the scene load is requested right after the voice starts.
						yesCoroutine = StartCoroutine(ChangeScene(floor));
					}
					else
					{
						SelectMap.Set(floor);
						SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.LoadScene("DungeonSearch");
					}
					// Turning off raycast targets on every slot part, each entrance and the two
					// header buttons stops further clicks while the scene changes.
					using (List<DungeonAreaQuest>.Enumerator enumerator2 = dungeon_area_quest.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							DungeonAreaQuest current2 = enumerator2.Current;
							current2.GetOnMouse1().ButtonComponent.image.raycastTarget = false;
							current2.GetOnMouse2().ButtonComponent.image.raycastTarget = false;
							current2.GetOnMouse3().ButtonComponent.image.raycastTarget = false;
							current2.GetEntrance().ButtonComponent.image.raycastTarget = false;
						}
					}
					backButton.ButtonComponent.image.raycastTarget = false;
					partyButton.ButtonComponent.image.raycastTarget = false;
				}
				else
				{
					// Cleared so WaitDialogClose skips its extra frame unless ChangeScene is
					// started after this point.
					yesCoroutine = null;
					GameManager.Instance.DialogManager.Create(text);
					// Old yes listeners are removed so only this floor's handler runs; the no
					// button gets an empty handler.
					GameManager.Instance.DialogManager.GetYesButtonEvent().onUp.RemoveAllListeners();
					GameManager.Instance.DialogManager.SetYesButtonEvent(delegate
					{
						StartCoroutine(WaitDialogClose(floor));
					});
					GameManager.Instance.DialogManager.SetNoButtonEvent(delegate
					{
					});
				}
			}
		}

		/// <summary>
		/// Runs after yes: marks the game as waiting, destroys the dialog, then polls at the end of
		/// each frame until IsCreateDialog returns true before starting the dungeon.
		/// </summary>
		private IEnumerator WaitDialogClose(int floor)
		{
			StatusManager.isWaiting = true;
			GameManager.Instance.DialogManager.Destory();
			WaitForEndOfFrame wait = new WaitForEndOfFrame();
			while (true)
			{
				if (GameManager.Instance.DialogManager.IsCreateDialog())
				{
					// If ChangeScene was started since the dialog opened, one more frame passes
					// before the setup.
					if (yesCoroutine != null)
					{
						yield return null;
					}
					LoadSceneParam.Instance.battleResultFlag = -1;
					DungeonManager.Instance.Set_SelectDungeon(floor);
					DungeonManager.Instance.ResetDataList(true);
					DungeonManager.Instance.SelectDungeon(floor);
					DungeonManager.Instance.SetStatusControl();
					DungeonManager.Instance.Set_TurnCount();
					DungeonManager.Instance.Set_UnitPosition(-1);
					DungeonManager.Instance.Set_SaveUnitPosition(floor, -1);
					if (DungeonManager.Instance.s_battleDamage.Count != 0)
					{
						DungeonManager.Instance.s_battleDamage.Clear();
					}
					foreach (PartySetting.S_BattleParty item in PartySettingManager.Instance.s_battleParty)
					{
						string key = item.memberId + item.partyCharaId.ToString();
						if (CharaStatusManager.Instance.s_damageStatus.ContainsKey(key))
						{
							CharaStatus.S_DamageStatus sDamageStatus = CharaStatusManager.Instance.s_damageStatus[key];
							DungeonSaveData.S_BattleDamage value = new DungeonSaveData.S_BattleDamage(item.memberId, item.partyCharaId, sDamageStatus.damageHpValue, sDamageStatus.damageSpValue);
							DungeonManager.Instance.s_battleDamage.Add(key, value);
						}
					}
					if (selectDungeonVoice != string.Empty)
					{
						SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SeSetUp_ForGame(selectDungeonVoice);
						SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySE();
						// No-button listeners are dropped before the voice path changes scene.
						GameManager.Instance.DialogManager.GetNoButtonEvent().onUp.RemoveAllListeners();
						yesCoroutine = StartCoroutine(ChangeScene(floor));
					}
					else
					{
						// The direct path clears isWaiting here; on the voice path ChangeScene
						// clears it.
						StatusManager.isWaiting = false;
						SelectMap.Set(floor);
						SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.LoadScene("DungeonSearch");
					}
					// Both dialog buttons are made inactive after the choice is handled.
					GameManager.Instance.DialogManager.GetYesButtonEvent().SetInteractive(false);
					GameManager.Instance.DialogManager.GetNoButtonEvent().SetInteractive(false);
					break;
				}
				yield return wait;
			}
			yield return null;
		}

		/// <summary>
		/// Clears the waiting flag set by WaitDialogClose, stores the floor in SelectMap and
		/// requests the DungeonSearch scene.
		/// </summary>
		private IEnumerator ChangeScene(int floor)
		{
			WaitForEndOfFrame wait = new WaitForEndOfFrame();
			StatusManager.isWaiting = false;
			SelectMap.Set(floor);
			SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.LoadScene("DungeonSearch");
			yield return null;
		}

		/// <summary>
		/// Hover handler for a quest part. If a part was hovered before, the slot at index
		/// showfloor - 1 is cleared first: after floor 5, hovering floor 3 clears
		/// dungeon_area_quest[4]. The info area shows the order only if its id is a key of
		/// s_questOrder.
		/// </summary>
		private void OnEnter(DungeonInfoArea infoArea, DungeonAreaQuest areaQuest, int id, int floor)
		{
			if (showfloor == -1)
			{
				showfloor = floor;
			}
			else
			{
				dungeon_area_quest[showfloor - 1].OnExit();
			}
			Dictionary<int, QuestSaveData.S_QuestOrder> s_questOrder = QuestManager.Instance.s_questOrder;
			if (s_questOrder.ContainsKey(id))
			{
				infoArea.SetParam(id);
			}
			showfloor = floor;
		}

		/// <summary>
		/// Shows the floor info for an entrance hover; showfloor is left unchanged.
		/// </summary>
		private void OnEnterEntrance(DungeonInfoArea infoArea, int floor)
		{
			infoArea.SetFloorInfo(floor);
		}

		/// <summary>
		/// Shared exit handler for quest parts and entrances: clears the info area and the slot's
		/// hover state.
		/// </summary>
		private void OnExit(DungeonInfoArea infoArea, DungeonAreaQuest areaQuest)
		{
			infoArea.OnExit();
			areaQuest.OnExit();
		}
	}
}
