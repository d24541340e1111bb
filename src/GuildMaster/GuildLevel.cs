/*
 * Holds one row of six ints with no id member: levelvalue, famevalue, maxhirevalue, paymoney,
 * maxitemvalue and maxsidequestValue. Since every one is an int, argument order alone decides
 * which property gets which number.
 */
namespace GuildMaster
{
	public class GuildLevel
	{
		public GuildLevel(
		int _levelvalue, 
		int _famevalue, 
		int _maxhirevalue, 
		int _paymoney, 
		int _maxitemvalue, 
		int _maxsidequestValue
		)
		{
			this.levelvalue = _levelvalue;
			this.famevalue = _famevalue;
			this.maxhirevalue = _maxhirevalue;
			this.paymoney = _paymoney;
			this.maxitemvalue = _maxitemvalue;
			this.maxsidequestValue = _maxsidequestValue;
		}

		public int levelvalue {get; set;}
		public int famevalue {get; set;}
		public int maxhirevalue {get; set;}
		public int paymoney {get; set;}
		public int maxitemvalue {get; set;}
		public int maxsidequestValue {get; set;}
	}
}
