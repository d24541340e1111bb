namespace GuildMaster
{
    /// <summary>
    /// One row of the battle end script table (gd_batendscript): the script and label run after a
    /// battle, and the variable that marks it.
    /// </summary>
    public class BatEndScript
    {
        public BatEndScript(int _id, string _definename, string _scriptname, string _scriptlabel, string _variablename)
        {
            this.id = _id;
            this.definename = _definename;
            this.scriptname = _scriptname;
            this.scriptlabel = _scriptlabel;
            this.variablename = _variablename;
        }

        public int id { get; set; }
        public string definename { get; set; }
        public string scriptname { get; set; }
        public string scriptlabel { get; set; }
        public string variablename { get; set; }
    }
}
