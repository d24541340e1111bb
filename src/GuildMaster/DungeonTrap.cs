/*
 * Holds one trap record: respawn values, a removetrap_lv, a targetvalue, HP and SP damage values,
 * and activate and remove messages, all copied in unchanged by the constructor.
 */
namespace GuildMaster
{
	public class DungeonTrap
	{
		public DungeonTrap(
		int _id, 
		string _definename, 
		int _respawnflag, 
		int _nextrespawnflag, 
		int _removetrap_lv, 
		int _targetvalue, 
		int _hpdamagevalue, 
		int _spdamagevalue, 
		string _activate_message, 
		string _remove_message
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.respawnflag = _respawnflag;
			this.nextrespawnflag = _nextrespawnflag;
			this.removetrap_lv = _removetrap_lv;
			this.targetvalue = _targetvalue;
			this.hpdamagevalue = _hpdamagevalue;
			this.spdamagevalue = _spdamagevalue;
			this.activate_message = _activate_message;
			this.remove_message = _remove_message;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public int respawnflag {get; set;}
		public int nextrespawnflag {get; set;}
		public int removetrap_lv {get; set;}
		public int targetvalue {get; set;}
		/// <summary>
		/// Both damage values are stored as given. Nothing here keeps them non-negative or applies
		/// them to anything.
		/// </summary>
		public int hpdamagevalue {get; set;}
		public int spdamagevalue {get; set;}
		public string activate_message {get; set;}
		public string remove_message {get; set;}
	}
}
