/*
 * Holds one row of six ints: id, masterid, number, classvalue, gatherid and gathervalue. Since
 * every parameter is an int, only argument order decides where each number lands.
 */
namespace GuildMaster
{
	public class DungeonGatherData
	{
		public DungeonGatherData(
		int _id, 
		int _masterid, 
		int _number, 
		int _classvalue, 
		int _gatherid, 
		int _gathervalue
		)
		{
			this.id = _id;
			this.masterid = _masterid;
			this.number = _number;
			this.classvalue = _classvalue;
			this.gatherid = _gatherid;
			this.gathervalue = _gathervalue;
		}

		public int id {get; set;}
		public int masterid {get; set;}
		public int number {get; set;}
		public int classvalue {get; set;}
		public int gatherid {get; set;}
		public int gathervalue {get; set;}
	}
}
