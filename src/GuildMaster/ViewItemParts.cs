/*
 * Controls a reusable item thumbnail used on the shop, item and quest screens. It has a
 * background, an item image, an optional selection mark, a hover button and an optional level
 * text. Initialize switches on lastDirectory[0] to decide which parts exist and which database
 * entries style them. lastDirectory[1] prefixes the item sprite path, and lastDirectory[2] gives
 * the hover button's folder. The object also implements the pointer handler interfaces and
 * forwards each pointer event to its own public UnityEvent, separate from the hover button's
 * events.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GuildMaster
{
    /// <summary>
    /// ギルドの受注、販売など商品画像が使われる視覚パーツのUIを制御するクラス
    /// </summary>
    public class ViewItemParts : CaltaDex.UIBaseObjectController, IViewItemParts, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Caller-supplied id passed to Initialize.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Names the parts. The first three double as uiList indexes, while item_image_onmouse is
        /// held in a separate button field.
        /// </summary>
        public enum PartsType
        {
            item_thum_bg,
            area_item_image,
            area_item_select,
            item_image_onmouse,
        }

        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        private List<CaltaDex.UI.ImageController> uiList = new List<CaltaDex.UI.ImageController>();
        private CaltaDex.UI.ButtonController item_image_onmouse;
        private TextMeshProUGUI area_item_lv;


        public void Initialize(string[] lastDirectory, string thum_bg, string item_image, string image_onmouse, int objId)
        {
            Id = objId;

            //uiList[0]
            uiList.Add(FindChild(gameObject, "item_thum_bg").GetComponent<CaltaDex.UI.ImageController>());
            //uiList[1]
            uiList.Add(FindChild(gameObject, "area_item_image").GetComponent<CaltaDex.UI.ImageController>());
            // The selection mark is added only in shop and item modes. In other modes uiList has
            // two entries, so area_item_select cannot be read from it.
            if (lastDirectory[0] == "shop/")
            {
                //uiList[2]
                uiList.Add(FindChild(gameObject, "area_item_select").GetComponent<CaltaDex.UI.ImageController>());
            }
            else if (lastDirectory[0] == "item/")
            {
                uiList.Add(FindChild(gameObject, "area_item_select").GetComponent<CaltaDex.UI.ImageController>());
            }

            // Each mode styles different parts. In shop and item modes the selection mark starts
            // hidden.
            DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[(int)PartsType.item_thum_bg], lastDirectory[0], thum_bg);
            if (lastDirectory[0] == "shop/")
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[(int)PartsType.area_item_select], lastDirectory[0], "shop_item_select_on");
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[(int)PartsType.area_item_image], lastDirectory[0], "shop_area_item_image");
                uiList[(int)PartsType.area_item_select].SetActive(false);
            }
            else if (lastDirectory[0] == "item/")
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[(int)PartsType.area_item_select], lastDirectory[0], "adv02_area_item_chara");
                uiList[(int)PartsType.area_item_select].SetActive(false);
            }
            else if (lastDirectory[0] == "quest/")
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[(int)PartsType.area_item_image], lastDirectory[0], "party_area_chara_image");
            }

            // The item image's sprite is set from lastDirectory[1] plus item_image after the
            // mode-specific setup.
            uiList[(int)PartsType.area_item_image].SetupComponent(lastDirectory[1] + item_image);

            // Looked up with transform.Find, so the hover button has to be a direct child.
            item_image_onmouse = transform.Find("item_image_onmouse").GetComponent<CaltaDex.UI.ButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(item_image_onmouse, lastDirectory[2], image_onmouse);


            UnityAction enter = () =>
            {
                NormalButtonSelect(image_onmouse);
            };
            item_image_onmouse.onEnter.AddListener(enter);
            // Quest and item modes play only the hover sound. Other modes also play a click sound
            // on release.
            if (lastDirectory[0] != "quest/" && lastDirectory[0] != "item/")
            {
                UnityAction up = () =>
                {
                    NormalButtonClick(image_onmouse);
                };
                item_image_onmouse.onUp.AddListener(up);
            }


            // An empty background name hides the thumbnail background.
            if (thum_bg == string.Empty)
            {
                uiList[(int)PartsType.item_thum_bg].SetActive(false);
            }

            // An empty item name hides both the image and its hover button, leaving an empty cell.
            if (item_image == string.Empty)
            {
                item_image_onmouse.SetActive(false);
                uiList[(int)PartsType.area_item_image].SetActive(false);
            }

            // The level text is optional. GetLevel stays null when there is no area_item_lv child.
            var temp = transform.Find("area_item_lv");
            if (temp != null)
            {
                area_item_lv = temp.GetComponent<TextMeshProUGUI>();
                DBUtility_GuildMaster.Instance.UISetupFromDB(area_item_lv, "adv02_area_item_lv");
            }
        }
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);

            if (uigis == null)
            {
                return;
            }

            // SE再生
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_cursor, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 通常ボタンクリック
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);


            if (uigis == null)
            {
                return;
            }

            // SE再生
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(uigis.snd_click, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
        }


        /// <summary>
        /// アイテム所持判定
        /// </summary>
        public bool IsItem()
        {
            // True only when the item image has a sprite, whether or not the image is shown.
            if (uiList[(int)PartsType.area_item_image].ImageComponent.sprite == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// パーツ取得
        /// </summary>
        public CaltaDex.UIBaseObjectController GetItem(PartsType partsType)
        {
            CaltaDex.UIBaseObjectController item = null;
            // item_image_onmouse is not in uiList, so it is returned from its own field. Other
            // values index uiList.
            if (partsType == PartsType.item_image_onmouse)
            {
                item = item_image_onmouse;
            }
            else
            {
                item = uiList[(int)partsType];
            }
            return item;
        }


        public TextMeshProUGUI GetLevel { get => area_item_lv; set => area_item_lv = value; }

        /// <summary>
        /// Each pointer callback simply raises the matching public event.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onExit.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            onDown.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            onUp.Invoke();
        }
    }
}
