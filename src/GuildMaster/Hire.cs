/*
 * Holds one hire record. The constructor copies each argument into the public settable property of
 * the same name, with no checks or derived data.
 */
namespace GuildMaster
{
    public class Hire
    {
        /// <summary>
        /// Eight of the ten parameters are ints. Putting _equipArmor where _equipWeapon belongs,
        /// for instance, compiles and stores each value in the other's property.
        /// </summary>
        public Hire(int _id, string _definename, int _hirelevel, int _equipWeapon, int _equipArmor, int _equipAccessory1, int _equipAccessory2, string _variableflag, int _variablevalue, int _clearperiodvalue)
        {
            this.id = _id;
            this.definename = _definename;
            this.hirelevel = _hirelevel;
            this.equipWeapon = _equipWeapon;
            this.equipArmor = _equipArmor;
            this.equipAccessory1 = _equipAccessory1;
            this.equipAccessory2 = _equipAccessory2;
            // variableflag is a string and variablevalue an int. They are stored as two separate
            // values, and nothing here compares or combines them.
            this.variableflag = _variableflag;
            this.variablevalue = _variablevalue;
            this.clearperiodvalue = _clearperiodvalue;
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

        public int hirelevel
        {
            get;
            set;
        }

        public int equipWeapon
        {
            get;
            set;
        }

        public int equipArmor
        {
            get;
            set;
        }

        public int equipAccessory1
        {
            get;
            set;
        }

        public int equipAccessory2
        {
            get;
            set;
        }

        public string variableflag
        {
            get;
            set;
        }

        public int variablevalue
        {
            get;
            set;
        }

        public int clearperiodvalue
        {
            get;
            set;
        }




    }
}
