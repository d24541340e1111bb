/*
 * Holds one id and randomgroup_name pair, set through the constructor and left mutable.
 */
namespace GuildMaster
{
	public class RandomGroup
	{
		public RandomGroup(
		int _id, 
		string _randomgroup_name
		)
		{
			this.id = _id;
			this.randomgroup_name = _randomgroup_name;
		}

		public int id {get; set;}
		public string randomgroup_name {get; set;}
	}
}
