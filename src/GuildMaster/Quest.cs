/*
 * Holds one quest record as 47 public settable properties. These cover names and texts, floor and
 * area placement, a questmode and required flag, and four setcharaid slots. They also cover order
 * and report script names, achievement targets as set/value pairs, a lowitem pair, and rewards in
 * money, experience, five materials, three items and fame. Everything enters through the single
 * constructor and is stored unchanged. The class has no methods that judge progress or grant
 * rewards.
 */
namespace GuildMaster
{
	public class Quest
	{
		/// <summary>
		/// Arguments are purely positional. From rewardlevel (22nd) to achieveaction (47th) every
		/// parameter is an int except achieveitemset (29th), so a misplaced number in that run
		/// compiles and lands in the wrong property. Position 29 takes a string, unlike the int
		/// achievebattleset, achievemonsterset, achievedungeonset and achieveplaceset.
		/// </summary>
		public Quest(
		int _id, 
		string _definename, 
		string _showname, 
		string _showname_en, 
		int _icon_quest, 
		int _stratum_floor, 
		int _stratum_area, 
		string _floortext, 
		int _icon_questfloor, 
		int _questmode, 
		string _requireflag, 
		int _requireflagvalue, 
		int _setcharaid1, 
		int _setcharaid2, 
		int _setcharaid3, 
		int _setcharaid4, 
		string _orderscript, 
		string _reportscript, 
		string _quest_text, 
		int _icon_goal, 
		string _achievegoalview, 
		int _rewardlevel, 
		int _achievebattleset, 
		int _achievebattlevalue, 
		int _achievemonsterset, 
		int _achievemonstervalue, 
		int _achievedungeonset, 
		int _achievedungeonvalue, 
		string _achieveitemset, 
		int _achieveitemvalue, 
		int _achieveplaceset, 
		int _achieveplacevalue, 
		int _lowitemno, 
		int _lowitemvalue, 
		int _reward_icon, 
		int _reward_money, 
		int _reward_expvalue, 
		int _reward_ore, 
		int _reward_quartz, 
		int _reward_stone, 
		int _reward_wood, 
		int _reward_cloth, 
		int _reward_item1, 
		int _reward_item2, 
		int _reward_item3, 
		int _reward_famevalue, 
		int _achieveaction
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.showname = _showname;
			this.showname_en = _showname_en;
			this.icon_quest = _icon_quest;
			this.stratum_floor = _stratum_floor;
			this.stratum_area = _stratum_area;
			this.floortext = _floortext;
			this.icon_questfloor = _icon_questfloor;
			this.questmode = _questmode;
			// requireflag is a string and requireflagvalue an int. Both are kept side by side
			// without any check that they match anything.
			this.requireflag = _requireflag;
			this.requireflagvalue = _requireflagvalue;
			// The four setcharaid values are separate ints, so every quest row carries exactly
			// four of them.
			this.setcharaid1 = _setcharaid1;
			this.setcharaid2 = _setcharaid2;
			this.setcharaid3 = _setcharaid3;
			this.setcharaid4 = _setcharaid4;
			this.orderscript = _orderscript;
			this.reportscript = _reportscript;
			this.quest_text = _quest_text;
			this.icon_goal = _icon_goal;
			this.achievegoalview = _achievegoalview;
			this.rewardlevel = _rewardlevel;
			// Each achieve*set argument is followed directly by its achieve*value, for example
			// achievemonsterset (25th) with achievemonstervalue (26th).
			this.achievebattleset = _achievebattleset;
			this.achievebattlevalue = _achievebattlevalue;
			this.achievemonsterset = _achievemonsterset;
			this.achievemonstervalue = _achievemonstervalue;
			this.achievedungeonset = _achievedungeonset;
			this.achievedungeonvalue = _achievedungeonvalue;
			this.achieveitemset = _achieveitemset;
			this.achieveitemvalue = _achieveitemvalue;
			this.achieveplaceset = _achieveplaceset;
			this.achieveplacevalue = _achieveplacevalue;
			this.lowitemno = _lowitemno;
			this.lowitemvalue = _lowitemvalue;
			this.reward_icon = _reward_icon;
			this.reward_money = _reward_money;
			this.reward_expvalue = _reward_expvalue;
			this.reward_ore = _reward_ore;
			this.reward_quartz = _reward_quartz;
			this.reward_stone = _reward_stone;
			this.reward_wood = _reward_wood;
			this.reward_cloth = _reward_cloth;
			this.reward_item1 = _reward_item1;
			this.reward_item2 = _reward_item2;
			this.reward_item3 = _reward_item3;
			this.reward_famevalue = _reward_famevalue;
			this.achieveaction = _achieveaction;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public string showname {get; set;}
		public string showname_en {get; set;}
		public int icon_quest {get; set;}
		public int stratum_floor {get; set;}
		public int stratum_area {get; set;}
		public string floortext {get; set;}
		public int icon_questfloor {get; set;}
		public int questmode {get; set;}
		public string requireflag {get; set;}
		public int requireflagvalue {get; set;}
		public int setcharaid1 {get; set;}
		public int setcharaid2 {get; set;}
		public int setcharaid3 {get; set;}
		public int setcharaid4 {get; set;}
		public string orderscript {get; set;}
		public string reportscript {get; set;}
		public string quest_text {get; set;}
		public int icon_goal {get; set;}
		public string achievegoalview {get; set;}
		public int rewardlevel {get; set;}
		public int achievebattleset {get; set;}
		public int achievebattlevalue {get; set;}
		public int achievemonsterset {get; set;}
		public int achievemonstervalue {get; set;}
		public int achievedungeonset {get; set;}
		public int achievedungeonvalue {get; set;}
		/// <summary>
		/// achieveitemset is the only string among the achieve*set members, so code reading it
		/// cannot handle it like the other int sets.
		/// </summary>
		public string achieveitemset {get; set;}
		public int achieveitemvalue {get; set;}
		public int achieveplaceset {get; set;}
		public int achieveplacevalue {get; set;}
		public int lowitemno {get; set;}
		public int lowitemvalue {get; set;}
		public int reward_icon {get; set;}
		public int reward_money {get; set;}
		public int reward_expvalue {get; set;}
		/// <summary>
		/// The five material rewards come in the fixed order ore, quartz, stone, wood, cloth, and
		/// each is stored unbounded.
		/// </summary>
		public int reward_ore {get; set;}
		public int reward_quartz {get; set;}
		public int reward_stone {get; set;}
		public int reward_wood {get; set;}
		public int reward_cloth {get; set;}
		public int reward_item1 {get; set;}
		public int reward_item2 {get; set;}
		public int reward_item3 {get; set;}
		public int reward_famevalue {get; set;}
		public int achieveaction {get; set;}
	}
}
