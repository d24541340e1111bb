/*
 * Holds one structure record: name, objimage, integer x_position and y_position, a groupid and two
 * description strings. The constructor copies them unchanged, and nothing clamps or checks the
 * positions.
 */
namespace GuildMaster
{
	public class GuildStructure
	{
		public GuildStructure(
		int _id, 
		string _name, 
		string _objimage, 
		int _x_position, 
		int _y_position, 
		int _groupid, 
		string _description, 
		string _description2
		)
		{
			this.id = _id;
			this.name = _name;
			this.objimage = _objimage;
			this.x_position = _x_position;
			this.y_position = _y_position;
			this.groupid = _groupid;
			this.description = _description;
			this.description2 = _description2;
		}

		public int id {get; set;}
		public string name {get; set;}
		public string objimage {get; set;}
		public int x_position {get; set;}
		public int y_position {get; set;}
		public int groupid {get; set;}
		public string description {get; set;}
		public string description2 {get; set;}
	}
}
