/*
 * Drives the game from the title screen through GameRun and checks the adventure script system
 * from end to end. It covers the prologue played click by click, script commands that change the
 * party, resources, items, dungeon and calendar, shuffled choice menus, the condition checker, the
 * week story event, the interpreter's variables, branches, subroutines and macros, and the global
 * label tables. Each test opens its own run in a using block so it is disposed at the end. Custom
 * scripts come from a Script object holding a label line and then the script lines. Progress is
 * seen by polling scene objects, message text and manager state with WaitFor under a time limit in
 * seconds.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using GuildMaster;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The script interpreter, the ADV screen and the prologue into the guild.</summary>
    public class AdvTests
    {
        /// <summary>
        /// The speaker's name is read from this plate after a page turns.
        /// </summary>
        private const string NamePath = "Canvas/AdventureSceneController/MessageWindowObject/UIObject/NamePlate";
        /// <summary>
        /// Every page advance in these tests is a click on this area.
        /// </summary>
        private const string ClickPath = "Canvas/AdventureSceneController/ClickArea";

        /// <summary>Clicks the ADV screen and runs frames until the next page (or the guild) is up.</summary>
        private static void Next(GameRun run)
        {
            // The text is captured before the click so that the wait below can tell when the page
            // has changed. If the next page has the same text, only the five-second limit ends the
            // wait.
            string before = run.Message();
            Assert.True(run.Do("click " + ClickPath));
            // The wait ends on any of three outcomes: the message window is gone because the guild
            // took over, the text changed, or a choice menu appeared. Its result is not asserted,
            // so a page that never comes fails at the caller's next check of the message.
            run.WaitFor(() => run.Find(GameRun.MessagePath) == null || run.Message() != before || run.Find("Canvas/SelectObject") != null, 5f);
        }

        [Fact]
        public void NewGamePlaysThePrologueClickByClickThroughTheChoiceIntoTheGuild()
        {
            using (var run = GameRun.ToTitle())
            {
                // State left over from an earlier game: New game clears it.
                GameRun.Gold = 12345;
                GlobalManager.Instance.UpdateIngame("$VAR_01_第１章", "3");

                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/NewGame"));
                // The first page counts as up only when the message window exists and its text is
                // not empty.
                Assert.True(run.WaitFor(() => run.Find(GameRun.MessagePath) != null && run.Message().Length > 0, 10f));
                // Gold was set to 12345 and the chapter variable to "3" just before, so these two
                // checks show that New game reset both of them.
                Assert.Equal(0, GameRun.Gold);
                Assert.Equal("0", GlobalManager.Instance.GetIngameVal("$VAR_01_第１章"));

                // \BGM_PLAY and \CG + \DISP were carried out.
                Assert.Contains(run.Find("AudioManager/AudioController").GetComponents<AudioSource>(),
                    s => s.clip != null && s.clip.name == "bgm_adv" && s.isPlaying);
                Assert.Equal("cg/bg_guild_hall", run.Find("Canvas/GraphicController/Back_Background").GetComponent<Image>().sprite.name);

                Assert.StartsWith("A guild hall at the edge of the old cave.", run.Message());
                // Letting three frames pass does not move the page on; only a click does.
                run.Frames(3);
                Assert.StartsWith("A guild hall", run.Message());

                Next(run);
                Assert.Equal("So you are the one the council sent. From today this guild is yours.", run.Message());
                Assert.Equal("Master", run.Text(NamePath));
                Next(run);
                Assert.StartsWith("Before anything else", run.Message());
                Next(run);

                // The choice: two buttons, the first one asks about the guild.
                var menu = run.Find("Canvas/SelectObject");
                Assert.NotNull(menu);
                var choices = menu.GetComponentsInChildren<ButtonController>();
                Assert.Equal(2, choices.Length);
                Assert.Equal("Tell me about the guild.", choices[0].ButtonText.text);
                Assert.Equal("I know enough. Let us begin.", choices[1].ButtonText.text);
                // Choosing the first button must set $flg_prologue_asked to "1", and the later
                // branch on the question depends on that flag.
                Assert.True(run.Click(choices[0]));
                run.WaitFor(() => run.Message().StartsWith("Adventurers"), 5f);
                Assert.StartsWith("Adventurers come to us for work.", run.Message());
                Assert.Equal("1", GlobalManager.Instance.GetIngameVal("$flg_prologue_asked"));

                Next(run);
                Assert.StartsWith("Quests bring money", run.Message());
                Next(run);
                Assert.StartsWith("Here is what is left in the coffers", run.Message());

                // \ADDRESOURCE, \SETITEM, \WAIT(500): the page waits, then the branch taken for the question.
                Assert.True(run.Do("click " + ClickPath));
                // This is checked right after the click and before any wait, so the page is still
                // held by the script wait at that moment.
                Assert.True(run.Find("Canvas/AdventureSceneController/GameViewController/WaitScript").GetComponent<WaitScriptController>().IsWaiting);
                run.WaitFor(() => run.Message().StartsWith("You ask"), 5f);
                Assert.Equal("You ask before you act. That will keep your adventurers alive.", run.Message());
                // New game left gold at 0, so the 500 here comes entirely from the prologue's
                // resource command.
                Assert.Equal(500, GameRun.Gold);

                Next(run);
                Assert.Equal("The hall is yours. Good luck, master.", run.Message());

                // \JUMPGUILD: the guild hub replaces the ADV screen.
                Assert.True(run.Do("click " + ClickPath));
                Assert.True(run.WaitFor(() => run.Shown<GuildController>() != null, 10f));
                // The ADV controller is removed from the scene rather than hidden, so Find returns
                // null.
                Assert.Null(run.Find("Canvas/AdventureSceneController"));
                // The parser must also report that the script has ended once the guild is shown.
                Assert.True(GameManager.Instance.AdvSystemCore.ScriptParser.IsEnd);
            }
        }

        [Fact]
        public void ScriptGameCommandsChangeTheGameStateAndJumpGuildEventReturnsToTheGuild()
        {
            using (var run = GameRun.ToTitle())
            using (new Script("zz_adv_cmds",
                ":@top",
                "\\SETPARTY(\"ch_alan\",1)",
                "\\ADDRESOURCE(\"R_金\",1500)",
                "\\ADDRESOURCE(\"R_鉱石\",5000)",
                "\\SETITEM(\"it_sword\",1)",
                "\\ADDSTATUS(\"ATK\",\"+\",10,50)",
                "\\EXPENDSTATUS(\"HP\",\"all\",-20)",
                "\\SETDUNGEON(\"dg_b02\")",
                "\\ADDWEEK(2)",
                "if GetMoneyValue() >= 1400 && GetMonthValue() == 1 {",
                "$flg_side301_open = GetWeekValue()",
                "}",
                "if( GetQuestOrder(201) == 0) {",
                "$flg_side302_open = 1",
                "}",
                "\\text",
                "Commands done.",
                "\\endtext",
                "\\RESETPARTY()",
                "\\JUMPGUILDEVENT(1)"))
            {
                // The game list is cleared before the script starts from the title screen.
                run.Title.ClearGameList();
                var chara = CharaStatusManager.Instance;
                GameRun.Hire(1);   // character 7
                // Gold is read after hiring, so the expected rise of 1500 comes only from the
                // script.
                int gold = GameRun.Gold;
                GuildStatusManager.Instance.ChangeSceneAdventure("zz_adv_cmds", "@top");
                Assert.True(run.WaitFor(() => run.Find(GameRun.MessagePath) != null && run.Message() == "Commands done.", 10f));

                var party = PartySettingManager.Instance.s_battleParty;
                Assert.Contains(party, p => p.partyCharaId == 7);
                Assert.Equal(gold + 1500, GameRun.Gold);
                // The script adds 5000 ore, yet the stored value is 999, so the ore total tops out
                // at 999 in this run.
                Assert.Equal(999, GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue);
                Assert.Contains(ItemListManager.Instance.s_holdItem.Values, i => i.holdItemId == 1);
                // The status command with target "ATK" and amount 10 is recorded in the dungeon's
                // added-status list with a change value of 10.
                Assert.Contains(DungeonManager.Instance.d_addStatusValue, a => a.statusTarget == "ATK" && a.statusChangeValue == 10);
                // The HP command with -20 shows up as a positive damage value, not as a negative
                // HP change.
                Assert.Contains(chara.s_damageStatus.Values, d => d.damageHpValue > 0);
                // The script's "dg_b02" is expected to land in the dungeon setup as floor id 2.
                Assert.Contains(DungeonManager.Instance.s_setDungeon, d => d.dungeonFloorId == 2);
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowDate.gildNowWeek);   // \ADDWEEK does nothing
                // Gold is at least 1400 after the +1500 and the month is 1, so the first if runs
                // and stores the week value, which is still 1.
                Assert.Equal("1", GlobalManager.Instance.GetIngameVal("$flg_side301_open"));
                // The "if(" form with no space is parsed like "if", and quest 201 has order 0
                // here, so the flag is set to 1.
                Assert.Equal("1", GlobalManager.Instance.GetIngameVal("$flg_side302_open"));

                // \RESETPARTY puts back the party from before \SETPARTY; \JUMPGUILDEVENT marks the event read.
                Assert.True(run.Do("click " + ClickPath));
                Assert.True(run.WaitFor(() => run.Shown<GuildController>() != null, 10f));
                // The same list object is checked again after the return to the guild, so the
                // restore changes the party list that was read before.
                Assert.DoesNotContain(party, p => p.partyCharaId == 7);
                // Event 1 must both get its read flag set and be added to the reading list.
                Assert.Equal(1, GuildStatusManager.Instance.d_EventList[1].eventReadFlag);
                Assert.Contains(GuildStatusManager.Instance.s_EventReading, e => e.eventListNo == 1);
            }
        }

        [Fact]
        public void ARandomChoiceKeepsEachOptionsPermitWithItsText()
        {
            using (var run = GameRun.ToTitle())
            using (new Script("zz_adv_menu",
                ":@top",
                "\\MENU(1,\"Go on.\",@go,1)",
                "\\MENU(2,\"Not yet.\",@top,0)",
                "\\MENUEND(1)",
                ":@go",
                "\\text",
                "Gone on.",
                "\\endtext",
                "\\GO(@top)"))
            {
                run.Title.ClearGameList();
                // The menu script offers "Go on." with permit 1 and "Not yet." with permit 0, and
                // \GO(@top) brings the menu back after each pass.
                GuildStatusManager.Instance.ChangeSceneAdventure("zz_adv_menu", "@top");
                // Shuffled anew each time: the hidden option stays hidden, the shown one leads on.
                for (int i = 0; i < 8; i++)
                {
                    // Eight rounds give the shuffle several chances to pair a permit with the
                    // wrong text.
                    Assert.True(run.WaitFor(() => run.Shows("Canvas/SelectObject/selection"), 10f));
                    // Only one button may be built: the option with permit 0 must not appear, and
                    // the one that does must carry its own text.
                    var shown = Assert.Single(run.Find("Canvas/SelectObject").GetComponentsInChildren<ButtonController>());
                    Assert.Equal("Go on.", shown.ButtonText.text);
                    Assert.True(run.Click(shown));
                    Assert.True(run.WaitFor(() => run.Find("Canvas/SelectObject") == null && run.Message() == "Gone on.", 5f));
                    // This click ends the "Gone on." page, and \GO(@top) then shows the menu again
                    // for the next round.
                    Assert.True(run.Do("click " + ClickPath));
                }
            }
        }

        [Fact]
        public void TheScriptCheckSkipsAFalseIfBlockWhole()
        {
            // Read by GlobalManager at the start, so the file is there first.
            using (new Script("zz_adv_check",
                ":zz_GOSUB_check",
                "if $flg_quest201_open == 1 {",
                "\\BGM_STOP()",
                "\\SCENE_START()",
                "}",
                "\\JUMPGUILD()"))
            using (var run = GameRun.ToTitle())
            {
                // The label's only commands besides \JUMPGUILD sit inside the if block, and the
                // check is expected to skip that block whole, nested lines included, and return
                // false.
                Assert.False(new ScriptCheckParser().CheckScriptParser("zz_GOSUB_check"));
            }
        }

        [Fact]
        public void JumpGuildWithTimeStartsTheWeeksStoryEvent()
        {
            using (var run = GameRun.ToTitle())
            using (new Script("zz_adv_week",
                ":@top",
                "\\text",
                "The month ends.",
                "\\endtext",
                "\\JUMPGUILD(1)"))
            {
                run.Title.ClearGameList();
                // Starting from week 4, \JUMPGUILD(1) must roll over into month 2 week 1 rather
                // than reach a week 5.
                GuildStatusManager.Instance.s_guildNowDate.gildNowWeek = 4;
                GuildStatusManager.Instance.ChangeSceneAdventure("zz_adv_week", "@top");
                Assert.True(run.WaitFor(() => run.Find(GameRun.MessagePath) != null && run.Message() == "The month ends.", 10f));

                // Month 2 week 1 has the calendar label ev_month02_week1 (week.snr): its script starts.
                Assert.True(run.Do("click " + ClickPath));
                Assert.True(run.WaitFor(() => run.Find(GameRun.MessagePath) != null && run.Message().StartsWith("Spring is here."), 10f));
                Assert.Equal(2, GuildStatusManager.Instance.s_guildNowDate.gildNowMonth);
                // The file name is held without the "scripts/" folder that the global label table
                // gives for the same file.
                Assert.Equal("week.snr", GameManager.Instance.AdvSystemCore.ScriptParser.nowReadFileName);

                // The calendar story goes back to the guild in the week it was played for.
                Assert.True(run.Do("click " + ClickPath));
                Assert.True(run.WaitFor(() => run.Shown<GuildController>() != null, 10f));
                Assert.Equal(2, GuildStatusManager.Instance.s_guildNowDate.gildNowMonth);
                // Going back to the guild keeps month 2 week 1, so the calendar is not advanced a
                // second time.
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowDate.gildNowWeek);
            }
        }

        [Fact]
        public void InterpreterRunsVariablesConditionsSubroutinesAndMacros()
        {
            using (var run = GameRun.ToTitle())
            {
                run.Title.ClearGameList();
                using (new Script("zz_adv_test",
                    "// interpreter test",
                    ":@top",
                    "LOCAL $i",
                    "LOCAL $arr[2]",
                    "$i = 2",
                    "$i + 3",
                    "$arr[1] = $i * 2",
                    "$VAR_01_第１章 = 7",
                    "if $i == 5 && $arr[1] >= 10 {",
                    "    $flg_quest201_open = 1",
                    "    if $i != 5 {",
                    "        $flg_quest202_open = 9",
                    "    }",
                    "    else if $i > 4 {",
                    "        $flg_quest202_open = 2",
                    "    }",
                    "    else {",
                    "        $flg_quest202_open = 3",
                    "    }",
                    "}",
                    "else {",
                    "    $flg_quest201_open = 5",
                    "}",
                    "\\GOSUB(@sub)",
                    "\\ADDWORK()",
                    "\\GO(@end)",
                    "$flg_side302_open = 99",
                    ":@sub",
                    "$flg_gildevent01 = $flg_gildevent01 + 1",
                    "\\RETURN",
                    "\\MACRO(ADDWORK)",
                    "$flg_gildevent02 + 10",
                    "\\MACROEND",
                    ":@end",
                    "$flg_shop_open = $i"))
                {
                    var parser = GameManager.Instance.AdvSystemCore.ScriptParser;
                    // The file is loaded with the ".snr" extension, while Script was given the
                    // bare name.
                    parser.Load("zz_adv_test.snr", "@top");
                    // The script has no text page, so a single Progress call runs it through to
                    // the end.
                    parser.Progress();

                    var global = GlobalManager.Instance;
                    Assert.True(parser.IsEnd);
                    // "$i + 3" has no assignment, yet it adds in place: 2 + 3 = 5. Values are
                    // stored as strings.
                    Assert.Equal("5", global.GetAllLocalVariable()["$i"]);
                    // $arr[1] = 5 * 2 = 10, which makes both parts of the outer if true: 5 == 5
                    // and 10 >= 10.
                    Assert.Equal("10", global.GetAllLocalVariable()["$arr[1]"]);
                    Assert.Equal("7", global.GetIngameVal("$VAR_01_第１章"));
                    Assert.Equal("1", global.GetIngameVal("$flg_quest201_open"));
                    // The inner "$i != 5" is false, and "else if $i > 4" is true for 5, so the
                    // value is 2, not 9 or 3.
                    Assert.Equal("2", global.GetIngameVal("$flg_quest202_open"));
                    // The subroutine adds 1 to a flag that starts at 0, and \RETURN then comes
                    // back to the macro call.
                    Assert.Equal("1", global.GetIngameVal("$flg_gildevent01"));
                    // The ADDWORK macro adds 10 in place to a flag that starts at 0, so the result
                    // is 10.
                    Assert.Equal("10", global.GetIngameVal("$flg_gildevent02"));
                    // \GO(@end) jumps over the assignment of 99, so the flag keeps its start
                    // value.
                    Assert.Equal("0", global.GetIngameVal("$flg_side302_open"));
                    Assert.Equal("5", global.GetIngameVal("$flg_shop_open"));

                    // A new game puts the declared start values back.
                    global.ClearAllVariable();
                    Assert.Equal("0", global.GetIngameVal("$flg_quest201_open"));
                    Assert.Empty(global.GetAllLocalVariable());
                }
            }
        }

        [Fact]
        public void GlobalLabelsAndDeclarationsComeFromEveryScript()
        {
            using (var run = GameRun.ToTitle())
            {
                var global = GlobalManager.Instance;
                // Labels without "@" are global and map to the script path, including its
                // "scripts/" folder.
                Assert.Equal("scripts/start.snr", global.GetAllGlobalLabel()["start"]);
                Assert.Equal("scripts/week.snr", global.GetAllGlobalLabel()["ev_month02_week1"]);
                // Labels that start with "@" are collected into the local label table, which also
                // maps them to their file.
                Assert.Equal("scripts/start.snr", global.GetAllLocalLabel()["@accept"]);
                Assert.Contains("scripts/start.snr", global.GetAllScriptFile());
                Assert.Equal("0", global.GetAllPermans()["$perm_clear_count"]);
                // The in-game table is keyed here without the leading "$" that GetIngameVal is
                // given elsewhere.
                Assert.True(global.GetAllIngames().ContainsKey("flg_advskill_15"));
            }
        }
    }
}
