/*
 * Builds the guild side menu. Initialize styles each child button and image from the database,
 * using the enum name whose ordinal matches its hierarchy position. It wires cursor and click
 * sounds and binds each button's release to pushing its scene. The dungeon button is gated. If a
 * party member is dispatched, it shows a notice and may follow it with the quest tutorial notice.
 * If quest 201 is neither ordered nor cleared, it shows the tutorial notice. Otherwise it opens
 * dungeon search. SetActiveNewAddItemIcon depends on uiList, which Initialize fills.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CaltaDex.UI;
using CaltaDex;
using TMPro;
using System.Linq;
using System.Collections.Generic;
using System;

namespace GuildMaster
{
	// --------------------------------------------------------------
	/// <summary>
	/// クラス: GuildSideMenuPanel
	/// </summary>
	// --------------------------------------------------------------
	public class GuildSideMenuPanel : UIBaseObjectController
	{
		/// <summary>
		/// UIImageType
		/// </summary>
		private enum UIImageType
		{
			/// <summary>
			/// Ordinals match the images' child order. The names are database keys, and the second
			/// one also picks the shop badge.
			/// </summary>
			gild_sidemenu_bg,
			glid_area_shop_added,
		}
		/// <summary>
		/// ButtonType
		/// </summary>
		private enum ButtonType
		{
			/// <summary>
			/// Ordinal i is both the database key of the i-th button and the index used below to
			/// attach its scene handler.
			/// </summary>
			gild_btn_character,
			gild_btn_party,
			gild_btn_item,
			gild_btn_shop,
			gild_btn_quest,
			gild_btn_sidequest,
			gild_btn_dungeon,
		}

		/// <summary>
		/// UIImageの一覧
		/// </summary>
		private List<ImageController> uiList = new List<ImageController>();
		/// <summary>
		/// AreaUIの一覧
		/// </summary>
		private List<ButtonController> buttonList = new List<ButtonController>();

		private string LastDirectory = "gild/";




		CanvasGroup canvasgroup;


		// --------------------------------------------------------------
		/// <summary>
		/// 処理: 初期化
		/// </summary>
		// --------------------------------------------------------------
		public void Initialize( CanvasGroup group )
		{
			canvasgroup = group;

			// --		    
			// Controllerの初期化
			// --
			buttonList = GetComponentsInChildren<ButtonController>().ToList();
			for ( int i = 0; i < buttonList.Count; i++ )
			{
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], LastDirectory, Enum.GetName(typeof(ButtonType), i));


				// The name is copied into a local inside the loop, so each lambda keeps its own
				// button's key instead of the shared loop variable.
				string seKey = Enum.GetName(typeof(ButtonType), i);
				buttonList[i].onEnter.AddListener(() =>
				{
					NormalButtonSelect(seKey);
				});

				String point = Enum.GetName(typeof(ButtonType), i);
				// This click-sound listener is added before the scene handlers below, and
				// UnityEvent calls listeners in the order they were added.
				buttonList[i].onUp.AddListener( () => 
				{ 
					NormalButtonClick(point);
				});

			}

			// --		    
			// UIの初期化
			// --

			// imageの初期化
			uiList = GetComponentsInChildren<ImageController>().ToList();
			for ( int i = 0; i < uiList.Count; i++ )
			{
				string directory = LastDirectory;
				// The shop's new-item badge takes its image from common/ instead of gild/.
				if ( i == (int)UIImageType.glid_area_shop_added )
				{
					directory = "common/";
				}
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
			}

			// クリックボタン
			buttonList[(int)ButtonType.gild_btn_character].onUp.AddListener(CharacterButton_Click);
			buttonList[(int)ButtonType.gild_btn_party].onUp.AddListener(PartyButton_Click);
			buttonList[(int)ButtonType.gild_btn_item].onUp.AddListener(ItemButton_Click);
			buttonList[(int)ButtonType.gild_btn_shop].onUp.AddListener(ShopButton_Click);
			buttonList[(int)ButtonType.gild_btn_quest].onUp.AddListener(QuestButton_Click);
            buttonList[(int)ButtonType.gild_btn_sidequest].onUp.AddListener(SideQuestButton_Click);
			buttonList[(int)ButtonType.gild_btn_dungeon].onUp.AddListener(() =>
			{

                string b = string.Empty;
                // Only slots whose partyCharaId is not -1 count as filled.
                List<PartySetting.S_BattleParty> battleParty = PartySettingManager.Instance.s_battleParty.FindAll((PartySetting.S_BattleParty x) => x.partyCharaId != -1);
                bool flag =  false;
                foreach (var memberData in battleParty)
                {
                    // This does a linear search of the member dictionary for this party member.
                    // When there is no match, Find returns a default pair, and the null check
                    // below skips it.
                    KeyValuePair<string, CharaStatus.S_MemberChara> memberChara = CharaStatusManager.Instance.s_memberCharaDic.ToList().Find((KeyValuePair<string,CharaStatus.S_MemberChara> x) => x.Value.memberCharaId == memberData.partyCharaId);
                    if (memberChara.Value != null && memberChara.Value.isDispatch == (int)CharaStatus.E_DispatchState.Dispatch)
                    {
                        flag = true;
                        break;
                    }
                }
                // Any single dispatched member stops the dungeon from opening.
                if(flag)
                {
                    b = "mes_selectparty";

                    var notice = new DialogManager();
                    var controller = notice.NoticeCreate(b);
                    var globalIO = GlobalManager.Instance.GetAllIngames();
                    if (notice != null)
                    {
                        // When the dispatch notice ends, the same quest 201 check as below runs,
                        // using the flags read before the notice opened.
                        controller.SetEndEvent(() =>
                        {
                            if ( globalIO.ContainsKey("$flg_quest_order201") && globalIO.ContainsKey("$flg_quest201_clear"))
                            {
                                // The flags are stored as strings and parsed with int.Parse, which
                                // throws on text that is not a number.
                                int flgQuest201 = int.Parse(globalIO["$flg_quest_order201"]);
                                int flgQuest201Clear = int.Parse(globalIO["$flg_quest201_clear"]);
                                if (flgQuest201 == 0 && flgQuest201Clear == 0)
                                {
                                    //メッセージ表示
                                    notice = new DialogManager();
                                    if (notice != null)
                                        notice.NoticeCreate("mes_quest_tutorial");
                                }
                            }
                        });
                    }
                    return;
                }
                var dictionary = GlobalManager.Instance.GetAllIngames();
                // Both flags must exist for the tutorial check to apply. If either is missing, the
                // dungeon opens directly.
                if(dictionary.ContainsKey("$flg_quest_order201") && dictionary.ContainsKey("$flg_quest201_clear"))
                {
                    int flgQuest201 = int.Parse(dictionary["$flg_quest_order201"]);
                    int flgQuest201Clear = int.Parse(dictionary["$flg_quest201_clear"]);
                    // If quest 201 is neither ordered nor cleared, the tutorial notice is shown in
                    // place of the dungeon.
                    if(flgQuest201 == 0 && flgQuest201Clear == 0)
                    {
                        //メッセージ表示
                        GameManager.Instance.DialogManager.NoticeCreate("mes_quest_tutorial");
                        return;
                    }
                }
                DungeonButton_Click();
            });
		}
		/// <summary>
		/// Plays the cursor sound of the named database entry, and does nothing when the entry is
		/// missing.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{

			// データベースから情報取得
			string seKey = buttonUigisStr;
			G_Uigis table = DataBaseHolder_GuildMaster.Instance.GetGUigis(seKey);
			if ( table == null )
				return;



			AudioManager.Instance.SysSeSetUp_ForGame(table.snd_cursor);

			AudioManager.Instance.PlaySysSE(0);
		}
		/// <summary>
		/// Same as NormalButtonSelect, but plays the entry's click sound.
		/// </summary>
		private void NormalButtonClick(string buttonUigisStr)
		{

			// データベースから情報取得
			string seKey = buttonUigisStr;
			G_Uigis table = DataBaseHolder_GuildMaster.Instance.GetGUigis(seKey);
			if ( table == null )
				return;

			AudioManager.Instance.SysSeSetUp_ForGame(table.snd_click);

			AudioManager.Instance.PlaySysSE(0);
		}


        /// <summary>
        /// This relies on uiList holding the badge, so Initialize must run first.
        /// </summary>
        public void SetActiveNewAddItemIcon(bool flag)
        {
            // The badge is found by its enum ordinal in uiList.
            uiList[(int)UIImageType.glid_area_shop_added].SetActive(flag);
        }


		/// <summary>
		/// Each of these handlers pushes a new scene controller through the shared SceneManager
		/// instance.
		/// </summary>
		void CharacterButton_Click()
		{
			SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new AdventurerListSceneController(), true);
		}
		void PartyButton_Click()
		{
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new PartySetSceneController(), true);

		}
		void ItemButton_Click()
		{
			
			SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new ItemListSceneController(), true);
		}
		void ShopButton_Click()
		{
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new ShopSceneController(), true);
		}
		void QuestButton_Click()
		{
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new QuestSceneController(), true);
		}
        void SideQuestButton_Click()
        {
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new SideQuestSceneController(), true);
        }
        void DungeonButton_Click()
        {
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new DungeonSearchSceneController(), true);
        }
	}
}
