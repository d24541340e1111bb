/*
 * Plain data holder for the strings a detail window prints: an area name and level, five info
 * lines, a money value, and three required and three total resource amounts. Every value, numbers
 * included, is kept as a ready-made string, so formatting is done by the caller before
 * construction.
 */
namespace GuildMaster
{
    public class DetailWindowParamText
    {
        //uigisで入力された文字列情報を持ったクラス
        public string name_area;
        public string area_level;

        public string info_text1;
        public string info_text2;
        public string info_text3;
        public string info_text4;
        public string info_text5;

        /// <summary>
        /// The money amount is stored as text like the other fields, so number formatting happens
        /// before it reaches this class.
        /// </summary>
        public string money_value;

        public string structresource1_required;
        public string structresource2_required;
        public string structresource3_required;

        public string structresource1_all;
        public string structresource2_all;
        public string structresource3_all;

        /// <summary>
        /// The positional string arguments map one to one onto the fields in declaration order:
        /// _text1 to _text5 fill info_text1 to info_text5, and _all1 to _all3 fill
        /// structresource1_all to structresource3_all.
        /// </summary>
        public DetailWindowParamText(string _name_area,
                                        string _area_level,
                                        string _text1,
                                        string _text2,
                                        string _text3,
                                        string _text4,
                                        string _text5,
                                        string _money_value,
                                        string _required1,
                                        string _required2,
                                        string _required3,
                                        string _all1,
                                        string _all2,
                                        string _all3)
        {
            name_area = _name_area;
            area_level = _area_level;
            info_text1 = _text1;
            info_text2 = _text2;
            info_text3 = _text3;
            info_text4 = _text4;
            info_text5 = _text5;
            money_value = _money_value;
            structresource1_required = _required1;
            structresource2_required = _required2;
            structresource3_required = _required3;
            structresource1_all = _all1;
            structresource2_all = _all2;
            structresource3_all = _all3;
        }
    }
}
