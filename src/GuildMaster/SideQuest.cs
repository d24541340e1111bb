/*
 * Holds one side quest record as public settable properties, filled one-to-one by a constructor
 * that copies each argument without checks, defaults or derived values. The fields cover placement
 * and flag values, member counts, skill slots, texts and rewards. Each is a separate property
 * rather than a list, so code that walks the three skill slots or the reward values must name
 * every one.
 */
namespace GuildMaster
{
    public class SideQuest
    {
        /// <summary>
        /// The constructor takes 43 positional arguments, most of them ints. An argument placed one
        /// slot off, such as _level_skill1 given where _require_skill1 belongs, still compiles and
        /// shifts values into the wrong properties.
        /// </summary>
        public SideQuest(int _id, string _definename, string _showname, string _showname_en, int _icon_sidequest, int _stratum_floor, int _stratum_area, int _reorderflag, string _requireflag, int _requireflagvalue, string _orderscript, string _reportscript, int _questweek, int _minmember, int _maxmember, int _nowgild_level, int _require_skill1, int _level_skill1, int _require_skill2, int _level_skill2, int _require_skill3, int _level_skill3, int _add_skill1, int _add_level1, int _add_skill2, int _add_level2, int _add_skill3, int _add_level3, string _quest_text, int _reward_icon, int _reward_money, int _reward_expvalue, int _reward_ore, int _reward_quartz, int _reward_stone, int _reward_wood, int _reward_cloth, int _reward_item1, int _reward_item2, int _reward_item3, int _add_reward_item, string _add_hint_text, int _reward_famevalue)
        {
            this.id = _id;
            this.definename = _definename;
            this.showname = _showname;
            this.showname_en = _showname_en;
            this.icon_sidequest = _icon_sidequest;
            this.stratum_floor = _stratum_floor;
            this.stratum_area = _stratum_area;
            this.reorderflag = _reorderflag;
            // requireflag is a string and requireflagvalue an int. They are stored as a pair, and
            // nothing here evaluates the flag against the value.
            this.requireflag = _requireflag;
            this.requireflagvalue = _requireflagvalue;
            // orderscript and reportscript are plain strings kept as given; they are not parsed or
            // run in this class.
            this.orderscript = _orderscript;
            this.reportscript = _reportscript;
            this.questweek = _questweek;
            // minmember and maxmember are stored separately. Nothing keeps minmember at or below
            // maxmember, so a reader should not assume that order holds.
            this.minmember = _minmember;
            this.maxmember = _maxmember;
            // nowgild_level is an int stored without range checks.
            this.nowgild_level = _nowgild_level;
            // Each of the three require_skill values pairs with the level_skill of the same
            // number, and each add_skill value pairs with the add_level of the same number. Every
            // slot is stored the same way whatever its values.
            this.require_skill1 = _require_skill1;
            this.level_skill1 = _level_skill1;
            this.require_skill2 = _require_skill2;
            this.level_skill2 = _level_skill2;
            this.require_skill3 = _require_skill3;
            this.level_skill3 = _level_skill3;
            this.add_skill1 = _add_skill1;
            this.add_level1 = _add_level1;
            this.add_skill2 = _add_skill2;
            this.add_level2 = _add_level2;
            this.add_skill3 = _add_skill3;
            this.add_level3 = _add_level3;
            this.quest_text = _quest_text;
            // Reward fields run from reward_icon to reward_item3, then add_reward_item,
            // add_hint_text and reward_famevalue. add_hint_text is the only string in the reward
            // part, so the compiler does not catch a misplaced int among the others.
            this.reward_icon = _reward_icon;
            this.reward_money = _reward_money;
            this.reward_expvalue = _reward_expvalue;
            // The five material rewards, reward_ore through reward_cloth, are independent ints;
            // none is summed or capped here.
            this.reward_ore = _reward_ore;
            this.reward_quartz = _reward_quartz;
            this.reward_stone = _reward_stone;
            this.reward_wood = _reward_wood;
            this.reward_cloth = _reward_cloth;
            // reward_item1 to reward_item3 plus add_reward_item are four separate ints, not a
            // list, so code that gives out every reward item must read all four by name.
            this.reward_item1 = _reward_item1;
            this.reward_item2 = _reward_item2;
            this.reward_item3 = _reward_item3;
            this.add_reward_item = _add_reward_item;
            this.add_hint_text = _add_hint_text;
            this.reward_famevalue = _reward_famevalue;
        }

        public int id
        {
            get;
            set;
        }

        public string definename
        {
            get;
            set;
        }

        public string showname
        {
            get;
            set;
        }

        public string showname_en
        {
            get;
            set;
        }

        public int icon_sidequest
        {
            get;
            set;
        }

        public int stratum_floor
        {
            get;
            set;
        }

        public int stratum_area
        {
            get;
            set;
        }

        public int reorderflag
        {
            get;
            set;
        }

        public string requireflag
        {
            get;
            set;
        }

        public int requireflagvalue
        {
            get;
            set;
        }

        public string orderscript
        {
            get;
            set;
        }

        public string reportscript
        {
            get;
            set;
        }

        public int questweek
        {
            get;
            set;
        }

        public int minmember
        {
            get;
            set;
        }

        public int maxmember
        {
            get;
            set;
        }

        public int nowgild_level
        {
            get;
            set;
        }

        public int require_skill1
        {
            get;
            set;
        }

        public int level_skill1
        {
            get;
            set;
        }

        public int require_skill2
        {
            get;
            set;
        }

        public int level_skill2
        {
            get;
            set;
        }

        public int require_skill3
        {
            get;
            set;
        }

        public int level_skill3
        {
            get;
            set;
        }

        public int add_skill1
        {
            get;
            set;
        }

        public int add_level1
        {
            get;
            set;
        }

        public int add_skill2
        {
            get;
            set;
        }

        public int add_level2
        {
            get;
            set;
        }

        public int add_skill3
        {
            get;
            set;
        }

        public int add_level3
        {
            get;
            set;
        }

        public string quest_text
        {
            get;
            set;
        }

        public int reward_icon
        {
            get;
            set;
        }

        public int reward_money
        {
            get;
            set;
        }

        public int reward_expvalue
        {
            get;
            set;
        }

        public int reward_ore
        {
            get;
            set;
        }

        public int reward_quartz
        {
            get;
            set;
        }

        public int reward_stone
        {
            get;
            set;
        }

        public int reward_wood
        {
            get;
            set;
        }

        public int reward_cloth
        {
            get;
            set;
        }

        public int reward_item1
        {
            get;
            set;
        }

        public int reward_item2
        {
            get;
            set;
        }

        public int reward_item3
        {
            get;
            set;
        }

        public int add_reward_item
        {
            get;
            set;
        }

        public string add_hint_text
        {
            get;
            set;
        }

        public int reward_famevalue
        {
            get;
            set;
        }



    }
}
