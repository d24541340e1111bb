/*
 * Drives the game through a GameRun harness to test quests, side quests, the judge and the bad
 * end. The harness is started from the guild hub and driven by "click" and "drag" commands on
 * hierarchy paths. After each step the tests wait for frames, seconds or a settled condition, then
 * assert on shown text, button state and the singleton managers' data. Each test owns one run in a
 * using block, so the run is disposed when the test ends even if an assert fails. Some tests go
 * through the boards' UI; others call manager methods such as SetQuestOrder or
 * Advance_SideQuestReport to reach a state without the screens. The path prefixes below and the
 * small helpers keep those paths and manager lookups short.
 */
using System.Linq;
using CaltaDex.AdvSystem;
using GuildMaster;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, side quests and dispatch, judge, quest and side-quest reports, bad end.</summary>
    public class QuestTests
    {
        /// <summary>
        /// Each prefix names the canvas under one scene controller and ends with a slash, so a test
        /// appends only the child path. Board is the main quest board, SideBoard the side quest
        /// board and Judge the item list scene where loot is judged.
        /// </summary>
        private const string Hub = "Canvas/GuildSceneController/Canvas/";
        private const string Board = "Canvas/QuestSceneController/Canvas/";
        private const string SideBoard = "Canvas/SideQuestController/Canvas/";
        private const string Dispatch = "Canvas/DispatchSceneController/Canvas/";
        private const string SideReport = "Canvas/SidequestReportSceneController/Canvas/";
        private const string QuestReport = "Canvas/QuestReportSceneController/Canvas/";
        private const string Judge = "Canvas/ItemListSceneController/Canvas/";

        /// <summary>
        /// Returns the game variable as a string, so the flag checks compare against "1" and "0"
        /// rather than numbers.
        /// </summary>
        private static string Ingame(string name)
        {
            return GlobalManager.Instance.GetIngameVal(name);
        }

        /// <summary>
        /// First throws if no hired member has this character id, so a test fails at the lookup
        /// when the hire did not bring that character in.
        /// </summary>
        private static CharaStatus.S_MemberChara Member(int charaId)
        {
            return CharaStatusManager.Instance.s_memberCharaDic.Values.First(m => m.memberCharaId == charaId);
        }

        /// <summary>
        /// Counts held entries with this item id rather than reading a quantity field, so each held
        /// copy adds one.
        /// </summary>
        private static int HeldCount(int itemId)
        {
            return ItemListManager.Instance.s_holdItem.Values.Count(h => h.holdItemId == itemId);
        }

        /// <summary>
        /// The click picks the cell, and the two frames let the board update its selection before
        /// the order or cancel button is read or pressed.
        /// </summary>
        private static void PickQuest(GameRun run, int cell)
        {
            run.Do("click " + Board + "quest_area_order_list/Viewport/Content/parts[" + cell + "]/Button/quest_btn_order_onmouse");
            run.Frames(2);
        }

        [Fact]
        public void OrderQuestsUpToThreeAndCancelOne()
        {
            using (var run = GameRun.ToHub())
            {
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_quest");
                run.Settle(() => run.Shown<QuestController>() != null);
                Assert.Equal("First Descent", run.Text(Board + "quest_area_order_list/Viewport/Content/parts[0]/Text/quest_area_order_name"));

                // Cells 0 to 2 are ordered in turn, each confirmed with Yes and given a second for
                // the notice to show. The dialog and notice texts are checked only on the first
                // pass.
                for (int cell = 0; cell < 3; cell++)
                {
                    PickQuest(run, cell);
                    run.Do("click " + Board + "Button/quest_btn_order");
                    if (cell == 0)
                    {
                        Assert.Equal("Accept the quest \"First Descent\"?", run.Text("Canvas/DialogObject/MessageText"));
                    }
                    run.Do("click Canvas/DialogObject/YesButton");
                    run.Wait(1f);
                    if (cell == 0)
                    {
                        Assert.Equal("The quest \"First Descent\" was accepted.", run.Text("Canvas/NoticeWindow/MessageText"));
                    }
                }
                // The keys are sorted before comparing because the dictionary's enumeration order
                // is not something the test relies on.
                Assert.Equal(new[] { 201, 202, 203 }, QuestManager.Instance.s_questOrder.Keys.OrderBy(k => k).ToArray());
                Assert.Equal("1", Ingame("$flg_quest_order201"));

                // A fourth quest cannot be ordered while three are.
                run.Wait(3f);
                PickQuest(run, 3);
                // The ban on a fourth order shows as a non-interactable order button, so the test
                // reads the button instead of clicking it.
                Assert.False(run.Find(Board + "Button/quest_btn_order").GetComponent<UnityEngine.UI.Button>().interactable);

                // Cell 1 holds quest 202. Cancelling it must clear its state flag and game
                // variable and hide its order mark, while cell 2's mark stays on, showing that
                // only the cancelled quest changed.
                PickQuest(run, 1);
                run.Do("click " + Board + "Button/quest_btn_cancel");
                Assert.Equal("Cancel the quest \"Deeper Still\"?", run.Text("Canvas/DialogObject/MessageText"));
                run.Do("click Canvas/DialogObject/YesButton");
                run.Wait(1f);
                Assert.Equal(new[] { 201, 203 }, QuestManager.Instance.s_questOrder.Keys.OrderBy(k => k).ToArray());
                Assert.Equal(0, QuestManager.Instance.s_questSet[202].questStateFlag);
                Assert.Equal("0", Ingame("$flg_quest_order202"));
                Assert.False(run.Find(Board + "quest_area_order_list/Viewport/Content/parts[1]/quest_order_set").activeSelf);
                Assert.True(run.Find(Board + "quest_area_order_list/Viewport/Content/parts[2]/quest_order_set").activeSelf);
            }
        }

        [Fact]
        public void DispatchedSideQuestReportsAfterItsWeeksPaysAndFreesTheMembers()
        {
            using (var run = GameRun.ToHub())
            {
                // The two hires appear in the dispatch list in the order CharaItemImage0 and
                // CharaItemImage1, which the drags below depend on.
                GameRun.Hire(2);   // characters 7 and 3
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_sidequest");
                run.Settle(() => run.Shown<SideQuestController>() != null);
                // Escort the Merchant: two weeks, needs a scout; a lock-picker too makes it great.
                run.Do("click " + SideBoard + "sidequest_area_order_list/Viewport/Content/parts[1]/Button/sidequest_btn_order_onmouse");
                run.Frames(2);
                run.Do("click " + SideBoard + "Button/sidequest_btn_order");
                run.Settle(() => run.Shown<DispatchController>() != null);
                Assert.Equal("Escort the Merchant", run.Text(Dispatch + "Text/dispatch_area_order_name"));
                // Alone in the party the go button stays off: two members at least.
                string list = Dispatch + "ItemScrollView/ScrollView/Viewport/Content/";
                // Each drag drops a list item onto a party slot; one frame lets the go button
                // re-evaluate before its state is read.
                run.Do("drag " + list + "CharaItemImage0/ViewItemParts " + Dispatch + "SelectMember/dispatch_area_pset1");
                run.Frames(1);
                Assert.False(run.Find(Dispatch + "Button/dispatch_btn_go").GetComponent<UnityEngine.UI.Button>().interactable);
                run.Do("drag " + list + "CharaItemImage1/ViewItemParts " + Dispatch + "SelectMember/dispatch_area_pset2");
                run.Frames(1);
                run.Do("click " + Dispatch + "Button/dispatch_btn_go");
                Assert.Equal("Dispatch this party on \"Escort the Merchant\"?", run.Text("Canvas/DialogObject/MessageText"));
                run.Do("click Canvas/DialogObject/YesButton");
                // Waiting for the dispatch screen to close makes sure the confirmation has been
                // handled before the dispatch flags are read.
                run.Settle(() => run.Shown<DispatchController>() == null);

                Assert.Equal(1, Member(7).isDispatch);
                Assert.Equal(1, Member(3).isDispatch);
                // The bonus flag is already 1 at order time because the party had every bonus
                // skill when it left.
                Assert.Equal(1, QuestManager.Instance.s_sideQuestOrder[302].sideQuestAddSkillFlag);

                // Back on the board (made anew), it tells of the dispatch and marks the side quest.
                Assert.Equal("The party left on \"Escort the Merchant\".", run.Text("Canvas/NoticeWindow/MessageText"));
                Assert.True(run.Find(SideBoard + "sidequest_area_order_list/Viewport/Content/parts[1]/sidequest_order_set").activeSelf);
                run.Do("click " + SideBoard + "CommonUI/Button/cmd_btn_back");
                run.Settle(() => run.Shown<SideQuestController>() == null);
                // After the first of the two weeks the hub's side quest panel reads 1.
                run.NextWeek();
                Assert.NotNull(run.Shown<GuildController>());
                Assert.Equal("1", run.Text(Hub + "gild_area_sidequestpanel/SideQuestPanel/Text/gild_area_sidequest_day2"));

                // Ore and item 33 are taken just before the second week so the report's payment
                // can be checked as differences rather than absolute amounts.
                int ore = GameRun.Resource("R_鉱石");
                int gems = HeldCount(33);
                run.NextWeek();
                run.Settle(() => run.Shown<SidequestReportController>() != null);
                Assert.Equal("Escort the Merchant", run.Text(SideReport + "Text/sidequestreport_area_order_name"));
                Assert.Equal("+50exp", run.Text(SideReport + "Text/sidequestreport_area_exp1"));
                Assert.Equal("400", run.Text(SideReport + "Text/sidequestreport_area_money"));
                // Paid as the report shows: resources, experience, the reward and the bonus item.
                Assert.Equal(ore + 3, GameRun.Resource("R_鉱石"));
                Assert.Equal(50, Member(7).nowExpValue);
                Assert.Equal(gems + 1, HeldCount(33));
                Assert.Equal(0, Member(7).isDispatch);
                Assert.Equal(0, Member(3).isDispatch);
                Assert.Equal(1, QuestManager.Instance.s_sideQuestSet[302].sideQuestClearFlag);

                // Pressing OK removes the order and the party list, and the hub no longer builds
                // the side quest panel, so Find returns null.
                run.Do("click " + SideReport + "Button/sidequestreport_btn_ok");
                run.Settle(() => run.Shown<GuildController>() != null);
                Assert.Empty(QuestManager.Instance.s_sideQuestOrder);
                Assert.Empty(QuestManager.Instance.t_partyMemberList);
                Assert.Null(run.Find(Hub + "gild_area_sidequestpanel/SideQuestPanel"));

                // Picked again on the board, the cleared side quest cannot be ordered.
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_sidequest");
                run.Settle(() => run.Shown<SideQuestController>() != null);
                run.Do("click " + SideBoard + "sidequest_area_order_list/Viewport/Content/parts[1]/Button/sidequest_btn_order_onmouse");
                run.Frames(2);
                Assert.False(run.Find(SideBoard + "Button/sidequest_btn_order").GetComponent<UnityEngine.UI.Button>().interactable);
            }
        }

        [Fact]
        public void ClearedQuestIsReportedAndPaid()
        {
            using (var run = GameRun.ToHub())
            {
                // Ordering through the manager and setting the clear variable by hand skips both
                // the board and the dungeon.
                QuestManager.Instance.SetQuestOrder(201);
                // What finding the shrine on B1 does.
                GlobalManager.Instance.UpdateIngame("$flg_quest201_clear", "1");
                int gold = GameRun.Resource("R_金");
                int fame = GuildStatusManager.Instance.s_guildNowStatus.gildNowFameValue;

                // The clear is picked up on the week change, which opens the report. The second
                // report part stays hidden when only one quest was cleared.
                run.NextWeek();
                run.Settle(() => run.Shown<QuestReportController>() != null);
                Assert.Equal("First Descent", run.Text(QuestReport + "QuestReportParts1/Text/goalquest_area_info_name"));
                Assert.Equal("300", run.Text(QuestReport + "Text/goalquest_area_money_count"));
                Assert.False(run.Find(QuestReport + "QuestReportParts2").activeSelf);

                run.Do("click " + QuestReport + "Button/goalquest_btn_ok");
                run.Settle(() => run.Shown<GuildController>() != null);
                // After OK the quest leaves the order list, is marked cleared, and pays gold, ore,
                // fame and item 31.
                Assert.Empty(QuestManager.Instance.s_questOrder);
                Assert.Equal(1, QuestManager.Instance.s_questSet[201].questClearFlag);
                // The reward and the week's income (500 at guild level 1).
                Assert.Equal(gold + 300 + 500, GameRun.Resource("R_金"));
                Assert.Equal(5, GameRun.Resource("R_鉱石"));
                Assert.Equal(fame + 50, GuildStatusManager.Instance.s_guildNowStatus.gildNowFameValue);
                Assert.Equal(1, HeldCount(31));

                // Picked again on the board, the cleared quest cannot be ordered.
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_quest");
                run.Settle(() => run.Shown<QuestController>() != null);
                PickQuest(run, 0);
                Assert.False(run.Find(Board + "Button/quest_btn_order").GetComponent<UnityEngine.UI.Button>().interactable);
            }
        }

        [Fact]
        public void LeavingACellBeforeAnyPickKeepsTheBoards()
        {
            using (var run = GameRun.ToHub())
            {
                // Only output written after this point is searched for "failed", so messages from
                // reaching the hub cannot fail the test.
                int at = run.Output.ToString().Length;
                // The pointer enters a cell's name and leaves it for a scroll button: nothing picked.
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_sidequest");
                run.Settle(() => run.Shown<SideQuestController>() != null);
                // Clicking the name text alone does not pick the side quest cell, so the scroll
                // button then runs with nothing picked.
                run.Do("click " + SideBoard + "sidequest_area_order_list/Viewport/Content/parts[1]/Text/sidequest_area_order_name");
                run.Do("click " + SideBoard + "Button/sidequest_scroll_top");
                Assert.DoesNotContain("failed", run.Output.ToString().Substring(at));
                run.Do("click " + SideBoard + "CommonUI/Button/cmd_btn_back");
                run.Settle(() => run.Shown<SideQuestController>() == null);

                run.Do("click " + Hub + "SideMenuPanel/gild_btn_quest");
                run.Settle(() => run.Shown<QuestController>() != null);
                // A press anywhere on a quest cell picks it, so the pointer comes in with the scroll bar.
                run.Do("drag " + Board + "quest_area_order_list/Scrollbar " + Board + "quest_area_order_list/Viewport/Content/parts[1]");
                run.Do("click " + Board + "Button/quest_scroll_top");
                // Cell 4, past the four quests, is empty.
                run.Do("drag " + Board + "quest_area_order_list/Scrollbar " + Board + "quest_area_order_list/Viewport/Content/parts[4]");
                // Neither the side board nor the quest board may log a failure, whether the
                // pointer passed over a real cell or the empty one.
                Assert.DoesNotContain("failed", run.Output.ToString().Substring(at));
            }
        }

        [Fact]
        public void BackFromTheDungeonTheJudgeTakesTheLootIntoTheItems()
        {
            using (var run = GameRun.ToHub())
            {
                int items = ItemListManager.Instance.s_holdItem.Count;
                // Two loot items go into the backpack before returning, as if found in chests.
                AddLoot(33, 35);
                DungeonManager.Instance.GoBackGuildScene();
                run.Settle(() => run.Shown<JudgeController>() != null);
                // The OK button is hidden until the judge has been run with the go button.
                Assert.False(run.Find(Judge + "Button/judge_btn_ok").activeSelf);

                run.Do("click " + Judge + "Button/judge_btn_go");
                Assert.True(run.Find(Judge + "Button/judge_btn_ok").activeSelf);
                run.Do("click " + Judge + "Button/judge_btn_ok");
                run.Settle(() => run.Shown<GuildController>() != null);
                // Both loot items join the held items and the backpack is emptied. No shop opens
                // because the count stays within capacity.
                Assert.Equal(items + 2, ItemListManager.Instance.s_holdItem.Count);
                Assert.Equal(1, HeldCount(33));
                Assert.Equal(1, HeldCount(35));
                Assert.Empty(BattleSettingManager.Instance.s_backpackList);
                Assert.Null(run.Shown<ShopController>());
            }
        }

        [Fact]
        public void LootOverTheItemCapacityOpensTheForcedShop()
        {
            using (var run = GameRun.ToHub())
            {
                // Capacity is set to one more than the current count, so the two loot items go
                // over it by exactly one.
                GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue = ItemListManager.Instance.s_holdItem.Count + 1;
                AddLoot(33, 35);
                DungeonManager.Instance.GoBackGuildScene();
                run.Settle(() => run.Shown<JudgeController>() != null);
                run.Do("click " + Judge + "Button/judge_btn_go");
                run.Do("click " + Judge + "Button/judge_btn_ok");
                // Going over capacity opens the shop instead of returning to the hub, and the
                // guild's set-item flag is raised.
                run.Settle(() => run.Shown<ShopController>() != null);
                Assert.True(GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag);
            }
        }

        [Fact]
        public void LostBattleEndsInTheBadEndScript()
        {
            using (var run = GameRun.ToHub())
            {
                GameRun.Hire(1);   // character 7
                // Character 7 is put in battle slot 0 so that SetBadEndList has a party member to
                // take a bad end from.
                DispatchSceneManager.Instance.AddDispatchChara(0, 7, DispatchSceneManager.PartyType.Battle);
                // Entering a floor picks the bad end of a party member; the battle is lost.
                DungeonManager.Instance.SetBadEndList();
                Assert.Equal("badend_01", DungeonManager.Instance.d_batendlist.scriptLabel);
                // A result flag of 1 with isBattleAfter set makes the loaded TestMain scene act as
                // if returning from a lost battle.
                LoadSceneParam.Instance.battleResultFlag = 1;
                LoadSceneParam.Instance.isBattleAfter = true;
                SceneManager.Instance.LoadScene("TestMain");

                run.Settle(() => run.Shown<JudgeController>() != null);
                run.Do("click " + Judge + "Button/judge_btn_ok");
                // The bad end text is awaited in the Canvas tree for up to ten seconds, since the
                // script runs over many frames.
                Assert.True(run.WaitFor(() => run.Tree("Canvas").Contains("The party did not come back."), 10f));
                // Once the script has run, its entry in the bad end list is cleared.
                Assert.Equal(string.Empty, DungeonManager.Instance.d_batendlist.scriptName);
            }
        }

        [Fact]
        public void SideQuestWithoutEveryBonusSkillIsAPlainSuccessOnItsLastWeek()
        {
            using (var run = GameRun.ToHub())
            {
                GameRun.Hire(2);   // characters 7 and 3
                var party = PartySettingManager.Instance;
                // Both members go into the dispatch party through the manager, and their dispatch
                // skills are written straight into the skill table at indices 1 and 6.
                DispatchSceneManager.Instance.AddDispatchChara(0, 7, DispatchSceneManager.PartyType.Dispatch);
                DispatchSceneManager.Instance.AddDispatchChara(1, 3, DispatchSceneManager.PartyType.Dispatch);
                // A scout and a lock-picker: Herb Delivery wants a gatherer as well for its bonus.
                party.s_dispatchSkill[1] = new PartySetting.S_DispatchSkill(1, Member(7).memberId, 1);
                party.s_dispatchSkill[6] = new PartySetting.S_DispatchSkill(6, Member(3).memberId, 1);
                QuestManager.Instance.SetSideQuestOrder(301);
                // Herb Delivery's bonus needs a third skill, so ordering it leaves the bonus flag
                // at 0.
                Assert.Equal(0, QuestManager.Instance.s_sideQuestOrder[301].sideQuestAddSkillFlag);

                // The report is built directly rather than by passing weeks. It shows no bonus
                // item, pays item 31 as the regular reward, frees member 7 and records both
                // members in the party list.
                QuestManager.Instance.Advance_SideQuestReport();
                var report = QuestManager.Instance.d_sideQuestReport[301];
                Assert.Equal(0, report.reportSideQuestAddSkillFlag);
                Assert.Equal(0, report.reportSideQuestAddItemId);
                Assert.Equal(31, report.reportSideQuestItem1Id);
                Assert.Equal(0, Member(7).isDispatch);
                Assert.Equal(2, QuestManager.Instance.t_partyMemberList.Count(m => m.clearMemberId != -1));
            }
        }

        [Fact]
        public void QuestRewardsAddUpOverClearedQuestsAndStopAtTheCaps()
        {
            using (var run = GameRun.ToHub())
            {
                var quests = QuestManager.Instance;
                // Both quests are ordered and marked cleared, then moved into the report totals
                // one by one. The total of 800 is 201's 300 plus 500 from 202.
                quests.SetQuestOrder(201);
                quests.SetQuestOrder(202);
                GlobalManager.Instance.UpdateIngame("$flg_quest201_clear", "1");
                GlobalManager.Instance.UpdateIngame("$flg_quest202_clear", "1");
                quests.SetQuestClear();
                quests.ClearQuestTemporarilySaved(201);
                quests.ClearQuestTemporarilySaved(202);
                Assert.Equal(800, quests.t_questReportResource.reportQuestMoneyValue);

                // Gold and ore are set just under their caps. Adding 800 gold would reach 1000300,
                // so gold stops at 999999, and ore stops at 999.
                GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue = 999500;
                GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue = 995;
                // 80 + 50 + 80 = 210: level 2 costs 100, level 3 would cost 300 (gd_gildlevel).
                var guild = GuildStatusManager.Instance.s_guildNowStatus;
                guild.gildNowFameValue = 80;
                quests.SetQuestReportResourceItem();
                // The guild gains level 2 and keeps the rest of the fame, 210 less 100 making 110,
                // with 300 now needed for the next level.
                Assert.Equal(2, guild.gildLevel);
                Assert.Equal(110, guild.gildNowFameValue);
                Assert.Equal(300, guild.gildNextFameValue);
                Assert.Equal(999999, GameRun.Resource("R_金"));
                Assert.Equal(999, GameRun.Resource("R_鉱石"));
                Assert.Equal(20, GameRun.Resource("R_石材"));
                Assert.Equal(1, HeldCount(31));
                Assert.Equal(1, HeldCount(33));
                // Paying out the report resets its money total to zero, so a second call would not
                // pay again.
                Assert.Equal(0, quests.t_questReportResource.reportQuestMoneyValue);
            }
        }

        [Fact]
        public void SideReportBarCarriesTheGainPastALevelUpIntoTheNext()
        {
            using (var run = GameRun.ToHub())
            {
                GameRun.Hire(2);   // characters 7 and 3
                DispatchSceneManager.Instance.AddDispatchChara(0, 7, DispatchSceneManager.PartyType.Dispatch);
                DispatchSceneManager.Instance.AddDispatchChara(1, 3, DispatchSceneManager.PartyType.Dispatch);
                // Member 7 starts at 60 experience before the report adds 50.
                QuestManager.Instance.SetSideQuestOrder(301);
                Member(7).nowExpValue = 60;
                QuestManager.Instance.Advance_SideQuestReport();
                // The report scene is opened directly, and the three seconds let the experience
                // bar finish before it is read.
                SceneManager.Instance.SetScene(new SidequestReportSceneController(), SceneManager.FadeType.Black);
                run.Settle(() => run.Shown<SidequestReportController>() != null);
                run.Wait(3f);
                // 60 + 50 passes level 1 (100) by 10, a twentieth of level 2's 200.
                Assert.Equal(0.05f, run.Find(SideReport + "Slider/sidequestreport_bg_bar1/Slider").GetComponent<UnityEngine.UI.Slider>().normalizedValue, 3);
            }
        }

        // Puts the items in the backpack as the dungeon's chests do.
        private static void AddLoot(params int[] itemIds)
        {
            // Each loot entry is numbered by the backpack's count at the time it is added, so
            // numbering continues after any entries already there. Its icon comes from the item's
            // database record.
            var pack = BattleSettingManager.Instance.s_backpackList;
            foreach (int id in itemIds)
            {
                var loot = new BattleSetting.S_BackPackList();
                loot.Set(pack.Count, id, DataBaseHolder_GuildMaster.Instance.GetItem(id).backpack_iconimage);
                pack.Add(loot);
            }
        }
    }
}
