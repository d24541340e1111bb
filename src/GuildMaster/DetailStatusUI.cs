/*
 * Runs the adventurer detail screen. It shows one character's portrait, race icon, stats, level
 * and experience, combat and adventure skill icons and four equipment slots. The player can page
 * through characters, drag items onto slots, remove them, and reinforce a skill or an equipped
 * item. Initialize finds the child images, texts and buttons by enum name and wires pointer, drag
 * and drop listeners, then calls SetParam, which redraws the character at pageIndex. pageIndex
 * indexes the battle party list when LoadSceneParam.Instance.isPartyCharaDetail is set and a
 * snapshot of member characters otherwise; the drop, close-button and reinforce handlers rebuild
 * the character key from it when they fire. Hovering a dragged item over a slot previews stat
 * changes through SetStatusTextRange, and the single reinforce callback acts on whichever of
 * skillReinforceFlag and itemReinforceFlag the last icon clicks left set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Events;

using TMPro;
using DG.Tweening;

using CaltaDex.UI;
using CaltaDex.System;

namespace GuildMaster
{
/// <summary>
/// Everything here depends on Initialize having run: the lists, pageIndex and the listeners are
/// filled only there.
/// </summary>
public class DetailStatusUI : BaseObjectController
{
	/// <summary>
	/// Values double as buttonList indexes. The first loop in Initialize checks Button's child i by
	/// position for a ButtonController, looks the button up by the enum name at i, and indexes
	/// buttonList by i. This lines up only while the navigation buttons are Button's first three
	/// children and no later direct child carries a ButtonController. The four slot close buttons
	/// are appended afterwards in weapon, armor, acc1, acc2 order, which puts them at 3 to 6.
	/// </summary>
	private enum ButtonType
	{
		adv02_btn_right,
		adv02_btn_left,
		adv02_btn_zoom,
		adv02_btn_equip_weapon_onmouse,
		adv02_btn_equip_armor_onmouse,
		adv02_btn_equip_acc1_onmouse,
		adv02_btn_equip_acc2_onmouse,
	}
	
	/// <summary>
	/// Initialize loops once per child of Text and looks each one up by the name at that index. The
	/// enum therefore needs an entry for every child, and textMeshList[(int)x] then resolves to the
	/// text named x. Each _range entry holds the bracketed preview delta for the stat 13 places
	/// before it, for example adv02_area_hp at 1 and adv02_area_hp_range at 14.
	/// </summary>
	private enum TextMeshType
	{
		adv02_area_charaname,
		adv02_area_hp,
		adv02_area_sp,
		adv02_area_atk,
		adv02_area_def,
		adv02_area_spd,
		adv02_area_res,
		adv02_area_prs,
		adv02_area_mrs,
		adv02_area_fire,
		adv02_area_water,
		adv02_area_thunder,
		adv02_area_light,
		adv02_area_dark,
		adv02_area_hp_range,
		adv02_area_sp_range,
		adv02_area_atk_range,
		adv02_area_def_range,
		adv02_area_spd_range,
		adv02_area_res_range,
		adv02_area_prs_range,
		adv02_area_mrs_range,
		adv02_area_fire_range,
		adv02_area_water_range,
		adv02_area_thunder_range,
		adv02_area_light_range,
		adv02_area_dark_range,
		adv02_area_exp_now,
		adv02_area_exp_max,
		adv02_area_level_now,
		adv02_area_class,
		adv02_area_race,
	}

	/// <summary>
	/// Initialize looks up one child of Image per index by the name at that index. The four
	/// _onmouse2 slot highlights at 27 to 30 are appended later from the slot containers in weapon,
	/// armor, acc1, acc2 order, so the casts reach them only when Image has exactly 27 children.
	/// adv02_icon_race and adv02_icon_class load from common/; the rest load from adventure/.
	/// </summary>
	private enum UIImageType
	{
		adv02_detail_bg,
		adv02_area_adv_image,
		adv02_equipment_bg,
		adv02_equip_weapon_bg,
		adv02_equip_armor_bg,
		adv02_equip_acc1_bg,
		adv02_equip_acc2_bg,
		infometion_tab_advdetail,
		adv02_area_equipclass,
		adv02_icon_race,
		adv02_icon_class,
		adv02_icon_hp,
		adv02_icon_sp,
		adv02_icon_atk,
		adv02_icon_def,
		adv02_icon_spd,
		adv02_icon_res,
		adv02_icon_prs,
		adv02_icon_mrs,
		adv02_icon_fire,
		adv02_icon_water,
		adv02_icon_thunder,
		adv02_icon_light,
		adv02_icon_dark,
		adv02_icon_exp,
		adv02_exp_slash,
		adv02_icon_level,
		adv02_btn_equip_weapon_onmouse2,
		adv02_btn_equip_armor_onmouse2,
		adv02_btn_equip_acc1_onmouse2,
		adv02_btn_equip_acc2_onmouse2,
	}
				
	/// <summary>
	/// Indexed by UIImageType; see that enum for how positions 27 to 30 get filled.
	/// </summary>
	private List<ImageController> uiList = new List<ImageController>();
	/// <summary>
	/// Indexed by TextMeshType.
	/// </summary>
	private List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();
	/// <summary>
	/// Indexed by ButtonType: navigation buttons first, then the four slot close buttons appended
	/// in Initialize.
	/// </summary>
	private List<ButtonController> buttonList = new List<ButtonController>();

	/// <summary>
	/// Set once the hooks of a slot close button are attached; indexed by ButtonType.
	/// </summary>
	private bool[] closeButtonEventAdded = new bool[Enum.GetValues(typeof(ButtonType)).Length];

	/// <summary>
	/// Snapshot of CharaStatusManager.Instance.s_memberCharaDic taken in Initialize, in the
	/// dictionary's enumeration order. Paging bounds use the live dictionary's Count, so both must
	/// keep the same size while this screen is open.
	/// </summary>
	public List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberCharaList = new List<KeyValuePair<string, CharaStatus.S_MemberChara>>();

	/// <summary>
	/// Initialize assigns the manager's own s_battleParty list here, a shared reference rather than
	/// a copy, so the paging bounds that read s_battleParty.Count match this list.
	/// </summary>
	public List<PartySetting.S_BattleParty> battlePartyList = new List<PartySetting.S_BattleParty>();

	/// <summary>
	/// Rebuilt by SetCombatSkill. A position equals the skill slot 0 to 4, which SkillEnhancement
	/// relies on when it refreshes the level text through detailWindow.id.
	/// </summary>
	public List<IconSkill> combatSkillIcon = new List<IconSkill>();
	
	/// <summary>
	/// Equipment slot icons keyed by hold number, cleared at the start of every SetEquipItem call.
	/// </summary>
	public Dictionary<int, IconSkill> equipItemIcon = new Dictionary<int, IconSkill>();
	
	/// <summary>
	/// Index of the shown character into battlePartyList or memberCharaList, chosen by
	/// isPartyCharaDetail. AddPage and SubPage wrap it at both ends and move it past unavailable
	/// entries.
	/// </summary>
	public int pageIndex = 0;

	private bool dispFlag = false;

	private int skilNumber;

	/// <summary>
	/// Item id from the last equipment icon click. Together with detailWindow.id it forms the
	/// held-item key used by the reinforce callback and ItemEnhancement.
	/// </summary>
	private int itemId;

	/// <summary>
	/// Child named Panel, hidden as soon as Initialize runs.
	/// </summary>
	private BaseObjectController blackPanel;

	private int equipItemNum;

	/// <summary>
	/// Set from ClickSkillButton's result when a combat skill icon is clicked. The reinforce
	/// callback runs its skill branch while this is true.
	/// </summary>
	public bool skillReinforceFlag = false;

	/// <summary>
	/// Set from ClickItemButton's result when an equipment icon is clicked. Neither kind of click
	/// clears the other flag, so after clicking a skill and then an item the reinforce callback can
	/// run both branches.
	/// </summary>
	public bool itemReinforceFlag = false;

	private CommonUI commonUI;

	/// <summary>
	/// Folder prefix handed to UISetupFromDB for this screen's own assets, as opposed to shared
	/// common/ ones.
	/// </summary>
	private readonly string LastDirectory = "adventure/";

	/// <summary>
	/// Must run once before any other member is used. Listeners are registered before the lists
	/// they index are filled; this works because the lambdas only run on later pointer events.
	/// SetParam comes last, after pageIndex and both character lists are loaded.
	/// </summary>
	public void Initialize(AdventurerDetailController detailController, CommonUI commonui, ZoomImage zoom, DetailWindowCommon detailWindow)
	{
		commonUI = commonui;

		// The black overlay child starts hidden.
		blackPanel = FindChild(gameObject, "Panel").GetComponent<BaseObjectController>();
		
		blackPanel.SetActive(false);
			
		// Containers for the two skill rows and the four equipment slots. Each is positioned from
		// the UI record of the same name, and any that has a DropEvent receives preview and drop
		// handling.
		string[] equipmentImage =
		{
			"adv02_area_combskill",
			"adv02_area_adventureskill",
			"adv02_area_equip_weapon",
			"adv02_area_equip_armor",
			"adv02_area_equip_acc1",
			"adv02_area_equip_acc2",
		};
		
		foreach (string task in equipmentImage)
		{
			GameObject child = FindChild(gameObject, "Button/" + task).gameObject;
			
			// The position comes from disp_x and disp_y of the UI record named like the container.
			child.GetComponent<BaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(task).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(task).disp_y);

			DropEvent dropEvent = child.GetComponent<DropEvent>();
			
			// A container without a DropEvent is only positioned.
			if (dropEvent != null)
			{
				dropEvent.Setup(child);

				// While a dragged item is over a slot, this shows the bracketed stat deltas for
				// the current character and hides the detail window's back panel.
				dropEvent.onEnter.AddListener
				(
					() => 
					{
						// The character is read from pageIndex when the event fires, not when the
						// listener was added, so the preview follows paging.
						int memberId = LoadSceneParam.Instance.isPartyCharaDetail ? battlePartyList[pageIndex].memberId : memberCharaList[pageIndex].Value.memberId;
						int memberCharaId = LoadSceneParam.Instance.isPartyCharaDetail ? battlePartyList[pageIndex].partyCharaId : memberCharaList[pageIndex].Value.memberCharaId;

						if(LoadSceneParam.Instance.isPartyCharaDetail)
						{
							memberId = battlePartyList[pageIndex].memberId;
							memberCharaId = battlePartyList[pageIndex].partyCharaId;
						}

						// The key is the two ids joined without a separator. For example, memberId
						// 1 and memberCharaId 23 give "123". The same rule indexes the
						// CharaStatusManager dictionaries throughout this class.
						string charaKey = memberId.ToString() + memberCharaId.ToString();

						SetStatusTextRange(charaKey, true);

						detailWindow.SetActiveBackPanel(false);
					}
				);

				// Leaving the slot clears all preview texts for the current character.
				dropEvent.onExit.AddListener
				(
					() =>
					{		
						int memberId = LoadSceneParam.Instance.isPartyCharaDetail ? battlePartyList[pageIndex].memberId : memberCharaList[pageIndex].Value.memberId;
						int memberCharaId = LoadSceneParam.Instance.isPartyCharaDetail ? battlePartyList[pageIndex].partyCharaId : memberCharaList[pageIndex].Value.memberCharaId;

						string charaKey = memberId.ToString() + memberCharaId.ToString();

						SetStatusTextRange(charaKey, false);
					}
				);

				// The steps run in this order: hide the slot highlights, clear the preview, commit
				// the equip through ItemListManager, then redraw the page, the slot icons and the
				// list highlight wiring.
				dropEvent.onDrop.AddListener
				(
					() =>
					{
						int imageNumber = 0;

						// task is this iteration's container name, captured per foreach pass, so
						// each slot's handler knows its own slot. Positions 27 to 30 are the four
						// onmouse2 highlights in uiList. A drop on either accessory slot hides
						// both accessory highlights, because a dragged accessory lights both.
						// Drops on the skill areas match no case and hide nothing.
						switch (task)
						{
							case "adv02_area_equip_weapon":
								imageNumber = 27;
								uiList[imageNumber].SetActive(false);
								break;
							case "adv02_area_equip_armor":
								imageNumber = 28;
								uiList[imageNumber].SetActive(false);
								break;
							case "adv02_area_equip_acc1":
							case "adv02_area_equip_acc2":
								imageNumber = 29;
								uiList[imageNumber].SetActive(false);
								imageNumber = 30;
								uiList[imageNumber].SetActive(false);
								break;
						}

						int memberId = 0;

						int memberCharaId = 0;
					
						if(LoadSceneParam.Instance.isPartyCharaDetail)
						{
							memberId = battlePartyList[pageIndex].memberId;
							memberCharaId = battlePartyList[pageIndex].partyCharaId;
						}
						else
						{
							memberId = memberCharaList[pageIndex].Value.memberId;
							memberCharaId = memberCharaList[pageIndex].Value.memberCharaId;
						}

						
						string charaKey = memberId.ToString() + memberCharaId.ToString();
						
						SetStatusTextRange(charaKey, false);

						// Only the character ids are passed; which item and slot get equipped is
						// left to ItemListManager.
						ItemListManager.Instance.SetEquipmentItem(memberId, memberCharaId);

						detailController.ChangeCharaPage(detailWindow);
			
						// Rebuilds the four slot icons from the character's s_equipItem entry as
						// it stands after SetEquipmentItem.
						SetEquipItem(detailController, detailWindow, charaKey);
			
						// Re-registers the list's hover and drag highlights, whose drag part
						// depends on each item's equip flag.
						SetEquipmentListPositionDisplay();
					}
				);
			}
		}
		
		// Creates one ImageController per child of Image, looked up by the UIImageType name at the
		// same index and set up from the UI database.
		Transform imageParent = FindChild(gameObject, "Image");

		for (int i = 0; i < imageParent.childCount; i++)
		{		
			string task = LastDirectory;

			// The race and class icons come from the shared common/ folder.
			if (i == (int)UIImageType.adv02_icon_class ||
			    i == (int)UIImageType.adv02_icon_race)
			{
				task = "common/";
			}

			uiList.Add(FindChild(imageParent.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());

			DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], task, Enum.GetName(typeof(UIImageType), i));
		}

		// Creates one text per child of Text, looked up by the TextMeshType name at the same
		// index; no folder is passed for texts.
		Transform textParent = FindChild(gameObject, "Text");

		for (int i = 0; i < textParent.childCount; i++)
		{
			textMeshList.Add(FindChild(textParent.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
			
			DBUtility_GuildMaster.Instance.UISetupFromDB(textMeshList[i], Enum.GetName(typeof(TextMeshType), i));
		}

		// Children without a ButtonController are skipped, yet buttonList is still indexed by
		// child position i; see ButtonType for the ordering this requires.
		Transform buttonParent = FindChild(gameObject, "Button");

		for (int i = 0; i < buttonParent.childCount; i++)
		{
			string task = "common/";
			
			if (buttonParent.GetChild(i).GetComponent<ButtonController>() == null)
			{
				continue;
			}
			
			// The navigation and zoom buttons use this screen's folder; any other button uses
			// common/.
			if (i == (int)ButtonType.adv02_btn_zoom
			    || i == (int)ButtonType.adv02_btn_right
			    || i == (int)ButtonType.adv02_btn_left)
			{
				task = LastDirectory;
			}
			
			buttonList.Add(FindChild(buttonParent.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());

			DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], task, Enum.GetName(typeof(ButtonType), i));

			// The name is copied into locals because the for variable i is a single variable
			// shared across iterations, so a lambda capturing i would see its final value. Each
			// button then plays the cursor and click sounds of its own UI record.
			string enterSe = Enum.GetName(typeof(ButtonType), i);

			buttonList[i].onEnter.AddListener(() => { NormalButtonSelect(enterSe); });
			
			string upSe = Enum.GetName(typeof(ButtonType), i);
						
			buttonList[i].onUp.AddListener(() => { NormalButtonClick(upSe); });
		}
		
		// Page navigation is added after the sound listeners registered in the loop above.
		buttonList[(int)ButtonType.adv02_btn_right].onUp.AddListener
		(
			()=>
			{
				AddPage(detailWindow, detailController);

			}			
		);

		buttonList[(int)ButtonType.adv02_btn_left].onUp.AddListener
		(
			()=>
			{
				SubPage(detailWindow, detailController);
			
			}			
		);

		// The zoom view receives the current page index, not a character key.
		buttonList[(int)ButtonType.adv02_btn_zoom].onUp.AddListener
		(
			()=>
			{
				zoom.CharaChange(pageIndex);
			}			
		);
		
		// The four slot containers. Their order must match ButtonType 3 to 6 and UIImageType 27 to
		// 30, because the buttons and highlights are appended in this order.
		string[] button =
		{
			"adv02_area_equip_weapon",
			"adv02_area_equip_armor",
			"adv02_area_equip_acc1",
			"adv02_area_equip_acc2",
		};
		
		// Highlight image names, paired by position with the containers above and loaded from
		// common/.
		string[] imageName =
		{
			"adv02_btn_equip_weapon_onmouse2",
			"adv02_btn_equip_armor_onmouse2",
			"adv02_btn_equip_acc1_onmouse2",
			"adv02_btn_equip_acc2_onmouse2",
		};
		
		int slotNumber = 0;
		
		foreach (string task in button)
		{		
			// GetComponentInChildren returns the first matching component on the container or its
			// descendants: one ButtonController set up as the slot's _close record and one
			// ImageController used as the slot highlight.
			GameObject child = FindChild(gameObject, "Button/" + task).gameObject;
			
			ButtonController buttonController = child.GetComponentInChildren<ButtonController>();
			
			ImageController itemSlotImage = child.GetComponentInChildren<ImageController>();
			
			DBUtility_GuildMaster.Instance.UISetupFromDB(buttonController, LastDirectory, task + "_close");

			DBUtility_GuildMaster.Instance.UISetupFromDB(itemSlotImage, "common/", imageName[slotNumber]);

			// Both start hidden. SetEquipItem shows the close button when the slot holds an item,
			// and SetEquipmentListPositionDisplay shows the highlight on hover or drag.
			buttonController.SetActive(false);

			itemSlotImage.SetActive(false);

			// Appending here places the close buttons at ButtonType 3 to 6 and the highlights at
			// UIImageType 27 to 30, given the counts described on those enums.
			buttonList.Add(buttonController);
			
			uiList.Add(itemSlotImage);

			slotNumber++;
		}
		
		// Highlights are wired before the character lists load, since this reads only the item
		// list and uiList.
		SetEquipmentListPositionDisplay();

		// Character data is loaded only now, after every listener that reads it has been
		// registered.
		memberCharaList = CharaStatusManager.Instance.s_memberCharaDic.ToList();

		battlePartyList = PartySettingManager.Instance.s_battleParty;

		// The starting page is the index clicked on the previous screen, used as given.
		pageIndex = LoadSceneParam.Instance.advListCharaClickNumber;

		// SetParam draws the first page, and the reinforce callback is registered once for the
		// whole screen.
		SetParam(detailController, detailWindow);

		SetReinforceButtonEvent(detailWindow);
	}

	/// <summary>
	/// Plays the cursor sound of the UI record with this name. A name without a record plays
	/// nothing.
	/// </summary>
	private void NormalButtonSelect(string buttonUigisStr)
	{
		G_Uigis uigis;

		string task = buttonUigisStr;
		
		uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(task);

		if (uigis == null)
		{
			return;
		}
		
		// The sound is configured on AudioManager first and then played.
		AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor);

		AudioManager.Instance.PlaySysSE();
	}
	
	/// <summary>
	/// Same lookup as NormalButtonSelect, but plays the record's click sound.
	/// </summary>
	private void NormalButtonClick(string buttonUigisStr)
	{
		G_Uigis uigis;

		string task = buttonUigisStr;
		
		uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(task);

		if (uigis == null)
		{
			return;
		}

		AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click);

		AudioManager.Instance.PlaySysSE();
	}
	
	/// <summary>
	/// Makes items in the inventory list light up the matching equipment slot while hovered or
	/// dragged: weapons light the weapon slot, armor the armor slot, and accessories both accessory
	/// slots. Each call adds listeners and removes none. Nothing happens when the list is null.
	/// </summary>
	private void SetEquipmentListPositionDisplay()
	{
		List<ItemIcon> itemIconList = ContentItemManager.Instance.ItemListContent;
	
		if (itemIconList != null)
		{
			// number is scratch shared by every lambda below. Each lambda sets it before use, so
			// its earlier value does not matter.
			int number = 0;

			foreach (var itemIcon in itemIconList)
			{
				if (itemIcon != null)
				{
					// Icons whose groupId is not Weapon, Armor or Accessory get no listeners.
					switch (itemIcon.groupId)
					{
						case (int)ItemData.ItemCategory.Weapon:

							// Declared inside the loop body, so each icon's lambdas share their
							// own flag. The flag keeps the highlight on when the pointer leaves
							// the icon during a drag.
							bool dragFlag1 = false;
							DragEvent drag1 = itemIcon.gameObject.GetComponent<DragEvent>();

							// The held-item key is hold number and item id joined by an
							// underscore; for example, id 3 and itemid 105 give "3_105".
							string weaponItem = itemIcon.id.ToString() + "_" + itemIcon.itemid.ToString();

							// Drag highlighting is wired only for items whose itemEquipFlag is not
							// 1. The hover highlighting below is wired for every weapon icon.
							if (ItemListManager.Instance.s_holdItem[weaponItem].itemEquipFlag != 1)
							{
								drag1.onBeginDrag.AddListener
								(
									() => 
									{ 
										dragFlag1 = true;
										number = (int)UIImageType.adv02_btn_equip_weapon_onmouse2; 
										uiList[number].SetActive(true);
										// SetAsLastSibling draws the highlight above its sibling
										// images.
										uiList[number].gameObject.transform.SetAsLastSibling();
									}
								);

								drag1.onEndDrag.AddListener
								(
									() => 
									{ 
										dragFlag1 = false;
										number = (int)UIImageType.adv02_btn_equip_weapon_onmouse2; 
										uiList[number].SetActive(false);
									}
								);
							}

							itemIcon.onEnter.AddListener
							(
								() => 
								{ 
									// The weapon hover checks the DragEvent's own dragFlag and
									// does nothing while that drag is in progress. The armor and
									// accessory hovers below do not make this check.
									if (drag1.dragFlag)
									{
										return;
									}

									number = (int)UIImageType.adv02_btn_equip_weapon_onmouse2; 
									uiList[number].SetActive(true); 
									uiList[number].gameObject.transform.SetAsLastSibling();
								}
							);

							itemIcon.onExit.AddListener
							(
								() =>
								{
									// Leaving the icon hides the highlight unless this icon's own
									// drag is in progress; in that case onEndDrag hides it.
									if (!dragFlag1)
									{
										number = (int)UIImageType.adv02_btn_equip_weapon_onmouse2;
										uiList[number].SetActive(false);
									}
								}
							);
							
							break;
						// Armor follows the weapon rules, using the armor highlight at position
						// 28.
						case (int)ItemData.ItemCategory.Armor:

							bool dragFlag2 = false;
							DragEvent drag2 = itemIcon.gameObject.GetComponent<DragEvent>();

							string armorItem = itemIcon.id.ToString() + "_" + itemIcon.itemid.ToString();

							// As with weapons, only armor whose itemEquipFlag is not 1 lights its
							// slot during a drag.
							if (ItemListManager.Instance.s_holdItem[armorItem].itemEquipFlag != 1)
							{
								drag2.onBeginDrag.AddListener
								(
									() => { 
										dragFlag2 = true;
										number = (int)UIImageType.adv02_btn_equip_armor_onmouse2; 
										uiList[number].SetActive(true);
										uiList[number].gameObject.transform.SetAsLastSibling();
									}
								);
				
								drag2.onEndDrag.AddListener
								(
									() => {
										dragFlag2 = false;
										number = (int)UIImageType.adv02_btn_equip_armor_onmouse2;
										uiList[number].SetActive(false);
									}
								);
							}

							itemIcon.onEnter.AddListener
							(
								() =>
								{									
									number = (int)UIImageType.adv02_btn_equip_armor_onmouse2;
									uiList[number].SetActive(true);
									uiList[number].gameObject.transform.SetAsLastSibling();
								}
							);
				
							itemIcon.onExit.AddListener
							(
								() =>
								{
									if (!dragFlag2)
									{
										number = (int)UIImageType.adv02_btn_equip_armor_onmouse2;
										uiList[number].SetActive(false);
									}
								}
							);

							break;
						// An accessory can go into either accessory slot, so both highlights light
						// and hide together.
						case (int)ItemData.ItemCategory.Accessory:

							bool dragFlag3 = false;
							DragEvent drag3 = itemIcon.gameObject.GetComponent<DragEvent>();

							string accItem = itemIcon.id.ToString() + "_" + itemIcon.itemid.ToString();

							// Dragging lights the accessory highlights only for accessories whose
							// itemEquipFlag is not 1.
							if (ItemListManager.Instance.s_holdItem[accItem].itemEquipFlag != 1)
							{
								drag3.onBeginDrag.AddListener
								(
									() =>
									{
										dragFlag3 = true;
										number = (int)UIImageType.adv02_btn_equip_acc1_onmouse2;
										uiList[number].SetActive(true);
										uiList[number].gameObject.transform.SetAsLastSibling();
										number = (int)UIImageType.adv02_btn_equip_acc2_onmouse2;
										uiList[number].SetActive(true);
										uiList[number].gameObject.transform.SetAsLastSibling();
									}
								);

								drag3.onEndDrag.AddListener
								(
									() => 
									{
										dragFlag3 = false;
										number = (int)UIImageType.adv02_btn_equip_acc1_onmouse2; 
										uiList[number].SetActive(false);
										number = (int)UIImageType.adv02_btn_equip_acc2_onmouse2;
										uiList[number].SetActive(false);
									}
					 			);
							}

							itemIcon.onEnter.AddListener
							(
								() =>
								{									
									number = (int)UIImageType.adv02_btn_equip_acc1_onmouse2;
									uiList[number].SetActive(true);
									uiList[number].gameObject.transform.SetAsLastSibling();
									number = (int)UIImageType.adv02_btn_equip_acc2_onmouse2;
									uiList[number].SetActive(true);
									uiList[number].gameObject.transform.SetAsLastSibling();
								}
							);
				
							itemIcon.onExit.AddListener
							(
								() =>
								{
									// Both highlights stay on while this accessory is being
									// dragged.
									if (!dragFlag3)
									{
										number = (int)UIImageType.adv02_btn_equip_acc1_onmouse2;
										uiList[number].SetActive(false);
										number = (int)UIImageType.adv02_btn_equip_acc2_onmouse2;
										uiList[number].SetActive(false);
									}
								}
							);

							break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Redraws the whole page for the character at pageIndex. It removes the old skill icons, loads
	/// the portrait and race sprites, rebuilds skill and equipment icons, then writes the name, HP
	/// and SP, stat values and level texts. The character key must be present in each
	/// CharaStatusManager dictionary read below.
	/// </summary>
	private void SetParam(AdventurerDetailController detailController, DetailWindowCommon detailWindow)
	{				
		int memberId = 0;

		int memberCharaId = 0;
		
		// Party view reads from the battle party slot; otherwise the member snapshot supplies the
		// ids.
		if (LoadSceneParam.Instance.isPartyCharaDetail)
		{
			memberId = battlePartyList[pageIndex].memberId;
			
			memberCharaId = battlePartyList[pageIndex].partyCharaId;
		}
		else
		{
			memberId = memberCharaList[pageIndex].Value.memberId;
				
			memberCharaId = memberCharaList[pageIndex].Value.memberCharaId;
		}
		
		string charaKey = memberId.ToString() + memberCharaId.ToString();

		// Old skill icons are removed before new ones are built. Unity's Destroy takes effect
		// after the current frame's update, so old and new icons coexist until then.
		int attackSkillNumber = FindChild(gameObject, "Button/adv02_area_combskill").childCount;

		if(attackSkillNumber > 0)
		{
			IconSkill[] attackSkillIconObject = FindChild(gameObject, "Button/adv02_area_combskill").GetComponentsInChildren<IconSkill>();
			foreach (var obj in attackSkillIconObject)
			{
				Destroy(obj.gameObject);
			}
		}

		int passiveSkillNumber = FindChild(gameObject, "Button/adv02_area_adventureskill").childCount;

		if(passiveSkillNumber > 0)
		{
			IconSkill[] passiveSkillIconObject = FindChild(gameObject, "Button/adv02_area_adventureskill").GetComponentsInChildren<IconSkill>();
			foreach (var obj in passiveSkillIconObject)
			{
				Destroy(obj.gameObject);
			}
		}

		// Found by name in the scene on each redraw.
		ResourceManager res = GameObject.Find("ResourceManager").GetComponent <ResourceManager>();

		// The portrait file name comes from the image relation record of this character id.
		string imageName = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(memberCharaId).image_chara;

		// There are two load paths: from the packed gameui.bin when ResourceManager reports it
		// present, otherwise from the PNG under StreamingAssets.
		if (res.CheckGameUigisSpriteBinFile())
		{
			string filePath = "/gameui/chara/";
			string fileName = filePath + imageName + ".png";
			
			// Sprite data for the chara folder is prepared from the bin, the entry whose fileName
			// equals the full path is loaded, and the folder's entry is removed from spriteDataDic
			// after the load.
			res.SetupSpriteData("gameui.bin", filePath, fileName);
			
			SpriteData[] list = res.spriteDataDic[filePath];

			SpriteData s = list.ToList().Find(x => x.fileName == fileName);
						
			res.LoadBinSprite(s.fileName, s.fileData, -10);

			res.spriteDataDic.Remove(filePath);
		}
		else
		{
			res.Load(Application.streamingAssetsPath + "/gameui/chara/" + imageName + ".png", 0);
		}

		// The image refers to the sprite as chara/ plus the image name, matching the folder it was
		// loaded from.
		uiList[(int)UIImageType.adv02_area_adv_image].ChangeSprite("chara/" + imageName);

		// The character record's equipclass value is the id passed to GetRace, whose iconimage
		// fills the adv02_area_equipclass image.
		int charaClassId = DataBaseHolder_GuildMaster.Instance.GetCharactor(memberCharaId).equipclass;

		string raceImageName = DataBaseHolder_GuildMaster.Instance.GetRace(charaClassId).iconimage;

		// Same two-path load as the portrait, for the race icon in the common folder.
		if (res.CheckGameUigisSpriteBinFile())
		{
			string filePath = "/gameui/common/";
			string fileName = filePath + raceImageName + ".png";
			
			res.SetupSpriteData("gameui.bin", filePath, fileName);
			
			SpriteData[] list = res.spriteDataDic[filePath];

			SpriteData s = list.ToList().Find(x => x.fileName == fileName);
						
			res.LoadBinSprite(s.fileName, s.fileData, -10);

			res.spriteDataDic.Remove(filePath);
		}
		else
		{
			res.Load(Application.streamingAssetsPath + "/gameui/common/" + raceImageName + ".png", -10);
		}

		uiList[(int)UIImageType.adv02_area_equipclass].ChangeSprite("common/" + raceImageName);

		#region 스킬
		
		// Skills are rebuilt first, then the equipment slots.
		SetCombatSkill(detailWindow, charaKey);
		
		SetAdventureSkill(detailWindow, charaKey);
			
		#endregion

		#region 장착아이템

		SetEquipItem(detailController, detailWindow, charaKey);

		#endregion

		#region Text
		
		// Maximum HP is the base value plus the change value. For example, nowHpValue 120 and
		// extHpValue 30 give 150.
		int hpValue = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowHpValue + CharaStatusManager.Instance.s_statusChangeValueDic[charaKey].extHpValue;
		
		int spValue = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowSpValue + CharaStatusManager.Instance.s_statusChangeValueDic[charaKey].extSpValue;
		
		// Shown HP is the maximum minus accumulated damage; SP follows the same rule.
		int nowHpValue = hpValue - CharaStatusManager.Instance.s_damageStatus[charaKey].damageHpValue;
		
		int nowSpValue = spValue - CharaStatusManager.Instance.s_damageStatus[charaKey].damageSpValue;
		
		// Current HP is clamped to 0..maximum. With a maximum of 150, damage 40 shows 110, and
		// damage 200 gives -50, which shows 0.
		if (nowHpValue >= hpValue)
		{
			nowHpValue = hpValue;
		}
		else if (nowHpValue <= 0)
		{
			nowHpValue = 0;
		}
		
		if (nowSpValue >= spValue)
		{
			nowSpValue = spValue;
		}
		else if (nowSpValue <= 0)
		{
			nowSpValue = 0;
		}
		
		// Looked up again here for the level and experience texts further down.
		CharaStatus.S_MemberChara memberChara = CharaStatusManager.Instance.s_memberCharaDic[charaKey];

		#region Status
		
		// Name, race and class all come from d_hireCharaData keyed by the character id alone.
		int memberCharaDataBaseNumber = memberChara.memberCharaId;

		textMeshList[(int)TextMeshType.adv02_area_charaname].text = CharaStatusManager.Instance.d_hireCharaData[memberCharaDataBaseNumber].hireCharaName;

		textMeshList[(int)TextMeshType.adv02_area_hp].text = nowHpValue.ToString();
		
		textMeshList[(int)TextMeshType.adv02_area_sp].text = nowSpValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_race].text = CharaStatusManager.Instance.d_hireCharaData[memberCharaId].hireCharaRace;	

		textMeshList[(int)TextMeshType.adv02_area_class].text = CharaStatusManager.Instance.d_hireCharaData[memberCharaId].hireCharaClass;	

		#endregion
		
		#region Value
		
		// Each stat shown is the change value plus the base value.
		CharaStatus.S_StatusChangeValue changeValue = CharaStatusManager.Instance.s_statusChangeValueDic[charaKey];
		
		int atkValue = changeValue.extAtkValue;

		int defValue = changeValue.extDefValue;

		int spdValue = changeValue.extSpdValue;
		
		int resValue = changeValue.extResValue;

		int preValue = changeValue.extPreValue;

		int mrsValue = changeValue.extMrsValue;

		int fireValue = changeValue.extFireValue;
		
		int waterValue = changeValue.extWaterValue;
		
		int thunderValue = changeValue.extThunderValue;
		
		int lightValue = changeValue.extLightValue;
		
		int darkValue = changeValue.extDarkValue;

		atkValue = atkValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowAtkValue;

		defValue = defValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowDefValue;

		spdValue = spdValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowSpdValue;

		resValue = resValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowResValue;

		preValue = preValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowPreValue;

		mrsValue = mrsValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowMrsValue;

		fireValue = fireValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowFireValue;
		
		waterValue = waterValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowWaterValue;
		
		thunderValue = thunderValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowThunderValue;
		
		lightValue = lightValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowLightValue;
		
		darkValue = darkValue + CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowDarkValue;

		// Each stat is clamped to 0..999. For example, base attack 950 plus change 80 gives 1030,
		// which shows 999, and a total of -5 shows 0.
		if (atkValue > 999)
		{
			atkValue = 999;
		}

		if (atkValue < 0)
		{
			atkValue = 0;
		}

		if (defValue > 999)
		{
			defValue = 999;
		}

		if (defValue < 0)
		{
			defValue = 0;
		}

		if (spdValue > 999)
		{
			spdValue = 999;
		}

		if (spdValue < 0)
		{
			spdValue = 0;
		}

		if (resValue > 999)
		{
			resValue = 999;
		}

		if (resValue < 0)
		{
			resValue = 0;
		}

		if (preValue > 999)
		{
			preValue = 999;
		}

		if (preValue < 0)
		{
			preValue = 0;
		}

		if (mrsValue > 999)
		{
			mrsValue = 999;
		}

		if (mrsValue < 0)
		{
			mrsValue = 0;
		}

		if (fireValue > 999)
		{
			fireValue = 999;
		}

		if (fireValue < 0)
		{
			fireValue = 0;
		}
		
		if (waterValue > 999)
		{
			waterValue = 999;
		}

		if (waterValue < 0)
		{
			waterValue = 0;
		}
		
		if (thunderValue > 999)
		{
			thunderValue = 999;
		}

		if (thunderValue < 0)
		{
			thunderValue = 0;
		}
		
		if (lightValue > 999)
		{
			lightValue = 999;
		}

		if (lightValue < 0)
		{
			lightValue = 0;
		}
		
		if (darkValue > 999)
		{
			darkValue = 999;
		}

		if (darkValue < 0)
		{
			darkValue = 0;
		}

		textMeshList[(int)TextMeshType.adv02_area_atk].text = atkValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_def].text = defValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_spd].text = spdValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_res].text = resValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_prs].text = preValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_mrs].text = mrsValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_fire].text = fireValue.ToString();
		
		textMeshList[(int)TextMeshType.adv02_area_water].text = waterValue.ToString();
		
		textMeshList[(int)TextMeshType.adv02_area_thunder].text = thunderValue.ToString();
		
		textMeshList[(int)TextMeshType.adv02_area_light].text = lightValue.ToString();
		
		textMeshList[(int)TextMeshType.adv02_area_dark].text = darkValue.ToString();

		#endregion

		#region LevelExp

		// Level and experience display.
		int nowLevel = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowLevel;

		textMeshList[(int)TextMeshType.adv02_area_level_now].text = nowLevel.ToString();

		// The level text's colours come from its font setting record.
		var gFontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_level_now");

		UnityEngine.Color color = new Color();

		// Below level 50 the experience now/next pair and slash are shown and the level uses
		// fontcolor. From level 50 up they are blanked and the level uses fontcolor_off. For
		// example, level 49 shows both numbers and level 50 shows none.
		if (nowLevel < 50)
		{		
			ColorUtility.TryParseHtmlString(gFontSetting.fontcolor, out color);
			textMeshList[(int)TextMeshType.adv02_area_level_now].color = color;

			textMeshList[(int)TextMeshType.adv02_area_exp_now].text = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nowExpValue.ToString();
			
			textMeshList[(int)TextMeshType.adv02_area_exp_max].text = CharaStatusManager.Instance.s_memberCharaDic[charaKey].nextExpValue.ToString();

			// Visibility is changed only when it differs from the wanted state.
			if (!uiList[(int)UIImageType.adv02_exp_slash].IsActive())
			{
				uiList[(int)UIImageType.adv02_exp_slash].SetActive(true);
			}
		}
		else
		{
			ColorUtility.TryParseHtmlString(gFontSetting.fontcolor_off, out color);
			textMeshList[(int)TextMeshType.adv02_area_level_now].color = color;

			textMeshList[(int)TextMeshType.adv02_area_exp_now].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_exp_max].text = string.Empty;

			if (uiList[(int)UIImageType.adv02_exp_slash].IsActive())
			{
				uiList[(int)UIImageType.adv02_exp_slash].SetActive(false);
			}
		}

		#endregion

		#endregion
	}

	private void LateUpdate()
	{
		if (Input.GetMouseButtonDown(1))
		{
		}
	}

	/// <summary>
	/// Registers the single reinforce callback on the shared detail window. The callback reads
	/// pageIndex, the flags and itemId when it runs, not when registered.
	/// </summary>
	private void SetReinforceButtonEvent(DetailWindowCommon detailWindow)
	{
		detailWindow.SetReinforceButtonEvent
		(
			() =>
			{
				// The skill branch rebuilds the current character key and picks the equipped
				// combat skill named by the detail window's id.
				if(skillReinforceFlag)
				{
					int memberId = 0;

					int memberCharaId = 0;
					
					if(LoadSceneParam.Instance.isPartyCharaDetail)
					{
						memberId = battlePartyList[pageIndex].memberId;
						memberCharaId = battlePartyList[pageIndex].partyCharaId;
					}
					else
					{
						memberId = memberCharaList[pageIndex].Value.memberId;
						memberCharaId = memberCharaList[pageIndex].Value.memberCharaId;
					}


					string charaKey = memberId.ToString() + memberCharaId.ToString();
					
					int skillId = 0;
					
					// detailWindow.id selects combat skill slot 0 to 4. Any other id leaves
					// skillId at 0.
					if (detailWindow.id == 0)
					{
						skillId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId1;
					}
					else if (detailWindow.id == 1)
					{
						skillId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId2;
					}
					else if (detailWindow.id == 2)
					{
						skillId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId3;
					}
					else if (detailWindow.id == 3)
					{
						skillId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId4;
					}
					else if (detailWindow.id == 4)
					{
						skillId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId5;
					}

					// The skill record supplies the display name used in both messages.
					CombatSkill combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(skillId);

					string skillName = combatSkill.showname;
					
					// A new DialogManager per click holds this confirmation and its follow-up
					// notice.
					DialogManager mgr = new DialogManager();

					// With confirmations on, the skill is reinforced only after Yes. With them
					// off, it is reinforced at once and the result notice is shown directly.
					if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
					{
						mgr.Create("mes_adv_skill_01");
						// %s in the message is replaced by the skill's display name.
						mgr.ChangeMessageText("%s", skillName);
						
						mgr.SetYesButtonEvent
						(
							() =>
							{
								// Yes does nothing while the game's global dialog manager still
								// reports an open dialog.
								if (!CaltaDex.GameManager.Instance.DialogManager.IsClose())
								{
									return;
								}
									
								SkillEnhancement(detailWindow);
									
								// The result notice waits until this dialog has closed.
								StartCoroutine(Coroutine_Notice(mgr, "mes_adv_skill_02", "%s", skillName));
							}
						);
					}
					else
					{
						SkillEnhancement(detailWindow);
							
						NoticeWindowController noti = mgr.NoticeCreate("mes_adv_skill_02");

						if (noti != null)
						{
							noti.ChangeMessageText("%s", skillName);
						}
					}
				}

				// Runs independently of the skill branch, so both can run on one click.
				if (itemReinforceFlag)
				{
					// The held-item key is detailWindow.id and itemId joined by an underscore, for
					// example "3_105". detailWindow.id supplies the hold-number half, and itemId
					// comes from the last equipment icon click.
					ItemList.S_HoldItem item = ItemListManager.Instance.s_holdItem[detailWindow.id.ToString() + "_" + itemId.ToString()];

					Item itemData = DataBaseHolder_GuildMaster.Instance.GetItem(item.holdItemId);

					string itemName = itemData.showname;

					// A separate DialogManager for the item confirmation and notice.
					DialogManager mgr = new DialogManager();

					if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
					{
						mgr.Create("mes_adv_item_01");
						// %i in the message is replaced by the item's display name.
						mgr.ChangeMessageText("%i", itemName);
						
						// Unlike the skill branch, Yes does not return early. WaitDialogClose
						// polls until the global dialog closes and then reinforces.
						mgr.SetYesButtonEvent
						(
							() =>
							{						
								StartCoroutine(WaitDialogClose(detailWindow, mgr, itemName));
							}
						);
					}
					else
					{
						// Without confirmations, the item is reinforced immediately and the result
						// notice opened straight away.
						ItemEnhancement(detailWindow);

						NoticeWindowController noti = mgr.NoticeCreate("mes_adv_item_02");

						if (noti != null)
						{
							noti.ChangeMessageText("%i", itemName);
						}
					}
				}
			}	
		);
	}

	/// <summary>
	/// Checks the global dialog state once per frame. On the first frame it reports closed, this
	/// reinforces the item and starts the result notice. It has no timeout.
	/// </summary>
	private IEnumerator WaitDialogClose(DetailWindowCommon detailWindow, DialogManager mgr, string itemName)
	{
		while (true)
		{
			if (CaltaDex.GameManager.Instance.DialogManager.IsClose())
			{
				ItemEnhancement(detailWindow);
							
				StartCoroutine(Coroutine_Notice(mgr, "mes_adv_item_02", "%i", itemName));
				break;
			}

			// Resumes on the next frame.
			yield return null;
		}
		
		yield return null;
	}

	/// <summary>
	/// Waits for the given dialog to close, then opens the notice named by taskName and replaces
	/// oldMsg with msgText in it. A null notice gets no text change.
	/// </summary>
	private IEnumerator Coroutine_Notice(DialogManager mgr, string taskName, string oldMsg, string msgText)
	{
		// WaitUntil re-evaluates the condition every frame.
		yield return new WaitUntil(()=>mgr.IsClose());
		
		NoticeWindowController noti = mgr.NoticeCreate(taskName);

		if (noti != null)
		{
			noti.ChangeMessageText(oldMsg, msgText);
		}
		yield return null;
	}
	
	/// <summary>
	/// Levels up combat skill slot detailWindow.id for the current character and refreshes every
	/// view of that slot: the icon's level text, the detail window contents, the reinforce button,
	/// and whether that button stays usable.
	/// </summary>
	private void SkillEnhancement(DetailWindowCommon detailWindow)
	{
		int memberId = 0;

		int memberCharaId = 0;

		if(LoadSceneParam.Instance.isPartyCharaDetail)
		{
			memberId = battlePartyList[pageIndex].memberId;
			memberCharaId = battlePartyList[pageIndex].partyCharaId;
		}
		else
		{
			memberId = memberCharaList[pageIndex].Value.memberId;
			memberCharaId = memberCharaList[pageIndex].Value.memberCharaId;
		}


		string charaKey = memberId.ToString() + memberCharaId.ToString();
		
		// The skill-up voice comes from the character's image group.
		string imageGroup = CharaStatusManager.Instance.d_hireCharaData[memberCharaId].hireImageGroup;
		
		ImageGroup imageGroupData = DataBaseHolder_GuildMaster.Instance.GetImageGroup(imageGroup);
		
		string seName = imageGroupData.vo_skillup;
		
		// A voice is played only when the image group names one.
		if (seName != string.Empty)
		{
			AudioManager.Instance.SeSetUp_ForGame(seName);
							
			AudioManager.Instance.PlaySE();
		}
			
		// The level is read back after LevelUp_CombatSkill so the icon and detail window show the
		// new value.
		detailWindow.LevelUp_CombatSkill(detailWindow.id, charaKey);

		CharaStatus.S_EquipCombatSkill equipCombatSkill = CharaStatusManager.Instance.s_equipCombatSkill[charaKey];

		int level = CharaStatusManager.Instance.GetEquipCombatSkill(detailWindow.id, charaKey);
		
		// combatSkillIcon is ordered by slot, so detailWindow.id picks this slot's icon.
		combatSkillIcon[detailWindow.id].ChangeLevelText(level);
			
		DetailWindowManager.SetCombatSkill(detailWindow, detailWindow.id, charaKey, DetailWindowCommon.WindowType.Adventure_Combat);
			
		detailWindow.ShowReinforceButton(detailWindow.id);
			
		// Same slot-to-skill mapping as in the reinforce callback; ids outside 0 to 4 leave skilId
		// at 0.
		int skilId = 0;

		if (detailWindow.id == 0)
		{
			skilId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId1;
		}
		else if (detailWindow.id == 1)
		{
			skilId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId2;
		}
		else if (detailWindow.id == 2)
		{
			skilId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId3;
		}
		else if (detailWindow.id == 3)
		{
			skilId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId4;
		}
		else if (detailWindow.id == 4)
		{
			skilId = CharaStatusManager.Instance.s_equipCombatSkill[charaKey].combatSkillId5;
		}

		// The result, computed from the new level, sets whether the reinforce button stays
		// interactive.
		bool flag = SkillListManager.Instance.ClickSkillButton(skilId, level, equipCombatSkill.memberId, equipCombatSkill.memberCharaId);

		detailWindow.SetReinforceButtonInteractive(flag);	
	}

	/// <summary>
	/// Reinforces the held item at detailWindow.id and itemId and re-checks whether it can be
	/// reinforced again. It then redraws the detail window from the updated held item and copies
	/// the item's new attack, defence and sell price into each list icon showing that item.
	/// </summary>
	private void ItemEnhancement(DetailWindowCommon detailWindow)
	{
		ItemListManager.Instance.ItemEnhancementButtonClick(detailWindow.id, itemId);

		bool flag = ItemListManager.Instance.ClickItemButton(detailWindow.id, itemId);
							
		detailWindow.SetReinforceButtonInteractive(flag);

		// The held item is read after the enhancement, so the detail window shows its new level.
		ItemList.S_HoldItem item = ItemListManager.Instance.s_holdItem[detailWindow.id.ToString() + "_" + itemId.ToString()];
							
		DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Adventure_Item, detailWindow, item.holdNumber, item.holdItemId, item.itemLevelValue);

		detailWindow.ShowReinforceButton(item.holdNumber);

		// The race icon stays hidden while the window shows an item.
		detailWindow.HideRaceIcon();	
		
		List<ItemIcon> itemIconList = ContentItemManager.Instance.ItemListContent;

		foreach (var itemIcon in itemIconList)
		{
			// An icon matches when both its hold number and its item id equal the held item's.
			if (itemIcon.id == item.holdNumber && itemIcon.itemid == item.holdItemId)
			{
				itemIcon.atkValue = item.holdItemAtkValue;

				itemIcon.defValue = item.holdItemDefValue;

				itemIcon.sellPrice = item.holdItemSellPrice;
			}
		}
	}

	/// <summary>
	/// Builds one icon per entry from GetCombatSkillIcon under the combat skill area. The nth icon
	/// is bound to equipped slot n, so any icon past the fifth keeps id and level -1.
	/// </summary>
	private void SetCombatSkill(DetailWindowCommon detailWindow, string charakey)
	{
		int number = 0;

		// Cleared so positions in the list restart at slot 0 for the new character.
		combatSkillIcon.Clear();
		
		foreach (var task in CharaStatusManager.Instance.GetCombatSkillIcon(charakey, false))
		{
			// Each icon object is named after its entry.
			IconSkill skill = UIManager.Create<IconSkill>(transform.Find("Button/adv02_area_combskill").gameObject, task.ToString());

			int id = -1;
		
			int level = -1;
					
			// number is the slot position: 0 maps to combatSkillId1 and combatSkillLevel1, up to 4
			// mapping to the fifth pair.
			if (number == 0)
			{
				id = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId1;
				level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel1;
			}
			else if (number == 1)
			{
				id = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId2;
				level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel2;
			}
			else if (number == 2)
			{
				id = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId3;
				level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel3;
			}
			else if (number == 3)
			{
				id = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId4;
				level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel4;
			}
			else if (number == 4)
			{
				id = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillId5;
				level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel5;
			}

			// number, the slot position, is passed last; the handlers below read the slot back
			// through skill.id.
			skill.Initialize
			(
				"icon/", 
				"common/", 
				task,
				"adv02_btn_nowcombskill_onmouse",
				"adv02_area_combskill_level",
				level,
				number			
			);			

			// Hovering fills the detail window with this skill, using the charakey captured when
			// the icon was built.
			skill.onEnter.AddListener
			(
				() =>
				{				
					detailWindow.SetActiveBackPanel(false);
					
					NormalButtonSelect("adv02_btn_nowcombskill_onmouse");

					DetailWindowManager.SetCombatSkill(detailWindow, skill.id, charakey, DetailWindowCommon.WindowType.Adventure_Combat);
		
					DetailWindowManager.Set(detailWindow, "moredetail_area_comskill");
				}
			);

			// Leaving the icon closes the detail window.
			skill.onExit.AddListener
			(
				() =>
				{
					DetailWindowManager.WindowClose(detailWindow);
				}
			);
			
			skill.SetEvent
			(
				() =>
				{
					NormalButtonClick("adv02_btn_nowcombskill_onmouse");

					// The level is reread from s_equipCombatSkill when clicked, so a reinforcement
					// since the icon was built is reflected. id stays the value captured when the
					// icon was built.
					CharaStatus.S_EquipCombatSkill equipCombatSkill = CharaStatusManager.Instance.s_equipCombatSkill[charakey];

					detailWindow.ShowReinforceButton(skill.id);
					
					if (skill.id == 0)
					{
						level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel1;
					}
					else if (skill.id == 1)
					{
						level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel2;
					}
					else if (skill.id == 2)
					{
						level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel3;
					}
					else if (skill.id == 3)
					{
						level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel4;
					}
					else if (skill.id == 4)
					{
						level = CharaStatusManager.Instance.s_equipCombatSkill[charakey].combatSkillLevel5;
					}
						
					bool flag = SkillListManager.Instance.ClickSkillButton(id, level, equipCombatSkill.memberId, equipCombatSkill.memberCharaId);

					detailWindow.SetReinforceButtonInteractive(flag);

					// Records whether the reinforce callback may act on a skill.
					skillReinforceFlag = flag;
				}
			);
			
			// Added in slot order, matching the number passed to Initialize.
			combatSkillIcon.Add(skill);

			number++;
		}
	}

	/// <summary>
	/// Builds the adventure skill icons. They have no level text (an empty label and -1) and no
	/// click action. SetParam removes the area's previous icons before this runs, and no list keeps
	/// these icons.
	/// </summary>
	private void SetAdventureSkill(DetailWindowCommon detailWindow, string charakey)
	{
		int number = 0;
		
		foreach (var task in CharaStatusManager.Instance.GetAdventureSkillIcon(charakey, false))
		{
			IconSkill skill = UIManager.Create<IconSkill>(transform.Find("Button/adv02_area_adventureskill").gameObject, task.ToString());
			
			skill.Initialize
			(
				"icon/", 
				"common/", 
				task,
				"adv02_btn_nowcombskill_onmouse",
				string.Empty,
				-1,
				number			
			);			

			// Two separate onEnter listeners: one plays the cursor sound, the other fills the
			// detail window.
			skill.onEnter.AddListener
			(
				() => { NormalButtonSelect("adv02_btn_nowadvskill_onmouse"); }
			);

			skill.onEnter.AddListener
			(
				() =>
				{
					detailWindow.SetActiveBackPanel(false);
										
					DetailWindowManager.SetAdvSkill(detailWindow, skill.id, charakey);
		
					DetailWindowManager.Set(detailWindow, "moredetail_area_advskill");
				}
			);

			// Leaving the icon closes the detail window.
			skill.onExit.AddListener
			(
				() =>
				{
					DetailWindowManager.WindowClose(detailWindow);
				}
			);

			number++;
		}
	}

	/// <summary>
	/// Rebuilds the four equipment slots from the character's s_equipItem entry in weapon, armor,
	/// acc1, acc2 order. A hold number of 0 marks an empty slot: its close button is hidden and any
	/// DropAfter or icon child is removed. Otherwise old children are removed, a new icon is built
	/// with the item's image and level, the close button is shown, and click, hover and exit
	/// handlers are attached.
	/// </summary>
	private void SetEquipItem(AdventurerDetailController detailController, DetailWindowCommon detailWindow, string charakey)
	{
		// The icon handlers below capture this local variable.
		CharaStatus.S_EquipItem equipItem = CharaStatusManager.Instance.s_equipItem[charakey];
		
		// Emptied so only the slots filled by this call are registered.
		equipItemIcon.Clear();
		
		// A hold number of 0 marks an empty weapon slot.
		if (equipItem.equipWeapon != 0)
		{
			// The held item is keyed by hold number and item id joined by an underscore.
			ItemList.S_HoldItem weaponItem = ItemListManager.Instance.s_holdItem[equipItem.equipWeapon.ToString() + "_" + equipItem.equipWeaponItem.ToString()];

			int level = weaponItem.itemLevelValue;
			
			string image = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipWeaponItem).iconimage;
						
			// The image-level key is the item id and level joined without a separator; for
			// example, item 105 at level 3 gives "1053". The entry's itemLevel is what the slot
			// shows.
			string key = weaponItem.holdItemId.ToString() + level.ToString();
			
			int itemLevel = ItemListManager.Instance.d_itemImageList[key].itemLevel;
			
			// For the weapon slot, the old DropAfter and weapon children are removed only while
			// the close button is active. Armor and acc1 remove them without that condition.
			if (buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].IsActive())
			{
				ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_weapon").GetComponentInChildren<ItemIcon>();

				if (itemIcon != null)
				{
					GameObject obj = transform.Find("Button/adv02_area_equip_weapon/DropAfter").gameObject;

					// Destroy completes after the current frame, so the new icon is created
					// alongside the old one until then.
					Destroy(obj);
				}

				IconSkill iconSkill = transform.Find("Button/adv02_area_equip_weapon").GetComponentInChildren<IconSkill>();

				if (iconSkill != null)
				{
					GameObject obj = transform.Find("Button/adv02_area_equip_weapon/weapon").gameObject;

					Destroy(obj);
				}
			}
			

			// The icon is named weapon, the name the removal code looks for on the next rebuild.
			IconSkill skill = UIManager.Create<IconSkill>(FindChild(gameObject, "Button/adv02_area_equip_weapon").gameObject, "weapon");
			
			skill.Initialize
			(				
				"icon/", 
				"common/", 
				image,
				"adv02_btn_equip_weapon_onmouse",
				"adv02_area_equip_weapon_lv",
				itemLevel,
				0
			);
			
			if (!buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].IsActive())
			{
				buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].SetActive(true);
			}

			// Moving the close button to the last sibling draws it above the new icon.
			buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].gameObject.transform.SetAsLastSibling();

			// The close button object persists across rebuilds, so its listeners are attached only
			// once, guarded by closeButtonEventAdded.
			if (!closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_weapon_onmouse])
			{
				closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_weapon_onmouse] = true;

			buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].onEnter.AddListener
			(
				() =>
				{
					NormalButtonSelect("adv02_area_equip_weapon_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].onUp.AddListener
			(
				() =>
				{
					NormalButtonClick("adv02_area_equip_weapon_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].onUp.AddListener
			(
				() =>
				{
					// This listener outlives the page it was attached on, so it resolves the
					// character from pageIndex when clicked.
					int memberCharaNumber = 0;
					
					int memberNumber = 0;

					if(LoadSceneParam.Instance.isPartyCharaDetail)
					{
						memberNumber = battlePartyList[pageIndex].memberId;
						
						memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
					}
					else
					{
						memberNumber = memberCharaList[pageIndex].Value.memberId;

						memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;
					}

					string charaKey = memberNumber.ToString() + memberCharaNumber.ToString();

					// Reread so the removal uses the character's current weapon, not the one from
					// the call that attached this listener.
					equipItem = CharaStatusManager.Instance.s_equipItem[charaKey];

					// Removes the weapon through ItemListManager, then redraws the page, slots,
					// stat texts and list highlight wiring, in that order.
					ItemListManager.Instance.RemoveEquipment("weapon", equipItem.equipWeapon, equipItem.equipWeaponItem, charaKey);

					detailController.ChangeCharaPage(detailWindow);

					SetEquipItem(detailController, detailWindow, charaKey);

					ReSetStatusText(charaKey);

					SetEquipmentListPositionDisplay();
				}
			);
			}
			
			// Clicking records the slot's hold number and item id for the reinforce callback and
			// sets itemReinforceFlag from ClickItemButton.
			skill.SetEvent
			(
				() =>
				{
					bool flag = ItemListManager.Instance.ClickItemButton(equipItem.equipWeapon, equipItem.equipWeaponItem);

					detailWindow.SetReinforceButtonInteractive(flag);	

					dispFlag = true;
					
					detailWindow.ShowReinforceButton(equipItem.equipWeapon);

					detailWindow.HideRaceIcon();
					
					NormalButtonClick("adv02_item_image_onmouse"); 
					
					itemReinforceFlag = flag;
					
					equipItemNum = equipItem.equipWeapon;

					itemId = equipItem.equipWeaponItem;
				}
			);

			skill.onEnter.AddListener
			(
				() => 
				{
					detailWindow.SetActiveBackPanel(false);
										
					NormalButtonSelect("adv02_item_image_onmouse");
					
					// The held item's level is read at hover time, so the detail window reflects
					// reinforcements made since the icon was built.
					ItemList.S_HoldItem item = ItemListManager.Instance.s_holdItem[equipItem.equipWeapon.ToString() + "_" + equipItem.equipWeaponItem.ToString()];

					int holdLevel = item.itemLevelValue;
					
					DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Adventure_Item, detailWindow, skill.id, equipItem.equipWeaponItem, holdLevel);
		
					DetailWindowManager.Set(detailWindow, "moredetail_area_item");
				}
			);

			skill.onExit.AddListener
			(
				() =>
				{
					DetailWindowManager.WindowClose(detailWindow);
				}
			);
			
			// Dictionary.Add throws on a repeated key, so the four slots must hold different hold
			// numbers.
			equipItemIcon.Add(equipItem.equipWeapon, skill);
		}
		else
		{
			// The empty weapon slot hides its close button and removes any leftover DropAfter or
			// weapon child.
			if (buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].IsActive())
			{
				buttonList[(int)ButtonType.adv02_btn_equip_weapon_onmouse].SetActive(false);
			}

			ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_weapon").GetComponentInChildren<ItemIcon>();

			if (itemIcon != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_weapon/DropAfter").gameObject;

				Destroy(obj);
			}

			IconSkill iconSkill = transform.Find("Button/adv02_area_equip_weapon").GetComponentInChildren<IconSkill>();

			if (iconSkill != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_weapon/weapon").gameObject;

				Destroy(obj);
			}
		}
		
		// Armor follows the weapon rules, with hold number equipArmor and item equipArmorItem.
		if (equipItem.equipArmor != 0)
		{
			ItemList.S_HoldItem armorItem = ItemListManager.Instance.s_holdItem[equipItem.equipArmor.ToString() + "_" + equipItem.equipArmorItem.ToString()];
			
			int level = armorItem.itemLevelValue;
			
			string image = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipArmorItem).iconimage;
						
			string key = armorItem.holdItemId.ToString() + level.ToString();
			
			int itemLevel = ItemListManager.Instance.d_itemImageList[key].itemLevel;

			// For armor, leftover children are removed whether or not the close button is active.
			ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_armor").GetComponentInChildren<ItemIcon>();

			if (itemIcon != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_armor/DropAfter").gameObject;

				Destroy(obj);
			}

			IconSkill iconSkill = transform.Find("Button/adv02_area_equip_armor").GetComponentInChildren<IconSkill>();

			if (iconSkill != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_armor/armor").gameObject;

				Destroy(obj);
			}
			
			// Named armor, matching the child the removal code looks for.
			IconSkill skill = UIManager.Create<IconSkill>(FindChild(gameObject, "Button/adv02_area_equip_armor").gameObject, "armor");
			
			skill.Initialize
			(				
				"icon/", 
				"common/",				 
				image,
				"adv02_btn_equip_armor_onmouse",
				"adv02_area_equip_armor_lv",
				itemLevel,
				1
			);
			
			// The close button is shown unconditionally here.
			buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].SetActive(true);

			buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].gameObject.transform.SetAsLastSibling();

			// Listeners attach once per close button, as for the weapon slot.
			if (!closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_armor_onmouse])
			{
				closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_armor_onmouse] = true;

			buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].onEnter.AddListener
			(
				() =>
				{
					NormalButtonSelect("adv02_area_equip_armor_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].onUp.AddListener
			(
				() =>
				{
					NormalButtonClick("adv02_area_equip_armor_close");
				}
			);

			// Resolves the current character at click time, then removes the armor and redraws, as
			// for the weapon.
			buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].onUp.AddListener
			(
				() =>
				{
					int memberCharaNumber = 0;
					
					int memberNumber = 0;

					if(LoadSceneParam.Instance.isPartyCharaDetail)
					{
						memberNumber = battlePartyList[pageIndex].memberId;
						
						memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
					}
					else
					{
						memberNumber = memberCharaList[pageIndex].Value.memberId;

						memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;
					}
					
					string charaKey = memberNumber.ToString() + memberCharaNumber.ToString();

					equipItem = CharaStatusManager.Instance.s_equipItem[charaKey];

					ItemListManager.Instance.RemoveEquipment("armor", equipItem.equipArmor, equipItem.equipArmorItem, charaKey);

					detailController.ChangeCharaPage(detailWindow);

					SetEquipItem(detailController, detailWindow, charaKey);

					ReSetStatusText(charaKey);

					SetEquipmentListPositionDisplay();
				}
			);
			}

			// Click and hover handlers mirror the weapon slot, using the armor fields.
			skill.SetEvent
			(
				() =>
				{
					bool flag = ItemListManager.Instance.ClickItemButton(equipItem.equipArmor, equipItem.equipArmorItem);
					
					detailWindow.SetReinforceButtonInteractive(flag);	

					dispFlag = true;
					
					detailWindow.ShowReinforceButton(equipItem.equipArmor);

					detailWindow.HideRaceIcon();					
					
					NormalButtonClick("adv02_item_image_onmouse"); 
					
					itemReinforceFlag = flag;
					
					equipItemNum = equipItem.equipArmor;

					itemId = equipItem.equipArmorItem;
				}
			);
			
			skill.onEnter.AddListener
			(
				() => 
				{
					detailWindow.SetActiveBackPanel(false);

					NormalButtonSelect("adv02_item_image_onmouse");
										
					ItemList.S_HoldItem item = ItemListManager.Instance.s_holdItem[equipItem.equipArmor.ToString() + "_" + equipItem.equipArmorItem.ToString()];

					int holdLevel = item.itemLevelValue;
					
					DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Adventure_Item, detailWindow, skill.id, equipItem.equipArmorItem, holdLevel);
		
					DetailWindowManager.Set(detailWindow, "moredetail_area_item");
				}
			);
			
			skill.onExit.AddListener
			(
				() =>
				{
					DetailWindowManager.WindowClose(detailWindow);
				}
			);
			
			// Registered under the armor hold number.
			equipItemIcon.Add(equipItem.equipArmor, skill);
		}
		else
		{
			// The empty armor slot hides its close button and clears leftover children.
			if (buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].IsActive())
			{
				buttonList[(int)ButtonType.adv02_btn_equip_armor_onmouse].SetActive(false);
			}

			ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_armor").GetComponentInChildren<ItemIcon>();

			if (itemIcon != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_armor/DropAfter").gameObject;

				Destroy(obj);
			}

			IconSkill iconSkill = transform.Find("Button/adv02_area_equip_armor").GetComponentInChildren<IconSkill>();

			if (iconSkill != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_armor/armor").gameObject;

				Destroy(obj);
			}
		}

		// The first accessory slot follows the armor rules, with its own acc1 children and close
		// button.
		if (equipItem.equipAccessory1 != 0)
		{
			ItemList.S_HoldItem acc1 = ItemListManager.Instance.s_holdItem[equipItem.equipAccessory1.ToString() + "_" + equipItem.equipAccessory1Item.ToString()];
			
			int level = acc1.itemLevelValue;
			
			string image = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipAccessory1Item).iconimage;
						
			string key = acc1.holdItemId.ToString() + level.ToString();
			
			int itemLevel = ItemListManager.Instance.d_itemImageList[key].itemLevel;

			ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_acc1").GetComponentInChildren<ItemIcon>();

			if (itemIcon != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_acc1/DropAfter").gameObject;

				Destroy(obj);
			}

			IconSkill iconSkill = transform.Find("Button/adv02_area_equip_acc1").GetComponentInChildren<IconSkill>();

			if (iconSkill != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_acc1/acc1").gameObject;

				Destroy(obj);
			}

			IconSkill skill = UIManager.Create<IconSkill>(FindChild(gameObject, "Button/adv02_area_equip_acc1").gameObject, "acc1");
			
			skill.Initialize
			(				
				"icon/", 
				"common/",
				image,
				"adv02_btn_equip_acc1_onmouse",
				"adv02_area_equip_acc1_lv",
				itemLevel,
				2
			);
			
			buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].SetActive(true);

			buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].gameObject.transform.SetAsLastSibling();

			// Attached once, like the other close buttons.
			if (!closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_acc1_onmouse])
			{
				closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_acc1_onmouse] = true;

			buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].onEnter.AddListener
			(
				() =>
				{
					NormalButtonSelect("adv02_area_equip_acc1_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].onUp.AddListener
			(
				() =>
				{
					NormalButtonClick("adv02_area_equip_acc1_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].onUp.AddListener
			(
				() =>
				{
					int memberCharaNumber = 0;
					
					int memberNumber = 0;

					if(LoadSceneParam.Instance.isPartyCharaDetail)
					{
						memberNumber = battlePartyList[pageIndex].memberId;
						
						memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
					}
					else
					{
						memberNumber = memberCharaList[pageIndex].Value.memberId;

						memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;
					}
					
					string charaKey = memberNumber.ToString() + memberCharaNumber.ToString();

					equipItem = CharaStatusManager.Instance.s_equipItem[charaKey];

					// Removes the acc1 item through ItemListManager, then redraws as the other
					// slots do.
					ItemListManager.Instance.RemoveEquipment("acc1", equipItem.equipAccessory1, equipItem.equipAccessory1Item, charaKey);

					detailController.ChangeCharaPage(detailWindow);

					SetEquipItem(detailController, detailWindow, charaKey);

					ReSetStatusText(charaKey);

					SetEquipmentListPositionDisplay();
				}
			);
			}

			skill.SetEvent
			(
				() =>
				{
					bool flag = ItemListManager.Instance.ClickItemButton(equipItem.equipAccessory1, equipItem.equipAccessory1Item);
					
					detailWindow.SetReinforceButtonInteractive(flag);	

					dispFlag = true;
					
					detailWindow.ShowReinforceButton(equipItem.equipAccessory1);

					detailWindow.HideRaceIcon();
					
					NormalButtonClick("adv02_item_image_onmouse"); 
					
					itemReinforceFlag = flag;
					
					equipItemNum = equipItem.equipAccessory1;

					itemId = equipItem.equipAccessory1Item;
				}
			);
			
			skill.onEnter.AddListener
			(
				() => 
				{
					detailWindow.SetActiveBackPanel(false);
					
					NormalButtonSelect("adv02_item_image_onmouse");

					ItemList.S_HoldItem item = ItemListManager.Instance.s_holdItem[equipItem.equipAccessory1.ToString() + "_" + equipItem.equipAccessory1Item.ToString()];

					int holdLevel = item.itemLevelValue;
					
					DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Adventure_Item, detailWindow, skill.id, equipItem.equipAccessory1Item, holdLevel);
		
					DetailWindowManager.Set(detailWindow, "moredetail_area_item");
				}
			);
			
			skill.onExit.AddListener
			(
				() =>
				{
					DetailWindowManager.WindowClose(detailWindow);
				}
			);
			
			// Registered under the first accessory's hold number.
			equipItemIcon.Add(equipItem.equipAccessory1, skill);
		}
		else
		{
			// The empty acc1 slot hides its close button and clears leftover children.
			if (buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].IsActive())
			{
				buttonList[(int)ButtonType.adv02_btn_equip_acc1_onmouse].SetActive(false);
			}
			
			ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_acc1").GetComponentInChildren<ItemIcon>();

			if (itemIcon != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_acc1/DropAfter").gameObject;

				Destroy(obj);
			}

			IconSkill iconSkill = transform.Find("Button/adv02_area_equip_acc1").GetComponentInChildren<IconSkill>();

			if (iconSkill != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_acc1/acc1").gameObject;

				Destroy(obj);
			}
		}

		// The second accessory slot follows the weapon rules, including removing old children only
		// while its close button is active.
		if (equipItem.equipAccessory2 != 0)
		{
			ItemList.S_HoldItem acc2 = ItemListManager.Instance.s_holdItem[equipItem.equipAccessory2.ToString() + "_" + equipItem.equipAccessory2Item.ToString()];

			int level = acc2.itemLevelValue;
			
			string image = DataBaseHolder_GuildMaster.Instance.GetItem(equipItem.equipAccessory2Item).iconimage;
						
			string key = acc2.holdItemId.ToString() + level.ToString();
			
			int itemLevel = ItemListManager.Instance.d_itemImageList[key].itemLevel;

			if (buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].IsActive())
			{
				ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_acc2").GetComponentInChildren<ItemIcon>();

				if (itemIcon != null)
				{
					GameObject obj = transform.Find("Button/adv02_area_equip_acc2/DropAfter").gameObject;

					Destroy(obj);
				}

				IconSkill iconSkill = transform.Find("Button/adv02_area_equip_acc2").GetComponentInChildren<IconSkill>();

				if (iconSkill != null)
				{
					GameObject obj = transform.Find("Button/adv02_area_equip_acc2/acc2").gameObject;

					Destroy(obj);
				}
			}
			
			// Named acc2, matching the child the removal code looks for.
			IconSkill skill = UIManager.Create<IconSkill>(FindChild(gameObject, "Button/adv02_area_equip_acc2").gameObject, "acc2");
			
			skill.Initialize
			(				
				"icon/", 
				"common/",
				image,
				"adv02_btn_equip_acc2_onmouse",
				"adv02_area_equip_acc2_lv",
				itemLevel,
				3
			);
			
			if (!buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].IsActive())
			{
				buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].SetActive(true);
			}

			buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].gameObject.transform.SetAsLastSibling();

			// Attached once, like the other close buttons.
			if (!closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_acc2_onmouse])
			{
				closeButtonEventAdded[(int)ButtonType.adv02_btn_equip_acc2_onmouse] = true;

			buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].onEnter.AddListener
			(
				() =>
				{
					NormalButtonSelect("adv02_area_equip_acc2_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].onUp.AddListener
			(
				() =>
				{
					NormalButtonClick("adv02_area_equip_acc2_close");
				}
			);

			buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].onUp.AddListener
			(
				() =>
				{
					int memberCharaNumber = 0;
					
					int memberNumber = 0;

					if(LoadSceneParam.Instance.isPartyCharaDetail)
					{
						memberNumber = battlePartyList[pageIndex].memberId;
						
						memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
					}
					else
					{
						memberNumber = memberCharaList[pageIndex].Value.memberId;

						memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;
					}
					
					string charaKey = memberNumber.ToString() + memberCharaNumber.ToString();

					equipItem = CharaStatusManager.Instance.s_equipItem[charaKey];

					// Removes the acc2 item through ItemListManager, then redraws as the other
					// slots do.
					ItemListManager.Instance.RemoveEquipment("acc2", equipItem.equipAccessory2, equipItem.equipAccessory2Item, charaKey);

					detailController.ChangeCharaPage(detailWindow);

					SetEquipItem(detailController, detailWindow, charaKey);

					ReSetStatusText(charaKey);

					SetEquipmentListPositionDisplay();
				}
			);
			}

			skill.SetEvent
			(
				() =>
				{
					bool flag = ItemListManager.Instance.ClickItemButton(equipItem.equipAccessory2, equipItem.equipAccessory2Item);

					detailWindow.SetReinforceButtonInteractive(flag);	

					dispFlag = true;
					
					detailWindow.ShowReinforceButton(equipItem.equipAccessory2);

					detailWindow.HideRaceIcon();
					
					NormalButtonClick("adv02_item_image_onmouse"); 
					
					itemReinforceFlag = flag;
					
					equipItemNum = equipItem.equipAccessory2;

					itemId = equipItem.equipAccessory2Item;
				}
			);
			
			skill.onEnter.AddListener
			(
				() => 
				{
					detailWindow.SetActiveBackPanel(false);
					
					NormalButtonSelect("adv02_item_image_onmouse");

					ItemList.S_HoldItem item = ItemListManager.Instance.s_holdItem[equipItem.equipAccessory2.ToString() + "_" + equipItem.equipAccessory2Item.ToString()];

					int holdLevel = item.itemLevelValue;
					
					DetailWindowManager.SetItem(DetailWindowCommon.WindowType.Adventure_Item, detailWindow, skill.id, equipItem.equipAccessory2Item, holdLevel);
		
					DetailWindowManager.Set(detailWindow, "moredetail_area_item");
				}
			);
			
			skill.onExit.AddListener
			(
				() =>
				{
					DetailWindowManager.WindowClose(detailWindow);
				}
			);
			
			// Registered under the second accessory's hold number.
			equipItemIcon.Add(equipItem.equipAccessory2, skill);
		}
		else
		{
			// The empty acc2 slot hides its close button and clears leftover children.
			if (buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].IsActive())
			{
				buttonList[(int)ButtonType.adv02_btn_equip_acc2_onmouse].SetActive(false);
			}

			ItemIcon itemIcon = transform.Find("Button/adv02_area_equip_acc2").GetComponentInChildren<ItemIcon>();

			if (itemIcon != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_acc2/DropAfter").gameObject;

				Destroy(obj);
			}

			IconSkill iconSkill = transform.Find("Button/adv02_area_equip_acc2").GetComponentInChildren<IconSkill>();

			if (iconSkill != null)
			{
				GameObject obj = transform.Find("Button/adv02_area_equip_acc2/acc2").gameObject;

				Destroy(obj);
			}
		}
	}

	/// <summary>
	/// Rewrites the 13 stat texts as base plus change value clamped to 0..999; called after
	/// removing equipment. HP and SP here are those totals without the damage that SetParam
	/// subtracts. The name, level and experience texts are left alone.
	/// </summary>
	public void ReSetStatusText(string charakey)
	{
		int hpValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowHpValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extHpValue;

		int spValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowSpValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extSpValue;

		int atkValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowAtkValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extAtkValue;

		int defValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowDefValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extDefValue;

		int spdValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowSpdValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extSpdValue;

		int resValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowResValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extResValue;

		int preValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowPreValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extPreValue;

		int mrsValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowMrsValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extMrsValue;

		int fireValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowFireValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extFireValue;

		int waterValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowWaterValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extWaterValue;

		int thunderValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowThunderValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extThunderValue;

		int lightValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowLightValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extLightValue;

		int darkValue = CharaStatusManager.Instance.s_memberCharaDic[charakey].nowDarkValue + CharaStatusManager.Instance.s_statusChangeValueDic[charakey].extDarkValue;

		// Every value, HP and SP included, is clamped to 0..999. For example, HP 1200 shows 999
		// and a total of -3 shows 0.
		if (hpValue > 999)
		{
			hpValue = 999;
		}

		if (hpValue < 0)
		{
			hpValue = 0;
		}

		if (spValue > 999)
		{
			spValue = 999;
		}

		if (spValue < 0)
		{
			spValue = 0;
		}

		if (atkValue > 999)
		{
			atkValue = 999;
		}

		if (atkValue < 0)
		{
			atkValue = 0;
		}

		if (defValue > 999)
		{
			defValue = 999;
		}

		if (defValue < 0)
		{
			defValue = 0;
		}

		if (spdValue > 999)
		{
			spdValue = 999;
		}

		if (spdValue < 0)
		{
			spdValue = 0;
		}

		if (resValue > 999)
		{
			resValue = 999;
		}

		if (resValue < 0)
		{
			resValue = 0;
		}

		if (preValue > 999)
		{
			preValue = 999;
		}

		if (preValue < 0)
		{
			preValue = 0;
		}

		if (mrsValue > 999)
		{
			mrsValue = 999;
		}

		if (mrsValue < 0)
		{
			mrsValue = 0;
		}

		if (fireValue > 999)
		{
			fireValue = 999;
		}

		if (fireValue < 0)
		{
			fireValue = 0;
		}

		if (waterValue > 999)
		{
			waterValue = 999;
		}

		if (waterValue < 0)
		{
			waterValue = 0;
		}

		if (thunderValue > 999)
		{
			thunderValue = 999;
		}

		if (thunderValue < 0)
		{
			thunderValue = 0;
		}

		if (lightValue > 999)
		{
			lightValue = 999;
		}

		if (lightValue < 0)
		{
			lightValue = 0;
		}

		if (darkValue > 999)
		{
			darkValue = 999;
		}

		if (darkValue < 0)
		{
			darkValue = 0;
		}

		// The clamped totals replace the texts written by SetParam.
		textMeshList[(int)TextMeshType.adv02_area_hp].text = hpValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_sp].text = spValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_atk].text = atkValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_def].text = defValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_spd].text = spdValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_res].text = resValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_prs].text = preValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_mrs].text = mrsValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_fire].text = fireValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_water].text = waterValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_thunder].text = thunderValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_light].text = lightValue.ToString();

		textMeshList[(int)TextMeshType.adv02_area_dark].text = darkValue.ToString();
	}
	
	/// <summary>
	/// Returns the held-item key of what the character has in the given slot. The result is an
	/// empty string when that slot is empty or when slotNumber matches none of the four ItemType
	/// values. SetStatusTextRange uses the key as the item a drop would replace.
	/// </summary>
	private string BeforeStatusValue(int slotNumber, string charakey)
	{
		string key = string.Empty;
		
		if (slotNumber == (int)ItemData.ItemType.Weapon)
		{
			int equipWeapon = CharaStatusManager.Instance.s_equipItem[charakey].equipWeapon;
			
			int equipWeaponItem = CharaStatusManager.Instance.s_equipItem[charakey].equipWeaponItem;
			
			// Hold number 0 means nothing is equipped, which leaves the key empty.
			if (equipWeapon != 0)
			{
				key = equipWeapon.ToString() + "_" + equipWeaponItem.ToString();
			}
		}
		else if (slotNumber == (int)ItemData.ItemType.Armor)
		{
			int equipArmor = CharaStatusManager.Instance.s_equipItem[charakey].equipArmor;
			
			int equipArmorItem = CharaStatusManager.Instance.s_equipItem[charakey].equipArmorItem;
			
			if (equipArmor != 0)
			{
				key = equipArmor.ToString() + "_" + equipArmorItem.ToString();
			}
		}
		else if (slotNumber == (int)ItemData.ItemType.AccessoryFirst)
		{
			int equipAccessory1First = CharaStatusManager.Instance.s_equipItem[charakey].equipAccessory1;
			
			int equipAccessory1ItemFirst = CharaStatusManager.Instance.s_equipItem[charakey].equipAccessory1Item;
			
			if (equipAccessory1First != 0)
			{
				key = equipAccessory1First.ToString() + "_" + equipAccessory1ItemFirst.ToString();
			}
		}
		else if (slotNumber == (int)ItemData.ItemType.AccessorySecond)
		{
			int equipAccessory2Second = CharaStatusManager.Instance.s_equipItem[charakey].equipAccessory2;
			
			int equipAccessory2ItemSecond = CharaStatusManager.Instance.s_equipItem[charakey].equipAccessory2Item;
			
			if (equipAccessory2Second != 0)
			{
				key = equipAccessory2Second.ToString() + "_" + equipAccessory2ItemSecond.ToString();
			}
		}
				
		return key;
	}
	
	/// <summary>
	/// With flag true, writes a bracketed delta and colour for each of the 13 stats, comparing the
	/// item under the pointer against the item already in its target slot. With flag false, clears
	/// all 13 texts. The item key and slot come from ItemListManager, and both items must have
	/// entries in s_holdItemStatus.
	/// </summary>
	private void SetStatusTextRange(string charakey, bool flag)
	{
		if (flag)
		{
			CharaStatus.S_MemberChara statusData = CharaStatusManager.Instance.s_memberCharaDic[charakey];
			
			// Key of the held item under the pointer and the slot number it targets; both are read
			// once and shared by the 13 stat blocks.
			string key = ItemListManager.Instance.OnEnterItem();
				
			// retouch and color carry over between stat blocks, and each block sets them before
			// writing its text.
			string retouch = "(+";

			string image = string.Empty;

			UnityEngine.Color color = new Color();

			int number = ItemListManager.Instance.GetSlotNumber();
			
			#region Hp
				
			// HP block. The other 12 stat blocks repeat its rules with their own fields and font
			// settings.
			int hpValue = ItemListManager.Instance.s_holdItemStatus[key].nowHpValue;
	
			// For a nonzero new value, the sign starts from the value itself: positive gives "(+"
			// with fontcolor, and negative gives "(" with fontcolor_over so the number's own minus
			// sign shows.
			if (hpValue != 0)
			{
				if (hpValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				// With an item already equipped, the preview shows the difference from it rather
				// than the raw value.
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeHpValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowHpValue;
						
					// A negative HP value on the equipped item is replaced by minus the
					// character's whole HP before comparing. For example, equipped -10 with
					// nowHpValue 50 becomes -50, so a new +5 then shows (+55).
					if (beforeHpValue < 0)
					{
						beforeHpValue = -statusData.nowHpValue;
					}
						
					// A higher value than the equipped item shows the gain; for example, new 30
					// over equipped 10 gives (+20).
					if (hpValue > beforeHpValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						hpValue = (hpValue - beforeHpValue);
					}
					else if (hpValue < beforeHpValue)
					{
						// A lower value shows the loss, capped at nowHpValue plus the equipped
						// value. For example, new 5 under equipped 20 gives (-15), well under the
						// cap of 100 + 20 when nowHpValue is 100.
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						hpValue = (beforeHpValue - hpValue);

						if (hpValue > statusData.nowHpValue + beforeHpValue)
						{
							hpValue = statusData.nowHpValue + beforeHpValue;
						}

					}
					else
					{
						// Equal values show (+0) in the normal colour.
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						hpValue = 0;
					}
				}
				else
				{
					// Empty slot: a negative value shows as (-N), capped at the character's
					// nowHpValue. For example, -40 with nowHpValue 25 gives (-25). The colour
					// stays fontcolor_over from above, and a positive value keeps its "(+" prefix
					// unchanged.
					if (hpValue < 0)
					{
						retouch = "(-";
						hpValue *= -1;

						if (hpValue > statusData.nowHpValue)
						{
							hpValue = statusData.nowHpValue;
						}
					}
				}
			}
			else
			{
				// A zero new value starts as (+0). Against an equipped item it shows the equipped
				// value as a loss, or as a gain when negative, without the negative replacement
				// used above. For example, equipped 12 gives (-12) and equipped -10 gives (+10).
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeHpValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowHpValue;
					
					if (hpValue > beforeHpValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						hpValue = (hpValue - beforeHpValue);
					}
					else if (hpValue < beforeHpValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						hpValue = (beforeHpValue - hpValue);

						if (hpValue > statusData.nowHpValue + beforeHpValue)
						{
							hpValue = statusData.nowHpValue + beforeHpValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_hp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						hpValue = 0;
					}
				}
			}
			
			// The text is prefix, magnitude and a closing bracket, for example "(+20)".
			textMeshList[(int)TextMeshType.adv02_area_hp_range].text = retouch + hpValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_hp_range].color = color;

			#endregion
		
			#region Sp

			// SP uses the HP rules, capped by nowSpValue, with the adv02_area_sp_range colours.
			int spValue = ItemListManager.Instance.s_holdItemStatus[key].nowSpValue;
			
			if (spValue != 0)
			{
				if (spValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeSpValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowSpValue;
						
					// For example, equipped SP -5 with nowSpValue 40 becomes -40 for the
					// comparison.
					if (beforeSpValue < 0)
					{
						beforeSpValue = -statusData.nowSpValue;
					}
						
					if (spValue > beforeSpValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spValue = (spValue - beforeSpValue);
					}
					else if (spValue < beforeSpValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						spValue = (beforeSpValue - spValue);

						if (spValue > statusData.nowSpValue + beforeSpValue)
						{
							spValue = statusData.nowSpValue + beforeSpValue;
						}

					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spValue = 0;
					}
				}
				else
				{
					if (spValue < 0)
					{
						retouch = "(-";
						spValue *= -1;

						if (spValue > statusData.nowSpValue)
						{
							spValue = statusData.nowSpValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeSpValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowSpValue;
					
					if (spValue > beforeSpValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spValue = (spValue - beforeSpValue);
					}
					else if (spValue < beforeSpValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						spValue = (beforeSpValue - spValue);

						if (spValue > statusData.nowSpValue + beforeSpValue)
						{
							spValue = statusData.nowSpValue + beforeSpValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_sp_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_sp_range].text = retouch + spValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_sp_range].color = color;

			#endregion

			#region Atk

			// Attack uses the HP rules. For example, new 12 under equipped 40 gives (-28), well
			// under the cap of nowAtkValue 30 plus 40.
			int atkValue = ItemListManager.Instance.s_holdItemStatus[key].nowAtkValue;
			
			if (atkValue != 0)
			{
				if (atkValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeAtkValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowAtkValue;
						
					if (beforeAtkValue < 0)
					{
						beforeAtkValue = -statusData.nowAtkValue;
					}
						
					if (atkValue > beforeAtkValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						atkValue = (atkValue - beforeAtkValue);
					}
					else if (atkValue < beforeAtkValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						atkValue = (beforeAtkValue - atkValue);
						
						if (atkValue > statusData.nowAtkValue + beforeAtkValue)
						{
							atkValue = statusData.nowAtkValue + beforeAtkValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						atkValue = 0;
					}
				}
				else
				{
					if (atkValue < 0)
					{
						retouch = "(-";
						atkValue *= -1;
						
						if (atkValue > statusData.nowAtkValue)
						{
							atkValue = statusData.nowAtkValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeAtkValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowAtkValue;
					
					if (atkValue > beforeAtkValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						atkValue = (atkValue - beforeAtkValue);
					}
					else if (atkValue < beforeAtkValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						atkValue = (beforeAtkValue - atkValue);
						
						if (atkValue > statusData.nowAtkValue + beforeAtkValue)
						{
							atkValue = statusData.nowAtkValue + beforeAtkValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_atk_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						atkValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_atk_range].text = retouch + atkValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_atk_range].color = color;

			#endregion

			#region Def

			// Defence uses the HP rules, capped by nowDefValue.
			int defValue = ItemListManager.Instance.s_holdItemStatus[key].nowDefValue;

			if (defValue != 0)
			{
				if (defValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeDefValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowDefValue;
						
					if (beforeDefValue < 0)
					{
						beforeDefValue = -statusData.nowDefValue;
					}
						
					if (defValue > beforeDefValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						defValue = (defValue - beforeDefValue);
					}
					else if (defValue < beforeDefValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						defValue = (beforeDefValue - defValue);

						// The cap matters here: new -20 under equipped 5 gives 25, but with
						// nowDefValue 10 the cap 10 + 5 limits it to (-15).
						if (defValue > statusData.nowDefValue + beforeDefValue)
						{
							defValue = statusData.nowDefValue + beforeDefValue;
						}

					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						defValue = 0;
					}
				}
				else
				{
					if (defValue < 0)
					{
						retouch = "(-";
						defValue *= -1;

						if (defValue > statusData.nowDefValue)
						{
							defValue = statusData.nowDefValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeDefValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowDefValue;
					
					if (defValue > beforeDefValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						defValue = (defValue - beforeDefValue);
					}
					else if (defValue < beforeDefValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						defValue = (beforeDefValue - defValue);

						if (defValue > statusData.nowDefValue + beforeDefValue)
						{
							defValue = statusData.nowDefValue + beforeDefValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_def_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						defValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_def_range].text = retouch + defValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_def_range].color = color;

			#endregion

			#region Spd

			// Speed uses the HP rules. For example, an empty slot with new -8 and nowSpdValue 100
			// gives (-8), below the cap.
			int spdValue = ItemListManager.Instance.s_holdItemStatus[key].nowSpdValue;
			
			if (spdValue != 0)
			{
				if (spdValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeSpdValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowSpdValue;
						
					if (beforeSpdValue < 0)
					{
						beforeSpdValue = -statusData.nowSpdValue;
					}
						
					if (spdValue > beforeSpdValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spdValue = (spdValue - beforeSpdValue);
					}
					else if (spdValue < beforeSpdValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						spdValue = (beforeSpdValue - spdValue);
						
						if (spdValue > statusData.nowSpdValue + beforeSpdValue)
						{
							spdValue = statusData.nowSpdValue + beforeSpdValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spdValue = 0;
					}
				}
				else
				{
					// Empty slot with a negative speed: the magnitude is capped at nowSpdValue.
					if (spdValue < 0)
					{
						retouch = "(-";
						spdValue *= -1;
						
						if (spdValue > statusData.nowSpdValue)
						{
							spdValue = statusData.nowSpdValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeSpdValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowSpdValue;
					
					if (spdValue > beforeSpdValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spdValue = (spdValue - beforeSpdValue);
					}
					else if (spdValue < beforeSpdValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						spdValue = (beforeSpdValue - spdValue);
						
						if (spdValue > statusData.nowSpdValue + beforeSpdValue)
						{
							spdValue = statusData.nowSpdValue + beforeSpdValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_spd_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						spdValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_spd_range].text = retouch + spdValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_spd_range].color = color;
			#endregion
					
			#region Res

			// Res uses the HP rules. For example, equipped -4 with nowResValue 20 becomes -20, so
			// a new -3 shows (+17).
			int resValue = ItemListManager.Instance.s_holdItemStatus[key].nowResValue;
			
			if (resValue != 0)
			{
				if (resValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeResValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowResValue;
						
					// The replacement applies only in the nonzero branch; the zero branch below
					// compares against the raw equipped value.
					if (beforeResValue < 0)
					{
						beforeResValue = -statusData.nowResValue;
					}
						
					if (resValue > beforeResValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						resValue = (resValue - beforeResValue);
					}
					else if (resValue < beforeResValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						resValue = (beforeResValue - resValue);

						if (resValue > statusData.nowResValue + beforeResValue)
						{
							resValue = statusData.nowResValue + beforeResValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						resValue = 0;
					}
				}
				else
				{
					if (resValue < 0)
					{
						retouch = "(-";
						resValue *= -1;
						
						if (resValue > statusData.nowResValue)
						{
							resValue = statusData.nowResValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeResValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowResValue;
					
					if (resValue > beforeResValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						resValue = (resValue - beforeResValue);
					}
					else if (resValue < beforeResValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						resValue = (beforeResValue - resValue);

						if (resValue > statusData.nowResValue + beforeResValue)
						{
							resValue = statusData.nowResValue + beforeResValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_res_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						resValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_res_range].text = retouch + resValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_res_range].color = color;

			#endregion

			#region Prs
				
			// prs uses the HP rules with nowPreValue as the cap and the adv02_area_prs_range
			// colours.
			int preValue = ItemListManager.Instance.s_holdItemStatus[key].nowPreValue;
			
			if (preValue != 0)
			{
				if (preValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforePreValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowPreValue;
						
					if (beforePreValue < 0)
					{
						beforePreValue = -statusData.nowPreValue;
					}
						
					if (preValue > beforePreValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						preValue = (preValue - beforePreValue);
					}
					else if (preValue < beforePreValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						preValue = (beforePreValue - preValue);

						if (preValue > statusData.nowPreValue + beforePreValue)
						{
							preValue = statusData.nowPreValue + beforePreValue;
						}

					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						preValue = 0;
					}
				}
				else
				{
					if (preValue < 0)
					{
						retouch = "(-";
						preValue *= -1;

						if (preValue > statusData.nowPreValue)
						{
							preValue = statusData.nowPreValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforePreValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowPreValue;
					
					if (preValue > beforePreValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						preValue = (preValue - beforePreValue);
					}
					else if (preValue < beforePreValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						preValue = (beforePreValue - preValue);

						if (preValue > statusData.nowPreValue + beforePreValue)
						{
							preValue = statusData.nowPreValue + beforePreValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_prs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						preValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_prs_range].text = retouch + preValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_prs_range].color = color;
				
			#endregion

			#region Mrs
				
			// mrs uses the HP rules with nowMrsValue as the cap.
			int mrsValue = ItemListManager.Instance.s_holdItemStatus[key].nowMrsValue;
			
			if (mrsValue != 0)
			{
				if (mrsValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeMrsValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowMrsValue;
						
					if (beforeMrsValue < 0)
					{
						beforeMrsValue = -statusData.nowMrsValue;
					}
						
					if (mrsValue > beforeMrsValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						mrsValue = (mrsValue - beforeMrsValue);
					}
					else if (mrsValue < beforeMrsValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						mrsValue = (beforeMrsValue - mrsValue);

						if (mrsValue > statusData.nowMrsValue + beforeMrsValue)
						{
							mrsValue = statusData.nowMrsValue + beforeMrsValue;
						}

					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						mrsValue = 0;
					}
				}
				else
				{
					if (mrsValue < 0)
					{
						retouch = "(-";
						mrsValue *= -1;

						if (mrsValue > statusData.nowMrsValue)
						{
							mrsValue = statusData.nowMrsValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeMrsValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowMrsValue;
					
					if (mrsValue > beforeMrsValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						mrsValue = (mrsValue - beforeMrsValue);
					}
					else if (mrsValue < beforeMrsValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						mrsValue = (beforeMrsValue - mrsValue);

						if (mrsValue > statusData.nowMrsValue + beforeMrsValue)
						{
							mrsValue = statusData.nowMrsValue + beforeMrsValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_mrs_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						mrsValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_mrs_range].text = retouch + mrsValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_mrs_range].color = color;

			#endregion

			#region Fire
				
			// Fire uses the HP rules with nowFireValue as the cap. For example, new 0 against
			// equipped 6 shows (-6).
			int fireValue = ItemListManager.Instance.s_holdItemStatus[key].nowFireValue;
			
			if (fireValue != 0)
			{
				if (fireValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeFireValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowFireValue;
						
					if (beforeFireValue < 0)
					{
						beforeFireValue = -statusData.nowFireValue;
					}
						
					if (fireValue > beforeFireValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						fireValue = (fireValue - beforeFireValue);
					}
					else if (fireValue < beforeFireValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						fireValue = (beforeFireValue - fireValue);

						if (fireValue > statusData.nowFireValue + beforeFireValue)
						{
							fireValue = statusData.nowFireValue + beforeFireValue;
						}

					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						fireValue = 0;
					}
				}
				else
				{
					if (fireValue < 0)
					{
						retouch = "(-";
						fireValue *= -1;

						if (fireValue > statusData.nowFireValue)
						{
							fireValue = statusData.nowFireValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeFireValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowFireValue;
					
					if (fireValue > beforeFireValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						fireValue = (fireValue - beforeFireValue);
					}
					else if (fireValue < beforeFireValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						fireValue = (beforeFireValue - fireValue);

						if (fireValue > statusData.nowFireValue + beforeFireValue)
						{
							fireValue = statusData.nowFireValue + beforeFireValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_fire_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						fireValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_fire_range].text = retouch + fireValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_fire_range].color = color;

			#endregion

			#region Water
				
			// Water uses the HP rules with nowWaterValue as the cap.
			int waterValue = ItemListManager.Instance.s_holdItemStatus[key].nowWaterValue;
			
			if (waterValue != 0)
			{
				if (waterValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeWaterValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowWaterValue;
						
					if (beforeWaterValue < 0)
					{
						beforeWaterValue = -statusData.nowWaterValue;
					}
						
					if (waterValue > beforeWaterValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						waterValue = (waterValue - beforeWaterValue);
					}
					else if (waterValue < beforeWaterValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						waterValue = (beforeWaterValue - waterValue);

						if (waterValue > statusData.nowWaterValue + beforeWaterValue)
						{
							waterValue = statusData.nowWaterValue + beforeWaterValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						waterValue = 0;
					}
				}
				else
				{
					if (waterValue < 0)
					{
						retouch = "(-";
						waterValue *= -1;

						if (waterValue > statusData.nowWaterValue)
						{
							waterValue = statusData.nowWaterValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeWaterValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowWaterValue;
					
					if (waterValue > beforeWaterValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						waterValue = (waterValue - beforeWaterValue);
					}
					else if (waterValue < beforeWaterValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						waterValue = (beforeWaterValue - waterValue);

						if (waterValue > statusData.nowWaterValue + beforeWaterValue)
						{
							waterValue = statusData.nowWaterValue + beforeWaterValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_water_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						waterValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_water_range].text = retouch + waterValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_water_range].color = color;

			#endregion

			#region Thunder
				
			// Thunder uses the HP rules with nowThunderValue as the cap.
			int thunderValue = ItemListManager.Instance.s_holdItemStatus[key].nowThunderValue;
			
			if (thunderValue != 0)
			{
				if (thunderValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeThunderValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowThunderValue;
						
					if (beforeThunderValue < 0)
					{
						beforeThunderValue = -statusData.nowThunderValue;
					}
						
					if (thunderValue > beforeThunderValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						thunderValue = (thunderValue - beforeThunderValue);
					}
					else if (thunderValue < beforeThunderValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						thunderValue = (beforeThunderValue - thunderValue);

						if (thunderValue > statusData.nowThunderValue + beforeThunderValue)
						{
							thunderValue = statusData.nowThunderValue + beforeThunderValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						thunderValue = 0;
					}
				}
				else
				{
					if (thunderValue < 0)
					{
						retouch = "(-";
						thunderValue *= -1;

						if (thunderValue > statusData.nowThunderValue)
						{
							thunderValue = statusData.nowThunderValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeThunderValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowThunderValue;
					
					if (thunderValue > beforeThunderValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						thunderValue = (thunderValue - beforeThunderValue);
					}
					else if (thunderValue < beforeThunderValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						thunderValue = (beforeThunderValue - thunderValue);

						if (thunderValue > statusData.nowThunderValue + beforeThunderValue)
						{
							thunderValue = statusData.nowThunderValue + beforeThunderValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_thunder_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						thunderValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_thunder_range].text = retouch + thunderValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_thunder_range].color = color;

			#endregion

			#region Light
				
			// Light uses the HP rules with nowLightValue as the cap.
			int lightValue = ItemListManager.Instance.s_holdItemStatus[key].nowLightValue;
			
			if (lightValue != 0)
			{
				if (lightValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeLightValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowLightValue;
						
					if (beforeLightValue < 0)
					{
						beforeLightValue = -statusData.nowLightValue;
					}
						
					if (lightValue > beforeLightValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						lightValue = (lightValue - beforeLightValue);
					}
					else if (lightValue < beforeLightValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						lightValue = (beforeLightValue - lightValue);

						if (lightValue > statusData.nowLightValue + beforeLightValue)
						{
							lightValue = statusData.nowLightValue + beforeLightValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						lightValue = 0;
					}
				}
				else
				{
					if (lightValue < 0)
					{
						retouch = "(-";
						lightValue *= -1;

						if (lightValue > statusData.nowLightValue)
						{
							lightValue = statusData.nowLightValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeLightValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowLightValue;
					
					if (lightValue > beforeLightValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						lightValue = (lightValue - beforeLightValue);
					}
					else if (lightValue < beforeLightValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						lightValue = (beforeLightValue - lightValue);

						if (lightValue > statusData.nowLightValue + beforeLightValue)
						{
							lightValue = statusData.nowLightValue + beforeLightValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_light_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						lightValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_light_range].text = retouch + lightValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_light_range].color = color;

			#endregion

			#region Dark
				
			// Dark uses the HP rules with nowDarkValue as the cap, and is the last of the 13
			// blocks.
			int darkValue = ItemListManager.Instance.s_holdItemStatus[key].nowDarkValue;
			
			if (darkValue != 0)
			{
				if (darkValue > 0)
				{
					retouch = "(+";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor;
					ColorUtility.TryParseHtmlString(image, out color);
				}
				else
				{
					retouch = "(";
					image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor_over;
					ColorUtility.TryParseHtmlString(image, out color);
				}
					
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeDarkValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowDarkValue;
						
					if (beforeDarkValue < 0)
					{
						beforeDarkValue = -statusData.nowDarkValue;
					}
						
					if (darkValue > beforeDarkValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						darkValue = (darkValue - beforeDarkValue);
					}
					else if (darkValue < beforeDarkValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						darkValue = (beforeDarkValue - darkValue);

						if (darkValue > statusData.nowDarkValue + beforeDarkValue)
						{
							darkValue = statusData.nowDarkValue + beforeDarkValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						darkValue = 0;
					}
				}
				else
				{
					if (darkValue < 0)
					{
						retouch = "(-";
						darkValue *= -1;

						if (darkValue > statusData.nowDarkValue)
						{
							darkValue = statusData.nowDarkValue;
						}
					}
				}
			}
			else
			{
				retouch = "(+";
				image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor;
				ColorUtility.TryParseHtmlString(image, out color);			
						
				string beforeKey = BeforeStatusValue(number, charakey);
					
				if (!string.IsNullOrEmpty(beforeKey))
				{
					int beforeDarkValue = ItemListManager.Instance.s_holdItemStatus[beforeKey].nowDarkValue;
					
					if (darkValue > beforeDarkValue)
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						darkValue = (darkValue - beforeDarkValue);
					}
					else if (darkValue < beforeDarkValue)
					{
						retouch = "(-";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor_over;
						ColorUtility.TryParseHtmlString(image, out color);
						darkValue = (beforeDarkValue - darkValue);

						if (darkValue > statusData.nowDarkValue + beforeDarkValue)
						{
							darkValue = statusData.nowDarkValue + beforeDarkValue;
						}
					}
					else
					{
						retouch = "(+";
						image = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("adv02_area_dark_range").fontcolor;
						ColorUtility.TryParseHtmlString(image, out color);
						darkValue = 0;
					}
				}
			}
			
			textMeshList[(int)TextMeshType.adv02_area_dark_range].text = retouch + darkValue.ToString() + ")";
				
			textMeshList[(int)TextMeshType.adv02_area_dark_range].color = color;

			#endregion
		}
		else
		{
			// flag false blanks all 13 preview texts and leaves their colours as they were.
			textMeshList[(int)TextMeshType.adv02_area_hp_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_sp_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_atk_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_def_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_spd_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_res_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_prs_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_mrs_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_fire_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_water_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_thunder_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_light_range].text = string.Empty;
			
			textMeshList[(int)TextMeshType.adv02_area_dark_range].text = string.Empty;
		}
	}

	/// <summary>
	/// Moves pageIndex through battlePartyList one step at a time in the given direction, wrapping
	/// at both ends, to the first entry that has a member (memberId not -1) whose isDispatch is not
	/// 1. If the search comes back round to the starting pageIndex, it stops and leaves pageIndex
	/// unchanged.
	/// </summary>
	private void CheckPartyDisPatchChara(bool flag)			//	true 다음, false 이전
	{
		// The search starts one step away from the current page, so the current entry itself is
		// never tested.
		int tempNum = pageIndex;
		
		if (flag)
		{
			tempNum++;
		}
		else
		{
			tempNum--;
		}

		while (true)
		{
			// Wrapping uses s_battleParty.Count, the same list as battlePartyList. For example,
			// with four entries, index 4 becomes 0 and index -1 becomes 3.
			if (tempNum > PartySettingManager.Instance.s_battleParty.Count - 1)
			{
				tempNum = 0;
			}
			else if (tempNum < 0)
			{
				tempNum = PartySettingManager.Instance.s_battleParty.Count - 1;
			}
			
			// Stopping on the start index ends the loop even when every other entry is empty or
			// dispatched.
			if (tempNum == pageIndex)
			{
				break;
			}

			int memberNum = battlePartyList[tempNum].memberId;

			int memberCharaNum = battlePartyList[tempNum].partyCharaId;

			// An empty party slot is skipped without a dictionary lookup.
			if (memberNum == -1)
			{
				if (flag)
				{
					tempNum++;
				}
				else
				{
					tempNum--;
				}

				continue;
			}

			string charaKey = memberNum.ToString() + memberCharaNum.ToString();

			// Example: with four entries, pageIndex 1 and moving forward, entry 2 is dispatched
			// and entry 3 is empty, so the search wraps to 0 and, if that member is not
			// dispatched, pageIndex becomes 0.
			int fieldUseFlag = CharaStatusManager.Instance.s_memberCharaDic[charaKey].isDispatch;

			if (fieldUseFlag == 1)
			{
				if (tempNum > PartySettingManager.Instance.s_battleParty.Count - 1)
				{
					tempNum = 0;
				}
				else if (tempNum < 0)
				{
					tempNum = PartySettingManager.Instance.s_battleParty.Count - 1;
				}
			}
			else
			{
				// The first available entry becomes the page.
				pageIndex = tempNum;

				break;
			}

			if (flag)
			{
				tempNum++;
			}
			else
			{
				tempNum--;
			}
		}
	}

	/// <summary>
	/// Same search as CheckPartyDisPatchChara, over memberCharaList, skipping members whose
	/// dismissFlag or isDispatch is 1. Bounds come from the live dictionary's Count, so it must
	/// match the snapshot's length.
	/// </summary>
	private void CheckNotDismissOrNotDispatchPage(bool flag)	//	true 다음, false 이전
	{
		int tempNum = pageIndex;
		
		if (flag)
		{
			tempNum++;
		}
		else
		{
			tempNum--;
		}
		
		while (true)
		{
			// Wraps at both ends; for example, with five members, 5 becomes 0 and -1 becomes 4.
			if (tempNum > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
			{
				tempNum = 0;
			}
			else if (tempNum < 0)
			{
				tempNum = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
			}
			
			if (tempNum == pageIndex)
			{
				break;
			}

			int memberNumber = memberCharaList[tempNum].Value.memberId;

			int memberCharaNumber = memberCharaList[tempNum].Value.memberCharaId;

			string charakey = memberNumber.ToString() + memberCharaNumber.ToString();
			
			int dismissFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;
			
			int fieldUseFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;
			
			// A dismissed or dispatched member is passed over and the search steps on.
			if (dismissFlag == 1 || fieldUseFlag == 1)
			{
				if (tempNum > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
				{
					tempNum = 0;
				}
				else if (tempNum < 0)
				{
					tempNum = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
				}
			}
			else
			{
				// The first member that is neither dismissed nor dispatched becomes the page.
				pageIndex = tempNum;
				
				break;
			}

			if (flag)
			{
				tempNum++;
			}
			else
			{
				tempNum--;
			}
		}
	}
	
	/// <summary>
	/// Advances to the next character, wrapping past the end to 0, and moves past empty party slots
	/// and dispatched or dismissed members before redrawing.
	/// </summary>
	private void AddPage(DetailWindowCommon detailWindow, AdventurerDetailController detailController)
	{
		pageIndex++;
		
		int memberNumber = 0;
		
		int memberCharaNumber = 0;

		string charakey = string.Empty;

		if (LoadSceneParam.Instance.isPartyCharaDetail)
		{
			// For example, with four party entries, pageIndex 3 becomes 4 and wraps to 0.
			if (pageIndex > PartySettingManager.Instance.s_battleParty.Count - 1)
			{
				pageIndex = 0;
			}
			
			memberNumber = battlePartyList[pageIndex].memberId;

			memberCharaNumber = battlePartyList[pageIndex].partyCharaId;

			// An empty slot triggers the forward search before the ids are used.
			if (memberNumber == -1)
			{
				CheckPartyDisPatchChara(true);

				memberNumber = battlePartyList[pageIndex].memberId;

				memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
			}

			charakey = memberNumber.ToString() + memberCharaNumber.ToString();

			// The entry found may still be dispatched, so it is checked once more and the search
			// runs again if so.
			int fieldUseFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;

			if (fieldUseFlag == 1)
			{
				CheckPartyDisPatchChara(true);
			}

			// Ids are reread because a search may have moved pageIndex.
			memberNumber = battlePartyList[pageIndex].memberId;
		
			memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
		}
		else
		{
			// Member view wraps with the dictionary's Count.
			if (pageIndex > CharaStatusManager.Instance.s_memberCharaDic.Count - 1)
			{
				pageIndex = 0;
			}
			
			memberNumber = memberCharaList[pageIndex].Value.memberId;
		
			memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;

			charakey = memberNumber.ToString() + memberCharaNumber.ToString();

			// Member view skips both dispatched and dismissed characters in one search.
			int fieldUseFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;
			
			int dismissFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;

			if (fieldUseFlag == 1 || dismissFlag == 1)
			{
				CheckNotDismissOrNotDispatchPage(true);
			}
			
			// Reread after a possible search.
			memberNumber = memberCharaList[pageIndex].Value.memberId;
		
			memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;
		}

		// pageIndex is final from here on. ItemListManager is told the new character, the
		// controller changes page, SetParam redraws, and the list highlights are re-wired.
		ItemListManager.Instance.CheckPreInstalled(memberNumber, memberCharaNumber);
		
		detailController.ChangeCharaPage(detailWindow);
				
		SetParam(detailController, detailWindow);
		
		SetEquipmentListPositionDisplay();
	}

	/// <summary>
	/// Mirror of AddPage moving backwards, wrapping below 0 to the last entry.
	/// </summary>
	private void SubPage(DetailWindowCommon detailWindow, AdventurerDetailController detailController)
	{
		pageIndex--;
		
		int memberNumber = 0;
		
		int memberCharaNumber = 0;

		string charakey = string.Empty;
		
		if (LoadSceneParam.Instance.isPartyCharaDetail)
		{
			// For example, pageIndex 0 becomes -1 and wraps to Count - 1.
			if (pageIndex < 0)
			{
				pageIndex = PartySettingManager.Instance.s_battleParty.Count - 1;
			}
			
			memberNumber = battlePartyList[pageIndex].memberId;

			memberCharaNumber = battlePartyList[pageIndex].partyCharaId;

			// An empty slot triggers the backward search.
			if (memberNumber == -1)
			{
				CheckPartyDisPatchChara(false);

				memberNumber = battlePartyList[pageIndex].memberId;

				memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
			}

			charakey = memberNumber.ToString() + memberCharaNumber.ToString();

			int fieldUseFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;

			// The entry found may still be dispatched, so the backward search runs again if so.
			if (fieldUseFlag == 1)
			{
				CheckPartyDisPatchChara(false);
			}
			
			memberNumber = battlePartyList[pageIndex].memberId;
		
			memberCharaNumber = battlePartyList[pageIndex].partyCharaId;
		}
		else
		{
			// Member view wraps to the last index using the dictionary's Count.
			if (pageIndex < 0)
			{
				pageIndex = CharaStatusManager.Instance.s_memberCharaDic.Count - 1;
			}
			
			memberNumber = memberCharaList[pageIndex].Value.memberId;
		
			memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;

			charakey = memberNumber.ToString() + memberCharaNumber.ToString();

			int fieldUseFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].isDispatch;
			
			int dismissFlag = CharaStatusManager.Instance.s_memberCharaDic[charakey].dismissFlag;

			// Dismissed or dispatched members are skipped by searching backwards.
			if (fieldUseFlag == 1 || dismissFlag == 1)
			{
				CheckNotDismissOrNotDispatchPage(false);
			}
			
			memberNumber = memberCharaList[pageIndex].Value.memberId;
		
			memberCharaNumber = memberCharaList[pageIndex].Value.memberCharaId;
		}
		
		// Same refresh order as AddPage, run once pageIndex is settled.
		ItemListManager.Instance.CheckPreInstalled(memberNumber, memberCharaNumber);
		
		detailController.ChangeCharaPage(detailWindow);
				
		SetParam(detailController, detailWindow);
		
		SetEquipmentListPositionDisplay();
	}
}
}
