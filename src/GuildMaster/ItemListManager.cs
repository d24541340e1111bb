using System.Collections.Generic;
using System.Linq;
using CaltaDex.UI;
using UnityEngine;

namespace GuildMaster
{
    /// <summary>
    /// The guild's items: the shop's stock, the held items with their current values, the
    /// planned purchases and sales of the shop screen, and equipping, unequipping and enhancing.
    /// Held items are keyed "holdNumber_itemId" (hold 8 and item 104 give "8_104"); the image
    /// list and the shop stock are keyed by the item id digits followed by the level digits
    /// (item 104 at level 1 gives "1041"); the race icons by the item id.
    /// Plain class like the other managers: created on first use of Instance and kept.
    /// </summary>
    public class ItemListManager
    {
        private static ItemListManager instance = null;

        public static ItemListManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemListManager();
                }
                return instance;
            }
        }

        /// <summary>Money resource; buying pays it and selling earns it.</summary>
        private const string MoneyName = "R_金";

        /// <summary>ショップ販売品（セーブ対象）</summary>
        public Dictionary<string, ItemList.S_AddShopList> s_addShopList { get; private set; }
        /// <summary>所持品（セーブ対象）</summary>
        public Dictionary<string, ItemList.S_HoldItem> s_holdItem { get; private set; }
        /// <summary>所持品の現在値（セーブ対象）</summary>
        public Dictionary<string, ItemList.S_HoldItemStatus> s_holdItemStatus { get; private set; }

        /// <summary>Names, images and texts of every item at every level, from the master tables.</summary>
        public Dictionary<string, ItemList.D_ItemImageList> d_itemImageList { get; private set; }
        /// <summary>Equip class icons of every item: an icon for each class that may equip it.</summary>
        public Dictionary<string, ItemList.D_RaceIcon> d_raceIconDic { get; private set; }

        /// <summary>購入予定（ショップ画面中のみ）</summary>
        public Dictionary<string, ItemList.T_PlanToBuy> t_planToBuy { get; private set; }
        /// <summary>売却予定（ショップ画面中のみ）</summary>
        public Dictionary<string, ItemList.T_PlanToSell> t_planToSell { get; private set; }
        /// <summary>The total of the planned purchases or sales, under "R_金".</summary>
        public Dictionary<string, ItemList.T_TotalMoney> t_totalMoney { get; private set; }
        /// <summary>Held items the member shown by CheckPreInstalled can equip, in holding order.</summary>
        public List<ItemList.T_EquipItem> t_equipItem { get; private set; }

        /// <summary>The script variable and value each item needs before the shop sells it.</summary>
        private List<ItemList.D_ItemVariable> d_itemVariable = new List<ItemList.D_ItemVariable>();

        /// <summary>The member whose equipment screen is shown (set by CheckPreInstalled).</summary>
        private int equipMemberId = 0;
        private int equipCharaId = 0;

        public ItemListManager()
        {
            s_addShopList = new Dictionary<string, ItemList.S_AddShopList>();
            s_holdItem = new Dictionary<string, ItemList.S_HoldItem>();
            s_holdItemStatus = new Dictionary<string, ItemList.S_HoldItemStatus>();
            d_itemImageList = new Dictionary<string, ItemList.D_ItemImageList>();
            d_raceIconDic = new Dictionary<string, ItemList.D_RaceIcon>();
            t_planToBuy = new Dictionary<string, ItemList.T_PlanToBuy>();
            t_planToSell = new Dictionary<string, ItemList.T_PlanToSell>();
            t_totalMoney = new Dictionary<string, ItemList.T_TotalMoney>();
            t_equipItem = new List<ItemList.T_EquipItem>();
        }

        #region リスト

        /// <summary>
        /// リストをクリア (new game). The master lists are filled again item by item through
        /// SetItemVariable.
        /// </summary>
        public void ClearList()
        {
            s_addShopList.Clear();
            s_holdItem.Clear();
            s_holdItemStatus.Clear();
            d_itemImageList.Clear();
            d_raceIconDic.Clear();
            d_itemVariable.Clear();
            t_planToBuy.Clear();
            t_planToSell.Clear();
            t_totalMoney.Clear();
            t_equipItem.Clear();
        }

        /// <summary>
        /// セーブデータを反映させる. The saved collections are taken by reference, like the other
        /// managers do; the master lists are built again from the item table.
        /// </summary>
        public void ResetSaveList(ItemListSaveList itemListSaveList)
        {
            s_addShopList = itemListSaveList.s_addShopList;
            s_holdItem = itemListSaveList.s_holdItem;
            s_holdItemStatus = itemListSaveList.s_holdItemStatus;

            t_planToBuy.Clear();
            t_planToSell.Clear();
            t_totalMoney.Clear();
            t_equipItem.Clear();

            d_itemImageList.Clear();
            d_raceIconDic.Clear();
            d_itemVariable.Clear();
            foreach (Item item in DataBaseHolder_GuildMaster.Instance.GetItemList())
            {
                SetItemVariable(item);
            }
        }

        /// <summary>
        /// Registers one item of the item table: its image entry for every level in the item
        /// data, its equip class icons and the variable the shop checks before selling it.
        /// </summary>
        public void SetItemVariable(Item item)
        {
            string groupIcon = string.Empty;
            ItemSkillCategory category = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(item.groupid);
            if (category != null)
            {
                groupIcon = category.iconimage;
            }

            foreach (ItemData data in DataBaseHolder_GuildMaster.Instance.GetItemDataList())
            {
                if (data.itemno != item.id)
                {
                    continue;
                }

                // showItemName is the define name: the item data rows are looked up by it plus the
                // level.
                ItemList.D_ItemImageList image = new ItemList.D_ItemImageList(item.id, data.itemlevel, item.iconimage, item.backpack_iconimage,
                    item.definename, groupIcon, item.detailstext1, item.detailstext2, item.detailstext3, data.levelup);
                d_itemImageList[item.id.ToString() + data.itemlevel.ToString()] = image;
            }

            int[] possible = new int[]
            {
                item.equippossible1, item.equippossible2, item.equippossible3, item.equippossible4,
                item.equippossible5, item.equippossible6, item.equippossible7, item.equippossible8
            };
            // Slot n is the equip class with id n; a class that may not equip the item gets no icon.
            string[] icons = new string[8];
            for (int i = 0; i < 8; i++)
            {
                icons[i] = string.Empty;
                if (possible[i] != 0)
                {
                    Race race = DataBaseHolder_GuildMaster.Instance.GetRace(i + 1);
                    if (race != null)
                    {
                        icons[i] = race.iconimage;
                    }
                }
            }
            d_raceIconDic[item.id.ToString()] = new ItemList.D_RaceIcon(item.id, icons[0], icons[1], icons[2], icons[3], icons[4], icons[5], icons[6], icons[7]);

            d_itemVariable.RemoveAll(x => x.itemId == item.id);
            d_itemVariable.Add(new ItemList.D_ItemVariable(item.id, item.variable_name, item.variable_flag));
        }

        /// <summary>
        /// Adds to the shop every item it does not sell yet whose condition is met: an item with a
        /// variable is sold once that variable has reached the item's value; an item without one
        /// is always sold. Only items with a price at level 1 are sold. New entries carry the new
        /// flag until ResetItemNewFlag.
        /// </summary>
        public void SetAddShopList()
        {
            foreach (ItemList.D_ItemVariable variable in d_itemVariable)
            {
                ItemData data = DataBaseHolder_GuildMaster.Instance.GetItemDataList(variable.itemId.ToString() + "1");
                if (data == null || data.buymoney <= 0)
                {
                    continue;
                }

                string key = variable.itemId.ToString() + "1";
                if (s_addShopList.ContainsKey(key))
                {
                    continue;
                }

                if (variable.variablename != string.Empty)
                {
                    GuildStatus.D_VariableValue value = GuildStatusManager.Instance.d_variableValue.Find(x => x.variablename == variable.variablename);
                    int now = value != null ? value.variablevalue : 0;
                    if (now < variable.variablevalue)
                    {
                        continue;
                    }
                }

                Item item = DataBaseHolder_GuildMaster.Instance.GetItem(variable.itemId);
                int number = s_addShopList.Count == 0 ? 1 : s_addShopList.Max(x => x.Value.shopItemNumber) + 1;
                ItemList.S_AddShopList shop = new ItemList.S_AddShopList(number, variable.itemId, data.buymoney, data.atk, data.def, item.groupid, 1, true);
                s_addShopList.Add(key, shop);
            }
        }

        /// <summary>
        /// Clears the new flag of every shop entry (at the turn of the week).
        /// </summary>
        public void ResetItemNewFlag()
        {
            foreach (ItemList.S_AddShopList shop in s_addShopList.Values)
            {
                shop.newItemFlag = false;
            }
        }

        /// <summary>
        /// Adds one item at level 1 to the held items (quest rewards).
        /// </summary>
        public void AddItem(int itemId)
        {
            AddItem(itemId, 1);
        }

        /// <summary>
        /// Adds an unequipped item at the given level. The hold number is the highest one held
        /// plus 1, so numbers are never reused.
        /// </summary>
        private void AddItem(int itemId, int level)
        {
            int holdNumber = 1;
            if (s_holdItem.Count != 0)
            {
                holdNumber = s_holdItem.Max(x => x.Value.holdNumber) + 1;
            }

            Item item = DataBaseHolder_GuildMaster.Instance.GetItem(itemId);
            ItemData data = DataBaseHolder_GuildMaster.Instance.GetItemDataList(itemId.ToString() + level.ToString());

            ItemList.S_HoldItem hold = new ItemList.S_HoldItem(holdNumber, itemId, 0, 0, 0, level, data.sellmoney, data.atk, data.def, item.groupid,
                item.equippossible1, item.equippossible2, item.equippossible3, item.equippossible4,
                item.equippossible5, item.equippossible6, item.equippossible7, item.equippossible8,
                data.materialname1, data.payvalue1, data.materialname2, data.payvalue2);

            string key = holdNumber.ToString() + "_" + itemId.ToString();
            s_holdItem.Add(key, hold);
            s_holdItemStatus.Add(key, NewStatus(holdNumber, itemId, data));
        }

        private ItemList.S_HoldItemStatus NewStatus(int holdNumber, int itemId, ItemData data)
        {
            return new ItemList.S_HoldItemStatus(holdNumber, itemId, data.hp_max, data.sp_max, data.atk, data.def, data.spd, data.critical, data.avoide,
                data.tol_fire, data.tol_water, data.tol_thunder, data.tol_light, data.tol_dark, data.tol_res, data.tol_prs, data.tol_mrs);
        }

        /// <summary>
        /// Removes a held item and its values.
        /// </summary>
        private void RemoveItem(string key)
        {
            s_holdItem.Remove(key);
            s_holdItemStatus.Remove(key);
        }

        #endregion

        #region ショップ

        /// <summary>
        /// True when the held items and the planned purchases together reach the guild's limit,
        /// so nothing more can be bought.
        /// </summary>
        public bool CheckItemMax()
        {
            int planned = t_planToBuy.Values.Sum(x => x.planBuyValue);
            return s_holdItem.Count + planned >= GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue;
        }

        /// <summary>
        /// True when the guild's money covers the planned purchases plus one more of this entry.
        /// </summary>
        public bool CheckItemMoney(ItemList.S_AddShopList addShopList)
        {
            int money = GuildStatusManager.Instance.s_guildResourceItem[MoneyName].resouceValue;
            return money >= PlanToBuyTotal() + addShopList.shopItemBuyPrice;
        }

        /// <summary>
        /// Plans one of the entry.
        /// </summary>
        public void ClickItemBuy(ItemList.S_AddShopList addShopList)
        {
            t_planToBuy[ShopKey(addShopList)] = new ItemList.T_PlanToBuy(addShopList.shopItemId, addShopList.shopItemBuyPrice, 1, addShopList.shopItemLevel);
            SetTotalMoney(PlanToBuyTotal());
        }

        /// <summary>
        /// Sets the planned count of the entry.
        /// </summary>
        public void ChangeNumberToBuy(int value, ItemList.S_AddShopList addShopList)
        {
            string key = ShopKey(addShopList);
            if (t_planToBuy.ContainsKey(key))
            {
                t_planToBuy[key].planBuyValue = value;
            }
            else
            {
                t_planToBuy[key] = new ItemList.T_PlanToBuy(addShopList.shopItemId, addShopList.shopItemBuyPrice, value, addShopList.shopItemLevel);
            }
            SetTotalMoney(PlanToBuyTotal());
        }

        public void BuyItemDeselect(ItemList.S_AddShopList addShopList)
        {
            t_planToBuy.Remove(ShopKey(addShopList));
            SetTotalMoney(PlanToBuyTotal());
        }

        public void AllBuyItemDeselect()
        {
            t_planToBuy.Clear();
            SetTotalMoney(0);
        }

        /// <summary>
        /// Buys what is planned: the items are added at their level and the total is paid.
        /// </summary>
        public void ClickItemBuyButton()
        {
            int total = PlanToBuyTotal();
            foreach (ItemList.T_PlanToBuy plan in t_planToBuy.Values)
            {
                for (int i = 0; i < plan.planBuyValue; i++)
                {
                    AddItem(plan.planItemId, plan.planItemLevel);
                }
            }
            GuildStatusManager.Instance.s_guildResourceItem[MoneyName].resouceValue -= total;

            t_planToBuy.Clear();
            SetTotalMoney(0);
        }

        /// <summary>
        /// Leaving the shop in buy mode drops the plans.
        /// </summary>
        public void NotbuyBackButtonClick()
        {
            AllBuyItemDeselect();
        }

        /// <summary>
        /// Plans the sale of a held item.
        /// </summary>
        public void ClickItemSell(ItemList.S_HoldItem holdItem)
        {
            t_planToSell[HoldKey(holdItem.holdNumber, holdItem.holdItemId)] =
                new ItemList.T_PlanToSell(holdItem.holdNumber, holdItem.holdItemId, holdItem.itemLevelValue, holdItem.holdItemSellPrice);
            SetTotalMoney(PlanToSellTotal());
        }

        public void SellItemDeselect(ItemList.S_HoldItem holdItem)
        {
            t_planToSell.Remove(HoldKey(holdItem.holdNumber, holdItem.holdItemId));
            SetTotalMoney(PlanToSellTotal());
        }

        public void AllSellItemDeselect()
        {
            t_planToSell.Clear();
            SetTotalMoney(0);
        }

        /// <summary>
        /// Sells what is planned: an equipped item is first taken off its wearer, then the items
        /// leave the holding and their prices are earned.
        /// </summary>
        public void ClickItemSellButton()
        {
            int total = PlanToSellTotal();
            foreach (ItemList.T_PlanToSell plan in t_planToSell.Values)
            {
                string key = HoldKey(plan.planItemNumber, plan.planItemId);
                if (!s_holdItem.ContainsKey(key))
                {
                    continue;
                }

                ItemList.S_HoldItem hold = s_holdItem[key];
                if (hold.itemEquipFlag == 1)
                {
                    string charaKey = hold.itemEquipCharaNumber.ToString() + hold.itemEquipCharaId.ToString();
                    Unequip(charaKey, hold.holdNumber, hold.holdItemId);
                }
                RemoveItem(key);
            }
            GuildStatusManager.Instance.s_guildResourceItem[MoneyName].resouceValue += total;

            t_planToSell.Clear();
            SetTotalMoney(0);
        }

        /// <summary>
        /// Leaving the shop in sell mode drops the plans.
        /// </summary>
        public void NotsellBackButtonClick()
        {
            AllSellItemDeselect();
        }

        private int PlanToBuyTotal()
        {
            return t_planToBuy.Values.Sum(x => x.planItemPrice * x.planBuyValue);
        }

        private int PlanToSellTotal()
        {
            return t_planToSell.Values.Sum(x => x.planSellValue);
        }

        private void SetTotalMoney(int value)
        {
            t_totalMoney[MoneyName] = new ItemList.T_TotalMoney(MoneyName, value);
        }

        private static string ShopKey(ItemList.S_AddShopList addShopList)
        {
            return addShopList.shopItemId.ToString() + addShopList.shopItemLevel.ToString();
        }

        private static string HoldKey(int holdNumber, int itemId)
        {
            return holdNumber.ToString() + "_" + itemId.ToString();
        }

        #endregion

        #region 装備

        /// <summary>
        /// Opens the equipment of a member: t_equipItem gets every held weapon, armor and
        /// accessory that the member's equip class may use (item.equippossible n for class n),
        /// worn ones included.
        /// </summary>
        public void CheckPreInstalled(int memberId, int charaId)
        {
            equipMemberId = memberId;
            equipCharaId = charaId;

            t_equipItem.Clear();
            int equipClass = DataBaseHolder_GuildMaster.Instance.GetCharactor(charaId).equipclass;
            foreach (ItemList.S_HoldItem hold in s_holdItem.Values)
            {
                if (hold.holdItemGroupId != (int)ItemData.ItemCategory.Weapon &&
                    hold.holdItemGroupId != (int)ItemData.ItemCategory.Armor &&
                    hold.holdItemGroupId != (int)ItemData.ItemCategory.Accessory)
                {
                    continue;
                }

                if (UseEquip(hold, equipClass) != 0)
                {
                    t_equipItem.Add(new ItemList.T_EquipItem(hold.holdNumber, hold.holdItemId));
                }
            }
        }

        private static int UseEquip(ItemList.S_HoldItem hold, int equipClass)
        {
            switch (equipClass)
            {
                case 1: return hold.useEquip1;
                case 2: return hold.useEquip2;
                case 3: return hold.useEquip3;
                case 4: return hold.useEquip4;
                case 5: return hold.useEquip5;
                case 6: return hold.useEquip6;
                case 7: return hold.useEquip7;
                case 8: return hold.useEquip8;
            }
            return 0;
        }

        /// <summary>
        /// Key of the item being dragged onto an equipment slot, or an empty string when none is.
        /// </summary>
        public string OnEnterItem()
        {
            ItemIcon icon = DraggedItem();
            if (icon == null)
            {
                return string.Empty;
            }
            return HoldKey(icon.id, icon.itemid);
        }

        /// <summary>
        /// Slot the dragged item goes to (an ItemData.ItemType value, 0 when none): weapons and
        /// armor have one slot each; an accessory takes the first empty accessory slot, or the
        /// first one when both are worn.
        /// </summary>
        public int GetSlotNumber()
        {
            ItemIcon icon = DraggedItem();
            if (icon == null)
            {
                return 0;
            }
            return SlotOf(icon.groupId, equipMemberId.ToString() + equipCharaId.ToString());
        }

        private int SlotOf(int groupId, string charaKey)
        {
            if (groupId == (int)ItemData.ItemCategory.Weapon)
            {
                return (int)ItemData.ItemType.Weapon;
            }
            if (groupId == (int)ItemData.ItemCategory.Armor)
            {
                return (int)ItemData.ItemType.Armor;
            }
            if (groupId == (int)ItemData.ItemCategory.Accessory)
            {
                CharaStatus.S_EquipItem equip = CharaStatusManager.Instance.s_equipItem[charaKey];
                if (equip.equipAccessory1 != 0 && equip.equipAccessory2 == 0)
                {
                    return (int)ItemData.ItemType.AccessorySecond;
                }
                return (int)ItemData.ItemType.AccessoryFirst;
            }
            return 0;
        }

        /// <summary>
        /// The item icon whose drag is under way.
        /// </summary>
        private static ItemIcon DraggedItem()
        {
            foreach (DragEvent drag in Object.FindObjectsOfType<DragEvent>())
            {
                if (drag.dragFlag)
                {
                    ItemIcon icon = drag.GetComponent<ItemIcon>();
                    if (icon != null)
                    {
                        return icon;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Equips the dragged item on the member, in the slot GetSlotNumber gives. What the slot
        /// held is taken off first, and the member's equipment bonuses are summed again.
        /// </summary>
        public void SetEquipmentItem(int memberId, int charaId)
        {
            ItemIcon icon = DraggedItem();
            if (icon == null)
            {
                return;
            }

            string key = HoldKey(icon.id, icon.itemid);
            if (!s_holdItem.ContainsKey(key))
            {
                return;
            }

            string charaKey = memberId.ToString() + charaId.ToString();
            CharaStatus.S_EquipItem equip = CharaStatusManager.Instance.s_equipItem[charaKey];
            ItemList.S_HoldItem hold = s_holdItem[key];
            int slot = SlotOf(hold.holdItemGroupId, charaKey);

            int oldNumber = 0;
            int oldItem = 0;
            switch (slot)
            {
                case (int)ItemData.ItemType.Weapon:
                    oldNumber = equip.equipWeapon;
                    oldItem = equip.equipWeaponItem;
                    equip.equipWeapon = hold.holdNumber;
                    equip.equipWeaponItem = hold.holdItemId;
                    break;
                case (int)ItemData.ItemType.Armor:
                    oldNumber = equip.equipArmor;
                    oldItem = equip.equipArmorItem;
                    equip.equipArmor = hold.holdNumber;
                    equip.equipArmorItem = hold.holdItemId;
                    break;
                case (int)ItemData.ItemType.AccessoryFirst:
                    oldNumber = equip.equipAccessory1;
                    oldItem = equip.equipAccessory1Item;
                    equip.equipAccessory1 = hold.holdNumber;
                    equip.equipAccessory1Item = hold.holdItemId;
                    break;
                case (int)ItemData.ItemType.AccessorySecond:
                    oldNumber = equip.equipAccessory2;
                    oldItem = equip.equipAccessory2Item;
                    equip.equipAccessory2 = hold.holdNumber;
                    equip.equipAccessory2Item = hold.holdItemId;
                    break;
                default:
                    return;
            }

            // 外した装備
            string oldKey = HoldKey(oldNumber, oldItem);
            if (oldNumber != 0 && s_holdItem.ContainsKey(oldKey))
            {
                SetEquipFlag(s_holdItem[oldKey], 0, 0, 0);
            }

            SetEquipFlag(hold, 1, memberId, charaId);
            ResetEquipStatus(charaKey);
        }

        /// <summary>
        /// Takes an item off a member's slot ("weapon", "armor", "acc1" or "acc2").
        /// </summary>
        public void RemoveEquipment(string slot, int holdNumber, int itemId, string charaKey)
        {
            CharaStatus.S_EquipItem equip = CharaStatusManager.Instance.s_equipItem[charaKey];
            switch (slot)
            {
                case "weapon":
                    equip.equipWeapon = 0;
                    equip.equipWeaponItem = 0;
                    break;
                case "armor":
                    equip.equipArmor = 0;
                    equip.equipArmorItem = 0;
                    break;
                case "acc1":
                    equip.equipAccessory1 = 0;
                    equip.equipAccessory1Item = 0;
                    break;
                case "acc2":
                    equip.equipAccessory2 = 0;
                    equip.equipAccessory2Item = 0;
                    break;
            }

            string key = HoldKey(holdNumber, itemId);
            if (s_holdItem.ContainsKey(key))
            {
                SetEquipFlag(s_holdItem[key], 0, 0, 0);
            }
            ResetEquipStatus(charaKey);
        }

        /// <summary>
        /// Takes the item off whichever slot of the member holds it (an item being sold).
        /// </summary>
        private void Unequip(string charaKey, int holdNumber, int itemId)
        {
            if (!CharaStatusManager.Instance.s_equipItem.ContainsKey(charaKey))
            {
                return;
            }
            CharaStatus.S_EquipItem equip = CharaStatusManager.Instance.s_equipItem[charaKey];
            if (equip.equipWeapon == holdNumber && equip.equipWeaponItem == itemId)
            {
                RemoveEquipment("weapon", holdNumber, itemId, charaKey);
            }
            else if (equip.equipArmor == holdNumber && equip.equipArmorItem == itemId)
            {
                RemoveEquipment("armor", holdNumber, itemId, charaKey);
            }
            else if (equip.equipAccessory1 == holdNumber && equip.equipAccessory1Item == itemId)
            {
                RemoveEquipment("acc1", holdNumber, itemId, charaKey);
            }
            else if (equip.equipAccessory2 == holdNumber && equip.equipAccessory2Item == itemId)
            {
                RemoveEquipment("acc2", holdNumber, itemId, charaKey);
            }
        }

        private static void SetEquipFlag(ItemList.S_HoldItem hold, int flag, int memberId, int charaId)
        {
            hold.itemEquipFlag = flag;
            hold.itemEquipCharaNumber = memberId;
            hold.itemEquipCharaId = charaId;
        }

        /// <summary>
        /// Sums the member's equipment bonuses again from the worn items' current values, the way
        /// CharaStatusManager does after a load: zeroed, then every filled slot added.
        /// </summary>
        private void ResetEquipStatus(string charaKey)
        {
            if (!CharaStatusManager.Instance.s_statusChangeValueDic.ContainsKey(charaKey))
            {
                return;
            }
            CharaStatus.S_StatusChangeValue val = CharaStatusManager.Instance.s_statusChangeValueDic[charaKey];
            CharaStatus.S_EquipItem equip = CharaStatusManager.Instance.s_equipItem[charaKey];

            val.extHpValue = 0;
            val.extSpValue = 0;
            val.extAtkValue = 0;
            val.extDefValue = 0;
            val.extSpdValue = 0;
            val.extCriticalValue = 0;
            val.extAvoideValue = 0;
            val.extFireValue = 0;
            val.extWaterValue = 0;
            val.extThunderValue = 0;
            val.extLightValue = 0;
            val.extDarkValue = 0;
            val.extResValue = 0;
            val.extPreValue = 0;
            val.extMrsValue = 0;

            AddEquipStatus(val, equip.equipWeapon, equip.equipWeaponItem);
            AddEquipStatus(val, equip.equipArmor, equip.equipArmorItem);
            AddEquipStatus(val, equip.equipAccessory1, equip.equipAccessory1Item);
            AddEquipStatus(val, equip.equipAccessory2, equip.equipAccessory2Item);
        }

        private void AddEquipStatus(CharaStatus.S_StatusChangeValue val, int holdNumber, int itemId)
        {
            string key = HoldKey(holdNumber, itemId);
            if (holdNumber == 0 || itemId == 0 || !s_holdItemStatus.ContainsKey(key))
            {
                return;
            }
            ItemList.S_HoldItemStatus s = s_holdItemStatus[key];
            val.extHpValue += s.nowHpValue;
            val.extSpValue += s.nowSpValue;
            val.extAtkValue += s.nowAtkValue;
            val.extDefValue += s.nowDefValue;
            val.extSpdValue += s.nowSpdValue;
            val.extCriticalValue += s.nowCriticalValue;
            val.extAvoideValue += s.nowAvoideValue;
            val.extFireValue += s.nowFireValue;
            val.extWaterValue += s.nowWaterValue;
            val.extThunderValue += s.nowThunderValue;
            val.extLightValue += s.nowLightValue;
            val.extDarkValue += s.nowDarkValue;
            val.extResValue += s.nowResValue;
            val.extPreValue += s.nowPreValue;
            val.extMrsValue += s.nowMrsValue;
        }

        #endregion

        #region 強化

        /// <summary>
        /// Whether the held item can be enhanced now: the next level exists in the item data and
        /// the guild holds the materials the current level asks for (useMaterial / value pairs,
        /// item category ids of guild resources).
        /// </summary>
        public bool ClickItemButton(int holdNumber, int itemId)
        {
            string key = HoldKey(holdNumber, itemId);
            if (!s_holdItem.ContainsKey(key))
            {
                return false;
            }
            ItemList.S_HoldItem hold = s_holdItem[key];

            ItemData next = DataBaseHolder_GuildMaster.Instance.GetItemDataList(itemId.ToString() + (hold.itemLevelValue + 1).ToString());
            if (next == null)
            {
                return false;
            }

            return HasMaterial(hold.useMaterial1, hold.useMaterialValue1) && HasMaterial(hold.useMaterial2, hold.useMaterialValue2);
        }

        private bool HasMaterial(int material, int value)
        {
            if (value <= 0)
            {
                return true;
            }
            string name = MaterialName(material);
            Dictionary<string, GuildStatus.S_GuildResourceItem> resource = GuildStatusManager.Instance.s_guildResourceItem;
            return name != string.Empty && resource.ContainsKey(name) && resource[name].resouceValue >= value;
        }

        private static string MaterialName(int material)
        {
            ItemSkillCategory category = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(material);
            return category != null ? category.definename : string.Empty;
        }

        /// <summary>
        /// Enhances the held item by one level when ClickItemButton allows it: the materials are
        /// paid, the values become those of the next level's item data, and a wearer's equipment
        /// bonuses are summed again.
        /// </summary>
        public void ItemEnhancementButtonClick(int holdNumber, int itemId)
        {
            if (!ClickItemButton(holdNumber, itemId))
            {
                return;
            }

            string key = HoldKey(holdNumber, itemId);
            ItemList.S_HoldItem hold = s_holdItem[key];

            Dictionary<string, GuildStatus.S_GuildResourceItem> resource = GuildStatusManager.Instance.s_guildResourceItem;
            if (hold.useMaterialValue1 > 0)
            {
                resource[MaterialName(hold.useMaterial1)].resouceValue -= hold.useMaterialValue1;
            }
            if (hold.useMaterialValue2 > 0)
            {
                resource[MaterialName(hold.useMaterial2)].resouceValue -= hold.useMaterialValue2;
            }

            int level = hold.itemLevelValue + 1;
            ItemData data = DataBaseHolder_GuildMaster.Instance.GetItemDataList(itemId.ToString() + level.ToString());

            hold.itemLevelValue = level;
            hold.holdItemSellPrice = data.sellmoney;
            hold.holdItemAtkValue = data.atk;
            hold.holdItemDefValue = data.def;
            hold.useMaterial1 = data.materialname1;
            hold.useMaterialValue1 = data.payvalue1;
            hold.useMaterial2 = data.materialname2;
            hold.useMaterialValue2 = data.payvalue2;

            s_holdItemStatus[key] = NewStatus(holdNumber, itemId, data);

            if (hold.itemEquipFlag == 1)
            {
                ResetEquipStatus(hold.itemEquipCharaNumber.ToString() + hold.itemEquipCharaId.ToString());
            }
        }

        #endregion
    }
}
