/*
 * Keeps one chest record: respawn values, mimickflag, an enemyid, five itemidNN/itemrateNN pairs
 * and a rewardvalue, all set once by the constructor and writable afterward.
 */
namespace GuildMaster
{
	public class DungeonChest
	{
		/// <summary>
		/// Sixteen of the 17 parameters are ints, so a swapped argument is not caught at compile
		/// time, and each value is copied unchanged.
		/// </summary>
		public DungeonChest(
		int _id, 
		string _definename, 
		int _respawnflag, 
		int _nextrespawnflag, 
		int _mimickflag, 
		int _enemyid, 
		int _itemid01, 
		int _itemrate01, 
		int _itemid02, 
		int _itemrate02, 
		int _itemid03, 
		int _itemrate03, 
		int _itemid04, 
		int _itemrate04, 
		int _itemid05, 
		int _itemrate05, 
		int _rewardvalue
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.respawnflag = _respawnflag;
			this.nextrespawnflag = _nextrespawnflag;
			this.mimickflag = _mimickflag;
			this.enemyid = _enemyid;
			this.itemid01 = _itemid01;
			this.itemrate01 = _itemrate01;
			this.itemid02 = _itemid02;
			this.itemrate02 = _itemrate02;
			this.itemid03 = _itemid03;
			this.itemrate03 = _itemrate03;
			this.itemid04 = _itemid04;
			this.itemrate04 = _itemrate04;
			this.itemid05 = _itemid05;
			this.itemrate05 = _itemrate05;
			this.rewardvalue = _rewardvalue;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public int respawnflag {get; set;}
		public int nextrespawnflag {get; set;}
		public int mimickflag {get; set;}
		public int enemyid {get; set;}
		/// <summary>
		/// Each itemidNN goes with the itemrateNN of the same suffix. Nothing here keeps the rates
		/// in a range or makes them add up to any total.
		/// </summary>
		public int itemid01 {get; set;}
		public int itemrate01 {get; set;}
		public int itemid02 {get; set;}
		public int itemrate02 {get; set;}
		public int itemid03 {get; set;}
		public int itemrate03 {get; set;}
		public int itemid04 {get; set;}
		public int itemrate04 {get; set;}
		public int itemid05 {get; set;}
		public int itemrate05 {get; set;}
		public int rewardvalue {get; set;}
	}
}
