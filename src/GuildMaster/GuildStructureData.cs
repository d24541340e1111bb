/*
 * Holds one row keyed by objid and struct_level. It carries a paymoney, stone, wood and cloth
 * costs, a levelup string, an effect string with eff_percent and eff_actualvalue, and a gildlevel.
 */
namespace GuildMaster
{
	public class GuildStructureData
	{
		/// <summary>
		/// Ten of the 12 parameters are ints. Swapping, for example, cost_wood and cost_cloth
		/// compiles and stores each cost in the other's place.
		/// </summary>
		public GuildStructureData(
		int _id, 
		int _objid, 
		int _paymoney, 
		int _struct_level, 
		string _levelup, 
		int _cost_stone, 
		int _cost_wood, 
		int _cost_cloth, 
		string _effect, 
		int _eff_percent, 
		int _eff_actualvalue, 
		int _gildlevel
		)
		{
			this.id = _id;
			this.objid = _objid;
			this.paymoney = _paymoney;
			this.struct_level = _struct_level;
			this.levelup = _levelup;
			this.cost_stone = _cost_stone;
			this.cost_wood = _cost_wood;
			this.cost_cloth = _cost_cloth;
			this.effect = _effect;
			this.eff_percent = _eff_percent;
			this.eff_actualvalue = _eff_actualvalue;
			this.gildlevel = _gildlevel;
		}

		public int id {get; set;}
		public int objid {get; set;}
		public int paymoney {get; set;}
		public int struct_level {get; set;}
		public string levelup {get; set;}
		public int cost_stone {get; set;}
		public int cost_wood {get; set;}
		public int cost_cloth {get; set;}
		public string effect {get; set;}
		public int eff_percent {get; set;}
		public int eff_actualvalue {get; set;}
		public int gildlevel {get; set;}
	}
}
