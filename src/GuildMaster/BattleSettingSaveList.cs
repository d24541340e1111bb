/*
 * Holds the battle backpack list and the named skill setting, both read from the
 * BattleSettingManager singleton when an instance is built.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace GuildMaster
{
    public class BattleSettingSaveList
    {

        public List<BattleSetting.S_BackPackList> s_backpackList { get; private set; }
        public BattleSetting.S_EdgarSkill s_edgarSkill { get; private set; }

        /// <summary>
        /// Requires BattleSettingManager.Instance to exist; the manager's values are assigned
        /// directly, not copied.
        /// </summary>
        public BattleSettingSaveList()
        {
            s_backpackList = (BattleSettingManager.Instance.s_backpackList);
            s_edgarSkill = (BattleSettingManager.Instance.s_edgarSkill);
        }

    }
}
