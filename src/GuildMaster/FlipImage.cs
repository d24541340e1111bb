using UnityEngine;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// Card-like image of a backpack slot: the back (pack) image, the item image over it and the
    /// surface image that covers the item until it is revealed (SurfaceImage.SetActive(false)).
    /// View: children "BackImage", "ItemImage" and "SurfaceImage" (ImageControllers).
    /// </summary>
    public class FlipImage : MonoBehaviour
    {
        /// <summary>Back of the slot; isSprite is false for an empty slot.</summary>
        public ImageController BackImage;

        /// <summary>Image covering the item.</summary>
        public ImageController SurfaceImage;

        private ImageController itemImage;

        /// <summary>
        /// Sets the three images (directory + file name each; empty for none). flipTime is the
        /// time a turn of the card takes; the slot is shown without a turn.
        /// </summary>
        public void Initialize(string backImageName, string itemImageName, string surfaceImageName, float flipTime)
        {
            FindParts();
            SetImage(BackImage, backImageName);
            SetImage(itemImage, itemImageName);
            SetImage(SurfaceImage, surfaceImageName);
        }

        private static void SetImage(ImageController image, string imageName)
        {
            if (image == null)
            {
                return;
            }
            image.ChangeSprite(imageName);
        }

        private void FindParts()
        {
            if (BackImage == null)
            {
                BackImage = transform.Find("BackImage").GetComponent<ImageController>();
            }
            if (itemImage == null)
            {
                itemImage = transform.Find("ItemImage").GetComponent<ImageController>();
            }
            if (SurfaceImage == null)
            {
                SurfaceImage = transform.Find("SurfaceImage").GetComponent<ImageController>();
            }
        }
    }
}
