/*
 * Holds one item record. The constructor copies each argument into the public settable property
 * with the same name, and the class adds no checks, defaults or derived values. Strings and ints
 * interleave, so argument order must follow the parameter list exactly.
 */
namespace GuildMaster
{
    public class Item
    {
         /// <summary>
         /// Passing _grade where _equipdivision belongs, or any other pair of same-typed neighbours
         /// in the wrong order, compiles and stores each value in the other's property.
         /// </summary>
         public Item(int _id, string _definename, string _showname, int _groupid, int _equipdivision, int _grade, string _iconimage, string _backpack_iconimage, string _detailstext1, string _detailstext2, string _detailstext3, string _variable_name, int _variable_flag, int _equippossible1, int _equippossible2, int _equippossible3, int _equippossible4, int _equippossible5, int _equippossible6, int _equippossible7, int _equippossible8)
        {
            this.id = _id;
            this.definename = _definename;
            this.showname = _showname;
            this.groupid = _groupid;
            this.equipdivision = _equipdivision;
            // grade is stored as an int with no range check; zero or negative values pass through
            // unchanged.
            this.grade = _grade;
            // iconimage and backpack_iconimage are two independent strings; neither is used as a
            // fallback for the other here.
            this.iconimage = _iconimage;
            this.backpack_iconimage = _backpack_iconimage;
            this.detailstext1 = _detailstext1;
            this.detailstext2 = _detailstext2;
            this.detailstext3 = _detailstext3;
            // variable_name is a string and variable_flag an int; they are kept as separate values
            // with no link checked between them.
            this.variable_name = _variable_name;
            this.variable_flag = _variable_flag;
            // The eight equippossible values are individual properties, not an array, so code that
            // tests every one must list equippossible1 to equippossible8 by name.
            this.equippossible1 = _equippossible1;
            this.equippossible2 = _equippossible2;
            this.equippossible3 = _equippossible3;
            this.equippossible4 = _equippossible4;
            this.equippossible5 = _equippossible5;
            this.equippossible6 = _equippossible6;
            this.equippossible7 = _equippossible7;
            this.equippossible8 = _equippossible8;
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

        public int groupid
        {
            get;
            set;
        }

        public int equipdivision
        {
            get;
            set;
        }

        public int grade
        {
            get;
            set;
        }

        public string iconimage
        {
            get;
            set;
        }

        public string backpack_iconimage
        {
            get;
            set;
        }

        public string detailstext1
        {
            get;
            set;
        }

        public string detailstext2
        {
            get;
            set;
        }

        public string detailstext3
        {
            get;
            set;
        }

        public string variable_name
        {
            get;
            set;
        }

        public int variable_flag
        {
            get;
            set;
        }

        public int equippossible1
        {
            get;
            set;
        }

        public int equippossible2
        {
            get;
            set;
        }

        public int equippossible3
        {
            get;
            set;
        }

        public int equippossible4
        {
            get;
            set;
        }

        public int equippossible5
        {
            get;
            set;
        }

        public int equippossible6
        {
            get;
            set;
        }

        public int equippossible7
        {
            get;
            set;
        }

        public int equippossible8
        {
            get;
            set;
        }


    }
}
