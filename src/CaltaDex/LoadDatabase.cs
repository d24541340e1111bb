/*
 * Turns the gamedata tables into typed row lists, arrays and name-keyed dictionaries. Setup reads
 * each table in turn through CreateDBFolder, which replaces the shared dataTable, and the matching
 * Get...DB method converts its rows before the next table is read. Once the lists are built, the
 * font and dialog lists are indexed by taskname and name for the keyed getters, and GetVisualCount
 * filters the gallery array. Every getter relies on Setup having run first; before that, the
 * lists, dictionaries and arrays are null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Loads the CaltaDex tables (layout, fonts, dialog messages, BGM, system sounds) from the
    /// gamedata folder when Setup runs. A component of TestMain, like LoadDataBase_GuildMaster.
    /// </summary>
    public class LoadDatabase : LoadDBBase
    {
        /// <summary>
        /// Subfolder of StreamingAssets that holds the tables; each table name becomes
        /// &lt;folder&gt;/&lt;name&gt;.tsv, e.g. gamedata/uigis.tsv.
        /// </summary>
        private string foldername = "gamedata";

        /// <summary>
        /// Row lists kept in table order. Only uigis and systemSe have getters; the font and dialog
        /// lists feed the dictionaries below.
        /// </summary>
        private List<UiDataSourse> uigis;
        private List<FontSetting> fontSetting;
        private List<Dialog_msg> dialogMsg;
        private List<System_SE> systemSe;

        /// <summary>
        /// Lookups built in Setup from the lists, so a key must be unique within its table.
        /// </summary>
        private Dictionary<string, FontSetting> fontSettingDic;
        private Dictionary<string, Dialog_msg> dialogMsgDic;

        /// <summary>Every BGM row in table order.</summary>
        public BgmMode[] LoadBgmMode;

        /// <summary>Every gallery row (visual CGs and event scenes) in table order.</summary>
        public GalleryData[] LoadGallery;

        /// <summary>
        /// Reads every table. Keyed getters are usable afterwards.
        /// </summary>
        public void Setup()
        {
            // Each call reads its table into the shared dataTable and converts it at once, so the
            // next call can overwrite it safely. A missing file or a bad cell throws here and
            // leaves the later fields unset.
            uigis = GetUigisDB(foldername, "uigis");
            fontSetting = GetFontSettingDB(foldername, "fontsetting");
            dialogMsg = GetDialogMsgDB(foldername, "dialog_msg");
            LoadBgmMode = GetBgmModeDB(foldername, "bgm").ToArray();
            systemSe = GetSystemSeDB(foldername, "system_se");
            LoadGallery = GetGalleryDB(foldername, "gallery").ToArray();

            // Built only after every list is loaded. ToDictionary throws on a duplicate taskname
            // or name, or on a null key.
            fontSettingDic = fontSetting.ToDictionary(param => param.taskname);
            dialogMsgDic = dialogMsg.ToDictionary(param => param.name);

            DeleteFile(foldername);
        }

        public List<UiDataSourse> GetUigis()
        {
            return uigis;
        }

        public List<System_SE> GetSystemSe()
        {
            return systemSe;
        }

        /// <summary>
        /// The dialog message for a key, or null when the table has none.
        /// </summary>
        public Dialog_msg GetDialogMsg(string name)
        {
            // ContainsKey is checked first so that an unknown key yields null instead of the
            // KeyNotFoundException the indexer would throw; a null name still throws.
            Dialog_msg msg = null;
            if (dialogMsgDic.ContainsKey(name))
            {
                msg = dialogMsgDic[name];
            }
            return msg;
        }

        /// <summary>
        /// The font setting of a text part, or null when the table has none.
        /// </summary>
        public FontSetting GetFontSetting(string taskname)
        {
            FontSetting setting = null;
            if (fontSettingDic.ContainsKey(taskname))
            {
                setting = fontSettingDic[taskname];
            }
            return setting;
        }

        /// <summary>
        /// The number of visual gallery entries (CGs) the player has seen, after
        /// SetGalleryVisualReading.SetReadingFlag.
        /// </summary>
        public int GetVisualCount()
        {
            // Example: four gallery rows, three of kind Visual with two of those flagged, give 2;
            // rows of any other kind never count.
            return LoadGallery.Count(g => g.kind == GalleryData.Visual && g.galleryReadingFlag);
        }

        public List<UiDataSourse> GetUigisDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            List<UiDataSourse> _db = new List<UiDataSourse>();
            foreach (DataRow _dr in dataTable.Rows)
            {
                // The casts unbox, so the header types must match. visible and enabled are int
                // columns turned into bool by ConversionBool, and the positions are double columns
                // narrowed to float. A column declared float or bool there would make its cast
                // throw InvalidCastException.
                UiDataSourse _wk = new UiDataSourse(
                    (int)_dr["id"],
                    (string)_dr["page"],
                    (string)_dr["modulename"],
                    (string)_dr["taskname"],
                    ConversionBool((int)_dr["visible"]),
                    ConversionBool((int)_dr["enabled"]),
                    (float)(double)_dr["initial_x"],
                    (float)(double)_dr["initial_y"],
                    (float)(double)_dr["disp_x"],
                    (float)(double)_dr["disp_y"],
                    (string)_dr["snd_click"],
                    (string)_dr["snd_cursor"],
                    (int)_dr["areawidth"],
                    (int)_dr["areaheight"],
                    (int)_dr["max_value"],
                    (int)_dr["min_value"],
                    (string)_dr["help_text"]);
                _db.Add(_wk);
            }
            return _db;
        }

        public List<FontSetting> GetFontSettingDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            List<FontSetting> _db = new List<FontSetting>();
            foreach (DataRow _dr in dataTable.Rows)
            {
                FontSetting _wk = new FontSetting(
                    (int)_dr["id"],
                    (string)_dr["taskname"],
                    (string)_dr["fontaset"],
                    (string)_dr["materialpreset"],
                    (string)_dr["fontcolor"],
                    (string)_dr["fontcolor_off"],
                    (string)_dr["fontcolor_over"],
                    (string)_dr["fontcolor_on"],
                    (int)_dr["fontsize"],
                    (float)(double)_dr["space_char"],
                    (float)(double)_dr["space_par"],
                    (string)_dr["alignment_side"],
                    (string)_dr["alignment_length"]);
                _db.Add(_wk);
            }
            return _db;
        }

        public List<Dialog_msg> GetDialogMsgDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            List<Dialog_msg> _db = new List<Dialog_msg>();
            foreach (DataRow _dr in dataTable.Rows)
            {
                _db.Add(new Dialog_msg((int)_dr["id"], (string)_dr["name"], (string)_dr["message"]));
            }
            return _db;
        }

        public List<BgmMode> GetBgmModeDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            List<BgmMode> _db = new List<BgmMode>();
            foreach (DataRow _dr in dataTable.Rows)
            {
                // halfway_loop and gallery are int columns mapped to bool, where any non-zero
                // value is true; e.g. 2 becomes true.
                BgmMode _wk = new BgmMode(
                    (int)_dr["id"],
                    (string)_dr["name"],
                    (string)_dr["filename"],
                    (string)_dr["title"],
                    (int)_dr["volume"],
                    ConversionBool((int)_dr["halfway_loop"]),
                    (int)_dr["loop_position"],
                    (int)_dr["title_call"],
                    ConversionBool((int)_dr["gallery"]));
                _db.Add(_wk);
            }
            return _db;
        }

        public List<GalleryData> GetGalleryDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            List<GalleryData> _db = new List<GalleryData>();
            foreach (DataRow _dr in dataTable.Rows)
            {
                _db.Add(new GalleryData(
                    (int)_dr["id"],
                    (string)_dr["kind"],
                    (int)_dr["page"],
                    (string)_dr["name"],
                    (string)_dr["script"],
                    (string)_dr["thumbnail"],
                    (string)_dr["title"]));
            }
            return _db;
        }

        public List<System_SE> GetSystemSeDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);

            List<System_SE> _db = new List<System_SE>();
            foreach (DataRow _dr in dataTable.Rows)
            {
                // This table's column is file_name with an underscore, while the bgm table uses
                // filename.
                _db.Add(new System_SE((int)_dr["id"], (string)_dr["name"], (string)_dr["file_name"]));
            }
            return _db;
        }
    }
}
