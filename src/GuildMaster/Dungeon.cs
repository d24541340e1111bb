/*
 * Holds one record of floor settings: an int floorid and eight strings for names, a map file,
 * music, a background, an image and a description. The constructor is the only way to build it and
 * copies each value unchanged, nulls included.
 */
namespace GuildMaster
{
	public class Dungeon
	{
		/// <summary>
		/// Eight parameters in a row are strings, so swapping two of them still compiles and stores
		/// text in the wrong property.
		/// </summary>
		public Dungeon(
		int _floorid, 
		string _definename, 
		string _showname, 
		string _mapfilename, 
		string _dungeonbgm, 
		string _battlebgm, 
		string _battlebackground, 
		string _shownameimage, 
		string _floordescription
		)
		{
			this.floorid = _floorid;
			this.definename = _definename;
			this.showname = _showname;
			this.mapfilename = _mapfilename;
			this.dungeonbgm = _dungeonbgm;
			this.battlebgm = _battlebgm;
			this.battlebackground = _battlebackground;
			this.shownameimage = _shownameimage;
			this.floordescription = _floordescription;
		}

		public int floorid {get; set;}
		public string definename {get; set;}
		public string showname {get; set;}
		public string mapfilename {get; set;}
		public string dungeonbgm {get; set;}
		public string battlebgm {get; set;}
		public string battlebackground {get; set;}
		public string shownameimage {get; set;}
		public string floordescription {get; set;}
	}
}
