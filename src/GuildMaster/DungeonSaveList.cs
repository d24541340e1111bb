/*
 * Bundles the dungeon state held on DungeonManager.Instance into one object at construction time.
 * The constructor reads each same-named member once, so DungeonManager.Instance must already
 * exist, or the member access throws.
 */
using System.Collections.Generic;
using UnityEngine;




using DG.Tweening;


namespace GuildMaster
{
    public class DungeonSaveList
    {
        /// <summary>
        /// Each property is read exactly once here; a later reassignment of a member on
        /// DungeonManager.Instance does not update this object.
        /// </summary>
        public DungeonSaveList()
        {
            s_addStatusChara = DungeonManager.Instance.s_addStatusChara;
            s_battleDamage = DungeonManager.Instance.s_battleDamage;
            s_clearDungeon = DungeonManager.Instance.s_clearDungeon;
            s_clearEnemyGroup = DungeonManager.Instance.s_clearEnemyGroup;
            s_clearVariable = DungeonManager.Instance.s_clearVariable;
            s_setDungeon = DungeonManager.Instance.s_setDungeon;
            s_statusControl = DungeonManager.Instance.s_statusControl;
            s_hideArea = DungeonManager.Instance.s_hideArea;
            s_nowHideArea = DungeonManager.Instance.s_nowHideArea;
            s_turnCount = DungeonManager.Instance.s_turnCount;
            s_unitPosition = DungeonManager.Instance.s_unitPosition;
            s_unlockList = DungeonManager.Instance.s_unlockList;
            s_AchieveArea = DungeonManager.Instance.s_AchieveArea;
        }

        /// <summary>
        /// Private setters mean only the constructor assigns these properties, but callers can
        /// still add to or remove from the lists and dictionaries they get back.
        /// </summary>
        public List<DungeonSaveData.S_AddStatusChara> s_addStatusChara { get; private set; }
        public Dictionary<string, DungeonSaveData.S_BattleDamage> s_battleDamage { get; private set; }
        public Dictionary<int, DungeonSaveData.S_ClearDungeon> s_clearDungeon { get; private set; }
        public Dictionary<int, DungeonSaveData.S_ClearEnemyGroup> s_clearEnemyGroup { get; private set; }
        public Dictionary<int, DungeonSaveData.S_ClearVariable> s_clearVariable { get; private set; }
        public List<DungeonSaveData.S_AchieveArea> s_AchieveArea { get; private set; }
        public List<DungeonSaveData.S_SetDungeon> s_setDungeon { get; private set; }
        public Dictionary<string, DungeonSaveData.S_StatusControl> s_statusControl { get; private set; }
        public List<DungeonSaveData.S_HideArea> s_hideArea { get; private set; }
        public List<DungeonSaveData.S_NowHideArea> s_nowHideArea { get; private set; }
        /// <summary>
        /// These two hold single records rather than collections, and they are null here whenever
        /// DungeonManager's members are null.
        /// </summary>
        public DungeonSaveData.S_TurnCount s_turnCount { get; private set; }
        public DungeonSaveData.S_UnitPosition s_unitPosition { get; private set; }
        public List<DungeonSaveData.S_UnLoackList> s_unlockList { get; private set; }
    }
}
