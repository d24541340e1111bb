using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Makes its object draggable once set up: while dragged, a copy of its image follows the
    /// pointer inside the drag area and dragFlag is true. Without Setup the object does not drag.
    /// </summary>
    public class DragEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public UnityEvent onBeginDrag = new UnityEvent();
        public UnityEvent onEndDrag = new UnityEvent();

        /// <summary>True while the object is being dragged.</summary>
        public bool dragFlag = false;

        private GameObject dragArea = null;
        private GameObject dragObject = null;
        private string spriteName = string.Empty;
        private Vector3 basePosition = Vector3.zero;
        private GameObject dragImage = null;

        /// <summary>
        /// dragArea: object the drag image is put under; dragObject: the item dragged; spriteName:
        /// image of the drag image (directory + file name); basePosition: position of the list's
        /// visible area, which the item's position is relative to.
        /// </summary>
        public void Setup(GameObject dragArea, GameObject dragObject, string spriteName, Vector3 basePosition)
        {
            this.dragArea = dragArea;
            this.dragObject = dragObject;
            this.spriteName = spriteName;
            this.basePosition = basePosition;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (dragArea == null)
            {
                return;
            }

            dragImage = new GameObject("DragImage");
            dragImage.transform.SetParent(dragArea.transform, false);
            Image image = dragImage.AddComponent<Image>();
            image.sprite = ImageController.LoadSprite(spriteName);
            // The copy must not catch the pointer, so the drop reaches what is below it.
            image.raycastTarget = false;
            Vector3 start = basePosition;
            if (dragObject != null)
            {
                start += dragObject.transform.localPosition;
            }
            dragImage.transform.localPosition = start;
            dragImage.transform.SetAsLastSibling();

            dragFlag = true;
            onBeginDrag.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (dragImage == null)
            {
                return;
            }
            Vector2 delta = eventData.delta;
            dragImage.transform.localPosition += new Vector3(delta.x, delta.y, 0);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!dragFlag)
            {
                return;
            }
            EndDrag();
        }

        private void OnDisable()
        {
            if (dragFlag)
            {
                EndDrag();
            }
        }

        private void EndDrag()
        {
            if (dragImage != null)
            {
                Destroy(dragImage);
                dragImage = null;
            }
            dragFlag = false;
            onEndDrag.Invoke();
        }
    }
}
