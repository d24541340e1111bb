/*
 * Integration tests for the system screens, driven from the title, the story (ADV), the guild hub
 * and the dungeon. Each step is a click or key press given to GameRun.Do as a hierarchy path. The
 * tests then check the scene tree, the StatusManager flags, the music AudioSource and the saved
 * user data file. NextPage and OpenMenu wrap common steps together with a wait, so the asserts
 * that follow see a settled screen. The config test opens two runs on the same Home, so the second
 * run shows what the first one saved.
 */
using System.IO;
using System.Linq;
using CaltaDex;
using CaltaDex.System;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The ADV pop-up menu, the guild menu, config, backlog, help, title and end.</summary>
    public class SystemTests
    {
        /// <summary>
        /// Paths are slash-separated object names from the scene root. Strip and Menu build on
        /// these constants, so renaming an object in the scene means changing them here.
        /// </summary>
        private const string Adv = "Canvas/AdventureSceneController";
        private const string Strip = Adv + "/MessageWindowObject/MessageWindowButton";
        private const string Menu = "Canvas/PopupMenuController/UI";
        private const string Config = "Canvas/ConfigController";

        private static void NextPage(GameRun run)
        {
            // The text is recorded first so the wait can tell that a new page has arrived. The
            // wait fails if the message stays the same for the 5f limit.
            string before = run.Message();
            Assert.True(run.Do("click " + Adv + "/ClickArea"));
            Assert.True(run.WaitFor(() => run.Message() != before, 5f));
        }

        private static void OpenMenu(GameRun run)
        {
            // Mouse1 is the right mouse button in Unity's KeyCode, and it opens the pop-up menu.
            Assert.True(run.Do("key Mouse1"));
            // Both conditions are required: the Save button exists and the menu root is active in
            // the hierarchy.
            Assert.True(run.WaitFor(() => run.Find(Menu + "/Save") != null && run.Find(Menu).activeInHierarchy, 2f));
        }

        private static float TitleBgmVolume()
        {
            // The first AudioSource on the AudioController carries the title music, and the volume
            // checks read it.
            return AudioManager.Instance.GetComponentInChildren<AudioController>().GetComponents<AudioSource>()[0].volume;
        }

        private static string UserDataFile(GameRun run)
        {
            // The two parts are joined by plain concatenation, with no separator added between
            // them.
            return SaveUtility.SaveDataPath + SaveUtility.UserSaveDataFileName;
        }

        [Fact]
        public void ConfigChangesAreKeptInTheUserDataAndPutToWorkAgainAfterARestart()
        {
            string home;
            float before;
            using (var run = GameRun.ToTitle())
            {
                // Home is kept so the second run starts on the same user data.
                home = run.Home;
                before = TitleBgmVolume();
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Config"));
                run.Wait(1);
                // The asserts below expect BgmValue 80 and a volume of 0.8 times the starting one
                // after two presses. That fits a start of 100 going down 10 per press.
                Assert.True(run.Do("click " + Config + "/SoundObject/BgmVolume/DownButton"));
                Assert.True(run.Do("click " + Config + "/SoundObject/BgmVolume/DownButton"));
                // DialogSwitch turns isShowDialog off; the file check below expects false.
                Assert.True(run.Do("click " + Config + "/SystemObject/DialogSwitch"));

                // The music playing takes the new volume at once, and the file has the values.
                Assert.Equal(before * 0.8f, TitleBgmVolume(), 3);
                // The file is read right after the clicks with no wait, so each config change must
                // already be written to disk.
                string file = File.ReadAllText(UserDataFile(run));
                // These match exact JSON text, including the space after the colon, so a change in
                // the writer's formatting fails the test.
                Assert.Contains("\"BgmValue\": 80", file);
                Assert.Contains("\"isShowDialog\": false", file);

                Assert.True(run.Do("click " + Config + "/SystemCommonUI/SystemButtonGrid/BackButton"));
                // The wait lets the config screen finish closing before its absence is checked.
                run.Wait(2);
                Assert.Null(run.Find(Config));
            }

            // A new run reads them back: the title music starts at the lower volume.
            using (var run = GameRun.ToTitle(home))
            {
                // The static UserSaveData now holds what the new run loaded from the same Home.
                Assert.Equal(80, UserSaveData.UserConfig.Sound.BgmValue);
                Assert.False(UserSaveData.UserConfig.System.isShowDialog);
                Assert.Equal(before * 0.8f, TitleBgmVolume(), 3);
            }
        }

        [Fact]
        public void TheMasterSwitchMutesTheMusicAndTheAmbientSwitchIsKept()
        {
            using (var run = GameRun.ToTitle())
            {
                // The reference is kept, so every later check reads the same AudioSource while the
                // switches toggle.
                var bgm = AudioManager.Instance.GetComponentInChildren<AudioController>().GetComponents<AudioSource>()[0];
                Assert.False(bgm.mute);
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Config"));
                run.Wait(1);
                // The master switch mutes the source; it does not change the volume.
                Assert.True(run.Do("click " + Config + "/SoundObject/MasterSwitch"));
                Assert.True(bgm.mute);
                Assert.True(run.Do("click " + Config + "/SoundObject/AmbientSwitch"));
                Assert.False(UserSaveData.UserConfig.Sound.isAmbient);
                // The ambient flag reaches the file at once, like the other config changes.
                Assert.Contains("\"isAmbient\": false", File.ReadAllText(UserDataFile(run)));
                // A second click on the master switch turns muting off again.
                Assert.True(run.Do("click " + Config + "/SoundObject/MasterSwitch"));
                Assert.False(bgm.mute);
            }
        }

        [Fact]
        public void TheBacklogShowsTheLinesReadSoFar()
        {
            using (var run = GameRun.ToStory())
            {
                // Three pages are captured in reading order to compare with the backlog.
                string first = run.Message();
                NextPage(run);
                string second = run.Message();
                NextPage(run);
                string third = run.Message();

                Assert.True(run.Do("click " + Strip + "/LogButton"));
                run.Wait(1);
                // Panels come back in child order, oldest line first, so they line up with first,
                // second and third.
                var panels = run.Find("Canvas/BacklogController/LogPanelView/Content").GetComponentsInChildren<LogPanelController>();
                Assert.Equal(new[] { first, second, third },
                    panels.Select(p => p.transform.Find("MessageText").GetComponent<TextMeshProUGUI>().text).ToArray());
                // The second line is spoken by "Master", shown in the panel's NameText.
                Assert.Equal("Master", panels[1].transform.Find("NameText").GetComponent<TextMeshProUGUI>().text);

                // While it is up the story waits; Back closes it and the story goes on (to its choice).
                Assert.True(StatusManager.isShowBacklog);
                Assert.True(run.Do("click Canvas/BacklogController/LogPanelView/BackButton"));
                run.Wait(1);
                Assert.Null(run.Find("Canvas/BacklogController"));
                Assert.False(StatusManager.isShowBacklog);
                // Once the backlog is closed, one click moves the story on to its choice, where
                // SelectObject appears.
                Assert.True(run.Do("click " + Adv + "/ClickArea"));
                Assert.True(run.WaitFor(() => run.Find("Canvas/SelectObject") != null, 5f));
            }
        }

        [Fact]
        public void HelpPagesPageThroughAndBackReturnsToTheMenu()
        {
            using (var run = GameRun.ToStory())
            {
                OpenMenu(run);
                Assert.True(run.Do("click " + Menu + "/Help"));
                run.Wait(1);
                const string info = "Canvas/HelpSceneController/InfoImageObject";
                // Only the first page is shown when help opens.
                Assert.Equal(new[] { "InfoImage1" }, ShownPages(run, info));

                Assert.True(run.Do("click Canvas/HelpSceneController/ButtonObject/SelectHelpButton/Menu2"));
                Assert.Equal(new[] { "InfoImage2" }, ShownPages(run, info));
                // The shown page's Image must carry the matching sprite as well as being active.
                Assert.Equal("help/help_info_image2", run.Find(info + "/InfoImage2").GetComponent<UnityEngine.UI.Image>().sprite.name);
                Assert.True(run.Do("click Canvas/HelpSceneController/ButtonObject/SelectHelpButton/Menu3"));
                Assert.Equal(new[] { "InfoImage3" }, ShownPages(run, info));

                Assert.True(run.Do("click Canvas/HelpSceneController/ButtonObject/BackButton"));
                run.Wait(2);
                Assert.Null(run.Find("Canvas/HelpSceneController"));
                // Closing help leaves the pop-up menu active instead of going back to the story.
                Assert.True(run.Find(Menu).activeInHierarchy);

                // The menu's Back: the story takes clicks again.
                Assert.True(run.Do("click " + Menu + "/Back"));
                // Two frames let the menu be removed before the next click reaches the story.
                run.Frames(2);
                Assert.Null(run.Find("Canvas/PopupMenuController"));
                NextPage(run);
            }
        }

        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, so this lists only the pages
        /// currently shown.
        /// </summary>
        private static string[] ShownPages(GameRun run, string path)
        {
            return run.Find(path).GetComponentsInChildren<ImageController>().Select(i => i.name).ToArray();
        }

        [Fact]
        public void TitleFromTheMenuDropsTheStory()
        {
            using (var run = GameRun.ToStory())
            {
                // Reading one more page first gives the backlog more than one entry, so its being
                // empty after the title means it was cleared.
                NextPage(run);
                OpenMenu(run);
                Assert.True(run.Do("click " + Menu + "/Title"));
                Assert.True(run.WaitFor(() => run.Title != null, 5f));
                // Five frames let the story objects be torn down before their absence is checked.
                run.Frames(5);

                Assert.Null(run.Find(Adv));
                Assert.Null(run.Find("Canvas/PopupMenuController"));
                Assert.Null(Object.FindObjectOfType<GraphicController>());
                Assert.Empty(GameManager.Instance.AdvSystemCore.ScriptParser.BackLogList);
                Assert.False(StatusManager.isShowPopupmenu);

                // A new game starts from its first line with a fresh backlog.
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/NewGame"));
                // The message object can exist before its text is filled in, so the wait requires
                // non-empty text too.
                Assert.True(run.WaitFor(() => run.Find(GameRun.MessagePath) != null && run.Message().Length > 0, 10f));
                Assert.StartsWith("A guild hall", run.Message());
                // One backlog entry means the new game holds only its first line, with nothing
                // left over from the earlier story.
                Assert.Single(GameManager.Instance.AdvSystemCore.ScriptParser.BackLogList);
            }
        }

        [Fact]
        public void EndFromTheMenuEndsTheGame()
        {
            using (var run = GameRun.ToStory())
            {
                OpenMenu(run);
                // Do returns false because End stops the run.
                Assert.False(run.Do("click " + Menu + "/End"));
                Assert.True(run.Quit);
            }
        }

        [Fact]
        public void WhileTheMenuIsUpTheStoryIgnoresClicksAndARightClickClosesIt()
        {
            using (var run = GameRun.ToStory())
            {
                string page = run.Message();
                OpenMenu(run);
                // The click is delivered (Do returns true), but after ten frames the page has not
                // changed.
                Assert.True(run.Do("click " + Adv + "/ClickArea"));
                run.Frames(10);
                Assert.Equal(page, run.Message());

                // A second right click closes the menu instead of opening another.
                Assert.True(run.Do("key Mouse1"));
                run.Frames(2);
                Assert.Null(run.Find("Canvas/PopupMenuController"));
                Assert.False(StatusManager.isShowPopupmenu);
                NextPage(run);
            }
        }

        [Fact]
        public void TheGuildMenuOpensHelpAndConfigAndGoesToTheTitle()
        {
            using (var run = GameRun.ToHub())
            {
                const string guild = "Canvas/GuildSceneController/Canvas";
                Assert.True(run.Do("click " + guild + "/MainMenu/Button/bottom_menu_config"));
                run.Wait(1);
                Assert.NotNull(run.Find(Config));
                Assert.True(run.Do("click " + Config + "/SystemCommonUI/SystemButtonGrid/BackButton"));
                run.Wait(2);
                Assert.Null(run.Find(Config));

                Assert.True(run.Do("click " + guild + "/MainMenu/Button/bottom_menu_sub"));
                // The sub button opens the guild pop-up and sets the shared isShowPopupmenu flag.
                Assert.True(StatusManager.isShowPopupmenu);
                Assert.True(run.Do("click " + guild + "/GuildPopupMenu/popup_menu_help"));
                run.Wait(1);
                // Choosing help clears the flag and hides the guild pop-up, but the pop-up object
                // is kept.
                Assert.False(StatusManager.isShowPopupmenu);
                Assert.False(run.Find(guild + "/GuildPopupMenu").activeSelf);
                Assert.NotNull(run.Find("Canvas/HelpSceneController"));
                Assert.True(run.Do("click Canvas/HelpSceneController/ButtonObject/BackButton"));
                run.Wait(2);

                Assert.True(run.Do("click " + guild + "/MainMenu/Button/bottom_menu_sub"));
                Assert.True(run.Do("click " + guild + "/GuildPopupMenu/popup_menu_title"));
                Assert.True(run.WaitFor(() => run.Title != null, 5f));
                // Going to the title removes the guild screen.
                Assert.Null(Object.FindObjectOfType<GuildMaster.GuildController>());
            }
        }

        [Fact]
        public void InTheDungeonConfigAndTheMenuHoldThePartyAndTitleLeavesTheDungeon()
        {
            // A hired party on floor 1 of the first dungeon.
            using (var run = GameRun.ToDungeon())
            {
                const string map = "MapResearchController/Canvas";
                // The party is found once and its isStop flag read again at each step.
                var party = Object.FindObjectOfType<GuildMaster.DungeonMapCharaController>();
                Assert.True(run.Do("click " + map + "/Button/bottom_menu_config"));
                run.Wait(1);
                Assert.NotNull(run.Find(Config));
                // The party is stopped while config is open.
                Assert.True(party.isStop);
                Assert.True(run.Do("click " + Config + "/SystemCommonUI/SystemButtonGrid/BackButton"));
                run.Wait(2);
                // The extra frames after the wait let isStop clear before it is checked.
                run.Frames(3);
                Assert.False(party.isStop);

                Assert.True(run.Do("click " + map + "/Button/bottom_menu_sub"));
                run.Frames(2);
                Assert.True(party.isStop);
                Assert.True(run.Do("click " + map + "/GuildPopupMenu/popup_menu_help"));
                run.Wait(1);
                Assert.True(run.Do("click Canvas/HelpSceneController/ButtonObject/BackButton"));
                run.Wait(2);
                run.Frames(3);
                Assert.False(party.isStop);

                Assert.True(run.Do("click " + map + "/Button/bottom_menu_sub"));
                Assert.True(run.Do("click " + map + "/GuildPopupMenu/popup_menu_title"));
                Assert.True(run.WaitFor(() => run.Title != null, 10f));
                // The title comes back inside the same TestMain scene rather than through a scene
                // load.
                Assert.Equal("TestMain", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.Null(Object.FindObjectOfType<GuildMaster.MapResearchController>());
            }
        }
    }
}
