/*
 * Runs the dungeon exploration screen. It builds the buttons, images, texts, party panels and
 * quest slots from the scene hierarchy and database rows, then drives the walking loop every
 * frame. Initialize must run first: it fills the lists that the enum values index, places the
 * character and minimap, and leaves the main map hidden with frame at 1 so that UpdateScene
 * reveals it on the next frame. On each new cell, UpdateScene scrolls the minimap, spends a turn,
 * reveals explored tiles and rechecks which event tiles are in sight. Dialogs, popups, the
 * minimap, the backpack and the character details all pause movement through
 * charaController.isStop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using Constants;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace GuildMaster
{
	public class MapResearchController : CaltaDex.UIBaseObjectController
	{
		/// <summary>
		/// Member values double as indexes into textmeshList, so their order must match the child
		/// order under Canvas/Text.
		/// </summary>
		private enum TextMeshType
		{
			research_area_turncount,
		}

		/// <summary>
		/// Initialize looks up the child at index i under Canvas/Image by the name of the member
		/// with value i, so uiList[(int)member] returns that member's image only while the order
		/// here matches the hierarchy.
		/// </summary>
		private enum UIImageType
		{
			research_bg_dungeon,
			research_bg_dungeon2,
			research_area_date,
			research_bg_turndate,
			research_quest_top_bg,
			research_quest_foot_bg,
			minimap_area_name,
		}

		/// <summary>
		/// Same index contract as the image enum, for the children of Canvas/Button; UpdateScene
		/// and Initialize reach individual buttons through buttonList[(int)member].
		/// </summary>
		private enum ButtonType
		{
			research_btn_map,
			research_btn_backpack,
			research_btn_exit,
			research_btn_north,
			research_btn_south,
			research_btn_east,
			research_btn_west,
			bottom_menu_config,
			bottom_menu_sub,
		}

		public System.Collections.Generic.List<CaltaDex.UI.ButtonController> buttonList = new System.Collections.Generic.List<CaltaDex.UI.ButtonController>();
		private System.Collections.Generic.List<CaltaDex.UI.ImageController> uiList = new System.Collections.Generic.List<CaltaDex.UI.ImageController>();
		private System.Collections.Generic.List<TextMeshProUGUI> textmeshList = new System.Collections.Generic.List<TextMeshProUGUI>();
		private System.Collections.Generic.List<Research_PartySet> research_PartySetList = new System.Collections.Generic.List<Research_PartySet>();
		private System.Collections.Generic.List<Research_questorder> research_questorderList = new System.Collections.Generic.List<Research_questorder>();

		/// <summary>
		/// Shared quest detail panel, created in QuestAreaPositionSet and handed to every quest
		/// order slot.
		/// </summary>
		private DetailWindowQuest detailWindow =null;
		private Research_character research_character = null;
		private MiniMapCharaController minimapCharaController = null;

		public DungeonMapCharaController charaController = null;
		private Resource.TiledMap.TiledMapCreator miniMap = null;
		public GameObject panel = null;

		/// <summary>
		/// Cell index seen on the previous frame; -1 means no cell has been recorded yet, which
		/// both forces the first cell change in UpdateScene and suppresses the turn cost for it.
		/// </summary>
		int charaMapOldIndex = -1;
		int charaMapIndex = -1;
		private Resource.TiledMap.TiledMapCreator map = null;

		private GuildPopupMenu guildPopupMenu = null;

		private MapDungeon_Collision collisionChecker = null;
		/// <summary>
		/// Position the main map is pinned to at the start of every UpdateScene; Initialize sets
		/// its z to 100.
		/// </summary>
		private Vector3 param = Vector3.zero;
		private Vector3 oldCharaPosition = Vector3.zero;

		private bool isShowMinimap = false;
		private bool isShowPopupMenu = false;
		private bool isShowDialog = false;
		/// <summary>
		/// True while an on-screen arrow button is held; together with dirindex it makes
		/// UpdateScene call UIButton_Move every frame.
		/// </summary>
		private bool isButtonPush = false;

		/// <summary>
		/// Direction.* value of the held arrow button, or -1 when none is held.
		/// </summary>
		private int dirindex = -1;
		/// <summary>
		/// Once set by leaving the dungeon, UpdateScene returns before any movement or input
		/// handling.
		/// </summary>
		private bool changeResourceScene = false;

		/// <summary>
		/// Asset directory prefix for this screen's images and most of its buttons.
		/// </summary>
		readonly string directory = "battle/";

		/// <summary>
		/// Resting y positions of the arrow buttons, read once in Initialize so a press can drop a
		/// button by one unit from a fixed base.
		/// </summary>
		private float arrowup_height;
		private float arrowdown_height;
		private float arrowright_height;
		private float arrowleft_height;

		CaltaDex.UI.ButtonController minimap_btn_back;

		/// <summary>
		/// Reveal counter for the main map: 1 means the map is built but hidden and is waiting to
		/// be shown; 2 means it is shown.
		/// </summary>
		private int frame = 0;

		protected override void Start()
		{
			Initialize();
		}

		private void Update()
		{
			UpdateScene();
		}

		/// <summary>
		/// Drops every reference this controller holds, then destroys its own game object.
		/// </summary>
		protected override void OnDestroy()
		{
			buttonList = null;
			uiList = null;
			textmeshList = null;
			research_PartySetList = null;
			research_questorderList = null;

			detailWindow = null;
			research_character = null;
			minimapCharaController = null;
			charaController = null;
			miniMap = null;
			panel = null;
			guildPopupMenu = null;
			collisionChecker = null;

			UnityEngine.Object.Destroy(this.gameObject);
		}

		/// <summary>
		/// Builds the main map and puts it 10 units behind the Canvas in z. It resets the old cell
		/// index to -1 so the next UpdateScene treats the start cell as new, shows the current turn
		/// count, hides every event02 tile until CheckPerception decides their state, builds the
		/// minimap hidden, and initialises the collision checker. It needs map, miniMap and
		/// textmeshList already filled, so Initialize calls it only after the text loop.
		/// </summary>
		private void SetupMap()
		{
			map.Create();
			float mapCanvasZ = FindChild(gameObject, "Canvas").GetComponent<RectTransform>().anchoredPosition3D.z;
			map.transform.position = new Vector3(map.transform.position.x, map.transform.position.y, mapCanvasZ + 10.0f);

			charaMapOldIndex = -1;
			charaMapIndex = map.initPos.index;

			// Requires the text loop in Initialize to have run, since textmeshList is indexed
			// here.
			textmeshList[(int)TextMeshType.research_area_turncount].text = DungeonManager.Instance.s_turnCount.turnCountValue.ToString();
			foreach( GameObject obj in map.tile_event02.Values )
				obj.SetActive( false );

			miniMap.Create();
			miniMap.gameObject.SetActive(false);

			this.collisionChecker = FindChild(gameObject, "MapCreater").GetComponent<MapDungeon_Collision>();
			this.collisionChecker.Init();
		}

		/// <summary>
		/// Single setup pass, called from Start. The order matters: the UI lists must exist before
		/// SetupMap writes to the text, and the character must have its field data before the
		/// minimap marker and the perception check use it.
		/// </summary>
		public void Initialize()
		{
			minimapCharaController = FindChild(this.gameObject, "MinimapCharacter").GetComponent<MiniMapCharaController>();

			#region ビュー/背景
			map = GameObject.Find("MapCreater").GetComponent<Resource.TiledMap.TiledMapCreator>();
			miniMap = FindChild(this.gameObject, "MiniMap").GetComponent<Resource.TiledMap.TiledMapCreator>();
			charaController = FindChild(this.gameObject, "Character").GetComponent<DungeonMapCharaController>();

			ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
			resourceManager.SetupPackInfoData();

			LoadSceneTexture loadMaptexture = new LoadSceneTexture();
			loadMaptexture.Map();

			StatusManager.isGameDisplay = true;
			Canvas canvas = FindChild(this.gameObject, "Canvas").GetComponent<Canvas>();

			#region 状態の更新
			DungeonManager.Instance.SetStatusControl();
			#endregion

			Transform imgTrans = FindChild(this.gameObject, "Canvas/Image");
			// The loop runs over the actual child count, and each child is fetched by the enum
			// name with the same index, so list position i equals UIImageType value i.
			for (int i = 0; i < imgTrans.childCount; i++)
			{
				string type = directory;
				uiList.Add(FindChild(imgTrans.gameObject, System.Enum.GetName(typeof(UIImageType), i)).GetComponent<CaltaDex.UI.ImageController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], type, System.Enum.GetName(typeof(UIImageType), i));
			}
			// The area name image is only swapped when a dungeon is selected; UpdateScene swaps it
			// again without this check once the map is revealed.
			if (null != DungeonManager.Instance.d_selectDungeon)
			{
				uiList[(int)UIImageType.minimap_area_name].ChangeSprite(directory + DungeonManager.Instance.d_selectDungeon.shownameimage);
			}
			Transform btnTrans = FindChild(this.gameObject, "Canvas/Button");
			for (int i = 0; i < btnTrans.childCount; i++)
			{
				string type = directory;
				// The two bottom menu buttons read their art from the common directory; every
				// other button uses the battle directory.
				if (i == (int)ButtonType.bottom_menu_config || i == (int)ButtonType.bottom_menu_sub)
					type = "common/";
				else
					type = directory;

				buttonList.Add(FindChild(btnTrans.gameObject, System.Enum.GetName(typeof(ButtonType), i)).GetComponent<CaltaDex.UI.ButtonController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], type, System.Enum.GetName(typeof(ButtonType), i));

				// A fresh local per iteration, so each lambda keeps its own button name rather
				// than the last one.
				string enterSe = System.Enum.GetName(typeof(ButtonType), i);
				buttonList[i].onEnter.AddListener(()=>{ NormalButtonSelect(enterSe); });

				string upSe = System.Enum.GetName(typeof(ButtonType), i);
				// Only the exit button plays a click sound on press; the others get only the
				// cursor-enter sound.
				if( i == (int)ButtonType.research_btn_exit )
					buttonList[i].onDown.AddListener(()=>{ NormalButtonClick(upSe); });

				buttonList[i].SetInteractive(true);
			}

			minimap_btn_back = FindChild(this.gameObject, "Canvas_MiniMap/minimap_btn_back").GetComponent<ButtonController>();
			DBUtility_GuildMaster.Instance.UISetupFromDB(minimap_btn_back, "common/", "minimap_btn_back");

			minimap_btn_back.onEnter.AddListener(() => { NormalButtonSelect("minimap_btn_back"); });
			minimap_btn_back.onDown.AddListener(() => { NormalButtonClick("minimap_btn_back"); });
			minimap_btn_back.onDown.AddListener(CloseMiniMap);
			minimap_btn_back.SetActive(false);

			buttonList[(int)ButtonType.research_btn_map].onDown.AddListener(this.ShowMiniMap);
			buttonList[(int)ButtonType.research_btn_backpack].onDown.AddListener(this.ShowBackPack);
			buttonList[(int)ButtonType.research_btn_exit].onDown.AddListener(this.ExitDungeonButton);

			guildPopupMenu = FindChild(this.gameObject, "Canvas/GuildPopupMenu").GetComponent<GuildPopupMenu>();
			guildPopupMenu.Initialize();
			guildPopupMenu.SetActive(false);

			// Toggles the popup menu and holds the character still for as long as it is open.
			buttonList[(int)ButtonType.bottom_menu_sub].onDown.AddListener(() => 
				{
					if (this.guildPopupMenu.IsActive())
					{
						this.guildPopupMenu.Close();
						this.charaController.isStop = false;
					}
					else
					{
						this.guildPopupMenu.Open();
						this.charaController.isStop = true;
					}
				});

			// Ignored while the character is mid-step; otherwise it freezes movement and stacks
			// the config scene on top of this one.
			buttonList[(int)ButtonType.bottom_menu_config].onDown.AddListener(() =>
				{
					if (this.charaController.isMoving)
					{
						return;
					}

					StatusManager.isNotAdvSceneBack = true;
					this.charaController.isStop = true;
					SceneManager.Instance.AddScene(new ConfigSceneController(), true, false);
				});

			#region キャラステータス
			research_character = FindChild(this.gameObject, "Canvas_Character/Research_character").GetComponent<Research_character>();
			research_character.Initialize();
			research_character.Close();
			research_character.GetBackButton().onDown.AddListener(Close_CharaParam);
			#endregion

			#region パーティーセット
			// Panels are found by their 1-based slot name (research_partyset1_panel for slot 0),
			// and their positions come from database rows named the same way.
			for (int i = 0; i < PartySettingManager.Instance.s_battleParty.Count; i++)
			{
				string str = (i + 1).ToString();

				int charaid = PartySettingManager.Instance.s_battleParty[i].partyCharaId;
				int charamemberid = PartySettingManager.Instance.s_battleParty[i].memberId;

				Research_PartySet research_PartySet = FindChild(this.gameObject, "Canvas/research_partyset" + str + "_panel").GetComponent<Research_PartySet>();
				research_PartySet.Set();

				// A party slot whose character id is -1 is empty: it shows the no-character state
				// and gets no click handler.
				if (-1 == charaid)
				{
					research_PartySet.NoCharacter();
				}
				else
				{
					// The copy keeps the slot index fixed inside the click lambda; without it
					// every panel would open the last slot.
					int number = i;
					research_PartySet.Initialize(number, charaid);
					research_PartySet.GetPanel().onDown.AddListener(() =>
						{
							Show_CharaParam(number, charaid);
						});
				}
				double x = DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_partyset" + str).disp_x;
				double y = DataBaseHolder_GuildMaster.Instance.GetGUigis("research_area_partyset" + str).disp_y;
				research_PartySet.SetPosition(x, y);
				research_PartySetList.Add(research_PartySet);
			}
			#endregion

			#region テキスト
			Transform textMeshTrans = FindChild(this.gameObject, "Canvas/Text");
			for (int i = 0; i < textMeshTrans.childCount; i++)
			{
				textmeshList.Add(FindChild(textMeshTrans.gameObject, System.Enum.GetName(typeof(TextMeshType), i)).GetComponent<TMPro.TextMeshProUGUI>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), i));
			}
			#endregion

			// East fills arrowleft_height and west fills arrowright_height, matching the Direction
			// values those two buttons pass to KeyButton_Down below.
			arrowleft_height = buttonList[(int)ButtonType.research_btn_east].GetPosition().y;
			arrowright_height = buttonList[(int)ButtonType.research_btn_west].GetPosition().y;
			arrowup_height = buttonList[(int)ButtonType.research_btn_north].GetPosition().y;
			arrowdown_height = buttonList[(int)ButtonType.research_btn_south].GetPosition().y;

			// Exactly three quest order slots exist (quest_order00 to quest_order02), all hidden
			// until QuestAreaPositionSet fills them.
			for (int i = 0; i < 3; i++)
			{
				Research_questorder research_questorder = FindChild(this.gameObject, "Canvas/research_area_quest_order/quest_order0" + i.ToString()).GetComponent<Research_questorder>();
				research_questorder.SetActive(false);
				research_questorderList.Add(research_questorder);
			}

			// Each arrow button drops on press and sets the held direction; release lifts it back
			// and clears the direction. The walking itself happens in UpdateScene.
			CaltaDex.UI.ButtonController btnNorth = buttonList[(int)ButtonType.research_btn_north];
			btnNorth.onUp.AddListener(() =>
				{
					KeyButton_Up(btnNorth);
				});
			btnNorth.onDown.AddListener(() =>
				{
					KeyButton_Down(btnNorth, (int)Direction.UP);
				});

			CaltaDex.UI.ButtonController btnSouth = buttonList[(int)ButtonType.research_btn_south];
			btnSouth.onUp.AddListener(() =>
				{
					KeyButton_Up(btnSouth);
				});
			btnSouth.onDown.AddListener(() =>
				{
					KeyButton_Down(btnSouth, (int)Direction.DOWN);
				});

			CaltaDex.UI.ButtonController btnEast = buttonList[(int)ButtonType.research_btn_east];
			btnEast.onUp.AddListener(() =>
				{
					KeyButton_Up(btnEast);
				});
			btnEast.onDown.AddListener(() =>
				{
					KeyButton_Down(btnEast, (int)Direction.LEFT);
				});

			CaltaDex.UI.ButtonController btnWest = buttonList[(int)ButtonType.research_btn_west];
			btnWest.onUp.AddListener(() =>
				{
					KeyButton_Up(btnWest);
				});
			btnWest.onDown.AddListener(() =>
				{
					KeyButton_Down(btnWest, (int)Direction.RIGHT);
				});

			#endregion

			#region ゲーム 

			#region マップ
			SetupMap();
			charaController.Init();

			// Arriving normally (battleResultFlag 0), from a dungeon event or from a save load
			// places the character at the saved unit position. Any other battle result uses the
			// position stored before the battle, when there is one.
			if (0 == LoadSceneParam.Instance.battleResultFlag
			   || true == LoadSceneParam.Instance.isFromDungeonEvent
			   || true == StatusManager.isSceneFromLoad)
			{
				minimapCharaController.Set(RouteSearch.Instance.fieldDataList[DungeonManager.Instance.s_unitPosition.dungeonPositionValue].pos + miniMap.transform.position);

				charaController.CurrentFieldData = RouteSearch.Instance.fieldDataList[DungeonManager.Instance.s_unitPosition.dungeonPositionValue];
			}
			else
			{
				// After a battle with a stored position, the character returns to that cell, and
				// the pass flags of the event02 cell at the saved position are cleared, so its
				// hidden state is evaluated afresh.
				if (-1 != DungeonManager.Instance.d_unitPosition.dungeonPositionValue)
				{
					LoadSceneParam.Instance.isBattleAfter = false;

					minimapCharaController.Set(RouteSearch.Instance.fieldDataList[DungeonManager.Instance.d_unitPosition.dungeonPositionValue].pos + miniMap.transform.position);

					charaController.CurrentFieldData = RouteSearch.Instance.fieldDataList[DungeonManager.Instance.d_unitPosition.dungeonPositionValue];
					int currentScenarioFloorId = DungeonManager.Instance.s_unitPosition.dungeonFloorId;
					int nextFloorId = map.event02List.Find(x => x.index == DungeonManager.Instance.s_unitPosition.dungeonPositionValue).floorId;
					ChangePassFlagBattleEscapeCell(nextFloorId, currentScenarioFloorId);
				}
				else
				{
					// With no stored position (-1), the character keeps the field data it got from
					// Init, and only the minimap marker is placed.
					minimapCharaController.Set(charaController.currentFieldData.pos + miniMap.transform.position);
				}
			}
			// Clearing these one-shot transition flags makes the placement branch above apply only
			// to the first arrival after a transition.
			LoadSceneParam.Instance.battleResultFlag = -1;
			StatusManager.isSceneFromLoad = false;
			LoadSceneParam.Instance.isFromDungeonEvent = false;

			// Every minimap tile in the four layers is moved to layer 8 and hidden, then only the
			// explored tiles of the current floor are turned back on through MiniMap_Update.
			string[] layerNames = { "floor", "obj01", "event02", "event01" };
			foreach (string layerName in layerNames)
			{
				foreach( Transform child in miniMap.transform.Find(layerName).transform)
				{
					int layerIndex = 8;
					child.gameObject.layer = layerIndex;
					child.gameObject.SetActive(false);
				}
			}
			int floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			List<DungeonSaveData.S_AchieveArea> s_AchieveAreaList = DungeonManager.Instance.s_AchieveArea.FindAll(x => x.dungeonFloorId == floorId);
			foreach ( DungeonSaveData.S_AchieveArea achieveArea in s_AchieveAreaList)
			{
				MiniMap_Update(achieveArea.floorTileId);
			}
			#endregion

			#region 半透明
			// Translucent overlay used behind the character details and the minimap; it starts
			// hidden.
			panel = FindChild(this.gameObject, "Canvas/Panel").gameObject;
			panel.gameObject.SetActive(false);
			#endregion

			#region クエスト表示欄
			QuestAreaPositionSet();
			#endregion

			#region BGM
			string bgmStr = DungeonManager.Instance.d_selectDungeon.dungeonbgm;
			AudioManager.Instance.SetBgmData_ForGame(bgmStr, false);
			AudioManager.Instance.PlayLoopBGM_ForGame();
			#endregion

			#region 宝箱
			charaController.ChangeChestSprite();
			#endregion

			#endregion

			// The map stays hidden while frame is 1; UpdateScene shows it on the next frame if no
			// tile map change is pending.
			map.gameObject.SetActive(false);
			frame++;

			// バックパック上限チェック
			// 探索最初の登録は1つ溢れている可能性がある為、ここに記述
			int backpackcount = BattleSettingManager.Instance.s_backpackList.Count;	// 所持数
			int spaceValue_backpack = GuildStatusManager.Instance.s_structureStatus[(int)Constants.Values.StructType.BACKPACK].structActualValue;	// 容量値
			if( backpackcount > spaceValue_backpack )
			{
				// バックパック表示
				ShowBackPack();
				// 周辺マップの更新
				CheckPerception(charaController.currentFieldData);
			}

			// param初期化(マップ丸ごと移動させてるので)
			param = new Vector3( map.transform.position.x, map.transform.position.y, 100 );

			// ここで一度チェックする
			CheckPerception( charaController.currentFieldData );
		}

		#region 遷移関係
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string uigisStr = buttonUigisStr;

			G_Uigis data = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisStr);
			if (null == data)
			{
				return;
			}
			AudioManager.Instance.SysSeSetUp_ForGame(data.snd_cursor, 0);
			AudioManager.Instance.PlaySysSE(0);
		}

		private void NormalButtonClick(string buttonUigisStr)
		{
			string uigisStr = buttonUigisStr;

			G_Uigis data = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigisStr);
			if (null == data)
			{
				return;
			}
			AudioManager.Instance.SysSeSetUp_ForGame(data.snd_click, 0);
			AudioManager.Instance.PlaySysSE(0);
		}
		#endregion

		#region キャラステータス
		private void Show_CharaParam(int index, int _charaid)
		{
			if (charaController.isMoving)
			{
				return;
			}
			panel.gameObject.SetActive(true);
			research_character.Show(index, _charaid);
			charaController.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			charaController.isStop = true;
			panel.gameObject.SetActive(true);
		}

		private void Close_CharaParam()
		{
			panel.gameObject.SetActive(false);
			research_character.Close();
			charaController.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			charaController.isStop = false;
			panel.gameObject.SetActive(false);
		}
		#endregion

		#region ゲーム

		#region クエスト表示欄
		/// <summary>
		/// Fills one slot per accepted quest, stacking them 41 units apart (slot 0 at y 0, slot 1
		/// at -41, slot 2 at -82), and sizes the frame to match. The slot list has three entries,
		/// so at most three quest orders fit. With no quests, the top and foot frame images are
		/// hidden. With one quest, the foot stays where it was placed. Two or three quests move it
		/// down by 41 or 82 units to sit under the last slot.
		/// </summary>
		private void QuestAreaPositionSet()
		{
			detailWindow = FindChild(this.gameObject, "Canvas/research_area_quest_order/DetailWindowQuest").GetComponent<DetailWindowQuest>();
			double x = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_quest2").disp_x;
			double y = DataBaseHolder_GuildMaster.Instance.GetGUigis("moredetail_area_quest2").disp_y;
			detailWindow.SetPosition(x, y);
			detailWindow.Initialize();

			List<KeyValuePair<int, QuestSaveData.S_QuestOrder>> questOrderList = QuestManager.Instance.s_questOrder.ToList();

			for (int i = 0; i < questOrderList.Count; i++)
			{
				research_questorderList[i].SetActive(true);
				research_questorderList[i].Initialize(detailWindow, questOrderList[i].Value.questId);
				int slotSpacing = 41;
				int move = slotSpacing * i;
				research_questorderList[i].SetPosition(new Vector3(0, -move, 0));
			}
			// Counts the shown slots, which equals the number of quest orders filled above.
			int questStrCash = 0;
			foreach (Research_questorder research_questorder in research_questorderList)
			{
				if(research_questorder.IsActive())
					questStrCash++;
			}

			if ( 0 == questStrCash)
			{
				uiList[(int)UIImageType.research_quest_top_bg].SetActive(false);
				uiList[(int)UIImageType.research_quest_foot_bg].SetActive(false);
			}
			else if (2 == questStrCash)
			{
				Vector3 move = uiList[(int)UIImageType.research_quest_foot_bg].GetPosition();
				uiList[(int)UIImageType.research_quest_foot_bg].SetPosition(new Vector3(move.x, move.y - 41f, move.z));
			}
			else if (3 == questStrCash)
			{
				Vector3 move = uiList[(int)UIImageType.research_quest_foot_bg].GetPosition();
				uiList[(int)UIImageType.research_quest_foot_bg].SetPosition(new Vector3(move.x, move.y - 82f, move.z));
			}
		}
		#endregion

		/// <summary>
		/// Per-frame loop. First it handles the map reveal and rebuild, marks fallen party members
		/// and pins the map. It then stops early during fades, dialogs, popups or after leaving.
		/// Otherwise it processes a cell change (minimap scroll, turn cost, forced return,
		/// collision, perception, save) and finally sets whether the menu buttons and party panels
		/// accept input.
		/// </summary>
		public void UpdateScene()
		{
			// Reveal step: frame 1 with no pending change shows the map, and rebuilds minimap
			// visibility if the character changed floor. Setting frame to 2 makes this run once
			// per build.
			if (1 == this.frame && !map.ChangeTileMapFlag)
			{
				this.frame++;
				this.map.gameObject.SetActive(true);
				this.map.ChangeTileMapFlag = false;

				if (true == charaController.chnageFloorFlag)
				{
					this.SetInfoMiniMap();
				}

				uiList[(int)UIImageType.minimap_area_name].ChangeSprite(directory + DungeonManager.Instance.d_selectDungeon.shownameimage);
			}
			else if (map.ChangeTileMapFlag)
			{
				if (true == charaController.chnageFloorFlag)
				{
					this.ResetMiniMap();
				}

				CheckPerception(charaController.currentFieldData);
				this.frame = 1;
				this.map.gameObject.SetActive(false);
				this.map.ChangeTileMapFlag = false;
			}

			#region 状態の更新
			// Every status entry whose conditionStatus is 1 recolors the party panel of the
			// matching character through DeadPanelColor.
			Dictionary<string, DungeonSaveData.S_StatusControl> status = DungeonManager.Instance.s_statusControl;
			foreach (KeyValuePair<string, DungeonSaveData.S_StatusControl> pair in status)
			{
				DungeonSaveData.S_StatusControl statuscontrol = pair.Value;
				if (1 == statuscontrol.conditionStatus)
				{
					Research_PartySet researchPartySet = research_PartySetList.Find(research_partyset => research_partyset.charaid == statuscontrol.memberCharaId);
					researchPartySet.DeadPanelColor();
				}
			}
			#endregion

			// Reapplied every frame, so any other change to the map's position, including the z
			// set in SetupMap, is overwritten by param.
			map.transform.position = param;

			//マップスクロール（フェード中は、スキップ）
			if (SceneManager.Instance.IsFading)
			{
				return;
			}

			//---メッセージ表示したかフラグ---//
			if (StatusManager.isShowDialog || StatusManager.isShowPopupmenu)
			{
				if (StatusManager.isShowDialog)
				{
					isShowDialog = true;
				}
				charaController.isStop = true;
				return;
			}


			//操作を有効。フラグを切る
			if (isShowDialog
				&& !StatusManager.isShowDialog)
			{
				isShowDialog = false;
				// Movement resumes only if turns remain (count not negative) and no event is
				// running; a forced return keeps the character stopped.
				if( DungeonManager.Instance.s_turnCount.turnCountValue >= 0 && !charaController.isEvent )
					charaController.isStop = false;
			}


			//ターンイベント等でゲームオーバーリザルト移動
			if (changeResourceScene)
			{
				return;
			}

			charaMapIndex = charaController.currentFieldData.index;
			// The character is fetched again by the scene object name "Character"; the stop, event
			// and old-position handling below uses this reference.
			DungeonMapCharaController controller = GameObject.Find("Character").GetComponent<DungeonMapCharaController>();
			// A changed cell index means the character has entered a new cell since the last
			// frame.
			if (charaMapIndex != charaMapOldIndex)
			{
				Vector2 vec = charaController.move;
				// The minimap shifts by the character's position minus charaController.move, and
				// the marker is then placed at the cell position offset by the minimap's new
				// position.
				Vector2 move = (Vector2)(charaController.transform.position - new Vector3(vec.x, vec.y, 0));
				miniMap.transform.position += new Vector3(move.x, move.y, 0);
				minimapCharaController.Set(charaController.currentFieldData.pos + miniMap.transform.position);

				//歩数を減らす
				if (-1 != charaMapOldIndex)
				{
					DungeonManager.Instance.s_turnCount.turnCountValue--;
				}

				//歩数が0未満になったらダンジョンを強制返却
				if (0 > DungeonManager.Instance.s_turnCount.turnCountValue)
				{
					controller.isEvent = true;
					controller.isStop = true;

					// Sorting by new GUIDs shuffles the return voices, so the first entry is a
					// random pick; an empty list or an empty voice name plays nothing.
					List<DungeonSaveData.T_ReturnVoice> voiceList = DungeonManager.Instance.t_returnVoice.OrderBy(x => System.Guid.NewGuid()).ToList();
					if (0 < voiceList.Count)
					{
						string seStr = voiceList[0].returnVoice;
						if (string.Empty != seStr)
						{
							AudioManager.Instance.SeSetUp_ForGame(seStr, 1);
							AudioManager.Instance.PlaySE(1);
						}
					}
					GameObject gameObject = GameObject.Find("Canvas");
					// With dialogs enabled, the return to the guild waits for the OK button.
					// Otherwise it happens at once.
					if (UserSaveData.UserConfig.System.isShowDialog)
					{
						DialogManager dialogManager = new DialogManager();
						dialogManager.Create("mes_dungeon_exit02", gameObject, null);
						dialogManager.SetOkButtonEvent(() =>
						{
							DungeonManager.Instance.GoBackGuildScene();
						});
						StatusManager.isShowDialog = false;
					}
					else
					{
						DungeonManager.Instance.GoBackGuildScene();
					}
				}
				else
				{
					// 歩数表示の更新
					textmeshList[(int)TextMeshType.research_area_turncount].text = DungeonManager.Instance.s_turnCount.turnCountValue.ToString();
				}

				// Turns the date image by a further 2.14 degrees for each cell entered.
				uiList[(int)UIImageType.research_area_date].GetComponent<RectTransform>().Rotate(0,0, 2.14f);

				MiniMap_Update(charaMapIndex);
				collisionChecker.CheckCollision(charaMapIndex);

				// If the character was stopped during this step and the backpack is not open, it
				// is snapped back to oldPos and the index reverts, so the saved position below is
				// the previous cell. Perception is checked only for moves that were not stopped.
				if (controller.isStop)
				{
					if (!StatusManager.isShowBackpack
					   && charaMapOldIndex != -1)
					{
						controller.transform.position = controller.oldPos;
						charaMapIndex = charaMapOldIndex;
					}
				}
				else
				{
					CheckPerception(charaController.currentFieldData);
				}

				CharaParam charaParam = new CharaParam();
				charaParam.StatusChara_Turn();

				// Saves the current cell for the floor, then records the previous cell as the unit
				// position (-1 on the first cell).
				DungeonManager.Instance.Set_SaveUnitPosition(DungeonManager.Instance.d_selectDungeon.dungeonFloorId, charaMapIndex);
				DungeonManager.Instance.Set_UnitPosition(charaMapOldIndex);
			}

			// Menu buttons are enabled only when the character is not moving and no arrow key or
			// arrow button is held.
			bool isInterActive = true;
			if (charaController.isMoving)
			{
				isInterActive = false;
			}
			if (!controller.isStop)
			{
				// Input.anyKey also reports held mouse buttons, so a mouse-held arrow button keeps
				// isButtonPush set; a frame with nothing held clears it even without a release
				// event.
				if (Input.anyKey)
				{
					// Every KeyCode value is checked each frame; only the four arrow keys disable
					// the menu buttons.
					foreach (KeyCode k in System.Enum.GetValues(typeof(KeyCode)))
					{
						if (Input.GetKey(k))
						{
							if (k == KeyCode.UpArrow
								|| k == KeyCode.DownArrow
								|| k == KeyCode.LeftArrow
								|| k == KeyCode.RightArrow
							   )
							{
								isInterActive = false;
							}
						}
					}
				}
				else
				{
					this.isButtonPush = false;
				}
			}

			// While an arrow button is held, the character is asked to move in that direction on
			// every frame, not just on the press.
			if (this.isButtonPush && -1 != dirindex)
			{
				controller.UIButton_Move(dirindex);
				isInterActive = false;
			}

			// The right mouse button closes the minimap and the popup menu if they are open.
			if (Input.GetMouseButtonDown(1))
			{
				if (isShowMinimap)
				{
					CloseMiniMap();
				}
				if (isShowPopupMenu)
				{
					charaController.isStop = false;
					guildPopupMenu.SetActive(false);
					isShowPopupMenu = false;
				}
			}

			buttonList[(int)ButtonType.research_btn_backpack].SetInteractive(isInterActive);
			buttonList[(int)ButtonType.research_btn_map].SetInteractive(isInterActive);
			buttonList[(int)ButtonType.research_btn_exit].SetInteractive(isInterActive);
			buttonList[(int)ButtonType.bottom_menu_sub].SetInteractive(isInterActive);
			buttonList[(int)ButtonType.bottom_menu_config].SetInteractive(isInterActive);

			foreach (Research_PartySet researchPartySet in research_PartySetList)
			{
				researchPartySet.GetPanel().SetInteractive(isInterActive);
			}

			// A stopped character overrides the flag above and disables every menu button and
			// party panel. Only when not stopped is the translucent panel hidden.
			if (controller.isStop)
			{
				buttonList[(int)ButtonType.research_btn_backpack].SetInteractive(false);
				buttonList[(int)ButtonType.research_btn_map].SetInteractive(false);
				buttonList[(int)ButtonType.research_btn_exit].SetInteractive(false);
				buttonList[(int)ButtonType.bottom_menu_sub].SetInteractive(false);
				buttonList[(int)ButtonType.bottom_menu_config].SetInteractive(false);

				foreach (Research_PartySet research_Partyset in research_PartySetList)
					research_Partyset.GetPanel().SetInteractive(false);
			}
			else
				panel.SetActive(false);

			// Recorded for the next frame's cell-change test.
			charaMapOldIndex = charaController.currentFieldData.index;
			oldCharaPosition = charaController.transform.localPosition;

		}

		/// <summary>
		/// Rebuilds the minimap tiles for the new floor. The minimap is shown during the delete and
		/// create and hidden again afterwards.
		/// </summary>
		private void ResetMiniMap()
		{
			miniMap.gameObject.SetActive(true);
			string directoryName = "MapResearchController/MiniMap/";

			miniMap.DeleteTileObject(directoryName);

			miniMap.Create();

			miniMap.gameObject.SetActive(false);
		}

		/// <summary>
		/// Refreshes the minimap after a floor change. It places the marker, resets each layer's x
		/// and y to 0 while keeping its z, hides all tiles in layer 8, and re-reveals the explored
		/// tiles of the selected floor.
		/// </summary>
		private void SetInfoMiniMap()
		{
			minimapCharaController.Set(charaController.currentFieldData.pos + miniMap.transform.position);

			// 探索エリア情報
			string[] layerNames = { "floor", "obj01", "event02", "event01" };
			foreach (string layerName in layerNames)
			{
				float z = miniMap.transform.Find(layerName).transform.localPosition.z;
				miniMap.transform.Find(layerName).transform.localPosition = new Vector3(0, 0, z);
				foreach (Transform child in miniMap.transform.Find(layerName).transform)
				{
					int layerIndex = 8;
					child.gameObject.layer = layerIndex;
					child.gameObject.SetActive(false);
				}
			}
			int floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			List<DungeonSaveData.S_AchieveArea> s_AchieveAreaList = DungeonManager.Instance.s_AchieveArea.FindAll(x => x.dungeonFloorId == floorId);
			foreach (DungeonSaveData.S_AchieveArea achieveArea in s_AchieveAreaList)
			{
				MiniMap_Update(achieveArea.floorTileId);
			}
		}

		/// <summary>
		/// Reveals whichever of the obj01, floor and event02 minimap tiles exist at this cell
		/// index; indexes with no tile are skipped. Event02 tiles are also scaled to 2.5.
		/// </summary>
		private void MiniMap_Update(int mapIndex)
		{
			if (miniMap.tile_obj01.ContainsKey(mapIndex))
			{
				miniMap.tile_obj01[mapIndex].SetActive(true);
			}
			if (miniMap.tile_floor.ContainsKey(mapIndex))
			{
				miniMap.tile_floor[mapIndex].SetActive(true);
			}
			if (miniMap.tile_event02.ContainsKey(mapIndex))
			{
				miniMap.tile_event02[mapIndex].SetActive(true);
				miniMap.tile_event02[mapIndex].transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
			}
		}

		/// <summary>
		/// Decides which event tiles on the main map are visible. RouteSearch returns the cells
		/// within perception range of the given cell. The range bonus is the count of battle skill
		/// 7 in the party, or 0 without it. In-range event01 and event02 tiles are shown or hidden
		/// by their hide-area, current hide-area and event records, and every out-of-range event
		/// tile is hidden.
		/// </summary>
		public void CheckPerception(FieldData fielddata)
		{
			int setPerectionValue = 0;
			if (PartySettingManager.Instance.s_battleSkill.ContainsKey(7))
			{
				setPerectionValue = PartySettingManager.Instance.s_battleSkill[7].battleSkillCount;
			}
			List<int> judgmentList = RouteSearch.Instance.CheckPerception(fielddata, setPerectionValue);

			// The out-of-range lists are taken before the loop from the keys missing in
			// judgmentList, and they are hidden after it.
			List<KeyValuePair<int, GameObject>> hiddenEvent01List = map.tile_event01.ToList().FindAll(x => !judgmentList.Contains(x.Key));
			List<KeyValuePair<int, GameObject>> hiddenEvent02List = map.tile_event02.ToList().FindAll(x => !judgmentList.Contains(x.Key));
			int floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			// A continue in the event01 branch jumps to the next index, so an event02 tile at the
			// same index is left unchanged in that pass.
			foreach (int judgmentValue in judgmentList)
			{
				if (map.tile_event01.ContainsKey(judgmentValue))
				{
					// Event01 rules, in order: a hide area with passFlag 1 hides the tile. A hide
					// area with a dungeon event shows the tile only when clearFlag is 1. A current
					// hide area with passFlag 1 whose cell passes CheckCellIconEvent hides it.
					// Otherwise an uncleared dungeon event hides it. If none of these applies, or
					// no field data matches, the tile is shown.
					FieldData fd = map.event01List.Find(x => x.index == judgmentValue);
					if (null != fd)
					{
						List<DungeonSaveData.S_HideArea> hideAreaList = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorId);
						DungeonSaveData.S_HideArea hideArea = hideAreaList.Find(x => x.tipIdValue == fd.floorId);
						if (null != hideArea)
						{
							if (1 == hideArea.passFlag)
							{
								map.tile_event01[judgmentValue].SetActive(false);
								continue;
							}

							List<DungeonSaveData.D_DungeonEventList> list = DungeonManager.Instance.d_dungeonEventList.FindAll(x => x.dungeonFloorId == floorId);
							DungeonSaveData.D_DungeonEventList dungeonEvent = list.Find(x => x.tipIdValue == fd.floorId);
							if (null != dungeonEvent)
							{
								if (1 == dungeonEvent.clearFlag)
								{
									map.tile_event01[judgmentValue].SetActive(true);
								}
								else
								{
									map.tile_event01[judgmentValue].SetActive(false);
								}
								continue;
							}
						}

						List<DungeonSaveData.S_NowHideArea> nowHideAreaList = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorId);
						DungeonSaveData.S_NowHideArea nowHideArea = nowHideAreaList.Find(x => x.tipIdValue == fd.floorId);
						if (null != nowHideArea
							&& 1 == nowHideArea.passFlag
							&& CheckCellIconEvent(fd.floorId))
						{
							map.tile_event01[judgmentValue].SetActive(false);
							continue;
						}
						else
						{
							List<DungeonSaveData.D_DungeonEventList> list = DungeonManager.Instance.d_dungeonEventList.FindAll(x => x.dungeonFloorId == floorId);
							DungeonSaveData.D_DungeonEventList dungeonEvent = list.Find(x => x.tipIdValue == fd.floorId);
							if (null != dungeonEvent && 0 == dungeonEvent.clearFlag)
							{
								map.tile_event01[judgmentValue].SetActive(false);
								continue;
							}
						}
					}

					map.tile_event01[judgmentValue].SetActive(true);
				}
				if (map.tile_event02.ContainsKey(judgmentValue))
				{
					// Event02 rules: a hide area or a current hide area with passFlag 1 hides the
					// tile, but only when CheckCellIconEvent also passes for that cell; any other
					// case shows it.
					FieldData fd = map.event02List.Find(x => x.index == judgmentValue);
					if (null != fd)
					{
						List<DungeonSaveData.S_HideArea> hideAreaList = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorId);
						DungeonSaveData.S_HideArea hideArea = hideAreaList.Find(x => x.tipIdValue == fd.floorId);
						if (null != hideArea
							&& 1 == hideArea.passFlag
							&& CheckCellIconEvent(fd.floorId))
						{
							map.tile_event02[judgmentValue].SetActive(false);
							continue;
						}

						List<DungeonSaveData.S_NowHideArea> nowHideAreaList = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorId);
						DungeonSaveData.S_NowHideArea nowHideArea = nowHideAreaList.Find(x => x.tipIdValue == fd.floorId);
						if (null != nowHideArea
							&& 1 == nowHideArea.passFlag
							&& CheckCellIconEvent(fd.floorId))
						{
							map.tile_event02[judgmentValue].SetActive(false);
							continue;
						}
					}

					map.tile_event02[judgmentValue].SetActive(true);
				}

			}
			foreach (KeyValuePair<int, GameObject> pair in hiddenEvent01List)
			{
				pair.Value.SetActive(false);
			}
			foreach (KeyValuePair<int, GameObject> pair in hiddenEvent02List)
			{
				pair.Value.SetActive(false);
			}
		}

		/// <summary>
		/// Returns whether a cell counts as finished for hiding its icon. A lock entry decides
		/// alone: true only when clearFlag is 1. Any chest entry gives false. A mine, fish or
		/// gather entry with isDispFlag 0 gives false. A cell matching none of these gives true.
		/// </summary>
		private bool CheckCellIconEvent(int tipIdValue)
		{
			#region 宝箱
			int floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			List<DungeonSaveData.D_LockList> lockList = DungeonManager.Instance.d_lockList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_LockList dLock = lockList.Find(x => x.tipIdValue == tipIdValue);
			if (null != dLock)
			{
				if (1 == dLock.clearFlag)
				{
					return true;
				}
				return false;
			}

			List<DungeonSaveData.D_ChestList> chestList = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_ChestList chest = chestList.Find(x => x.tipIdValue == tipIdValue);
			if (null != chest)
			{
				return false;
			}
			#endregion

			#region 採掘
			List<DungeonSaveData.D_MineList> mineList = DungeonManager.Instance.d_mineList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_MineList mine = DungeonManager.Instance.d_mineList.Find(x => x.tipIdValue == tipIdValue);
			if (null != mine)
			{
				if (0 == mine.isDispFlag)
				{
					return false;
				}
			}
			#endregion

			#region 釣り
			List<DungeonSaveData.D_FishList> fishList = DungeonManager.Instance.d_fishList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_FishList fish = DungeonManager.Instance.d_fishList.Find(x => x.tipIdValue == tipIdValue);
			if (null != fish)
			{
				if (0 == fish.isDispFlag)
				{
					return false;
				}
			}
			#endregion

			#region 採取
			List<DungeonSaveData.D_GatherList> gatherList = DungeonManager.Instance.d_gatherList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_GatherList gather = DungeonManager.Instance.d_gatherList.Find(x => x.tipIdValue == tipIdValue);
			if (null != gather)
			{
				if (0 == gather.isDispFlag)
				{
					return false;
				}
			}
			#endregion

			return true;

		}

		private bool CheckCellEvent(int tipIdValue)
		{
			#region 宝箱
			int floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			List<DungeonSaveData.D_LockList> lockList = DungeonManager.Instance.d_lockList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_LockList dLock = lockList.Find(x => x.tipIdValue == tipIdValue);
			if (null != dLock)
			{
				if (1 == dLock.clearFlag)
				{
					return true;
				}
			}
			#endregion

			#region ダンジョンイベント
			List<DungeonSaveData.D_DungeonEventList> eventList = DungeonManager.Instance.d_dungeonEventList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_DungeonEventList dungeonEvent = eventList.Find(x => x.tipIdValue == tipIdValue);
			if (null != dungeonEvent
				&& 0 == dungeonEvent.nextRespawnFlag)
			{
				return true;
			}
			#endregion

			#region 宝箱
			List<DungeonSaveData.D_ChestList> chestList = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_ChestList chest = chestList.Find(x => x.tipIdValue == tipIdValue);
			if (null != chest
				&& 0 == chest.nextRespawnFlag)
			{
				return true;
			}
			#endregion

			#region トラップ
			List<DungeonSaveData.D_TrapList> trapList = DungeonManager.Instance.d_trapList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_TrapList trap = trapList.Find(x => x.tipIdValue == tipIdValue);
			if (null != trap)
			{
				if (0 == trap.nextRespawnFlag)
				{
					return true;
				}
			}
			#endregion

			#region 釣り
			DungeonFish fishData = DataBaseHolder_GuildMaster.Instance.GetDungeonFish().Find(x => x.id == tipIdValue);
			if (null != fishData)
			{
				if (0 == fishData.nextrespawnflag)
				{
					return true;
				}
			}
			#endregion

			#region 採掘
			DungeonMine mineData = DataBaseHolder_GuildMaster.Instance.GetDungeonMine().Find(x => x.id == tipIdValue);
			if (null != mineData)
			{
				if (0 == mineData.nextrespawnflag)
				{
					return true;
				}
			}
			#endregion

			#region 採取
			DungeonGather gatherData = DataBaseHolder_GuildMaster.Instance.GetDungeonGather().Find(x => x.id == tipIdValue);
			if (null != gatherData)
			{
				if (0 == gatherData.nextrespawnflag)
				{
					return true;
				}
			}
			#endregion

			return false;
		}

		private bool CheckNowDungeonCellEvent(int tipIdValue)
		{
			int floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			#region ダンジョンイベント
			List<DungeonSaveData.D_DungeonEventList> eventList = DungeonManager.Instance.d_dungeonEventList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_DungeonEventList dungeonEvent = eventList.Find(x => x.tipIdValue == tipIdValue);
			if (null != dungeonEvent
				&& 0 == dungeonEvent.nextRespawnFlag)
			{
				return true;
			}
			#endregion

			#region 宝箱
			List<DungeonSaveData.D_ChestList> chestList = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_ChestList chest = chestList.Find(x => x.tipIdValue == tipIdValue);
			if (null != chest
				&& 0 == chest.nextRespawnFlag)
			{
				return true;
			}
			#endregion

			#region トラップ
			List<DungeonSaveData.D_TrapList> trapList = DungeonManager.Instance.d_trapList.FindAll(x => x.dungeonFloorId == floorId);
			DungeonSaveData.D_TrapList trap = trapList.Find(x => x.tipIdValue == tipIdValue);
			if (null != trap)
			{
				if (0 == trap.nextRespawnFlag)
				{
					return true;
				}
			}
			#endregion

			#region モンスター
			MonsterGroup monsterGroup = DataBaseHolder_GuildMaster.Instance.GetMonsterGroup().Find(x => x.id == tipIdValue);
			if (null != monsterGroup)
			{
				if (0 == monsterGroup.respawn)
				{
					return true;
				}
			}
			#endregion

			return false;
		}

		//-----上下左右ボタン移動-----//
		private void KeyButton_Down(CaltaDex.UI.ButtonController button, int _dirindex)
		{
			float arrow_height = 0;
			if (_dirindex == (int)Direction.UP)
			{
				arrow_height = arrowup_height;
			}
			else if (_dirindex == (int)Direction.DOWN)
			{
				arrow_height = arrowdown_height;
			}
			else if (_dirindex == (int)Direction.LEFT)
			{
				arrow_height = arrowleft_height;
			}
			else if (_dirindex == (int)Direction.RIGHT)
			{
				arrow_height = arrowright_height;
			}
			Vector3 vec = button.GetPosition();
			vec = new Vector3(vec.x, arrow_height - 1, vec.z);
			button.SetPosition(vec);

			dirindex = _dirindex;

			isButtonPush = true;
		}
		/// <summary>
		/// Lifts the button by one unit from wherever it now sits (49 back to 50 in the example
		/// above) and clears the held direction, which stops UIButton_Move in UpdateScene.
		/// </summary>
		private void KeyButton_Up(CaltaDex.UI.ButtonController button)
		{
			Vector3 vec = button.GetPosition();
			vec = new Vector3(vec.x, vec.y + 1, vec.z);
			button.SetPosition(vec);

			dirindex = -1;

			isButtonPush = false;
		}
		//---------------------------//

		#region シーン遷移
		private void ShowBackPack()
		{
			this.charaController.isStop = true;
			SceneManager.Instance.Set(new BackpackSceneController());
			CaltaDex.StatusManager.isShowBackpack = true;
		}

		/// <summary>
		/// Plays a random return voice, then either asks for confirmation or leaves at once. Yes
		/// marks an event and waits for the dialog to close before leaving; No releases the
		/// character.
		/// </summary>
		private void ExitDungeonButton()
		{
			// ダイアログ設定
			DialogManager dialogManager = new DialogManager();
			GameObject gameObject = GameObject.Find("Canvas/GameObject");

			//---未帰還1---//
			List<DungeonSaveData.T_ReturnVoice> voiceList = DungeonManager.Instance.t_returnVoice.OrderBy(x => System.Guid.NewGuid()).ToList();
			if (0 < voiceList.Count)
			{
				string seStr = voiceList[0].returnVoice;
				AudioManager.Instance.SeSetUp_ForGame(seStr, 1);
				AudioManager.Instance.PlaySE(1);
			}
			//--------------//

			if (UserSaveData.UserConfig.System.isShowDialog)
			{
				dialogManager.Create("mes_dungeon_exit", gameObject, null);
				dialogManager.SetYesButtonEvent(() =>
				{
					this.charaController.isEvent = true;
					StartCoroutine(WaitDialogClose());
				});
				dialogManager.SetNoButtonEvent(() =>
				{
					this.charaController.isStop = false;
				});
			}
			else
			{
				// Clears the unit position to -1 before going back, and changeResourceScene then
				// makes UpdateScene return early on every later frame.
				DungeonManager.Instance.Set_UnitPosition(-1);
				DungeonManager.Instance.GoBackGuildScene();
				changeResourceScene = true;
			}

		}

		/// <summary>
		/// Polls once per frame end until the dialog manager reports no open dialog. It then
		/// performs the same exit steps as the no-dialog path and ends.
		/// </summary>
		IEnumerator WaitDialogClose()
		{
			while (true)
			{
				if (!GameManager.Instance.DialogManager.IsCreateDialog())
				{
					DungeonManager.Instance.Set_UnitPosition(-1);
					DungeonManager.Instance.GoBackGuildScene();
					changeResourceScene = true;
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			yield return null;
		}
		#endregion

		/// <summary>
		/// Resets passFlag from 1 to 0 on the hide-area and current hide-area records that match
		/// this floor and tip id; missing records or other flag values are left as they are.
		/// </summary>
		private void ChangePassFlagBattleEscapeCell(int cellIndex, int floorID)
		{
			List<DungeonSaveData.S_HideArea> hideAreaList = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorID);
			DungeonSaveData.S_HideArea hideArea = hideAreaList.Find(x => x.tipIdValue == cellIndex);
			if (null != hideArea)
			{
				if (1 == hideArea.passFlag)
				{
					hideArea.passFlag = 0;
				}
			}

			List<DungeonSaveData.S_NowHideArea> nowHideAreaList = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorID);
			DungeonSaveData.S_NowHideArea nowHideArea = nowHideAreaList.Find(x => x.tipIdValue == cellIndex);
			if (null != nowHideArea)
			{
				if (1 == nowHideArea.passFlag)
				{
					nowHideArea.passFlag = 0;
				}
			}
		}

		/// <summary>
		/// Ignored while the minimap is open or the character is moving. Otherwise it shows the
		/// back button, the overlay and the minimap, dims the character to 0.7 alpha and stops it.
		/// </summary>
		private void ShowMiniMap()
		{
			if (!isShowMinimap)
			{
				if (charaController.isMoving)
				{
					return;
				}
				minimap_btn_back.SetActive(true);
				isShowMinimap = true;
				charaController.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.7f);
				charaController.isStop = true;

				panel.gameObject.SetActive(true);

                miniMap.gameObject.SetActive(true);
            }
		}

		/// <summary>
		/// Undoes ShowMiniMap, including releasing the character. It is reached from the back
		/// button and from a right click.
		/// </summary>
		private void CloseMiniMap()
		{
			isShowMinimap = false;
			minimap_btn_back.SetActive(false);
			charaController.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			charaController.isStop = false;
			panel.gameObject.SetActive(false);
			miniMap.gameObject.SetActive(false);
		}
		#endregion
	}
}
