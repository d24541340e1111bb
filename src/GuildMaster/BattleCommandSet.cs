/*
 * Builds a row of five battle command slots and fills them with one character's equipped combat
 * skills. Show_CommandList rebuilds the row with Destroy and then Initialize. It then asks
 * CharaStatusManager for the skill icons of the member/character pair and gives each slot its icon
 * plus the id and level from the matching equipped-skill field. skillcount, set there, is shared
 * with GetCommandList and GetReturnCommand: slots below it hold skills and the slot at it holds
 * the return command.
 */
using CaltaDex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// バトルのコマンドセット
/// </summary>
namespace GuildMaster
{
    public class BattleCommandSet : UIBaseObjectController
    {
        private DetailWindowCommon detailWindow;
        /// <summary>
        /// Number of skill icons from the last Show_CommandList; it is the index of the return
        /// slot.
        /// </summary>
        private int skillcount;

        private List<battle_area_command> commandList = new List<battle_area_command>();

        public void Initialize()
        {
            commandList.Clear();
            for (int i = 0; i < 5; i++)
            {
                var temp = UIManager.Create<battle_area_command>(gameObject, "battle_area_command" + i, string.Empty);

                // Objects are named with a zero-based index but placed from one-based layout keys,
                // so slot 0 uses "battle_area_command1" and slot 4 uses "battle_area_command5".
                var guigis = "battle_area_command" + (i + 1);
                temp.Initialize();
                temp.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(guigis).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(guigis).disp_y);

                commandList.Add(temp);
            }

            // The detail window is found only once and kept across rebuilds, because Destroy
            // removes only the command objects.
            if(detailWindow == null)
            {
                detailWindow = FindChild(this.gameObject, "DetailWindowCommon").GetComponent<DetailWindowCommon>();
                detailWindow.Initialize();
                detailWindow.SetActiveBackPanel(false);
            }
        }

        public void Destroy()
        {
            // Destroys the command objects but leaves them in the list; Initialize clears the list
            // before creating new ones.
            foreach(var data in commandList)
            {
                UnityEngine.Object.Destroy(data.gameObject);
            }
        }

        public List<battle_area_command> GetCommandList()
        {
            List<battle_area_command> list = new List<battle_area_command>();

            for(int i=0;i< this.skillcount; i++)
            {
                list.Add(commandList[i]);
            }

            return list;
        }

        public battle_area_command GetReturnCommand()
        {
            return commandList[this.skillcount];
        }

        public void Show_CommandList(int memberid, int charaid)
        {
            Destroy();
            Initialize();

            // Both ids are joined as text, so member 3 and chara 12 give "312"; the same key reads
            // the equipped-skill record below.
            string key = memberid.ToString() + charaid.ToString();

            int skillno = 0;

            var list = CharaStatusManager.Instance.GetCombatSkillIcon(key, false);
            // On a null icon list the freshly built commands stay empty and skillcount keeps its
            // previous value.
            if (list == null) return;
            this.skillcount = list.Count;
            //装備スキルの数だけ
            for (var index = 0; index < list.Count; index++)
            {
                int combatSkillId = -1;
                int combatSkillLevel = -1;
                // skillno rises with index, so the nth icon gets the nth equipped field's id and
                // level; past the fifth, both stay -1.
                if (skillno == 0)
                {
                    combatSkillId = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId1;
                    combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel1;

                }
                else if (skillno == 1)
                {
                    combatSkillId = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId2;
                    combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel2;
                }
                else if (skillno == 2)
                {
                    combatSkillId = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId3;
                    combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel3;
                }
                else if (skillno == 3)
                {
                    combatSkillId = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId4;
                    combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel4;
                }
                else if (skillno == 4)
                {
                    combatSkillId = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillId5;
                    combatSkillLevel = CharaStatusManager.Instance.s_equipCombatSkill[key].combatSkillLevel5;
                }
                commandList[index].Show(detailWindow, memberid, charaid, key, list[index], combatSkillLevel, combatSkillId, skillno);
                skillno++;
            }

            // When skills fill all five slots, no slot is left for the return command.
            if (this.skillcount < 5)
            {
                commandList[this.skillcount].Show_ReturnCommand();
            }
        }
    }
}
