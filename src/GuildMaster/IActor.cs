namespace GuildMaster
{
    /// <summary>
    /// A character on the battle field: set up, act, take hits, fall and fade.
    /// </summary>
    public interface IActor
    {
        void Initialize(int _memberid, int _charaid, int _charatype, int _setid);
        void Attack(string voiceName);
        void Hit();
        void DeadAction();
        void FadeIn();
        void FadeOut();
        void ZeroAlpha();
        void Proc();
    }
}
