/*
 * Loads the game's master data tables once and serves them by key or as whole lists. Setup finds
 * the LoadDataBase_GuildMaster component on the scene object named TestMain and runs its Setup. It
 * then copies each loaded list into a dictionary keyed by an id, a name or a composite string.
 * Single-record getters look in those dictionaries and return null when the key is absent. List
 * getters, and a few getters that search by another key, go back to the loader on every call, the
 * latter rebuilding a temporary dictionary each time; every getter relies on Setup having run
 * first on the shared Instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GuildMaster
{
	/// <summary>
	/// Singleton holder: all callers share the one object exposed through Instance, and its tables
	/// only exist after Setup.
	/// </summary>
	public class DataBaseHolder_GuildMaster {
		/// <summary>
		/// Created when the class is first used, so Instance itself is never null, but the loader
		/// and every dictionary stay null until Setup runs; calling any getter earlier throws
		/// NullReferenceException.
		/// </summary>
		private static DataBaseHolder_GuildMaster instance = new DataBaseHolder_GuildMaster();
		/// <summary>
		/// Source of every table; assigned only in Setup, and the list getters hand back its
		/// results directly.
		/// </summary>
		private LoadDataBase_GuildMaster GuildMasterDB;

		/// <summary>
		/// Each dictionary below is filled once in Setup and afterwards only read by the getters.
		/// </summary>
		private Dictionary<string, G_Uigis> guigisDic;
		private Dictionary<string, G_FontSetting> gfontSetting;
		private Dictionary<string, CombatSkill> combatskillDic;
		private Dictionary<int, AdvSkill> advskillDic;
		private Dictionary<string, Item> itemDic;
		/// <summary>
		/// Keyed by definename with itemlevel appended and no separator, e.g. definename Sword at
		/// level 2 gives the key Sword2.
		/// </summary>
		private Dictionary<string, ItemData> itemdataDic;
		private Dictionary<int, ItemSkillCategory> itemskillcategoryDic;
		/// <summary>
		/// Same join as itemdataDic: definename followed directly by itemlevel.
		/// </summary>
		private Dictionary<string, CombatSkillData> combatskilldataDic;
		private Dictionary<string, ImageGroup> imagegroupDic;
		/// <summary>
		/// Keyed by the imagegroup field rather than definename, so GetCharactor(string) expects an
		/// image group name.
		/// </summary>
		private Dictionary<string, Charactor> charactorDic;
		private Dictionary<int, Race> raceDic;
		private Dictionary<int, Hire> hireDic;
		private Dictionary<int, GuildLevel> guildLevelDic;
		private Dictionary<int, GuildStructure> guildStructureDic;
		/// <summary>
		/// Keyed by objid then struct_level as text with nothing between them, e.g. objid 3 at
		/// level 12 gives 312.
		/// </summary>
		private Dictionary<string, GuildStructureData> guildStructureDataDic;
		private Dictionary<int, Quest> questDic;
		private Dictionary<int, SideQuest> sidequestDic;
		private Dictionary<int, GuildEvent> guildeventDic;
		private Dictionary<int, Month> monthDic;
		/// <summary>
		/// Keyed by growtype followed directly by levelvalue, e.g. level 5 appends the digit 5 to
		/// the growtype text.
		/// </summary>
		private Dictionary<string, Experience> experienceDic;
		private Dictionary<int, RandomGroup> randomGroupDic;
		private Dictionary<string, Monster> monsterDic;
		private Dictionary<int, MonsterGroup> monsterGroupDic;
		private Dictionary<string, MonsterAi> monsterAiDic;
		private Dictionary<int, MonsterSe> monsterSeDic;
		private Dictionary<int, Dungeon> dungeonDic;
		private Dictionary<int, DungeonTrap> dungeonTrapDic;
		private Dictionary<int, DungeonFish> dungeonFishDic;
		private Dictionary<int, DungeonMine> dungeonMineDic;
		private Dictionary<int, DungeonGather> dungeonGatherDic;
		private Dictionary<int, DungeonChest> dungeonChestDic;
		private Dictionary<int, DungeonEvent> dungeonEventDic;
		private Dictionary<string, DungeonCell> dungeonCellDic;
		/// <summary>
		/// Keyed by eff_name followed directly by eff_variable, with no separator.
		/// </summary>
		private Dictionary<string, StatusAilment> statusAilment;
		private Dictionary<int, BatEndScript> batEndScript;
		private Dictionary<int, OrderQuest> orderQuestDic;

		public static DataBaseHolder_GuildMaster Instance { get { return instance; } }

		public void Setup() {
			// GameObject.Find returns null when no object named TestMain exists, and GetComponent
			// on that null then throws. The loader's own Setup has to finish before its Get
			// methods are read below.
			GuildMasterDB = GameObject.Find( "TestMain" ).GetComponent<LoadDataBase_GuildMaster>();
			GuildMasterDB.Setup();
			guigisDic = new Dictionary<string, G_Uigis>();
			// ToDictionary throws ArgumentException when two rows share a key and
			// ArgumentNullException when a key is null, either of which stops Setup and leaves the
			// later tables unbuilt.
			guigisDic = GuildMasterDB.Getguigis().ToDictionary( ui => ui.taskname );
			gfontSetting = new Dictionary<string, G_FontSetting>();
			gfontSetting = GuildMasterDB.GetFontSetting().ToDictionary( ui => ui.taskname );
			combatskillDic = new Dictionary<string, CombatSkill>();
			combatskillDic = GuildMasterDB.Getcombatskill().ToDictionary( param => param.definename );
			advskillDic = new Dictionary<int, AdvSkill>();
			advskillDic = GuildMasterDB.GetAdvskill().ToDictionary( param => param.id );
			itemDic = new Dictionary<string, Item>();
			itemDic = GuildMasterDB.GetItem().ToDictionary( param => param.definename );
			itemdataDic = new Dictionary<string, ItemData>();
			itemdataDic = GuildMasterDB.Getitemdata().ToDictionary( param => param.definename + param.itemlevel );
			itemskillcategoryDic = new Dictionary<int, ItemSkillCategory>();
			itemskillcategoryDic = GuildMasterDB.GetItemskillcategory().ToDictionary( param => param.id );
			combatskilldataDic = new Dictionary<string, CombatSkillData>();
			combatskilldataDic = GuildMasterDB.Getcombatskilldata().ToDictionary( param => param.definename + param.itemlevel );
			sidequestDic = new Dictionary<int, SideQuest>();
			sidequestDic = GuildMasterDB.Getsidequest().ToDictionary( param => param.id );
			imagegroupDic = new Dictionary<string, ImageGroup>();
			imagegroupDic = GuildMasterDB.Getimagegroup().ToDictionary( param => param.definename );
			charactorDic = new Dictionary<string, Charactor>();
			charactorDic = GuildMasterDB.Getcharactor().ToDictionary( param => param.imagegroup );
			raceDic = new Dictionary<int, Race>();
			raceDic = GuildMasterDB.Getrace().ToDictionary( param => param.id );
			guildLevelDic = new Dictionary<int, GuildLevel>();
			guildLevelDic = GuildMasterDB.Getguildlevel().ToDictionary( param => param.levelvalue );
			guildStructureDic = new Dictionary<int, GuildStructure>();
			guildStructureDic = GuildMasterDB.Getguildstructure().ToDictionary( param => param.id );
			guildStructureDataDic = new Dictionary<string, GuildStructureData>();
			// Builds the same text join as the field comment describes; GetGuildStructureData must
			// be given exactly this string, e.g. 312 for objid 3 at level 12.
			guildStructureDataDic = GuildMasterDB.Getguildstructuredata().ToDictionary(param => param.objid.ToString() + param.struct_level.ToString());
			questDic = new Dictionary<int, Quest>();
			questDic = GuildMasterDB.Getquest().ToDictionary( param => param.id );
			guildeventDic = new Dictionary<int, GuildEvent>();
			guildeventDic = GuildMasterDB.Getguildevent().ToDictionary( param => param.id );
			monthDic = new Dictionary<int, Month>();
			monthDic = GuildMasterDB.Getmonth().ToDictionary( param => param.id );
			experienceDic = new Dictionary<string, Experience>();
			experienceDic = GuildMasterDB.Getexperience().ToDictionary(param => param.growtype + param.levelvalue.ToString());
			randomGroupDic = new Dictionary<int, RandomGroup>();
			randomGroupDic = GuildMasterDB.Getrandomgroup().ToDictionary( param => param.id );
			monsterDic = new Dictionary<string, Monster>();
			monsterDic = GuildMasterDB.Getmonster().ToDictionary( param => param.definename );
			monsterGroupDic = new Dictionary<int, MonsterGroup>();
			monsterGroupDic = GuildMasterDB.Getmonstergroup().ToDictionary( param => param.id );
			monsterSeDic = new Dictionary<int, MonsterSe>();
			monsterSeDic = GuildMasterDB.Getmonsterse().ToDictionary( p => p.id );
			monsterAiDic = new Dictionary<string, MonsterAi>();
			monsterAiDic = GuildMasterDB.Getmonsterai().ToDictionary( param => param.ainame );
			hireDic = new Dictionary<int, Hire>();
			hireDic = GuildMasterDB.Gethire().ToDictionary(param => param.id);
			dungeonDic = new Dictionary<int, Dungeon>();
			// Keyed by floorid; the string overload of GetDungeon matches definename instead,
			// against a dictionary it builds itself.
			dungeonDic = GuildMasterDB.Getdungeon().ToDictionary( param => param.floorid );
			dungeonTrapDic = new Dictionary<int, DungeonTrap>();
			dungeonTrapDic = GuildMasterDB.Getdungeontrap().ToDictionary( param => param.id );
			dungeonFishDic = new Dictionary<int, DungeonFish>();
			dungeonFishDic = GuildMasterDB.Getdungeonfish().ToDictionary( param => param.id );
			dungeonMineDic = new Dictionary<int, DungeonMine>();
			dungeonMineDic = GuildMasterDB.Getdungeonmine().ToDictionary( param => param.id );
			dungeonGatherDic = new Dictionary<int, DungeonGather>();
			dungeonGatherDic = GuildMasterDB.Getdungeongather().ToDictionary( param => param.id );
			dungeonChestDic = new Dictionary<int, DungeonChest>();
			dungeonChestDic = GuildMasterDB.Getdungeonchest().ToDictionary( param => param.id );
			dungeonEventDic = new Dictionary<int, DungeonEvent>();
			dungeonEventDic = GuildMasterDB.Getdungeonevent().ToDictionary( param => param.id );
			statusAilment = new Dictionary<string, StatusAilment>();
			statusAilment = GuildMasterDB.Getstatusailment().ToDictionary( param => param.eff_name + param.eff_variable );
			batEndScript = new Dictionary<int, BatEndScript>();
			batEndScript = GuildMasterDB.Getbatendscript().ToDictionary( param => param.id );
			orderQuestDic = new Dictionary<int, OrderQuest>();
			orderQuestDic = GuildMasterDB.Getorderquest().ToDictionary( param => param.id );
		}

		/// <summary>
		/// Like the other single-record getters, checks ContainsKey first, so an unknown id returns
		/// null instead of throwing KeyNotFoundException. A null argument to the string-keyed
		/// versions still throws ArgumentNullException.
		/// </summary>
		public AdvSkill GetAdvSkill( int id ) {
			AdvSkill def = null;
			if(advskillDic.ContainsKey( id )){
				def = advskillDic[id];
			}
			return def;
		}

		/// <summary>
		/// List getters bypass the dictionaries and return whatever the loader returns for that
		/// table.
		/// </summary>
		public List<AdvSkill> GetAdvSkillList() {
			return GuildMasterDB.GetAdvskill();
		}

		public List<CombatSkill> GetCombatSkillList() {
			return GuildMasterDB.Getcombatskill();
		}

		public List<SideQuest> GetSideQuestList() {
			return GuildMasterDB.Getsidequest();
		}

		public List<Monster> GetMonster() {
			return GuildMasterDB.Getmonster();
		}

		public List<MonsterGroup> GetMonsterGroup() {
			return GuildMasterDB.Getmonstergroup();
		}

		public List<DungeonCell> GetDungeonCell() {
			return GuildMasterDB.Getdungeoncell();
		}

		public List<DungeonTrap> GetDungeonTrap() {
			return GuildMasterDB.Getdungeontrap();
		}

		public List<DungeonFish> GetDungeonFish() {
			return GuildMasterDB.Getdungeonfish();
		}

		public List<DungeonFishData> GetDungeonFishData() {
			return GuildMasterDB.Getdungeonfishdata();
		}

		public List<DungeonMine> GetDungeonMine() {
			return GuildMasterDB.Getdungeonmine();
		}

		public List<DungeonMineData> GetDungeonMineData() {
			return GuildMasterDB.Getdungeonminedata();
		}

		public List<DungeonGather> GetDungeonGather() {
			return GuildMasterDB.Getdungeongather();
		}

		public List<DungeonGatherData> GetDungeonGatherData() {
			return GuildMasterDB.Getdungeongatherdata();
		}

		public List<DungeonChest> GetDungeonChest() {
			return GuildMasterDB.Getdungeonchest();
		}

		public List<DungeonEvent> GetDungeonEvent() {
			return GuildMasterDB.Getdungeonevent();
		}

		public List<RandomGroup> GetRandomGroup() {
			return GuildMasterDB.Getrandomgroup();
		}

		public List<RandomGroupData> GetRandomGroupData() {
			return GuildMasterDB.Getrandomgroupdata();
		}

		public List<StatusAilment> GetStatusAilment() {
			return GuildMasterDB.Getstatusailment();
		}

		public List<BatEndScript> GetBatEndScript() {
			return GuildMasterDB.Getbatendscript();
		}

		public List<OrderQuest> GetOrderQuest() {
			return GuildMasterDB.Getorderquest();
		}

		public Monster GetMonster( string _definename ) {
			Monster def = null;
			if( monsterDic.ContainsKey( _definename ) ){
				def = monsterDic[_definename];
			}
			return def;
		}

		public MonsterGroup GetMonsterGroup( int _id ) {
			MonsterGroup def = null;
			if(monsterGroupDic.ContainsKey( _id )){
				def = monsterGroupDic[_id];
			}
			return def;
		}

		public MonsterAi GetMonsterAi(string ainame) {
			MonsterAi def = null;
			if( monsterAiDic.ContainsKey( ainame ) ) {
				def = monsterAiDic[ainame];
			}
			return def;
		}

		public DungeonTrap GetDungeonTrap( int _id ) {
			DungeonTrap def = null;
			if(dungeonTrapDic.ContainsKey( _id ))
			{
				def = dungeonTrapDic[ _id ];
			}
			return def;
		}

		public DungeonFish GetDungeonFish( int _id ) {
			DungeonFish def = null;
			if(dungeonFishDic.ContainsKey( _id ))
			{
				def = dungeonFishDic[ _id ];
			}
			return def;
		}

		public DungeonMine GetDungeonMine( int _id ) {
			DungeonMine def = null;
			if(dungeonMineDic.ContainsKey( _id ))
			{
				def = dungeonMineDic[ _id ];
			}
			return def;
		}

		public DungeonGather GetDungeonGather( int _id ) {
			DungeonGather def = null;
			if(dungeonGatherDic.ContainsKey( _id ))
			{
				def = dungeonGatherDic[ _id ];
			}
			return def;
		}

		public DungeonChest GetDungeonChest( int _id ) {
			DungeonChest def = null;
			if(dungeonChestDic.ContainsKey( _id ))
			{
				def = dungeonChestDic[ _id ];
			}
			return def;
		}

		public DungeonEvent GetDungeonEvent( int _id ) {
			DungeonEvent def = null;
			if(dungeonEventDic.ContainsKey( _id ))
			{
				def = dungeonEventDic[ _id ];
			}
			return def;
		}

		public G_Uigis GetGUigis( string taskname ) {
			G_Uigis range = null;
			if(guigisDic.ContainsKey( taskname )){
				range = guigisDic[taskname];
			}
			return range;
		}

		public G_FontSetting GetGFontSetting( string taskname ) {
			G_FontSetting range = null;
			if(gfontSetting.ContainsKey( taskname )){
				range = gfontSetting[taskname];
			}
			return range;
		}

		public CombatSkill GetCombatSkill( string definename ) {
			CombatSkill def = null;
			if(combatskillDic.ContainsKey( definename )){
				def = combatskillDic[definename];
			}
			return def;
		}

		/// <summary>
		/// Builds an id-keyed dictionary from the full combat skill list on every call. Each lookup
		/// therefore costs a pass over the table, and it throws ArgumentException if two skills
		/// share an id.
		/// </summary>
		public CombatSkill GetCombatSkill( int id ) {
			CombatSkill dt = null;
			Dictionary<int, CombatSkill> dic = new Dictionary<int, CombatSkill>();
			dic = GuildMasterDB.Getcombatskill().ToDictionary( param => param.id );
			if(dic.ContainsKey( id )){
				dt = dic[id];
			}
			return dt;
		}

		public Item GetItem( string definename ) {
			Item def = null;
			if(itemDic.ContainsKey( definename )){
				def = itemDic[definename];
			}
			return def;
		}

		/// <summary>
		/// Same per-call rebuild as GetCombatSkill(int), here keyed by item id.
		/// </summary>
		public Item GetItem( int id ) {
			Item dt = null;
			Dictionary<int, Item> dic = new Dictionary<int, Item>();
			dic = GuildMasterDB.GetItem().ToDictionary( param => param.id );
			if(dic.ContainsKey( id )){
				dt = dic[id];
			}
			return dt;
		}

		public RandomGroup GetRandomGroup( int _id ) {
			RandomGroup def = null;
			if(randomGroupDic.ContainsKey( _id ))
			{
				def = randomGroupDic[ _id ];
			}
			return def;
		}

		public Dungeon GetDungeon( int floorId ) {
			Dungeon def = null;
			if(dungeonDic.ContainsKey( floorId )){
				def = dungeonDic[floorId];
			}
			return def;
		}

		/// <summary>
		/// Matches definename rather than floorid, and rebuilds that lookup on every call.
		/// </summary>
		public Dungeon GetDungeon( string dungeonDefine ) {
			Dungeon dt = null;
			Dictionary<string, Dungeon> dic = new Dictionary<string, Dungeon>();
			dic = GuildMasterDB.Getdungeon().ToDictionary( param => param.definename );
			if(dic.ContainsKey( dungeonDefine )){
				dt = dic[dungeonDefine];
			}
			return dt;
		}

		public OrderQuest GetOrderQuest( int id ) {
			OrderQuest def = null;
			if(orderQuestDic.ContainsKey( id ))
			{
				def = orderQuestDic[ id ];
			}
			return def;
		}

		/// <summary>
		/// Expects the joined key from itemdataDic, e.g. Sword2 for definename Sword at level 2.
		/// </summary>
		public ItemData GetItemData( string definename_itemlevel ) {
			ItemData def = null;
			if(itemdataDic.ContainsKey( definename_itemlevel )){
				def = itemdataDic[definename_itemlevel];
			}
			return def;
		}

		//GetItemDataList
		public ItemData GetItemDataList( string itemno_itemlevel ) {
			// Returns a single record, looked up by itemno then itemlevel as text with no
			// separator, e.g. itemno 4 at level 10 gives 410. The dictionary is rebuilt on every
			// call.
			ItemData dt = null;
			Dictionary<string, ItemData> dic = GuildMasterDB.Getitemdata().ToDictionary( param => param.itemno.ToString() + param.itemlevel.ToString() );
			if(dic.ContainsKey( itemno_itemlevel )){
				dt = dic[itemno_itemlevel];
			}
			return dt;
		}

		public Race GetRace( int id ) {
			Race def = null;
			if(raceDic.ContainsKey( id )){
				def = raceDic[id];
			}
			return def;
		}

		public Hire GetHire(int id) {
			Hire def = null;
			if(hireDic.ContainsKey(id)) {
				def = hireDic[id];
			}
			return def;
		}

		public GuildLevel GetGuildLevel( int levelValue ) {
			GuildLevel def = null;
			if(guildLevelDic.ContainsKey( levelValue )){
				def = guildLevelDic[levelValue];
			}
			return def;
		}

		public GuildStructure GetGuildStructure( int id ) {
			GuildStructure def = null;
			if(guildStructureDic.ContainsKey( id )){
				def = guildStructureDic[id];
			}
			return def;
		}

		public GuildStructureData GetGuildStructureData(string idLevel) {
			GuildStructureData def = null;
			if(guildStructureDataDic.ContainsKey(idLevel)) {
				def = guildStructureDataDic[idLevel];
			}
			return def;
		}

		public Quest GetQuest( int id ) {
			Quest def = null;
			if(questDic.ContainsKey( id )){
				def = questDic[id];
			}
			return def;
		}

		public GuildEvent GetGuildEvent( int id ) {
			GuildEvent def = null;
			if(guildeventDic.ContainsKey( id )){
				def = guildeventDic[id];
			}
			return def;
		}

		public Month GetMonth( int id ) {
			// Months above 12 wrap to 1, and the wrapped value is also written into the guild's
			// current date. GetMonth(13) therefore returns month 1 and sets gildNowMonth to 1. Ids
			// of 0 or below are left unchanged and return null unless a row with that id exists.
			if(id > 12) {
				id = 1;
				GuildStatusManager.Instance.s_guildNowDate.gildNowMonth = id;
			}
			Month def = null;
			if(monthDic.ContainsKey( id )){
				def = monthDic[id];
			}
			return def;
		}

		public MonsterSe GetMonsterSe( int id ) {
			MonsterSe def = null;
			if(monsterSeDic.ContainsKey( id )){
				def = monsterSeDic[id];
			}
			return def;
		}

		/// <summary>
		/// The argument must be the full experienceDic key, growtype followed by the level, not the
		/// growtype alone.
		/// </summary>
		public Experience GetExperience( string growtype ) {
			Experience def = null;
			if(experienceDic.ContainsKey( growtype )){
				def = experienceDic[growtype];
			}
			return def;
		}

		/// <summary>
		/// Expects eff_name and eff_variable already joined, as stored in the statusAilment
		/// dictionary.
		/// </summary>
		public StatusAilment GetStatusAilment( string eff_name_Eff_variable ) {
			StatusAilment def = null;
			if(statusAilment.ContainsKey( eff_name_Eff_variable )){
				def = statusAilment[eff_name_Eff_variable];
			}
			return def;
		}

		public BatEndScript GetBatEndScript( int id ) {
			BatEndScript def = null;
			if(batEndScript.ContainsKey( id )){
				def = batEndScript[id];
			}
			return def;
		}

		public List<Charactor> GetCharactor() {
			return GuildMasterDB.Getcharactor();
		}

		public List<GuildEvent> GetGuildEvent() {
			return GuildMasterDB.Getguildevent();
		}

		public List<GuildMessage> GetGuildMessage() {
			return GuildMasterDB.Getguildmessage();
		}

		public List<GuildStructure> GetGuildStructure() {
			return GuildMasterDB.Getguildstructure();
		}

		public List<GuildStructureData> GetGuildStructureData() {
			return GuildMasterDB.Getguildstructuredata();
		}

		public List<G_Uigis> Getguigis() {
			return GuildMasterDB.Getguigis();
		}

		public List<Item> GetItemList() {
			return GuildMasterDB.GetItem();
		}

		public List<ItemSkillCategory> GetItemSkillCategory() {
			return GuildMasterDB.GetItemskillcategory();
		}

		public List<Quest> GetQuest() {
			return GuildMasterDB.Getquest();
		}

		public List<Hire> GetHire() {
			return GuildMasterDB.Gethire();
		}

		public List<HireData> GetHireData() {
			return GuildMasterDB.Gethiredata();
		}

		public List<Race> GetRaceList() {
			return GuildMasterDB.Getrace();
		}

		public List<ItemData> GetItemDataList() {
			return GuildMasterDB.Getitemdata();
		}

		public List<ImageGroup> GetImageGroup() {
			return GuildMasterDB.Getimagegroup();
		}

		public List<Quest> GetQuestList() {
			return GuildMasterDB.Getquest();
		}

		public List<Month> GetMonthList() {
			return GuildMasterDB.Getmonth();
		}

		public List<Experience> GetExperience() {
			return GuildMasterDB.Getexperience();
		}

		/// <summary>
		/// Takes definename followed directly by itemlevel, the same join used for
		/// combatskilldataDic.
		/// </summary>
		public CombatSkillData GetCombatSkillData( string defineName_itemLevel ) {
			CombatSkillData def = null;
			if(combatskilldataDic.ContainsKey( defineName_itemLevel )){
				def = combatskilldataDic[defineName_itemLevel];
			}
			return def;
		}

		/// <summary>
		/// Rebuilds its skillno_itemlevel dictionary from the full list on every call, so duplicate
		/// pairs throw ArgumentException here.
		/// </summary>
		public CombatSkillData GetCombatSkillData( int skillNo, int itemLevel ) {
			CombatSkillData dt = null;
			// Both the stored key and the lookup key are skillno then itemlevel as text, joined by
			// "_". For example skill 12 at level 3 gives "12_3" and skill 1 at level 23 gives "1_23".
			Dictionary<string, CombatSkillData> dic = GuildMasterDB.Getcombatskilldata().ToDictionary( param => param.skillno.ToString() + "_" + param.itemlevel.ToString() );
			if(dic.ContainsKey( skillNo.ToString() + "_" + itemLevel.ToString() )){
				dt = dic[skillNo.ToString() + "_" + itemLevel.ToString()];
			}
			return dt;
		}

		public ItemSkillCategory GetItemSkillCategory( int id ) {
			ItemSkillCategory def = null;
			if(itemskillcategoryDic.ContainsKey( id )){
				def = itemskillcategoryDic[id];
			}
			return def;
		}

		public SideQuest GetSideQuest( int id ) {
			SideQuest def = null;
			if(sidequestDic.ContainsKey( id )){
				def = sidequestDic[id];
			}
			return def;
		}

		public ImageGroup GetImageGroup( string imagegroup ) {
			ImageGroup def = null;
			if(imagegroupDic.ContainsKey( imagegroup )){
				def = imagegroupDic[imagegroup];
			}
			return def;
		}

		/// <summary>
		/// Looks up by image group name because charactorDic is keyed that way; GetCharactorData
		/// searches by definename instead.
		/// </summary>
		public Charactor GetCharactor( string imagegroup ) {
			Charactor def = null;
			if(charactorDic.ContainsKey( imagegroup )){
				def = charactorDic[imagegroup];
			}
			return def;
		}

		/// <summary>
		/// Rebuilds an id-keyed dictionary from the character list on every call and returns null
		/// for an unknown id.
		/// </summary>
		public Charactor GetCharactor( int charaid ) {
			Charactor def = null;
			Dictionary<int, Charactor> dic = GuildMasterDB.Getcharactor().ToDictionary( param => param.id );
			if(dic.ContainsKey( charaid )){
				def = dic[charaid];
			}
			return def;
		}

		/// <summary>
		/// List.Find returns the first image group with this id, or null when none matches.
		/// </summary>
		public ImageGroup GetImageGroupDB( int id ) {
			ImageGroup imgDB = null;
			ImageGroup group = GuildMasterDB.Getimagegroup().Find( x => x.id == id );
			if(group != null){
				imgDB = group;
			}
			return imgDB;
		}

		/// <summary>
		/// Rebuilds a definename-keyed dictionary from the character list on each call and returns
		/// null for an unknown name.
		/// </summary>
		public Charactor GetCharactorData( string defineName ) {
			Charactor def = null;
			Dictionary<string, Charactor> dic = new Dictionary<string, Charactor>();
			dic = GuildMasterDB.Getcharactor().ToDictionary( param => param.definename );
			if(dic.ContainsKey( defineName )){
				def = dic[defineName];
			}
			return def;
		}

		/// <summary>
		/// Follows character definename to that character's imagegroup, then to the ImageGroup with
		/// that definename. The character must exist: otherwise GetCharactorData returns null and
		/// reading imagegroup throws NullReferenceException.
		/// </summary>
		public ImageGroup GetCharactorImageDataRelation( string definename ) {
			ImageGroup agdDB = null;
			string imageDataName = GetCharactorData( definename ).imagegroup;
			agdDB = GetImageGroup( imageDataName );
			return agdDB;
		}

		/// <summary>
		/// Same chain, starting from a character id. An unknown id returns null without reaching
		/// the image group lookup.
		/// </summary>
		public ImageGroup GetCharactorImageDataRelation( int id ) {
			ImageGroup agdDB = null;
			Charactor cahrDt = GetCharactor( id );
			if(cahrDt != null){
				string imageDataName = string.Empty;
				imageDataName = cahrDt.imagegroup;
				agdDB = GetImageGroup( imageDataName );
			}
			return agdDB;
		}

		/// <summary>
		/// Returns icon image names for an item's detail view: first the icon of the item's
		/// category, then, when isMaterial is true, the icons of its two materials. The tables are
		/// indexed directly, so any missing key throws KeyNotFoundException. For example, groupid 5
		/// reads item 5; if that item's groupid field is 2, category 2's icon comes first, and item
		/// data 5 with materialname1 7 and materialname2 9 adds the icons of categories 7 and 9.
		/// </summary>
		public List<string> GetDetailWindowRelation( bool isMaterial, int groupid ) {
			List<string> dt = new List<string>();
			Dictionary<int, Item> dicItem = GuildMasterDB.GetItem().ToDictionary( param => param.id );
			Dictionary<int, ItemSkillCategory> dicItemCategory = GuildMasterDB.GetItemskillcategory().ToDictionary( param => param.id );
			// The parameter named groupid serves as an item id here, while ctr takes the item's
			// own groupid field to choose the category.
			int ctr = dicItem[groupid].groupid;
			dt.Add( dicItemCategory[ctr].iconimage );
			Dictionary<int, ItemData> dicItemData = GuildMasterDB.Getitemdata().ToDictionary( param => param.id );
			// Because dicItem is keyed by id, this equals the groupid argument, and the item data
			// row is then found by that same id.
			int itemID = dicItem[groupid].id;
			if(isMaterial){
				// The material values are used as ItemSkillCategory ids, so their icons come from
				// the category table rather than the item table.
				int mtrn_01 = dicItemData[itemID].materialname1;
				int mtrn_02 = dicItemData[itemID].materialname2;
				string itemImg_01 = dicItemCategory[mtrn_01].iconimage;
				string itemImg_02 = dicItemCategory[mtrn_02].iconimage;
				dt.Add( itemImg_01 );
				dt.Add( itemImg_02 );
			}
			return dt;
		}
	}
}
