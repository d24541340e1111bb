using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using GuildMaster;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Choose a floor and depart, explore (steps, chest, trap, event), the backpack,
    /// leave. Floor 1 (map_dungeon_b01) starts on the exit (1,1); east of it lie the chest (2,1),
    /// the trap (4,1), the event (6,1) and the ambush (7,1); row 2 holds gathering, mining and
    /// fishing.
    /// </summary>
    public class DungeonTests
    {
        /// <summary>
        /// Null when no map party exists, for example after leaving the dungeon.
        /// </summary>
        private static DungeonMapCharaController Chara()
        {
            return Object.FindObjectOfType<DungeonMapCharaController>();
        }

        private static Resource.TiledMap.TiledMapCreator Map()
        {
            return GameObject.Find("MapCreater").GetComponent<Resource.TiledMap.TiledMapCreator>();
        }

        /// <summary>Runs frames until the party can move again: no step under way, no notice, no fade.</summary>
        private static void Settle(GameRun run)
        {
            // A missing party counts as settled, so steps that change scene do not time out. The
            // assert message lists which condition still held.
            bool settled = run.WaitFor(() => Chara() == null || (!Chara().isMoving && !Chara().isStop && !SceneManager.Instance.IsFading
                && Object.FindObjectOfType<NoticeWindowController>() == null), 6f);
            Assert.True(settled, Chara() == null ? "no party" : "moving " + Chara().isMoving + " stop " + Chara().isStop + " fading " + SceneManager.Instance.IsFading
                + " sub " + SceneManager.Instance.isSubScene + " backpack " + LoadSceneParam.Instance.isBackpackDisplay);
            // Two extra frames let input handling resume after the last condition clears.
            run.Frames(2);
        }

        /// <summary>One arrow key once the party can move; the step and any notice it raised end.</summary>
        private static void Step(GameRun run, string key)
        {
            // Settling first keeps the key from arriving while a step or notice is still in
            // progress.
            Settle(run);
            Assert.True(run.Do("key " + key));
            Settle(run);
        }

        /// <summary>Reads the story on (Return) until the party is back on the map and the map is shown.</summary>
        private static void ReadOnToTheMap(GameRun run)
        {
            // Presses Return on each check until the map party exists again, for up to ten
            // seconds.
            Assert.True(run.WaitFor(() =>
            {
                if (Chara() != null)
                {
                    return true;
                }
                run.Do("key Return");
                return false;
            }, 10f));
            // The party exists before the map is shown again, so the map is waited for separately.
            Assert.True(run.WaitFor(() => Map().gameObject.activeInHierarchy, 5f));
        }

        private static int Turns()
        {
            return DungeonManager.Instance.s_turnCount.turnCountValue;
        }

        [Fact]
        public void DepartingLoadsFloorOneWithThePartyOnItsStart()
        {
            using (var run = GameRun.ToDungeon())
            {
                Assert.Equal(1, DungeonManager.Instance.d_selectDungeon.dungeonFloorId);
                // Cell indices run y * 30 + x, so the start at (1,1) is 1 * 30 + 1 = 31.
                Assert.Equal(31, Chara().currentFieldData.index);
                Assert.Equal(Turns().ToString(), run.Text("MapResearchController/Canvas/Text/research_area_turncount"));
                string name = CharaStatusManager.Instance.d_hireCharaData[PartySettingManager.Instance.s_battleParty[0].partyCharaId].hireCharaName;
                Assert.Equal(name, run.Text("MapResearchController/Canvas/research_partyset1_panel/Text/research_area_partyset1_name"));
                // The floor is 30 cells wide and 5 deep.
                Assert.Equal(5 * 30, RouteSearch.Instance.fieldDataList.Count);

                // The first panel's button opens that member's detail.
                Assert.True(run.Do("click MapResearchController/Canvas/research_partyset1_panel/Button/research_btn_partyset1"));
                run.Frames(2);
                // The detail opened from the first panel must name the same member as the panel.
                Assert.Equal(name, run.Text("MapResearchController/Canvas_Character/Research_character/Text/research02_area_charaname"));
            }
        }

        [Fact]
        public void AStepCostsATurnAndTheChestPutsItsLootInTheBackpack()
        {
            using (var run = GameRun.ToDungeon())
            {
                int turns = Turns();
                Assert.True(run.Do("key RightArrow"));
                // The raw key and notice wait are used instead of Step so the chest's notice can
                // be read before it closes.
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<NoticeWindowController>() != null, 2f));
                run.Frames(2);

                // (2,1) is 1 * 30 + 2 = 32.
                Assert.Equal(32, Chara().currentFieldData.index);
                Assert.Equal(turns - 1, Turns());
                Assert.Equal((turns - 1).ToString(), run.Text("MapResearchController/Canvas/Text/research_area_turncount"));
                var loot = Assert.Single(BattleSettingManager.Instance.s_backpackList);
                // The chest gives one item, either 31 or 33.
                Assert.Contains(loot.packitemid, new[] { 31, 33 });
                Assert.Contains("opened the chest", run.Tree("MapResearchController/Canvas"));

                // The chest is spent: stepping off and back on costs turns and gives nothing.
                Step(run, "DownArrow");
                Step(run, "UpArrow");
                Assert.Equal(32, Chara().currentFieldData.index);
                // Three steps, three turns: the chest is not refilled.
                Assert.Equal(turns - 3, Turns());
                Assert.Single(BattleSettingManager.Instance.s_backpackList);
            }
        }

        [Fact]
        public void ClickingTheNextFloorTileStepsThere()
        {
            using (var run = GameRun.ToDungeon())
            {
                // Tile 61 is (1,2), next to the start, so one step reaches it.
                Assert.True(run.Do("click MapResearchController/MapCreater/floor/61"));
                Assert.True(run.WaitFor(() => !Chara().isMoving, 2f));
                Assert.Equal(61, Chara().currentFieldData.index);

                // A wall: no step, no turn spent.
                int turns = Turns();
                // West of (1,2) lies the map's edge column.
                Step(run, "LeftArrow");
                Assert.Equal(61, Chara().currentFieldData.index);
                Assert.Equal(turns, Turns());
            }
        }

        [Fact]
        public void AClickOnAMapButtonDoesNotAlsoWalkTheMap()
        {
            using (var run = GameRun.ToDungeon())
            {
                // The pointer was last put on the map by a click (on (2,1)); the party goes on to (3,1).
                Assert.True(run.Do("click MapResearchController/MapCreater/floor/32"));
                Step(run, "RightArrow");
                int turns = Turns();

                // North of (3,1) is a wall: the button moves nobody, nor does the map under it.
                Assert.True(run.Do("click MapResearchController/Canvas/Button/research_btn_north"));
                Settle(run);
                // The party stays at 33, (3,1).
                Assert.Equal(33, Chara().currentFieldData.index);
                Assert.Equal(turns, Turns());
            }
        }

        [Fact]
        public void TheTrapHurtsTheParty_KirasDisarmDisarmsIt()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                // Kira's Disarm in the party, as party formation counts it, passes the trap's level.
                HireIntoSlotTwo(run, CharaStatusManager.Instance.s_hireCharaDic.Values.First(h => h.hireCharaId == 5));
                run.EnterFloorOne();
                Step(run, "RightArrow");
                Step(run, "RightArrow");
                // The third step lands on the trap at (4,1). The notice is read before it closes.
                Assert.True(run.Do("key RightArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<NoticeWindowController>() != null, 2f));
                Assert.Contains("The party found a trap and disarmed it.", run.Tree("MapResearchController/Canvas"));
                // A disarmed trap must leave no damage entry above 0.
                Assert.DoesNotContain(DungeonManager.Instance.s_battleDamage.Values, d => d.damageHpValue != 0);
            }

            using (var run = GameRun.ToDungeon())
            {
                Step(run, "RightArrow");
                Step(run, "RightArrow");
                Assert.True(run.Do("key RightArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<NoticeWindowController>() != null, 2f));

                Assert.Equal(34, Chara().currentFieldData.index);
                var party = PartySettingManager.Instance.s_battleParty[0];
                // Damage keys follow the member keys: member number followed by character id.
                Assert.Equal(10, DungeonManager.Instance.s_battleDamage[party.memberId.ToString() + party.partyCharaId].damageHpValue);
                Assert.Contains("A spike trap hits the party!", run.Tree("MapResearchController/Canvas"));
                run.Frames(2);
                string max = run.Text("MapResearchController/Canvas/research_partyset1_panel/Text/research_area_partyset1_hpmax");
                // Current HP shows the maximum less the trap's 10.
                Assert.Equal((int.Parse(max) - 10).ToString(), run.Text("MapResearchController/Canvas/research_partyset1_panel/Text/research_area_partyset1_hpnow"));
            }
        }

        [Fact]
        public void TheEventCellPlaysItsScriptAndReturnsToTheSameCell()
        {
            using (var run = GameRun.ToDungeon())
            {
                // Four steps from (1,1) reach (5,1), index 35.
                for (int i = 0; i < 4; i++)
                {
                    Step(run, "RightArrow");
                }
                Assert.Equal(35, Chara().currentFieldData.index);

                Assert.True(run.Do("key RightArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<AdventureController>() != null && !SceneManager.Instance.IsFading, 6f));
                Assert.True(run.WaitFor(() => GameObject.Find("MessageWindowObject/UIObject/MessageText") != null
                    && GameObject.Find("MessageWindowObject/UIObject/MessageText").GetComponent<TextMeshProUGUI>().text.Contains("A small shrine"), 5f));

                ReadOnToTheMap(run);
                // The script returns the party to the event cell, (6,1) = 36.
                Assert.Equal(36, Chara().currentFieldData.index);
                // The event opens floor 2.
                Assert.Contains(DungeonManager.Instance.s_setDungeon, d => d.dungeonFloorId == 2);

                // Passed: stepping off and on again plays nothing.
                Step(run, "LeftArrow");
                // The event is spent, so the party stays on the map.
                Step(run, "RightArrow");
                Assert.NotNull(Chara());
                Assert.Equal(36, Chara().currentFieldData.index);
            }
        }

        [Fact]
        public void TheAmbushCellPlaysItsBattleAndAWinGoesOnInTheStoryBackOnTheCell()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                // Borg joins Alan: two members beat the wolf and the goblin.
                HireIntoSlotTwo(run, CharaStatusManager.Instance.s_hireCharaDic.Values.First(h => h.hireCharaId == 4));
                run.EnterFloorOne();
                // (1,2) first, then six steps east to (7,2) = 67.
                Step(run, "DownArrow");
                for (int i = 0; i < 6; i++)
                {
                    Step(run, "RightArrow");
                }
                Assert.Equal(67, Chara().currentFieldData.index);

                // North of it, (7,1): the ambush's script, then its battle.
                Assert.True(run.Do("key UpArrow"));
                Assert.True(run.WaitFor(() => run.Shows(GameRun.MessagePath) && run.Message().Contains("Wolves!") && !SceneManager.Instance.IsFading, 6f));
                // Five frames let the message window accept clicks before the story is advanced.
                run.Frames(5);
                Assert.True(run.Do("click Canvas/AdventureSceneController/ClickArea"));
                Assert.True(run.WaitFor(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Battle", 10f));
                BattleTests.WinAndCloseTheReport(run);

                // The story goes on at the label \BATTLE named, then back to the ambush's cell.
                Assert.True(run.WaitFor(() => run.Shows(GameRun.MessagePath) && run.Message() == "The wolves flee into the dark.", 10f));
                ReadOnToTheMap(run);
                // Back on the ambush's cell, (7,1) = 37.
                Assert.Equal(37, Chara().currentFieldData.index);
            }
        }

        [Fact]
        public void DiscardingFromTheBackpackEmptiesIt()
        {
            using (var run = GameRun.ToDungeon())
            {
                Step(run, "RightArrow");
                Assert.Single(BattleSettingManager.Instance.s_backpackList);

                Assert.True(run.Do("click MapResearchController/Canvas/Button/research_btn_backpack"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<BackpackController>() != null, 2f));
                string backpack = "MapResearchController/Canvas/BackpackController/Canvas/";
                Assert.Equal("1", run.Text(backpack + "Text/backpack_area_nowvalue"));

                Assert.True(run.Do("click " + backpack + "Button/backpack_btn_defaultdispose"));
                // Selecting the item after the dispose button; it is then discarded with the
                // confirm button.
                Assert.True(run.Do("click " + backpack + "BackpackView/Viewport/Content/BackpackItem/onmouse"));
                Assert.True(run.Do("click " + backpack + "Button/backpack_btn_dispose"));
                Assert.Empty(BattleSettingManager.Instance.s_backpackList);
                Assert.Equal("0", run.Text(backpack + "Text/backpack_area_nowvalue"));

                Assert.True(run.Do("click " + backpack + "CommonUI/Button/cmd_btn_back"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<BackpackController>() == null, 3f));
                Step(run, "DownArrow");
                // The closed backpack gives movement back: (1,2) = 62.
                Assert.Equal(62, Chara().currentFieldData.index);
            }
        }

        [Fact]
        public void OverCapacityTheBackpackOpensByItselfAndCannotBeLeft()
        {
            using (var run = GameRun.ToDungeon())
            {
                // Structure 6's actual value of 0 makes any loot overflow the backpack, so the
                // chest one step east forces it open.
                GuildStatusManager.Instance.s_structureStatus[6].structActualValue = 0;
                Assert.True(run.Do("key RightArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<BackpackController>() != null, 5f));

                var back = GameObject.Find("MapResearchController/Canvas/BackpackController/Canvas/CommonUI/Button/cmd_btn_back").GetComponent<ButtonController>();
                // With too much loaded, the back button is disabled and the party held until items
                // are discarded.
                Assert.False(back.ButtonComponent.interactable);
                Assert.True(Chara().isStop);
            }
        }

        [Fact]
        public void LeavingByTheExitButtonWithLootLandsInTheJudge()
        {
            using (var run = GameRun.ToDungeon())
            {
                int week = GuildStatusManager.Instance.s_guildNowDate.gildNowWeek;
                Step(run, "RightArrow");

                Assert.True(run.Do("click MapResearchController/Canvas/Button/research_btn_exit"));
                Assert.True(run.Do("click Canvas/GameObject/DialogObject/YesButton"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<JudgeController>() != null, 10f));

                Assert.Null(Chara());
                // Leaving the dungeon moves the guild calendar on.
                Assert.NotEqual(week, GuildStatusManager.Instance.s_guildNowDate.gildNowWeek);
                Assert.Single(BattleSettingManager.Instance.s_backpackList);
                // -1 marks the party off the map.
                Assert.Equal(-1, DungeonManager.Instance.s_unitPosition.dungeonPositionValue);
            }
        }

        [Fact]
        public void TakingTheStairsUpWithNothingFoundLandsInTheGuild()
        {
            using (var run = GameRun.ToDungeon())
            {
                // Back from (1,2) onto the start tile (1,1) prompts leaving. With an empty
                // backpack the game skips the judge.
                Step(run, "DownArrow");
                Assert.True(run.Do("key UpArrow"));
                Assert.True(run.WaitFor(() => GameObject.Find("Canvas/DialogObject") != null, 3f));
                Assert.Contains("Leave the dungeon?", run.Tree("Canvas/DialogObject"));
                Assert.True(run.Do("click Canvas/DialogObject/YesButton"));

                Assert.True(run.WaitFor(() => Object.FindObjectOfType<GuildController>() != null, 10f));
                Assert.Null(Chara());
                Assert.Empty(BattleSettingManager.Instance.s_backpackList);
            }
        }

        [Fact]
        public void WithNoStepsLeftTheNextStepSendsThePartyHome()
        {
            using (var run = GameRun.ToDungeon())
            {
                // With no turns left, the next step asks to return rather than moving.
                DungeonManager.Instance.s_turnCount.turnCountValue = 0;
                Assert.True(run.Do("key DownArrow"));
                Assert.True(run.WaitFor(() => GameObject.Find("Canvas/DialogObject") != null, 3f));
                Assert.Contains("return to the guild", run.Tree("Canvas/DialogObject"));
                Assert.True(run.Do("click Canvas/DialogObject/YesButton"));

                Assert.True(run.WaitFor(() => Object.FindObjectOfType<GuildController>() != null, 10f));
                Assert.Null(Chara());
            }
        }

        [Fact]
        public void TheLockedDoorKeepsThePartyOutAndTheStairsChangeTheFloor()
        {
            using (var run = GameRun.ToDungeon("dg_b02"))
            {
                Step(run, "DownArrow");
                // Down to (1,2), then seven steps east to (8,2) = 68.
                for (int i = 0; i < 7; i++)
                {
                    Step(run, "RightArrow");
                }
                Assert.Equal(68, Chara().currentFieldData.index);

                // The door at (8,3) needs the unlock skill, which the party lacks.
                Assert.True(run.Do("key DownArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<NoticeWindowController>() != null, 2f));
                Assert.Contains("The door is locked.", run.Tree("MapResearchController/Canvas"));
                Settle(run);
                Assert.Equal(68, Chara().currentFieldData.index);

                // Up to (8,1) = 38, then east onto the stairs at (9,1) = 39.
                Step(run, "UpArrow");
                Assert.True(run.Do("key RightArrow"));
                Assert.True(run.WaitFor(() => GameObject.Find("Canvas/DialogObject") != null, 3f));
                Assert.Contains("Go down the stairs?", run.Tree("Canvas/DialogObject"));
                Assert.True(run.Do("click Canvas/DialogObject/YesButton"));
                Settle(run);
                Assert.Equal(2, DungeonManager.Instance.d_selectDungeon.dungeonFloorId);
                // Floor 2 starts at (1,1) as well.
                Assert.Equal(31, Chara().currentFieldData.index);
                // The start tile's id on floor 2's event02 layer.
                Assert.Equal(24, Map().event02List.Find(x => x.index == 31).floorId);

                // Stepping off and back onto floor 2's start reaches the up stairs. The party
                // comes out on floor 1's down stairs at 39.
                Step(run, "RightArrow");
                Assert.True(run.Do("key LeftArrow"));
                Assert.True(run.WaitFor(() => GameObject.Find("Canvas/DialogObject") != null, 3f));
                Assert.Contains("Go up the stairs?", run.Tree("Canvas/DialogObject"));
                Assert.True(run.Do("click Canvas/DialogObject/YesButton"));
                Settle(run);
                Assert.Equal(1, DungeonManager.Instance.d_selectDungeon.dungeonFloorId);
                Assert.Equal(39, Chara().currentFieldData.index);
            }
        }

        [Fact]
        public void WithTheUnlockSkillTheDoorOpensAndTheMonsterBehindItStartsABattle()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                // A member with the unlock skill in the party, as party formation counts it.
                PartySettingManager.Instance.s_battleSkill[2] = new PartySetting.S_BattleSkill(2, PartySettingManager.Instance.s_battleParty[0].memberId, 1);
                run.EnterFloorOne();

                Step(run, "DownArrow");
                for (int i = 0; i < 7; i++)
                {
                    Step(run, "RightArrow");
                }
                Assert.True(run.Do("key DownArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<NoticeWindowController>() != null, 2f));
                Assert.Contains("The door was unlocked.", run.Tree("MapResearchController/Canvas"));
                Step(run, "DownArrow");
                // The party moves onto the door cell, (8,3) = 98.
                Assert.Equal(98, Chara().currentFieldData.index);

                Assert.True(run.Do("key RightArrow"));
                Assert.True(run.WaitFor(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Battle", 10f));
                // The monster east of the door, (9,3), sets the encounter id to 17.
                Assert.Equal(17, LoadSceneParam.Instance.encountMonsterTipid);
            }
        }

        [Fact]
        public void WithBorgsGatheringTheGatherCellFillsTheBackpackAndTheJudgeShowsTheHerb()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                // Borg (gathering) joins the party in slot 2, as party formation counts his skills.
                HireIntoSlotTwo(run, CharaStatusManager.Instance.s_hireCharaDic.Values.First(h => h.hireCharaId == 4));
                // Borg's gathering is counted once in skill entry 15.
                Assert.Equal(1, PartySettingManager.Instance.s_battleSkill[15].battleSkillCount);
                run.EnterFloorOne();

                // The gathering cell lies directly south of the start, at (1,2).
                Assert.True(run.Do("key DownArrow"));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<NoticeWindowController>() != null, 2f));
                Assert.Contains("Gathered materials.", run.Tree("MapResearchController/Canvas"));
                Assert.Equal(31, Assert.Single(BattleSettingManager.Instance.s_backpackList).packitemid);
                Settle(run);

                Assert.True(run.Do("click MapResearchController/Canvas/Button/research_btn_exit"));
                Assert.True(run.Do("click Canvas/GameObject/DialogObject/YesButton"));
                run.Settle(() => run.Shown<JudgeController>() != null);
                // The judge's go button lists the backpack with the gathered herb.
                Assert.True(run.Do("click Canvas/ItemListSceneController/Canvas/Button/judge_btn_go"));
                Assert.Contains("[image: icon/icon_it_herb]", run.Tree("Canvas/ItemListSceneController/Canvas/BackpackView"));
            }
        }

        [Fact]
        public void EveryCellOfTheTablesStandsOnAWalkableTileOfItsFloorsMap()
        {
            using (var run = GameRun.ToTitle())
            {
                var cells = DataBaseHolder_GuildMaster.Instance.GetDungeonCell();
                foreach (int floor in cells.Select(c => c.floorid).Distinct())
                {
                    // Each floor's map is built fresh and checked against the cell table.
                    // SelectMap must point at the floor's map file first.
                    SelectMap.Set(floor);
                    Assert.Equal(DataBaseHolder_GuildMaster.Instance.GetDungeon(floor).mapfilename, SelectMapData.mapname);
                    var map = new GameObject("map" + floor).AddComponent<Resource.TiledMap.TiledMapCreator>();
                    map.Create();
                    // A floorId of 0 marks a tile the party cannot stand on. This applies to
                    // start, end and every table cell.
                    Assert.NotEqual(0, RouteSearch.Instance.fieldDataList[map.initPos.index].floorId);
                    Assert.NotEqual(0, RouteSearch.Instance.fieldDataList[map.endPos.index].floorId);
                    foreach (var cell in cells.Where(c => c.floorid == floor))
                    {
                        // Events are met on event01, everything else on event02.
                        var layer = cell.defineeventid != 0 ? map.event01List : map.event02List;
                        // Each table cell must match exactly one tile on its layer.
                        var tile = Assert.Single(layer, t => t.floorId == cell.tiledid);
                        Assert.NotEqual(0, RouteSearch.Instance.fieldDataList[tile.index].floorId);
                    }
                }
            }
        }

        private const string PartyScreen = "Canvas/PartySetSceneController/Canvas/";

        /// <summary>The floor choice's party button, then the party screen shown.</summary>
        private static void OpenPartyFromTheFloorChoice(GameRun run)
        {
            Assert.True(run.Do("click Canvas/DungeonSearchController/Canvas/Button/dungeon_btn_party"));
            run.Settle(() => run.Shown<PartySetController>() != null);
        }

        /// <summary>
        /// On the floor choice: a second adventurer hired (the first is in slot 1; the hire list
        /// keeps both) and dragged into slot 2 on the party screen, then back on the floor choice.
        /// </summary>
        private static CharaStatus.S_HireChara HireIntoSlotTwo(GameRun run, CharaStatus.S_HireChara hire)
        {
            // The hire goes straight through the manager, without the hire screen.
            CharaStatusManager.Instance.ClickCharaHireButton(hire);
            // Every member is marked as not dismissed (1 marks dismissal) so both can show on the
            // party screen.
            foreach (var member in CharaStatusManager.Instance.s_memberCharaDic.Values)
            {
                member.dismissFlag = 0;
            }
            OpenPartyFromTheFloorChoice(run);
            // List item 1 is the second member, the first being in slot 1 already.
            Assert.True(run.Do("drag " + PartyScreen + "ItemScrollView/ScrollView/Viewport/Content/CharaItemImage1/ViewItemParts "
                + PartyScreen + "SelectMember/party_area_pset2"));
            Assert.True(run.Do("click " + PartyScreen + "CommonUI/Button/cmd_btn_back"));
            // Waits for both conditions so later clicks land on the floor choice.
            run.Settle(() => run.Shown<PartySetController>() == null && run.Shown<DungeonSearchController>() != null);
            return hire;
        }

        [Fact]
        public void BackFromThePartyScreenTheFloorChoiceShowsTheNewParty()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                var hire = HireIntoSlotTwo(run, CharaStatusManager.Instance.s_hireCharaDic.Values.ElementAt(1));

                // The floor choice below is made anew: the member just added stands in slot 2.
                string icon = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(hire.hireCharaId).icon_party_big;
                // The floor choice's slot 2 must show the new member's large party image.
                Assert.Contains("[image: chara/" + icon + "]", run.Tree("Canvas/DungeonSearchController/Canvas/DungeonDispatchMemberArea/Image/dungeon_area_pset2"));
            }
        }

        [Fact]
        public void OrdersWhoseIdAndFloorAddUpAlikeEachShowOnTheirOwnFloor()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                // Quest 202 lies on floor 2, 203 on floor 1: both add up to 204.
                QuestManager.Instance.s_questOrder[202] = new QuestSaveData.S_QuestOrder(0, 202, 0, 2);
                QuestManager.Instance.s_questOrder[203] = new QuestSaveData.S_QuestOrder(1, 203, 0, 1);
                // The floor choice is opened anew so that it reads the two added orders.
                SceneManager.Instance.AddScene(new DungeonSearchSceneController(), true, true);
                run.Settle(() => run.Shown<DungeonSearchController>() != null);

                const string map = "Canvas/DungeonSearchController/Canvas/DungeonSearchSceneMap/";
                const string name = "Canvas/DungeonSearchController/Canvas/DungeonInfoArea/Text/dungeon_area_info_name";
                Assert.True(run.Do("click " + map + "dungeon_area_quest1/Button/dungeon_area_q1_onmouse"));
                Assert.Equal("The Lost Lantern", run.Text(name));
                Assert.True(run.Do("click " + map + "dungeon_area_quest2/Button/dungeon_area_q1_onmouse"));
                Assert.Equal("Deeper Still", run.Text(name));
            }
        }

        [Fact]
        public void LoadingAPresetOnTheFloorChoicesPartyScreenReplacesTheFace()
        {
            using (var run = GameRun.ToDungeonChoice())
            {
                OpenPartyFromTheFloorChoice(run);
                run.Do("click " + PartyScreen + "RegisterParty/party_area_p1/party_btn_p1_save");
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => run.Notice() == "Saved.", 5f));
                // Three seconds let the save notice close before the load button is clicked.
                run.Wait(3f);
                run.Do("click " + PartyScreen + "RegisterParty/party_area_p1/party_btn_p1_load");
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => run.Notice() == "Loaded.", 5f));
                run.Frames(2);

                // The old face (named after its image) went; one face is left in slot 1.
                var faces = run.Find(PartyScreen + "SelectMember/party_area_pset1").GetComponentsInChildren<ImageController>()
                    .Where(i => i.name.StartsWith("chara/")).ToList();
                Assert.Single(faces);
            }
        }
    }
}
