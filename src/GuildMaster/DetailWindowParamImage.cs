/*
 * Plain data holder for the image names a detail window draws: a name icon, eight race images,
 * three resource icons and one skill icon. It has no behavior. The constructor copies each
 * argument into the field at the same position and checks nothing, so null or empty names pass
 * through as given.
 */
namespace GuildMaster
{
    //×で文字を出す画像を指定する、施設、スキル、メンバー
    public class DetailWindowParamImage
    {
        public string name_icon;
        //種族1〜8
        public string area_race1;
        public string area_race2;
        public string area_race3;
        public string area_race4;
        public string area_race5;
        public string area_race6;
        public string area_race7;
        public string area_race8;

        /// <summary>
        /// The three resource icons are kept as separate numbered fields rather than a collection,
        /// so callers set each one by name.
        /// </summary>
        public string resource_icon1;
        public string resource_icon2;
        public string resource_icon3;

        public string skillicon;

        /// <summary>
        /// All arguments are positional strings, so swapping two of them in a call still compiles;
        /// their order follows the field order above.
        /// </summary>
        public DetailWindowParamImage(string _name_icon, 
                                        string _area_race1,
                                        string _area_race2,
                                        string _area_race3,
                                        string _area_race4,
                                        string _area_race5,
                                        string _area_race6,
                                        string _area_race7,
                                        string _area_race8,
                                        string _resource_icon1,
                                        string _resource_icon2,
                                        string _resource_icon3,
                                        string _skill_icon)
        {
            name_icon = _name_icon;
            area_race1 = _area_race1;
            area_race2 = _area_race2;
            area_race3 = _area_race3;
            area_race4 = _area_race4;
            area_race5 = _area_race5;
            area_race6 = _area_race6;
            area_race7 = _area_race7;
            area_race8 = _area_race8;
            resource_icon1 = _resource_icon1;
            resource_icon2 = _resource_icon2;
            resource_icon3 = _resource_icon3;
            skillicon = _skill_icon;
        }
    }
}
