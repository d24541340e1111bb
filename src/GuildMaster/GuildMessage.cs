/*
 * Holds one message row: a gildeventname, a charactorid and charactorname, a voicefile name and
 * the messagetext. Each is stored exactly as passed, nulls included.
 */
namespace GuildMaster
{
	public class GuildMessage
	{
		public GuildMessage(
		int _id, 
		string _gildeventname, 
		int _charactorid, 
		string _charactorname, 
		string _voicefile, 
		string _messagetext
		)
		{
			this.id = _id;
			this.gildeventname = _gildeventname;
			this.charactorid = _charactorid;
			this.charactorname = _charactorname;
			this.voicefile = _voicefile;
			this.messagetext = _messagetext;
		}

		public int id {get; set;}
		public string gildeventname {get; set;}
		public int charactorid {get; set;}
		public string charactorname {get; set;}
		public string voicefile {get; set;}
		public string messagetext {get; set;}
	}
}
