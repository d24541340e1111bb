/*
 * Stores one cell record. It holds a floorid and tiledid, an image name and seven define*id ints.
 * It also holds an advskill check with its level value and two messages, a lock_flg string with
 * two messages, and a jumpfloor int. All values arrive through the single constructor and stay in
 * public settable properties, and the class holds no logic.
 */
namespace GuildMaster
{
	public class DungeonCell
	{
		/// <summary>
		/// Copies each of its 20 arguments into the same-named property in order, without checks.
		/// Arguments are matched only by type and position, so passing defineeventid and
		/// definegroupid swapped compiles and stores each id in the other's place.
		/// </summary>
		public DungeonCell(
		int _id, 
		string _definename, 
		int _floorid, 
		int _tiledid, 
		string _imagename, 
		int _defineeventid, 
		int _definegroupid, 
		int _definechestid, 
		int _definegatherid, 
		int _definemineid, 
		int _definefishid, 
		int _definetrapid, 
		int _advskillid, 
		int _advskilllevelvalue, 
		string _advskillunlockmsg, 
		string _advskilllockmsg, 
		string _lock_flg, 
		string _unlock_message, 
		string _lock_message, 
		int _jumpfloor
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.floorid = _floorid;
			this.tiledid = _tiledid;
			this.imagename = _imagename;
			this.defineeventid = _defineeventid;
			this.definegroupid = _definegroupid;
			this.definechestid = _definechestid;
			this.definegatherid = _definegatherid;
			this.definemineid = _definemineid;
			this.definefishid = _definefishid;
			this.definetrapid = _definetrapid;
			this.advskillid = _advskillid;
			this.advskilllevelvalue = _advskilllevelvalue;
			this.advskillunlockmsg = _advskillunlockmsg;
			this.advskilllockmsg = _advskilllockmsg;
			this.lock_flg = _lock_flg;
			this.unlock_message = _unlock_message;
			this.lock_message = _lock_message;
			this.jumpfloor = _jumpfloor;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public int floorid {get; set;}
		public int tiledid {get; set;}
		public string imagename {get; set;}
		/// <summary>
		/// These seven ids are plain ints that nothing here looks up, so an id matching no record
		/// is kept as given.
		/// </summary>
		public int defineeventid {get; set;}
		public int definegroupid {get; set;}
		public int definechestid {get; set;}
		public int definegatherid {get; set;}
		public int definemineid {get; set;}
		public int definefishid {get; set;}
		public int definetrapid {get; set;}
		public int advskillid {get; set;}
		public int advskilllevelvalue {get; set;}
		public string advskillunlockmsg {get; set;}
		public string advskilllockmsg {get; set;}
		/// <summary>
		/// lock_flg is a string, not a bool, and any text, null included, is kept as is.
		/// </summary>
		public string lock_flg {get; set;}
		public string unlock_message {get; set;}
		public string lock_message {get; set;}
		public int jumpfloor {get; set;}
	}
}
