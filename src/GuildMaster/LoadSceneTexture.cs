/*
 * Picks and loads the UI textures each game screen needs, through a ResourceManager component
 * found by GameObject name. Each screen method gathers paths from fixed name lists, GetGUigis
 * module names, database records and save-state tables. It then takes one of two routes. When
 * CheckGameUigisSpriteBinFile is true, entries are extracted from the gameui.bin module with
 * SetupSpriteData, picked out of spriteDataDic by folder key and passed to BinLoad. Otherwise
 * loose files under StreamingAssets go to Load. Folder keys are removed from spriteDataDic once
 * consumed, so each lookup starts with a fresh SetupSpriteData. Screen methods also call shared
 * groups such as Common, SkillIcon and HoldItemIcon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
using System.Text;

namespace GuildMaster
{
    /// <summary>
    /// シーン毎にテクスチャーをロードする.<br />
    /// マネージャークラスではないので、ほんのちょびっとしか使うことはない.<br />
    /// 画像を個別に使用するのはできれば避けたい.
    /// </summary>
    public class LoadSceneTexture
    {
        /// <summary>
        /// アイコンなどのtexture2Dを置いてあるモジュールファイル
        /// </summary>
        private const String BinFileName = "gameui.bin";

        /// <summary>
        /// バイナリーデータを入れておくもの.pngだと重複する可能性があるのでkeyにはフルパス
        /// </summary>
        private Dictionary<String, byte[]> fileNameDataList = new Dictionary<String, byte[]>();
        /// <summary>
        /// With fileNameDataList, this is a scratch pair used only by the single-sprite
        /// GetGameUiSprite overload. It holds image bytes keyed by path and XML text keyed by file
        /// name. Both are cleared at the start of every call to that overload, so each BinLoad call
        /// it makes carries exactly one sprite.
        /// </summary>
        private Dictionary<String, String> xmlFileNameDataList = new Dictionary<String, String>();

        /// <summary>
        /// アイテムーショップで使われるアイテムのspriteデータをgameuiにまとめて読み込む
        /// </summary>
        /// <param name="path"></param>
        /// <param name="priority"></param>
        private void GetGameUiSprite(String path, Int32 priority)
        {

            // GameObject.Find returns null when no active object has this name, and the
            // GetComponent call on it then throws. So every loader in this class needs the
            // ResourceManager object present in the scene; the lookup is repeated on each call
            // rather than cached.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // This is the folder-wide form. No file name is given, and every entry then stored
            // under path is loaded in the loop below. The per-file callers elsewhere instead pass
            // one file name and pick a single entry.
            resourceManager.SetupSpriteData(BinFileName, path, String.Empty, null);

            // These locals hide the fields of the same names. This overload therefore builds fresh
            // dictionaries and leaves the shared scratch fields alone.
            Dictionary<String, byte[]> fileNameDataList = new Dictionary<String, byte[]>();
            Dictionary<String, String> xmlFileNameDataList = new Dictionary<String, String>();

            // The indexer expects SetupSpriteData to have stored an entry under exactly this
            // string, trailing slash included, e.g. "/gameui/shop/". Callers must pass the same
            // spelling as the bin module uses.
            SpriteData[] spriteDataList = resourceManager.spriteDataDic[path];

            // Entries are sorted by name alone. Any file name containing the letters "xml"
            // anywhere, e.g. "/gameui/quest/skin.xml", is decoded as UTF-8 text into the XML
            // dictionary. Every other entry keeps its raw bytes.
            foreach (SpriteData spriteData in spriteDataList)
            {
                //ファイル名にxml（黒文字付きスキン）が含まれていたらそっちに蹴る
                if (spriteData.fileName.Contains("xml"))
                {
                    //これでString型に変換するっぽ
                    String textData = Encoding.UTF8.GetString(spriteData.fileData);

                    // Dictionary.Add throws ArgumentException if two entries in the folder share a
                    // file name, which would stop this load before BinLoad runs.
                    xmlFileNameDataList.Add(spriteData.fileName, textData);
                }
                else
                {
                    // Image entries here are keyed by the file name as stored. The single-sprite
                    // overload below instead prefixes the StreamingAssets path.
                    fileNameDataList.Add(spriteData.fileName, spriteData.fileData);
                }
            }


            // Images and XML go to BinLoad in one call with the caller's priority. In this class
            // the callers pass either 0 or -10.
            resourceManager.BinLoad(fileNameDataList, xmlFileNameDataList, priority);

            //読み込む必要のなくなったデーターは削除しておく
            resourceManager.spriteDataDic.Remove(path);
        }

        /// <summary>
        /// Single-sprite overload, used after a per-file SetupSpriteData and a List.Find on the
        /// result. Find returns null when no entry has the requested name; a null spriteData makes
        /// this return without loading, so a file absent from the bin is skipped silently.
        /// </summary>
        private void GetGameUiSprite(SpriteData spriteData, Int32 priority)
        {

            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            if (spriteData == null)
            {
                return;
            }

            // Clearing the shared fields first keeps sprites from an earlier call out of this
            // BinLoad.
            fileNameDataList.Clear();
            xmlFileNameDataList.Clear();

            //ファイル名にxml（黒文字付きスキン）が含まれていたらそっちに蹴る
            if (spriteData.fileName.Contains("xml"))
            {
                //これでString型に変換するっぽ
                String textData = Encoding.UTF8.GetString(spriteData.fileData);

                // XML text is keyed by the bare file name.
                xmlFileNameDataList.Add(spriteData.fileName, textData);
            }
            else
            {
                // Image bytes are keyed by the StreamingAssets path joined to the stored file
                // name. For example, an entry "/gameui/icon/sword.png" becomes streamingAssetsPath
                // + "/gameui/icon/sword.png".
                fileNameDataList.Add(Application.streamingAssetsPath + spriteData.fileName, spriteData.fileData);
            }

            // BinLoad receives the same two field instances on every call; the next call clears
            // them again.
            resourceManager.BinLoad(fileNameDataList, xmlFileNameDataList, priority);
        }

        /// <summary>
        /// SideQuestDetailで使うTexture
        /// </summary>
        public void DetailWindowTexture()
        {
            //アイテムのアイコン
            ItemIconTexture();

            // Side-quest detail window graphics, all through gameui.bin with no
            // CheckGameUigisSpriteBinFile test. It loads the item category tabs via
            // ItemIconTexture, one four-state button, eight GetGUigis backgrounds, and then
            // resource, class and skill icons named directly.
            List<String> pngName = new List<String>();
            // This folder string is both the path prefix and the spriteDataDic key for every load
            // below. It has no trailing slash, unlike keys such as "/gameui/icon/" used elsewhere.
            String path = @"/gameui/common";
            
            //都市リストに使うボタン
            pngName.Add("about_btn_reinforce");          //差し替え

            // Each button name is resolved through GetGUigis to a module name, and its four state
            // files _na, _off, _on and _over are loaded one at a time. For example, a module name
            // "btn" gives "/gameui/common/btn_na.png" through "/gameui/common/btn_over.png".
            foreach (String name in pngName)
            {
                String _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);

                _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);

                _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);

                _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);
            }

            // The list is reused. Clear drops the button name so the plain-image loop below sees
            // only the backgrounds.
            pngName.Clear();
            pngName.Add("aboutenemy_info_bg");
            pngName.Add("aboutside_info_bg");
            pngName.Add("aboutquest_info_bg");
            pngName.Add("about_institution_bg");
            pngName.Add("about_item_race_bg");
            pngName.Add("about_resource_slash1");
            pngName.Add("about_level_tip");
            pngName.Add("about_money_icon");

            //詳細に使われる画像
            foreach (String name in pngName)
            {
                // Plain images have a single file: module name plus ".png", with no state suffix.
                String _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";
                LoadBinFile_UseTexture(_path, BinFileName, path);
            }


            //ここから簡易詳細に使われるもの
            pngName.Clear();
            // From here the entries are file names as they stand, not GetGUigis keys. The loop at
            // the end joins them straight onto the folder.
            pngName.Add("icon_resource_wood");
            pngName.Add("icon_resource_stone");
            pngName.Add("icon_resource_quartz");
            pngName.Add("icon_resource_ore");
            pngName.Add("icon_resource_money");
            pngName.Add("icon_resource_cloth");

            //クラスの種類
            pngName.Add("icon_equipclass_fighter");
            pngName.Add("icon_equipclass_mage");
            pngName.Add("icon_equipclass_monk");
            pngName.Add("icon_equipclass_priest");
            pngName.Add("icon_equipclass_ranger");
            pngName.Add("icon_equipclass_samurai");
            pngName.Add("icon_equipclass_servant");
            pngName.Add("icon_equipclass_warrior");

            //スキルの種類
            pngName.Add("icon_skill_enchant_20");
            pngName.Add("icon_skill_attack_20");
            pngName.Add("icon_skill_buff_20");
            pngName.Add("icon_skill_debuff_20");
            pngName.Add("icon_skill_heal_20");
            pngName.Add("icon_skill_magic_20");
            pngName.Add("icon_quest_skill_20");

            foreach (String name in pngName)
            {
                // For example, "icon_resource_wood" becomes
                // "/gameui/common/icon_resource_wood.png".
                String _path = path + @"/" + name + @".png";
                LoadBinFile_UseTexture(_path, BinFileName, path);
            }

        }

        /// <summary>
        /// 共通して使うやつ
        /// </summary>
        public void Common()
        {
            // Shared graphics loaded by most screen methods. Every file goes through
            // LoadBinFile_UseTexture, so this method always takes the gameui.bin route whatever
            // CheckGameUigisSpriteBinFile reports. It makes one SetupSpriteData call per file.
            List<String> pngName = new List<String>();

            String folder_path = @"/gameui/common";

            //ロードとやらに、マウスオンを描画してある
            //どうやらロードすることで実際に描画が行われるらしい
            pngName.Add("bottom_menu_config");          //ボトムメニュー上に表示されるアイコン
            pngName.Add("bottom_menu_sub");             //ボトムメニュー上に表示されるアイコン
            pngName.Add("adv02_btn_zoom_close");        //オート中ズーム時に表示される下部ボタン
            pngName.Add("cmd_btn_back");                //戻るボタン
            pngName.Add("gild_area_member_onmouse");    //masterのマウスオン画像
            pngName.Add("shop_btn_sort_all");           //all表示のマウスオン
            pngName.Add("dispatch_area_pset1_onmouse"); //派遣場のマウスオン
            pngName.Add("dispatch_btn_p1_01");          //派遣画面の+ボタン
            pngName.Add("adv02_btn_nowcombskill_onmouse");  //バトル場面データ切り替えボタンのマウスオン
            pngName.Add("shop_bar_up");                     //ショップ詳細スクロールバーの上下
            pngName.Add("shop_bar_down");
            pngName.Add("shop_bar_nob");                    //ショップ詳細スクロールバーの上下


            // Twelve button names times four suffixes gives forty-eight separate lookups, each
            // resolving the module name through GetGUigis again.
            foreach (String name in pngName)
            {
                String _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                LoadBinFile_UseTexture(_path, BinFileName, folder_path);

                _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                LoadBinFile_UseTexture(_path, BinFileName, folder_path);

                _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                LoadBinFile_UseTexture(_path, BinFileName, folder_path);

                _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                LoadBinFile_UseTexture(_path, BinFileName, folder_path);
            }

            //natuは簡易詳細に使っているからまだ消さないでおく
            pngName.Clear();
            // Bar backgrounds resolved through GetGUigis like the buttons above.
            pngName.Add("employ_bg_bar2");              //merverセットで使う背景画像
            pngName.Add("adv02_bg_bar");                //クエストセットで使う背景画像
            pngName.Add("itemlist_bg_bar");             //アイテムセットで使う背景画像
            pngName.Add("quest_bg_bar");                //サイドクエストスキルセットで使う背景画像
            pngName.Add("dispatch_bg_bar");             //揚陸で使っている背景画像

          
            foreach (String name in pngName)
            {
                String _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(_path, BinFileName, folder_path);
                LoadBinFile_UseTexture(_path + @"_na.png", BinFileName, folder_path);
            }



            pngName.Clear();
            // Single-image backgrounds and notice graphics, one file per name.
            pngName.Add("dungeon_icon_floor");          //フロアにでるマウスオンの名前表示背景
            pngName.Add("cmd_common_bg");               //クエストセット、揚陸他で使う文字表示の背景背景華やかな奴
            pngName.Add("bottom_menu_bg");              //画面下に表示される背景画像＋都市決定画像
            pngName.Add("cmd_common_message");          //アドベンチャー上の左上に表示される通知背景
            pngName.Add("g_common_notice_icon");        //アドベンチャー上の左上に表示される通知背景の吹き出し画像
            
            foreach (String name in pngName)
            {
                String _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(_path, BinFileName, folder_path);
            }

            // The last group is plain file names, not GetGUigis keys, joined directly as
            // folder/name.png.
            pngName.Clear();
            //クエストアイコン置換え用
            pngName.Add("icon_quest_image_20");
            pngName.Add("icon_quest_info_20");
            pngName.Add("icon_quest_place_20");
            pngName.Add("icon_quest_skill_20");

            pngName.Add("icon_item_money_20");      //クエストのお金のアイコン
            pngName.Add("icon_item_weapon_20");     //簡易詳細下にでてくれるゴールドアイコン
            pngName.Add("icon_resource_money30");   //簡易詳細下にでてくれるゴールドアイコン
            pngName.Add("icon_quest_week_20");      //簡易詳細下にでてくれるクエスト週アイコン
            pngName.Add("bg_common_panel20");       //簡易詳細下にでてくれるアイコンのパネル
            pngName.Add("bg_common_panel30");       //クエストにでるアイコンのパネル

            foreach (String name in pngName)
            {
                String _path = folder_path + @"/" + name + @".png";
                LoadBinFile_UseTexture(_path, BinFileName, folder_path);
            }

        }

        /// <summary>
        /// SceneShopで使うTexture
        /// </summary>
        public void Shop()
        {
            // Shop screen. It loads icons for the items currently in s_addShopList, the shop
            // folder by the active route, and then the common, held-item, party-icon and sort
            // groups, which always use gameui.bin.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();


            // One absolute icon path is built per shop entry from the item's iconimage, with no
            // duplicate check. For example, iconimage "potion" gives streamingAssetsPath +
            // "/gameui/icon/potion.png".
            List<String> fileList = new List<String>();

            //ショップのデータをちょっと読み込んで、出ている奴だけ画像をちゃんと表示されるようにしよう
            foreach (KeyValuePair<String, ItemList.S_AddShopList> addShopList in ItemListManager.Instance.s_addShopList)
            {
                ItemList.S_AddShopList shopdata = addShopList.Value;

                String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(shopdata.shopItemId).iconimage;


                fileList.Add(Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png");
            }


            // Bin route: the whole "/gameui/shop/" folder at priority -10, then each stock icon.
            // LoadBinFile_UseTexture strips the StreamingAssets prefix back off before the lookup.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                //アドベンチャーで使われる、アイテムのアイコンの読み込み
                GetGameUiSprite(@"/gameui/shop/", -10);


                foreach (String fileName in fileList)
                {
                    LoadBinFile_UseTexture(fileName, BinFileName, "/gameui/icon/");
                }

                resourceManager.spriteDataDic.Remove("/gameui/icon/");

            }
            else
            {
                // Loose-file route, top level only. The patterns "*png" and "*xml" have no dot, so
                // any file whose name ends in those letters matches. Directory.GetFiles throws if
                // the folder is absent.
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/shop/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/shop/", "*xml", SearchOption.TopDirectoryOnly);

                resourceManager.Load(getfileNames, getxmlNames, 0);

                // Icon-only loads in this class all pass an XML list holding one empty string as
                // the second argument.
                resourceManager.Load(fileList.ToArray(), new String[] { String.Empty }, 0);
            }




            //共通ファイル
            Common();
            //保持アイテムファイル
            HoldItemIcon();
            //装備情報ファイル
            EquipCharaIcon();
            //使う道具ファイル
            ItemSortTexture();

            return;
        }

        /// <summary>
        /// SceneQuestで使うTexture
        /// </summary>
        public void Quest()
        {
            // Quest screen: the quest folder by the active route, then SkillIcon(true) and Common.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // Bin route loads the whole quest folder in one BinLoad at priority 0; the fallback
            // lists the same folder's png and xml files for Load.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                //アドベンチャーで使われる、アイテムのアイコンの読み込み
                GetGameUiSprite(@"/gameui/quest/", 0);
            }
            else
            {
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/quest/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/quest/", "*xml", SearchOption.TopDirectoryOnly);

                resourceManager.Load(getfileNames, getxmlNames, 0);
            }


            //スキルのアイコン
            SkillIcon(true);

            //共通冊子
            Common();
        }

        /// <summary>
        /// SceneMapで使うTexture
        /// </summary>
        public void Map()
        {
            // Map screen, with no route check: common race and class icons, a detail background
            // and the back button, then quest marker icons, then battle-folder HUD pieces. It
            // finishes with DungeonSkillIcon and DungeonMapTexture.
            List<String> nameList = new List<String>();

            ///共通場所は共通でとりく
            nameList.Add("adv02_icon_race");             //クラスアイコン
            nameList.Add("adv02_icon_class");            //クラスアイコン
            nameList.Add("aboutquest_info_bg");          //画像の右のデータ画像を提示するために使う背景
            nameList.Add("minimap_btn_back");           //戻るボタン

            String folder_path = @"/gameui/common";

            foreach (String name in nameList)
            {
                // path starts as "/gameui/common/" with a trailing slash. The plain branch appends
                // the module name directly, while the back-button branch rebuilds from
                // folder_path.
                String path = folder_path + "/";

                // Only the back button has state files here; every other name is a single image.
                if (name != "minimap_btn_back")
                {
                    path = path + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                    LoadBinFile_UseTexture(path, BinFileName, folder_path);

                }
                else
                {
                    path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                    LoadBinFile_UseTexture(path, BinFileName, folder_path);

                    path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                    LoadBinFile_UseTexture(path, BinFileName, folder_path);

                    path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                    LoadBinFile_UseTexture(path, BinFileName, folder_path);

                    path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                    LoadBinFile_UseTexture(path, BinFileName, folder_path);
                }


            }


            nameList.Clear();
            nameList.Add("icon_item_weapon_20");        //クエストに出る武器のアイコン
            nameList.Add("icon_quest_place_20");        //クエストに出るマップのアイコン
            nameList.Add("icon_item_money_20");         //クエストに出るお金のアイコン
            nameList.Add("icon_quest_info_20");         //クエストに出る情報マークのアイコン

            // Plain file names again, joined as folder/name.png without GetGUigis.
            foreach (String name in nameList)
            {
                String path = folder_path + @"/" + name + @".png";
                LoadBinFile_UseTexture(path, BinFileName, folder_path);
            }


            //----------------------------------------------------------------


            nameList.Clear();
            // folder_path becomes the battle folder and serves as the spriteDataDic key. The loop
            // builds its path from the same folder written out literally.
            folder_path = @"/gameui/battle";

            nameList.Add("research_bg_dungeon");        //左上の現在のマップに出まくる背景
            nameList.Add("research_bg_dungeon2");        //左上の現在のマップに出まくる背景その２
            nameList.Add("research_partyset1_hpslash"); //左下のHPゲージ
            nameList.Add("research_partyset1_spslash"); //左下のSPゲージ
            nameList.Add("research02_exp_slash");       //下中央の経験値ゲージ
            nameList.Add("infometion_tab_research02");  //上中央の冊子選択用背景(wマップの事を言っているw)
            nameList.Add("research02_icon_exp");        //下中央の経験値ゲージの左端のアイコン

            foreach (String name in nameList)
            {
                String path = @"/gameui/battle" + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";
                LoadBinFile_UseTexture(path, BinFileName, folder_path);
            }


            nameList.Clear();

            //-----豆知識程度-----

            //ここでダンジョンマップに出るプレイヤーを妄想出来るだけのスキルのアイコンを読み込む
            DungeonSkillIcon();

            // DungeonMapTexture runs after the skill icons. It loads nothing unless the bin check
            // passes.
            DungeonMapTexture();
        }

        /// <summary>
        /// アドベンチャーから飛んで左下のメンバーを押した時のステータス画面
        /// </summary>
        public void DungeonMapDetail()
        {
            // Status window opened from a member on the map. It loads held items first, then the
            // right and left arrow buttons and the level icon from the adventure folder.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            HoldItemIcon();


            List<String> fileList = new List<String>();

            String gi_name = @"research02_btn_right";

            G_Uigis texture_data = DataBaseHolder_GuildMaster.Instance.GetGUigis(gi_name);
            // Full StreamingAssets path without extension, completed by the suffixes below. For
            // example, module "arrow" gives .../gameui/adventure/arrow_off.png. Only _off, _on and
            // _over are listed, with no _na file.
            String _path = Application.streamingAssetsPath + @"/gameui/adventure/" + texture_data.modulename;

            fileList.Add(_path + @"_off.png");
            fileList.Add(_path + @"_on.png");
            fileList.Add(_path + @"_over.png");

            gi_name = @"research02_btn_left";
            texture_data = DataBaseHolder_GuildMaster.Instance.GetGUigis(gi_name);
            _path = Application.streamingAssetsPath + @"/gameui/adventure/" + texture_data.modulename;

            fileList.Add(_path + @"_off.png");
            fileList.Add(_path + @"_on.png");
            fileList.Add(_path + @"_over.png");
            fileList.Add(Application.streamingAssetsPath + @"/gameui/adventure/" + "icon_lv.png");

            // Bin route: LoadBinFile_UseTexture strips the prefix and looks each file up under
            // "/gameui/adventure/". Otherwise the six button files and icon_lv.png go to Load
            // together.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String fileName in fileList)
                {
                    LoadBinFile_UseTexture(fileName, BinFileName, @"/gameui/adventure/");
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/adventure/");
            }
            else
            {

                resourceManager.Load(fileList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// SceneMapで使うTextureその２
        /// </summary>
        private void DungeonMapTexture()
        {
            // Dungeon map HUD. Everything is inside the bin check, so the loose-file route loads
            // none of these files.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String battleFolderPath = @"/gameui/battle";

            // The dungeon name image comes first, named by the selected dungeon's shownameimage.
            // For example, "cave" gives "/gameui/battle/cave.png".
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                //超重要箇所！！必ずHPゲージと経験値ゲージは抜けないように読み込もう
                LoadBinFile_UseTexture(battleFolderPath + @"/" + DungeonManager.Instance.d_selectDungeon.shownameimage + @".png", BinFileName, battleFolderPath);


                // Four-state buttons: the exploration controls, four direction buttons and the two
                // bottom-menu icons.
                List<String> nameList = new List<String>();

                //マウスオン情報がいるから一応読み込んでおこう
                nameList.Add("research_btn_backpack");           //ボトムメニュー上に表示されるアイコン
                nameList.Add("research_btn_exit");               //ボトムメニュー上に表示されるアイコン
                nameList.Add("research_btn_map");                //アドベンチャー上の左上に表示される通知背景
                nameList.Add("research_btn_partyset1");          //アドベンチャー上の左上に表示される通知背景の吹き出し画像

                nameList.Add("research_btn_north");
                nameList.Add("research_btn_south");
                nameList.Add("research_btn_east");
                nameList.Add("research_btn_west");
                nameList.Add("bottom_menu_config");       //ボトムメニュー上に表示されるアイコン
                nameList.Add("bottom_menu_sub");          //ボトムメニュー上に表示されるアイコン

                // battleFolderPath is reassigned inside the loop and not reset within it. Once a
                // bottom_menu name is reached, every later name also loads from "/gameui/common".
                // Both bottom_menu names are last, so only they use common; a name appended after
                // them would inherit that folder too.
                foreach (String name in nameList)
                {
                    //ボトムメニュー用
                    if (name == "bottom_menu_sub" || name == "bottom_menu_config")
                    {
                        battleFolderPath = @"/gameui/common";
                    }

                    String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }




                // Reset to the battle folder before the second list, whose race and class icons at
                // the end use the same sticky switch.
                battleFolderPath = @"/gameui/battle";

                nameList.Clear();
                nameList.Add("research_quest_order_bg");     //進行中のクエストの現在地や目標状態を表示する画像
                nameList.Add("research_quest_top_bg");       //移動先を見た時に出る上記のクエスト画像と同じ用な画像
                nameList.Add("research_quest_foot_bg");      //移動先を見た時に出る上記のクエスト画像と同じ用な画像
                nameList.Add("research_area_quest_icon");    //移動先を見た時に出る上記のクエスト画像と同じ用な画像

                nameList.Add("research_bg_turndate");        //ターンと時間のバー画像
                nameList.Add("research_area_date");          //↑の右端にある○Ｘ日目if成功とクエストスキル

                nameList.Add("research02_icon_sp");          //裏の英語ゲージに行くまでのアイコン
                nameList.Add("research02_icon_hp");          //表の英語ゲージに行くまでのアイコン

                nameList.Add("research_bg_partyset1_advskill");   //SP消費状態
                nameList.Add("research02_icon_class");        //裏の英語ゲージに行くまでのアイコン
                nameList.Add("research02_icon_race");        //裏の英語ゲージに行くまでのアイコン

                foreach (String name in nameList)
                {
                    // As above, the switch persists for the rest of the loop. With these two names
                    // last in the list, only they resolve under "/gameui/common".
                    if ("research02_icon_race" == name || "research02_icon_class" == name)
                    {
                        battleFolderPath = @"/gameui/common";
                    }

                    // Single-image names, resolved through GetGUigis and loaded with the current
                    // folder as both prefix and key.
                    String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }



            }
        }

        /// <summary>
        /// DungeonMapDetail
        /// </summary>
        public void DungeonMapCharaDetail()
        {
            // Character detail window opened from the map: fourteen battle-folder stat icons and
            // backgrounds, then three four-state buttons from the common folder.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();


            String battleFolderPath = @"/gameui/battle";


            List<String> nameList = new List<String>();

            nameList.Add("research02_icon_dark");              //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_res");               //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_water");             //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_fire");              //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_spd");               //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_thunder");           //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_mrs");               //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_def");               //簡易詳細に存在できるアイコン

            nameList.Add("research02_detail_bg");              //簡易詳細の背景
            nameList.Add("research02_equipment_bg");           //簡易詳細の装備ー防御背景
            nameList.Add("research02_equip_weapon_bg");        //簡易詳細の装備ー攻撃背景

            nameList.Add("research02_icon_prs");               //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_atk");               //簡易詳細に存在できるアイコン
            nameList.Add("research02_icon_light");             //簡易詳細に存在できるアイコン
            

            // Bin route: each stat image is a single file resolved through GetGUigis.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String name in nameList)
                {
                    String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }

                nameList.Clear();

                nameList.Add("shop_item_image_onmouse");    //損害天力左名を表示させている背景
                nameList.Add("research02_btn_nowcombskill_onmouse");    //マウスオン用画像

                nameList.Add("cmd_btn_back");                //戻るボタン
                // The folder changes before the button loop; it serves as both the path prefix and
                // the spriteDataDic key.
                battleFolderPath = @"/gameui/common";

                foreach (String name in nameList)
                {
                    String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }
            }
            else
            {
                // Loose-file route loads only the fourteen battle images, one single-path Load at
                // priority 0 each. The three button names are added only inside the bin branch, so
                // they are not in the list here.
                foreach (String name in nameList)
                {
                    resourceManager.Load(Application.streamingAssetsPath + battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png", 0);
                }
            }

        }



        /// <summary>
        /// SceneBattleで使うTextureのフォルダー情報
        /// </summary>
        private void BattleFoleder()
        {
            // Battle screen graphics. The bin route loads twenty HUD images, the stage background
            // with six status icons, and five four-state buttons. Otherwise it loads every
            // top-level png and xml in the battle folder.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                String battleFolderPath = @"/gameui/battle";

                List<String> nameList = new List<String>();

                nameList.Add("battle_bg_turndate");            //ターンの値とか書かれている背景画像のファイル
                nameList.Add("battle_bg_memberdamage1");                   //1人目のパーティーを表す番号付き冊子
                nameList.Add("battle_bg_dungeon");             //敵の位置を表示する画像１
                nameList.Add("battle_bg_dungeon2");            //敵の位置を表示する画像2
                nameList.Add("battle_bg_enemy1_name");         //敵の名前表示のバー
                nameList.Add("battle_area_hpgage1");           //敵のHPの値をreserchCharacterHpと重ねて表示するためのゲージ枠
                nameList.Add("battle_icon_party1_number");            //パーティー位置番号
                nameList.Add("battle_area_date");              //日数
                nameList.Add("battle_area_spgage1");           //MPバーの周りにある予備ゲージ
                nameList.Add("battle_partyset1_hpslash");      //HPバーの周りにある予備ゲージ
                nameList.Add("battle_partyset1_spslash");      //MPバーの周りにある予備ゲージ
                nameList.Add("battle_icon_lowsp");             //バトル状態のSPHPゲージの左端にある小さいアイコン
                nameList.Add("battle_bg_hpgage1");             //バトルHPゲージベースのバー
                nameList.Add("battle_bg_spgage1");             //バトルSPゲージベースのバー
                nameList.Add("battle_icon_partyset1_sp");      //バトルSPゲージベースのバーを示すアイコン
                nameList.Add("battle_icon_partyset1_hp");      //バトルHPゲージベースのバーを示すアイコン
                nameList.Add("battle_area_enemy1_target");     //どのキャラクターに攻撃を仕掛けるか見るターゲットマーカー
                nameList.Add("battle_area_party1_target");     //味方のどのキャラクターにサポートをするか見るターゲットマーカー
                nameList.Add("battle_area_enemy1_hpgage");     //敵のHPの値をreserchCharacterHpと重ねて表示するためのゲージ枠
                nameList.Add("battle_area_notice_bg");         //戦場にアイテムを使ったときに出る画像など＋ターン表示画像

                foreach (String name in nameList)
                {
                    String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }

                // The stage background comes from d_battleSetting.battlebackground. Like the
                // status icons after it, it is a file name joined as folder/name.png, not a
                // GetGUigis key.
                nameList.Clear();

                //このいかシーンが呼ばれた時にクエストデータが入っているはずのリストを持ってくる 
                nameList.Add(BattleSettingManager.Instance.d_battleSetting.battlebackground);    //バトル背景

                //状態異常アイコン置き換え
                nameList.Add("icon_status_paralysis");//まひ状態
                nameList.Add("icon_status_poison");   //どく状態
                nameList.Add("icon_status_sleep");    //眠り状態
                nameList.Add("icon_status_down");     //弱体化状態
                nameList.Add("icon_status_stone");    //石化状態
                nameList.Add("icon_status_up");       //強化状態

                foreach (String name in nameList)
                {
                    String path = battleFolderPath + @"/" + name + @".png";
                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }




                nameList.Clear();

                nameList.Add("battle_btn_command");              //コマンドボタン
                nameList.Add("battle_btn_edger");                //スキップボタン
                nameList.Add("battle_btn_escape");               //逃げるボタン
                nameList.Add("battle_btn_partyset1");            //パーティボタン
                nameList.Add("adv02_btn_nowcombskill_onmouse");  //バトル場面データ切り替えボタンのマウスオン

                // The switch to "/gameui/common" persists for the rest of the loop.
                // adv02_btn_nowcombskill_onmouse is last, so only it loads from common.
                foreach (String name in nameList)
                {
                    //ボトムメニューと同じ
                    if ("adv02_btn_nowcombskill_onmouse" == name)
                    {
                        battleFolderPath = @"/gameui/common";
                    }

                    String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                    path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                    LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
                }
            }
            else
            {
                // Loose-file route: every top-level file in the battle folder ending in png or
                // xml.
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/battle/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/battle/", "*xml", SearchOption.TopDirectoryOnly);


                //スキン変化に対応するためにd１～d１０を消しておく
                for (Int32 i = 0; i < 11; i++)
                {
                    if (i < 10)
                    {
                        getfileNames.ToList().Remove(Application.streamingAssetsPath + @"/gameui/battle/btl_bg_d0" + (i + 1) + @"_room");
                    }
                    else
                    {
                        getfileNames.ToList().Remove(Application.streamingAssetsPath + @"/gameui/battle/btl_bg_d" + (i + 1) + @"_room");
                    }
                }

                resourceManager.Load(getfileNames, getxmlNames, 0);
            }
        }

        /// <summary>
        /// 装備しているキャラのアイコンを表示するための絵
        /// </summary>
        private void EquipCharaDetailItemIcon()
        {
            // Icons for items equipped by the battle party, loaded by the active route.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            List<Int32> itemList = new List<Int32>();

            List<PartySetting.S_BattleParty> party = PartySettingManager.Instance.s_battleParty;

            //装備情報から装備名を取り出す
            foreach (PartySetting.S_BattleParty status in party)
            {
                // Equipment is keyed by member id followed by party character id as plain text.
                // For example, memberId 1 and partyCharaId 23 give "123". Party entries with no
                // such key are skipped.
                String _keys = status.memberId.ToString() + status.partyCharaId.ToString();

                if (!CharaStatusManager.Instance.s_equipItem.ContainsKey(_keys))
                {
                    continue;
                }
                //装備情報からfilePathを取り出す
                CharaStatus.S_EquipItem equipData = CharaStatusManager.Instance.s_equipItem[_keys];

                // An item id of 0 or below marks an empty slot. For example, weapon 105 with armor
                // 0 adds only 105.
                if (equipData.equipWeaponItem > 0)
                {
                    //keyを出す
                    itemList.Add(equipData.equipWeaponItem);
                }
                if (equipData.equipArmorItem > 0)
                {
                    //keyを出す
                    itemList.Add(equipData.equipArmorItem);
                }

                if (equipData.equipAccessory1Item > 0)
                {
                    //keyを出す
                    itemList.Add(equipData.equipAccessory1Item);
                }

                if (equipData.equipAccessory2Item > 0)
                {
                    //keyを出す
                    itemList.Add(equipData.equipAccessory2Item);
                }
            }


            List<String> fileNameList = new List<String>();


            //ロード用データを作る
            foreach (Int32 itemKey in itemList)
            {
                Item getItem = DataBaseHolder_GuildMaster.Instance.GetItem(itemKey);

                // The icon is skipped when an existing path already contains its name.
                String result = fileNameList.Find(x => x.Contains(getItem.iconimage));

                //もしなかったら
                if (result == null)
                {
                    String fileName = Application.streamingAssetsPath + @"/gameui/icon/" + getItem.iconimage + @".png";
                    fileNameList.Add(fileName);
                }
            }


            // Bin route: each path is reduced to its StreamingAssets-relative form, e.g.
            // "/gameui/icon/sword.png". It is then looked up under "/gameui/icon/" and loaded at
            // priority -10.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in fileNameList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }


                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    // The indexer needs SetupSpriteData to have stored "/gameui/icon/". Unlike
                    // LoadBinFile_UseTexture, there is no ContainsKey test first.
                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    // Find returns null when no entry has exactly this name; GetGameUiSprite then
                    // returns without loading.
                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }
                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");
            }
            else
            {
                List<String> loadList = new List<String>();

                //ロードする前に余計なパスをけしました
                foreach (String picData in fileNameList)
                {
                    // Turns a full path into the name FindSprite checks. For example,
                    // streamingAssetsPath + "/gameui/icon/sword.png" becomes "icon/sword". Only
                    // icons FindSprite does not report are passed to Load.
                    String _picData = picData.Replace(@".png", String.Empty);
                    _picData = _picData.Replace(Application.streamingAssetsPath + @"/gameui/", String.Empty);

                    if (!resourceManager.FindSprite(_picData))
                    {
                        loadList.Add(picData);
                    }
                }


                resourceManager.Load(loadList.ToArray(), new String[] { String.Empty }, 0);
            }
        }


        /// <summary>
        /// SceneSideQuestで使うTexture
        /// </summary>
        public void SideQuest()
        {
            // Side-quest screen: small icons of the skills required by active side quests, the
            // quest folder, and Common on both routes.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String path = Application.streamingAssetsPath + @"/gameui/icon/";

            List<String> loadList = new List<String>();

            //----SKILL
            foreach (KeyValuePair<Int32, QuestSaveData.S_SideQuestSet> sideQuestSet in QuestManager.Instance.s_sideQuestSet)
            {
                // Each entry in s_sideQuestSet contributes up to three required-skill small icons.
                // A null quest or skill record skips that part, and equal paths are kept once.
                SideQuest sideQuestdata = DataBaseHolder_GuildMaster.Instance.GetSideQuest(sideQuestSet.Value.sideQuestId);

                if (sideQuestdata != null)
                {
                    AdvSkill advSkill1 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(sideQuestdata.require_skill1);
                    if (advSkill1 != null)
                    {
                        String pngName = path + advSkill1.icon_image_small + @".png";

                        String result = loadList.Find(x => x == pngName);

                        if (result == null)
                        {
                            loadList.Add(pngName);
                        }
                    }
                    AdvSkill advSkill2 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(sideQuestdata.require_skill2);
                    if (advSkill2 != null)
                    {
                        String pngName = path + advSkill2.icon_image_small + @".png";

                        String result = loadList.Find(x => x == pngName);

                        if (result == null)
                        {
                            loadList.Add(pngName);
                        }
                    }
                    AdvSkill advSkill3 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(sideQuestdata.require_skill3);
                    if (advSkill3 != null)
                    {
                        String pngName = path + advSkill3.icon_image_small + @".png";

                        String result = loadList.Find(x => x == pngName);

                        if (result == null)
                        {
                            loadList.Add(pngName);
                        }
                    }
                }
            }

            // Bin route: the quest folder at priority 0, then each skill icon at -10 via a
            // per-file SetupSpriteData and Find, then Common.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                GetGameUiSprite(@"/gameui/quest/", 0);

                //ロードする前に余計なパスをけしました
                foreach (String picData in loadList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }


                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }
                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");


                //共通
                Common();
            }
            else
            {
                // Loose-file route: the quest folder's png and xml files, then the absolute skill
                // icon paths with an empty-string XML list.
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/quest/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/quest/", "*xml", SearchOption.TopDirectoryOnly);


                resourceManager.Load(getfileNames, getxmlNames, 0);

                //ロードする前に余計なパスをけしました
                resourceManager.Load(loadList.ToArray(), new String[] { String.Empty }, 0);

                //共通
                Common();
            }
        }

        /// <summary>
        /// advキャラデーターで使われるアイコンを整理して、必要な人数だけ取得する
        /// </summary>
        public void AdvChara()
        {
            // Adventure character screen. The equipment icon list built first is loaded by the
            // loose-file route. Both routes then load skill icons and Common; the bin route also
            // loads the adventure folder and member select icons.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            List<String> pictureList = new List<String>();

            #region 装備情報

            //一時的な装備情報データを作る(-１だったらはずくそ)
            foreach (KeyValuePair<String, CharaStatus.S_EquipItem> equipItem in CharaStatusManager.Instance.s_equipItem)
            {
                CharaStatus.S_EquipItem data = equipItem.Value;



                // A nonzero slot field marks the slot as filled, and the icon comes from the
                // matching ...Item id. For example, equipAccessory1 nonzero with
                // equipAccessory1Item 40 adds item 40's icon. There is no duplicate check, so two
                // members with the same weapon add its path twice.
                if (data.equipAccessory1 != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.equipAccessory1Item).iconimage;

                    pictureList.Add(Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png");
                }

                if (data.equipAccessory2 != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.equipAccessory2Item).iconimage;

                    pictureList.Add(Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png");
                }
                if (data.equipArmor != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.equipArmorItem).iconimage;

                    pictureList.Add(Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png");
                }
                if (data.equipWeapon != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.equipWeaponItem).iconimage;

                    pictureList.Add(Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png");
                }
            }

            #endregion

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                // Adventure folder first, as one folder-wide BinLoad at priority 0.
                GetGameUiSprite(@"/gameui/adventure/", 0);

                // For each member the select icon path is built and passed to LoadCharaIcon. That
                // method itself loops over every member in s_memberCharaDic.
                foreach (KeyValuePair<String, CharaStatus.S_MemberChara> memberChara in CharaStatusManager.Instance.s_memberCharaDic)
                {
                    CharaStatus.S_MemberChara memberData = memberChara.Value;

                    Int32 memberCharaId = memberData.memberCharaId;

                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(memberCharaId).icon_chara_select;

                    String filePath = Application.streamingAssetsPath + @"/gameui/chara/" + iconImage + @".png";

                    LoadCharaIcon(filePath);
                }

                resourceManager.spriteDataDic.Remove("/gameui/chara/");


                //スキルのアイコン
                SkillIcon(true);

                //共通
                Common();


            }
            else
            {
                // Loose-file route: the adventure folder's files, then the collected equipment
                // icons.
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/adventure/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/adventure/", "*xml", SearchOption.TopDirectoryOnly);

                resourceManager.Load(getfileNames, getxmlNames, 0);

                resourceManager.Load(pictureList.ToArray(), new String[] { String.Empty }, 0);


                //スキルのアイコン
                SkillIcon(true);

                //共通
                Common();
            }
        }

        /// <summary>
        /// クエストごとに違うスキルのアイコンを表示するためのデータを作る
        /// </summary>
        private void DungeonSkillIcon()
        {
            // Large and small icons of the skills equipped by each member in s_statusControl, plus
            // a three-state button. Everything goes through gameui.bin without a route check.
            String path = @"/gameui/icon";

            //装備状態に一致するスキルを使う
            foreach (KeyValuePair<String, DungeonSaveData.S_StatusControl> battleSkillData in DungeonManager.Instance.s_statusControl)
            {
                DungeonSaveData.S_StatusControl data = battleSkillData.Value;

                Int32 memberNumber = data.memberId;
                Int32 memberCharaID = data.memberCharaId;

                // Same member-id-then-character-id text key as the equipment tables; for example,
                // 2 and 7 give "27". The s_equipAdvSkill and s_equipCombatSkill indexers expect an
                // entry for every member in s_statusControl.
                String _keys = memberNumber.ToString() + memberCharaID.ToString();


                //装備状態を見てTextureをよんでいく
                //アドベンチャースキル
                CharaStatus.S_EquipAdventureSkill equipAdvSkill = CharaStatusManager.Instance.s_equipAdvSkill[_keys];

                PartySetting.S_BattleParty status = PartySettingManager.Instance.s_battleParty.Find(x => x.partyCharaId == memberCharaID);


                String key;

                String iconPath;

                String fileName;

                // A skill id of 0 marks an empty slot. Adventure skills are keyed by id alone,
                // e.g. id 12 gives "12", and both the normal and the small icon are loaded.
                if (equipAdvSkill.adventureSkillId1 != 0)
                {
                    key = equipAdvSkill.adventureSkillId1.ToString();

                    iconPath = SkillListManager.Instance.d_adventureSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_adventureSkillDic[key].iconImageSmall;


                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }


                if (equipAdvSkill.adventureSkillId2 != 0)
                {
                    key = equipAdvSkill.adventureSkillId2.ToString();

                    iconPath = SkillListManager.Instance.d_adventureSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_adventureSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }

                if (equipAdvSkill.adventureSkillId3 != 0)
                {
                    key = equipAdvSkill.adventureSkillId3.ToString();

                    iconPath = SkillListManager.Instance.d_adventureSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_adventureSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }

                if (equipAdvSkill.adventureSkillId4 != 0)
                {
                    key = equipAdvSkill.adventureSkillId4.ToString();

                    iconPath = SkillListManager.Instance.d_adventureSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_adventureSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }


                //戦闘スキル
                CharaStatus.S_EquipCombatSkill battleSkill = CharaStatusManager.Instance.s_equipCombatSkill[_keys];

                // Combat skills are keyed by id followed by level, e.g. id 15 at level 3 gives
                // "153". The d_combatSkillDic indexer needs that exact key to exist.
                if (battleSkill.combatSkillId1 != 0)
                {
                    key = battleSkill.combatSkillId1.ToString() + battleSkill.combatSkillLevel1.ToString();

                    iconPath = SkillListManager.Instance.d_combatSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_combatSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }


                if (battleSkill.combatSkillId2 != 0)
                {
                    key = battleSkill.combatSkillId2.ToString() + battleSkill.combatSkillLevel2.ToString();

                    iconPath = SkillListManager.Instance.d_combatSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_combatSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }

                if (battleSkill.combatSkillId3 != 0)
                {
                    key = battleSkill.combatSkillId3.ToString() + battleSkill.combatSkillLevel3.ToString();

                    iconPath = SkillListManager.Instance.d_combatSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_combatSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }

                if (battleSkill.combatSkillId4 != 0)
                {
                    key = battleSkill.combatSkillId4.ToString() + battleSkill.combatSkillLevel4.ToString();

                    iconPath = SkillListManager.Instance.d_combatSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_combatSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }

                if (battleSkill.combatSkillId5 != 0)
                {
                    key = battleSkill.combatSkillId5.ToString() + battleSkill.combatSkillLevel5.ToString();

                    iconPath = SkillListManager.Instance.d_combatSkillDic[key].iconImage;

                    //マップ正面のスキルのアイコンをsmall使用に切り替える
                    String iconPathSmall = SkillListManager.Instance.d_combatSkillDic[key].iconImageSmall;

                    fileName = path + @"/" + iconPath + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);

                    fileName = path + @"/" + iconPathSmall + @".png";

                    LoadBinFile_UseTexture(fileName, BinFileName, path);
                }

            }

            //データ切り替えように加工する
            String fileOff = @"research02_btn_nowcombskill_onmouse";

            // Only the _off, _on and _over files of this button are loaded here, not _na.
            String filePath = @"/gameui/common";

            String _path = filePath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(fileOff).modulename + @"_off.png";

            LoadBinFile_UseTexture(_path, BinFileName, filePath);

            _path = filePath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(fileOff).modulename + @"_on.png";

            LoadBinFile_UseTexture(_path, BinFileName, filePath);

            _path = filePath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(fileOff).modulename + @"_over.png";

            LoadBinFile_UseTexture(_path, BinFileName, filePath);




        }

        /// <summary>
        /// 戦闘に使うスキルのアイコン
        /// </summary>
        private void BattleSkillIcon()
        {
            // Large icons of every skill in the battle's t_skillSet, keyed by id then level, e.g.
            // id 4 at level 2 gives "42". All go through gameui.bin without a route check.
            String path = @"/gameui/icon";

            foreach (BattleSetting.T_SkillSetList battleSkillSet in BattleSettingManager.Instance.t_skillSet)
            {
                String key = battleSkillSet.combatSkillId.ToString() + battleSkillSet.combatSkillLevel.ToString();

                String iconPath = SkillListManager.Instance.d_combatSkillDic[key].iconImage;

                String iconPathSmall = SkillListManager.Instance.d_combatSkillDic[key].iconImageSmall;

                String fileName = path + @"/" + iconPath + @".png";

                LoadBinFile_UseTexture(fileName, BinFileName, path);
            }
        }

        /// <summary>
        /// 戦闘スキルのアイコンをロードリストに追加する
        /// </summary>
        public void SkillIcon(Boolean isSmall = true)
        {
            // Icons for the equipped skills of every entry in s_equipCombatSkill and then
            // s_equipAdvSkill. Each pass builds a large and a small list with duplicates filtered
            // out, then loads both by the active route at priority -10.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();


            String path = @"/gameui/icon";


            List<String> large_pictureList = new List<String>();
            List<String> small_pictureList = new List<String>();

            //戦闘スキルは一度に使えるスキルの種類で指定したほうがよさそうだは〜(_/\_)困ったね
            //--------------------------------------
            foreach (KeyValuePair<String, CharaStatus.S_EquipCombatSkill> equipSkillData in CharaStatusManager.Instance.s_equipCombatSkill)
            {
                CharaStatus.S_EquipCombatSkill data = equipSkillData.Value;



                // The slot key is id then level, so an empty slot with id 0 and level 0 gives
                // "00". A slot is collected only when d_combatSkillDic contains its key, so no
                // separate zero test is needed.
                String combatSkillKey1 = data.combatSkillId1.ToString() + data.combatSkillLevel1.ToString();


                if (SkillListManager.Instance.d_combatSkillDic.ContainsKey(combatSkillKey1))
                {

                    String iconImage = SkillListManager.Instance.d_combatSkillDic[combatSkillKey1].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_combatSkillDic[combatSkillKey1].iconImageSmall;

                    String icon = path + @"/" + iconImage + @".png";
                    String icon_small = path + @"/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    // isSmall governs only slots 1, 2, 4 and 5. Slot 3 adds its small icon
                    // whatever the flag.
                    if (isSmall)
                    {
                        result = small_pictureList.Find(x => x == icon_small);
                        if (result == null)
                        {
                            small_pictureList.Add(icon_small);
                        }
                    }
                }


                String combatSkillKey2 = data.combatSkillId2.ToString() + data.combatSkillLevel2.ToString();

                if (SkillListManager.Instance.d_combatSkillDic.ContainsKey(combatSkillKey2))
                {
                    String iconImage = SkillListManager.Instance.d_combatSkillDic[combatSkillKey2].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_combatSkillDic[combatSkillKey2].iconImageSmall;

                    String icon = path + @"/" + iconImage + @".png";
                    String icon_small = path + @"/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    if (isSmall)
                    {
                        result = small_pictureList.Find(x => x == icon_small);
                        if (result == null)
                        {
                            small_pictureList.Add(icon_small);
                        }
                    }
                }

                String combatSkillKey3 = data.combatSkillId3.ToString() + data.combatSkillLevel3.ToString();

                if (SkillListManager.Instance.d_combatSkillDic.ContainsKey(combatSkillKey3))
                {
                    String iconImage = SkillListManager.Instance.d_combatSkillDic[combatSkillKey3].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_combatSkillDic[combatSkillKey3].iconImageSmall;

                    String icon = path + @"/" + iconImage + @".png";
                    String icon_small = path + @"/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    //こっちは絶対使う
                    result = small_pictureList.Find(x => x == icon_small);
                    if (result == null)
                    {
                        small_pictureList.Add(icon_small);
                    }

                }

                String combatSkillKey4 = data.combatSkillId4.ToString() + data.combatSkillLevel4.ToString();

                if (SkillListManager.Instance.d_combatSkillDic.ContainsKey(combatSkillKey4))
                {
                    String iconImage = SkillListManager.Instance.d_combatSkillDic[combatSkillKey4].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_combatSkillDic[combatSkillKey4].iconImageSmall;

                    String icon = path + @"/" + iconImage + @".png";
                    String icon_small = path + @"/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }


                    if (isSmall)
                    {
                        result = small_pictureList.Find(x => x == icon_small);
                        if (result == null)
                        {
                            small_pictureList.Add(icon_small);
                        }
                    }
                }


                String combatSkillKey5 = data.combatSkillId5.ToString() + data.combatSkillLevel5.ToString();

                if (SkillListManager.Instance.d_combatSkillDic.ContainsKey(combatSkillKey5))
                {
                    String iconImage = SkillListManager.Instance.d_combatSkillDic[combatSkillKey5].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_combatSkillDic[combatSkillKey5].iconImageSmall;

                    String icon = path + @"/" + iconImage + @".png";
                    String icon_small = path + @"/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result != null)
                    {
                        continue;
                    }
                    large_pictureList.Add(icon);


                    if (isSmall)
                    {
                        result = small_pictureList.Find(x => x == icon_small);
                        if (result == null)
                        {
                            small_pictureList.Add(icon_small);
                        }
                    }
                }
            }



            // Combat paths here have no StreamingAssets prefix, e.g. "/gameui/icon/fire.png". The
            // bin route uses them as they are, and the loose-file route adds the prefix with
            // Select.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in large_pictureList)
                {
                    LoadBinFile_UseTexture(picData, BinFileName, path);
                }

                foreach ( String picData in small_pictureList)
                {
                    LoadBinFile_UseTexture(picData, BinFileName, path);
                }
            }
            else
            {
                resourceManager.Load(large_pictureList.Select(x => Application.streamingAssetsPath + x).ToArray(), new String[] { String.Empty }, -10);

                resourceManager.Load(small_pictureList.Select(x => Application.streamingAssetsPath + x).ToArray(), new String[] { String.Empty }, -10);
            }




            //--------------------------------------

            large_pictureList = new List<String>();
            // Fresh lists for the adventure pass, so combat paths are not loaded again.
            small_pictureList = new List<String>();

            foreach (KeyValuePair<String, CharaStatus.S_EquipAdventureSkill> equipSkillData in CharaStatusManager.Instance.s_equipAdvSkill)
            {
                CharaStatus.S_EquipAdventureSkill data = equipSkillData.Value;

                // Adventure skills are keyed by id alone, and their small icons are always
                // collected. These paths carry the StreamingAssets prefix.
                String advSkillKey1 = data.adventureSkillId1.ToString();

                if (SkillListManager.Instance.d_adventureSkillDic.ContainsKey(advSkillKey1))
                {
                    String iconImage = SkillListManager.Instance.d_adventureSkillDic[advSkillKey1].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_adventureSkillDic[advSkillKey1].iconImageSmall;

                    String icon = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";
                    String icon_small = Application.streamingAssetsPath + @"/gameui/icon/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    result = small_pictureList.Find(x => x == icon_small);
                    if (result == null)
                    {
                        small_pictureList.Add(icon_small);
                    }


                }

                String advSkillKey2 = data.adventureSkillId2.ToString();

                if (SkillListManager.Instance.d_adventureSkillDic.ContainsKey(advSkillKey2))
                {
                    String iconImage = SkillListManager.Instance.d_adventureSkillDic[advSkillKey2].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_adventureSkillDic[advSkillKey2].iconImageSmall;

                    String icon = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";
                    String icon_small = Application.streamingAssetsPath + @"/gameui/icon/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    result = small_pictureList.Find(x => x == icon_small);
                    if (result == null)
                    {
                        small_pictureList.Add(icon_small);
                    }


                }

                String advSkillKey3 = data.adventureSkillId3.ToString();

                if (SkillListManager.Instance.d_adventureSkillDic.ContainsKey(advSkillKey3))
                {
                    String iconImage = SkillListManager.Instance.d_adventureSkillDic[advSkillKey3].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_adventureSkillDic[advSkillKey3].iconImageSmall;

                    String icon = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";
                    String icon_small = Application.streamingAssetsPath + @"/gameui/icon/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    result = small_pictureList.Find(x => x == icon_small);
                    if (result == null)
                    {
                        small_pictureList.Add(icon_small);
                    }
                }

                String advSkillKey4 = data.adventureSkillId4.ToString();

                if (SkillListManager.Instance.d_adventureSkillDic.ContainsKey(advSkillKey4))
                {
                    String iconImage = SkillListManager.Instance.d_adventureSkillDic[advSkillKey4].iconImage;
                    String iconImageSmall = SkillListManager.Instance.d_adventureSkillDic[advSkillKey4].iconImageSmall;

                    String icon = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";
                    String icon_small = Application.streamingAssetsPath + @"/gameui/icon/" + iconImageSmall + @".png";

                    String result = large_pictureList.Find(x => x == icon);
                    if (result == null)
                    {
                        large_pictureList.Add(icon);
                    }

                    result = small_pictureList.Find(x => x == icon_small);
                    if (result == null)
                    {
                        small_pictureList.Add(icon_small);
                    }
                }
            }


            // Bin route strips the prefix and reads "/gameui/icon/" with a direct indexer, so
            // SetupSpriteData must have stored that key. The folder entry is removed after each of
            // the two lists.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in large_pictureList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }

                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");



                foreach (String picData in small_pictureList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }

                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");
            }
            else
            {
                // Loose-file route loads the two lists as they are, since these paths are already
                // absolute.
                resourceManager.Load(large_pictureList.ToArray(), new String[] { String.Empty }, -10);

                resourceManager.Load(small_pictureList.ToArray(), new String[] { String.Empty }, -10);
            }


        }

        /// <summary>
        /// SceneBattleで使うTextureまとめまして
        /// </summary>
        public void Battle()
        {
            // Folder graphics first, then the large icons of the battle's skill set.
            BattleFoleder();

            BattleSkillIcon();
        }

        /// <summary>
        /// 装備キャラのアイコンを表示に使うgildに出るデータ
        /// </summary>
        public void EquipCharaIcon()
        {
            // Small party icons of every member, taken from each member's ImageGroup record with
            // duplicates filtered out. The bin route loads them under "/gameui/chara/"; otherwise
            // they go to Load at priority 0.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();


            List<String> fileNameList = new List<String>();

            foreach (KeyValuePair<String, CharaStatus.S_MemberChara> memberChara in CharaStatusManager.Instance.s_memberCharaDic)
            {
                CharaStatus.S_MemberChara data = memberChara.Value;

                ImageGroup imageGroupdata = DataBaseHolder_GuildMaster.Instance.GetImageGroupDB(data.memberCharaId);

                String picData = Application.streamingAssetsPath + @"/gameui/chara/" + imageGroupdata.icon_party_small + @".png";

                String result = fileNameList.Find(x => x == picData);

                if (result == null)
                {
                    fileNameList.Add(picData);
                }
            }


            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String pngName in fileNameList)
                {
                    LoadBinFile_UseTexture(pngName, BinFileName, @"/gameui/chara/");
                }
                resourceManager.spriteDataDic.Remove(@"/gameui/chara/");
            }
            else
            {
                resourceManager.Load(fileNameList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// 雇用画面のプレイヤー情報を取得
        /// </summary>
        public void EmploymentSkillIcon()
        {
            // Large icons for up to five combat and four adventure skills of each hireable
            // character, read from d_hireCharaData by hireCharaId. A null skill lookup skips that
            // slot, and paths are not deduplicated.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String path = Application.streamingAssetsPath + @"/gameui/icon/";


            List<String> fileNameList = new List<String>();

            foreach (KeyValuePair<Int32, CharaStatus.S_HireChara> hireChara in CharaStatusManager.Instance.s_hireCharaDic)
            {
                CharaStatus.D_HireCharaData data = CharaStatusManager.Instance.d_hireCharaData[hireChara.Value.hireCharaId];

                //戦闘スキルはファイル名を取る
                CombatSkill combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId1);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId2);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId3);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId4);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId5);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image + @".png");
                }


                //アドベンチャースキルも取る
                AdvSkill advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId1);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image + @".png");
                }

                advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId2);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image + @".png");
                }

                advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId3);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image + @".png");
                }

                advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId4);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image + @".png");
                }
            }

            // Bin route: each path is made relative, looked up under "/gameui/icon/" and loaded at
            // priority -10. The folder key is removed once after the loop.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in fileNameList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }

                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");
            }
            else
            {
                resourceManager.Load(fileNameList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// Same walk as EmploymentSkillIcon, but it collects the icon_image_small names of the same
        /// skills.
        /// </summary>
        public void EmploymentSmallSkillIcon()
        {
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String path = Application.streamingAssetsPath + @"/gameui/icon/";


            List<String> fileNameList = new List<String>();

            foreach (KeyValuePair<Int32, CharaStatus.S_HireChara> hireChara in CharaStatusManager.Instance.s_hireCharaDic)
            {
                CharaStatus.D_HireCharaData data = CharaStatusManager.Instance.d_hireCharaData[hireChara.Value.hireCharaId];

                //戦闘スキルはファイル名を取る
                CombatSkill combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId1);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image_small + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId2);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image_small + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId3);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image_small + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId4);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image_small + @".png");
                }

                combatSkill = DataBaseHolder_GuildMaster.Instance.GetCombatSkill(data.hireCombatSkillId5);
                if (combatSkill != null)
                {
                    fileNameList.Add(path + combatSkill.icon_image_small + @".png");
                }


                //アドベンチャースキルも取る
                AdvSkill advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId1);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image_small + @".png");
                }

                advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId2);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image_small + @".png");
                }

                advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId3);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image_small + @".png");
                }

                advSkill = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(data.hireAdventureSkillId4);
                if (advSkill != null)
                {
                    fileNameList.Add(path + advSkill.icon_image_small + @".png");
                }
            }

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in fileNameList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }


                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");
            }
            else
            {
                resourceManager.Load(fileNameList.ToArray(), new String[] { String.Empty }, 0);
            }
        }


        /// <summary>
        /// The bin route loads both the adventure and the item folders; the loose-file route loads
        /// only the item folder. Then come the race and class icons and the cursor. The shared
        /// groups follow in order: sort tabs, party icons, hire skill icons, held items, equipped
        /// skill icons, Common.
        /// </summary>
        public void AdvCharaDetail()
        {
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                GetGameUiSprite(@"/gameui/adventure/", 0);

                GetGameUiSprite(@"/gameui/item/", 0);
            }
            else
            {
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/item/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/item/", "*xml", SearchOption.TopDirectoryOnly);

                resourceManager.Load(getfileNames, getxmlNames, 0);
            }



            List<String> nameList = new List<String>();

            nameList.Add("adv02_icon_race");             //クラスアイコン
            nameList.Add("adv02_icon_class");            //人種アイコン

            String path = @"/gameui/common";

            foreach (String name in nameList)
            {
                String _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(_path, BinFileName, path);
            }


            //カーソル画像も読み込んでおかないとだめの画像だね
            String _recolPath = path + "/icon_sel_cursor2.png";

            // The cursor is loaded by file name rather than through GetGUigis.
            LoadBinFile_UseTexture(_recolPath, BinFileName, path);



            //ここから下は必要なデータだけ抜き取る
            //左下にでるやつ



            //道具を使用するキャラのVIEW
            ItemSortTexture();


            //このシーンで並んでるプレイヤーのステータス
            EquipCharaIcon();


            //このシーンで並んでるプレイヤーの所持スキル
            EmploymentSkillIcon();


            //手持ちのアイテム
            HoldItemIcon();


            //メンバーのスキルアイコン
            SkillIcon(true);


            Common();
        }

        /// <summary>
        /// SceneItemで使うプレイヤーの手持ちのアイテム
        /// </summary>
        public void HoldItemIcon()
        {
            // One icon per held item, from its database record, with no duplicate check. Two held
            // entries of the same item queue the same path twice.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            List<String> pictureList = new List<String>();

            //工夫が加えられているので持っているアイテムのみを取ってきて使用する
            foreach (KeyValuePair<String, ItemList.S_HoldItem> holdData in ItemListManager.Instance.s_holdItem)
            {
                ItemList.S_HoldItem itemData = holdData.Value;

                String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(itemData.holdItemId).iconimage;

                pictureList.Add(Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png");
            }

            // LoadBinFile_UseTexture removes "/gameui/icon/" after each file, so no separate
            // Remove follows this loop.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String pngName in pictureList)
                {
                    LoadBinFile_UseTexture(pngName, BinFileName, "/gameui/icon/");
                }
            }
            else
            {
                resourceManager.Load(pictureList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// EquipClassで使うTexture
        /// </summary>
        public void HireCharaEquipItemIcon()
        {
            // Item icons for hireable characters' equipment and for held items equipped by
            // members, collected into one list with duplicates filtered out.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();



            List<String> pictureList = new List<String>();

            //雇用判定で表示されるデータ
            foreach (KeyValuePair<Int32, CharaStatus.S_HireChara> memberChara in CharaStatusManager.Instance.s_hireCharaDic)
            {
                CharaStatus.S_HireChara data = memberChara.Value;

                // A slot value of 0 means nothing is equipped; any other value is looked up as an
                // item id.
                if (data.hireEquipWeapon != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.hireEquipWeapon).iconimage;

                    String fileName = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";

                    String result = pictureList.Find(x => x == fileName);

                    if (result == null)
                    {
                        pictureList.Add(fileName);
                    }
                }

                if (data.hireEquipArmor != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.hireEquipArmor).iconimage;

                    String fileName = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";

                    String result = pictureList.Find(x => x == fileName);

                    if (result == null)
                    {
                        pictureList.Add(fileName);
                    }
                }

                if (data.hireEquipAccessory1 != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.hireEquipAccessory1).iconimage;

                    String fileName = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";

                    String result = pictureList.Find(x => x == fileName);

                    if (result == null)
                    {
                        pictureList.Add(fileName);
                    }
                }

                if (data.hireEquipAccessory2 != 0)
                {
                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.hireEquipAccessory2).iconimage;

                    String fileName = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";

                    String result = pictureList.Find(x => x == fileName);

                    if (result == null)
                    {
                        pictureList.Add(fileName);
                    }
                }
            }

            //アイテム詳細装備表示データ
            foreach (KeyValuePair<String, CharaStatus.S_MemberChara> memberChara in CharaStatusManager.Instance.s_memberCharaDic)
            {
                String _keys = memberChara.Value.memberId.ToString() + memberChara.Value.memberCharaId.ToString();

                // A held item counts as equipped by a member when itemEquipCharaNumber equals
                // memberId and itemEquipCharaId equals memberCharaId.
                List<KeyValuePair<String, ItemList.S_HoldItem>> WHAT = ItemListManager.Instance.s_holdItem.ToList().FindAll(x => x.Value.itemEquipCharaNumber == memberChara.Value.memberId && x.Value.itemEquipCharaId == memberChara.Value.memberCharaId);

                if (WHAT.Count == 0)
                {
                    continue;
                }


                foreach (KeyValuePair<String, ItemList.S_HoldItem> holdData in WHAT)
                {
                    ItemList.S_HoldItem data = holdData.Value;

                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetItem(data.holdItemId).iconimage;

                    String fileName = Application.streamingAssetsPath + @"/gameui/icon/" + iconImage + @".png";

                    String result = pictureList.Find(x => x == fileName);

                    if (result == null)
                    {
                        pictureList.Add(fileName);
                    }
                }
            }

            // Bin route: each icon is loaded under "/gameui/icon/"; otherwise the list goes to
            // Load at priority 0.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String pngName in pictureList)
                {
                    LoadBinFile_UseTexture(pngName, BinFileName, "/gameui/icon/");
                }
                resourceManager.spriteDataDic.Remove("/gameui/icon/");
            }
            else
            {
                resourceManager.Load(pictureList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// SceneItemで使うTexture
        /// </summary>
        public void Item()
        {
            // Item screen: the item folder by the active route, then sort tabs, held items, party
            // icons and Common.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                GetGameUiSprite(@"/gameui/item/", 0);
            }
            else
            {
                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/item/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/item/", "*xml", SearchOption.TopDirectoryOnly);

                resourceManager.Load(getfileNames, getxmlNames, 0);
            }

            //道具を使用するキャラのVIEW
            ItemSortTexture();

            //手持ちのアイテム
            HoldItemIcon();
            
            //使われる装備キャラ
            EquipCharaIcon();
            

            //共通冊子
            Common();
        }


        /// <summary>
        /// アドベンチャーで使うJudge出るTextureを持ち込む
        /// </summary>
        public void JudgeItemIcon()
        {
            // Backpack item icons for the adventure judge screen, with duplicates filtered out.
            // They load at priority 0, while the other per-file SetupSpriteData loops in this
            // class use -10.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            List<String> pictureList = new List<String>();

            foreach (BattleSetting.S_BackPackList backpackData in BattleSettingManager.Instance.s_backpackList)
            {
                Item item = DataBaseHolder_GuildMaster.Instance.GetItem(backpackData.packitemid);

                String path = Application.streamingAssetsPath + @"/gameui/icon/" + item.iconimage + @".png";

                String result = pictureList.Find(x => x == path);

                if (result == null)
                {
                    pictureList.Add(path);
                }
            }

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                //アドベンチャーで使われる、アイテムのアイコンの読み込み
                foreach (String picData in pictureList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }


                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    // Priority 0 here, as in the folder-wide loads.
                    GetGameUiSprite(spriteData, 0);
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");
            }
            else
            {
                resourceManager.Load(pictureList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// ギルド画面でのみつかわれるキャラクターのアイコン
        /// </summary>
        public void GuildEventCharaIcon()
        {
            // Character icons for guild events, loaded under "/gameui/chara/" by the active route.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();



            String path = Application.streamingAssetsPath + @"/gameui/chara/";

            List<String> fileNameList = new List<String>();

            foreach (KeyValuePair<Int32, GuildStatus.S_GuildEventList> status in GuildStatusManager.Instance.s_guildEventList)
            {
                // A sortCharaId of -1 marks an event without a character, which contributes no
                // files.
                if (status.Value.sortCharaId == -1)
                {
                    continue;
                }


                // Three button states from sortCharaIcon plus the guild icon from that character's
                // ImageGroup. For example, icon "ev" gives ev_off, ev_on and ev_over.
                fileNameList.Add(path + status.Value.sortCharaIcon + @"_off.png");
                fileNameList.Add(path + status.Value.sortCharaIcon + @"_on.png");
                fileNameList.Add(path + status.Value.sortCharaIcon + @"_over.png");

                ImageGroup imageData = DataBaseHolder_GuildMaster.Instance.GetImageGroupDB(status.Value.sortCharaId);

                fileNameList.Add(path + imageData.icon_guld + @".png");
            }

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in fileNameList)
                {
                    LoadBinFile_UseTexture(picData, BinFileName, "/gameui/chara/");
                }

                resourceManager.spriteDataDic.Remove("/gameui/chara/");
            }
            else
            {
                resourceManager.Load(fileNameList.ToArray(), new String[] { String.Empty }, 0);
            }

            
        }

        /// <summary>
        /// gildで使われる（クエストスキル)
        /// 条件１クエストオーダーに存在するIDのデーターを読みとる
        /// 条件２サイドクエストのマスターデーターと紐づけをしてスキル情報を読み取る
        /// 条件３スキルが１かそこ等も読み込む408-2
        /// </summary>
        private void GuildSideQuestSkillIcon()
        {
            // Small icons of the three required skills of each ordered side quest. A null skill
            // lookup skips the slot, and paths are not deduplicated.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String path = Application.streamingAssetsPath + @"/gameui/icon/";

            List<String> fileNameList = new List<String>();

            foreach (KeyValuePair<Int32,QuestSaveData.S_SideQuestOrder> sideQuestList in QuestManager.Instance.s_sideQuestOrder)
            {
                Int32 id = sideQuestList.Value.sideQuestId;

                SideQuest sideQuestdata = DataBaseHolder_GuildMaster.Instance.GetSideQuest(id);

                AdvSkill advSkill1 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(sideQuestdata.require_skill1);
                if (advSkill1 != null)
                {
                    fileNameList.Add(path + advSkill1.icon_image_small + @".png");
                }

                AdvSkill advSkill2 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(sideQuestdata.require_skill2);
                if (advSkill2 != null)
                {
                    fileNameList.Add(path + advSkill2.icon_image_small + @".png");
                }

                AdvSkill advSkill3 = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(sideQuestdata.require_skill3);
                if (advSkill3 != null)
                {
                    fileNameList.Add(path + advSkill3.icon_image_small + @".png");
                }

            }

            // Bin route: each icon is made relative, looked up under "/gameui/icon/" and loaded at
            // priority -10.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                foreach (String picData in fileNameList)
                {
                    String fileName = picData;

                    if (fileName.Contains(Application.streamingAssetsPath))
                    {
                        fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
                    }


                    resourceManager.SetupSpriteData(BinFileName, "/gameui/icon/", fileName);

                    SpriteData[] spriteDataList = resourceManager.spriteDataDic["/gameui/icon/"];

                    SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                    GetGameUiSprite(spriteData, -10);
                }

                resourceManager.spriteDataDic.Remove(@"/gameui/icon/");
            }
            else
            {
                resourceManager.Load(fileNameList.ToArray(), new String[] { String.Empty }, 0);
            }
        }

        /// <summary>
        /// SceneGuildで使うTexture
        /// </summary>
        public void Guild()
        {
            // Guild screen: new-arrival badges chosen from save state, the guild folder, member
            // select icons, side-quest skill icons and Common.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();



            List<String> nameList = new List<String>();

            String folder_path = @"/gameui/common";

            // The hire badge is added only when some hireable character has hireNewFlag 1. The
            // shop badge is added only when some shop entry has newItemFlag set.
            List<KeyValuePair<Int32, CharaStatus.S_HireChara>> newData = CharaStatusManager.Instance.s_hireCharaDic.ToList().FindAll(a => a.Value.hireNewFlag == 1);

            if (newData.Count != 0)
            {
                nameList.Add("glid_area_hire_added");
            }

            if (ItemListManager.Instance.s_addShopList.Count != 0)
            {
                List<KeyValuePair<String, ItemList.S_AddShopList>> newShopData = ItemListManager.Instance.s_addShopList.ToList().FindAll(a => a.Value.newItemFlag == true);

                if (newShopData.Count != 0)
                {
                    nameList.Add("glid_area_shop_added");
                }
            }

            // Bin route: guild folder, member select icons, then the badges. The loose-file route
            // loads the badges first, each with a single-path Load, then the guild folder.
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                GetGameUiSprite(@"/gameui/gild/", 0);

                foreach (KeyValuePair<String, CharaStatus.S_MemberChara> member in CharaStatusManager.Instance.s_memberCharaDic)
                {
                    CharaStatus.S_MemberChara memberData = member.Value;

                    Int32 memberCharaId = memberData.memberCharaId;

                    String iconImage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(memberCharaId).icon_chara_select;

                    String filePath = Application.streamingAssetsPath + @"/gameui/chara/" + iconImage + @".png";

                    LoadCharaIcon(filePath);
                }



                foreach (String name in nameList)
                {
                    String _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                    LoadBinFile_UseTexture(_path, BinFileName, folder_path);
                }
            }
            else
            {
                foreach (String name in nameList)
                {
                    String _path = folder_path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                    resourceManager.Load(Application.streamingAssetsPath + _path, 0);
                }

                String[] getfileNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/gild/", "*png", SearchOption.TopDirectoryOnly);
                String[] getxmlNames = Directory.GetFiles(Application.streamingAssetsPath + @"/gameui/gild/", "*xml", SearchOption.TopDirectoryOnly);

                resourceManager.Load(getfileNames, getxmlNames, 0);
            }

            //クエストスキルのアイコン
            GuildSideQuestSkillIcon();


            // Common is loaded last, after the side-quest skill icons.
            Common();
        }

        /// <summary>
        /// Loads one icon by bare name through the loose-file route at priority 0, with no bin
        /// check. For example, "sword" becomes streamingAssetsPath + "/gameui/icon/sword.png".
        /// </summary>
        public void LoadIcon(String path)
        {
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            resourceManager.Load(Application.streamingAssetsPath + @"/gameui/icon/" + path + @".png", 0);
        }

        /// <summary>
        /// Builds the select icon path of every member from the character image relation and loads
        /// each one by the active route. The list is rebuilt from s_memberCharaDic on every call.
        /// </summary>
        public void LoadCharaIcon(String path)
        {
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            List<String> fileNameList = new List<String>();

            foreach (KeyValuePair<String, CharaStatus.S_MemberChara> member in CharaStatusManager.Instance.s_memberCharaDic)
            {
                CharaStatus.S_MemberChara memberData = member.Value;

                Int32 memberCharaId = memberData.memberCharaId;

                String iconImage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(memberCharaId).icon_chara_select;

                fileNameList.Add(Application.streamingAssetsPath + @"/gameui/chara/" + iconImage + @".png");
            }

            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                for (Int32 i = 0; i < fileNameList.Count; i++)
                {
                    LoadBinFile_UseTexture(fileNameList[i], BinFileName, @"/gameui/chara/");
                }
            }
            else
            {
                for (Int32 i = 0; i < fileNameList.Count; i++)
                {
                    resourceManager.Load(fileNameList[i], 0);
                }
            }

            
        }

        /// <summary>
        /// テクスチャーを使うならこれ
        /// </summary>
        /// <param name="pngName"></param>
        /// <param name="filePath"></param>
        public void LoadBinFile_UseTexture(String pngName, String binfileName, String filePath)
        {
            // Per-file bin loader used by most methods. pngName may be absolute or relative; the
            // StreamingAssets prefix is removed, e.g. streamingAssetsPath + "/gameui/icon/a.png"
            // becomes "/gameui/icon/a.png". That string must equal the entry's fileName exactly
            // for Find to match.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String fileName = pngName;

            if (fileName.Contains(Application.streamingAssetsPath))
            {
                fileName = fileName.Replace(Application.streamingAssetsPath, String.Empty);
            }

            // The result is read back under filePath. The ContainsKey test lets a setup that
            // stored nothing fall through without an exception.
            resourceManager.SetupSpriteData(binfileName, filePath, fileName);

            if (resourceManager.spriteDataDic.ContainsKey(filePath))
            {
                SpriteData[] spriteDataList = resourceManager.spriteDataDic[filePath];

                // No match yields null, which GetGameUiSprite ignores, so a file missing from the
                // bin is skipped silently.
                SpriteData spriteData = new List<SpriteData>(spriteDataList).Find(x => x.fileName == fileName);

                GetGameUiSprite(spriteData, 0);
            }


            // The folder key is removed after every file, so each call runs a fresh
            // SetupSpriteData. Dictionary.Remove on an absent key returns false.
            resourceManager.spriteDataDic.Remove(filePath);
        }

        /// <summary>
        /// popup_menu関連のテクスチャ
        /// </summary>
        public void PopUpMenuTexture()
        {
            // Pop-up menu: six four-state buttons and one background from the common folder, all
            // through gameui.bin.
            List<String> pngName = new List<String>();
            String path = @"/gameui/common";


            pngName.Add("popup_menu_load");    //ロードボタン
            pngName.Add("popup_menu_save");    //セーブボタン
            pngName.Add("popup_menu_qload");    //クイックロードボタン
            pngName.Add("popup_menu_qsave");    //クイックセーブボタン
            pngName.Add("popup_menu_help");    //ヘルプボタン
            pngName.Add("popup_menu_title");    //タイトルボタン


            foreach (String name in pngName)
            {
                String _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);

                _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);

                _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);

                _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                LoadBinFile_UseTexture(_path, BinFileName, path);
            }

            pngName.Clear();

            pngName.Add("popup_menu_bg");             //baseになる背景

            foreach (String name in pngName)
            {
                String _path = path + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(_path, BinFileName, path);
            }
        }


        public void BattleReport()
        {
            // Post-battle report: frames and gauges, the OK button's four states, the large
            // portrait of each occupied party slot, and icons of the items listed in
            // d_battleReport. Everything goes through gameui.bin.
            ResourceManager resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            String battleFolderPath = @"/gameui/battle";

            List<String> nameList = new List<String>();

            nameList.Add("battle_bg_report");            //バトル後の勝利結果を表示する背景枠
            nameList.Add("infometion_tab_battlereport");            //バトル後の勝利結果を表示する背景枠
            nameList.Add("battlereport_area_success");   //アドベンチャー上の左上に表示される通知背景の吹き出し画像
            nameList.Add("battlereport_area_pset1");     //人物画像を表示させるための冊子１
            nameList.Add("battlereport_area_pset2");     //人物画像を表示させるための冊子２
            nameList.Add("battlereport_area_pset3");     //人物画像を表示させるための冊子３
            nameList.Add("battlereport_area_pset4");     //人物画像を表示させるための冊子４
            nameList.Add("battlereport_area_levelup1");  //レベルアップを表示させるバックグラウンド１
            nameList.Add("battlereport_area_levelup2");  //レベルアップを表示させるバックグラウンド２
            nameList.Add("battlereport_area_levelup3");  //レベルアップを表示させるバックグラウンド３
            nameList.Add("battlereport_area_levelup4");  //レベルアップを表示させるバックグラウンド４
            nameList.Add("battlereport_area_gage1");     //バックグラウンドの１
            nameList.Add("battlereport_bg_bar1");     //経験値レベルアップのバー

            foreach (String name in nameList)
            {
                String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
            }



            nameList.Clear();
            nameList.Add("battlereport_btn_ok");            //バトル終了のＯＫボタン

            foreach (String name in nameList)
            {
                String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_na.png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_off.png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_on.png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);

                path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @"_over.png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
            }




            // Reads the first four entries of s_battleParty by index, so the list must hold at
            // least four. A memberId of -1 is an empty slot. The portrait is the icon_party_big of
            // the slot's partyCharaId.
            for (Int32 i = 0; i < 4; i++)
            {
                if (PartySettingManager.Instance.s_battleParty[i].memberId != -1)
                {
                    String getCharaIcon = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(PartySettingManager.Instance.s_battleParty[i].partyCharaId).icon_party_big;

                    String filename = @"/gameui/chara/" + getCharaIcon + @".png";

                    LoadBinFile_UseTexture(filename, BinFileName, @"/gameui/chara/");
                }
            }


            // Report item icons come from the item folder, e.g. icon "ore" gives
            // "/gameui/item/ore.png".
            String battleReportPath = @"/gameui/item/";


            // An item id of 0 means that report slot has no item.
            if (BattleSettingManager.Instance.d_battleReport.battleReportItem1Id != 0)
            {
                nameList.Add(BattleSettingManager.Instance.d_battleReport.battleReportItem1Icon);
            }

            if (BattleSettingManager.Instance.d_battleReport.battleReportItem2Id != 0)
            {
                nameList.Add(BattleSettingManager.Instance.d_battleReport.battleReportItem2Icon);
            }

            if (BattleSettingManager.Instance.d_battleReport.battleReportItem3Id != 0)
            {
                nameList.Add(BattleSettingManager.Instance.d_battleReport.battleReportItem3Icon);
            }

            if (BattleSettingManager.Instance.d_battleReport.battleReportItem4Id != 0)
            {
                nameList.Add(BattleSettingManager.Instance.d_battleReport.battleReportItem4Icon);
            }

            foreach (String name in nameList)
            {
                String path = battleReportPath + name + @".png";

                LoadBinFile_UseTexture(path, BinFileName, battleReportPath);
            }



        }

        /// <summary>
        /// Loads the category tab backgrounds via ItemIconTexture first, then the sort drop-down
        /// graphics and arrow. Despite its name, battleFolderPath holds the common folder here.
        /// </summary>
        private void ItemSortTexture()
        {
            String battleFolderPath = @"/gameui/common";

            List<String> nameList = new List<String>();

            nameList.Add("shop_sort_drop_atk");      //武器売ごとに並び替えする
            nameList.Add("shop_sort_drop_def");          //防具ごとに並び替えする
            nameList.Add("shop_area_drop_menu");          //防具ごとに並び替えする
            nameList.Add("shop_sort_drop_price");          //価格ごとに並び替えする
            nameList.Add("shop_sort_drop_receive");          //受け取りごとに並び替えする
            nameList.Add("shop_sort_arrow");   //ソート用矢印

            ItemIconTexture();

            foreach (String name in nameList)
            {
                String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
            }

        }

        /// <summary>
        /// Five item-category tab backgrounds from the common folder, resolved through GetGUigis
        /// and loaded through gameui.bin.
        /// </summary>
        private void ItemIconTexture()
        {
            String battleFolderPath = @"/gameui/common";

            List<String> nameList = new List<String>();

            nameList.Add("shop_bg_sort_all");      //クエストスキルのアイコン
            nameList.Add("shop_bg_sort_armor");          //移動先を見た時に出る上記のクエスト画像と同じ用な画像
            nameList.Add("shop_bg_sort_misc");          //移動先を見た時に出る上記のクエスト画像と同じ用な画像
            nameList.Add("shop_bg_sort_weapon");          //移動先を見た時に出る上記のクエスト画像と同じ用な画像
            nameList.Add("shop_bg_sort_acc");          //移動先を見た時に出る上記のクエスト画像と同じ用な画像
            foreach (String name in nameList)
            {
                String path = battleFolderPath + @"/" + DataBaseHolder_GuildMaster.Instance.GetGUigis(name).modulename + @".png";

                LoadBinFile_UseTexture(path, BinFileName, battleFolderPath);
            }
        }


    }

}
