namespace CaltaDex
{
    /// <summary>Where a battle was started from, as stored in a save's loadSceneType.</summary>
    public class BattleSceneManager
    {
        /// <summary>Int values, compared with the int SaveListManager.loadSceneType.</summary>
        public static class BATTLE_SCENE_TYPE
        {
            public const int STORY = 0;
            public const int DUNGEON = 2;
        }
    }
}
