using CaltaDex.UI;
using TMPro;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// Sets up UI parts from the CaltaDex layout table (uigis) and font table: image module,
    /// visibility and position. Every lookup dereferences the row, so the taskname must exist.
    /// </summary>
    public class DBUtility
    {
        private static DBUtility instance;

        private DBUtility()
        {
        }

        public static DBUtility GetInstance()
        {
            if (instance == null)
            {
                instance = new DBUtility();
            }
            return instance;
        }

        /// <summary>The holder of the running game (it is read on every call).</summary>
        private DataBaseHolder Database
        {
            get { return GameManager.Instance.AdvSystemCore.DatabaseHolder; }
        }

        /// <summary>
        /// Image module, visibility and position of a UI part.
        /// </summary>
        public UIBaseObjectController UISetupFromDB(UIBaseObjectController obj, string UIDirectoryName, string taskname)
        {
            if (taskname != string.Empty)
            {
                var magic = Database.GetUigis(taskname);
                obj.SetupComponent(UIDirectoryName + magic.uigismodulename);
                obj.SetActive(magic.uigisvisible);
                obj.SetPosition(magic.uigisdispX, magic.uigisdispY);
            }
            return obj;
        }

        /// <summary>
        /// Text part: area size, font, colour, spacing and alignment from the font table. Without
        /// a font row the layout row's max value is the font size.
        /// </summary>
        public TextMeshProUGUI UISetupFromDB(TextMeshProUGUI obj, string taskname)
        {
            if (taskname != string.Empty)
            {
                var magic = Database.GetUigis(taskname);
                var magic2 = Database.LoadDataBase.GetFontSetting(taskname);

                // The text itself stays: a part set up with its label (a music title) keeps it.
                obj.overflowMode = TextOverflowModes.Overflow;
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(magic.uigisareawidth, magic.uigisareaheight);
                if (magic2 != null)
                {
                    var _font = Resources.Load("FontAssets/" + magic2.fontaset, typeof(TMP_FontAsset)) as TMP_FontAsset;
                    obj.font = _font;

                    var material = Resources.Load<Material>("FontAssets/" + magic2.materialpreset);
                    if (material != null)
                    {
                        obj.fontMaterial = material;
                    }
                    obj.fontSize = magic2.fontsize;
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(magic.uigisdispX, magic.uigisdispY);
                    Color _color;
                    if (ColorUtility.TryParseHtmlString(magic2.fontcolor, out _color))
                    {
                        obj.color = _color;
                    }
                    obj.characterSpacing = magic2.space_char;
                    obj.paragraphSpacing = magic2.space_par;
                    // Vertical and horizontal flags, both hex, OR-ed ("1" | "100" = TopLeft).
                    int side = global::System.Convert.ToInt32(magic2.alignment_side, 16);
                    int length = global::System.Convert.ToInt32(magic2.alignment_length, 16);
                    obj.alignment = (TextAlignmentOptions)(side | length);
                }
                else
                {
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(magic.uigisdispX, magic.uigisdispY);
                    obj.fontSize = magic.uigismaxvalue;
                }

                obj.gameObject.SetActive(magic.uigisvisible);
            }
            return obj;
        }

        /// <summary>
        /// Image part. The table gives the top-left corner, so a centre pivot is shifted by half
        /// the size.
        /// </summary>
        public ImageController UISetupFromDB(ImageController obj, string UIDirectoryName, string taskname)
        {
            if (taskname != string.Empty)
            {
                var magic = Database.GetUigis(taskname);
                obj.SetActive(magic.uigisvisible);
                ((UIBaseObjectController)obj).SetupComponent(UIDirectoryName + magic.uigismodulename);
                if (obj.GetComponent<RectTransform>().pivot == new Vector2(0.5f, 0.5f))
                {
                    int pivot_x = (int)obj.GetComponent<RectTransform>().sizeDelta.x;
                    pivot_x = pivot_x / 2;
                    int pivot_y = (int)obj.GetComponent<RectTransform>().sizeDelta.y;
                    pivot_y = pivot_y / 2;
                    obj.SetPosition(magic.uigisdispX + pivot_x, magic.uigisdispY - pivot_y);
                }
                else
                {
                    obj.SetPosition(magic.uigisdispX, magic.uigisdispY);
                }
            }
            return obj;
        }

        /// <summary>
        /// Button: visibility, image module and position.
        /// </summary>
        public void UISetupFromDB(ButtonController obj, string UIDirectoryName, string taskname)
        {
            if (taskname != string.Empty)
            {
                var magic = Database.GetUigis(taskname);
                obj.SetActive(magic.uigisvisible);
                obj.SetupComponent(UIDirectoryName + magic.uigismodulename);
                obj.SetPosition(magic.uigisdispX, magic.uigisdispY);
            }
        }

        /// <summary>
        /// Radio buttons: one taskname per toggle, in toggle order.
        /// </summary>
        public RadioButtonController UISetupFromDB(RadioButtonController obj, string UIDirectoryName, params string[] taskname)
        {
            string[] dir = new string[taskname.Length];
            for (int i = 0; i < taskname.Length; i++)
            {
                dir[i] = UIDirectoryName + Database.GetUigis(taskname[i]).uigismodulename;
            }
            obj.SetupComponent(dir);
            for (int i = 0; i < taskname.Length; i++)
            {
                var magic2 = Database.GetUigis(taskname[i]);
                obj.ToggleButtonList[i].gameObject.SetActive(magic2.uigisvisible);
                obj.ToggleButtonList[i].SetPosition(magic2.uigisdispX, magic2.uigisdispY);
            }
            return obj;
        }

        /// <summary>
        /// Registers the help text of a taskname on a toggle; an empty taskname registers "".
        /// </summary>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, ToggleButtonController btnObj, string taskName)
        {
            var text = string.Empty;
            if (taskName != string.Empty)
            {
                text = Database.GetUigis(taskName).uigishelptext;
            }
            helpWindowText.SetEnterShowText(text, btnObj);
            return text;
        }
    }
}
