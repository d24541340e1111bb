using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using GuildMaster;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    /// <summary>Issue 14: choose a floor, explore it, the backpack, leave the dungeon.</summary>
    public class DungeonTests
    {
        private readonly ITestOutputHelper log;

        public DungeonTests(ITestOutputHelper log)
        {
            this.log = log;
        }

        /// <summary>
        /// New game in the guild, the first candidate hired and put in party slot 1 with the
        /// adventure skills party formation adds, floor 1 open (as \SETDUNGEON does), then the
        /// floor choice as the party screen's Go opens it.
        /// </summary>
        private static GameRun ToDungeonChoice()
        {
            var run = GameRun.ToTitle();
            run.Title.ClearGameList();
            SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
            GuildStatusManager.Instance.ChangeVariableValue();
            ItemListManager.Instance.SetAddShopList();
            run.WaitFor(() => Object.FindObjectOfType<GuildController>() != null && !SceneManager.Instance.IsFading, 10f);

            var candidate = CharaStatusManager.Instance.s_hireCharaDic.Values.First();
            CharaStatusManager.Instance.ClickCharaHireButton(candidate);
            var member = CharaStatusManager.Instance.s_memberCharaDic.Values.First(m => m.memberCharaId == candidate.hireCharaId);
            PartySettingManager.Instance.s_battleParty[0] = new PartySetting.S_BattleParty(1, member.memberId, member.memberCharaId, -1, -1);
            var skills = CharaStatusManager.Instance.s_equipAdvSkill[member.memberId.ToString() + member.memberCharaId];
            foreach (int id in new[] { skills.adventureSkillId1, skills.adventureSkillId2, skills.adventureSkillId3, skills.adventureSkillId4 })
            {
                if (id == 0)
                {
                    continue;
                }
                int count = PartySettingManager.Instance.s_battleSkill.ContainsKey(id) ? PartySettingManager.Instance.s_battleSkill[id].battleSkillCount : 0;
                PartySettingManager.Instance.s_battleSkill[id] = new PartySetting.S_BattleSkill(id, member.memberId, count + 1);
            }
            DungeonManager.Instance.SetDungeon("dg_b01");

            LoadSceneParam.Instance.PartySetChangeSceneFlag = true;
            SceneManager.Instance.AddScene(new DungeonSearchSceneController(), true, true);
            run.WaitFor(() => Object.FindObjectOfType<DungeonSearchController>() != null && !SceneManager.Instance.IsFading, 10f);
            run.Frames(2);
            return run;
        }

        [Fact]
        public void Probe()
        {
            using (var run = ToDungeonChoice())
            {
                log.WriteLine(run.Tree());
                run.Do("click DungeonSearchController/Canvas/DungeonSearchSceneMap/dungeon_area_quest1/Button/dungeon_area_entrance1");
                run.Frames(3);
                run.Do("click Canvas/DialogObject/YesButton");
                run.Wait(3f);
                log.WriteLine("backpack " + BattleSettingManager.Instance.s_backpackList.Count + " turns " + DungeonManager.Instance.s_turnCount.turnCountValue);
                run.Do("key RightArrow");
                run.Wait(1f);
                log.WriteLine("backpack " + BattleSettingManager.Instance.s_backpackList.Count + " turns " + DungeonManager.Instance.s_turnCount.turnCountValue);
                log.WriteLine(run.Tree("Canvas"));
                run.Wait(3f);
                run.Do("key RightArrow");
                run.Wait(1f);
                run.Do("key RightArrow");
                run.Wait(1f);
                log.WriteLine("backpack " + BattleSettingManager.Instance.s_backpackList.Count + " turns " + DungeonManager.Instance.s_turnCount.turnCountValue);
                log.WriteLine(run.Tree("Canvas"));
                log.WriteLine("dmg " + string.Join(",", DungeonManager.Instance.s_battleDamage.Values.Select(d => d.damageHpValue)));
                log.WriteLine("traps " + string.Join(",", DungeonManager.Instance.d_trapList.Select(d => d.tipIdValue + ":" + d.clearFlag + ":" + d.viewMessage)));
                log.WriteLine("pos " + Object.FindObjectOfType<DungeonMapCharaController>().currentFieldData.index);
                log.WriteLine("hide " + string.Join(",", DungeonManager.Instance.s_hideArea.Select(d => d.tipIdValue + ":" + d.passFlag)));
                run.Wait(3f);
                run.Do("key RightArrow");
                run.Wait(1f);
                run.Do("key RightArrow");
                run.Wait(3f);
                log.WriteLine("EVENT " + run.Tree());
                for (int i = 0; i < 5; i++) { run.Do("key Return"); run.Do("click Canvas/AdventureController"); run.Wait(1f); }
                run.Wait(3f);
                log.WriteLine("AFTER " + run.Tree());
                log.WriteLine("pos " + Object.FindObjectOfType<DungeonMapCharaController>()?.currentFieldData.index);
                log.WriteLine(run.Output.ToString());
            }
        }
    }
}
