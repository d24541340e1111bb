/*
 * Selectable list cell that hands its visuals to a ViewItemParts child and raises pointer events
 * through AbstractObject. Initialize must run first, because it fetches that child, and every
 * other member reads it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster {
public class ContentItem : AbstractObject
{
        enum UIImageType
        {
            shop_item_thum_bg,
            shop_area_item_image
        }
        
        protected ViewItemParts itemParts;


        
        public virtual void Initialize(string[] lastDirectory, string thumbg, string charaimage,string onmouse, int objId)
        {
            itemParts = GetComponentInChildren<ViewItemParts>();
            itemParts.Initialize(lastDirectory, thumbg, charaimage, onmouse, objId);
            // The cell takes the size of the area_item_image part, while GetSize reports the size
            // of the item_thum_bg part instead.
            GetComponent<RectTransform>().sizeDelta = itemParts.GetItem(ViewItemParts.PartsType.area_item_image).GetSize();
        }

        public bool IsItem()
        {
            return itemParts.IsItem();
        }
        public CaltaDex.UIBaseObjectController GetItem(ViewItemParts.PartsType partsType)
        {
            return itemParts.GetItem(partsType);
        }

        public TextMeshProUGUI GetLevel {
             get { return itemParts.GetLevel; }
             set { itemParts.GetLevel = value; }
         }


        public Vector2 GetSize()
        {
            return itemParts.GetItem(ViewItemParts.PartsType.item_thum_bg).GetComponent<RectTransform>().sizeDelta;
        }
    }
}
