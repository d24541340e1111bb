/*
 * Holds one event record that names a script by scriptname and scriptlabel, with two respawn ints
 * and a requireflag string. The constructor copies all of them without checks.
 */
namespace GuildMaster
{
	public class DungeonEvent
	{
		public DungeonEvent(
		int _id, 
		string _definename, 
		string _scriptname, 
		string _scriptlabel, 
		int _respawnflag, 
		int _nextrespawnflag, 
		string _requireflag
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.scriptname = _scriptname;
			this.scriptlabel = _scriptlabel;
			this.respawnflag = _respawnflag;
			this.nextrespawnflag = _nextrespawnflag;
			this.requireflag = _requireflag;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public string scriptname {get; set;}
		public string scriptlabel {get; set;}
		public int respawnflag {get; set;}
		public int nextrespawnflag {get; set;}
		public string requireflag {get; set;}
	}
}
