/*
 * Holds one row with no, id and randomgroup_name, a monstergroupid1 and one level range. Nothing
 * enforces level_min1 not exceeding level_max1, so a min of 10 and a max of 5 are stored as given.
 */
namespace GuildMaster
{
	public class RandomGroupData
	{
		public RandomGroupData(
		int _no, 
		int _id, 
		string _randomgroup_name, 
		int _monstergroupid1, 
		int _level_min1, 
		int _level_max1
		)
		{
			this.no = _no;
			this.id = _id;
			this.randomgroup_name = _randomgroup_name;
			this.monstergroupid1 = _monstergroupid1;
			this.level_min1 = _level_min1;
			this.level_max1 = _level_max1;
		}

		public int no {get; set;}
		public int id {get; set;}
		public string randomgroup_name {get; set;}
		public int monstergroupid1 {get; set;}
		public int level_min1 {get; set;}
		public int level_max1 {get; set;}
	}
}
