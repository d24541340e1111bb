/*
 * Configures UI controls from per-name layout records held by the shared database holder. Each
 * UISetupFromDB overload looks up a record by name with GetGUigis, loads the named component from
 * the given directory plus the record's module name, and then applies its visibility and position.
 * The text overload also reads a font record and styles a TextMeshPro label from it. The slider
 * overload chains lookups on derived names and then reuses the text overload for its percent
 * labels. The SetHelpTextFromDB overloads read a record's help text and register it with a help
 * window for one or more controls.
 */
using CaltaDex;
using CaltaDex.UI;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace GuildMaster
{
    /// <summary>
    /// 基本データベース制御クラス
    /// </summary>
    public class DBUtility_GuildMaster 
    {
        /// <summary>
        /// Created lazily on the first read of Instance; the constructor is private, so Instance is
        /// the only way to get an object.
        /// </summary>
        private static DBUtility_GuildMaster instance;
        //コンストラクタ
        private DBUtility_GuildMaster()
        {
            //データベースを初期化・読み込み
            database = DataBaseHolder_GuildMaster.Instance;
        }
        /// <summary>
        /// The first read builds the object, and the constructor fills the static database field,
        /// so no setup method can run before Instance has been read once.
        /// </summary>
        public static DBUtility_GuildMaster Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DBUtility_GuildMaster();
                }
                return instance;
            }
        }
        /// <summary>
        /// UIの表示設定セットアップ
        /// </summary>
        /// <param name="obj">BaseObjectController</param>
        /// <param name="UIDirectoryName">UIのディレクトリ名(UIDirectoryName ＋ モジュール名)</param>
        /// <param name="taskname">テーブル名</param>
        /// <returns>BaseObjectController</returns>
        public UIBaseObjectController UISetupFromDB(UIBaseObjectController obj, string UIDirectoryName, string taskname)
        {
            // An empty name skips all setup and hands the controller back unchanged, so callers
            // can pass "" for controls without a layout record.
            if (taskname != string.Empty)
            {
                //表示位置設定
                var magic = database.GetGUigis(taskname);
                // The component path is the directory plus the record's module name, e.g.
                // "UI/Title/" + "btn_start" gives "UI/Title/btn_start".
                obj.SetupComponent(UIDirectoryName + magic.modulename);
                
                obj.SetActive(magic.visible);
                obj.SetPosition(magic.disp_x, magic.disp_y);
            }
            return obj;
        }
        /// <summary>
        /// TMPro用の表示設定
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="taskname"></param>
        public TextMeshProUGUI UISetupFromDB(TextMeshProUGUI obj, string taskname)
        {
            if (taskname != string.Empty)
            {
                // Two records share the same name: the layout record supplies area size, position
                // and visibility, and the font record supplies appearance. The font record may be
                // absent, which picks the branch below.
                var magic = database.GetGUigis(taskname);
                //外見の設定
                var magic2 = database.GetGFontSetting(taskname);
                
                // デフォルトの文字データを空に
                obj.text = String.Empty;
                //はみ出した文字もそのまま表示
                obj.overflowMode = TextOverflowModes.Overflow;
                //表示領域設定
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(magic.areawidth, magic.areaheight);
                // With no font record, only the position is applied and the layout record's
                // max_value is used as the font size; font, material, colour, spacing and
                // alignment stay as they are on the object.
                if(magic2 != null)
                {
                    //フォント
                    var _font = Resources.Load("FontAssets/" + magic2.fontaset, typeof(TMP_FontAsset)) as TMP_FontAsset;
                    obj.font = _font;

                    // A missing material leaves the current font material in place, while the font
                    // asset result is assigned whether or not it loaded.
                    var material = Resources.Load<Material>("FontAssets/" + magic2.materialpreset);
                    //文字マテリアル
                    if (material != null)
                    {
                        obj.fontMaterial = material;
                    }
                    //文字サイズ
                    obj.fontSize = magic2.fontsize;
                    //表示位置設定
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)magic.disp_x, (float)magic.disp_y);
                    //文字色
                    Color _color;
                    // TryParseHtmlString also accepts colour names such as "red" as well as hex
                    // forms.
                    if (ColorUtility.TryParseHtmlString(magic2.fontcolor, out _color))
                    {
                        // The colour is applied only when fontcolor parses as an HTML colour such
                        // as "#FF8800". Otherwise it keeps the value already on the object.
                        obj.color = _color;
                    }
                    //文字間隔
                    obj.characterSpacing = (float)magic2.space_char;
                    //段落間隔
                    obj.paragraphSpacing = (float)magic2.space_par;
                    //縦方向揃え(上下左右中央・開始・終了揃え)
                    int side = System.Convert.ToInt32(magic2.alignment_side, 16);
                    // 横方向揃え
                    int length = System.Convert.ToInt32(magic2.alignment_length, 16);
                    //結果
                    int answer = (side | length);
                    // Both alignment fields are hex strings parsed in base 16 (a "0x" prefix is
                    // accepted) and OR-ed into one flag value, e.g. "100" and "2" give 0x100 | 0x2
                    // = 0x102. A string that is not valid hex makes Convert.ToInt32 throw a
                    // FormatException.
                    obj.alignment = (TextAlignmentOptions)answer;
                }               
                else
                {
                    //表示位置設定
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)magic.disp_x, (float)magic.disp_y);
                    obj.fontSize = magic.max_value;
                }
                
                //表示・非表示の設定
                obj.gameObject.SetActive(magic.visible);
            }
            // The label is returned even when the name is empty, in which case nothing on it has
            // changed.
            return obj;
        }
        /// <summary>
        /// ImageControllerの設定
        /// </summary>
        /// <param name="obj">ImageController</param>
        /// <param name="UIDirectoryName">UIのディレクトリ名(UIDirectoryName ＋ モジュール名)</param>
        /// <param name="taskname">テーブル名</param>
        /// <returns>ImageController</returns>
        public ImageController UISetupFromDB(ImageController obj, string UIDirectoryName, string taskname)
        {
            if (taskname != string.Empty)
            {
                //表示位置設定
                var magic = database.GetGUigis(taskname);
                // Unlike the general overload, visibility is applied before the component is
                // loaded.
                obj.SetActive(magic.visible);
                ((UIBaseObjectController)obj).SetupComponent(UIDirectoryName + magic.modulename);
                // ピボットは中央。[disp_x]はpivot左定義なので、左端からの長さが表示位置と等しくなる。
                if (obj.GetComponent<RectTransform>().pivot == new Vector2(0.5f, 0.5f))
                {
                    //ピボットは中央

                    //pivot は枠の中心のscreen位置
                    int pivot_x = (int)obj.GetComponent<RectTransform>().sizeDelta.x;
                    // Integer division drops odd pixels: a width of 201 gives a half width of 100.
                    pivot_x = pivot_x / 2;

                    //pivot は枠の中心のscreen位置
                    int pivot_y = (int)obj.GetComponent<RectTransform>().sizeDelta.y;
                    pivot_y = pivot_y / 2;

                    // With a centred pivot the stored point is moved to the frame's top-left
                    // corner: size 200x80 and stored position (50, 30) give a centre of (150,
                    // -10), since x grows rightward and y grows upward.
                    obj.SetPosition(magic.disp_x + pivot_x, magic.disp_y - pivot_y);
                }
                else
                {
                    // Any other pivot takes the stored coordinates as they are.
                    obj.SetPosition(magic.disp_x, magic.disp_y);
                }
            }
            return obj;
        }
        /// <summary>
        /// ButtonControllerの設定
        /// </summary>
        /// <param name="obj">ButtonController</param>
        /// <param name="UIDirectoryName">UIのディレクトリ名(UIDirectoryName ＋ モジュール名)</param>
        /// <param name="taskname">テーブル名</param>
        public void UISetupFromDB(ButtonController obj, string UIDirectoryName, string taskname)
        {
            if (taskname != string.Empty)
            {
                //表示位置設定
                var magic = database.GetGUigis(taskname);
                obj.SetActive(magic.visible);
                obj.SetupComponent(UIDirectoryName + magic.modulename);
                obj.SetPosition(magic.disp_x, magic.disp_y);
            }
        }
        /// <summary>
        /// RadioButtonControllerの設定
        /// </summary>
        /// <param name="obj">RadioButtonController</param>
        /// <param name="UIDirectoryName">UIのディレクトリ名(UIDirectoryName ＋ モジュール名)</param>
        /// <param name="taskname">テーブル名</param>
        /// <returns>RadioButtonController</returns>
        public RadioButtonController UISetupFromDB(RadioButtonController obj, string UIDirectoryName, string[] taskname)
        {
            //RadioButton登録
            string[] dir = new string[taskname.Length];
            for (int i = 0; i < taskname.Length; i++)
            {
                // All module paths are gathered first because the radio group's SetupComponent
                // takes the whole set at once.
                dir[i] = UIDirectoryName + database.GetGUigis(taskname[i]).modulename;
            }
            obj.SetupComponent(dir);
            //表示位置設定
            for (int i = 0; i < taskname.Length; i++)
            {
                var magic2 = database.GetGUigis(taskname[i]);
                // The toggle list is indexed with the same i as the name array, so it must hold at
                // least as many buttons, in the same order as the names passed in.
                obj.ToggleButtonList[i].gameObject.SetActive(magic2.visible);
                obj.ToggleButtonList[i].SetPosition(magic2.disp_x, magic2.disp_y);
            }
            return obj;
        }
        /// <summary>
        /// SliderControllerの設定
        /// </summary>
        /// <param name="obj">SliderController</param>
        /// <param name="UIDirectoryName">UIのディレクトリ名(UIDirectoryName ＋ モジュール名)</param>
        /// <param name="basename">テーブル名</param>
        public void UISetupFromDB(SliderController obj, string UIDirectoryName, string basename, TextMeshProUGUI percent = null, TextMeshProUGUI percentText = null)
        {
            var folder = UIDirectoryName;
            // The bar sprite path comes from the record named basename + "_nob"; back and handle
            // stay empty strings when passed to SetAllSprite.
            var bar = folder+ database.GetGUigis(basename + "_nob").modulename;
            var back = "";
            var uptaskname = basename;
            var up = "";
            var down = "";
            var handle = "";
            //UpDownButton有無判定
            var magic = database.GetGUigis(uptaskname + "_up");
            // The "_up" record is optional. When it exists, a matching "_down" record is read as
            // well, and both button sprites and positions are set up.
            if (magic != null)
            {
                obj.SetupUpDownButtonActive(magic.visible);
                up = folder + database.GetGUigis(uptaskname + "_up").modulename;
                down = folder + database.GetGUigis(uptaskname + "_down").modulename;
            }
            //ハンドルボタン設定
            obj.SetupComponent(UIDirectoryName + database.GetGUigis(basename + "_nob").modulename+"_off");
            // Sprite設定
            obj.SetAllSprite(back, handle, bar, up, down);
            //--------------------------------------------------------------
            if (magic != null)
            {
                //アップダウンボタン設定
                obj.GetUpButton().SetupComponent(up);
                obj.GetDownButton().SetupComponent(down);
                //位置設定
                Vector3 vec = obj.GetComponent<RectTransform>().anchoredPosition3D;
                // The stored button coordinates are absolute, so the slider's own anchored
                // position is subtracted to make them relative to the slider: stored x 300 with
                // the slider at x 200 gives 100.
                obj.GetUpButton().SetPosition(database.GetGUigis(uptaskname + "_up").disp_x - vec.x, -1 * vec.y + database.GetGUigis(uptaskname + "_up").disp_y);
                obj.GetDownButton().SetPosition(database.GetGUigis(uptaskname + "_down").disp_x - vec.x, -1 * vec.y + database.GetGUigis(uptaskname + "_down").disp_y);
            }
            // -----------------------------
            //パーセント表示テキスト
            if(percentText != null)
            {
                //パーセント表示用の区間パーセント設定
                int idx = basename.IndexOf("_");
                // The area name is built by inserting "_area" before the first underscore, e.g.
                // "vol_bgm" becomes "vol_area_bgm", which leads to records "vol_area_bgm_percent"
                // and "vol_area_bgm_percent_text". basename must contain an underscore, or IndexOf
                // returns -1 and Insert throws.
                string interval = basename.Insert(idx, "_area");
                // Only percentText is null-checked, yet percent is styled as well, so both labels
                // have to be passed together.
                UISetupFromDB(percent, interval + "_percent");
                UISetupFromDB(percentText, interval + "_percent_text");
            }
        }
        /// <summary>
        /// MultiToggleButtonControllerの設定
        /// </summary>
        /// <param name="obj">MultiToggleButtonController</param>
        /// <param name="UIDirectoryName">UIのディレクトリ名(UIDirectoryName ＋ モジュール名)</param>
        /// <param name="taskname">テーブル名</param>
        /// <returns>MultiToggleButtonController</returns>
        public MultiToggleButtonController UISetupFromDB(MultiToggleButtonController obj, string UIDirectoryName, string[] taskname)
        {
            //MultiToggleButton登録
            string[] dir = new string[taskname.Length];
            for (int i = 0; i < taskname.Length; i++)
            {
                // As with the radio group, all paths are collected before the one SetupComponent
                // call that builds the buttons.
                dir[i] = UIDirectoryName + database.GetGUigis(taskname[i]).modulename;
            }
            obj.SetupComponent(dir);
            //表示位置設定
            for (int i = 0; i < taskname.Length; i++)
            {
                var magic2 = database.GetGUigis(taskname[i]);
                obj.MultiToggleButtons[i].SetPosition(magic2.disp_x, magic2.disp_y);
                // This sets the whole controller's active state on each pass, so the last name's
                // visible flag is the one that remains.
                obj.gameObject.SetActive(magic2.visible);
            }
            return obj;
        }
        /// <summary>
        /// ヘルプテキスト外部キー設定(ButtonController)
        /// </summary>
        /// <param name="helpWindowText">HelpWindowText</param>
        /// <param name="btnObj">ButtonController</param>
        /// <param name="taskName">DATA LIST名</param>
        /// <returns>ヘルプテキスト</returns>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, ButtonController btnObj, string taskName)
        {
            // An empty name still registers an empty help text with the window.
            var text = string.Empty;
            if (taskName != string.Empty)
            {
                text = database.GetGUigis(taskName).help_text;
            }
            helpWindowText.SetEnterShowText(text, btnObj);
            return text;
        }
        /// <summary>
        /// ヘルプテキスト外部キー設定(ToggleButtonController)
        /// </summary>
        /// <param name="helpWindowText">HelpWindowText</param>
        /// <param name="btnObj">ToggleButtonController</param>
        /// <param name="taskName">DATA LIST名</param>
        /// <returns>ヘルプテキスト</returns>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, ToggleButtonController btnObj, string taskName)
        {
            var text = string.Empty;
            if (taskName != string.Empty)
            {
                text = database.GetGUigis(taskName).help_text;
            }
            helpWindowText.SetEnterShowText(text, btnObj);
            return text;
        }
        /// <summary>
        /// ヘルプテキスト外部キー設定(RadioButtonController)
        /// </summary>
        /// <param name="helpWindowText">HelpWindowText</param>
        /// <param name="btnObj">RadioButtonController</param>
        /// <param name="taskName">DATA LIST名</param>
        /// <returns>ヘルプテキスト</returns>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, RadioButtonController btnObj, string taskName)
        {
            var text = string.Empty;
            if (taskName != string.Empty)
            {
                text = database.GetGUigis(taskName).help_text;
            }
            // Every toggle in the group is registered with the same help text, taken from the
            // single record.
            foreach(var item in btnObj.ToggleButtonList)
            {
                helpWindowText.SetEnterShowText(text, item);
            }
            return text;
        }
        /// <summary>
        /// ヘルプテキスト外部キー設定(SliderController)
        /// </summary>
        /// <param name="helpWindowText">HelpWindowText</param>
        /// <param name="obj">SliderController</param>
        /// <param name="taskName">DATA LIST名</param>
        /// <returns>ヘルプテキスト</returns>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, SliderController obj, string taskName)
        {
            var text = string.Empty;
            if (taskName != string.Empty)
            {
                text = database.GetGUigis(taskName).help_text;
            }
            helpWindowText.SetEnterShowText(text, obj);
            return text;
        }


        /// <summary>
        /// Static, yet assigned only by the constructor, so it stays null until Instance has been
        /// read once.
        /// </summary>
        static DataBaseHolder_GuildMaster database = null;           
        
    }
}
