using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

namespace GuildMaster
{
    /// <summary>
    /// Detail window shared by the guild screens (skills, items, structures). ParamSet fills and
    /// shows it. ShowReinforceButton pins it: the reinforce button and the back panel show, and
    /// WindowClose does nothing until the pin is taken off by SetActiveBackPanel(false), by the
    /// next ParamSet or by a click on the back panel (which also closes the window).
    /// View: "BackPanel" (ButtonController), "Text/&lt;TextType&gt;" texts, "Image/&lt;ImageType&gt;"
    /// ImageControllers and "ReinforceButton" (ButtonController).
    /// </summary>
    public class DetailWindowCommon : UIBaseObjectController
    {
        /// <summary>What the window shows.</summary>
        public enum WindowType
        {
            Guild_Struct,
            Adventure_Combat,
            Adventure_AdvSkill,
            Adventure_Item,
            Battle_Detail,
            DungeonMap_Item_Detail,
            Employ_Item,
            ItemList_Item,
            Judge_Item,
            Shop_Item_Buy,
            Shop_Item_Sell,
        }

        /// <summary>Texts, in the order of DetailWindowParamText.</summary>
        private enum TextType
        {
            name_area,
            area_level,
            info_text1,
            info_text2,
            info_text3,
            info_text4,
            info_text5,
            money_value,
            structresource1_required,
            structresource2_required,
            structresource3_required,
            structresource1_all,
            structresource2_all,
            structresource3_all,
        }

        /// <summary>Images, in the order of DetailWindowParamImage, then the three slashes.</summary>
        private enum ImageType
        {
            name_icon,
            area_race1,
            area_race2,
            area_race3,
            area_race4,
            area_race5,
            area_race6,
            area_race7,
            area_race8,
            resource_icon1,
            resource_icon2,
            resource_icon3,
            skillicon,
            slash1,
            slash2,
            slash3,
        }

        private const string CommonDirectory = "common/";
        private const string IconDirectory = "icon/";

        /// <summary>Number of the thing the reinforce button acts on (slot, hold number, structure).</summary>
        public int id = -1;

        /// <summary>What the window shows now.</summary>
        private WindowType windowType = WindowType.Guild_Struct;

        private Dictionary<TextType, TextMeshProUGUI> textDic = new Dictionary<TextType, TextMeshProUGUI>();
        private Dictionary<ImageType, ImageController> imageDic = new Dictionary<ImageType, ImageController>();
        private ButtonController reinforceButton = null;
        private ButtonController backPanel = null;
        private bool isPinned = false;
        private bool isInitialized = false;

        /// <summary>Finds the parts of the window and hides it.</summary>
        public void Initialize()
        {
            FindParts();
            Unpin();
            SetActive(false);
        }

        /// <summary>Fills the window and shows it; a pin is taken off.</summary>
        public void ParamSet(WindowType type, DetailWindowParamText text, DetailWindowParamImage image)
        {
            FindParts();
            windowType = type;
            Unpin();

            SetText(TextType.name_area, text.name_area);
            SetText(TextType.area_level, text.area_level);
            SetText(TextType.info_text1, text.info_text1);
            SetText(TextType.info_text2, text.info_text2);
            SetText(TextType.info_text3, text.info_text3);
            SetText(TextType.info_text4, text.info_text4);
            SetText(TextType.info_text5, text.info_text5);
            SetText(TextType.money_value, text.money_value);
            SetText(TextType.structresource1_required, text.structresource1_required);
            SetText(TextType.structresource2_required, text.structresource2_required);
            SetText(TextType.structresource3_required, text.structresource3_required);
            SetText(TextType.structresource1_all, text.structresource1_all);
            SetText(TextType.structresource2_all, text.structresource2_all);
            SetText(TextType.structresource3_all, text.structresource3_all);

            SetImage(ImageType.name_icon, CommonDirectory, image.name_icon);
            SetImage(ImageType.area_race1, CommonDirectory, image.area_race1);
            SetImage(ImageType.area_race2, CommonDirectory, image.area_race2);
            SetImage(ImageType.area_race3, CommonDirectory, image.area_race3);
            SetImage(ImageType.area_race4, CommonDirectory, image.area_race4);
            SetImage(ImageType.area_race5, CommonDirectory, image.area_race5);
            SetImage(ImageType.area_race6, CommonDirectory, image.area_race6);
            SetImage(ImageType.area_race7, CommonDirectory, image.area_race7);
            SetImage(ImageType.area_race8, CommonDirectory, image.area_race8);
            SetImage(ImageType.resource_icon1, IconDirectory, image.resource_icon1);
            SetImage(ImageType.resource_icon2, IconDirectory, image.resource_icon2);
            SetImage(ImageType.resource_icon3, IconDirectory, image.resource_icon3);
            SetImage(ImageType.skillicon, IconDirectory, image.skillicon);

            // The slashes between required and held amounts are off until switched on.
            SetSlashActive(1, false);
            SetSlashActive(2, false);
            SetSlashActive(3, false);

            SetActive(true);
        }

