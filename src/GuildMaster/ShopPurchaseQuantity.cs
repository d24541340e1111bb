/*
 * Implements the quantity stepper on a buy entry: a background button that opens or closes plus
 * and minus buttons, plus a text showing the count. The count runs from an initial value read from
 * the database up to 99. In Buy mode each change is passed to ItemListManager.ChangeNumberToBuy
 * together with the bound listing. SetValueCount clamps the count and sets which buttons can be
 * pressed. The count resets when the object is disabled and when SetInitValue is called.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using TMPro;

namespace GuildMaster {
	/// <summary>
	/// ValueCountMax is the upper bound: SetValueCount clamps the count to 99 and disables the plus
	/// button there.
	/// </summary>
	public class ShopPurchaseQuantity : UIBaseObjectController {
		//適用する数字の最大値
		const int ValueCountMax = 99;

		//初期動作っぽい数字
		int initialValue = 1;
		//実際に変動する数字
		int valueCounter = 1;

		//現状表示中かどうか
		bool isShowing;

		//表示するテキスト
		TextMeshProUGUI valueText;

		//ボタンリスト
		List<ButtonController> buttonList = new List<ButtonController>();

		/// <summary>
		/// Set by ShopItemImage: the shop listing when buying, the held item when selling.
		/// </summary>
		ItemList.S_AddShopList addShopList;
		ItemList.S_HoldItem holdItem;

		string LastDirectory = "shop/";

		// ボタン
		private enum ButtonType {
			shop_value_bg = 0,
			shop_btn_value_minus = 1,
			shop_btn_value_plus = 2,
		}

		public ItemList.S_AddShopList AddShopList {
			get { return addShopList; }
			set { addShopList = value; }
		}

		public ItemList.S_HoldItem HoldItem {
			get { return holdItem; }
			set { holdItem = value; }
		}

		/// <summary>
		/// Must run before any click or SetInitValue call, since those index buttonList.
		/// </summary>
		public void Initialize() {
			//操作対象テキストの取得
			valueText = GetComponentInChildren<TextMeshProUGUI>();
			DBUtility_GuildMaster.Instance.UISetupFromDB(valueText, "shop_area_valuecount");

			//ボタン一覧
			buttonList = GetComponentsInChildren<ButtonController>().ToList();

			// Buttons come from GetComponentsInChildren in hierarchy order. The children must be
			// ordered background, minus, plus to match the enum values used as indices.
			for (int i = 0; i < buttonList.Count; i++) {
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], LastDirectory, ButtonType.GetName(typeof(ButtonType), i));

				// 音の読み込み
				string enterSe = ButtonType.GetName(typeof(ButtonType), i);
				// The names are copied inside each iteration so each lambda keeps its own button's
				// name instead of the shared loop variable.
				buttonList[i].onEnter.AddListener(() => {
					NormalButtonSelect(enterSe);
				});

				string upSe = ButtonType.GetName(typeof(ButtonType), i);
				buttonList[i].onUp.AddListener(() => {
					NormalButtonClick(upSe);
				});
			}

			//セレクターは非表示に
			SetActive_PlusMinusButton(false);


			//ボタンのクリックイベントを実装
			//背景
			buttonList[(int)ButtonType.shop_value_bg].onUp.AddListener(() => {
				ValueBgButton_Click();
			});
			//プラスボタン
			buttonList[(int)ButtonType.shop_btn_value_plus].onUp.AddListener(() => {
				ValueButtonPlus_Click();
			});
			//マイナスボタン
			buttonList[(int)ButtonType.shop_btn_value_minus].onUp.AddListener(() => {
				ValueButtonMinus_Click();
			});

			// The starting count comes from the "shop_area_valuecount" record; the field defaults
			// of 1 only apply until this point.
			initialValue = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_valuecount").initial_value;
			valueCounter = initialValue;

			//表示を初期化
			SetValueCount(valueCounter);
			// Hidden until ShopManager.ItemSelect shows it for a selected buy entry.
			SetActive(false);
		}

		private void NormalButtonSelect(string buttonUigisStr) {
			string uigis = buttonUigisStr;
			G_Uigis item = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);
			if (item == null) return;

			SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(item.snd_cursor, 0);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
		}

		private void NormalButtonClick(string buttonUigisStr) {
			string uigis = buttonUigisStr;
			G_Uigis item = DataBaseHolder_GuildMaster.Instance.GetGUigis(uigis);
			if (item == null) return;

			SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(item.snd_click, 0);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
		}

		protected override void OnDisable() {
			// Hiding the control, as ItemSelect and ChangeMode do, also resets the count to its
			// initial value.
			valueCounter = initialValue;
			SetValueCount(valueCounter);
		}

		//プラスボタンを押した場合
		private void ValueButtonPlus_Click() {
			// 購入上限
			if (ItemListManager.Instance.CheckItemMax()) {
				var dialog = new DialogManager();
				var notice = dialog.NoticeCreate("mes_shop_buy_01");
				return;
			}

			// お金が足りている
			if (!ItemListManager.Instance.CheckItemMoney(addShopList)) {
				var dialog = new DialogManager();
				var notice = dialog.NoticeCreate("mes_shop_buy_02");
				return;
			}

			// The count is raised only after both checks pass. In Sell mode it changes without
			// being reported to ItemListManager.
			valueCounter++;
			if (ShopManager.Instance.shopMode == ShopMode.Buy) {
				ItemListManager.Instance.ChangeNumberToBuy(valueCounter, addShopList);
			}

		    SetValueCount(valueCounter);
		}

		//マイナスボタンを押した場合
		private void ValueButtonMinus_Click() {
			// There is no lower check here because SetValueCount disables minus once the count
			// reaches the initial value. With an initial value of 1, going from 2 to 1 disables
			// minus.
			valueCounter--;
			if (ShopManager.Instance.shopMode == ShopMode.Buy) {
				ItemListManager.Instance.ChangeNumberToBuy(valueCounter, addShopList);
			}
			SetValueCount(valueCounter);
		}

		//背景ボタンを押した場合（見えている場合は閉じたり、閉じてる場合は開いたり）
		private void ValueBgButton_Click() {

			if (isShowing) {
				SetActive_PlusMinusButton(false);
			} else {
				SetActive_PlusMinusButton(true);
			}
		}

		//プラスマイナスボタンの開閉
		private void SetActive_PlusMinusButton(bool flag) {
			// isShowing mirrors the plus/minus visibility so the background button can toggle it.
			isShowing = flag;

			buttonList[(int)ButtonType.shop_btn_value_plus].SetActive(flag);
			buttonList[(int)ButtonType.shop_btn_value_minus].SetActive(flag);
		}

		//表示内容を初期化して、プラスマイナスボタンの状態を更新する
		private void SetValueCount(int value) {

			// Clamps valueCounter into the range initialValue..99 and sets button states. At or
			// below the start, minus is off and plus is on; at 99 or above, plus is off; in
			// between, both are on. The first branch skips the button update while buttonList is
			// still empty.
			if (valueCounter <= initialValue) {//最初か、１未満の場合は、１
				valueCounter = initialValue;
				if (buttonList.Count != 0) {
					//マイナスボタンは無効化しておく
					buttonList[(int)ButtonType.shop_btn_value_minus].SetInteractive(false);
					buttonList[(int)ButtonType.shop_btn_value_plus].SetInteractive(true);
				}
			} else if (valueCounter >= ValueCountMax) {//99以上の場合は、99
				valueCounter = ValueCountMax;
				//プラスボタンを無効化
				buttonList[(int)ButtonType.shop_btn_value_plus].SetInteractive(false);
			} else if (valueCounter < ValueCountMax) {//2～98の場合は、valueCountを適用
				buttonList[(int)ButtonType.shop_btn_value_minus].SetInteractive(true);
				buttonList[(int)ButtonType.shop_btn_value_plus].SetInteractive(true);
			}

			//表示を更新
			if (valueText != null) {
				valueText.text = value.ToString();
			}
		}

		public void SetInitValue() {
			// 表示を初期化
			initialValue = DataBaseHolder_GuildMaster.Instance.GetGUigis("shop_area_valuecount").initial_value;
			valueCounter = initialValue;
			SetActive_PlusMinusButton(false);
			// Both buttons are enabled first; SetValueCount then turns minus off again because the
			// count equals the initial value.
			buttonList[(int)ButtonType.shop_btn_value_minus].SetInteractive(true);
			buttonList[(int)ButtonType.shop_btn_value_plus].SetInteractive(true);
			SetValueCount(valueCounter);
		}
	}
}
