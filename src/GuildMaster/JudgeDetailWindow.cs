/*
 * Shows one item's details in the sorting screen. Awake binds the image and text children by enum
 * order, loads their setup from the DB and hides the window. Show reads the item record by key and
 * fills the name, the level, four text fields and eight race icons. Close hides the window and
 * blanks every text. Close does not reset the images, so the last item's icons stay until the next
 * Show replaces them.
 */
namespace GuildMaster
{
    using System;
    using System.Collections.Generic;
    using CaltaDex;
    using CaltaDex.UI;
    using TMPro;

    /// <summary>
    /// 仕分け画面詳細ウィンドウ.
    /// </summary>
    public class JudgeDetailWindow : UIBaseObjectController
    {
        /// <summary>
        /// Member names are child names under Image and DB keys; each member's value is its index
        /// in uiList.
        /// </summary>
        private enum UIImageType
        {
            judge02_infomation_bg,          // 背景.
            judge02_item_race_bg,           // 種族.
            judge02_area_race1,             // 種族1.
            judge02_area_race2,             //// 種族2.
            judge02_area_race3,             //// 種族3.
            judge02_area_race4,             //// 種族4.
            judge02_area_race5,             //// 種族5.
            judge02_area_race6,             //// 種族6.
            judge02_area_race7,             // 種族7.
            judge02_area_race8,             //// 種族8.
            judge02_area_info_icon,         //// エンブレム.
            judge02_info_level_tip,         //// 素材「★」.
            judge02_info_slash1,            //// 素材「／」1.
            judge02_info_slash2,            //// 素材「／」2.
            judge02_info_slash3,            //// 素材「／」3.
            judge02_area_infoicon1,         //// 素材エンブレム1.
            judge02_area_infoicon2,         //// 素材エンブレム2.
            judge02_area_infoicon3,         //// 素材エンブレム3.
        }

        /// <summary>
        /// Member names are child names under Text and DB keys; each member's value is its index in
        /// textMeshList.
        /// </summary>
        private enum TextMeshType
        {
            judge02_area_info_name,         //// アイテム名.
            judge02_area_info_level,        //// レアレベル.
            judge02_area_info_text1,        //// アイテム情報テキスト.
            judge02_area_info_text2,        //// アイテム情報テキスト2.
            judge02_area_info_text3,        //// アイテム情報テキスト3.
            judge02_area_info_text4,        //// アイテム情報テキスト4.
            judge02_area_info_required1,    //// アイテム消費素材1.
            judge02_area_info_required2,    //// アイテム消費素材2.
            judge02_area_info_required3,    //// アイテム消費素材3.
            judge02_area_info_all1,         //// 消費素材数1.
            judge02_area_info_all2,         //// 消費素材数2.
            judge02_area_info_all3,         //// 消費素材数3.
        }

        private List<ImageController> uiList = new List<ImageController>();

        private List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();

        /// <summary>
        /// Prefix used for image setup only; text setup is called without a directory.
        /// </summary>
        private const string directory = "common/";

        /// <summary>
        /// スポーン直後.
        /// </summary>
        protected override void Awake()
        {
            // Child i is bound to the enum member whose value is i, so the children must be
            // ordered like UIImageType.
            var image = FindChild(gameObject, "Image");
            for (int i = 0; i < image.childCount; i++)
            {
                this.uiList.Add(FindChild(image.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.uiList[i], directory, Enum.GetName(typeof(UIImageType), i));
            }

            var text = FindChild(gameObject, "Text");
            for (int i = 0; i < text.childCount; i++)
            {
                // Texts follow the same rule, ordered like TextMeshType.
                this.textMeshList.Add(FindChild(text.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.textMeshList[i], Enum.GetName(typeof(TextMeshType), i));
            }

            // The window is hidden at spawn until Show is called.
            this.SetActive(false);
        }

        /// <summary>
        /// 詳細ウィンドウを表示する.
        /// </summary>
        /// <param name="itemKey">itemKey.</param>
        /// <param name="index">インデックス.</param>
        public void Show(string itemKey, int index)
        {
            this.SetActive(true);

            // 名前とテキストの表示.
            string setShowItemName = ItemListManager.Instance.d_itemImageList[itemKey].showItemName;
            // Every field is read from the d_itemImageList entry for itemKey.
            this.textMeshList[(int)TextMeshType.judge02_area_info_name].text = setShowItemName;

            this.textMeshList[(int)TextMeshType.judge02_area_info_level].text = ItemListManager.Instance.d_itemImageList[itemKey].itemLevel.ToString();
            this.textMeshList[(int)TextMeshType.judge02_area_info_text2].text = ItemListManager.Instance.d_itemImageList[itemKey].detailstext2;
            // text3 receives the levelup string and text4 receives detailstext3, so the field
            // numbers do not match the source numbers.
            this.textMeshList[(int)TextMeshType.judge02_area_info_text1].text = ItemListManager.Instance.d_itemImageList[itemKey].detailstext1;
            this.textMeshList[(int)TextMeshType.judge02_area_info_text3].text = ItemListManager.Instance.d_itemImageList[itemKey].levelup;
            this.textMeshList[(int)TextMeshType.judge02_area_info_text4].text = ItemListManager.Instance.d_itemImageList[itemKey].detailstext3;

            // エンブレムの表示.
            int setItemId = ItemListManager.Instance.d_itemImageList[itemKey].itemId;

            this.uiList[(int)UIImageType.judge02_area_race1].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip1);
            this.uiList[(int)UIImageType.judge02_area_race2].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip2);
            this.uiList[(int)UIImageType.judge02_area_race3].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip3);
            this.uiList[(int)UIImageType.judge02_area_race4].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip4);
            this.uiList[(int)UIImageType.judge02_area_race5].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip5);
            this.uiList[(int)UIImageType.judge02_area_race6].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip6);
            this.uiList[(int)UIImageType.judge02_area_race7].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip7);
            this.uiList[(int)UIImageType.judge02_area_race8].ChangeSprite(ItemListManager.Instance.d_raceIconDic[setItemId.ToString()].iconImageEquip8);
        }

        /// <summary>
        /// 詳細ウィンドウを消す.
        /// </summary>
        public void Close()
        {
            this.SetActive(false);
            foreach (var item in this.textMeshList)
            {
                item.text = string.Empty;
            }
        }
    }
}
