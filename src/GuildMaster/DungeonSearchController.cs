/*
 * Builds the dungeon request screen: Initialize looks up child UI by enum names, sets up images
 * and buttons from database records, wires button sounds and scene navigation, prepares the info,
 * map and member areas, and creates skill icons for the current battle skills. A flag on
 * LoadSceneParam links three places: the party button sets it before opening party setup, the back
 * button reads and clears it to choose how to leave, and a right-click in UpdateScene clears it.
 * OnDestroy empties the lists and drops the area references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


namespace GuildMaster
{
	/// <summary>
	/// 依頼画面メニューコントローラー
	/// </summary>
	public class DungeonSearchController : UIBaseObjectController
	{
		/// <summary>
		/// Member names double as child object names and database keys, and each member's value is
		/// its index in buttonList, so the order must match the lookups below.
		/// </summary>
		enum ButtonType
		{
			dungeon_btn_party,
		}
		/// <summary>
		/// Same naming rule as ButtonType: each member's value is the index of its ImageController
		/// in uiList.
		/// </summary>
		enum UIImageType
		{
			dungeon_bg_serch,			// 背景
			dungeon_image_map,			// マップ
			infometion_tab_dungeon,		// 依頼情報タブ
			dungeon_bg_select_member,	// 冒険者選択
		}
		private DungeonSearchSceneMap	dungeonSearchSceneMap		= null;
		private DungeonInfoArea			dungeonInfoArea				= null;
		private DungeonDispatchMemberArea dungeonDispatchMemberArea = null;
		private UIBaseObjectController	dungeon_area_advicon		= null;

		List<ImageController> uiList		= new List<ImageController>();
		List<ButtonController> buttonList	= new List<ButtonController>();
		/// <summary>
		/// Skill icons keyed by battle skill id, so each skill gets at most one icon and a repeated
		/// id updates that icon's level text instead.
		/// </summary>
		Dictionary<int, IconSkill>	area_advskillList = new Dictionary<int, IconSkill>();

		const string directory	= "quest/";		// ディレクトリ

		protected override void OnDestroy()
		{
			uiList.Clear();
			uiList = null;

			buttonList.Clear();
			buttonList = null;

			dungeonSearchSceneMap			= null;
			dungeonInfoArea					= null;
			dungeonDispatchMemberArea		= null;
			dungeon_area_advicon			= null;

			area_advskillList.Clear();
			area_advskillList = null;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			// 共通UI
			CommonUI commonUI = FindChild( this.gameObject, "Canvas/CommonUI" ).GetComponent<CommonUI>();
			// Removes any listeners already on the shared back button so that only the handler
			// below responds to a press.
			commonUI.GetBackButton().onUp.RemoveAllListeners();
			commonUI.GetBackButton().onUp.AddListener(
				() =>
				{
					// Presses are ignored while user actions are blocked, before any sound plays.
					if (StatusManager.isNotUserAction)
					{
						return;
					}
					NormalButtonClick("cmd_btn_back");
					// ロードシーンパラメータの置き換え
					if (LoadSceneParam.Instance.PartySetChangeSceneFlag)
					{
						// True only after the party button below opened party setup and no
						// right-click has cleared it since; resetting it here means the next back
						// press uses SceneBack again.
						LoadSceneParam.Instance.PartySetChangeSceneFlag = false;
						SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Cross);
					}
					else
					{
						SystemUtility_GuildMaster.SceneBack();
					}
				});
			LoadDatabase LDB					= GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
			CaltaDex.Dialog_msg dataBase		= LDB.GetDialogMsg("info_dungeonselect");
			// Restores this screen's guidance text when the cursor leaves the back button; the
			// same message is also shown right away below.
			commonUI.GetBackButton().onExit.AddListener(
				() => {
					commonUI.SetMessageText(dataBase.message);
				});
			commonUI.SetMessageText(dataBase.message);

			// 画像読み込み
			Transform image		= FindChild( this.gameObject, "Canvas/Image" );
			for(int i = 0; i < image.childCount; i++)
			{
				// Child index i is paired with the enum member whose value is i, so the
				// hierarchy's child count and the enum order must line up, and uiList[i] holds
				// that member's image.
				uiList.Add(FindChild( image.gameObject, System.Enum.GetName(typeof(UIImageType), i) ).GetComponent<ImageController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
			}
			// ボタン読み込み
			Transform button	= FindChild( this.gameObject, "Canvas/Button" );
			for(int i = 0; i < button.childCount; i++)
			{
				buttonList.Add(FindChild( button.gameObject, System.Enum.GetName(typeof(ButtonType), i) ).GetComponent<ButtonController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, System.Enum.GetName(typeof(ButtonType), i));
				// The name is copied into a fresh local on each pass because a lambda capturing
				// the loop variable i would see its final value.
				string enterSe = System.Enum.GetName(typeof(ButtonType), i);
				buttonList[i].onEnter.AddListener(
					() =>
					{
						NormalButtonSelect(enterSe);
					});
				string upSe = System.Enum.GetName(typeof(ButtonType), i);
				buttonList[i].onUp.AddListener(
					() =>
					{
						NormalButtonClick(upSe);
					});
			}
			// This handler is added after dungeon_btn_party's click-sound handler.
			buttonList[(int)ButtonType.dungeon_btn_party].onUp.AddListener(
				() =>
				{
					if (StatusManager.isNotUserAction)
					{
						return;
					}
					// Set before the party setup scene is added so that a later back press on this
					// screen takes the BackButton_Click branch.
					LoadSceneParam.Instance.PartySetChangeSceneFlag = true;
					SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new PartySetSceneController(), true, true);
				});

			// 依頼情報エリア
			dungeonInfoArea = FindChild(this.gameObject, "Canvas/DungeonInfoArea").GetComponent<DungeonInfoArea>();
			dungeonInfoArea.Initialize();
			// マップエリア
			dungeonSearchSceneMap = FindChild(this.gameObject, "Canvas/DungeonSearchSceneMap").GetComponent<DungeonSearchSceneMap>();
			// The info area is initialized just above, before the map area is handed a reference
			// to it along with both navigation buttons.
			dungeonSearchSceneMap.Initialize(dungeonInfoArea, commonUI.GetBackButton(), buttonList[(int)ButtonType.dungeon_btn_party]);
			// 冒険者選択エリア
			dungeonDispatchMemberArea = FindChild(this.gameObject, "Canvas/DungeonDispatchMemberArea").GetComponent<DungeonDispatchMemberArea>();
			dungeonDispatchMemberArea.Initialize();

			dungeon_area_advicon	= FindChild( this.gameObject, "Canvas/dungeon_area_advicon" ).GetComponent<UIBaseObjectController>();
			// Position comes from the dungeon_area_advicon layout record, which is looked up once
			// per coordinate.
			dungeon_area_advicon.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("dungeon_area_advicon").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("dungeon_area_advicon").disp_y);
			// スキル設定
			List<PartySetting.S_BattleParty> s_partyNumList = PartySettingManager.Instance.s_battleParty.FindAll(a => a.partyId != -1);
			if (s_partyNumList.Count > 0)
			{
				// Skills come from the whole battle skill table rather than per party; j is the
				// position in this snapshot list.
				List<KeyValuePair<int, PartySetting.S_BattleSkill>> s_battleSkill = PartySettingManager.Instance.s_battleSkill.ToList();
				for (int j = 0; j < s_battleSkill.Count; j ++)
				{
					string iconSkillName = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_battleSkill[j].Value.battleSkillId).icon_image_small;
					// 既存のスキルアイコンの場合は上書き
					if (area_advskillList.ContainsKey(s_battleSkill[j].Value.battleSkillId))
					{
						// A count of zero or less leaves an existing icon's level text unchanged.
						if (s_battleSkill[j].Value.battleSkillCount > 0 )
						{
							area_advskillList[s_battleSkill[j].Value.battleSkillId].ChangeLevelText(s_battleSkill[j].Value.battleSkillCount);
						}
					}
					// 新規追加分
					else
					{
						if (s_battleSkill[j].Value.battleSkillCount > 0 )
						{
							// The icon goes under the child named skillid plus the id; for
							// example, id 12 with count 3 attaches under skillid12 and is given
							// count 3, while a count of 0 creates no icon.
							IconSkill iconSkill = UIManager.Create<IconSkill>(FindChild(dungeon_area_advicon.gameObject, "skillid" + s_battleSkill[j].Value.battleSkillId).gameObject, "AdvIcon", String.Empty, false);
							iconSkill.Initialize("icon/", "common/", iconSkillName, String.Empty, "party_area_advlevel", s_battleSkill[j].Value.battleSkillCount, j);
							area_advskillList.Add(s_battleSkill[j].Value.battleSkillId, iconSkill);
						}
					}
				}
			}
		}
		// カーソルが違うボタンエンター
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string targetButton	= buttonUigisStr;
			// A button name with no layout record plays no sound.
			G_Uigis g_uigis		= DataBaseHolder_GuildMaster.Instance.GetGUigis(targetButton);
			if (g_uigis == null)
			{
				return;
			}
			// Cursor and click sounds both set up and play system sound slot 0.
			SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame( g_uigis.snd_cursor, 0 );
			SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE ( 0 );
		}
        // ボタンクリック時のサウンド
        private void NormalButtonClick(string buttonUigisStr)
		{
			string targetButton	= buttonUigisStr;
			G_Uigis g_uigis		= DataBaseHolder_GuildMaster.Instance.GetGUigis(targetButton);
			if (g_uigis == null)
			{
				return;
			}
            // Same lookup as NormalButtonSelect, but this uses the record's click sound.
            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SysSeSetUp_ForGame(g_uigis.snd_click, 0);
			SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlaySysSE ( 0 );
		}

		/// <summary>
		/// シーンの更新
		/// </summary>
		public void UpdateScene()
		{
			// 右クリック
			if (Input.GetMouseButtonDown(1))
			{
				// A right-click is ignored while a dialog exists or user actions are blocked;
				// otherwise it drops the party setup flag, so the back button falls back to
				// SceneBack.
				if(!GameManager.Instance.DialogManager.IsCreateDialog() && !StatusManager.isNotUserAction)
				{
					if(LoadSceneParam.Instance.PartySetChangeSceneFlag)
					{
						LoadSceneParam.Instance.PartySetChangeSceneFlag = false;
					}
				}
			}
		}
	}
}
