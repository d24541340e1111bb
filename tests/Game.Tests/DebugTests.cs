using System.Linq;
using CaltaDex.UI;
using GuildMaster;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The scene-jump menu (DebugSceneLoad) and the debug screen with the script checker.</summary>
    public class DebugTests
    {
        private const string Menu = "DebugMenu/DebugSceneLoad";

        [Fact]
        public void F2ShowsTheSceneJumpMenuAndItsButtonsOpenTheirScreens()
        {
            using (var run = GameRun.ToTitle())
            {
                // The panel hides itself once its buttons are wired.
                Assert.False(run.Find(Menu).activeSelf);
                run.Do("key F2");
                Assert.True(run.Find(Menu).activeInHierarchy);
                Assert.Equal(15, run.Find(Menu).GetComponentsInChildren<ButtonController>().Length);

                run.Do("click " + Menu + "/ItemList");
                run.Wait(1f);
                var itemList = Object.FindObjectOfType<ItemListController>();
                Assert.True(itemList != null && itemList.gameObject.activeInHierarchy);

                run.Do("click " + Menu + "/Shop");
                run.Wait(1f);
                var shop = Object.FindObjectOfType<ShopController>();
                Assert.True(shop != null && shop.gameObject.activeInHierarchy);
            }
        }

        [Fact]
        public void TheDebugScreenShowsOneErrorOfEachKindFromAScript()
        {
            // The checker reads every scenario file on the first start; this one is there only
            // for the test.
            using (new Script("zz_debugcheck",
                "// One error of each kind, for the script checker.",
                ":@dbg_start",
                "LOCAL $dbg_arr[2]",
                "$dbg_arr[1] = 1",
                "$dbg_arr[2] = 1",
                "\\GO(dbg_nowhere)",
                ":@dbg_start",
                "\\DBG_UNKNOWN(1)",
                "\\endtext",
                "else {",
                "}",
                "\\RETURN"))
            using (var run = GameRun.ToTitle())
            {
                run.Do("key F3");
                run.Wait(0.5f);
                string text = run.Find("Canvas/DebugSceneController/ErrorText").GetComponent<TextMeshProUGUI>().text;
                string[] lines = text.Split('\n').Where(l => l.Contains("zz_debugcheck.snr")).ToArray();

                Assert.StartsWith("エラーリストの表示", text);
                // Variables: index 2 of a two-element array, not index 1.
                Assert.Contains(lines, l => l.StartsWith("配列外にアクセスしました($dbg_arr[2] ") && l.EndsWith("行数:5"));
                Assert.DoesNotContain(lines, l => l.Contains("$dbg_arr[1]"));
                // Labels: an unknown jump target, a local label twice.
                Assert.Contains(lines, l => l.StartsWith("\\GO 指定されたラベルがありません( dbg_nowhere )6行"));
                Assert.Contains(lines, l => l.StartsWith("ローカルラベルが重複しています( @dbg_start )7行"));
                // Names: a command that is neither built in nor a macro.
                Assert.Contains(lines, l => l.StartsWith("命令文error\u3000：命令の登録がありません\\DBG_UNKNOWN(1) 8行"));
                // Dialogue and control: \endtext with no \text, else with no if.
                Assert.Contains(lines, l => l.StartsWith("命令文error\u3000：\\textがありません9行"));
                Assert.Contains(lines, l => l.StartsWith("else構文エラー: 対応するifがありません\u300010行"));
                Assert.Equal(6, lines.Length);

                run.Do("click Canvas/DebugSceneController/BackButton");
                Assert.Null(run.Find("Canvas/DebugSceneController"));
            }
        }

        [Fact]
        public void TheScriptCheckGoesOnPastLinesItCannotSplit()
        {
            using (new Script("zz_debugcheck2",
                ":@dbg2_start",
                "LOCAL $dbg2_arr[2]",
                "$dbg2_x = $dbg2_arr[1]",
                "EXTERN INGAME $dbg2_in =",
                "EXTERN PERMAN $dbg2_pm =",
                "\\GOSUB",
                "\\GO(dbg2_nowhere)"))
            using (var run = GameRun.ToTitle())
            {
                // Each line above stopped the check of the file; the last one is still reported.
                Assert.Contains(run.Find<ScriptErrorManager>().returnErrorList().Keys,
                    l => l.StartsWith("\\GO 指定されたラベルがありません( dbg2_nowhere )7行"));
            }
        }
    }
}
