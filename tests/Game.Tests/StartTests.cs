/*
 * Integration tests that run the game from boot to the title screen. They check that the boot
 * screen gives way to the title with its nine buttons in order and the title music playing, and
 * that clicking the boot screen skips ahead. They also check that pointing at and clicking a title
 * button plays sounds on system SE channel 0, and that Exit ends the run. Each test opens its
 * GameRun in a using block, so the run is disposed when the test ends.
 */
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start, the boot screen, the title screen and its Exit.</summary>
    public class StartTests
    {
        /// <summary>
        /// The first test compares this array element by element with the button names under the
        /// title, so the order matters as well as the names.
        /// </summary>
        private static readonly string[] TitleButtons =
        {
            "NewGame", "GameStart", "Load", "Extra", "Config", "Exit", "Visual", "Event", "Music",
        };

        // The sound set up last on system SE channel 0 (the channel the title's buttons use).
        private static AudioSource SysSeChannel0()
        {
            // FindObjectOfType returns null when no SystemSeController is loaded, so this helper
            // only works once the title is up.
            return Object.FindObjectOfType<SystemSeController>().GetComponents<AudioSource>()[0];
        }

        [Fact]
        public void StartShowsBootThenTitleWithNineButtonsAndTitleBgm()
        {
            using (var run = GameRun.Start())
            {
                // Two frames are enough for the boot screen to exist, and the title must not exist
                // yet.
                run.Frames(2);
                Assert.NotNull(run.Find<BootController>());
                Assert.Null(run.Title);

                // WaitFor polls until the condition holds or the 10f limit runs out, and returns
                // false on timeout.
                Assert.True(run.WaitFor(() => run.Title != null, 10f));
                run.Frames(1);
                // One more frame lets the boot screen be removed before its absence is checked.
                Assert.Null(run.Find<BootController>());

                var buttons = run.Title.GetComponentsInChildren<ButtonController>();
                Assert.Equal(TitleButtons, buttons.Select(b => b.name).ToArray());
                string tree = run.Tree();
                foreach (var name in TitleButtons)
                {
                    // The six leading spaces tie each name to one nesting depth in the Tree()
                    // text, not just to any occurrence of the name.
                    Assert.Contains("      " + name, tree);
                }
                Assert.True(StatusManager.isSceneFromTitle);
                Assert.True(AudioManager.Instance.PlayFlag);
                Assert.Equal("bgm_title", AudioManager.Instance.BgmTitle());
            }
        }

        [Fact]
        public void ClickOnBootGoesToTitleAtOnce()
        {
            using (var run = GameRun.Start())
            {
                run.Frames(2);
                var boot = run.Find<BootController>();
                Assert.True(run.Click(boot));
                // The 1.5f limit is far shorter than the 10f the boot screen takes on its own, so
                // the title must come from the click.
                Assert.True(run.WaitFor(() => run.Title != null, 1.5f));
            }
        }

        [Fact]
        public void PointingAtATitleButtonPlaysItsCursorSoundAndExtraDoesNothing()
        {
            using (var run = GameRun.ToTitle())
            {
                var extra = run.Title.transform.Find("ButtonObject/Extra").gameObject;
                // The pointer-enter event is sent straight to the button through ExecuteEvents,
                // with no real mouse movement.
                ExecuteEvents.Execute(extra, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
                Assert.Equal("se_cursor", SysSeChannel0().clip.name);
                Assert.True(SysSeChannel0().isPlaying);

                Assert.True(run.Click(extra));
                run.Wait(2f);
                Assert.Equal("se_click", SysSeChannel0().clip.name);
                Assert.NotNull(run.Title);
                // Exactly one UI controller sits directly under Canvas, which is the title itself,
                // so Extra opened no other screen.
                Assert.Single(Object.FindObjectsOfType<UIBaseObjectController>(), c => c.transform.parent != null && c.transform.parent.name == "Canvas");
                Assert.False(run.Quit);
            }
        }

        [Fact]
        public void ExitOnTheTitleEndsTheRun()
        {
            using (var run = GameRun.ToTitle())
            {
                // Do returns false here because clicking Exit stops the run; Quit records that it
                // stopped.
                Assert.False(run.Do("click Canvas/TitleController/ButtonObject/Exit"));
                Assert.True(run.Quit);
            }
        }
    }
}
