/*
 * Holds one monster AI row: an aiid and ainame followed by eight numbered action groups, action01
 * through action08. Every group has the same six members in the same order: condition, operator,
 * operand, action, target and rate. The class only stores these values, and nothing in it
 * evaluates a condition, compares an operand or picks an action by rate.
 */
namespace GuildMaster
{
	public class MonsterAi
	{
		/// <summary>
		/// Takes 50 positional arguments: aiid and ainame, then six per group. Group n starts at
		/// argument 3 + 6 × (n − 1), so action03 spans arguments 15 to 20 and action08 spans 45 to
		/// 50. In each group only operand and rate are ints. Shifting a whole group by one position
		/// pushes a string into an int slot and fails to compile. Swapping operand with rate, or
		/// two of the four string members, compiles silently.
		/// </summary>
		public MonsterAi(
		int _aiid, 
		string _ainame, 
		string _action01_condition, 
		string _action01_operator, 
		int _action01_operand, 
		string _action01, 
		string _action01_target, 
		int _action01_rate, 
		string _action02_condition, 
		string _action02_operator, 
		int _action02_operand, 
		string _action02, 
		string _action02_target, 
		int _action02_rate, 
		string _action03_condition, 
		string _action03_operator, 
		int _action03_operand, 
		string _action03, 
		string _action03_target, 
		int _action03_rate, 
		string _action04_condition, 
		string _action04_operator, 
		int _action04_operand, 
		string _action04, 
		string _action04_target, 
		int _action04_rate, 
		string _action05_condition, 
		string _action05_operator, 
		int _action05_operand, 
		string _action05, 
		string _action05_target, 
		int _action05_rate, 
		string _action06_condition, 
		string _action06_operator, 
		int _action06_operand, 
		string _action06, 
		string _action06_target, 
		int _action06_rate, 
		string _action07_condition, 
		string _action07_operator, 
		int _action07_operand, 
		string _action07, 
		string _action07_target, 
		int _action07_rate, 
		string _action08_condition, 
		string _action08_operator, 
		int _action08_operand, 
		string _action08, 
		string _action08_target, 
		int _action08_rate
		)
		{
			// The assignments follow the parameter order group by group. Adding a group means
			// extending the parameter list, this block and the property list together.
			this.aiid = _aiid;
			this.ainame = _ainame;
			this.action01_condition = _action01_condition;
			this.action01_operator = _action01_operator;
			this.action01_operand = _action01_operand;
			this.action01 = _action01;
			this.action01_target = _action01_target;
			this.action01_rate = _action01_rate;
			this.action02_condition = _action02_condition;
			this.action02_operator = _action02_operator;
			this.action02_operand = _action02_operand;
			this.action02 = _action02;
			this.action02_target = _action02_target;
			this.action02_rate = _action02_rate;
			this.action03_condition = _action03_condition;
			this.action03_operator = _action03_operator;
			this.action03_operand = _action03_operand;
			this.action03 = _action03;
			this.action03_target = _action03_target;
			this.action03_rate = _action03_rate;
			this.action04_condition = _action04_condition;
			this.action04_operator = _action04_operator;
			this.action04_operand = _action04_operand;
			this.action04 = _action04;
			this.action04_target = _action04_target;
			this.action04_rate = _action04_rate;
			this.action05_condition = _action05_condition;
			this.action05_operator = _action05_operator;
			this.action05_operand = _action05_operand;
			this.action05 = _action05;
			this.action05_target = _action05_target;
			this.action05_rate = _action05_rate;
			this.action06_condition = _action06_condition;
			this.action06_operator = _action06_operator;
			this.action06_operand = _action06_operand;
			this.action06 = _action06;
			this.action06_target = _action06_target;
			this.action06_rate = _action06_rate;
			this.action07_condition = _action07_condition;
			this.action07_operator = _action07_operator;
			this.action07_operand = _action07_operand;
			this.action07 = _action07;
			this.action07_target = _action07_target;
			this.action07_rate = _action07_rate;
			this.action08_condition = _action08_condition;
			this.action08_operator = _action08_operator;
			this.action08_operand = _action08_operand;
			this.action08 = _action08;
			this.action08_target = _action08_target;
			this.action08_rate = _action08_rate;
		}

		public int aiid {get; set;}
		public string ainame {get; set;}
		/// <summary>
		/// condition and operator are raw strings that are not checked here, so an unexpected value
		/// is stored without error.
		/// </summary>
		public string action01_condition {get; set;}
		public string action01_operator {get; set;}
		public int action01_operand {get; set;}
		public string action01 {get; set;}
		public string action01_target {get; set;}
		/// <summary>
		/// The rate is an unbounded int. Nothing here requires the eight rates to stay in a range
		/// or to sum to any total.
		/// </summary>
		public int action01_rate {get; set;}
		public string action02_condition {get; set;}
		public string action02_operator {get; set;}
		public int action02_operand {get; set;}
		public string action02 {get; set;}
		public string action02_target {get; set;}
		public int action02_rate {get; set;}
		public string action03_condition {get; set;}
		public string action03_operator {get; set;}
		public int action03_operand {get; set;}
		public string action03 {get; set;}
		public string action03_target {get; set;}
		public int action03_rate {get; set;}
		public string action04_condition {get; set;}
		public string action04_operator {get; set;}
		public int action04_operand {get; set;}
		public string action04 {get; set;}
		public string action04_target {get; set;}
		public int action04_rate {get; set;}
		public string action05_condition {get; set;}
		public string action05_operator {get; set;}
		public int action05_operand {get; set;}
		public string action05 {get; set;}
		public string action05_target {get; set;}
		public int action05_rate {get; set;}
		public string action06_condition {get; set;}
		public string action06_operator {get; set;}
		public int action06_operand {get; set;}
		public string action06 {get; set;}
		public string action06_target {get; set;}
		public int action06_rate {get; set;}
		public string action07_condition {get; set;}
		public string action07_operator {get; set;}
		public int action07_operand {get; set;}
		public string action07 {get; set;}
		public string action07_target {get; set;}
		public int action07_rate {get; set;}
		public string action08_condition {get; set;}
		public string action08_operator {get; set;}
		public int action08_operand {get; set;}
		public string action08 {get; set;}
		public string action08_target {get; set;}
		public int action08_rate {get; set;}
	}
}
