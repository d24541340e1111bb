using System.IO;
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
    /// <summary>Issue 6: the script interpreter, the ADV screen and the prologue into the guild.</summary>
    public class AdvTests
    {
        private const string TextPath = "Canvas/AdventureSceneController/MessageWindowObject/UIObject/MessageText";
        private const string NamePath = "Canvas/AdventureSceneController/MessageWindowObject/UIObject/NamePlate";
        private const string ClickPath = "Canvas/AdventureSceneController/ClickArea";

        private static string Shown(GameRun run)
        {
            return run.Find(TextPath).GetComponent<TextMeshProUGUI>().text;
        }

        /// <summary>Clicks the ADV screen and runs frames until the next page (or the guild) is up.</summary>
        private static void Next(GameRun run)
        {
            string before = Shown(run);
            Assert.True(run.Do("click " + ClickPath));
            run.WaitFor(() => run.Find(TextPath) == null || Shown(run) != before || run.Find("Canvas/SelectObject") != null, 5f);
        }

        [Fact]
        public void NewGamePlaysThePrologueClickByClickThroughTheChoiceIntoTheGuild()
        {
            using (var run = GameRun.ToTitle())
            {
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/NewGame"));
                Assert.True(run.WaitFor(() => run.Find(TextPath) != null && Shown(run).Length > 0, 10f));
                int gold = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;

                Assert.StartsWith("A guild hall at the edge of the old cave.", Shown(run));
                run.Frames(3);
                Assert.StartsWith("A guild hall", Shown(run));

                Next(run);
                Assert.Equal("So you are the one the council sent. From today this guild is yours.", Shown(run));
                Assert.Equal("Master", run.Find(NamePath).GetComponent<TextMeshProUGUI>().text);
                Next(run);
                Assert.StartsWith("Before anything else", Shown(run));
                Next(run);

                // The choice: two buttons, the first one asks about the guild.
                var menu = run.Find("Canvas/SelectObject");
                Assert.NotNull(menu);
                var choices = menu.GetComponentsInChildren<ButtonController>();
                Assert.Equal(2, choices.Length);
                Assert.Equal("Tell me about the guild.", choices[0].ButtonText.text);
                Assert.Equal("I know enough. Let us begin.", choices[1].ButtonText.text);
                Assert.True(run.Click(choices[0]));
                run.WaitFor(() => Shown(run).StartsWith("Adventurers"), 5f);
                Assert.StartsWith("Adventurers come to us for work.", Shown(run));
                Assert.Equal("1", GlobalManager.Instance.GetIngameVal("$flg_prologue_asked"));

                Next(run);
                Assert.StartsWith("Quests bring money", Shown(run));
                Next(run);
                Assert.StartsWith("Here is what is left in the coffers", Shown(run));

                // \ADDRESOURCE, \SETITEM, a wait, then the branch taken for the question.
                Next(run);
                Assert.Equal("You ask before you act. That will keep your adventurers alive.", Shown(run));
                Assert.Equal(gold + 500, GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue);

                Next(run);
                Assert.Equal("The hall is yours. Good luck, master.", Shown(run));

                // \JUMPGUILD: the guild hub replaces the ADV screen.
                Assert.True(run.Do("click " + ClickPath));
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<GuildController>() != null, 10f));
                Assert.True(GameManager.Instance.AdvSystemCore.ScriptParser.IsEnd);
                Assert.Equal("0", GlobalManager.Instance.GetIngameVal("$VAR_00_プロローグ"));
            }
        }

        [Fact]
        public void InterpreterRunsVariablesConditionsSubroutinesMacrosAndGameCommands()
        {
            using (var run = GameRun.ToTitle())
            {
                run.Title.ClearGameList();
                string file = Path.Combine(Application.streamingAssetsPath, "scripts", "zz_adv_test.snr");
                File.WriteAllText(file, string.Join("\n", new[]
                {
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
                    "\\ADDRESOURCE(\"R_石材\",4)",
                    "if GetMoneyValue() >= 0 {",
                    "    $flg_side301_open = 1",
                    "}",
                    "\\GO(@end)",
                    "$flg_side302_open = 99",
                    ":@sub",
                    "$flg_gildevent01 = $flg_gildevent01 + 1",
                    "\\RETURN",
                    "\\MACRO(ADDWORK)",
                    "$flg_gildevent02 + 10",
                    "\\MACROEND",
                    ":@end",
                    "$flg_shop_open = $i",
                }));
                try
                {
                    int stone = GuildStatusManager.Instance.s_guildResourceItem["R_石材"].resouceValue;
                    var parser = GameManager.Instance.AdvSystemCore.ScriptParser;
                    parser.Load("zz_adv_test.snr", "@top");
                    parser.Progress();

                    var global = GlobalManager.Instance;
                    Assert.True(parser.IsEnd);
                    Assert.Equal("5", global.GetAllLocalVariable()["$i"]);
                    Assert.Equal("10", global.GetAllLocalVariable()["$arr[1]"]);
                    Assert.Equal("7", global.GetIngameVal("$VAR_01_第１章"));
                    Assert.Equal("1", global.GetIngameVal("$flg_quest201_open"));
                    Assert.Equal("2", global.GetIngameVal("$flg_quest202_open"));
                    Assert.Equal("1", global.GetIngameVal("$flg_gildevent01"));
                    Assert.Equal("10", global.GetIngameVal("$flg_gildevent02"));
                    Assert.Equal("1", global.GetIngameVal("$flg_side301_open"));
                    Assert.Equal("0", global.GetIngameVal("$flg_side302_open"));
                    Assert.Equal("5", global.GetIngameVal("$flg_shop_open"));
                    Assert.Equal(stone + 4, GuildStatusManager.Instance.s_guildResourceItem["R_石材"].resouceValue);

                    // A new game puts the declared start values back.
                    global.ClearAllVariable();
                    Assert.Equal("0", global.GetIngameVal("$flg_quest201_open"));
                    Assert.Empty(global.GetAllLocalVariable());
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void GlobalLabelsAndDeclarationsComeFromEveryScript()
        {
            using (var run = GameRun.ToTitle())
            {
                var global = GlobalManager.Instance;
                Assert.Equal("scripts/start.snr", global.GetAllGlobalLabel()["start"]);
                Assert.Equal("scripts/week.snr", global.GetAllGlobalLabel()["ev_month02_week1"]);
                Assert.Equal("scripts/start.snr", global.GetAllLocalLabel()["@accept"]);
                Assert.Contains("scripts/start.snr", global.GetAllScriptFile());
                Assert.Equal("0", global.GetAllPermans()["$perm_clear_count"]);
                Assert.True(global.GetAllIngames().ContainsKey("flg_advskill_15"));
                // The calendar walk of the guild finds the week event's \SCENE_START.
                Assert.True(new ScriptCheckParser().CheckScriptParser("ev_month02_week1"));
            }
        }
    }
}
