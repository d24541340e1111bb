/*
 * Holds one month record: an internal name, Japanese and English showname strings, an image_tip
 * name and four weekevent strings, one per numbered slot. The constructor copies each value as
 * given, without checks.
 */
namespace GuildMaster
{
	public class Month
	{
		public Month(
		int _id, 
		string _name, 
		string _showname_jp, 
		string _showname_en, 
		string _image_tip, 
		string _weekevent1, 
		string _weekevent2, 
		string _weekevent3, 
		string _weekevent4
		)
		{
			this.id = _id;
			this.name = _name;
			this.showname_jp = _showname_jp;
			this.showname_en = _showname_en;
			this.image_tip = _image_tip;
			this.weekevent1 = _weekevent1;
			this.weekevent2 = _weekevent2;
			this.weekevent3 = _weekevent3;
			this.weekevent4 = _weekevent4;
		}

		public int id {get; set;}
		public string name {get; set;}
		public string showname_jp {get; set;}
		public string showname_en {get; set;}
		public string image_tip {get; set;}
		public string weekevent1 {get; set;}
		public string weekevent2 {get; set;}
		public string weekevent3 {get; set;}
		public string weekevent4 {get; set;}
	}
}
