/*
 * One slot of the backpack grid: Set builds its flip image from three directory-prefixed names and
 * prepares the selection toggle, which is switched off when the back image has no sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#region BackpackController
namespace GuildMaster
{
    public class BackpackItemImage : ContentItem
    {     
        private CaltaDex.UI.ToggleButtonController onmouse;                    // 廃棄するアイテムを選択するときに表示されるUI
        private FlipImage flipImage;
        private int number = -1;

        public void Set(string[] lastDirectory, string pack_image, string item_image, string definename,int number)
        {
            flipImage = FindChild(gameObject, "FlipImage").GetComponent<FlipImage>();
            // lastDirectory needs at least three prefixes; element k prefixes the k-th name.
            flipImage.Initialize(lastDirectory[0] + pack_image, lastDirectory[1] + item_image, lastDirectory[2] + definename, 0.5f);

            onmouse = FindChild(gameObject, "onmouse").GetComponent<CaltaDex.UI.ToggleButtonController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(onmouse, "item/", "backpack_item_image_onmouse");

            if(!flipImage.BackImage.isSprite)
            {
                onmouse.SetActive(false);
            }

            // Slot index assigned by BackpackView when the slot is created.
            this.number = number;
        }

        public int GetNumber()
        {
            return this.number;
        }

        public CaltaDex.UI.ToggleButtonController GetOnMouse()
        {
            return onmouse;
        }

        public FlipImage GetFlipImage()
        {
            return flipImage;
        }
    }
}
#endregion
