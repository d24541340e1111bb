/*
 * Holds one monster group row as plain settable properties; the constructor copies each of its 15
 * arguments into the same-named property with no checks. Slot strings are stored as given, so
 * nothing here confirms that a define name matches an existing monster.
 */
namespace GuildMaster
{
    /// <summary>
    /// One row of the monster group table (gd_monstergroup): the nine formation slots pos1_1
    /// to pos3_3 hold monster define names, or an empty string for an empty slot.
    /// </summary>
    public class MonsterGroup
    {
        /// <summary>
        /// The nine slot arguments run pos1_1, pos1_2, pos1_3, then the pos2_ slots, then the pos3_
        /// slots, so the second digit changes fastest; callers must pass them in that order.
        /// </summary>
        public MonsterGroup(int _id, string _name, int _escape, int _respawn, string _battlebackground, string _battlebgm, string _pos1_1, string _pos1_2, string _pos1_3, string _pos2_1, string _pos2_2, string _pos2_3, string _pos3_1, string _pos3_2, string _pos3_3)
        {
            this.id = _id;
            this.name = _name;
            this.escape = _escape;
            this.respawn = _respawn;
            this.battlebackground = _battlebackground;
            this.battlebgm = _battlebgm;
            this.pos1_1 = _pos1_1;
            this.pos1_2 = _pos1_2;
            this.pos1_3 = _pos1_3;
            this.pos2_1 = _pos2_1;
            this.pos2_2 = _pos2_2;
            this.pos2_3 = _pos2_3;
            this.pos3_1 = _pos3_1;
            this.pos3_2 = _pos3_2;
            this.pos3_3 = _pos3_3;
        }

        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// escape and respawn are plain ints, not bools, so any value from the row is kept.
        /// </summary>
        public int escape { get; set; }
        public int respawn { get; set; }
        public string battlebackground { get; set; }
        public string battlebgm { get; set; }
        public string pos1_1 { get; set; }
        public string pos1_2 { get; set; }
        public string pos1_3 { get; set; }
        public string pos2_1 { get; set; }
        public string pos2_2 { get; set; }
        public string pos2_3 { get; set; }
        public string pos3_1 { get; set; }
        public string pos3_2 { get; set; }
        public string pos3_3 { get; set; }
    }
}
