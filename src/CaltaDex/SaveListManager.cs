using GuildMaster;

namespace CaltaDex
{
    /// <summary>
    /// The game managers' state that a save carries: a snapshot of each manager's save list, and
    /// the scene to go back to on load. The managers take their lists back with ResetSaveList.
    /// </summary>
    public class SaveListManager
    {
        /// <summary>Scene a save goes back to; loadSceneType holds its int value.</summary>
        public enum LoadSceneType
        {
            AdvScene = 0,
            GuildScene = 1,
            SearchDungeonScene = 2,
        }

        public GuildStatusSaveList guildStatusSaveList;
        public ItemListSaveList itemListSaveList;
        public CharaStatusSaveList charaStatusSaveList;
        public PartySettingSaveList partySettingSaveList;
        public QuestSaveList questSaveList;
        public DungeonSaveList dungeonSaveList;
        public BattleSettingSaveList battleSettingSaveList;
        /// <summary>(int)LoadSceneType.</summary>
        public int loadSceneType;

        /// <summary>
        /// Takes the managers' state now. The scene is the ADV while the game screens are not
        /// shown, the dungeon while a floor is entered, the guild otherwise.
        /// </summary>
        public SaveListManager()
        {
            guildStatusSaveList = new GuildStatusSaveList();
            itemListSaveList = new ItemListSaveList();
            charaStatusSaveList = new CharaStatusSaveList();
            partySettingSaveList = new PartySettingSaveList();
            questSaveList = new QuestSaveList();
            dungeonSaveList = new DungeonSaveList();
            battleSettingSaveList = new BattleSettingSaveList();

            if (!StatusManager.isGameDisplay)
            {
                loadSceneType = (int)LoadSceneType.AdvScene;
            }
            else if (DungeonManager.Instance.s_unitPosition.dungeonFloorId != -1)
            {
                loadSceneType = (int)LoadSceneType.SearchDungeonScene;
            }
            else
            {
                loadSceneType = (int)LoadSceneType.GuildScene;
            }
        }
    }
}
