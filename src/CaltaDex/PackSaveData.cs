namespace CaltaDex
{
    /// <summary>
    /// One save slot (SaveNNN.dat / QuickSaveNNN.dat): the script state, the script variables, the
    /// thumbnail (PNG bytes), the time taken before writing, and the game managers' state.
    /// </summary>
    public class PackSaveData
    {
        public SetCommandManager CommandMgr;
        public SaveVariableData saveVariableData;
        public byte[] SavePanelThumbnail;
        public global::System.DateTime saveDateTime;
        public SaveListManager saveListManager;

        public PackSaveData(SetCommandManager commandMgr, SaveVariableData saveVariableData, byte[] savePanelThumbnail,
            global::System.DateTime saveDateTime, SaveListManager saveListManager)
        {
            this.CommandMgr = commandMgr;
            this.saveVariableData = saveVariableData;
            this.SavePanelThumbnail = savePanelThumbnail;
            this.saveDateTime = saveDateTime;
            this.saveListManager = saveListManager;
        }
    }
}
