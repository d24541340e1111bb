using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// Icon of a skill or an item, with its level. It raises onEnter, onExit and onUp for the
    /// pointer over it (or over its hover frame). View: "Icon" (ImageController), "OnMouse"
    /// (ButtonController, the hover frame) and "Level" (text).
    /// </summary>
    public class IconSkill : UIBaseObjectController, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        /// <summary>Number given by the owner (slot or hold number).</summary>
        public int id = -1;

        private ImageController icon;
        private ButtonController onMouse;
        private TextMeshProUGUI levelText;
        private bool isFound = false;
        private bool isPointerOver = false;
        private bool isPointerDown = false;

        protected override void Awake()
        {
            base.Awake();
            FindParts();
        }

        /// <summary>
        /// iconDirectory + iconName is the icon; hoverTaskName (a layout row, may be empty) gives
        /// the hover frame as commonDirectory + its module name; levelTaskName (may be empty) sets
        /// up the level text from its layout row; a level below 0 hides the level; id is kept.
        /// </summary>
        public void Initialize(string iconDirectory, string commonDirectory, string iconName, string hoverTaskName, string levelTaskName, int level, int id)
        {
            FindParts();
            this.id = id;

            ChangeIcon(iconDirectory, iconName);

            if (onMouse != null && !string.IsNullOrEmpty(hoverTaskName))
            {
                G_Uigis hover = DataBaseHolder_GuildMaster.Instance.GetGUigis(hoverTaskName);
                if (hover != null)
                {
                    onMouse.SetupComponent(commonDirectory + hover.modulename);
                }
            }

            if (levelText != null && !string.IsNullOrEmpty(levelTaskName))
            {
                DBUtility_GuildMaster.Instance.UISetupFromDB(levelText, levelTaskName);
            }
            ChangeLevelText(level);
        }

        /// <summary>Changes the icon to iconDirectory + iconName.</summary>
        public void ChangeIcon(string iconDirectory, string iconName)
        {
            FindParts();
            if (icon != null)
            {
                icon.ChangeSprite(iconDirectory + iconName);
            }
        }

        /// <summary>Shows the level (a level below 0 hides it).</summary>
        public void ChangeLevelText(int level)
        {
            FindParts();
            if (levelText == null)
            {
                return;
            }
            if (level < 0)
            {
                levelText.gameObject.SetActive(false);
                return;
            }
            levelText.text = level.ToString();
            levelText.gameObject.SetActive(true);
        }

        /// <summary>Adds what a click on the icon does.</summary>
        public void SetEvent(UnityAction call)
        {
            onUp.AddListener(call);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            isPointerOver = true;
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isPointerOver = false;
            onExit.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                isPointerDown = true;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            bool wasDown = isPointerDown;
            isPointerDown = false;
            if (wasDown && isPointerOver)
            {
                onUp.Invoke();
            }
        }

        protected override void OnDisable()
        {
            isPointerOver = false;
            isPointerDown = false;
        }

        private void FindParts()
        {
            if (isFound)
            {
                return;
            }
            isFound = true;

            Transform iconTrans = transform.Find("Icon");
            icon = iconTrans != null ? iconTrans.GetComponent<ImageController>() : GetComponent<ImageController>();

            Transform levelTrans = transform.Find("Level");
            if (levelTrans != null)
            {
                levelText = levelTrans.GetComponent<TextMeshProUGUI>();
            }

            Transform hoverTrans = transform.Find("OnMouse");
            if (hoverTrans != null)
            {
                onMouse = hoverTrans.GetComponent<ButtonController>();
                if (onMouse != null)
                {
                    // The hover frame passes its pointer events on to the icon's events.
                    onMouse.onEnter.AddListener(() => onEnter.Invoke());
                    onMouse.onExit.AddListener(() => onExit.Invoke());
                    onMouse.onUp.AddListener(() => onUp.Invoke());
                }
            }
        }
    }
}
