/*
 * Holds one record pairing a definename with four sound file names, vo_skill1 to vo_skill4, each
 * stored as passed, null included.
 */
namespace GuildMaster
{
	public class MonsterSe
	{
		public MonsterSe(
		int _id, 
		string _definename, 
		string _vo_skill1, 
		string _vo_skill2, 
		string _vo_skill3, 
		string _vo_skill4
		)
		{
			this.id = _id;
			this.definename = _definename;
			this.vo_skill1 = _vo_skill1;
			this.vo_skill2 = _vo_skill2;
			this.vo_skill3 = _vo_skill3;
			this.vo_skill4 = _vo_skill4;
		}

		public int id {get; set;}
		public string definename {get; set;}
		public string vo_skill1 {get; set;}
		public string vo_skill2 {get; set;}
		public string vo_skill3 {get; set;}
		public string vo_skill4 {get; set;}
	}
}
