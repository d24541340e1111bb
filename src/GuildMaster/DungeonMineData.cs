/*
 * Holds one row of six ints: id, masterid, number, classvalue, minerid and minevalue. All share
 * one type, so swapping two arguments compiles and stores them silently in the wrong properties.
 */
namespace GuildMaster
{
	public class DungeonMineData
	{
		public DungeonMineData(
		int _id, 
		int _masterid, 
		int _number, 
		int _classvalue, 
		int _minerid, 
		int _minevalue
		)
		{
			this.id = _id;
			this.masterid = _masterid;
			this.number = _number;
			this.classvalue = _classvalue;
			this.minerid = _minerid;
			this.minevalue = _minevalue;
		}

		public int id {get; set;}
		public int masterid {get; set;}
		public int number {get; set;}
		public int classvalue {get; set;}
		public int minerid {get; set;}
		public int minevalue {get; set;}
	}
}
