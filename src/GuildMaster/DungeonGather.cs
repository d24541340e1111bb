/*
 * Holds one record with an id, a definename, a nextrespawnflag and five gatherrate slots, each
 * copied unchanged by the constructor.
 */
namespace GuildMaster
{
	public class DungeonGather
	{
		public DungeonGather(
		int _id, 
		string _definename, 
		int _nextrespawnflag, 
		int _gatherrate01, 
		int _gatherrate02, 
		int _gatherrate03, 
		int _gatherrate04, 
		int _gatherrate05
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.nextrespawnflag = _nextrespawnflag;
			this.gatherrate01 = _gatherrate01;
			this.gatherrate02 = _gatherrate02;
			this.gatherrate03 = _gatherrate03;
			this.gatherrate04 = _gatherrate04;
			this.gatherrate05 = _gatherrate05;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public int nextrespawnflag {get; set;}
		/// <summary>
		/// The five rates are separate ints with no bound, and nothing here relates them to one
		/// another.
		/// </summary>
		public int gatherrate01 {get; set;}
		public int gatherrate02 {get; set;}
		public int gatherrate03 {get; set;}
		public int gatherrate04 {get; set;}
		public int gatherrate05 {get; set;}
	}
}
