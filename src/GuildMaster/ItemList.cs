using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace GuildMaster
{
	/// <summary>
	/// This outer class has no fields of its own and only groups the record types below. Every
	/// record is a mutable bag of public get/set properties, and the constructors copy their
	/// arguments as given, with no range or null checks.
	/// </summary>
	public class ItemList
	{
		#region CSVStructure

		/// <summary>
		/// 担当者クラス:
		/// ゲーム起動時にマスターデータを格納されるためのクラス。
		/// </summary>
		//ショップ用構造体
		public class S_AddShopList
		{
			/// <summary>
			/// コンストラクタ
			/// shopItemNumber　ショップ(ゲーム上には表示されない）管理ナンバー
			/// shopItemId　表示アイテムのid
			/// shopItemBuyPrice　表示アイテムの購入値段
			/// shopItemAtkValue 表示アイテムの剣攻撃力
			/// shopItemDefValue　表示アイテムの防御力
			/// shopItemGroupId　アイテムが防具の時に、どの装備部分かを判別するためのグループId
			/// shopItemLevel　表示アイテムの＋数。レアリティの高い　アイテムを＋数を付けて販売するのに使用する
			/// newItemFlag　アイテムのNewFlag。NewFlag=1の時、バックパックもしくは装備画面で表示を行う
			/// </summary>
			public S_AddShopList(int _shopItemNumber,int _shopItemId,int _shopItemBuyPrice,int _shopItemAtkValue,int _shopItemDefValue, int _shopItemGroupId,int _shopItemLevel,bool _newItemFlag)
			{
				// Values are stored exactly as passed, so a negative price or stat is kept as is.
				shopItemNumber = _shopItemNumber;
				shopItemId =  _shopItemId;
				shopItemBuyPrice = _shopItemBuyPrice;
				shopItemAtkValue = _shopItemAtkValue;
				shopItemDefValue = _shopItemDefValue;
				shopItemGroupId = _shopItemGroupId;
				shopItemLevel = _shopItemLevel;
				newItemFlag = _newItemFlag;

			}

			public int shopItemNumber { get; set; }
			public int shopItemId { get; set; }
			public int shopItemBuyPrice { get; set; }
			public int shopItemAtkValue { get; set; }
			public int shopItemDefValue { get; set; }
			public int shopItemGroupId { get; set; }
			public int shopItemLevel { get; set; }
			/// <summary>
			/// This is a bool, unlike the int flags in S_HoldItem.
			/// </summary>
			public bool newItemFlag { get; set; }
		}

		//D_ItemList
		//Itemの画像データをまとめるファイル
		public class D_ItemImageList
		{
			/// <summary>
			/// コンストラクタ
			/// itemId　アイテムのId
			/// itemLevel　アイテムの＋数
			/// iconImage　バックパックで使う画像
			/// backPackIcon　装備ステータスで使う画像
			/// showItemName　アイテム情報表示で使うイメージ
			/// groupIcon　アイテムのグループアイコン。ショップで表示するアイテムの脇に表示する
			/// detailstext1　アイテム情報表示で使うテキスト。構造上、ここを以下の2，3と結合して1つのテキストにして使う（装備関係で使えなかった部分）
			/// levelup　アイテムの＋数を上げる時（未使用）
			/// </summary>
			public D_ItemImageList(int _itemId,int _itemLevel,string _iconImage,string _backPackIcon,string _showItemname,string _groupIcon, string _detailstext1,string _detailstext2,string _detailstext3, string _levelup)
			{
				// itemId and itemLevel together pick one image record. The same item at another
				// plus level needs its own record.
				itemId = _itemId;
				itemLevel = _itemLevel;
				iconImage = _iconImage;
				backPackIcon = _backPackIcon;
				showItemName = _showItemname;
				groupIcon = _groupIcon;
				detailstext1 = _detailstext1;
				detailstext2 = _detailstext2;
				detailstext3 = _detailstext3;
				levelup = _levelup;
			}

			public int itemId { get; set;}
			public int itemLevel { get; set;}
			public string iconImage { get; set;}
			public string backPackIcon { get; set;}
			public string showItemName { get; set; }
			public string groupIcon { get; set; }
			public string detailstext1 { get; set;}
			public string detailstext2 { get; set;}
			public string detailstext3 { get; set;}
			public string levelup { get; set;}
		}

		//D_ItemDetailText
		public class D_ItemVariable
		{
			/// <summary>
			/// Each record holds one named int value for an item. An item with several values needs
			/// several records sharing the same itemId.
			/// </summary>
			public D_ItemVariable(int _itemId,string _variablename,int _variablevalue)
			{
				itemId = _itemId;
				variablename = _variablename;
				variablevalue = _variablevalue;
			}

			public int itemId { get; set;}
			public string variablename { get; set;}
			public int variablevalue { get; set;}
		}

		/// <summary>
		/// The eight image names are separate properties, not an array. Code that walks them must
		/// name each one.
		/// </summary>
		public class D_RaceIcon
		{
			public D_RaceIcon(int _itemId,string _iconImageEquip1,string _iconImageEquip2,string _iconImageEquip3,string _iconImageEquip4,string _iconImageEquip5,string _iconImageEquip6,string _iconImageEquip7,string _iconImageEquip8)
			{
				itemId = _itemId;
				iconImageEquip1 = _iconImageEquip1;
				iconImageEquip2 = _iconImageEquip2;
				iconImageEquip3 = _iconImageEquip3;
				iconImageEquip4 = _iconImageEquip4;
				iconImageEquip5 = _iconImageEquip5;
				iconImageEquip6 = _iconImageEquip6;
				iconImageEquip7 = _iconImageEquip7;
				iconImageEquip8 = _iconImageEquip8;
			}

			public int itemId { get; set; }
			public string iconImageEquip1 { get; set; }
			public string iconImageEquip2 { get; set; }
			public string iconImageEquip3 { get; set; }
			public string iconImageEquip4 { get; set; }
			public string iconImageEquip5 { get; set; }
			public string iconImageEquip6 { get; set; }
			public string iconImageEquip7 { get; set; }
			public string iconImageEquip8 { get; set; }
		}

		//T_HoldItem
		public class S_HoldItem
		{
			/// <summary>
			/// コンストラクタ
			/// holdNumber　アイテムの保管番号
			/// holdItemId　アイテムのID
			/// itemEquipFlag　装備されているかどうか
			/// itemEqipcharaNumber　装備しているキャラの番号
			/// itemEquipCharaId　装備しているキャラのID
			/// itemLevelValue　＋付きアイテム＋地数
			/// holdItemSellPrice　アイテムの売却金額
			/// holdItemAtkValue　アイテムの剣の値
			/// holdItemDefValue　アイテムの盾の値
			/// holdItemGroupId　何の防具かを判別するための値
			/// useEquip?　装備品の＋のために必要な素材
			/// useMaterial?　＋を上げるために必要な素材
			/// </summary>
			public S_HoldItem(int _holdNumber, int _holdItemId,int _itemEquipFlag,int _itemEqipCharaNumber,int _itemEquipCharaId,int _itemLevelValue,int _holdItemSellPrice,int _holdItemAtkValue,int _holdItemDefValue,int _holdItemGroupId,int _useEquip1,int _useEquip2,int _useEquip3,int _useEquip4,int _useEquip5,int _useEquip6,int _useEquip7,int _useEquip8,int _useMaterial1,int _useMaterialValue1,int _useMaterial2,int _useMaterialValue2)
			{
				// The constructor takes 22 positional ints. Arguments are matched by order, not by
				// name, so a swapped pair still compiles and silently stores the wrong stat.
				holdNumber = _holdNumber;
				holdItemId = _holdItemId;
				itemEquipFlag = _itemEquipFlag;
				itemEquipCharaNumber = _itemEqipCharaNumber;
				itemEquipCharaId = _itemEquipCharaId;
				itemLevelValue = _itemLevelValue;
				holdItemSellPrice = _holdItemSellPrice;
				holdItemAtkValue = _holdItemAtkValue;
				holdItemDefValue = _holdItemDefValue;
				holdItemGroupId = _holdItemGroupId;
				useEquip1 = _useEquip1;
				useEquip2 = _useEquip2;
				useEquip3 = _useEquip3;
				useEquip4 = _useEquip4;
				useEquip5 = _useEquip5;
				useEquip6 = _useEquip6;
				useEquip7 = _useEquip7;
				useEquip8 = _useEquip8;
				useMaterial1 = _useMaterial1;
				useMaterialValue1 = _useMaterialValue1;
				useMaterial2 = _useMaterial2;
				useMaterialValue2 = _useMaterialValue2;

			}

			public int holdNumber { get; set; }
			public int holdItemId { get; set; }
			/// <summary>
			/// The equip flag is an int here, while the shop list's newItemFlag is a bool. Keep
			/// each type as declared when reading or writing records, or values will not map
			/// across.
			/// </summary>
			public int itemEquipFlag { get; set; }
			public int itemEquipCharaNumber { get; set; }
			public int itemEquipCharaId { get; set; }
			public int itemLevelValue { get; set; }
			public int holdItemSellPrice { get; set; }
			public int holdItemAtkValue { get; set; }
			public int holdItemDefValue { get; set; }
			public int holdItemGroupId { get; set; }
			public int useEquip1 { get; set; }
			public int useEquip2 { get; set; }
			public int useEquip3 { get; set; }
			public int useEquip4 { get; set; }
			public int useEquip5 { get; set; }
			public int useEquip6 { get; set; }
			public int useEquip7 { get; set; }
			public int useEquip8 { get; set; }
			/// <summary>
			/// Materials come in pairs: useMaterial1 goes with useMaterialValue1, and useMaterial2
			/// goes with useMaterialValue2. Reordering one side of a pair breaks that link.
			/// </summary>
			public int useMaterial1 { get; set; }
			public int useMaterialValue1 { get; set; }
			public int useMaterial2 { get; set; }
			public int useMaterialValue2 { get; set; }
		}

		/// <summary>
		/// A stat record is tied to its held item only by the same holdNumber and holdItemId.
		/// Nothing in this class enforces that link, so the two dictionaries must be kept in step
		/// by the code that fills them.
		/// </summary>
		public class S_HoldItemStatus
		{
			/// <summary>
			/// コンストラクタ
			/// holdNumber　アイテムの保管番号
			/// holdItemId　アイテムのID
			/// nowHpValue　HP値
			/// nowSpValue　SP値
			/// nowAtkValue　ATK値
			/// nowDefValue　DEF値
			/// nowSpdValue　SPD値
			/// nowCriticalValue　CRITICAL値
			/// nowAvoideValue　AVOID値
			/// nowFireValue　FIRE値
			/// nowWaterValue　WATER値
			/// nowThunderValue　THUNDER値
			/// nowLightValue　LIGHT値
			/// nowDarkValue　DARK値
			/// nowResValue　RES値
			/// nowPreValue　Pre値
			/// nowMrsValue　Mrs値
			/// </summary>
			public S_HoldItemStatus(int _holdNumber, int _holdItemId, int _nowHpValue, int _nowSpValue, int _nowAtkValue, int _nowDefValue, int _nowSpdValue, int _nowCriticalValue, int _nowAvoideValue, int _nowFireValue, int _nowWaterValue, int _nowThunderValue, int _nowLightValue, int _nowDarkValue, int _nowResValue, int _nowPreValue, int _nowMrsValue)
			{
				// Like S_HoldItem, all 17 ints are positional. The order of the element values
				// (fire, water, thunder, light, dark) must match the order the caller supplies.
				holdNumber = _holdNumber;
				holdItemId = _holdItemId;
				nowHpValue = _nowHpValue;
				nowSpValue = _nowSpValue;
				nowAtkValue = _nowAtkValue;
				nowDefValue = _nowDefValue;
				nowSpdValue = _nowSpdValue;
				nowCriticalValue = _nowCriticalValue;
				nowAvoideValue = _nowAvoideValue;
				nowFireValue = _nowFireValue;
				nowWaterValue = _nowWaterValue;
				nowThunderValue = _nowThunderValue;
				nowLightValue = _nowLightValue;
				nowDarkValue = _nowDarkValue;
				nowResValue = _nowResValue;
				nowPreValue = _nowPreValue;
				nowMrsValue = _nowMrsValue;
			}

			public int holdNumber { get; set; }
			public int holdItemId { get; set; }
			public int nowHpValue { get; set; }
			public int nowSpValue { get; set; }
			public int nowAtkValue { get; set; }
			public int nowDefValue { get; set; }
			public int nowSpdValue { get; set; }
			public int nowCriticalValue { get; set; }
			public int nowAvoideValue { get; set; }
			public int nowFireValue { get; set; }
			public int nowWaterValue { get; set; }
			public int nowThunderValue { get; set; }
			public int nowLightValue { get; set; }
			public int nowDarkValue { get; set; }
			public int nowResValue { get; set; }
			public int nowPreValue { get; set; }
			public int nowMrsValue { get; set; }

		}

		public class T_PlanToBuy
		{
			/// <summary>
			/// コンストラクタ
			/// planItemId　購入するアイテムのId
			/// planItemPrice　購入するアイテムの価格
			/// planBuyValue　アイテムの購入予定個数
			/// planItemLevel　アイテムの＋数
			/// </summary>
			/// <param name="_planItemId">Plan item identifier.</param>
			/// <param name="_planItemPrice">Plan item price.</param>
			/// <param name="_planBuyValue">Plan buy value.</param>
			/// <param name="_planItemLevel">Plan item level.</param>
			public T_PlanToBuy(int _planItemId,int _planItemPrice,int _planBuyValue,int _planItemLevel)
			{
				planItemId = _planItemId;
				planItemPrice = _planItemPrice;
				planBuyValue = _planBuyValue;
				planItemLevel = _planItemLevel;
			}

			public int planItemId { get; set; }
			public int planItemPrice { get; set; }
			/// <summary>
			/// This is a count, and planItemPrice is the price of one item. For example, a price of
			/// 120 with a count of 3 gives 360. Both are int, so a product above 2,147,483,647
			/// would wrap around to a negative number.
			/// </summary>
			public int planBuyValue { get; set; }
			public int planItemLevel { get; set; }
		}

		public class T_TotalMoney
		{
			/// <summary>
			/// The resource name is the only text that tells money totals apart. The property keeps
			/// the spelling resouceName, so any lookup by member name must use that spelling.
			/// </summary>
			public T_TotalMoney(string _resouceName,int _totalMoneyValue)
			{
				resouceName = _resouceName;
				totalMoneyValue = _totalMoneyValue;
			}

			public string resouceName { get; set; }
			public int totalMoneyValue { get; set; }
		}

		public class T_PlanToSell
		{
			/// <summary>
			/// コンストラクタ
			/// planItemNumber　売却するアイテム番号
			/// planItemId　売却するアイテムのId
			/// planItemLevel　アイテム＋数
			/// planSellValue　売却するアイテムの売却金額総額
			/// </summary>
			/// <param name="_planItemNumber">Plan item number.</param>
			/// <param name="_planItemId">Plan item identifier.</param>
			/// <param name="_planItemLevel">Plan item level.</param>
			/// <param name="_planSellValue">Plan sell value.</param>
			public T_PlanToSell(int _planItemNumber,int _planItemId,int _planItemLevel,int _planSellValue)
			{
				planItemNumber = _planItemNumber;
				planItemId = _planItemId;
				planItemLevel = _planItemLevel;
				planSellValue = _planSellValue;
			}

			public int planItemNumber { get; set; }
			public int planItemId { get; set; }
			public int planItemLevel { get; set; }
			/// <summary>
			/// Unlike T_PlanToBuy, this holds the sale total itself, not a price for one item, so
			/// do not multiply it again by a count.
			/// </summary>
			public int planSellValue { get; set; }
		}

		public class T_ReinforceItem
		{
			/// <summary>
			/// コンストラクタ
			/// reinforceNumber　選択した強化対象アイテムの管理番号
			/// reinforceItemId　選択した強化対象アイテムのID
			/// reinforceHpValue　選択した強化対象アイテムHp増加値
			/// reinforceSpValue　選択した強化対象アイテムSp増加値
			/// reinforceAtkValue　選択した強化対象アイテムAtk増加値
			/// reinforceDefValue　選択した強化対象アイテムDef増加値
			/// reinforceSpdValue　選択した強化対象アイテムSpd増加値
			/// reinforceCriticalValue　選択した強化対象アイテムCriticalの増加値
			/// reinforceAvoideValue　選択した強化対象アイテムAvoidの増加値
			/// reinforceFireValue　選択した強化対象アイテムFireの増加値
			/// reinforceWaterValue　選択した強化対象アイテムWaterの増加値
			/// reinforceThunderValue　選択した強化対象アイテムThunderの増加値
			/// reinforceLightValue　選択した強化対象アイテムLightの増加値
			/// reinforceDarkValue　選択した強化対象アイテムDarkの増加値
			/// reinforceResValue　選択した強化対象アイテムResの増加値
			/// reinforcePreValue　選択した強化対象アイテムPreの増加値
			/// reinforceMrsValue　選択した強化対象アイテムMrsの増加値
			/// reinforceLevelValue　選択した強化対象アイテム＋付き＋数
			/// reinforceItemSellPrice　選択した強化対象アイテムの売却値段
			/// reinforceMaterial1　＋付きアイテムの＋を上げるために必要となる素材
			/// reinforceMaterialValue1　＋付きアイテムの＋を上げるために必要な素材の必要個数
			/// reinforceMaterial2　＋付きアイテムの＋を上げるために必要となる素材
			/// reinforceMaterialValue2　＋付きアイテムの＋を上げるために必要な素材の必要個数
			/// </summary>
			/// <param name="_reinforceNumber">Reinforce number.</param>
			/// <param name="_reinforceItemId">Reinforce item identifier.</param>
			/// <param name="_reinforceHpValue">Reinforce hp value.</param>
			/// <param name="_reinforceSpValue">Reinforce sp value.</param>
			/// <param name="_reinforceAtkValue">Reinforce atk value.</param>
			/// <param name="_reinforceDefValue">Reinforce def value.</param>
			/// <param name="_reinforceSpdValue">Reinforce spd value.</param>
			/// <param name="_reinforceCriticalValue">Reinforce critical value.</param>
			/// <param name="_reinforceAvoideValue">Reinforce avoide value.</param>
			/// <param name="_reinforceFireValue">Reinforce fire value.</param>
			/// <param name="_reinforceWaterValue">Reinforce water value.</param>
			/// <param name="_reinforceThunderValue">Reinforce thunder value.</param>
			/// <param name="_reinforceLightValue">Reinforce light value.</param>
			/// <param name="_reinforceDarkValue">Reinforce dark value.</param>
			/// <param name="_reinforceResValue">Reinforce res value.</param>
			/// <param name="_reinforcePreValue">Reinforce pre value.</param>
			/// <param name="_reinforceMrsValue">Reinforce mrs value.</param>
			/// <param name="_reinforceLevelValue">Reinforce level value.</param>
			/// <param name="_reinforceItemSellPrice">Reinforce item sell price.</param>
			/// <param name="_reinforceMaterial1">Reinforce material1.</param>
			/// <param name="_reinforceMaterialValue1">Reinforce material value1.</param>
			/// <param name="_reinforceMaterial2">Reinforce material2.</param>
			/// <param name="_reinforceMaterialValue2">Reinforce material value2.</param>
			public T_ReinforceItem(int _reinforceNumber,int _reinforceItemId,int _reinforceHpValue,int _reinforceSpValue,int _reinforceAtkValue,int _reinforceDefValue,int _reinforceSpdValue,int _reinforceCriticalValue,int _reinforceAvoideValue,int _reinforceFireValue,int _reinforceWaterValue,int _reinforceThunderValue,int _reinforceLightValue,int _reinforceDarkValue,int _reinforceResValue,int _reinforcePreValue,int _reinforceMrsValue,int _reinforceLevelValue,int _reinforceItemSellPrice,int _reinforceMaterial1,int _reinforceMaterialValue1,int _reinforceMaterial2,int _reinforceMaterialValue2)
			{
				// The argument order of the 23 ints follows the same stat order as
				// S_HoldItemStatus, followed by level, sell price and the two material pairs.
				reinforceNumber = _reinforceNumber;
				reinforceItemId = _reinforceItemId;
				reinforceHpValue = _reinforceHpValue;
				reinforceSpValue = _reinforceSpValue;
				reinforceAtkValue = _reinforceAtkValue;
				reinforceDefValue = _reinforceDefValue;
				reinforceSpdValue = _reinforceSpdValue;
				reinforceCriticalValue = _reinforceCriticalValue;
				reinforceAvoideValue = _reinforceAvoideValue;
				reinforceFireValue = _reinforceFireValue;
				reinforceWaterValue = _reinforceWaterValue;
				reinforceThunderValue = _reinforceThunderValue;
				reinforceLightValue = _reinforceLightValue;
				reinforceDarkValue = _reinforceDarkValue;
				reinforceResValue = _reinforceResValue;
				reinforcePreValue = _reinforcePreValue;
				reinforceMrsValue = _reinforceMrsValue;
				reinforceLevelValue = _reinforceLevelValue;
				reinforceItemSellPrice = _reinforceItemSellPrice;
				reinforceMaterial1 = _reinforceMaterial1;
				reinforceMaterialValue1 = _reinforceMaterialValue1;
				reinforceMaterial2 = _reinforceMaterial2;
				reinforceMaterialValue2 = _reinforceMaterialValue2;
			}

			public int reinforceNumber { get; set; }
			public int reinforceItemId { get; set; }
			public int reinforceHpValue { get; set; }
			public int reinforceSpValue { get; set; }
			public int reinforceAtkValue { get; set; }
			public int reinforceDefValue { get; set; }
			public int reinforceSpdValue { get; set; }
			public int reinforceCriticalValue { get; set; }
			public int reinforceAvoideValue { get; set; }
			public int reinforceFireValue { get; set; }
			public int reinforceWaterValue { get; set; }
			public int reinforceThunderValue { get; set; }
			public int reinforceLightValue { get; set; }
			public int reinforceDarkValue { get; set; }
			public int reinforceResValue { get; set; }
			public int reinforcePreValue { get; set; }
			public int reinforceMrsValue { get; set; }
			public int reinforceLevelValue { get; set; }
			public int reinforceItemSellPrice { get; set; }
			/// <summary>
			/// Same pair rule as S_HoldItem: material 1 goes with count 1, and material 2 goes with
			/// count 2.
			/// </summary>
			public int reinforceMaterial1 { get; set; }
			public int reinforceMaterialValue1 { get; set; }
			public int reinforceMaterial2 { get; set; }
			public int reinforceMaterialValue2 { get; set; }
		}	

		public class T_EquipItem
		{
			/// <summary>
			/// コンストラクタ
			/// holdNumber　手持ちアイテムの管理番号
			/// holdItemId　手持ちアイテムのID
			/// </summary>
			/// <param name="_holdNumber">Hold number.</param>
			/// <param name="_holdItemId">Hold item identifier.</param>
			public T_EquipItem(int _holdNumber,int _holdItemId)
			{
				// This stores only the two ids that pick out a held item. The item's data lives in
				// the matching S_HoldItem.
				holdNumber = _holdNumber;
				holdItemId = _holdItemId;
			}

			public int holdNumber { get; set;}
			public int holdItemId { get; set; }
		}
		#endregion

	}

	/// <summary>
	/// This container holds only the shop list, the held items and their stats. Plans to buy or
	/// sell, reinforcement choices, equip selections and money totals are not part of it, so they
	/// are not kept by this object.
	/// </summary>
	public class ItemListSaveList
	{
		// コンストラクタ
		// 各種CSV構造体を保持する。
		public ItemListSaveList()
		{
			// The save list keeps the manager's own Dictionary objects, not copies, so it is not a
			// snapshot. Any entry added, removed or changed in ItemListManager.Instance after this
			// point shows up here too, and changes made through this object change the manager's
			// data.
			s_addShopList = ItemListManager.Instance.s_addShopList;
			s_holdItem = ItemListManager.Instance.s_holdItem;
			s_holdItemStatus = ItemListManager.Instance.s_holdItemStatus;
		}

		// S_AddShopList
		public Dictionary<string, ItemList.S_AddShopList> s_addShopList { get; private set; }

		// S_HoldItem
		public Dictionary<string, ItemList.S_HoldItem> s_holdItem { get; private set; }

		// S_HoldItemStatus
		public Dictionary<string, ItemList.S_HoldItemStatus> s_holdItemStatus { get; private set; }


	}
}
