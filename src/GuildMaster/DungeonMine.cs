/*
 * Holds one record with an id, a definename, a nextrespawnflag and five minerate slots, copied in
 * by the constructor.
 */
namespace GuildMaster
{
	public class DungeonMine
	{
		public DungeonMine(
		int _id, 
		string _definename, 
		int _nextrespawnflag, 
		int _minerate01, 
		int _minerate02, 
		int _minerate03, 
		int _minerate04, 
		int _minerate05
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.nextrespawnflag = _nextrespawnflag;
			this.minerate01 = _minerate01;
			this.minerate02 = _minerate02;
			this.minerate03 = _minerate03;
			this.minerate04 = _minerate04;
			this.minerate05 = _minerate05;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public int nextrespawnflag {get; set;}
		/// <summary>
		/// The five rate slots are fixed and unbounded, and nothing here checks their range or
		/// their sum.
		/// </summary>
		public int minerate01 {get; set;}
		public int minerate02 {get; set;}
		public int minerate03 {get; set;}
		public int minerate04 {get; set;}
		public int minerate05 {get; set;}
	}
}
