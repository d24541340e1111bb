/*
 * Holds one level row of combat skill data: an identifying part, three material and pay pairs, and
 * four numbered effect blocks. Each field is copied from the constructor's positional arguments.
 * Blocks one to three each end with a join string; block four has no join property, so any code
 * that handles the blocks in a loop must treat the last one apart. The class computes nothing and
 * checks nothing, so empty blocks, null strings or zero powers are stored exactly as given and
 * must be handled by whatever reads the record.
 */
namespace GuildMaster
{
   public class CombatSkillData
    {
        /// <summary>
        /// With 59 positional parameters mixing strings and ints, the order is the contract. Each
        /// effect block runs name, variable, attribute, element, accrate, power, turn, range,
        /// target, time, hiteffect and then join. A slip inside a block that keeps the types lined
        /// up, such as swapping _eff_power1 and _eff_turn1, compiles and puts both values in the
        /// wrong properties.
        /// </summary>
        public CombatSkillData(int _id, int _skillno, string _definename, int _itemlevel, string _levelup, string _detailstext3, int _materialname1, int _payvalue1, int _materialname2, int _payvalue2, int _materialname3, int _payvalue3, string _eff_name1, string _eff_variable1, string _eff_attribute1, string _eff_element1, int _eff_accrate1, int _eff_power1, int _eff_turn1, string _eff_range1, string _eff_target1, int _eff_time1, string _eff_hiteffect1, string _join1, string _eff_name2, string _eff_variable2, string _eff_attribute2, string _eff_element2, int _eff_accrate2, int _eff_power2, int _eff_turn2, string _eff_range2, string _eff_target2, int _eff_time2, string _eff_hiteffect2, string _join2, string _eff_name3, string _eff_variable3, string _eff_attribute3, string _eff_element3, int _eff_accrate3, int _eff_power3, int _eff_turn3, string _eff_range3, string _eff_target3, int _eff_time3, string _eff_hiteffect3, string _join3, string _eff_name4, string _eff_variable4, string _eff_attribute4, string _eff_element4, int _eff_accrate4, int _eff_power4, int _eff_turn4, string _eff_range4, string _eff_target4, int _eff_time4, string _eff_hiteffect4)
        {
            this.id = _id;
            this.skillno = _skillno;
            this.definename = _definename;
            this.itemlevel = _itemlevel;
            // levelup is a string, not a number, and itemlevel is an int; the two are stored side
            // by side with no link enforced between them.
            this.levelup = _levelup;
            this.detailstext3 = _detailstext3;
            // materialname1 to materialname3 are ints, each paired with the payvalue of the same
            // number. The pairs are independent properties, so a material with a zero pay value is
            // not rejected here.
            this.materialname1 = _materialname1;
            this.payvalue1 = _payvalue1;
            this.materialname2 = _materialname2;
            this.payvalue2 = _payvalue2;
            this.materialname3 = _materialname3;
            this.payvalue3 = _payvalue3;
            // The assignments for each block run in the same field order as the parameters, so a
            // misordered call can be found by comparing the two lists.
            this.eff_name1 = _eff_name1;
            this.eff_variable1 = _eff_variable1;
            this.eff_attribute1 = _eff_attribute1;
            this.eff_element1 = _eff_element1;
            this.eff_accrate1 = _eff_accrate1;
            this.eff_power1 = _eff_power1;
            this.eff_turn1 = _eff_turn1;
            this.eff_range1 = _eff_range1;
            this.eff_target1 = _eff_target1;
            this.eff_time1 = _eff_time1;
            this.eff_hiteffect1 = _eff_hiteffect1;
            // join1 sits after block one and before block two in both the parameter list and the
            // assignments, so it is the last value of block one, not the first of block two.
            this.join1 = _join1;
            this.eff_name2 = _eff_name2;
            this.eff_variable2 = _eff_variable2;
            this.eff_attribute2 = _eff_attribute2;
            this.eff_element2 = _eff_element2;
            this.eff_accrate2 = _eff_accrate2;
            this.eff_power2 = _eff_power2;
            this.eff_turn2 = _eff_turn2;
            this.eff_range2 = _eff_range2;
            this.eff_target2 = _eff_target2;
            this.eff_time2 = _eff_time2;
            this.eff_hiteffect2 = _eff_hiteffect2;
            this.join2 = _join2;
            this.eff_name3 = _eff_name3;
            this.eff_variable3 = _eff_variable3;
            this.eff_attribute3 = _eff_attribute3;
            this.eff_element3 = _eff_element3;
            this.eff_accrate3 = _eff_accrate3;
            this.eff_power3 = _eff_power3;
            this.eff_turn3 = _eff_turn3;
            this.eff_range3 = _eff_range3;
            this.eff_target3 = _eff_target3;
            this.eff_time3 = _eff_time3;
            this.eff_hiteffect3 = _eff_hiteffect3;
            // join3 is the last join value; after it the fourth block starts, and that block has
            // none of its own.
            this.join3 = _join3;
            // The fourth effect block has eleven fields, the same as the others minus join, so its
            // assignments end at eff_hiteffect4.
            this.eff_name4 = _eff_name4;
            this.eff_variable4 = _eff_variable4;
            this.eff_attribute4 = _eff_attribute4;
            this.eff_element4 = _eff_element4;
            this.eff_accrate4 = _eff_accrate4;
            this.eff_power4 = _eff_power4;
            this.eff_turn4 = _eff_turn4;
            this.eff_range4 = _eff_range4;
            this.eff_target4 = _eff_target4;
            this.eff_time4 = _eff_time4;
            this.eff_hiteffect4 = _eff_hiteffect4;
        }

