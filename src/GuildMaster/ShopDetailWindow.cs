/*
 * Shows a detail panel for one held item in the shop. Awake binds the image and text children by
 * name into two enum-indexed lists, styles them from the database and hides the panel. Show opens
 * it and fills the texts from the held-item entry and from a detail record found by item id and
 * level. Close hides it and blanks every text. Show and Close depend on Awake having filled
 * textMeshList in enum order.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using TMPro;

namespace GuildMaster {
    public class ShopDetailWindow : UIBaseObjectController {
        // Directory path
        private const string directory = "common/";

        // Parts list
        List<ImageController> uiList = new List<ImageController>();
        List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();

        // UI
        private enum UIImageType {
            shop_item_infomation_bg = 0,        // 右画面背景
            shop_item_level_tip = 1,            // レベルTips
            shop_item_race_bg = 2,
            shop_area_money_icon = 3,           // お金アイコン
            shop_area_race1 = 4,
            shop_area_race2 = 5,
            shop_area_race3 = 6,
            shop_area_race4 = 7,
            shop_area_race5 = 8,
            shop_area_race6 = 9,
            shop_area_race7 = 10,
            shop_area_race8 = 11,
        }

        private enum TextMeshType {
            shop_area_itemname = 0,     // アイテム名
            shop_area_item_level = 1,   // アイテムレベル
            shop_area_info_text1 = 2,   // アイテム詳細テキスト１
            shop_area_info_text2 = 3,   // アイテム詳細テキスト２
            shop_area_info_text3 = 4,   // アイテム詳細テキスト３
            shop_area_info_text4 = 5,   // アイテム詳細テキスト４
            shop_area_itemprice = 6,    // アイテム販売価格
        }

        /// <summary>
        /// Child i under "Image" and "Text" is found by the name of the enum member whose value is
        /// i. The enum values must therefore stay 0..n in order, and each child needs a matching
        /// member. The lists then line up, so (int)member indexes the right control.
        /// </summary>
        protected override void Awake() {
            Transform imageObjectTrans = FindChild(gameObject, "Image");

            for (int i = 0; i < imageObjectTrans.childCount; i++) {
                uiList.Add(FindChild(imageObjectTrans.gameObject, UIImageType.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, UIImageType.GetName(typeof(UIImageType), i));
            }

            Transform textObjectTrans = FindChild(gameObject, "Text");

            for (int i = 0; i < textObjectTrans.childCount; i++) {
                textMeshList.Add(FindChild(textObjectTrans.gameObject, TextMeshType.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textMeshList[i], TextMeshType.GetName(typeof(TextMeshType), i));
            }

            // Starts hidden; only Show makes it visible.
            SetActive(false);
        }

        public void Show(int itemNumber, int itemId) {
            SetActive(true);

            // itemNumber is a position in the enumeration order of s_holdItem, not a key. The held
            // item is the Value of the entry at that position.
            var item = ItemListManager.Instance.s_holdItem.ToList()[itemNumber].Value;
            var value = itemNumber.ToString() + itemId.ToString();

            // 選択したアイテム
            int itemLevelValue = item.itemLevelValue;
            textMeshList[(int)TextMeshType.shop_area_item_level].text = item.itemLevelValue.ToString();
            // Detail records are keyed by the item id and level joined as strings: itemId 12 at
            // level 3 gives the key "123". The four info slots take detailstext2, detailstext1,
            // levelup and detailstext3, in that order.
            textMeshList[(int)TextMeshType.shop_area_info_text1].text = ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevelValue.ToString()].detailstext2;
            textMeshList[(int)TextMeshType.shop_area_info_text2].text = ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevelValue.ToString()].detailstext1;
            textMeshList[(int)TextMeshType.shop_area_info_text3].text = ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevelValue.ToString()].levelup;
            textMeshList[(int)TextMeshType.shop_area_info_text4].text = ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevelValue.ToString()].detailstext3;
            var ItemName = ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevelValue.ToString()].showItemName;
            textMeshList[(int)TextMeshType.shop_area_itemname].text = ItemName;
            // The price shown is the held item's sell price, not a buy price.
            textMeshList[(int)TextMeshType.shop_area_itemprice].text = item.holdItemSellPrice.ToString();
            var itemKindId = ItemListManager.Instance.d_itemImageList[itemId.ToString() + itemLevelValue.ToString()].itemId;
        }

        public void Close() {
            SetActive(false);

            // Every text is cleared, so the hidden panel keeps no data from the last item shown.
            foreach (var t in textMeshList) t.text = string.Empty;
        }
    }
}
