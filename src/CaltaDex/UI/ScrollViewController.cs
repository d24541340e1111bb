using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Scrolling grid of items. View: this object holds the ScrollRect; its children are
    /// "Viewport" (a UIBaseObjectController) with "Content" under it (a UIBaseObjectController,
    /// for example a RadioButtonController), the vertical scrollbar (ScrollbarController) and the
    /// scroll buttons (ButtonControllers outside the content, up before down). Items are laid
    /// out in rows of columnCount, left to right and top to bottom, in the order of the item
    /// list.
    /// </summary>
    public class ScrollViewController : UIBaseObjectController
    {
        /// <summary>Index of the scroll buttons in ButtonList.</summary>
        public enum ButtonType
        {
            SCROLL_UP,
            SCROLL_DOWN,
        }

        /// <summary>How far one press of a scroll button moves the bar (0 to 1).</summary>
        private const float ScrollStep = 0.1f;

        /// <summary>The scroll buttons (ButtonType order).</summary>
        public List<ButtonController> ButtonList = new List<ButtonController>();

        /// <summary>The vertical scrollbar.</summary>
        public ScrollbarController ScrollbarController;

        /// <summary>ScrollRect on this object.</summary>
        public ScrollRect ScrollRectComponent;

        private UIBaseObjectController viewPort;
        private UIBaseObjectController content;
        private List<UIBaseObjectController> itemList = new List<UIBaseObjectController>();

        private int columnCount = 1;
        private Vector2 spacing = Vector2.zero;
        private Vector2 cellSize = Vector2.zero;
        private bool isFound = false;

        protected override void Awake()
        {
            base.Awake();
            FindParts();
        }

        /// <summary>
        /// Sets the scrollbar sprites: lastDirectory + barBgName for the bar and
        /// lastDirectory + barName for the knob. An empty name keeps that sprite.
        /// </summary>
        public void SetupComponent(string lastDirectory, string barName, string barBgName)
        {
            base.SetupComponent(lastDirectory + barName);
            FindParts();
            if (ScrollbarController != null)
            {
                if (!string.IsNullOrEmpty(barBgName))
                {
                    ScrollbarController.SetBackgroundSprite(lastDirectory + barBgName);
                }
                if (!string.IsNullOrEmpty(barName))
                {
                    ScrollbarController.SetupComponent(lastDirectory + barName);
                }
            }
        }

        /// <summary>Sets the number of items per row and the gap between items.</summary>
        public void SetParam(int columnCount, Vector2 spacing)
        {
            this.columnCount = columnCount > 0 ? columnCount : 1;
            this.spacing = spacing;
            Layout();
        }

        /// <summary>
        /// Adds an item at the end: it is put under the content, sized itemSize, and the grid is
        /// laid out again. areaSize is the size of the visible area.
        /// </summary>
        public void AddItem(UIBaseObjectController item, Vector2 areaSize, Vector2 itemSize)
        {
            FindParts();
            if (content != null && item.transform.parent != content.transform)
            {
                item.transform.SetParent(content.transform, false);
            }
            if (HasRect(item))
            {
                item.SetSize(itemSize);
            }
            cellSize = itemSize;
            if (HasRect(viewPort) && viewPort.GetSize() == Vector2.zero)
            {
                viewPort.SetSize(areaSize);
            }
            itemList.Add(item);
            Layout();
        }

        /// <summary>The content object the items are under.</summary>
        public UIBaseObjectController GetContent()
        {
            FindParts();
            return content;
        }

        /// <summary>The visible area.</summary>
        public UIBaseObjectController GetViewPort()
        {
            FindParts();
            return viewPort;
        }

        /// <summary>The items in display order (the list itself).</summary>
        public List<UIBaseObjectController> GetItemList()
        {
            return itemList;
        }

        /// <summary>
        /// Shows or hides the view. A hidden view stays active (its CanvasGroup makes it invisible
        /// and lets the pointer through), so it can still be filled while hidden: the shop
        /// rebuilds its hidden sell list after a purchase.
        /// </summary>
        public override void SetActive(bool flag)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group == null)
            {
                group = gameObject.AddComponent<CanvasGroup>();
            }
            group.alpha = flag ? 1f : 0f;
            group.interactable = flag;
            group.blocksRaycasts = flag;
        }

        /// <summary>Whether the view is shown (see SetActive).</summary>
        public override bool IsActive()
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            return gameObject.activeSelf && (group == null || group.blocksRaycasts);
        }

        /// <summary>Whether the content is taller than the visible area, so that it can scroll.</summary>
        public bool GetIntaractive()
        {
            FindParts();
            if (!HasRect(content) || !HasRect(viewPort))
            {
                return false;
            }
            return content.GetSize().y > viewPort.GetSize().y;
        }

        /// <summary>
        /// Filters the view: of allItems, the items in removeItems are hidden and the others
        /// shown; every item keeps its place in the item list (hidden ones are skipped by the
        /// layout), and the items that are in neither list (empty cells) stay as they are.
        /// boxNum is the number of cells the view needs.
        /// </summary>
        public void ItemRefine(int boxNum, List<UIBaseObjectController> allItems, List<UIBaseObjectController> removeItems)
        {
            itemList.RemoveAll(x => x == null);
            foreach (UIBaseObjectController item in allItems)
            {
                if (item != null)
                {
                    item.SetActive(!removeItems.Contains(item));
                }
            }

            Layout();
            if (ScrollbarController != null && ScrollbarController.ScrollbarComponent != null)
            {
                ScrollbarController.ScrollbarComponent.value = 1f;
            }
        }

        /// <summary>
        /// Puts the given items first, in the order given (for example after sorting); the other
        /// items keep their order after them.
        /// </summary>
        public void ItemReset(List<UIBaseObjectController> items)
        {
            itemList.RemoveAll(x => x == null);
            List<UIBaseObjectController> others = new List<UIBaseObjectController>();
            foreach (UIBaseObjectController item in itemList)
            {
                if (!items.Contains(item))
                {
                    others.Add(item);
                }
            }
            itemList.Clear();
            foreach (UIBaseObjectController item in items)
            {
                if (item != null)
                {
                    itemList.Add(item);
                }
            }
            itemList.AddRange(others);
            Layout();
        }

        private void FindParts()
        {
            if (isFound)
            {
                return;
            }
            isFound = true;

            if (ScrollRectComponent == null)
            {
                ScrollRectComponent = GetComponent<ScrollRect>();
            }

            Transform viewTrans = transform.Find("Viewport");
            if (viewTrans != null)
            {
                viewPort = viewTrans.GetComponent<UIBaseObjectController>();
                Transform contentTrans = viewTrans.Find("Content");
                if (contentTrans != null)
                {
                    content = contentTrans.GetComponent<UIBaseObjectController>();
                }
            }

            if (ScrollbarController == null)
            {
                ScrollbarController = GetComponentInChildren<ScrollbarController>(true);
            }

            ButtonList.Clear();
            foreach (ButtonController button in GetComponentsInChildren<ButtonController>(true))
            {
                if (content != null && button.transform.IsChildOf(content.transform))
                {
                    continue;
                }
                ButtonList.Add(button);
            }

            if (ButtonList.Count > (int)ButtonType.SCROLL_UP)
            {
                ButtonList[(int)ButtonType.SCROLL_UP].onUp.AddListener(ScrollUp);
            }
            if (ButtonList.Count > (int)ButtonType.SCROLL_DOWN)
            {
                ButtonList[(int)ButtonType.SCROLL_DOWN].onUp.AddListener(ScrollDown);
            }
        }

        private void ScrollUp()
        {
            if (ScrollbarController != null && ScrollbarController.ScrollbarComponent != null)
            {
                ScrollbarController.ScrollbarComponent.value += ScrollStep;
            }
        }

        private void ScrollDown()
        {
            if (ScrollbarController != null && ScrollbarController.ScrollbarComponent != null)
            {
                ScrollbarController.ScrollbarComponent.value -= ScrollStep;
            }
        }

        /// <summary>Places the active items in rows and sizes the content to hold them.</summary>
        private void Layout()
        {
            if (content == null)
            {
                return;
            }
            float pitchX = cellSize.x + spacing.x;
            float pitchY = cellSize.y + spacing.y;
            int index = 0;
            foreach (UIBaseObjectController item in itemList)
            {
                if (item == null || !item.gameObject.activeSelf)
                {
                    continue;
                }
                int column = index % columnCount;
                int row = index / columnCount;
                item.SetPosition(column * pitchX, -row * pitchY);
                index++;
            }
            int rows = (index + columnCount - 1) / columnCount;
            if (HasRect(content))
            {
                content.SetSize(columnCount * pitchX, rows * pitchY);
            }
        }

        private static bool HasRect(UIBaseObjectController obj)
        {
            return obj != null && obj.GetComponent<RectTransform>() != null;
        }
    }
}
