/*
 * Loads the game's data tables into typed record lists and hands those lists to the rest of the
 * program. Setup calls one loader per table. Each loader calls CreateDBFolder with the folder and
 * table name, then walks the rows of dataTable, which this class reads but does not declare. For
 * each row it casts every column to the type the record constructor expects and appends one new
 * record. The lists are stored in this class's fields, and the matching Get accessors return them
 * as they are. Nothing is loaded until Setup runs, and all loaders read the same dataTable right
 * after their own CreateDBFolder call, so they run one after another in the order Setup lists
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using CaltaDex;

namespace GuildMaster
{
	/// <summary>
	/// Derives from LoadDBBase and only maps table rows to record lists. Its own state is one list
	/// per table plus foldername. CreateDBFolder, dataTable, ConversionBool and DeleteFile are used
	/// here but not defined in this class.
	/// </summary>
	public class LoadDataBase_GuildMaster : LoadDBBase
	{
		/// <summary>
		/// Like every list field below, this has no initialiser and stays null until Setup assigns
		/// it. Setup fills it from the table named guigis, the only table name in Setup without the
		/// gd_ prefix.
		/// </summary>
		List<G_Uigis> g_uigis;          // gd_uigis
		List<CombatSkill> combatskill;	// gd_combatskill
		List<AdvSkill> advskill;		// gd_advskill
		List<Item> item;				// gd_item
		/// <summary>
		/// Filled from gd_itemskillcategory, which Setup loads after gd_charactor and before
		/// gd_itemdata. Each row becomes one ItemSkillCategory made of an id, two names, an icon
		/// and a group id.
		/// </summary>
		List<ItemSkillCategory> itemskillcategory;

		List<ItemData> itemdata;		// gd_itemdata
		List<Charactor> charactor;		// gd_charactor
		List<CombatSkillData> combatskilldata;// gd_combatskilldata
		List<SideQuest> sidequest;		// gd_sidequest
		List<ImageGroup> imagegroup;	// gd_imagegroup
		/// <summary>
		/// Filled from gd_race. Each Race is built from just four columns: id, racename, groupid
		/// and iconimage.
		/// </summary>
		List<Race> race;				// gd

		List<Hire> hire;				// gd_hire
		List<HireData> hiredata;		// gd_hiredata
		/// <summary>
		/// Read from gd_gildevent. The five guild tables are stored under names spelled gild, so
		/// the strings passed in Setup, not these field names, must match the data.
		/// </summary>
		List<GuildEvent> guildevent;		// gd
		List<GuildMessage> guildmessage;	// gd
		List<GuildLevel> guildlevel;		// gd
		List<GuildStructure> guildstructure;// gd
		/// <summary>
		/// The only field here with an upper-case letter in its name. Its accessor is
		/// Getguildstructuredata, so a search for the lower-case name finds the accessor but not
		/// the field.
		/// </summary>
		List<GuildStructureData> guildStructureData;// gd
		/// <summary>
		/// Loaded second in Setup from gd_fontsetting. It is returned by GetFontSetting, whose
		/// name, unlike the other accessors, does not repeat the field name.
		/// </summary>
		List<G_FontSetting> g_fontsetting;
		List<Quest> quest;				// gd
		List<Month> month;				// gd
		List<Experience> experience;	// gd

		/// <summary>
		/// Group names from gd_randomgroup. The detail rows in randomgroupdata also carry
		/// randomgroup_name, but this class keeps the two lists unlinked.
		/// </summary>
		List<RandomGroup> randomgroup;			// gd
		List<RandomGroupData> randomgroupdata;	// gd
		List<Dungeon> dungeon;					// gd
		List<DungeonFish> dungeonfish;			// gd
		List<DungeonFishData> dungeonfishdata;	// gd
		List<DungeonTrap> dungeontrap;			// gd
		List<DungeonCell> dungeoncell;			// gd
		/// <summary>
		/// Filled from gd_dungeonmine. Its detail rows go into dungeonminedata, which is declared
		/// further down but loaded right after this table in Setup.
		/// </summary>
		List<DungeonMine> dungeonmine;
		List<StatusAilment> statusailment;			// gd
		List<BatEndScript> batendscript;            // gd
		/// <summary>
		/// Gathering definitions from gd_dungeongather. They share the layout of the fish and mine
		/// tables: an id, a definename, nextrespawnflag and five rate columns.
		/// </summary>
		List<DungeonGather> dungeongather;
		List<DungeonGatherData> dungeongatherdata;
		/// <summary>
		/// Chest definitions from gd_dungeonchest. Each has five item id and rate pairs plus
		/// respawn flags, mimickflag and enemyid values.
		/// </summary>
		List<DungeonChest> dungeonchest;
		/// <summary>
		/// Event rows from gd_dungeonevent. Each names a script file and label, with two respawn
		/// flags and a requireflag string.
		/// </summary>
		List<DungeonEvent> dungeonevent;
		List<Monster> monster;					// gd
		List<MonsterGroup> monstergroup;		// gd
		List<MonsterAi> monsterai;				// gd
		List<MonsterSe> monsterse;              // gd
		List<OrderQuest> orderquest;            // gd
		/// <summary>
		/// Declared last but assigned in Setup straight after dungeonmine. Field declaration order
		/// has no effect on load order.
		/// </summary>
		List<DungeonMineData> dungeonminedata;

		/// <summary>
		/// Every loader call in Setup and the final DeleteFile call pass this value. Inside each
		/// loader, a parameter with the same name hides this field, so the folder used there is
		/// whatever the caller passed.
		/// </summary>
		string foldername = "gamedata";

		//--------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>

		public LoadDataBase_GuildMaster()
		{
		}

		//--------------------------------------------------
		/// <summary>
		/// データをプログラム変数に展開
		/// </summary>

		public void Setup()
		{
			// Each line stores a newly built list in its field. Running Setup a second time
			// therefore replaces every list instead of appending to it, and lists handed out
			// earlier by the accessors keep their old contents. No loader receives another
			// loader's result, so each line depends only on its own table.
			g_uigis = GetUigisDB(foldername, "guigis");
			g_fontsetting = GetG_FontSettingDB(foldername, "gd_fontsetting");
			combatskill = GetCombatSkillDB(foldername, "gd_combatskill");
			advskill = GetAdvSkillDB(foldername, "gd_advskill");
			// Item rows and the per-level rows of gd_itemdata, loaded a few lines below, come back
			// as two separate lists. Nothing in this class joins them, for example by itemno.
			item = GetItemDB(foldername, "gd_item");
			hire = GetHireDB(foldername, "gd_hire");
			hiredata = GetHireDataDB(foldername, "gd_hiredata");
			charactor = GetCharactorDB(foldername, "gd_charactor");
			itemskillcategory = GetItemSkillCategoryDB(foldername, "gd_itemskillcategory");
			itemdata = GetItemDataDB(foldername, "gd_itemdata");
			combatskilldata = GetCombatSkillDataDB(foldername, "gd_combatskilldata");
			sidequest = GetSideQuestDB(foldername, "gd_sidequest");
			imagegroup = GetImageGroupDB(foldername, "gd_imagegroup");
			race = GetRaceDB(foldername, "gd_race");
			// From here the guild tables are named gd_gildevent, gd_gildmessage, gd_gildlevel,
			// gd_gildstructure and gd_gildstructuredata. Renaming a stored table means changing
			// the matching string here.
			guildevent = GetGuildEventDB(foldername, "gd_gildevent");
			guildmessage = GetGuildMessageDB(foldername, "gd_gildmessage");
			guildlevel = GetGuildLevelDB(foldername, "gd_gildlevel");
			guildstructure = GetGuildStructureDB(foldername, "gd_gildstructure");
			guildStructureData = GetGuildStructureDataDB(foldername, "gd_gildstructuredata");
			quest = GetQuestDB(foldername, "gd_quest");
			sidequest = GetSideQuestDB(foldername, "gd_sidequest");
			month = GetMonthDB(foldername, "gd_month");
			experience = GetExperienceDB(foldername, "gd_experience");
			// Random group names and their detail rows load as a pair. The fish, mine and gather
			// definitions load with their data tables in the same way further down.
			randomgroup = GetRandomGroupDB(foldername, "gd_randomgroup");
			randomgroupdata = GetRandomGroupDataDB(foldername, "gd_randomgroupdata");
			dungeon = GetDungeonDB(foldername, "gd_dungeon");
			dungeonfish = GetDungeonFishDB(foldername, "gd_dungeonfish");
			dungeonfishdata = GetDungeonFishDataDB(foldername, "gd_dungeonfishdata");
			dungeontrap = GetDungeonTrapDB(foldername, "gd_dungeontrap");
			dungeoncell = GetDungeonCellDB(foldername, "gd_dungeoncell");
			dungeonmine = GetDungeonMineDB(foldername, "gd_dungeonmine");
			dungeonminedata = GetDungeonMineDataDB(foldername, "gd_dungeonminedata");
			dungeongather = GetDungeonGatherDB(foldername, "gd_dungeongather");
			dungeongatherdata = GetDungeonGatherDataDB(foldername, "gd_dungeongatherdata");
			dungeonchest = GetDungeonChestDB(foldername, "gd_dungeonchest");
			dungeonevent = GetDungeonEventDB(foldername, "gd_dungeonevent");
			// The four monster tables (monsters, AI, sound, groups) load one after another into
			// independent lists. None of them is looked up while another is loading.
			monster = GetMonsterDB(foldername, "gd_monster");
			monsterai = GetMonsteraiDB(foldername, "gd_monsterai");
			monsterse = GetMonsterSeDB(foldername, "gd_monsterse");
			monstergroup = GetMonsterGroupDB(foldername, "gd_monstergroup");
			statusailment = GetStatusAilmentDB(foldername, "gd_statusailment");
			// The loader called here is spelled GetBatendscriptDB, while the record type it builds
			// is BatEndScript.
			batendscript = GetBatendscriptDB(foldername, "gd_batendscript");
			orderquest = GetOrderQuestDB(foldername, "gd_orderquest");

			// Called once with the same folder after the last loader. By then every table has
			// already been read into a list held by a field. Keeping new loaders above this call
			// preserves that order.
			DeleteFile(foldername);
		}

		//--------------------------------------------------
		/// <summary>
		/// データアクセスメソッド（gd_uigis）
		/// </summary>

		public List<G_Uigis> Getguigis()
		{
			// Returns the stored list object itself, not a copy. A caller that adds, removes or
			// edits entries changes what later callers of this accessor see. Before Setup has run
			// it returns null.
			return g_uigis;
		}
		//--------------------------------------------------
		/// <summary>
		/// データアクセスメソッド（gd_combatskill）
		/// </summary>

		public List<CombatSkill> Getcombatskill()
		{
			// Every accessor from here on follows the same contract: it returns its field as it
			// stands, null before Setup and shared by reference afterwards.
			return combatskill;
		}
		public List<AdvSkill> GetAdvskill()
		{
			return advskill;
		}
		public List<Item> GetItem()
		{
			return item;
		}

		/// <summary>
		/// Gives the per-level rows from gd_itemdata in table row order. Nothing here indexes them
		/// by itemno or itemlevel.
		/// </summary>
		public List<ItemData> Getitemdata()
		{
			return itemdata;
		}
		public List<ItemSkillCategory> GetItemskillcategory()
		{
			return itemskillcategory;
		}
		public List<Charactor> Getcharactor()
		{
			return charactor;
		}

		public List<CombatSkillData> Getcombatskilldata()
		{
			return combatskilldata;
		}

		public List<SideQuest> Getsidequest()
		{
			// Returns the list that Setup last assigned to sidequest.
			return sidequest;
		}
		public List<ImageGroup> Getimagegroup()
		{
			return imagegroup;
		}
		public List<Race> Getrace()
		{
			return race;
		}
		public List<Hire> Gethire()
		{
			return hire;
		}
		public List<HireData> Gethiredata()
		{
			return hiredata;
		}
		public List<GuildEvent> Getguildevent()
		{
			return guildevent;
		}

		public List<GuildMessage> Getguildmessage()
		{
			return guildmessage;
		}
		public List<GuildLevel> Getguildlevel()
		{
			// Levels come back in table row order. The list is not sorted or keyed by levelvalue.
			return guildlevel;
		}
		public List<GuildStructure> Getguildstructure()
		{
			return guildstructure;
		}
		public List<GuildStructureData> Getguildstructuredata()
		{
			// Returns guildStructureData, the field spelled with an upper-case S.
			return guildStructureData;
		}
		/// <summary>
		/// Returns g_fontsetting. The accessor name drops the field's g_ prefix.
		/// </summary>
		public List<G_FontSetting> GetFontSetting()
		{
			return g_fontsetting;
		}

		public List<Quest> Getquest()
		{
			return quest;
		}

		public List<Month> Getmonth()
		{
			return month;
		}
		public List<Experience> Getexperience()
		{
			return experience;
		}
		public List<RandomGroup> Getrandomgroup()
		{
			return randomgroup;
		}
		public List<RandomGroupData> Getrandomgroupdata()
		{
			return randomgroupdata;
		}
		public List<Dungeon> Getdungeon()
		{
			// Dungeon rows are keyed by floorid in the data, but the list itself is in row order
			// and offers no lookup by floor.
			return dungeon;
		}
		public List<DungeonFish> Getdungeonfish()
		{
			return dungeonfish;
		}
		public List<DungeonFishData> Getdungeonfishdata()
		{
			return dungeonfishdata;
		}
		public List<DungeonTrap> Getdungeontrap()
		{
			return dungeontrap;
		}
		public List<DungeonCell> Getdungeoncell()
		{
			return dungeoncell;
		}
		public List<DungeonMine> Getdungeonmine()
		{
			return dungeonmine;
		}
		/// <summary>
		/// Mine detail rows. This accessor sits after Getdungeonmine, although its field is
		/// declared last among the fields.
		/// </summary>
		public List<DungeonMineData> Getdungeonminedata()
		{
			return dungeonminedata;
		}
		public List<DungeonGather> Getdungeongather()
		{
			return dungeongather;
		}
		public List<DungeonGatherData> Getdungeongatherdata()
		{
			return dungeongatherdata;
		}
		public List<DungeonChest> Getdungeonchest()
		{
			return dungeonchest;
		}
		public List<DungeonEvent> Getdungeonevent()
		{
			return dungeonevent;
		}
		public List<Monster> Getmonster()
		{
			return monster;
		}
		public List<MonsterGroup> Getmonstergroup()
		{
			return monstergroup;
		}
		public List<MonsterAi> Getmonsterai()
		{
			// The list comes from GetMonsteraiDB, whose capitalisation differs from this
			// accessor's.
			return monsterai;
		}
		public List<MonsterSe> Getmonsterse()
		{
			return monsterse;
		}
		public List<StatusAilment> Getstatusailment()
		{
			return statusailment;
		}
		public List<BatEndScript> Getbatendscript()
		{
			return batendscript;
		}
		public List<OrderQuest> Getorderquest()
		{
			// The last accessor. Like the rest, it returns null if called before Setup.
			return orderquest;
		}

		//--------------------------------------------------
		/// <summary>
		/// データアクセスメソッド（guigisデータベース）
		/// </summary>
		/// <param name="tablename">テーブル名</param>

		public List<G_Uigis> GetUigisDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id = 0;							// ページ識別用
			string _page = string.Empty;			// ユーザーインターフェースページを指定
			string _modulename = string.Empty;		// ユーザーインターフェースページのスクリプトを指定
			string _taskname = string.Empty;		// ユーザーインターフェースタスク名を指定
			bool _visible = false;					// 表示可否のチェックを指定
			// The _wk integers hold the raw visible and enabled values read from the row. Only the
			// flags that ConversionBool derives from them are passed to G_Uigis.
			int _visible_wk = 0;					// 表示可否のチェック判定用
			bool _enabled = false;					// 処理可否のチェックを指定
			int _enabled_wk = 0;					// 処理可否のチェック判定用
			double _initial_x = 0;					// ユーザーインターフェースタスクの初期座標Xを指定
			double _initial_y = 0;					// ユーザーインターフェースタスクの初期座標Yを指定
			double _initial_z = 0;					// ユーザーインターフェースタスクの初期座標Zを指定
			double _disp_x = 0;						// ユーザーインターフェースタスクの表示座標Xを指定
			double _disp_y = 0;						// ユーザーインターフェースタスクの表示座標Yを指定
			string _animation = string.Empty;		// ユーザーインターフェースページの遷移時に行うアニメーションタスクを指定
			int _animation_time = 0;				// アニメーションの移動時間を指定
			int _animation_wait = 0;				// アニメーションの動作間隔を指定
			// These two flags are derived by ConversionBool from the integers read for
			// animation_wait and animation_loop. The constructor receives the flags, while
			// _animation_wait and _animation_loop keep the raw numbers and are not passed anywhere
			// else.
			bool _animation_wait_wk = false;		// アニメーションの動作間隔判定用
			bool _animation_loop_wk = false;		// アニメーションのループ判定用
			int _animation_loop = 0;				// アニメーションのループ判定用
			int _group_id = 0;						// ユーザーインターフェースグループ識別用
			string _snd_click = string.Empty;		// クリック時のSEを指定
			string _snd_cursor = string.Empty;		// オーバー時のSEを指定
			int _areawidth = 0;						// エリアの横幅を指定		
			int _areaheight = 0;					// エリアの縦幅を指定
			int _value = 0;							// 値を指定				
			int _max_value = 0;						// 値の最大値を指定
			int _min_value = 0;						// 値の最小値を指定
			int _help_time = 0;						// ヘルプ表示までの時間
			string _help_text = string.Empty;		// ヘルプのテキスト
			string _hpaddress = string.Empty;		// ヘルプページのアドレス


			// 情報取得
			List<G_Uigis> _db = new List<G_Uigis>();
			// _wk is only a reused name. Each row gets a new G_Uigis, so the list never holds the
			// same instance twice.
			G_Uigis _wk = null;
			// Rows are appended in dataTable.Rows order with no sorting, filtering or duplicate
			// check. List index therefore follows row order, two rows with the same id both
			// appear, and an empty table yields an empty list rather than null. Every local above
			// is reassigned for each row before the constructor call, so nothing carries over from
			// the previous row.
			foreach (DataRow _dr in dataTable.Rows)
			{

				// Each cast here unboxes the stored object, so the column's runtime type must
				// match exactly. An Int64 or DBNull in an int column, or DBNull in a string
				// column, throws InvalidCastException. A column name the table lacks makes the
				// indexer throw. Either way the method ends without returning a list.
				_id = (int)_dr["id"]; // ページ識別用
				_page = (string)_dr["page"]; // ユーザーインターフェースページを指定
				_modulename = (string)_dr["modulename"]; // ユーザーインターフェースページのスクリプトを指定
				_taskname = (string)_dr["taskname"]; // ユーザーインターフェースタスク名を指定
				_visible_wk = (int)_dr["visible"]; // 表示可否のチェックを指定
				_visible = ConversionBool(_visible_wk); // 表示可否チェック判定
				_enabled_wk = (int)_dr["enabled"]; // 処理可否のチェックを指定
				_enabled = ConversionBool(_enabled_wk); // 処理可否チェック判定
				// The coordinate columns must hold Double values. A Single or integer value fails
				// the unboxing cast even though it would convert numerically.
				_initial_x = (double)_dr["initial_x"]; // ユーザーインターフェースメニューの初期座標Xを指定
				_initial_y = (double)_dr["initial_y"]; // ユーザーインターフェースメニューの初期座標Yを指定
				_initial_z = (double)_dr["initial_z"]; // ユーザーインターフェースメニューの初期座標Zを指定
				_disp_x = (double)_dr["disp_x"];
				_disp_y = (double)_dr["disp_y"];
				_animation = (string)_dr["animation"]; // ユーザーインターフェースページの遷移時に行うアニメーションメニューを指定
				_animation_time = (int)_dr["animation_time"];// アニメーションの移動時間を指定
				_animation_wait = (int)_dr["animation_wait"]; // アニメーションの動作間隔を指定
				_animation_wait_wk = ConversionBool(_animation_wait); // アニメーションの動作間隔チェック用
				_animation_loop = (int)_dr["animation_loop"]; // アニメーションのループを指定
				_animation_loop_wk = ConversionBool(_animation_loop); // アニメーションのループチェック用
				_group_id = (int)_dr["group_id"]; //ユーザーインターフェースグループ識別用
				_snd_click = (string)_dr["snd_click"]; // クリック時のSEを指定
				_snd_cursor = (string)_dr["snd_cursor"]; // オーバー時のSEを指定
				_areawidth = (int)_dr["areawidth"]; // エリアの横幅を指定
				_areaheight = (int)_dr["areaheight"]; // エリアの縦幅を指定
				// The value comes from the column initial_value. The column name read here and the
				// variable name differ.
				_value = (int)_dr["initial_value"]; // 値を指定
				_max_value = (int)_dr["max_value"];       // 最大値を指定
				_min_value = (int)_dr["min_value"];       // 最低値を指定
				_help_time = (int)_dr["help_time"];   // ヘルプ表示までの時間
				_help_text = (string)_dr["help_text"];   // ヘルプのテキスト
				_hpaddress = (string)_dr["hpaddress"];   // ヘルプページのアドレス

				// Arguments are positional, and many neighbours share a type, such as the six ints
				// from _areawidth to _help_time and the runs of strings. Swapping two of them
				// still compiles, so this order must stay in step with the G_Uigis constructor's
				// parameter order.
				_wk = new G_Uigis(
					_id,             // ページ識別用
					_page,           // ユーザーインターフェースページを指定
					_modulename,     // ユーザーインターフェースページのスクリプトを指定
					_taskname,       // ユーザーインターフェースタスク名を指定
					_visible,        // 表示可否のチェック
					_enabled,        // 処理可否のチェック
					_initial_x,      // ユーザーインターフェースタスクの初期座標Xを指定
					_initial_y,      // ユーザーインターフェースタスクの初期座標Yを指定
					_initial_z,      // ユーザーインターフェースタスクの初期座標Zを指定
					_disp_x,         // ユーザーインターフェースタスクの表示座標Xを指定
					_disp_y,         // ユーザーインターフェースタスクの表示座標Yを指定
					_animation,      // ユーザーインターフェースページの遷移時に行うアニメーションタスクを指定
					_animation_time, // アニメーションの移動時間を指定
					_animation_wait_wk, // アニメーションの動作間隔を指定
					_animation_loop_wk, // アニメーションのループを指定
					_group_id,       // ユーザーインターフェースグループ識別用
					_snd_click,      // クリック時のSEを指定
					_snd_cursor,     // オーバー時のSEを指定
					_areawidth,      // エリアの横幅を指定
					_areaheight,     // エリアの縦幅を指定
					_value,          // 値を指定
					_max_value,      // 最大値を指定
					_min_value,      // 最低値を指定
					_help_time,     // ヘルプ表示までの時間
					_help_text,     // ヘルプのテキスト
					_hpaddress     // ヘルプページのアドレス
				);

				_db.Add(_wk);
			}
			// A new list is built on every call, so each Setup run stores a separate object in the
			// field.
			return _db;
		}
		//--------------------------------------------------
		/// <summary>
		/// データアクセスメソッド（剣技データベース）
		/// </summary>
		/// <param name="tablename">テーブル名</param>

		public List<CombatSkill> GetCombatSkillDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			// As in every loader, these locals are declared once and overwritten for every row.
			// _id and _cutineffect have no initialiser, which the compiler accepts because each is
			// assigned in the loop before the constructor reads it.
			string _definename = string.Empty;
			string _showname = string.Empty;
			string _showname_en = string.Empty;
			string _icon_image = string.Empty;
			string _icon_image_small = string.Empty;
			int _groupid = 0;
			int _expendsp = 0;
			int _cutineffect;
			string _onself_effect = string.Empty;
			string _enemy_effect = string.Empty;
			string _detailstext1 = string.Empty;
			string _detailstext2 = string.Empty;
			string _detailstext3 = string.Empty;

			// 情報取得
			List<CombatSkill> _db = new List<CombatSkill>();
			CombatSkill _wk = null;
			// One CombatSkill per row, in row order. An empty table gives an empty list.
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_showname = (string)_dr["showname"];
				_showname_en = (string)_dr["showname_en"];
				_icon_image = (string)_dr["icon_image"];
				_icon_image_small = (string)_dr["icon_image_small"];
				_groupid = (int)_dr["groupid"];
				_expendsp = (int)_dr["expendsp"];
				_cutineffect = (int)_dr["cutineffect"];
				// The column is spelled oneself_effect while the local is _onself_effect. The
				// indexer string must match the table, not the local's name.
				_onself_effect = (string)_dr["oneself_effect"];
				_enemy_effect = (string)_dr["enemy_effect"];
				_detailstext1 = (string)_dr["detailstext1"];
				_detailstext2 = (string)_dr["detailstext2"];
				_detailstext3 = (string)_dr["detailstext3"];
				// After _id come five strings, then three ints (_groupid, _expendsp,
				// _cutineffect), then five more strings. Swapping two of the same type still
				// compiles, so keep this order matched to CombatSkill's constructor.
				_wk = new CombatSkill(_id, _definename, _showname, _showname_en, _icon_image, _icon_image_small,
									  _groupid, _expendsp, _cutineffect, _onself_effect, _enemy_effect,
									  _detailstext1, _detailstext2, _detailstext3);
				_db.Add(_wk);
			}
			return _db;
		}

		//--------------------------------------------------
		/// <summary>
		/// データアクセスメソッド（冒険者データベース）
		/// </summary>
		/// <param name="tablename">テーブル名</param>

		public List<AdvSkill> GetAdvSkillDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			// Locals follow the shared loader pattern. The ints below have no initialiser and are
			// first assigned inside the loop.
			string _definename = string.Empty;
			string _showname = string.Empty;
			string _skillname_en = string.Empty;
			string _icon_image = string.Empty;
			string _icon_image_small = string.Empty;

			int _groupid;
			int _skillicon;
			int _min_level;
			int _max_level;
			int _equippossible1;
			int _equippossible2;
			int _equippossible3;
			int _equippossible4;
			int _equippossible5;
			int _equippossible6;
			int _equippossible7;
			int _equippossible8;
			string _race_class;
			string _effecttext;

			// 情報取得
			List<AdvSkill> _db = new List<AdvSkill>();
			AdvSkill _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_showname = (string)_dr["showname"];
				// This table's English name column is skillname_en, where gd_combatskill uses
				// showname_en. Each loader names its own columns, so the two are not
				// interchangeable.
				_skillname_en = (string)_dr["skillname_en"];
				_icon_image = (string)_dr["icon_image"];
				_icon_image_small = (string)_dr["icon_image_small"];

				_groupid = (int)_dr["groupid"];
				_skillicon = (int)_dr["skillicon"];
				_min_level = (int)_dr["min_level"];
				_max_level = (int)_dr["max_level"];
				// equippossible1 to equippossible8 are read as eight separate ints and passed on
				// in numeric order. This loader neither checks their values nor combines them.
				_equippossible1 = (int)_dr["equippossible1"];
				_equippossible2 = (int)_dr["equippossible2"];
				_equippossible3 = (int)_dr["equippossible3"];
				_equippossible4 = (int)_dr["equippossible4"];
				_equippossible5 = (int)_dr["equippossible5"];
				_equippossible6 = (int)_dr["equippossible6"];
				_equippossible7 = (int)_dr["equippossible7"];
				_equippossible8 = (int)_dr["equippossible8"];
				_race_class = (string)_dr["race_class"];
				_effecttext = (string)_dr["effecttext"];
				// Twenty arguments in a fixed order: the id, five strings, twelve ints from
				// _groupid through _equippossible8, then _race_class and _effecttext as strings.
				_wk = new AdvSkill(_id, _definename, _showname, _skillname_en, _icon_image, _icon_image_small,
									_groupid, _skillicon, _min_level, _max_level, _equippossible1,
								   _equippossible2, _equippossible3, _equippossible4, _equippossible5, _equippossible6,
								   _equippossible7, _equippossible8, _race_class, _effecttext);
				_db.Add(_wk);
			}
			return _db;
		}
		/// <summary>
		/// Builds one Item per row of the named table after CreateDBFolder. Each row carries one
		/// display name, three detail texts, a variable_name string with its variable_flag int, and
		/// the same eight equippossible columns as the adventurer skill table.
		/// </summary>
		public List<Item> GetItemDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _definename = string.Empty;
			string _showname = string.Empty;
			int _groupid;
			int _equipdivision;
			int _grade;
			string _iconimage = string.Empty;
			string _backpack_iconimage = string.Empty;
			string _detailstext1 = string.Empty;
			string _detailstext2 = string.Empty;
			string _detailstext3 = string.Empty;
			string _variable_name = string.Empty;
			int _variable_flag;

			int _equippossible1;
			int _equippossible2;
			int _equippossible3;
			int _equippossible4;
			int _equippossible5;
			int _equippossible6;
			int _equippossible7;
			int _equippossible8;

			List<Item> _db = new List<Item>();
			Item _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_showname = (string)_dr["showname"];
				_groupid = (int)_dr["groupid"];
				_equipdivision = (int)_dr["equipdivision"];
				_grade = (int)_dr["grade"];
				_iconimage = (string)_dr["iconimage"];
				_backpack_iconimage = (string)_dr["backpack_iconimage"];
				_detailstext1 = (string)_dr["detailstext1"];
				_detailstext2 = (string)_dr["detailstext2"];
				_detailstext3 = (string)_dr["detailstext3"];
				_variable_name = (string)_dr["variable_name"];
				// variable_flag is read as an int, so the stored column must be Int32 rather than
				// a boolean type.
				_variable_flag = (int)_dr["variable_flag"];
				_equippossible1 = (int)_dr["equippossible1"];
				_equippossible2 = (int)_dr["equippossible2"];
				_equippossible3 = (int)_dr["equippossible3"];
				_equippossible4 = (int)_dr["equippossible4"];
				_equippossible5 = (int)_dr["equippossible5"];
				_equippossible6 = (int)_dr["equippossible6"];
				_equippossible7 = (int)_dr["equippossible7"];
				_equippossible8 = (int)_dr["equippossible8"];
				// Twenty-one positional arguments: the id, two names, three ints, six strings
				// ending with _variable_name, then _variable_flag, then the eight equippossible
				// values in order.
				_wk = new Item(_id, _definename, _showname, _groupid, _equipdivision, _grade, _iconimage,
						 _backpack_iconimage, _detailstext1, _detailstext2, _detailstext3, _variable_name, _variable_flag,
						 _equippossible1, _equippossible2, _equippossible3, _equippossible4, _equippossible5, _equippossible6,
						 _equippossible7, _equippossible8);
				_db.Add(_wk);
			}
			// The list is returned whole after the loop. Nothing is filtered by equipdivision or
			// grade here.
			return _db;

		}


		/// <summary>
		/// Builds one ItemData per row: an item number and level, prices, two material and amount
		/// pairs, stat values, eight resistances and an adventurer skill id. All of these are ints
		/// except definename, levelup and detailstext1.
		/// </summary>
		public List<ItemData> GetItemDataDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			int _itemno;
			string _definename = string.Empty;
			int _itemlevel;
			string _levelup = string.Empty;
			int _buymoney;
			int _sellmoney;
			int _materialname1;
			int _payvalue1;
			int _materialname2;
			int _payvalue2;
			int _hp_max;
			int _sp_max;
			int _atk;
			int _def;
			int _spd;
			int _critical;
			int _avoide;
			int _tol_fire;
			int _tol_water;
			int _tol_thunder;
			int _tol_light;
			int _tol_dark;
			int _tol_res;
			int _tol_prs;
			int _tol_mrs;
			int _adventurerskill;
			string _detailstext1 = string.Empty;

			List<ItemData> _db = new List<ItemData>();
			ItemData _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_itemno = (int)_dr["itemno"];
				_definename = (string)_dr["definename"];
				_itemlevel = (int)_dr["itemlevel"];
				_levelup = (string)_dr["levelup"];
				_buymoney = (int)_dr["buymoney"];
				_sellmoney = (int)_dr["sellmoney"];
				// materialname1 and materialname2 are read as ints despite their names, so these
				// columns must store Int32 values, not text.
				_materialname1 = (int)_dr["materialname1"];
				_payvalue1 = (int)_dr["payvalue1"];
				_materialname2 = (int)_dr["materialname2"];
				_payvalue2 = (int)_dr["payvalue2"];
				_hp_max = (int)_dr["hp_max"];
				_sp_max = (int)_dr["sp_max"];
				_atk = (int)_dr["atk"];
				_def = (int)_dr["def"];
				_spd = (int)_dr["spd"];
				_critical = (int)_dr["critical"];
				_avoide = (int)_dr["avoide"];
				// The eight tol_ columns are read in a fixed order (fire, water, thunder, light,
				// dark, res, prs, mrs). GetCharactorDB and GetMonsterDB use the same order.
				_tol_fire = (int)_dr["tol_fire"];
				_tol_water = (int)_dr["tol_water"];
				_tol_thunder = (int)_dr["tol_thunder"];
				_tol_light = (int)_dr["tol_light"];
				_tol_dark = (int)_dr["tol_dark"];
				_tol_res = (int)_dr["tol_res"];
				_tol_prs = (int)_dr["tol_prs"];
				_tol_mrs = (int)_dr["tol_mrs"];
				_adventurerskill = (int)_dr["adventurerskill"];
				_detailstext1 = (string)_dr["detailstext1"];
				// Twenty-eight positional arguments, twenty-five of them ints. Neighbours such as
				// _buymoney and _sellmoney or _atk and _def can be swapped without a compile
				// error, so this order must match ItemData's constructor.
				_wk = new ItemData(_id, _itemno, _definename, _itemlevel, _levelup, _buymoney, _sellmoney,
							 _materialname1, _payvalue1, _materialname2, _payvalue2, _hp_max, _sp_max, _atk,
								 _def, _spd, _critical, _avoide, 
								 _tol_fire, _tol_water, _tol_thunder, _tol_light, _tol_dark,
						 _tol_res, _tol_prs, _tol_mrs, _adventurerskill, _detailstext1);

				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Reads five columns per row (id, definename, showname, iconimage and groupid) and turns
		/// each row into one ItemSkillCategory.
		/// </summary>
		public List<ItemSkillCategory> GetItemSkillCategoryDB(string foldername, string tablename)
		{


			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _definename = string.Empty;
			string _showname = string.Empty;
			string _iconimage = string.Empty;
			int _groupid;

			List<ItemSkillCategory> _db = new List<ItemSkillCategory>();
			ItemSkillCategory _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_showname = (string)_dr["showname"];
				_iconimage = (string)_dr["iconimage"];
				_groupid = (int)_dr["groupid"];
				_wk = new ItemSkillCategory(_id, _definename, _showname, _iconimage, _groupid);
				// Appends in row order. Ids are not checked for duplicates.
				_db.Add(_wk);
			}
			return _db;
		}
		/// <summary>
		/// Builds one Charactor per row from identity strings, class, equip class and race ids, an
		/// employment cost, and initial and max values for hp, sp, atk, def and spd. It also reads
		/// critical, avoide, eight resistances and a growtype string.
		/// </summary>
		public List<Charactor> GetCharactorDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _definename = string.Empty;
			string _name = string.Empty;
			string _imagegroup= string.Empty;
			// _class_name, _equipclass and _race are ints despite their names, so the columns must
			// hold Int32 values. Their zero initialisers have no effect, since each row overwrites
			// them.
			int _class_name = 0;
			int _equipclass = 0;
			int _race = 0;
			int _employcost;
			int _hp_ini;
			int _hp_max;
			int _sp_ini;
			int _sp_max;
			int _atk_ini;
			int _atk_max;
			int _def_ini;
			int _def_max;
			int _spd_ini;
			int _spd_max;
			int _critical;
			int _avoide;
			int _tol_fire;
			int _tol_water;
			int _tol_thunder;
			int _tol_light;
			int _tol_dark;
			int _tol_res;
			int _tol_prs;
			int _tol_mrs;
			// growtype is kept as a string. The experience table also has a growtype column, but
			// this class does not match the two.
			string _growtype = string.Empty;


			List<Charactor> _db = new List<Charactor>();
			Charactor _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_name = (string)_dr["name"];
				_imagegroup = (string)_dr["imagegroup"];
				_class_name = (int)_dr["class_name"];
				_equipclass = (int)_dr["equipclass"];
				_race = (int)_dr["race"];
				_employcost = (int)_dr["employcost"];
				// Stats are read as ini/max pairs in the order hp, sp, atk, def, spd. The
				// constructor takes them in the same interleaved order.
				_hp_ini = (int)_dr["hp_ini"];
				_hp_max = (int)_dr["hp_max"];
				_sp_ini = (int)_dr["sp_ini"];
				_sp_max = (int)_dr["sp_max"];
				_atk_ini = (int)_dr["atk_ini"];
				_atk_max = (int)_dr["atk_max"];
				_def_ini = (int)_dr["def_ini"];
				_def_max = (int)_dr["def_max"];
				_spd_ini = (int)_dr["spd_ini"];
				_spd_max = (int)_dr["spd_max"];
				_critical = (int)_dr["critical"];
				_avoide = (int)_dr["avoide"];
				_tol_fire = (int)_dr["tol_fire"];
				_tol_water = (int)_dr["tol_water"];
				_tol_thunder = (int)_dr["tol_thunder"];
				_tol_light = (int)_dr["tol_light"];
				_tol_dark = (int)_dr["tol_dark"];
				_tol_res = (int)_dr["tol_res"];
				_tol_prs = (int)_dr["tol_prs"];
				_tol_mrs = (int)_dr["tol_mrs"];
				_growtype = (string)_dr["growtype"];
				
				// Twenty-nine positional arguments, twenty-five of them ints. The ini/max pairs
				// are easy to swap unnoticed, so keep this sequence matched to Charactor's
				// constructor.
				_wk = new Charactor(
					_id, 
					_definename,
					_name,
					_imagegroup,
					_class_name,
					_equipclass,_race,_employcost,_hp_ini,
						 _hp_max,_sp_ini,_sp_max,_atk_ini,
						 _atk_max,_def_ini,_def_max,_spd_ini,
						 _spd_max,_critical,_avoide,_tol_fire,
						 _tol_water,_tol_thunder,_tol_light, 
						 _tol_dark,_tol_res,_tol_prs,_tol_mrs,
						 _growtype
						);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Reads guild events from the table Setup names gd_gildevent. Each row has a name, a
		/// character id, a variableflag string with its variablevalue int, and a script file name
		/// and label.
		/// </summary>
		public List<GuildEvent> GetGuildEventDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _gildeventname = string.Empty;
			int _charactorid;
			string _variableflag = string.Empty;
			int _variablevalue;
			string _scriptfilename = string.Empty;
			string _scriptlabel = string.Empty;

			List<GuildEvent> _db = new List<GuildEvent>();
			GuildEvent _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				// The column is gildeventname, spelled with gild like the table names.
				_gildeventname = (string)_dr["gildeventname"];
				_charactorid = (int)_dr["charactorid"];
				_variableflag = (string)_dr["variableflag"];
				_variablevalue = (int)_dr["variablevalue"];
				_scriptfilename = (string)_dr["scriptfilename"];
				_scriptlabel = (string)_dr["scriptlabel"];

				// Seven arguments in column order. Apart from _id, only _charactorid and
				// _variablevalue are ints.
				_wk = new GuildEvent
					(_id,
						 _gildeventname,
						 _charactorid,
						 _variableflag,
						 _variablevalue,
						 _scriptfilename,
						 _scriptlabel
						);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Reads guild messages. Each row repeats a gildeventname and charactorid and adds a
		/// speaker name, a voice file and the message text.
		/// </summary>
		public List<GuildMessage> GetGuildMessageDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _gildeventname = string.Empty;
			int _charactorid;
			string _charactorname = string.Empty;
			string _voicefile = string.Empty;
			string _messagetext = string.Empty;

			List<GuildMessage> _db = new List<GuildMessage>();
			GuildMessage _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				// gd_gildevent has the same gildeventname and charactorid columns. This class
				// loads both lists separately and never matches one against the other.
				_gildeventname = (string)_dr["gildeventname"];
				_charactorid = (int)_dr["charactorid"];
				_charactorname = (string)_dr["charactorname"];
				_voicefile = (string)_dr["voicefile"];
				_messagetext = (string)_dr["messagetext"];

				_wk = new GuildMessage
					(_id,
						 _gildeventname,
						 _charactorid,
						 _charactorname,
						 _voicefile,
						 _messagetext
						);
				_db.Add(_wk);
			}
			return _db;

		}

		/// <summary>
		/// Reads guild level rows. This is the one loader whose first column is not an id:
		/// levelvalue comes first, then fame, hire, pay, item and side-quest values, all ints.
		/// </summary>
		public List<GuildLevel> GetGuildLevelDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _levelvalue;
			int _famevalue;
			int _maxhirevalue;
			int _paymoney;
			int _maxitemvalue;
			int _maxsidequestvalue;

			List<GuildLevel> _db = new List<GuildLevel>();
			GuildLevel _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				// Rows are kept in table order and not sorted by levelvalue. Index n in the list
				// is the table's nth row, not necessarily level n.
				_levelvalue = (int)_dr["levelvalue"];
				_famevalue = (int)_dr["famevalue"];
				_maxhirevalue = (int)_dr["maxhirevalue"];
				_paymoney = (int)_dr["paymoney"];
				_maxitemvalue = (int)_dr["maxitemvalue"];
				_maxsidequestvalue = (int)_dr["maxsidequestvalue"];

				// Six ints in a row, so any two can be swapped without a compile error. This order
				// must match GuildLevel's constructor.
				_wk = new GuildLevel
							(_levelvalue, _famevalue,
						  _maxhirevalue, _paymoney,
						  _maxitemvalue, _maxsidequestvalue
						);
				_db.Add(_wk);
			}
			return _db;
		}



		/// <summary>
		/// Reads guild structures: id, name, object image, x and y positions as ints, a group id
		/// and two description strings.
		/// </summary>
		public List<GuildStructure> GetGuildStructureDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _name = string.Empty;
			string _objimage = string.Empty;
			int _x_position;
			int _y_position;
			int _groupid;
			string _description = string.Empty;
			string _description2 = string.Empty;

			List<GuildStructure> _db = new List<GuildStructure>();
			GuildStructure _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_name = (string)_dr["name"];
				_objimage = (string)_dr["objimage"];
				// x_position and y_position must be stored as Int32. A floating-point column fails
				// the cast.
				_x_position = (int)_dr["x_position"];
				_y_position = (int)_dr["y_position"];
				_groupid = (int)_dr["groupid"];
				_description = (string)_dr["description"];
				_description2 = (string)_dr["description2"];

				_wk = new GuildStructure
							(_id, _name, _objimage,
						  _x_position, _y_position, _groupid,
						  _description, _description2
						);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Reads per-level structure rows. objid and struct_level are followed by paymoney and
		/// three resource costs, then effect, eff_percent, eff_actualvalue and gildlevel.
		/// </summary>
		public List<GuildStructureData> GetGuildStructureDataDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			int _objid;
			int _paymoney;
			int _struct_level;
			string _levelup = string.Empty;
			int _cost_stone;
			int _cost_wood;
			int _cost_cloth;
			string _effect = string.Empty;
			int _eff_percent;
			int _eff_actualvalue;
			int _gildlevel;

			List<GuildStructureData> _db = new List<GuildStructureData>();
			GuildStructureData _wk = null;

			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_objid = (int)_dr["objid"];
				_paymoney = (int)_dr["paymoney"];
				_struct_level = (int)_dr["struct_level"];
				_levelup = (string)_dr["levelup"];
				// Costs come from three separate columns, stone, wood and cloth, and are passed in
				// that order.
				_cost_stone = (int)_dr["cost_stone"];
				_cost_wood = (int)_dr["cost_wood"];
				_cost_cloth = (int)_dr["cost_cloth"];
				_effect = (string)_dr["effect"];
				_eff_percent = (int)_dr["eff_percent"];
				_eff_actualvalue = (int)_dr["eff_actualvalue"];
				_gildlevel = (int)_dr["gildlevel"];
				// Twelve arguments, ten of them ints. _cost_stone, _cost_wood and _cost_cloth sit
				// side by side and must stay in the constructor's order.
				_wk = new GuildStructureData
							(_id, _objid, _paymoney,
						  _struct_level, _levelup,
						  _cost_stone, _cost_wood,
						  _cost_cloth, _effect,
						  _eff_percent, _eff_actualvalue,
						  _gildlevel
						);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one CombatSkillData per row. It reads a header (id, skillno, definename,
		/// itemlevel, levelup, detailstext3), three material and amount pairs, then four effect
		/// slots of eleven columns each, with a join string after each of the first three slots.
		/// </summary>
		public List<CombatSkillData> GetCombatSkillDataDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			int _skillno;
			string _definename = string.Empty;
			int _itemlevel;
			string _levelup = string.Empty;
			string _detailstext3 = string.Empty;
			int _materialname1;
			int _payvalue1;
			int _materialname2;
			int _payvalue2;
			int _materialname3;
			int _payvalue3;
			string _eff_name1 = string.Empty;
			string _eff_variable1 = string.Empty;
			string _eff_attribute1 = string.Empty;
			string _eff_element1 = string.Empty;
			int _eff_accrate1;
			int _eff_power1;
			int _eff_turn1;
			string _eff_range1 = string.Empty;
			string _eff_target1 = string.Empty;
			int _eff_time1;
			string _eff_hiteffect1 = string.Empty;
			// join1 to join3 follow slots one to three. Slot four has no join column, so four
			// slots take three joins.
			string _join1 = string.Empty;
			string _eff_name2 = string.Empty;
			string _eff_variable2 = string.Empty;
			string _eff_attribute2 = string.Empty;
			string _eff_element2 = string.Empty;
			int _eff_accrate2;
			int _eff_power2;
			int _eff_turn2;
			string _eff_range2 = string.Empty;
			string _eff_target2 = string.Empty;
			int _eff_time2;
			string _eff_hiteffect2 = string.Empty;
			string _join2 = string.Empty;
			string _eff_name3 = string.Empty;
			string _eff_variable3 = string.Empty;
			string _eff_attribute3 = string.Empty;
			string _eff_element3 = string.Empty;
			int _eff_accrate3;
			int _eff_power3;
			int _eff_turn3;
			string _eff_range3 = string.Empty;
			string _eff_target3 = string.Empty;
			int _eff_time3;
			string _eff_hiteffect3 = string.Empty;
			string _join3 = string.Empty;
			string _eff_name4 = string.Empty;
			string _eff_variable4 = string.Empty;
			string _eff_attribute4 = string.Empty;
			string _eff_element4 = string.Empty;
			int _eff_accrate4;
			int _eff_power4;
			int _eff_turn4;
			string _eff_range4 = string.Empty;
			string _eff_target4 = string.Empty;
			int _eff_time4;
			string _eff_hiteffect4 = string.Empty;
			List<CombatSkillData> _db = new List<CombatSkillData>();
			CombatSkillData _wk = null;
			// Every row must supply all fifty-nine columns with the exact types cast below. A
			// DBNull in any of them, including slot four, throws InvalidCastException.
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_skillno = (int)_dr["skillno"];
				_definename = (string)_dr["definename"];
				_itemlevel = (int)_dr["itemlevel"];
				_levelup = (string)_dr["levelup"];
				// Only detailstext3 is read from this table. There are no detailstext1 or
				// detailstext2 columns here.
				_detailstext3 = (string)_dr["detailstext3"];
				_materialname1 = (int)_dr["materialname1"];
				_payvalue1 = (int)_dr["payvalue1"];
				_materialname2 = (int)_dr["materialname2"];
				_payvalue2 = (int)_dr["payvalue2"];
				_materialname3 = (int)_dr["materialname3"];
				_payvalue3 = (int)_dr["payvalue3"];
				// Each slot is read in the same order: name, variable, attribute, element,
				// accrate, power, turn, range, target, time, hiteffect, with the join after it for
				// slots one to three.
				_eff_name1 = (string)_dr["eff_name1"];
				_eff_variable1 = (string)_dr["eff_variable1"];
				_eff_attribute1 = (string)_dr["eff_attribute1"];
				_eff_element1 = (string)_dr["eff_element1"];
				_eff_accrate1 = (int)_dr["eff_accrate1"];
				_eff_power1 = (int)_dr["eff_power1"];
				_eff_turn1 = (int)_dr["eff_turn1"];
				_eff_range1 = (string)_dr["eff_range1"];
				_eff_target1 = (string)_dr["eff_target1"];
				_eff_time1 = (int)_dr["eff_time1"];
				_eff_hiteffect1 = (string)_dr["eff_hiteffect1"];
				_join1 = (string)_dr["join1"];
				_eff_name2 = (string)_dr["eff_name2"];
				_eff_variable2 = (string)_dr["eff_variable2"];
				_eff_attribute2 = (string)_dr["eff_attribute2"];
				_eff_element2 = (string)_dr["eff_element2"];
				_eff_accrate2 = (int)_dr["eff_accrate2"];
				_eff_power2 = (int)_dr["eff_power2"];
				_eff_turn2 = (int)_dr["eff_turn2"];
				_eff_range2 = (string)_dr["eff_range2"];
				_eff_target2 = (string)_dr["eff_target2"];
				_eff_time2 = (int)_dr["eff_time2"];
				_eff_hiteffect2 = (string)_dr["eff_hiteffect2"];
				_join2 = (string)_dr["join2"];
				_eff_name3 = (string)_dr["eff_name3"];
				_eff_variable3 = (string)_dr["eff_variable3"];
				_eff_attribute3 = (string)_dr["eff_attribute3"];
				_eff_element3 = (string)_dr["eff_element3"];
				_eff_accrate3 = (int)_dr["eff_accrate3"];
				_eff_power3 = (int)_dr["eff_power3"];
				_eff_turn3 = (int)_dr["eff_turn3"];
				_eff_range3 = (string)_dr["eff_range3"];
				_eff_target3 = (string)_dr["eff_target3"];
				_eff_time3 = (int)_dr["eff_time3"];
				_eff_hiteffect3 = (string)_dr["eff_hiteffect3"];
				_join3 = (string)_dr["join3"];
				_eff_name4 = (string)_dr["eff_name4"];
				_eff_variable4 = (string)_dr["eff_variable4"];
				_eff_attribute4 = (string)_dr["eff_attribute4"];
				_eff_element4 = (string)_dr["eff_element4"];
				_eff_accrate4 = (int)_dr["eff_accrate4"];
				_eff_power4 = (int)_dr["eff_power4"];
				_eff_turn4 = (int)_dr["eff_turn4"];
				_eff_range4 = (string)_dr["eff_range4"];
				_eff_target4 = (string)_dr["eff_target4"];
				_eff_time4 = (int)_dr["eff_time4"];
				_eff_hiteffect4 = (string)_dr["eff_hiteffect4"];
				// Fifty-nine positional arguments: six header values, six material values, and
				// four slots of eleven with three joins between them. Every slot repeats the same
				// type pattern, so two slots, or two same-typed fields, can be swapped without a
				// compile error. Compare against CombatSkillData's parameter list when adding a
				// column.
				_wk = new CombatSkillData(_id, _skillno, _definename, _itemlevel,
										  _levelup, _detailstext3, _materialname1, _payvalue1, _materialname2,_payvalue2,
										  _materialname3, _payvalue3, _eff_name1 , _eff_variable1 , _eff_attribute1,_eff_element1,
										  _eff_accrate1, _eff_power1, _eff_turn1, _eff_range1, _eff_target1, _eff_time1, _eff_hiteffect1,
										  _join1, _eff_name2, _eff_variable2, _eff_attribute2,
										  _eff_element2,_eff_accrate2,_eff_power2,_eff_turn2,_eff_range2,
										  _eff_target2,_eff_time2,_eff_hiteffect2,_join2, _eff_name3,
										  _eff_variable3,_eff_attribute3,_eff_element3,_eff_accrate3, _eff_power3,
										  _eff_turn3,_eff_range3,_eff_target3,_eff_time3,_eff_hiteffect3 ,_join3,
										  _eff_name4 ,_eff_variable4, _eff_attribute4,_eff_element4,_eff_accrate4,
										  _eff_power4,_eff_turn4,_eff_range4,_eff_target4,_eff_time4,  _eff_hiteffect4);

				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one SideQuest per row. Each row holds names and an icon, a stratum floor and
		/// area, reorder and requirement flags, order and report scripts, a week count, member
		/// limits and a guild level. It also holds three required and three added skill and level
		/// pairs, quest text and a reward block.
		/// </summary>
		public List<SideQuest> GetSideQuestDB(string foldername, string tablename)
		{
			// フォルダ作成
			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _definename = string.Empty;
			string _showname = string.Empty;
			string _showname_en = string.Empty;
			int _icon_sidequest;
			int _stratum_floor;
			int _stratum_area;
			int _reorderflag;
			string _requireflag = string.Empty;
			int _requireflagvalue;
			string _orderscript = string.Empty;
			string _reportscript = string.Empty;
			int _questweek;
			int _minmember;
			int _maxmember;
			int _nowgild_level;
			// Required skills are three skill and level pairs, read skill first, then level. The
			// add_ pairs below use the same layout.
			int _require_skill1;
			int _level_skill1;
			int _require_skill2;
			int _level_skill2;
			int _require_skill3;
			int _level_skill3;
			int _add_skill1;
			int _add_level1;
			int _add_skill2;
			int _add_level2;
			int _add_skill3;
			int _add_level3;
			string _quest_text = string.Empty;
			// The reward block reads icon, money, experience, five resource columns, three item
			// ids, an extra reward item, a hint text and fame, in that order.
			int _reward_icon;
			int _reward_money;
			int _reward_expvalue;
			int _reward_ore;
			int _reward_quartz;
			int _reward_stone;
			int _reward_wood;
			int _reward_cloth;
			int _reward_item1;
			int _reward_item2;
			int _reward_item3;
			int _add_reward_item;
			string _add_hint_text = string.Empty;
			int _reward_famevalue;


			List<SideQuest> _db = new List<SideQuest>();
			SideQuest _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_showname = (string)_dr["showname"];
				_showname_en = (string)_dr["showname_en"];
				_icon_sidequest = (int)_dr["icon_sidequest"];
				_stratum_floor = (int)_dr["stratum_floor"];
				_stratum_area = (int)_dr["stratum_area"];
				_reorderflag = (int)_dr["reorderflag"];
				_requireflag = (string)_dr["requireflag"];
				_requireflagvalue = (int)_dr["requireflagvalue"];
				_orderscript = (string)_dr["orderscript"];
				_reportscript = (string)_dr["reportscript"];
				_questweek = (int)_dr["questweek"];
				_minmember = (int)_dr["minmember"];
				_maxmember = (int)_dr["maxmember"];
				_nowgild_level = (int)_dr["nowgild_level"];
				_require_skill1 = (int)_dr["require_skill1"];
				_level_skill1 = (int)_dr["level_skill1"];
				_require_skill2 = (int)_dr["require_skill2"];
				_level_skill2 = (int)_dr["level_skill2"];
				_require_skill3 = (int)_dr["require_skill3"];
				_level_skill3 = (int)_dr["level_skill3"];
				_add_skill1 = (int)_dr["add_skill1"];
				_add_level1 = (int)_dr["add_level1"];
				_add_skill2 = (int)_dr["add_skill2"];
				_add_level2 = (int)_dr["add_level2"];
				_add_skill3 = (int)_dr["add_skill3"];
				_add_level3 = (int)_dr["add_level3"];
				_quest_text = (string)_dr["quest_text"];
				_reward_icon = (int)_dr["reward_icon"];
				_reward_money = (int)_dr["reward_money"];
				_reward_expvalue = (int)_dr["reward_expvalue"];
				_reward_ore = (int)_dr["reward_ore"];
				_reward_quartz = (int)_dr["reward_quartz"];
				_reward_stone = (int)_dr["reward_stone"];
				_reward_wood = (int)_dr["reward_wood"];
				_reward_cloth = (int)_dr["reward_cloth"];
				_reward_item1 = (int)_dr["reward_item1"];
				_reward_item2 = (int)_dr["reward_item2"];
				_reward_item3 = (int)_dr["reward_item3"];
				_add_reward_item = (int)_dr["add_reward_item"];
				_add_hint_text = (string)_dr["add_hint_text"];
				_reward_famevalue = (int)_dr["reward_famevalue"];

				// Forty-three positional arguments: thirty-five ints and eight strings. The skill
				// and level pairs and the reward ints are easy to misplace, so keep this list in
				// step with SideQuest's constructor.
				_wk = new SideQuest(_id, _definename, _showname, _showname_en, _icon_sidequest, _stratum_floor,
									 _stratum_area, _reorderflag, _requireflag, _requireflagvalue, _orderscript, _reportscript,
									 _questweek, _minmember, _maxmember, _nowgild_level, _require_skill1, _level_skill1,
									 _require_skill2, _level_skill2, _require_skill3, _level_skill3, _add_skill1, _add_level1,
									 _add_skill2, _add_level2, _add_skill3, _add_level3, _quest_text, _reward_icon, _reward_money, _reward_expvalue,
									 _reward_ore, _reward_quartz, _reward_stone, _reward_wood,
									 _reward_cloth, _reward_item1, _reward_item2, _reward_item3,
									 _add_reward_item, _add_hint_text, _reward_famevalue
									);
				_db.Add(_wk);
			}
			return _db;
		}
		/// <summary>
		/// Builds one ImageGroup per row: an id and thirty-eight strings. These name images,
		/// cut-ins with their sounds, an animation file, and voice entries for hiring, dungeon
		/// trips, battle starts, skills, results and dispatches.
		/// </summary>
		public List<ImageGroup> GetImageGroupDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int id;
			// These locals drop the leading underscore used elsewhere. They are still per-row
			// values that are overwritten on every pass.
			string definename = string.Empty;
			string identify = string.Empty;
			string icon_party_small = string.Empty;
			string icon_party_big = string.Empty;
			string icon_chara_select = string.Empty;
			string image_chara = string.Empty;
			string image_chara_zoom = string.Empty;
			string unit_gildevent = string.Empty;
			string icon_guld = string.Empty;
			string battle_status = string.Empty;
			string cutin_s = string.Empty;
			string se_cutin_s = string.Empty;
			string cutin_b = string.Empty;
			string se_cutin_b = string.Empty;
			string animefilename = string.Empty;
			string vo_employ = string.Empty;
			string vo_hire = string.Empty;
			string vo_dismiss = string.Empty;
			string vo_selectparty = string.Empty;
			string vo_breakparty = string.Empty;
			string vo_skillup = string.Empty;
			string vo_godungeon = string.Empty;
			string vo_getitem = string.Empty;
			string vo_trap = string.Empty;
			string vo_return = string.Empty;
			string vo_battlestart1 = string.Empty;
			string vo_battlestart2 = string.Empty;
			string vo_skill1 = string.Empty;
			string vo_skill2 = string.Empty;
			string vo_skill3 = string.Empty;
			string vo_skill4 = string.Empty;
			string vo_skill5 = string.Empty;
			string vo_result = string.Empty;
			string vo_impossible = string.Empty;
			string vo_dispatch1 = string.Empty;
			string vo_dispatch2 = string.Empty;
			string vo_dispatchresult1 = string.Empty;
			string vo_dispatchresult2 = string.Empty;



			// The list is called _image_group here instead of _db. It plays the same role and is
			// returned whole.
			List<ImageGroup> _image_group = new List<ImageGroup>();
			ImageGroup _wk = null;
			foreach (DataRow _dr in dataTable.Rows)
			{
				id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				identify = (string)_dr["identify"];
				icon_party_small = (string)_dr["icon_party_small"];
				icon_party_big = (string)_dr["icon_party_big"];
				icon_chara_select = (string)_dr["icon_chara_select"];
				image_chara = (string)_dr["image_chara"];
				image_chara_zoom = (string)_dr["image_chara_zoom"];
				unit_gildevent = (string)_dr["unit_gildevent"];
				icon_guld = (string)_dr["icon_guld"];
				battle_status = (string)_dr["battle_status"];
				cutin_s = (string)_dr["cutin_s"];
				se_cutin_s = (string)_dr["se_cutin_s"];
				cutin_b = (string)_dr["cutin_b"];
				se_cutin_b = (string)_dr["se_cutin_b"];
				animefilename= (string)_dr["animefilename"];
				vo_employ = (string)_dr["vo_employ"];
				vo_hire = (string)_dr["vo_hire"];
				vo_dismiss = (string)_dr["vo_dismiss"];
				vo_selectparty = (string)_dr["vo_selectparty"];
				vo_breakparty = (string)_dr["vo_breakparty"];
				vo_skillup = (string)_dr["vo_skillup"];
				vo_godungeon = (string)_dr["vo_godungeon"];
				vo_getitem = (string)_dr["vo_getitem"];
				vo_trap = (string)_dr["vo_trap"];
				vo_return = (string)_dr["vo_return"];
				vo_battlestart1 = (string)_dr["vo_battlestart1"];
				vo_battlestart2 = (string)_dr["vo_battlestart2"];
				vo_skill1 = (string)_dr["vo_skill1"];
				vo_skill2 = (string)_dr["vo_skill2"];
				vo_skill3 = (string)_dr["vo_skill3"];
				vo_skill4 = (string)_dr["vo_skill4"];
				vo_skill5 = (string)_dr["vo_skill5"];
				vo_result = (string)_dr["vo_result"];
				vo_impossible = (string)_dr["vo_impossible"];
				vo_dispatch1= (string)_dr["vo_dispatch1"];
				vo_dispatch2 = (string)_dr["vo_dispatch2"];
				vo_dispatchresult1= (string)_dr["vo_dispatchresult1"];
				vo_dispatchresult2= (string)_dr["vo_dispatchresult2"];

				// Thirty-nine arguments, all strings after id, so any two can trade places and
				// still compile. The order must match ImageGroup's constructor exactly.
				_wk = new ImageGroup(id, definename, identify,
					icon_party_small, icon_party_big, 
						 icon_chara_select,
						 image_chara, image_chara_zoom,
						 unit_gildevent, icon_guld,
						 battle_status,cutin_s, 
						 se_cutin_s, cutin_b,se_cutin_b,
						 animefilename , vo_employ, vo_hire,vo_dismiss,
						 vo_selectparty,vo_breakparty,vo_skillup,
						 vo_godungeon,vo_getitem,vo_trap,vo_return,
						 vo_battlestart1,vo_battlestart2,
						 vo_skill1,vo_skill2,vo_skill3,vo_skill4,vo_skill5,
						 vo_result,vo_impossible,vo_dispatch1,vo_dispatch2,
						 vo_dispatchresult1,vo_dispatchresult2
						);
				_image_group.Add(_wk);
			}
			return _image_group;
		}
		/// <summary>
		/// Reads four columns per row (id, racename, groupid and iconimage) and builds one Race
		/// from each.
		/// </summary>
		public List<Race> GetRaceDB(string foldername, string tablename)
		{
			
			CreateDBFolder(foldername, tablename);

			int id;
			string racename= string.Empty;
			int groupid;
			string iconimage= string.Empty;


			List<Race> _db = new List<Race>();
			Race _wk = null;

			foreach (DataRow _dr in dataTable.Rows)
			{
				// レコード数分ループ
				id = (int)_dr["id"];
				racename = (string)_dr["racename"];
				groupid = (int)_dr["groupid"];
				iconimage = (string)_dr["iconimage"];

				_wk = new Race(id,racename,groupid,iconimage);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one Hire per row: id, definename, a hire level, four equipment ids (weapon, armor
		/// and two accessories), a variableflag string with its variablevalue, and
		/// clearperiodvalue.
		/// </summary>
		public List<Hire> GetHireDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			int _id;
			string _definename = string.Empty;
			// Five ints are declared on one line. Each is assigned from the row before use.
			int _hirelevel, _equipWeapon, _equipArmor ,_equipAccessory1,_equipAccessory2;
			string _variableflag = string.Empty;
			int _variablevalue;
			int _clearperiodvalue;

			List<Hire> _hire = new List<Hire>();
			Hire _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename= (string)_dr["definename"];
				_hirelevel = (int)_dr["hirelevel"];
				// The equipment columns use mixed-case names, unlike every other column name read
				// in these loaders.
				_equipWeapon = (int)_dr["equipWeapon"];
				_equipArmor= (int)_dr["equipArmor"];
				_equipAccessory1= (int)_dr["equipAccessory1"];
				_equipAccessory2 = (int)_dr["equipAccessory2"];
				_variableflag = (string)_dr["variableflag"];
				_variablevalue= (int)_dr["variablevalue"];
				_clearperiodvalue= (int)_dr["clearperiodvalue"];
				_wk = new Hire(_id, _definename, _hirelevel,_equipWeapon,_equipArmor,_equipAccessory1 ,_equipAccessory2,_variableflag,_variablevalue,_clearperiodvalue);
				_hire.Add(_wk);
			}
			return _hire;
		}

		/// <summary>
		/// Builds one HireData per row from three ints: id, monthid and the hireflag column.
		/// </summary>
		public List<HireData> GetHireDataDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			int _id;
			
			int monthid;
			int hirevalue;

			List<HireData> _hire = new List<HireData>();
			HireData _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				monthid = (int)_dr["monthid"];
				// The hireflag column is stored in hirevalue and passed as the constructor's third
				// argument.
				hirevalue= (int)_dr["hireflag"];
				_wk = new HireData(_id, monthid, hirevalue);
				_hire.Add(_wk);
			}
			return _hire;
		}

		/// <summary>
		/// Builds one G_FontSetting per row: an id, a task name, font and material preset names,
		/// four colour strings, a size, two spacing values and two alignment strings.
		/// </summary>
		public List<G_FontSetting> GetG_FontSettingDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			int _id;
			string taskname = string.Empty;
			string fontaset = string.Empty;
			string materialpreset = string.Empty;
			string fontcolor = string.Empty;
			string fontcolor_off = string.Empty;
			string fontcolor_over = string.Empty;
			string fontcolor_on = string.Empty;
			int fontsize;
			double space_char;
			double space_par;
			string alignment_side = string.Empty;
			string alignment_length = string.Empty;

			List<G_FontSetting> _db = new List<G_FontSetting>();
			G_FontSetting _wk = null;

			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				taskname = (string)_dr["taskname"];
				// The column is spelled fontaset, and the local keeps that spelling.
				fontaset = (string)_dr["fontaset"];
				materialpreset = (string)_dr["materialpreset"];
				fontcolor = (string)_dr["fontcolor"];
				fontcolor_off = (string)_dr["fontcolor_off"];
				fontcolor_over = (string)_dr["fontcolor_over"];
				fontcolor_on = (string)_dr["fontcolor_on"];
				fontsize = (int)_dr["fontsize"];
				// space_char and space_par must be stored as Double. Other numeric types fail the
				// unboxing cast.
				space_char = (double)_dr["space_char"];
				space_par = (double)_dr["space_par"];
				alignment_side = (string)_dr["alignment_side"];
				alignment_length = (string)_dr["alignment_length"];
				
				_wk = new G_FontSetting
						(_id, taskname,fontaset ,
						 materialpreset,fontcolor,fontcolor_off,fontcolor_over,fontcolor_on,fontsize,
						 space_char,space_par,alignment_side,alignment_length
						 );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one Quest per row. Each row holds names and icons, a stratum floor and area with
		/// floor text, a quest mode and requirement flag, four preset character ids, scripts and
		/// text, and a goal icon and view. It also holds a reward level, achievement conditions, a
		/// low item pair, the reward block and achieveaction.
		/// </summary>
		public List<Quest> GetQuestDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			int _id;
			string _definename = string.Empty;
			string _showname = string.Empty;
			string _showname_en = string.Empty;
			int _icon_quest;
			int _stratum_floor;
			int _stratum_area;
			string _floortext = string.Empty;
			int _icon_questfloor;
			int _questmode;
			string _requireflag = string.Empty;
			int _requireflagvalue;
			int _setcharaid1;
			int _setcharaid2;
			int _setcharaid3;
			int _setcharaid4;
			string _orderscript = string.Empty;
			string _reportscript = string.Empty;
			string _quest_text = string.Empty;
			int _icon_goal;
			string _achievegoalview = string.Empty;
			int _rewardlevel;
			int _achievebattleset;
			int _achievebattlevalue;
			int _achievemonsterset;
			int _achievemonstervalue;
			int _achievedungeonset;
			int _achievedungeonvalue;
			// achieveitemset is a string, while every other achieve…set column is an int, so this
			// column must hold text.
			string _achieveitemset= string.Empty;
			int _achieveitemvalue;
			int _achieveplaceset;
			int _achieveplacevalue;
			int _lowitemno;
			int _lowitemvalue;
			int _reward_icon;
			int _reward_money;
			int _reward_expvalue;
			int _reward_ore;
			int _reward_quartz;
			int _reward_stone;
			int _reward_wood;
			int _reward_cloth;
			int _reward_item1;
			int _reward_item2;
			int _reward_item3;
			int _reward_famevalue;
			int _achieveaction;
			

			List<Quest> _db = new List<Quest>();
			Quest _wk = null;

			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_definename = (string)_dr["definename"];
				_showname = (string)_dr["showname"];
				_showname_en = (string)_dr["showname_en"];
				_icon_quest = (int)_dr["icon_quest"];
				_stratum_floor = (int)_dr["stratum_floor"];
				_stratum_area = (int)_dr["stratum_area"];
				_floortext = (string)_dr["floortext"];
				_icon_questfloor = (int)_dr["icon_questfloor"];
				_questmode = (int)_dr["questmode"];
				_requireflag = (string)_dr["requireflag"];
				_requireflagvalue = (int)_dr["requireflagvalue"];
				// setcharaid1 to setcharaid4 are four ints, read and passed in order.
				_setcharaid1= (int)_dr["setcharaid1"];
				_setcharaid2 = (int)_dr["setcharaid2"];
				_setcharaid3 = (int)_dr["setcharaid3"];
				_setcharaid4 = (int)_dr["setcharaid4"];
				_orderscript = (string)_dr["orderscript"];
				_reportscript = (string)_dr["reportscript"];
				_quest_text = (string)_dr["quest_text"];
				_icon_goal = (int)_dr["icon_goal"];
				_achievegoalview = (string)_dr["achievegoalview"];
				_rewardlevel = (int)_dr["rewardlevel"];
				// Achievement conditions come as set and value pairs for battle, monster, dungeon,
				// item and place, each read set first.
				_achievebattleset = (int)_dr["achievebattleset"];
				_achievebattlevalue= (int)_dr["achievebattlevalue"];
				_achievemonsterset = (int)_dr["achievemonsterset"];
				_achievemonstervalue = (int)_dr["achievemonstervalue"];
				_achievedungeonset = (int)_dr["achievedungeonset"];
				_achievedungeonvalue = (int)_dr["achievedungeonvalue"];
				_achieveitemset = (string)_dr["achieveitemset"];
				_achieveitemvalue= (int)_dr["achieveitemvalue"];
				_achieveplaceset = (int)_dr["achieveplaceset"];
				_achieveplacevalue = (int)_dr["achieveplacevalue"];
				_lowitemno = (int)_dr["lowitemno"];
				_lowitemvalue = (int)_dr["lowitemvalue"];
				_reward_icon = (int)_dr["reward_icon"];
				_reward_money = (int)_dr["reward_money"];
				
				_reward_expvalue= (int)_dr["reward_expvalue"];
				_reward_ore= (int)_dr["reward_ore"];
				_reward_quartz= (int)_dr["reward_quartz"];
				_reward_stone = (int)_dr["reward_stone"];
				_reward_wood= (int)_dr["reward_wood"];
				_reward_cloth = (int)_dr["reward_cloth"];
				_reward_item1 = (int)_dr["reward_item1"];

				_reward_item2 = (int)_dr["reward_item2"];
				_reward_item3 = (int)_dr["reward_item3"];
				
				_reward_famevalue = (int)_dr["reward_famevalue"];
				// achieveaction is read last, after reward_famevalue, and is also the last
				// constructor argument.
				_achieveaction = (int)_dr["achieveaction"];

				// Forty-seven positional arguments, thirty-seven of them ints. Swapping same-typed
				// neighbours compiles without complaint, so keep this sequence matched to Quest's
				// constructor.
				_wk = new Quest
							(_id, _definename, _showname, _showname_en,
							 _icon_quest, _stratum_floor, _stratum_area, _floortext, _icon_questfloor,
							 _questmode, _requireflag, _requireflagvalue , 
							 _setcharaid1, _setcharaid2,_setcharaid3,_setcharaid4,
							 _orderscript,_reportscript, _quest_text, _icon_goal,_achievegoalview,
							 _rewardlevel,_achievebattleset,_achievebattlevalue,
							 _achievemonsterset,_achievemonstervalue,
							 _achievedungeonset,_achievedungeonvalue,_achieveitemset,_achieveitemvalue,_achieveplaceset,_achieveplacevalue,
							 _lowitemno,_lowitemvalue,_reward_icon,_reward_money,_reward_expvalue,
							 _reward_ore, _reward_quartz, _reward_stone, _reward_wood,
							  _reward_cloth, _reward_item1, _reward_item2, _reward_item3,
							  _reward_famevalue, _achieveaction
							 );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one Month per row: an id, a name, Japanese and English display names, an
		/// image_tip string and four weekevent strings.
		/// </summary>
		public List<Month> GetMonthDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			int _id;
			string name = string.Empty;
			string showname_jp= string.Empty;
			string showname_en = string.Empty;
			string image_tip = string.Empty;
			string weekevent1 = string.Empty;
			string weekevent2 = string.Empty;
			string weekevent3 = string.Empty;
			string weekevent4 = string.Empty;


			List<Month> _db = new List<Month>();
			Month _wk = null;

			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				name = (string)_dr["name"];
				showname_jp = (string)_dr["showname_jp"];
				showname_en = (string)_dr["showname_en"];
				image_tip = (string)_dr["image_tip"];
				weekevent1 = (string)_dr["weekevent1"];
				weekevent2 = (string)_dr["weekevent2"];
				weekevent3 = (string)_dr["weekevent3"];
				weekevent4= (string)_dr["weekevent4"];
				

				_wk = new Month
							(_id, name,
							 showname_jp, showname_en,
							 image_tip, weekevent1 , weekevent2, weekevent3 ,
							 weekevent4
							 );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one Experience per row: growtype, levelvalue and expvalue, then five combatskill
		/// ints and four adventurerskill ints.
		/// </summary>
		public List<Experience> GetExperienceDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int id;
			// These locals have no initialiser, including the string growtype. Each is assigned
			// from the row before the constructor uses it.
			string growtype;
			int levelvalue;
			int expvalue;
			int combatskill1;
			int combatskill2;
			int combatskill3;
			int combatskill4;
			int combatskill5;
			int adventurerskill1;
			int adventurerskill2;
			int adventurerskill3;
			int adventurerskill4;
			List<Experience> _db = new List<Experience>();
			Experience _wk = null;

			foreach (DataRow _dr in dataTable.Rows)
			{
				id= (int)_dr["id"];
				growtype= (string)_dr["growtype"];
				levelvalue = (int)_dr["levelvalue"];
				expvalue = (int)_dr["expvalue"];
				combatskill1= (int)_dr["combatskill1"];
				combatskill2= (int)_dr["combatskill2"];
				combatskill3 = (int)_dr["combatskill3"];
				combatskill4 = (int)_dr["combatskill4"];
				combatskill5 = (int)_dr["combatskill5"];
				adventurerskill1= (int)_dr["adventurerskill1"];
				adventurerskill2 = (int)_dr["adventurerskill2"];
				adventurerskill3 = (int)_dr["adventurerskill3"];
				adventurerskill4= (int)_dr["adventurerskill4"];

				// Thirteen arguments, twelve of them ints. The skill columns are passed in numeric
				// order.
				_wk = new Experience
						(id, growtype,
						  levelvalue, expvalue,
						  combatskill1, combatskill2, combatskill3, combatskill4, combatskill5,
						   adventurerskill1, adventurerskill2, adventurerskill3, adventurerskill4
						  );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one RandomGroup per row from just an id and randomgroup_name.
		/// </summary>
		public List<RandomGroup> GetRandomGroupDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string randomgroup_name = string.Empty;

			List<RandomGroup> _db = new List<RandomGroup>();
			RandomGroup _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				// レコード数分ループ
				_id = (int)_dr["id"];
				randomgroup_name= (string)_dr["randomgroup_name"];


				_wk = new RandomGroup
						(_id, randomgroup_name
						  );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one RandomGroupData per row. Each row has a no column and an id column, plus
		/// randomgroup_name, monstergroupid1 and a level_min1 to level_max1 range.
		/// </summary>
		public List<RandomGroupData> GetRandomGroupDataDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _no;
			int _id;
			string randomgroup_name = string.Empty;
			int monstergroupid1;
			int level_min1;
			int level_max1;
		
			List<RandomGroupData> _db = new List<RandomGroupData>();
			RandomGroupData _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				// レコード数分ループ
				_no= (int)_dr["no"];
				// no and id are read as two separate ints. Neither is checked for uniqueness here.
				_id= (int)_dr["id"];
				randomgroup_name= (string)_dr["randomgroup_name"];
				monstergroupid1= (int)_dr["monstergroupid1"];
				level_min1= (int)_dr["level_min1"];
				level_max1= (int)_dr["level_max1"];

				// The monster group and level range columns carry a 1 suffix, and this loader
				// reads only that one set per row.
				_wk = new RandomGroupData
						(_no,_id, randomgroup_name, monstergroupid1 , level_min1, level_max1
						  );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one Dungeon per row, keyed by floorid rather than id. Each row holds names, a map
		/// file name, dungeon and battle music, a battle background, a name image and a floor
		/// description.
		/// </summary>
		public List<Dungeon> GetDungeonDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _floorid;
			string definename = string.Empty;
			string showname = string.Empty;
			string mapfilename = string.Empty;
			string dungeonbgm = string.Empty;
			string battlebgm = string.Empty;
			string battlebackground = string.Empty;
			string shownameimage = string.Empty;
			string floordescription = string.Empty;
			

			List<Dungeon> _db = new List<Dungeon>();
			Dungeon _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				// レコード数分ループ
				_floorid= (int)_dr["floorid"];
				definename= (string)_dr["definename"];
				showname= (string)_dr["showname"];
				mapfilename= (string)_dr["mapfilename"];
				dungeonbgm= (string)_dr["dungeonbgm"];
				battlebgm= (string)_dr["battlebgm"];
				battlebackground= (string)_dr["battlebackground"];
				shownameimage= (string)_dr["shownameimage"];
				floordescription= (string)_dr["floordescription"];


				_wk = new Dungeon
						(_floorid, definename,showname,mapfilename,dungeonbgm,battlebgm,battlebackground
						, shownameimage,floordescription
						  );
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one DungeonFish per row: id, definename, nextrespawnflag and five fishrate
		/// columns. The mine and gather loaders below use this same layout.
		/// </summary>
		public List<DungeonFish> GetDungeonFishDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			int nextrespawnflag;
			int fishrate01;
			int fishrate02;
			int fishrate03;
			int fishrate04;
			int fishrate05;

			List<DungeonFish> _db = new List<DungeonFish>();
			DungeonFish _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				nextrespawnflag = (int)_dr["nextrespawnflag"];
				// fishrate01 to fishrate05 are five separate ints, passed in order. No total or
				// range is checked here.
				fishrate01 = (int)_dr["fishrate01"];
				fishrate02 = (int)_dr["fishrate02"];
				fishrate03 = (int)_dr["fishrate03"];
				fishrate04 = (int)_dr["fishrate04"];
				fishrate05 = (int)_dr["fishrate05"];

				_wk = new DungeonFish(_id, definename, nextrespawnflag, fishrate01, fishrate02, fishrate03, fishrate04, fishrate05);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one DungeonFishData per row from six ints: its own id, a masterid, a number, a
		/// classvalue, a fishid and a fishvalue.
		/// </summary>
		public List<DungeonFishData> GetDungeonFishDataDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			int masterid;
			int number;
			int classvalue;
			int fishid;
			int fishvalue;

			List<DungeonFishData> _db = new List<DungeonFishData>();
			DungeonFishData _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				// レコード数分ループ
				
				_id = (int)_dr["id"];
				// masterid is read as a plain int. No link to the DungeonFish list is made while
				// loading.
				masterid = (int)_dr["masterid"];
				number= (int)_dr["number"];
				classvalue= (int)_dr["classvalue"];
				fishid= (int)_dr["fishid"];
				fishvalue= (int)_dr["fishvalue"];

				// Six ints in a row, so any swap compiles. masterid, number and classvalue must
				// stay in the constructor's order.
				_wk = new DungeonFishData(_id, masterid, number,classvalue, fishid,fishvalue);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one DungeonTrap per row: two respawn flags, a removal level, a target value, hp
		/// and sp damage values, and activation and removal messages.
		/// </summary>
		public List<DungeonTrap> GetDungeonTrapDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			int respawnflag;
			int nextrespawnflag;
			int removetrap_lv;
			int targetvalue;
			int hpdamagevalue;
			int spdamagevalue;
			string activate_message = string.Empty;
			string remove_message = string.Empty;

			List<DungeonTrap> _db = new List<DungeonTrap>();
			DungeonTrap _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				respawnflag = (int)_dr["respawnflag"];
				nextrespawnflag = (int)_dr["nextrespawnflag"];
				removetrap_lv = (int)_dr["removetrap_lv"];
				targetvalue = (int)_dr["targetvalue"];
				hpdamagevalue = (int)_dr["hpdamagevalue"];
				spdamagevalue = (int)_dr["spdamagevalue"];
				activate_message = (string)_dr["activate_message"];
				remove_message = (string)_dr["remove_message"];
				_wk = new DungeonTrap(_id, definename, respawnflag, nextrespawnflag, removetrap_lv, targetvalue, hpdamagevalue,spdamagevalue, activate_message, remove_message);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one DungeonCell per row. Each row holds floor and tile ids, an image name, and
		/// ids for the event, group, chest, gather, mine, fish and trap tied to the cell. It also
		/// holds an adventurer skill id and level with two messages, a lock flag with two messages,
		/// and jumpfloor.
		/// </summary>
		public List<DungeonCell> GetDungeonCellDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			int floorid;
			int tiledid;
			string imagename = string.Empty;
			int defineeventid;
			int definegroupid;
			int definechestid;
			int definegatherid;
			int definemineid;
			int definefishid;
			int definetrapid;
			int advskillid;
			int advskilllevelvalue;
			string advskillunlockmsg = string.Empty;
			string advskilllockmsg = string.Empty;
			string lock_flg = string.Empty;
			string unlock_message = string.Empty;
			string lock_message = string.Empty;
			int jumpfloor;
			
			List<DungeonCell> _db = new List<DungeonCell>();
			DungeonCell _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				floorid= (int)_dr["floorid"];
				// The column is spelled tiledid.
				tiledid = (int)_dr["tiledid"];
				imagename = (string)_dr["imagename"];
				// Seven define…id ints are read in the order event, group, chest, gather, mine,
				// fish, trap. The constructor takes them in the same order.
				defineeventid = (int)_dr["defineeventid"];
				definegroupid = (int)_dr["definegroupid"];
				definechestid = (int)_dr["definechestid"];
				definegatherid = (int)_dr["definegatherid"];
				definemineid = (int)_dr["definemineid"];
				definefishid = (int)_dr["definefishid"];
				definetrapid = (int)_dr["definetrapid"];
				advskillid = (int)_dr["advskillid"];
				advskilllevelvalue = (int)_dr["advskilllevelvalue"];
				advskillunlockmsg = (string)_dr["advskillunlockmsg"];
				advskilllockmsg = (string)_dr["advskilllockmsg"];
				// lock_flg is read as a string, not an int, so the column must hold text.
				lock_flg = (string)_dr["lock_flg"];
				unlock_message = (string)_dr["unlock_message"];
				lock_message= (string)_dr["lock_message"];
				jumpfloor= (int)_dr["jumpfloor"];
				

				// Twenty positional arguments. The seven define…id ints side by side are the
				// easiest to misplace, so check them against DungeonCell's constructor when
				// editing.
				_wk = new DungeonCell(_id, definename,floorid, tiledid , imagename,
									  defineeventid,definegroupid, definechestid, definegatherid, definemineid,
									  definefishid, definetrapid, advskillid, advskilllevelvalue,advskillunlockmsg,
									  advskilllockmsg,lock_flg,unlock_message, lock_message,jumpfloor);
				_db.Add(_wk);
			}
			return _db;
		}


		/// <summary>
		/// Same layout as GetDungeonFishDB, with minerate01 to minerate05 in place of the fish
		/// rates.
		/// </summary>
		public List<DungeonMine> GetDungeonMineDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			int nextrespawnflag;
			int minerate01;
			int minerate02;
			int minerate03;
			int minerate04;
			int minerate05;

			List<DungeonMine> _db = new List<DungeonMine>();
			DungeonMine _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				nextrespawnflag = (int)_dr["nextrespawnflag"];
				minerate01 = (int)_dr["minerate01"];
				minerate02 = (int)_dr["minerate02"];
				minerate03 = (int)_dr["minerate03"];
				minerate04 = (int)_dr["minerate04"];
				minerate05 = (int)_dr["minerate05"];

				_wk = new DungeonMine(_id, definename, nextrespawnflag, minerate01, minerate02, minerate03, minerate04, minerate05);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Same layout as GetDungeonFishDataDB. The id column here is spelled minerid and the
		/// amount column is minevalue.
		/// </summary>
		public List<DungeonMineData> GetDungeonMineDataDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			int masterid;
			int number;
			int classvalue;
			int minerid;
			int minevalue;

			List<DungeonMineData> _db = new List<DungeonMineData>();
			DungeonMineData _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				
				_id = (int)_dr["id"];
				masterid = (int)_dr["masterid"];
				number = (int)_dr["number"];
				classvalue = (int)_dr["classvalue"];
				minerid = (int)_dr["minerid"];
				minevalue = (int)_dr["minevalue"];

				_wk = new DungeonMineData(_id, masterid, number, classvalue, minerid, minevalue);
				_db.Add(_wk);
			}
			return _db;
		}


		/// <summary>
		/// Same layout as GetDungeonFishDB, reading gatherrate01 to gatherrate05.
		/// </summary>
		public List<DungeonGather> GetDungeonGatherDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			int nextrespawnflag;
			int gatherrate01;
			int gatherrate02;
			int gatherrate03;
			int gatherrate04;
			int gatherrate05;

			List<DungeonGather> _db = new List<DungeonGather>();
			DungeonGather _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				nextrespawnflag = (int)_dr["nextrespawnflag"];
				gatherrate01 = (int)_dr["gatherrate01"];
				gatherrate02 = (int)_dr["gatherrate02"];
				gatherrate03 = (int)_dr["gatherrate03"];
				gatherrate04 = (int)_dr["gatherrate04"];
				gatherrate05 = (int)_dr["gatherrate05"];

				_wk = new DungeonGather(_id, definename, nextrespawnflag, gatherrate01, gatherrate02, gatherrate03, gatherrate04, gatherrate05);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Same layout as the fish and mine data loaders, reading gatherid and gathervalue.
		/// </summary>
		public List<DungeonGatherData> GetDungeonGatherDataDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			int masterid;
			int number;
			int classvalue;
			int gatherid;
			int gathervalue;

			List<DungeonGatherData> _db = new List<DungeonGatherData>();
			DungeonGatherData _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				
				_id = (int)_dr["id"];
				masterid = (int)_dr["masterid"];
				number = (int)_dr["number"];
				classvalue = (int)_dr["classvalue"];
				gatherid = (int)_dr["gatherid"];
				gathervalue = (int)_dr["gathervalue"];

				_wk = new DungeonGatherData(_id, masterid, number, classvalue, gatherid, gathervalue);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one DungeonChest per row: two respawn flags, mimickflag, an enemyid, five item id
		/// and rate pairs, and a rewardvalue.
		/// </summary>
		public List<DungeonChest> GetDungeonChestDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			int respawnflag;
			int nextrespawnflag;
			int mimickflag;
			int enemyid;
			int itemid01;
			int itemrate01;
			int itemid02;
			int itemrate02;
			int itemid03;
			int itemrate03;
			int itemid04;
			int itemrate04;
			int itemid05;
			int itemrate05;
			int rewardvalue;
			

			List<DungeonChest> _db = new List<DungeonChest>();
			DungeonChest _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				respawnflag = (int)_dr["respawnflag"];
				nextrespawnflag = (int)_dr["nextrespawnflag"];
				mimickflag = (int)_dr["mimickflag"];
				enemyid = (int)_dr["enemyid"];
				// Each pair is read id first, then rate. GetMonsterDB reads its drop pairs the
				// other way round, rate first, then id.
				itemid01 = (int)_dr["itemid01"];
				itemrate01 = (int)_dr["itemrate01"];
				itemid02 = (int)_dr["itemid02"];
				itemrate02 = (int)_dr["itemrate02"];
				itemid03 = (int)_dr["itemid03"];
				itemrate03 = (int)_dr["itemrate03"];
				itemid04 = (int)_dr["itemid04"];
				itemrate04 = (int)_dr["itemrate04"];
				itemid05 = (int)_dr["itemid05"];
				itemrate05 = (int)_dr["itemrate05"];
				rewardvalue = (int)_dr["rewardvalue"];

				// Sixteen ints and one string. Every item pair can be swapped without a compile
				// error, so the id, rate order must match DungeonChest's constructor.
				_wk = new DungeonChest(_id, definename, respawnflag, nextrespawnflag, mimickflag, enemyid,
									   itemid01, itemrate01, itemid02, itemrate02, itemid03, itemrate03, itemid04, itemrate04,
									   itemid05, itemrate05, rewardvalue);
				_db.Add(_wk);
			}
			return _db;
		}
		/// <summary>
		/// Builds one DungeonEvent per row: a script name and label, two respawn flags and a
		/// requireflag string.
		/// </summary>
		public List<DungeonEvent> GetDungeonEventDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			string scriptname = string.Empty;
			string scriptlabel = string.Empty;
			int respawnflag;
			int nextrespawnflag;
			string requireflag = string.Empty; 

			List<DungeonEvent> _db = new List<DungeonEvent>();
			DungeonEvent _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				scriptname = (string)_dr["scriptname"];
				scriptlabel = (string)_dr["scriptlabel"];
				respawnflag = (int)_dr["respawnflag"];
				nextrespawnflag = (int)_dr["nextrespawnflag"];
				requireflag= (string)_dr["requireflag"];

			

				_wk = new DungeonEvent(_id, definename, scriptname, scriptlabel, respawnflag, nextrespawnflag,requireflag);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one Monster per row. Each row holds identity strings, a race, a level range,
		/// ini/max pairs for hp, sp, atk, def and spd, critical, avoide and eight resistances. It
		/// also holds ini/max pairs for experience, money, ore and quartz rewards, four drop rate
		/// and item pairs, and an aicommand string.
		/// </summary>
		public List<Monster> GetMonsterDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			string name = string.Empty;
			string imagegroup = string.Empty;
			// Twenty-three ints are declared on one line. Each is assigned from the row before the
			// constructor reads it.
			int race, minlevel, maxlevel, hp_ini,hp_max, sp_ini, sp_max, atk_ini, atk_max, def_ini, def_max, spd_ini, spd_max, critical, avoide, tol_fire, tol_water, tol_thunder, tol_light, tol_dark, tol_res, tol_prs, tol_mrs;
			int expvalue_ini;
			int expvalue_max;
			int reward_money_ini;
			int reward_money_max;
			int reward_ore_ini;
			int reward_ore_max;
			int reward_quartz_ini;
			int reward_quartz_max;
			int droprate1;
			int dropitem1id;
			int droprate2;
			int dropitem2id;
			int droprate3;
			int dropitem3id;
			int droprate4;
			int dropitem4id;
			string aicommand = string.Empty;
			

			List<Monster> _db = new List<Monster>();
			Monster _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				name = (string)_dr["name"];
				imagegroup = (string)_dr["imagegroup"];
				race = (int)_dr["race"];
				minlevel = (int)_dr["minlevel"];
				maxlevel = (int)_dr["maxlevel"];
				hp_ini = (int)_dr["hp_ini"];
				hp_max = (int)_dr["hp_max"];
				sp_ini = (int)_dr["sp_ini"];
				sp_max = (int)_dr["sp_max"];
				atk_ini = (int)_dr["atk_ini"];
				atk_max = (int)_dr["atk_max"];
				def_ini = (int)_dr["def_ini"];
				def_max = (int)_dr["def_max"];
				spd_ini = (int)_dr["spd_ini"];
				spd_max = (int)_dr["spd_max"];
				critical = (int)_dr["critical"];
				avoide= (int)_dr["avoide"];
				tol_fire = (int)_dr["tol_fire"];
				tol_water= (int)_dr["tol_water"];
				tol_thunder = (int)_dr["tol_thunder"];
				tol_light = (int)_dr["tol_light"];
				tol_dark = (int)_dr["tol_dark"];
				tol_res= (int)_dr["tol_res"];
				tol_prs= (int)_dr["tol_prs"];
				tol_mrs= (int)_dr["tol_mrs"];
				// Reward values come as ini/max pairs for experience, money, ore and quartz.
				expvalue_ini= (int)_dr["expvalue_ini"];
				expvalue_max= (int)_dr["expvalue_max"];
				reward_money_ini = (int)_dr["reward_money_ini"];
				reward_money_max = (int)_dr["reward_money_max"];
				reward_ore_ini= (int)_dr["reward_ore_ini"];
				reward_ore_max= (int)_dr["reward_ore_max"];
				reward_quartz_ini= (int)_dr["reward_quartz_ini"];
				reward_quartz_max = (int)_dr["reward_quartz_max"];
				// Drop pairs are read rate first, then item id, the reverse of the chest loader's
				// id, rate order.
				droprate1= (int)_dr["droprate1"];
				dropitem1id= (int)_dr["dropitem1id"];
				droprate2= (int)_dr["droprate2"];
				dropitem2id= (int)_dr["dropitem2id"];
				droprate3= (int)_dr["droprate3"];
				dropitem3id= (int)_dr["dropitem3id"];
				droprate4= (int)_dr["droprate4"];
				dropitem4id= (int)_dr["dropitem4id"];
				// aicommand is kept as a string. Nothing here looks it up in the monster AI list.
				aicommand = (string)_dr["aicommand"];

				// Forty-four positional arguments, forty of them ints. The ini/max pairs and
				// rate/id pairs can be swapped without a compile error, so match Monster's
				// constructor exactly.
				_wk = new Monster(_id, definename, name,
					 imagegroup, race,
					 minlevel, maxlevel, 
					 hp_ini,	hp_max,sp_ini,sp_max,atk_ini,atk_max,
					 def_ini,def_max,spd_ini,spd_max,critical,
					 avoide ,tol_fire,tol_water,
					 tol_thunder, tol_light, tol_dark,
					 tol_res, tol_prs,
					 tol_mrs,
					 expvalue_ini ,
					  expvalue_max,
					  reward_money_ini,
					 reward_money_max,
					 reward_ore_ini,
					 reward_ore_max,
					  reward_quartz_ini,
					  reward_quartz_max,
					 droprate1,
					 dropitem1id,
					  droprate2,
					 dropitem2id,
					 droprate3,
					  dropitem3id,
					  droprate4,
					 dropitem4id,
					  aicommand);
				_db.Add(_wk);
			}
			return _db;
		}


		/// <summary>
		/// Builds one MonsterAi per row: aiid and ainame, then eight action slots. Each slot is a
		/// condition, an operator, an int operand, an action, a target and an int rate.
		/// </summary>
		public List<MonsterAi> GetMonsteraiDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _aiid;
			string ainame = string.Empty;
			string action01_condition = string.Empty;
			string action01_operator = string.Empty;
			int action01_operand;
			string action01 = string.Empty;
			string action01_target = string.Empty;
			int action01_rate;

			string action02_condition = string.Empty;
			string action02_operator = string.Empty;
			int action02_operand;
			string action02 = string.Empty;
			string action02_target = string.Empty;
			int action02_rate;


			string action03_condition = string.Empty;
			string action03_operator = string.Empty;
			int action03_operand;
			string action03 = string.Empty;
			string action03_target = string.Empty;
			int action03_rate;

			string action04_condition = string.Empty;
			string action04_operator = string.Empty;
			int action04_operand;
			string action04 = string.Empty;
			string action04_target = string.Empty;
			int action04_rate;

			string action05_condition = string.Empty;
			string action05_operator = string.Empty;
			int action05_operand;
			string action05 = string.Empty;
			string action05_target = string.Empty;
			int action05_rate;

			string action06_condition = string.Empty;
			string action06_operator = string.Empty;
			int action06_operand;
			string action06 = string.Empty;
			string action06_target = string.Empty;
			int action06_rate;

			string action07_condition = string.Empty;
			string action07_operator = string.Empty;
			int action07_operand;
			string action07 = string.Empty;
			string action07_target = string.Empty;
			int action07_rate;

			string action08_condition = string.Empty;
			string action08_operator = string.Empty;
			int action08_operand;
			string action08 = string.Empty;
			string action08_target = string.Empty;
			int action08_rate;


			List<MonsterAi> _db = new List<MonsterAi>();
			MonsterAi _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				// The key column is aiid, not id.
				_aiid = (int)_dr["aiid"];
				ainame = (string)_dr["ainame"];

				// Each slot reads its six columns in the same order. A slot added to the table
				// needs its own six lines here and six arguments below.
				action01_condition = (string)_dr["action01_condition"];
				action01_operator = (string)_dr["action01_operator"];
				action01_operand = (int)_dr["action01_operand"];
				action01 = (string)_dr["action01"];
				action01_target = (string)_dr["action01_target"];
				action01_rate = (int)_dr["action01_rate"];

				action02_condition = (string)_dr["action02_condition"];
				action02_operator = (string)_dr["action02_operator"];
				action02_operand = (int)_dr["action02_operand"];
				action02 = (string)_dr["action02"];
				action02_target = (string)_dr["action02_target"];
				action02_rate = (int)_dr["action02_rate"];
				
				action03_condition = (string)_dr["action03_condition"];
				action03_operator = (string)_dr["action03_operator"];
				action03_operand = (int)_dr["action03_operand"];
				action03 = (string)_dr["action03"];
				action03_target = (string)_dr["action03_target"];
				action03_rate = (int)_dr["action03_rate"];
				
				action04_condition = (string)_dr["action04_condition"];
				action04_operator = (string)_dr["action04_operator"];
				action04_operand = (int)_dr["action04_operand"];
				action04 = (string)_dr["action04"];
				action04_target = (string)_dr["action04_target"];
				action04_rate = (int)_dr["action04_rate"];

				action05_condition = (string)_dr["action05_condition"];
				action05_operator = (string)_dr["action05_operator"];
				action05_operand = (int)_dr["action05_operand"];
				action05 = (string)_dr["action05"];
				action05_target = (string)_dr["action05_target"];
				action05_rate = (int)_dr["action05_rate"];

				action06_condition = (string)_dr["action06_condition"];
				action06_operator = (string)_dr["action06_operator"];
				action06_operand = (int)_dr["action06_operand"];
				action06 = (string)_dr["action06"];
				action06_target = (string)_dr["action06_target"];
				action06_rate = (int)_dr["action06_rate"];

				action07_condition = (string)_dr["action07_condition"];
				action07_operator = (string)_dr["action07_operator"];
				action07_operand = (int)_dr["action07_operand"];
				action07 = (string)_dr["action07"];
				action07_target = (string)_dr["action07_target"];
				action07_rate = (int)_dr["action07_rate"];

				action08_condition = (string)_dr["action08_condition"];
				action08_operator = (string)_dr["action08_operator"];
				action08_operand = (int)_dr["action08_operand"];
				action08 = (string)_dr["action08"];
				action08_target = (string)_dr["action08_target"];
				action08_rate = (int)_dr["action08_rate"];



				// Fifty arguments: aiid, ainame, then eight groups of six in slot order. All slots
				// share one type pattern, so two whole slots could trade places and still compile.
				_wk = new MonsterAi
					(_aiid, ainame, 
						action01_condition,action01_operator,action01_operand,action01,
							action01_target,action01_rate,
						action02_condition, action02_operator, action02_operand, action02,
							action02_target, action02_rate,
						action03_condition, action03_operator, action03_operand, action03,
							action03_target, action03_rate,
						action04_condition, action04_operator, action04_operand, action04,
							action04_target, action04_rate,
						action05_condition, action05_operator, action05_operand, action05,
							action05_target, action05_rate,
						action06_condition, action06_operator, action06_operand, action06,
							action06_target, action06_rate,
						action07_condition, action07_operator, action07_operand, action07,
							action07_target, action07_rate,
						action08_condition, action08_operator, action08_operand, action08,
							action08_target, action08_rate
						);
				_db.Add(_wk);
			}
			return _db;
		}
		/// <summary>
		/// Builds one MonsterGroup per row: a name, escape and respawn ints, a battle background
		/// and music, and nine position strings.
		/// </summary>
		public List<MonsterGroup> GetMonsterGroupDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string _name = string.Empty;
			int _escape;
			int _respawn;
			string _battlebackground = string.Empty;
			string _battlebgm = string.Empty;
			string pos1_1 = string.Empty;
			string pos1_2 = string.Empty;
			string pos1_3 = string.Empty;
			string pos2_1 = string.Empty;
			string pos2_2 = string.Empty;
			string pos2_3 = string.Empty;
			string pos3_1 = string.Empty;
			string pos3_2 = string.Empty;
			string pos3_3 = string.Empty;
		

			List<MonsterGroup> _db = new List<MonsterGroup>();
			MonsterGroup _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				_name = (string)_dr["name"];
				_escape = (int)_dr["escape"];
				_respawn = (int)_dr["respawn"];
				_battlebackground = (string)_dr["battlebackground"];
				_battlebgm = (string)_dr["battlebgm"];

				// Positions are read and passed in the order pos1_1, pos1_2, pos1_3, then rows 2
				// and 3 the same way.
				pos1_1 = (string)_dr["pos1_1"];
				pos1_2 = (string)_dr["pos1_2"];
				pos1_3 = (string)_dr["pos1_3"];
				pos2_1 = (string)_dr["pos2_1"];
				pos2_2 = (string)_dr["pos2_2"];
				pos2_3 = (string)_dr["pos2_3"];
				pos3_1 = (string)_dr["pos3_1"];
				pos3_2 = (string)_dr["pos3_2"];
				pos3_3 = (string)_dr["pos3_3"];
				

				_wk = new MonsterGroup
					(_id, _name, _escape, _respawn,
						 _battlebackground, _battlebgm,
						 pos1_1, pos1_2, pos1_3,
						 pos2_1, pos2_2, pos2_3,
						 pos3_1, pos3_2, pos3_3
						);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one MonsterSe per row: an id, a definename and four vo_skill strings. The image
		/// group loader reads five vo_skill columns, while this one reads four.
		/// </summary>
		public List<MonsterSe> GetMonsterSeDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数

			int _id;
			string definename = string.Empty;
			string vo_skill1 = string.Empty;
			string vo_skill2 = string.Empty;
			string vo_skill3 = string.Empty;
			string vo_skill4 = string.Empty;



	List<MonsterSe> _db = new List<MonsterSe>();
	MonsterSe _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				vo_skill1 = (string)_dr["vo_skill1"];
				vo_skill2 = (string)_dr["vo_skill2"];
				vo_skill3 = (string)_dr["vo_skill3"];
				vo_skill4 = (string)_dr["vo_skill4"];
				
				_wk = new MonsterSe
							(_id,
						definename,vo_skill1 , vo_skill2, vo_skill3 , vo_skill4
						);
				_db.Add(_wk);
			}
			return _db;
		}

		/// <summary>
		/// Builds one StatusAilment per row. Each row holds an effect name and variable, a
		/// buff_effect string, an icon, action, recovery and damage ints, a continued_until_end int
		/// and five recovery_rate values.
		/// </summary>
		public List<StatusAilment> GetStatusAilmentDB(string foldername, string tablename)
		{
			CreateDBFolder(foldername, tablename);

			int _id;
			string eff_name = string.Empty;
			string eff_variable= string.Empty;

			string buff_effect = string.Empty;

			string iconimage = string.Empty;

			int cant_action;
			int recovery_damaged;
			int damage;
			int damage_rate;
			int continued_until_end;
			// The five recovery rate ints are read from recovery_rate_01 to recovery_rate_05.
			int recovery_rate_01, recovery_rate_02, recovery_rate_03, recovery_rate_04, recovery_rate_05;



			List<StatusAilment> _db = new List<StatusAilment>();
			StatusAilment _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				eff_name = (string)_dr["eff_name"];

				eff_variable= (string)_dr["eff_variable"];

				buff_effect = (string)_dr["buff_effect"];
				iconimage = (string)_dr["iconimage"];
				cant_action = (int)_dr["cant_action"];
				recovery_damaged = (int)_dr["recovery_damaged"];
				damage = (int)_dr["damage"];
				damage_rate = (int)_dr["damage_rate"];
				continued_until_end = (int)_dr["continued_until_end"];
				recovery_rate_01 = (int)_dr["recovery_rate_01"];
				recovery_rate_02 = (int)_dr["recovery_rate_02"];
				recovery_rate_03 = (int)_dr["recovery_rate_03"];
				recovery_rate_04 = (int)_dr["recovery_rate_04"];
				recovery_rate_05 = (int)_dr["recovery_rate_05"];

				// Fifteen arguments: ten ints follow the four strings, with the five recovery
				// rates last in numeric order.
				_wk = new StatusAilment
					(_id,
						 eff_name, eff_variable, buff_effect, iconimage,
						 cant_action, recovery_damaged, damage, damage_rate,
						 continued_until_end,
						 recovery_rate_01, recovery_rate_02, recovery_rate_03, recovery_rate_04, recovery_rate_05
						);
				_db.Add(_wk);
			}
			return _db;
		}
		/// <summary>
		/// Builds one BatEndScript per row from an id and four strings: definename, scriptname,
		/// scriptlabel and variablename.
		/// </summary>
		public List<BatEndScript> GetBatendscriptDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			int _id;
			string definename= string.Empty;
			string scriptname= string.Empty;
			string scriptlabel= string.Empty;
			string variablename= string.Empty;

			List<BatEndScript> _db = new List<BatEndScript>();
			BatEndScript _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				scriptname = (string)_dr["scriptname"];
				scriptlabel = (string)_dr["scriptlabel"];
				variablename = (string)_dr["variablename"];

				_wk = new BatEndScript(_id,definename,scriptname,scriptlabel,variablename);
				_db.Add(_wk);

			}
			return _db;
		}

		/// <summary>
		/// Builds one OrderQuest per row from an id, a definename and a requireflag string. Like
		/// every loader, it returns an empty list when the table has no rows.
		/// </summary>
		public List<OrderQuest> GetOrderQuestDB(string foldername, string tablename)
		{

			CreateDBFolder(foldername, tablename);

			// データベース変数
			int _id;
			string definename = string.Empty;
			string requireflag = string.Empty;

			List<OrderQuest> _db = new List<OrderQuest>();
			OrderQuest _wk = null;


			foreach (DataRow _dr in dataTable.Rows)
			{
				_id = (int)_dr["id"];
				definename = (string)_dr["definename"];
				requireflag = (string)_dr["requireflag"];

				// This is the last loader Setup calls before DeleteFile.
				_wk = new OrderQuest(_id,definename, requireflag);
				_db.Add(_wk);
			}
			return _db;
		}
	}
}
