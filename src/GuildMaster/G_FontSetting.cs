/*
 * Holds one font setting keyed by taskname: font asset and material preset names, four colour
 * strings, a size, two double spacings and two alignment strings. The constructor stores each
 * value as given, and colours and alignments stay unparsed strings.
 */
namespace GuildMaster
{
	public class G_FontSetting
	{
		public G_FontSetting(
		int _id, 
		string _taskname, 
		string _fontaset, 
		string _materialpreset, 
		string _fontcolor, 
		string _fontcolor_off, 
		string _fontcolor_over, 
		string _fontcolor_on, 
		int _fontsize, 
		double _space_char, 
		double _space_par, 
		string _alignment_side, 
		string _alignment_length
		)
		{
			this.id = _id;
			this.taskname = _taskname;
			this.fontaset = _fontaset;
			this.materialpreset = _materialpreset;
			this.fontcolor = _fontcolor;
			this.fontcolor_off = _fontcolor_off;
			this.fontcolor_over = _fontcolor_over;
			this.fontcolor_on = _fontcolor_on;
			this.fontsize = _fontsize;
			this.space_char = _space_char;
			this.space_par = _space_par;
			this.alignment_side = _alignment_side;
			this.alignment_length = _alignment_length;
		}

		public int id {get; set;}
		public string taskname {get; set;}
		public string fontaset {get; set;}
		public string materialpreset {get; set;}
		public string fontcolor {get; set;}
		public string fontcolor_off {get; set;}
		public string fontcolor_over {get; set;}
		public string fontcolor_on {get; set;}
		public int fontsize {get; set;}
		/// <summary>
		/// These two are doubles, so an int argument such as 2 converts implicitly and is stored as
		/// 2.0.
		/// </summary>
		public double space_char {get; set;}
		public double space_par {get; set;}
		public string alignment_side {get; set;}
		public string alignment_length {get; set;}
	}
}
