using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Gives the screens the scene's "Canvas" object, the parent of their UI. It is looked up
    /// again after an engine scene load has replaced it.
    /// </summary>
    public class CanvasManager
    {
        private GameObject canvasObject;

        public GameObject GetCanvasObject()
        {
            SetCanvas();
            return canvasObject;
        }

        /// <summary>Takes the current scene's canvas when the one held is gone.</summary>
        public void SetCanvas()
        {
            if (canvasObject == null)
            {
                canvasObject = GameObject.Find("Canvas");
            }
        }
    }
}
