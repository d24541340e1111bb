/*
 * Fills the employment screen's two scroll lists with character thumbnails: guild members whose
 * dismiss flag is 0, and hire candidates not yet in the employment list. Each list is padded with
 * blank slots up to a grid capacity read from the database, and the capacity grows by whole rows
 * when there are more characters than slots. Hovering a thumbnail fills the shared EmployStatusUI
 * and EmployIconUI, and leaving it clears them. Releasing a thumbnail records the choice in
 * LoadSceneParam and opens the detail scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

using TMPro;
using DG.Tweening;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace GuildMaster
{
	public class EmployScroll : UIBaseObjectController
	{
		private ItemScrollView employ_scroll;
		private ItemScrollView employ_scroll2;

		/// <summary>
		/// Found by GameObject name in Initialize. Both scroll setups use it to load thumbnail
		/// sprites, so it must be set before them.
		/// </summary>
		private ResourceManager mgr;

		public void Initialize(EmployStatusUI statusUI, EmployIconUI iconUi)
		{
			mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
			Set_Scroll(statusUI, iconUi);
			Set_Scroll2(statusUI, iconUi);
		}


		private void Set_Scroll(EmployStatusUI statusUI, EmployIconUI iconUi)
		{
			employ_scroll = FindChild(this.gameObject, "employ_scroll").GetComponent<ItemScrollView>();

			ItemScrollView.ItemScrollViewParam param
				= new ItemScrollView.ItemScrollViewParam(
					 "common/",
					 "adventure/",
					 "employ_area_charalist_view",
					 "employ_area_chara_thum",
					 "slidebar_nob",            //スクロールナブ画像
					 "bg_slidebar_ss",           //バー画像
					 "employ_bar_up",            //バー上画像
					 "employ_bar_down",          //バー下画像
					 "employ_area_scroll",        //スクロールビュー画像
					 "employ_scroll_top",
					 "employ_scroll_bottom"
				);

			employ_scroll.Initialize(param);

			// Plays the cursor sound when the pointer enters the scrollbar, except while the bar
			// is being dragged.
			employ_scroll.GetScrollView().ScrollbarController.onEnter.AddListener(() =>
			{
				// ドラッグ中は、効果音を鳴らさない
				if (!employ_scroll.GetScrollView().ScrollbarController.DragFlag)
				{
					NormalButtonSelect("itemlist_bar_nob");
				}
			});

			int initial_value = DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_charalist_view").initial_value;
			int max_value = DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_charalist_view").max_value;

			//■ギルドに所属している仲間 加工
			int charanullnum = 0;
			// Only members with dismiss flag 0 are listed.
			List<KeyValuePair<string, CharaStatus.S_MemberChara>> membercharaDictionary = CharaStatusManager.Instance.s_memberCharaDic.ToList().FindAll(p => p.Value.dismissFlag == 0);
			int membercharacount = membercharaDictionary.Count;
			// Capacity is initial_value times max_value, and max_value grows by one until the
			// capacity covers the member count. For example, 4 and 3 give 12 slots; 14 members
			// raise max_value to 4, giving 16 slots.
			int toplimit = initial_value * max_value;

			//■スクロールビューの最大数を超えているときのスクロールビュー最大値設定
			if (membercharacount > initial_value * max_value)
			{
				while (membercharacount > toplimit)
				{
					max_value += 1;
					toplimit = initial_value * max_value;
				}
			}

			// Slots past the member count stay blank, with charaId and memberid at -1.
			for (int i = 0; i < initial_value * max_value; i++)
			{
				int charaId = -1;
				int memberid = -1;
				string directory = string.Empty;

				CharaItemImage item = UIManager.Create<CharaItemImage>(employ_scroll.GetScrollView().GetContent().gameObject, "CharaItemImage" + i);

				//■キャラアイコン写真設定
				if (membercharaDictionary.Count > i)
				{
					//反省室で解雇になったキャラ
					if (membercharaDictionary[i].Value.dismissFlag == 1)
					{
						directory = string.Empty;
						charaId = -1;
						charanullnum += 1;

						Destroy(item.gameObject);
						charanullnum += 1;
						continue;
					}
					else
					{
						charaId = membercharaDictionary[i].Value.memberCharaId;
						memberid = membercharaDictionary[i].Value.memberId;
						directory = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId).icon_chara_select;

						// When the packed gameui.bin sprite file is present, the icon is unpacked
						// from it by the file name "/gameui/chara/<icon>.png"; otherwise the same
						// PNG path is loaded from StreamingAssets.
						if (mgr.CheckGameUigisSpriteBinFile())
						{
							string fileName = "/gameui/chara/" + directory + ".png";
							mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);

							SpriteData[] spriteData = mgr.spriteDataDic["/gameui/chara/"];

							SpriteData searchItem = spriteData.ToList().Find(data => data.fileName == fileName);

							mgr.LoadBinSprite(searchItem.fileName, searchItem.fileData, -10);
						}
						else
						{
							string path = Application.streamingAssetsPath + "/gameui/chara/" + directory + ".png";
							mgr.Load(path, -10);
						}
					}
				}
				else
				{
					directory = string.Empty;
					charaId = -1;
					memberid = -1;
				}
				
				item.Set("adventure/", "employ_chara_thum_bg", directory, charaId, "employ_chara_image_onmouse");
				// memberid and item are declared inside the loop body, so each listener captures
				// its own slot's values rather than those of the last iteration. ItemOnEnter gets
				// item.id and returns early when it is negative.
				item.onEnter.AddListener(() => ItemOnEnter(statusUI,iconUi,memberid,item.id));
				item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().onExit.AddListener(() => ItemOnExit(statusUI, iconUi));
				// Releasing the thumbnail opens the detail scene for this slot's memberid, with
				// the guild-member flag false.
				item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().onUp.AddListener(() => ChangeScene(memberid, false));

				if (membercharaDictionary.Count > i)
				{
					// Dispatched members keep their thumbnail but cannot be clicked.
					if (membercharaDictionary[i].Value.isDispatch == 1)
					{
						item.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
					}
				}

				employ_scroll.AddItem(param, item);
			}

			//反省室で解雇になったキャラ分生成する
			for (int i = 0; i < charanullnum; i++)
			{
				// Blank slots are appended after the loop, one for each count in charanullnum, and
				// get no listeners.
				CharaItemImage item = UIManager.Create<CharaItemImage>(employ_scroll.GetScrollView().GetContent().gameObject, "CharaItemImage" + i);

				item.Set("adventure/", "employ_chara_thum_bg", string.Empty, -1, "employ_chara_image_onmouse");
				employ_scroll.AddItem(param, item);

			}

		}

		private void Set_Scroll2(EmployStatusUI statusUI, EmployIconUI iconUi)
		{
			employ_scroll2 = FindChild(this.gameObject, "employ_scroll2").GetComponent<ItemScrollView>();

			ItemScrollView.ItemScrollViewParam param = new ItemScrollView.ItemScrollViewParam(
					"common/",
					"adventure/",
					"employ_area_charalist2_view",
					"employ_area_chara2_thum",
					"slidebar_nob",             //スクロールナブ画像
					 "bg_slidebar_3s",      //バー画像
					"employ_bar_up2",           //バー上画像
					"employ_bar_down2",         //バー下画像
					"employ_area_scroll2",       //スクロールビュー画像
					"employ_scroll_top2",
					"employ_scroll_bottom2"
			);

			employ_scroll2.Initialize(param);

			//■採用仲間
			int charanullnum = 0;
			int initial_value = DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_charalist2_view").initial_value;
			int max_value = DataBaseHolder_GuildMaster.Instance.GetGUigis("employ_area_charalist2_view").max_value;

			//採用仲間
			List<KeyValuePair<int, CharaStatus.S_HireChara>> hireCharaDictionary = CharaStatusManager.Instance.s_hireCharaDic.ToList();
			int hirecharacount = CharaStatusManager.Instance.s_hireCharaDic.Count;

			//■所属仲間が総数を超えていたらスクロールビューの最大数を増やす。
			int toplimit = initial_value * max_value;

			if (hirecharacount > initial_value * max_value)
			{
				while (hirecharacount > toplimit)
				{
					max_value += 1;
					toplimit = initial_value * max_value;
				}
			}

			// toplimit already equals initial_value times the grown max_value, so this loop covers
			// the full capacity.
			for (int i = 0; i < toplimit; i++)
			{
				int charaId = -1;
				string directory = string.Empty;

				CharaItemImage item = UIManager.Create<CharaItemImage>(employ_scroll2.GetScrollView().GetContent().gameObject, "CharaItemImage" + i);

				//■キャラアイコン写真設定
				if (hireCharaDictionary.Count <= i)
				{
					directory = string.Empty;
					charaId = -1;
				}
				else
				{
					charaId = hireCharaDictionary[i].Value.hireCharaId;

					// A candidate already present in s_employment is removed from the list.
					// charanullnum counts it so that a blank slot can be appended at the end.
					CharaStatus.S_Employment hireData = CharaStatusManager.Instance.s_employment.Find(p => p.empolyCharaId == charaId);
					if (hireData != null)
					{
						directory = string.Empty;
						charaId = -1;
						charanullnum += 1;

						Destroy(item.gameObject);
						continue;
					}

					directory = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId).icon_chara_select;

					if (mgr.CheckGameUigisSpriteBinFile())
					{
						string fileName = "/gameui/chara/" + directory + ".png";
						mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);

						SpriteData[] spriteData = mgr.spriteDataDic["/gameui/chara/"];

						SpriteData searchItem = spriteData.ToList().Find(data => data.fileName == fileName);

						mgr.LoadBinSprite(searchItem.fileName, searchItem.fileData, -10);
					}
					else
					{
						string path = Application.streamingAssetsPath + "/gameui/chara/" + directory + ".png";
						mgr.Load(path, -10);
					}
				}

				item.Set("adventure/", "employ_chara_thum_bg", directory, charaId, "employ_chara2_image_onmouse");
				// Blank slots pass charaId -1, which HireItemOnEnter ignores.
				item.onEnter.AddListener(() => HireItemOnEnter(statusUI, iconUi, charaId));
				item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().onExit.AddListener(() => ItemOnExit(statusUI, iconUi));
				// Passes item.id to HireChangeScene, which turns it into the candidate's position
				// in s_hireCharaDic.
				item.FindChild(item.gameObject, "ViewItemParts/item_image_onmouse").GetComponent<ButtonController>().onUp.AddListener(() => HireChangeScene(item.id,true));

				employ_scroll2.AddItem(param, item);
			}

			//採用済みで除外したキャラ分生成する
			for (int i = 0; i < charanullnum; i++)
			{
				CharaItemImage item = UIManager.Create<CharaItemImage>(employ_scroll2.GetScrollView().GetContent().gameObject, "CharaItemImage" + i);

				item.Set("adventure/", "employ_chara_thum_bg", string.Empty, -1, "employ_chara2_image_onmouse");
				employ_scroll2.AddItem(param, item);

			}
		}

		/// <summary>
		/// Plays the cursor sound the database holds for the named UI entry; an unknown name plays
		/// nothing.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string uigis = buttonUigisStr;
			G_Uigis g_uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);

			if (g_uigis == null)
				return;

			AudioManager.Instance.SysSeSetUp_ForGame(g_uigis.snd_cursor, 0);
			AudioManager.Instance.PlaySysSE(0);
		}

		void ChangeScene(int memberId,bool isEmployKoyou)
		{
			// Clicks are ignored while StatusManager.isNotUserAction is set.
			if (StatusManager.isNotUserAction)
				return;

			// Stores memberId minus one (member 1 becomes 0) along with the list flag, and both
			// are set before the detail scene is added.
			LoadSceneParam.Instance.employCharaClickNumber = memberId - 1;
			
			LoadSceneParam.Instance.isEmployKoyou = isEmployKoyou;
			SceneManager.Instance.AddScene(new EmployDetailSceneController(), true, true);
		}

		void HireChangeScene(int charaid,bool isEmployKoyou)
		{
			if (StatusManager.isNotUserAction)
				return;

			// Finds this hireCharaId's position in the dictionary's enumeration order, the same
			// order Set_Scroll2 listed it in. If several match, the last one wins; -1 stays when
			// none matches.
			int charanum = -1;
			int collectnum = CharaStatusManager.Instance.s_hireCharaDic.ToList().Count;

			for(int i = 0; i < collectnum;i++)
			{
				if (CharaStatusManager.Instance.s_hireCharaDic.ToList()[i].Value.hireCharaId == charaid)
					charanum = i;
			}

			LoadSceneParam.Instance.employCharaClickNumber = charanum;

			LoadSceneParam.Instance.isEmployKoyou = isEmployKoyou;
			SceneManager.Instance.AddScene(new EmployDetailSceneController(), true, true);
		}

		void ItemOnEnter(EmployStatusUI statusUI, EmployIconUI iconUi, int id, int charaid)
		{
			// Negative ids come from blank slots, which show nothing on hover.
			if (charaid < 0)
				return;

			statusUI.SetActive(true);
			iconUi.SetParam(id, charaid);
			statusUI.SetParam(id, charaid);
		}

		void HireItemOnEnter(EmployStatusUI statusUI, EmployIconUI iconUi, int charaid)
		{
			if (charaid < 0)
				return;

			statusUI.SetActive(true);
			iconUi.SetParamHire(charaid);
			statusUI.SetParamHire(charaid);
		}

		/// <summary>
		/// Hides the status panel and destroys every child of the four equipment areas and the two
		/// skill areas, removing the icons from the last hover. Object.Destroy takes effect only
		/// after the current update, so each foreach still visits every child.
		/// </summary>
		void ItemOnExit(EmployStatusUI statusUI, EmployIconUI iconUi)
		{
			statusUI.SetActive(false);

			foreach (Transform child in iconUi.employ_area_equip_weapon.transform)
				Destroy(child.gameObject);

			foreach (Transform child in iconUi.employ_area_equip_armor.transform)
				Destroy(child.gameObject);

			foreach (Transform child in iconUi.employ_area_equip_acc1.transform)
				Destroy(child.gameObject);

			foreach (Transform child in iconUi.employ_area_equip_acc2.transform)
				Destroy(child.gameObject);
			
			foreach (Transform child in statusUI.employ_area_advskill.transform)
				Destroy(child.gameObject);

			foreach (Transform child in statusUI.employ_area_combskill.transform)
				Destroy(child.gameObject);

		}
	}
}
