using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Pictures of the ADV screen (view "GraphicController"): one picture per screen layer and
    /// sprite kind of DrawPriority. \CG puts a picture up (shown at the next \DISP), \POS and
    /// SetMove place it, SetClear takes it down; quake and filter are kept as state only, since
    /// nothing is drawn.
    /// </summary>
    public class GraphicController : UIBaseObjectController
    {
        // Pictures are StreamingAssets/gis/cg/<file>.png, registered under the key "cg/<file>".
        private const string GraphicRoot = "gis/cg";
        private const string GraphicDirectory = "cg/";

        private readonly Dictionary<string, ImageController> images = new Dictionary<string, ImageController>();
        private readonly List<ImageController> pending = new List<ImageController>();

        /// <summary>Filter of each layer ("None" when none).</summary>
        public readonly Dictionary<string, string> filters = new Dictionary<string, string>();

        /// <summary>The process waits are synchronised with, and whether that is cancelled.</summary>
        public TargetProcess syncroTarget;
        public bool syncroCancel;

        public void Setup()
        {
            images.Clear();
            pending.Clear();
            filters.Clear();
        }

        private static string Key(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType)
        {
            return targetScreen + "_" + spType;
        }

        /// <summary>
        /// Puts the picture fileName up on a layer at (x, y); it stays hidden until SetDisplay.
        /// </summary>
        public void SetImage(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, string fileName, int x, int y)
        {
            string key = Key(targetScreen, spType);
            ImageController image;
            if (!images.TryGetValue(key, out image) || image == null)
            {
                image = UIManager.Create<ImageController>(gameObject, key, string.Empty, true);
                images[key] = image;
            }
            new LoadSprites().StandCharFace(GraphicRoot, fileName);
            // Through the base type, as the DB setup does: the layer keeps its name.
            ((UIBaseObjectController)image).SetupComponent(GraphicDirectory + fileName);
            // An event CG put up counts as seen for the visual gallery.
            if (spType == DrawPriority.SpType.EventCG)
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.SetReadingId(fileName);
            }
            image.SetPosition(x, y);
            image.SetActive(false);
            if (!pending.Contains(image))
            {
                pending.Add(image);
            }
        }

        public void SetImagePosition(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int x, int y)
        {
            ImageController image;
            if (images.TryGetValue(Key(targetScreen, spType), out image) && image != null)
            {
                image.SetPosition(x, y);
            }
        }

        public void DestroyGraphicController()
        {
            images.Clear();
            pending.Clear();
            Destroy(gameObject);
        }

        /// <summary>Shows every picture put up since the last display.</summary>
        public void SetDisplay(string effectType, int effectTime, string easeingType)
        {
            foreach (ImageController image in pending)
            {
                if (image != null)
                {
                    image.SetActive(true);
                }
            }
            pending.Clear();
        }

        public void SetClear(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int fadeTime, bool isWait)
        {
            string key = Key(targetScreen, spType);
            ImageController image;
            if (images.TryGetValue(key, out image))
            {
                images.Remove(key);
                pending.Remove(image);
                if (image != null)
                {
                    Destroy(image.gameObject);
                }
            }
        }

        public void SetQuake(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int rollingValue, int pitchingValue, int quakeTime, bool isWait)
        {
            ImageController image;
            if (images.TryGetValue(Key(targetScreen, spType), out image) && image != null)
            {
                DoTweenOperator.Instance.RectQuake(image.gameObject, new Vector3(rollingValue, pitchingValue, 0), quakeTime / 1000f);
            }
        }

        public void SetFilter(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, string filterName, string colorName, int alphaValue)
        {
            filters[Key(targetScreen, spType)] = filterName;
        }

        public void SetSyncro(TargetProcess target, bool isCancel)
        {
            syncroTarget = target;
            syncroCancel = isCancel;
        }

        public void SetMove(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int xPos, int yPos, int moveTime, string easingType)
        {
            SetImagePosition(targetScreen, spType, xPos, yPos);
        }
    }
}