        /// <summary>Shows or hides slash number (1 to 3) between a required and a held amount.</summary>
        public void SetSlashActive(int number, bool flag)
        {
            ImageController slash;
            if (imageDic.TryGetValue(ImageType.slash1 + (number - 1), out slash) && slash != null)
            {
                slash.SetActive(flag);
            }
        }

        /// <summary>Hides the eight race icons.</summary>
        public void HideRaceIcon()
        {
            for (ImageType type = ImageType.area_race1; type <= ImageType.area_race8; type++)
            {
                ImageController image;
                if (imageDic.TryGetValue(type, out image) && image != null)
                {
                    image.SetActive(false);
                }
            }
        }

        /// <summary>Shows the reinforce button for thing id and pins the window.</summary>
        public void ShowReinforceButton(int id)
        {
            FindParts();
            this.id = id;
            if (reinforceButton != null)
            {
                reinforceButton.SetActive(true);
            }
            SetActiveBackPanel(true);
        }

        public void SetReinforceButtonInteractive(bool flag)
        {
            FindParts();
            if (reinforceButton != null)
            {
                reinforceButton.SetInteractive(flag);
            }
        }

        /// <summary>Adds a listener to the reinforce button (listeners add up).</summary>
        public void SetReinforceButtonEvent(UnityAction call)
        {
            FindParts();
            reinforceButton.onUp.AddListener(call);
        }

        /// <summary>Makes call the only listener of the reinforce button.</summary>
        public void SetOnceReinforceButtonEvent(UnityAction call)
        {
            FindParts();
            reinforceButton.onUp.RemoveAllListeners();
            reinforceButton.onUp.AddListener(call);
        }

        /// <summary>
        /// Shows or hides the back panel; the window is pinned while it shows, and counts as the
        /// open detail window (StatusManager.isShowDetailWindow).
        /// </summary>
        public void SetActiveBackPanel(bool flag)
        {
            FindParts();
            isPinned = flag;
            StatusManager.isShowDetailWindow = flag;
            if (backPanel != null)
            {
                backPanel.SetActive(flag);
            }
        }

        /// <summary>Closes the window unless it is pinned.</summary>
        public void WindowClose()
        {
            if (isPinned)
            {
                return;
            }
            if (reinforceButton != null)
            {
                reinforceButton.SetActive(false);
            }
            SetActive(false);
        }

        /// <summary>Raises the level of the combat skill in slot (0 to 4) of the character charaKey.</summary>
        public void LevelUp_CombatSkill(int slot, string charaKey)
        {
            CharaStatus.S_EquipCombatSkill equip = CharaStatusManager.Instance.s_equipCombatSkill[charaKey];
            int skillId = -1;
            switch (slot)
            {
                case 0:
                    skillId = equip.combatSkillId1;
                    break;
                case 1:
                    skillId = equip.combatSkillId2;
                    break;
                case 2:
                    skillId = equip.combatSkillId3;
                    break;
                case 3:
                    skillId = equip.combatSkillId4;
                    break;
                case 4:
                    skillId = equip.combatSkillId5;
                    break;
            }
            SkillListManager.Instance.ClickStrengtheningButton(skillId);
        }

        private void Unpin()
        {
            if (reinforceButton != null)
            {
                reinforceButton.SetActive(false);
            }
            SetActiveBackPanel(false);
        }

        private void SetText(TextType type, string value)
        {
            TextMeshProUGUI text;
            if (!textDic.TryGetValue(type, out text) || text == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(value))
            {
                text.text = string.Empty;
                text.gameObject.SetActive(false);
            }
            else
            {
                text.text = value;
                text.gameObject.SetActive(true);
            }
        }

        private void SetImage(ImageType type, string directory, string imageName)
        {
            ImageController image;
            if (imageDic.TryGetValue(type, out image) && image != null)
            {
                DetailWindowParts.ShowImage(image, directory, imageName);
            }
        }

        private void FindParts()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;

            Transform textRoot = FindChild(gameObject, "Text");
            if (textRoot != null)
            {
                foreach (TextType type in System.Enum.GetValues(typeof(TextType)))
                {
                    Transform child = textRoot.Find(type.ToString());
                    if (child != null)
                    {
                        textDic[type] = child.GetComponent<TextMeshProUGUI>();
                    }
                }
            }

            Transform imageRoot = FindChild(gameObject, "Image");
            if (imageRoot != null)
            {
                foreach (ImageType type in System.Enum.GetValues(typeof(ImageType)))
                {
                    Transform child = imageRoot.Find(type.ToString());
                    if (child != null)
                    {
                        imageDic[type] = child.GetComponent<ImageController>();
                    }
                }
            }

            Transform reinforce = FindChild(gameObject, "ReinforceButton");
            if (reinforce != null)
            {
                reinforceButton = reinforce.GetComponent<ButtonController>();
            }

            Transform back = FindChild(gameObject, "BackPanel");
            if (back != null)
            {
                backPanel = back.GetComponent<ButtonController>();
                if (backPanel != null)
                {
                    // A click beside the pinned window takes the pin off and closes it.
                    backPanel.onUp.AddListener(() =>
                    {
                        SetActiveBackPanel(false);
                        WindowClose();
                    });
                }
            }
        }
    }
}
