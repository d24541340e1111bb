/*
 * Runs the game in process through the GameRun harness to check the title's three galleries: CG,
 * event replay and music. Each test starts a fresh run. It either plays the prologue or records
 * reading ids straight on the command manager's gallery readings. It then opens a gallery with a
 * title button and reads thumbnail texts, sprites, toggles and audio sources by host path. Before
 * opening another gallery, a test clicks Back and waits for the shared gallery controller to go
 * and the fade to end.
 */
using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using GuildMaster;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The galleries (CG, event replay, music room) opened from the title.</summary>
    public class GalleryTests
    {
        /// <summary>
        /// The paths are built by concatenation, so each ends in a slash and a child name is
        /// appended directly; Player, for example, is
        /// "Canvas/CGSceneGalleryController/MusicGalleryController/MusicPlayerPanel/".
        /// </summary>
        private const string Gallery = "Canvas/CGSceneGalleryController/";
        private const string Visual = Gallery + "CGGalleryController/";
        private const string Event = Gallery + "SceneGalleryController/";
        private const string Music = Gallery + "MusicGalleryController/";
        private const string Player = Music + "MusicPlayerPanel/";

        /// <summary>
        /// Resolved through GameManager.Instance on every access, so each test reaches the manager
        /// of its own run after the harness has reset the game's static state.
        /// </summary>
        private static SetCommandManager Commands
        {
            get { return GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager; }
        }

        /// <summary>
        /// Searches children, inactive ones included, so a thumbnail or toggle path yields the
        /// label beneath it; when the path finds nothing, Find returns null and the call throws,
        /// failing the test.
        /// </summary>
        private static string Text(GameRun run, string path)
        {
            return run.Find(path).GetComponentInChildren<TextMeshProUGUI>(true).text;
        }

        /// <summary>Title, New game, the prologue clicked through into the guild, then back to the title.</summary>
        private static GameRun PrologueThenTitle()
        {
            var run = GameRun.ToHub();
            run.Do("click Canvas/GuildSceneController/Canvas/MainMenu/Button/bottom_menu_sub");
            run.Do("click Canvas/GuildSceneController/Canvas/GuildPopupMenu/popup_menu_title");
            // The title must be found, no guild controller shown and the fade over, all within
            // five seconds, before the test goes on at the title.
            Assert.True(run.WaitFor(() => run.Title != null && run.Shown<GuildController>() == null && !SceneManager.Instance.IsFading, 5f));
            return run;
        }

        private static void Open(GameRun run, string tab, string gallery)
        {
            // The tab is the title button's name ("Visual", "Event" or "Music"); the wait ends
            // only once that gallery is active and the fade has finished.
            Assert.True(run.Do("click Canvas/TitleController/ButtonObject/" + tab));
            Assert.True(run.WaitFor(() => run.Shows(gallery) && !SceneManager.Instance.IsFading, 5f));
        }

        private static bool Playing(GameRun run, string clip)
        {
            // True when any audio source on the controller has the named clip and is playing, so a
            // paused source counts as not playing.
            return run.Find("AudioManager/AudioController").GetComponents<AudioSource>()
                .Any(s => s.clip != null && s.clip.name == clip && s.isPlaying);
        }

        [Fact]
        public void ThePrologueUnlocksOneCgOneEventAndItsTrackAndTheCgCanBeViewed()
        {
            using (var run = PrologueThenTitle())
            {
                // The prologue's \CG of an event CG and its \RPSET were recorded.
                Assert.Equal(new[] { "cg_prologue_master" }, Commands.GalleryVisualReading.readingIds);
                // The event reading holds the label set by the prologue's \RPSET, not a CG name.
                Assert.Equal(new[] { "start" }, Commands.GalleryEventReading.readingIds);

                Open(run, "Visual", Visual);
                // An unlocked thumbnail shows its caption and a sprite from thumbs/, while the
                // full view uses cg/.
                Assert.Equal("The new master", Text(run, Visual + "GalleryView1/Thumbnail1"));
                Assert.Equal("thumbs/cg_prologue_master", run.Find(Visual + "GalleryView1/Thumbnail1").GetComponent<Image>().sprite.name);
                // Locked thumbnails show "???" and have their buttons made non-interactable.
                foreach (var locked in new[] { "Thumbnail2", "Thumbnail3" })
                {
                    Assert.Equal("???", Text(run, Visual + "GalleryView1/" + locked));
                    Assert.False(run.Find(Visual + "GalleryView1/" + locked).GetComponent<Button>().interactable);
                }
                // After the prologue alone, the shared rate panel reads 33.
                Assert.Equal("33", Text(run, Gallery + "CommonSystemPanel/Rate/AchievementRate"));

                // A locked CG does not open; the unlocked one opens full screen and a click closes it.
                run.Do("click " + Visual + "GalleryView1/Thumbnail2");
                Assert.Null(run.Find(Visual + "CGViewController"));
                Assert.True(run.Do("click " + Visual + "GalleryView1/Thumbnail1"));
                Assert.Equal("cg/cg_prologue_master", run.Find(Visual + "CGViewController/CGImage").GetComponent<Image>().sprite.name);
                // StatusManager.cgGalleryState is static and moves between View and Main as the
                // full-screen CG opens and closes.
                Assert.Equal(StatusManager.CGGalleryState.View, StatusManager.cgGalleryState);
                Assert.True(run.Do("click " + Visual + "CGViewController"));
                // One more frame lets the closed view's removal take effect before it is looked
                // up.
                run.Frames(1);
                Assert.Null(run.Find(Visual + "CGViewController"));
                Assert.Equal(StatusManager.CGGalleryState.Main, StatusManager.cgGalleryState);

                // The other tabs, opened from the title: one event, and the prologue's track (\BGM_PLAY) open.
                Assert.True(run.Do("click " + Visual + "SystemCommonUI/SystemButtonGrid/BackButton"));
                // Open only checks that its gallery is shown, so the whole gallery controller must
                // be gone first or the next Open could run against the old screen.
                Assert.True(run.WaitFor(() => run.Find("Canvas/CGSceneGalleryController") == null && !SceneManager.Instance.IsFading, 5f));
                Open(run, "Event", Event);
                // Range(1, 3) yields Thumbnail1 to Thumbnail3 in order; only the first is open.
                Assert.Equal(new[] { "Prologue", "???", "???" },
                    Enumerable.Range(1, 3).Select(i => Text(run, Event + "GalleryView1/Thumbnail" + i)).ToArray());
                Assert.True(run.Do("click " + Event + "SystemCommonUI/SystemButtonGrid/BackButton"));
                Assert.True(run.WaitFor(() => run.Find("Canvas/CGSceneGalleryController") == null && !SceneManager.Instance.IsFading, 5f));
                Open(run, "Music", Music);
                // Track names carry a two-digit number, and a locked track keeps its number with
                // "???" and a toggle that cannot be switched on.
                Assert.Equal("03.Story", Text(run, Music + "MusicView/BgmName3"));
                Assert.Equal("04.???", Text(run, Music + "MusicView/BgmName4"));
                Assert.False(run.Find(Music + "MusicView/BgmName4").GetComponent<Toggle>().interactable);
            }
        }

        [Fact]
        public void AnEventReplaysInReplayModeAndComesBackToTheEventGallery()
        {
            // No prologue is played here; the next line records only the event reading it would
            // have left.
            using (var run = GameRun.ToTitle())
            {
                // What the prologue's \RPSET("start") leaves in the user data.
                Commands.GalleryEventReading.SetReadingId("start");
                // Saved before the replay, so the final check can show that the replay gave no
                // gold.
                int gold = GameRun.Gold;
                Open(run, "Event", Event);
                Assert.Equal("???", Text(run, Event + "GalleryView1/Thumbnail2"));

                Assert.True(run.Do("click " + Event + "GalleryView1/Thumbnail1"));
                const string message = "Canvas/AdventureSceneController/MessageWindowObject/UIObject/MessageText";
                // The replay scene may take up to ten seconds to load and type its first line.
                Assert.True(run.WaitFor(() => run.Find(message) != null && Text(run, message).Length > 0, 10f));
                Assert.StartsWith("A guild hall at the edge of the old cave.", Text(run, message));
                Assert.True(GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode());

                // Click through the scene: its \RPEND goes back to the title, which reopens the gallery.
                for (int i = 0; i < 10 && run.Find("Canvas/AdventureSceneController") != null; i++)
                {
                    // At most ten clicks, one second apart; the loop stops as soon as the story
                    // screen is gone.
                    run.Do("click Canvas/AdventureSceneController/ClickArea");
                    run.Wait(1f);
                }
                Assert.True(run.WaitFor(() => run.Shows(Event) && !SceneManager.Instance.IsFading, 5f));
                Assert.NotNull(run.Title);
                // No choice list is left open after the replay.
                Assert.Null(run.Find("Canvas/SelectObject"));
                Assert.False(GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode());
                // -1 shows that no event panel is still selected once the replay is over.
                Assert.Equal(-1, StatusManager.isSceneEventPanelNumber);
                Assert.Equal("Prologue", Text(run, Event + "GalleryView1/Thumbnail1"));
                // Only the replayable part ran: the prologue's gold was not given again.
                Assert.Equal(gold, GameRun.Gold);
            }
        }

        [Fact]
        public void TheMusicRoomPlaysPausesStepsOverLockedTracksAndShuffles()
        {
            using (var run = GameRun.ToTitle())
            {
                // The title heard its own track; guild and story tracks as the scripts leave them.
                Commands.GalleryMusicReading.SetReadingId("bgm_guild");
                Commands.GalleryMusicReading.SetReadingId("bgm_adv");
                Open(run, "Music", Music);
                // Track 5 has no reading, so it stays locked.
                Assert.Equal("05.???", Text(run, Music + "MusicView/BgmName5"));

                Assert.True(run.Do("click " + Music + "MusicView/BgmName1"));
                Assert.Equal("01.Title", Text(run, Player + "Title"));
                Assert.True(Playing(run, "bgm_title"));

                Assert.True(run.Do("click " + Player + "NextButton"));
                Assert.Equal("02.Guild", Text(run, Player + "Title"));
                Assert.True(Playing(run, "bgm_guild"));
                Assert.True(run.Do("click " + Player + "NextButton"));
                Assert.Equal("03.Story", Text(run, Player + "Title"));
                // Next after the last open track skips the locked ones and wraps to the first.
                Assert.True(run.Do("click " + Player + "NextButton"));
                Assert.Equal("01.Title", Text(run, Player + "Title"));
                // Prev from the first open track wraps back to the last open one, 03, skipping 04
                // and 05.
                Assert.True(run.Do("click " + Player + "PrevButton"));
                Assert.Equal("03.Story", Text(run, Player + "Title"));
                Assert.True(Playing(run, "bgm_adv"));

                // The pause button toggles: a first click stops the source and a second resumes
                // the same clip.
                Assert.True(run.Do("click " + Player + "PauseButton"));
                Assert.False(Playing(run, "bgm_adv"));
                Assert.True(run.Do("click " + Player + "PauseButton"));
                Assert.True(Playing(run, "bgm_adv"));

                var view = run.Find(Music + "MusicView").GetComponent<RadioButtonController>();
                // A snapshot of the list order before shuffling.
                var order = view.ToggleButtonList.Select(t => t.name).ToArray();
                Assert.True(run.Do("click " + Player + "ShuffleButton"));
                Assert.True(run.Find(Player + "ShuffleButton").GetComponent<Toggle>().isOn);
                // Both sides are sorted, so this checks only that shuffling kept the same tracks,
                // not that their order changed.
                Assert.Equal(order.OrderBy(n => n), view.ToggleButtonList.Select(t => t.name).OrderBy(n => n));
                Assert.True(run.Do("click " + Player + "ShuffleButton"));
                // Turning shuffle off restores the exact earlier order.
                Assert.Equal(order, view.ToggleButtonList.Select(t => t.name).ToArray());
            }
        }

        [Fact]
        public void TheTabsSwitchBetweenTheGalleriesInsideTheScreen()
        {
            using (var run = GameRun.ToTitle())
            {
                Open(run, "Visual", Visual);
                // Visual -> Music -> Event: each tab shows its own gallery and hides the one before.
                foreach (var tab in new[] { "Music", "Event" })
                {
                    // The tabs inside the screen switch galleries without going back to the title.
                    Assert.True(run.Do("click " + Gallery + "CommonSystemPanel/GalleryMode/" + tab));
                    // Collects which of the three galleries are active; the assertion needs
                    // exactly one.
                    var shown = new[] { Visual, Event, Music }.Where(g => run.Shows(g)).ToArray();
                    Assert.Equal(new[] { tab == "Music" ? Music : Event }, shown);
                }
                // The CGSystem panel stays shown after switching tabs.
                Assert.True(run.Shows(Gallery + "CommonSystemPanel/CGSystem"));
                // The Back button is clicked in the event gallery, the last tab opened.
                Assert.True(run.Do("click " + Event + "SystemCommonUI/SystemButtonGrid/BackButton"));
                Assert.True(run.WaitFor(() => run.Find("Canvas/CGSceneGalleryController") == null && !SceneManager.Instance.IsFading, 5f));
            }
        }

        [Fact]
        public void ReadingFlagsUnlockOnlyTheRecordedEntriesOfTheirKind()
        {
            using (var run = GameRun.ToTitle())
            {
                var holder = GameManager.Instance.AdvSystemCore.DatabaseHolder;
                // An event label under the visual readings, and an unknown name, unlock nothing.
                Commands.GalleryVisualReading.SetReadingId("ev_alan_01");
                Commands.GalleryVisualReading.SetReadingId("cg_nowhere");
                Commands.GalleryVisualReading.SetReadingId("cg_alan_sword");
                // Applies the recorded reading ids to the gallery data; the event call runs with
                // no event id recorded in this run.
                Commands.GalleryVisualReading.SetReadingFlag();
                Commands.GalleryEventReading.SetReadingFlag();

                // The count arrays are indexed by the Resource enum cast to int.
                var count = holder.GetGalleryCount();
                Assert.Equal(3, count.countAllValue[(int)UiGalleryCount.Resource.Visual]);
                // Of the three names recorded, only cg_alan_sword is a known CG, so one visual
                // entry is counted.
                Assert.Equal(1, count.countReadingValue[(int)UiGalleryCount.Resource.Visual]);
                Assert.Equal(3, count.countAllValue[(int)UiGalleryCount.Resource.Event]);
                Assert.Equal(0, count.countReadingValue[(int)UiGalleryCount.Resource.Event]);
                Assert.Equal(new[] { "cg_alan_sword" },
                    holder.GetGalleryArray(GalleryData.Visual).Where(g => g.galleryReadingFlag).Select(g => g.name).ToArray());
            }
        }
    }
}
