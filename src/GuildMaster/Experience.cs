/*
 * Holds one row keyed by the growtype string and levelvalue, with an expvalue and nine skill ints:
 * combatskill1–5 and adventurerskill1–4. Each value is copied unchanged by the constructor.
 * Nothing ties rows together or checks that expvalue rises with levelvalue.
 */
namespace GuildMaster
{
	public class Experience
	{
		/// <summary>
		/// Twelve of the 13 parameters are ints, so their order alone keeps each number in the
		/// right property.
		/// </summary>
		public Experience(
		int _id, 
		string _growtype, 
		int _levelvalue, 
		int _expvalue, 
		int _combatskill1, 
		int _combatskill2, 
		int _combatskill3, 
		int _combatskill4, 
		int _combatskill5, 
		int _adventurerskill1, 
		int _adventurerskill2, 
		int _adventurerskill3, 
		int _adventurerskill4
		)
		{
			this.id = _id;
			this.growtype = _growtype;
			this.levelvalue = _levelvalue;
			this.expvalue = _expvalue;
			this.combatskill1 = _combatskill1;
			this.combatskill2 = _combatskill2;
			this.combatskill3 = _combatskill3;
			this.combatskill4 = _combatskill4;
			this.combatskill5 = _combatskill5;
			this.adventurerskill1 = _adventurerskill1;
			this.adventurerskill2 = _adventurerskill2;
			this.adventurerskill3 = _adventurerskill3;
			this.adventurerskill4 = _adventurerskill4;
		}

		public int id {get; set;}
		public string growtype {get; set;}
		public int levelvalue {get; set;}
		public int expvalue {get; set;}
		public int combatskill1 {get; set;}
		public int combatskill2 {get; set;}
		public int combatskill3 {get; set;}
		public int combatskill4 {get; set;}
		public int combatskill5 {get; set;}
		public int adventurerskill1 {get; set;}
		public int adventurerskill2 {get; set;}
		public int adventurerskill3 {get; set;}
		public int adventurerskill4 {get; set;}
	}
}
