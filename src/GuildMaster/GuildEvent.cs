/*
 * Holds one event row that links a gildeventname and charactorid to a variableflag string and
 * variablevalue int. It also holds a script file name and label, all copied unchanged by the
 * constructor.
 */
namespace GuildMaster
{
	public class GuildEvent
	{
		public GuildEvent(
		int _id, 
		string _gildeventname, 
		int _charactorid, 
		string _variableflag, 
		int _variablevalue, 
		string _scriptfilename, 
		string _scriptlabel
		)
		{
			this.id = _id;
			this.gildeventname = _gildeventname;
			this.charactorid = _charactorid;
			this.variableflag = _variableflag;
			this.variablevalue = _variablevalue;
			this.scriptfilename = _scriptfilename;
			this.scriptlabel = _scriptlabel;
		}

		public int id {get; set;}
		public string gildeventname {get; set;}
		public int charactorid {get; set;}
		public string variableflag {get; set;}
		public int variablevalue {get; set;}
		public string scriptfilename {get; set;}
		public string scriptlabel {get; set;}
	}
}
