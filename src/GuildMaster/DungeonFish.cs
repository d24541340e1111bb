/*
 * Holds one record with an id, a definename, a nextrespawnflag and five fishrate slots, filled
 * once by the constructor.
 */
namespace GuildMaster
{
	public class DungeonFish
	{
		public DungeonFish(
		int _id, 
		string _definename, 
		int _nextrespawnflag, 
		int _fishrate01, 
		int _fishrate02, 
		int _fishrate03, 
		int _fishrate04, 
		int _fishrate05
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.nextrespawnflag = _nextrespawnflag;
			this.fishrate01 = _fishrate01;
			this.fishrate02 = _fishrate02;
			this.fishrate03 = _fishrate03;
			this.fishrate04 = _fishrate04;
			this.fishrate05 = _fishrate05;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public int nextrespawnflag {get; set;}
		/// <summary>
		/// There are exactly five rate slots, and nothing here checks their range or their sum.
		/// </summary>
		public int fishrate01 {get; set;}
		public int fishrate02 {get; set;}
		public int fishrate03 {get; set;}
		public int fishrate04 {get; set;}
		public int fishrate05 {get; set;}
	}
}
