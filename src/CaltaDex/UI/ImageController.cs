using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Image of the UI. Its sprite is taken by name (directory + file name, without extension)
    /// from the sprites ResourceManager has loaded. isSprite tells whether the last name given
    /// found a sprite.
    /// </summary>
    public class ImageController : UIBaseObjectController
    {
        /// <summary>True when the image shows a sprite that was found.</summary>
        public bool isSprite = false;

        private Image imageComponent;

        private static ResourceManager resourceManager;

        /// <summary>Image component on this object.</summary>
        public Image ImageComponent
        {
            get
            {
                if (imageComponent == null)
                {
                    imageComponent = GetComponent<Image>();
                }
                return imageComponent;
            }
        }

        /// <summary>
        /// Sets the sprite named imageUIName and names the object after it: callers holding an
        /// ImageController find a portrait by such a name ("chara/...") and put a reused image's
        /// own name back before looking it up again. Set up through the base type (the DB setup
        /// casts to UIBaseObjectController, UIManager.Create), an image keeps the name of its
        /// view and only shows the sprite. An empty name keeps the sprite and name of the view.
        /// </summary>
        public new void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            if (!string.IsNullOrEmpty(imageUIName))
            {
                gameObject.name = imageUIName;
            }
        }

        /// <summary>Shows the sprite named imageUIName (the part SetupComponent does through the base type).</summary>
        protected override void SetupImage(string imageUIName)
        {
            if (string.IsNullOrEmpty(imageUIName))
            {
                isSprite = ImageComponent != null && ImageComponent.sprite != null;
                return;
            }
            ChangeSprite(imageUIName);
        }

        /// <summary>
        /// Shows a PNG image given as bytes (a save thumbnail), sized width x height.
        /// </summary>
        public void SetupComponent(byte[] pngData, int width, int height)
        {
            isSprite = false;
            if (pngData == null || pngData.Length == 0)
            {
                return;
            }

            Texture2D texture = new Texture2D(width, height);
            if (!texture.LoadImage(pngData))
            {
                return;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            if (ImageComponent != null)
            {
                ImageComponent.sprite = sprite;
            }
            SetSize(width, height);
            isSprite = true;
        }

        /// <summary>Changes the sprite to the one named spriteName (null when not found).</summary>
        public void ChangeSprite(string spriteName)
        {
            Sprite sprite = LoadSprite(spriteName);
            isSprite = sprite != null;
            if (ImageComponent != null)
            {
                ImageComponent.sprite = sprite;
            }
        }

        /// <summary>
        /// The sprite named spriteName from ResourceManager, or null when it has none by that name.
        /// </summary>
        public static Sprite LoadSprite(string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }
            if (resourceManager == null)
            {
                GameObject obj = GameObject.Find("ResourceManager");
                if (obj == null)
                {
                    return null;
                }
                resourceManager = obj.GetComponent<ResourceManager>();
                if (resourceManager == null)
                {
                    return null;
                }
            }
            if (!resourceManager.FindSprite(spriteName))
            {
                return null;
            }
            return resourceManager.GetSprite(spriteName);
        }
    }
}
