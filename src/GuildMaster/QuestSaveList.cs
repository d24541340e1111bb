/*
 * Gathers QuestManager's five quest dictionaries into one object. The constructor copies
 * references, so both share the same dictionaries: entries changed through either are seen by
 * both. If QuestManager later swaps in a new dictionary, this object keeps the old one.
 */
using System.Collections.Generic;

namespace GuildMaster
{
    /*
     * 変数とクラスの受け取りの記述のみ
     */
    public class QuestSaveList
    {
        public Dictionary<int, QuestSaveData.S_QuestSet       > s_questSet        { get; private set; }
        public Dictionary<int, QuestSaveData.S_QuestOrder     > s_questOrder      { get; private set; }
        public Dictionary<int, QuestSaveData.S_QuestClear     > s_questClear      { get; private set; }
        public Dictionary<int, QuestSaveData.S_SideQuestOrder > s_sideQuestOrder  { get; private set; }
        public Dictionary<int, QuestSaveData.S_SideQuestSet   > s_sideQuestSet    { get; private set; }

        /// <summary>
        /// If QuestManager.Instance is null here, the first read throws NullReferenceException.
        /// </summary>
        public QuestSaveList()
        {
            s_questSet      = QuestManager.Instance.s_questSet;
            s_questOrder    = QuestManager.Instance.s_questOrder;
            s_questClear    = QuestManager.Instance.s_questClear;
            s_sideQuestOrder= QuestManager.Instance.s_sideQuestOrder;
            s_sideQuestSet  = QuestManager.Instance.s_sideQuestSet;
        }
    }
}
