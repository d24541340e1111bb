/*
 * Holds one row of six ints: id, masterid, number, classvalue, fishid and fishvalue. All
 * parameters share the int type, so a mix-up in argument order compiles silently.
 */
namespace GuildMaster
{
	public class DungeonFishData
	{
		public DungeonFishData(
		int _id, 
		int _masterid, 
		int _number, 
		int _classvalue, 
		int _fishid, 
		int _fishvalue
		)
		{
			this.id = _id;
			this.masterid = _masterid;
			this.number = _number;
			this.classvalue = _classvalue;
			this.fishid = _fishid;
			this.fishvalue = _fishvalue;
		}

		public int id {get; set;}
		public int masterid {get; set;}
		public int number {get; set;}
		public int classvalue {get; set;}
		public int fishid {get; set;}
		public int fishvalue {get; set;}
	}
}