        public int id
        {
            get;
            set;
        }

        public int skillno
        {
            get;
            set;
        }

        public string definename
        {
            get;
            set;
        }

        public int itemlevel
        {
            get;
            set;
        }

        public string levelup
        {
            get;
            set;
        }

        public string detailstext3
        {
            get;
            set;
        }

        public int materialname1
        {
            get;
            set;
        }

        public int payvalue1
        {
            get;
            set;
        }

        public int materialname2
        {
            get;
            set;
        }

        public int payvalue2
        {
            get;
            set;
        }

        public int materialname3
        {
            get;
            set;
        }

        public int payvalue3
        {
            get;
            set;
        }

        /// <summary>
        /// The properties repeat one pattern per block number. Reading block n means picking
        /// eff_name n through eff_hiteffect n by name, because the blocks are not collected into an
        /// array or list.
        /// </summary>
        public string eff_name1
        {
            get;
            set;
        }

        public string eff_variable1
        {
            get;
            set;
        }

        public string eff_attribute1
        {
            get;
            set;
        }

        public string eff_element1
        {
            get;
            set;
        }

        /// <summary>
        /// eff_accrate, eff_power, eff_turn and eff_time are the int fields of a block. The rest,
        /// including eff_range and eff_target, are strings that are not parsed here.
        /// </summary>
        public int eff_accrate1
        {
            get;
            set;
        }

        public int eff_power1
        {
            get;
            set;
        }

        public int eff_turn1
        {
            get;
            set;
        }

        public string eff_range1
        {
            get;
            set;
        }

        public string eff_target1
        {
            get;
            set;
        }

        public int eff_time1
        {
            get;
            set;
        }

        public string eff_hiteffect1
        {
            get;
            set;
        }

        /// <summary>
        /// join1 is a string stored as given; an empty or null join is kept the same way as any
        /// other value.
        /// </summary>
        public string join1
        {
            get;
            set;
        }

        public string eff_name2
        {
            get;
            set;
        }

        public string eff_variable2
        {
            get;
            set;
        }

        public string eff_attribute2
        {
            get;
            set;
        }

        public string eff_element2
        {
            get;
            set;
        }

        public int eff_accrate2
        {
            get;
            set;
        }

        public int eff_power2
        {
            get;
            set;
        }

        public int eff_turn2
        {
            get;
            set;
        }

        public string eff_range2
        {
            get;
            set;
        }

        public string eff_target2
        {
            get;
            set;
        }

        public int eff_time2
        {
            get;
            set;
        }

        public string eff_hiteffect2
        {
            get;
            set;
        }

        public string join2
        {
            get;
            set;
        }

        public string eff_name3
        {
            get;
            set;
        }

        public string eff_variable3
        {
            get;
            set;
        }

        public string eff_attribute3
        {
            get;
            set;
        }

        public string eff_element3
        {
            get;
            set;
        }

        public int eff_accrate3
        {
            get;
            set;
        }

        public int eff_power3
        {
            get;
            set;
        }

        public int eff_turn3
        {
            get;
            set;
        }

        public string eff_range3
        {
            get;
            set;
        }

        public string eff_target3
        {
            get;
            set;
        }

        public int eff_time3
        {
            get;
            set;
        }

        public string eff_hiteffect3
        {
            get;
            set;
        }

        public string join3
        {
            get;
            set;
        }

        /// <summary>
        /// eff_name4 starts the last block; there is no join4 property to read after
        /// eff_hiteffect4.
        /// </summary>
        public string eff_name4
        {
            get;
            set;
        }

        public string eff_variable4
        {
            get;
            set;
        }

        public string eff_attribute4
        {
            get;
            set;
        }

        public string eff_element4
        {
            get;
            set;
        }

        public int eff_accrate4
        {
            get;
            set;
        }

        public int eff_power4
        {
            get;
            set;
        }

        public int eff_turn4
        {
            get;
            set;
        }

        public string eff_range4
        {
            get;
            set;
        }

        public string eff_target4
        {
            get;
            set;
        }

        public int eff_time4
        {
            get;
            set;
        }

        public string eff_hiteffect4
        {
            get;
            set;
        }


    }
}
