/*
 * Drives the whole game through the save system and checks the result in the UI and in the files
 * under SaveUtility.SaveDataPath. Each test starts a GameRun at the story, the guild hub, a
 * dungeon or the title, then clicks scene paths with run.Do and polls with run.WaitFor until fades
 * end. The private helpers build slot paths and bundle the click sequences that repeat: Menu or
 * GuildMenu opens a screen, WaitScreen waits for its tab, and ClickAndConfirm answers the dialog.
 * Tests that cross a restart keep run.Home from the first run and pass it to GameRun.ToTitle.
 * GameRun.Gold is set before a save and changed afterwards, so its value after a load shows which
 * state came back.
 */
using System.IO;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using GuildMaster;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Save, load, quick save and load, continue, slot delete, swap and lock.</summary>
    public class SaveTests
    {
        /// <summary>
        /// The story's click area; clicking it moves the message on, which tests use to reach a
        /// second line that differs from the first.
        /// </summary>
        private const string ClickPath = "Canvas/AdventureSceneController/ClickArea";
        /// <summary>
        /// Opens the story's popup menu; Menu clicks this before choosing an entry.
        /// </summary>
        private const string MenuPath = "Canvas/AdventureSceneController/MessageWindowObject/MessageWindowButton/MenuButton";
        /// <summary>
        /// Ends with a slash so a tab or "CommonSystem/..." can be appended directly, and
        /// run.Shows(Screen) alone tells whether the save or load screen is open at all.
        /// </summary>
        private const string Screen = "Canvas/SaveLoadController/";
        /// <summary>
        /// Tests also assert that this button is absent, to show that a click on a locked slot
        /// raised no dialog.
        /// </summary>
        private const string Yes = "Canvas/DialogObject/YesButton";

        /// <summary>A slot of the open save or load screen: tab "SaveController"/"LoadController", page "Page1".. or "QuickPage".</summary>
        private static string Slot(string tab, string page, string name)
        {
            // Example: Slot("SaveController", "Page1", "NormalSave1") gives
            // "Canvas/SaveLoadController/SaveController/Page1/NormalSave1". Callers append
            // "/BackGround" to click the slot or "/ForePanel/..." to reach its parts.
            return Screen + tab + "/" + page + "/" + name;
        }

        /// <summary>Clicks and answers the confirmation dialog with yes.</summary>
        private static void ClickAndConfirm(GameRun run, string path)
        {
            // The click must succeed and the dialog must appear within the time given. Otherwise
            // the test fails here rather than clicking a Yes that is not there.
            Assert.True(run.Do("click " + path));
            Assert.True(run.WaitFor(() => run.Shows(Yes), 2f));
            Assert.True(run.Do("click " + Yes));
            // A few frames pass so the save, load or delete can act before the caller checks files
            // or slot text.
            run.Frames(3);
        }

        /// <summary>The story's menu, then one of its entries (Save, Load, QSave, QLoad ...).</summary>
        private static void Menu(GameRun run, string entry)
        {
            Assert.True(run.Do("click " + MenuPath));
            // The entry is clicked only once it shows and no fade is running, so the click reaches
            // a ready menu.
            Assert.True(run.WaitFor(() => run.Shows("Canvas/PopupMenuController/UI/" + entry) && !SceneManager.Instance.IsFading, 3f));
            Assert.True(run.Do("click Canvas/PopupMenuController/UI/" + entry));
        }

        /// <summary>
        /// Waits for the tab appended to Screen to show and for any fade to end, so the slot clicks
        /// that follow land on a settled screen.
        /// </summary>
        private static void WaitScreen(GameRun run, string tab)
        {
            Assert.True(run.WaitFor(() => run.Shows(Screen + tab) && !SceneManager.Instance.IsFading, 5f));
        }

        /// <summary>
        /// Tests compare this text with a story line, a guild date, a dungeon name, or with the
        /// empty string for a file that cannot be read.
        /// </summary>
        private static string SlotText(GameRun run, string slot)
        {
            return run.Text(slot + "/ForePanel/MessageText");
        }

        /// <summary>
        /// Appends the name to SaveUtility.SaveDataPath with no separator. The tests expect slot
        /// NormalSaveN to write SaveN in three digits, e.g. NormalSave7 to Save007.dat.
        /// </summary>
        private static string SaveFile(string name)
        {
            return SaveUtility.SaveDataPath + name;
        }

        /// <summary>
        /// Root of the guild scene's UI; GuildMenu builds its paths from it.
        /// </summary>
        private const string Hub = "Canvas/GuildSceneController/Canvas/";

        /// <summary>The guild's menu (bottom bar), then one of its entries (popup_menu_save ...).</summary>
        private static void GuildMenu(GameRun run, string entry)
        {
            // Opens the bottom bar's sub menu and then clicks the entry, with no wait in between.
            Assert.True(run.Do("click " + Hub + "MainMenu/Button/bottom_menu_sub"));
            Assert.True(run.Do("click " + Hub + "GuildPopupMenu/" + entry));
        }

        [Fact]
        public void SaveInTheStoryThenLoadFromTheTitleShowsTheSameLineAndNoSaveTab()
        {
            using (var run = GameRun.ToStory(1))
            {
                // The current line is kept so it can be matched with the slot text and, after the
                // load, with the restored message.
                string line = run.Message();
                // Gold is 777 when the game is saved and 1 before loading, so only a load that
                // restores the saved state gives 777 back.
                GameRun.Gold = 777;
                Menu(run, "Save");
                WaitScreen(run, "SaveController");
                string slot = Slot("SaveController", "Page1", "NormalSave1");
                // Before the save the slot has no fore panel; after it, the panel holds the line
                // and a screenshot.
                Assert.False(run.Shows(slot + "/ForePanel"));
                ClickAndConfirm(run, slot + "/BackGround");

                Assert.True(File.Exists(SaveFile("Save001.dat")));
                Assert.Equal(line, SlotText(run, slot));
                Assert.True(run.Shows(slot + "/ForePanel/ScreenShot"));

                // On to the title (the state of the game is dropped with a new game's values later).
                Assert.True(run.Do("click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/TitleButton"));
                // A non-null run.Title marks arrival at the title screen.
                Assert.True(run.WaitFor(() => run.Title != null && !SceneManager.Instance.IsFading, 5f));
                GameRun.Gold = 1;

                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Load"));
                WaitScreen(run, "LoadController");
                // From the title the save tab refuses a click.
                Assert.True(run.Do("click " + Screen + "CommonSystem/PageTab/SaveTab"));
                // The refusal shows only in run.Output; together with the next assert it proves
                // that the save tab did not open.
                Assert.Contains("SaveTab: refused", run.Output.ToString());
                Assert.False(run.Shows(Screen + "SaveController"));
                string loadSlot = Slot("LoadController", "Page1", "NormalSave1");
                Assert.Equal(line, SlotText(run, loadSlot));
                ClickAndConfirm(run, loadSlot + "/BackGround");

                // The load counts as done once the message window shows the saved line and no fade
                // is running.
                Assert.True(run.WaitFor(() => run.Shows(GameRun.MessagePath) && run.Message() == line && !SceneManager.Instance.IsFading, 5f));
                Assert.Equal(777, GameRun.Gold);
                // After a load the save and load screen is closed.
                Assert.False(run.Shows(Screen));
            }
        }

        [Fact]
        public void SaveInTheGuildShowsTheWeekAndLoadsBackIntoTheGuild()
        {
            using (var run = GameRun.ToHub())
            {
                var date = GuildStatusManager.Instance.s_guildNowDate;
                // Expected slot text: the month's showname_jp, a space, the week number and a
                // fixed suffix, all taken from the guild's current date before saving.
                string expected = DataBaseHolder_GuildMaster.Instance.GetMonth(date.gildNowMonth).showname_jp + " " + date.gildNowWeek + "週目";
                GameRun.Gold = 4321;
                GuildMenu(run, "popup_menu_save");
                WaitScreen(run, "SaveController");
                string slot = Slot("SaveController", "Page1", "NormalSave2");
                ClickAndConfirm(run, slot + "/BackGround");
                Assert.True(File.Exists(SaveFile("Save002.dat")));
                Assert.Equal(expected, SlotText(run, slot));

                // Back to the guild, then to the title; loading from there lands in the guild.
                Assert.True(run.Do("click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/BackButton"));
                // Back from the screen returns to the guild, which is recognised by a shown
                // GuildController.
                Assert.True(run.WaitFor(() => !run.Shows(Screen) && run.Shown<GuildController>() != null && !SceneManager.Instance.IsFading, 5f));
                GuildMenu(run, "popup_menu_title");
                // The title counts as reached only once the GuildController is gone as well.
                Assert.True(run.WaitFor(() => run.Title != null && run.Shown<GuildController>() == null && !SceneManager.Instance.IsFading, 5f));
                GameRun.Gold = 5;
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Load"));
                WaitScreen(run, "LoadController");
                Assert.Equal(expected, SlotText(run, Slot("LoadController", "Page1", "NormalSave2")));
                ClickAndConfirm(run, Slot("LoadController", "Page1", "NormalSave2") + "/BackGround");

                Assert.True(run.WaitFor(() => !run.Shows(Screen) && run.Shown<GuildController>() != null && !SceneManager.Instance.IsFading, 5f));
                Assert.Equal(4321, GameRun.Gold);
                // After loading a guild save, StatusManager.isGameDisplay must be true.
                Assert.True(StatusManager.isGameDisplay);
            }
        }

        /// <summary>In the story: the menu's Save, a click on the slot (confirmed), back to the story.</summary>
        private static void SaveFromStory(GameRun run, string slotName)
        {
            // Used where a test must keep playing after the save.
            Menu(run, "Save");
            WaitScreen(run, "SaveController");
            ClickAndConfirm(run, Slot("SaveController", "Page1", slotName) + "/BackGround");
            Assert.True(run.Do("click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/BackButton"));
            // Returns only when both the screen and the popup menu are closed and no fade is
            // running, so the next click reaches the story.
            Assert.True(run.WaitFor(() => !run.Shows(Screen) && !run.Shows("Canvas/PopupMenuController") && !SceneManager.Instance.IsFading, 5f));
        }

        [Fact]
        public void SlotsSwapAndDeleteAndALockedSlotIsKeptFromOverwriteAndDeleteAcrossARestart()
        {
            // These are declared outside the first using block because the run after the restart
            // checks them.
            string home;
            string lineA, lineB;
            string slot1 = Slot("SaveController", "Page1", "NormalSave1");
            string slot2 = Slot("SaveController", "Page1", "NormalSave2");
            using (var run = GameRun.ToStory(1))
            {
                home = run.Home;
                lineA = run.Message();
                SaveFromStory(run, "NormalSave1");
                Assert.True(run.Do("click " + ClickPath));
                // The next line counts as reached once it differs from lineA and is not empty.
                Assert.True(run.WaitFor(() => run.Message() != lineA && run.Message().Length > 0, 5f));
                // A further second passes before lineB is read.
                run.Wait(1f);
                lineB = run.Message();
                Menu(run, "Save");
                WaitScreen(run, "SaveController");
                ClickAndConfirm(run, slot2 + "/BackGround");
                Assert.Equal(lineB, SlotText(run, slot2));

                // Swap: slot 1's swap button, then slot 2.
                Assert.True(run.Do("click " + slot1 + "/ForePanel/DataChangeIcon"));
                // Swapping takes the swap icon of the first slot and a plain click on the second,
                // with no confirmation dialog.
                Assert.True(run.Do("click " + slot2 + "/BackGround"));
                Assert.Equal(lineB, SlotText(run, slot1));
                Assert.Equal(lineA, SlotText(run, slot2));
                // The swap must exchange the file contents as well, not only the text on screen.
                Assert.Contains(lineB, File.ReadAllText(SaveFile("Save001.dat")));
                Assert.Contains(lineA, File.ReadAllText(SaveFile("Save002.dat")));

                // Lock slot 1: kept in the user data (page 1, bit of slot 1).
                Assert.True(run.Do("click " + slot1 + "/ForePanel/DataLockIcon"));
                // Masking with 1 keeps only slot 1's bit of page 1's value, so the check holds
                // whatever other slots are locked; a set bit gives 1.
                Assert.Equal(1, UserSaveData.IsSaveDataLock[0] & 1);
                // The key must be in the user data file on disk, since the restart further down
                // reads the lock from there.
                Assert.Contains("\"IsSaveDataLock\"", File.ReadAllText(SaveFile(SaveUtility.UserSaveDataFileName)));

                // A locked slot is neither overwritten nor deleted.
                string before = File.ReadAllText(SaveFile("Save001.dat"));
                Assert.True(run.Do("click " + slot1 + "/BackGround"));
                run.Frames(3);
                // On a locked slot a click brings no dialog, and no delete icon shows, so it
                // cannot be deleted either.
                Assert.False(run.Shows(Yes));
                Assert.False(run.Shows(slot1 + "/ForePanel/DeleteIcon"));
                Assert.Equal(before, File.ReadAllText(SaveFile("Save001.dat")));

                // Slot 2 is deleted.
                ClickAndConfirm(run, slot2 + "/ForePanel/DeleteIcon");
                Assert.False(File.Exists(SaveFile("Save002.dat")));
                Assert.False(run.Shows(slot2 + "/ForePanel"));
            }

            // Started again: the lock is read back from the user data.
            using (var run = GameRun.ToTitle(home))
            {
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Load"));
                WaitScreen(run, "LoadController");
                var panel = run.Find(Slot("LoadController", "Page1", "NormalSave1")).GetComponent<FilePanelController>();
                // The lock is checked on the panel's status as well as on the icons shown.
                Assert.Equal(FilePanelController.FilePanelStatus.Lock, panel.filePanelStatus);
                // It shows its lock as before: no delete or swap icon, no overlay.
                string fore = Slot("LoadController", "Page1", "NormalSave1") + "/ForePanel/";
                Assert.True(run.Shows(fore + "DataLockIcon"));
                Assert.False(run.Shows(fore + "DeleteIcon"));
                Assert.False(run.Shows(fore + "DataChangeIcon"));
                Assert.False(run.Shows(fore + "FadePanel"));
                // Slot 1 still holds lineB, the content it got from the swap, and its file is
                // still there.
                Assert.Equal(lineB, SlotText(run, Slot("LoadController", "Page1", "NormalSave1")));
                Assert.True(File.Exists(SaveFile("Save001.dat")));
            }
        }

        [Fact]
        public void QuickSaveThenQuickLoadGoesBackToTheLineSavedLast()
        {
            using (var run = GameRun.ToStory(0))
            {
                // The first quick save is made right away. The menu is then closed with Back, and
                // the test waits for the fade to end.
                Menu(run, "QSave");
                run.Frames(3);
                // The first quick save goes to QuickSave001.dat.
                Assert.True(File.Exists(SaveFile("QuickSave001.dat")));
                Assert.True(run.Do("click Canvas/PopupMenuController/UI/Back"));
                Assert.True(run.WaitFor(() => !run.Shows("Canvas/PopupMenuController") && !SceneManager.Instance.IsFading, 3f));

                string before = run.Message();
                Assert.True(run.Do("click " + ClickPath));
                Assert.True(run.WaitFor(() => run.Message() != before && run.Message().Length > 0, 5f));
                run.Wait(1f);
                // This line and the gold of 99 are the state of the second quick save, which the
                // quick load must restore.
                string saved = run.Message();
                GameRun.Gold = 99;
                Menu(run, "QSave");
                run.Frames(3);
                Assert.True(run.Do("click Canvas/PopupMenuController/UI/Back"));
                Assert.True(run.WaitFor(() => !run.Shows("Canvas/PopupMenuController") && !SceneManager.Instance.IsFading, 3f));

                Assert.True(run.Do("click " + ClickPath));
                // The story moves past the saved line and gold is set to 1, so the restored line
                // and gold of 99 can only come from the quick load.
                Assert.True(run.WaitFor(() => run.Message() != saved && run.Message().Length > 0, 5f));
                GameRun.Gold = 1;
                Menu(run, "QLoad");
                // The quick load must bring back the line of the last quick save, not the first,
                // and close the popup menu.
                Assert.True(run.WaitFor(() => run.Shows(GameRun.MessagePath) && run.Message() == saved && !SceneManager.Instance.IsFading, 5f));
                Assert.False(run.Shows("Canvas/PopupMenuController"));
                Assert.Equal(99, GameRun.Gold);
            }
        }

        [Fact]
        public void QuickSavesFillTheQuickSlotsThenRollOver()
        {
            using (var run = GameRun.ToStory(0))
            {
                // Menu's click is the first quick save and the loop adds three more, four in all;
                // each click waits a few frames after the one before.
                Menu(run, "QSave");
                for (int i = 0; i < 3; i++)
                {
                    run.Frames(3);
                    Assert.True(run.Do("click Canvas/PopupMenuController/UI/QSave"));
                }
                run.Frames(3);
                // Four quick saves into three slots: 1, 2, 3, then slot 1 again.
                Assert.True(File.Exists(SaveFile("QuickSave001.dat")));
                Assert.True(File.Exists(SaveFile("QuickSave002.dat")));
                Assert.True(File.Exists(SaveFile("QuickSave003.dat")));
                Assert.False(File.Exists(SaveFile("QuickSave004.dat")));
                // Slot 1 was written by the fourth save, after slot 3; the comparison allows equal
                // times.
                Assert.True(File.GetLastWriteTimeUtc(SaveFile("QuickSave001.dat")) >= File.GetLastWriteTimeUtc(SaveFile("QuickSave003.dat")));

                // Two more go to slots 2 and 3: the last slot is reused too, not skipped.
                for (int i = 0; i < 2; i++)
                {
                    Assert.True(run.Do("click Canvas/PopupMenuController/UI/QSave"));
                    run.Frames(3);
                }
                Assert.True(File.GetLastWriteTimeUtc(SaveFile("QuickSave003.dat")) > File.GetLastWriteTimeUtc(SaveFile("QuickSave001.dat")));
            }
        }

        [Fact]
        public void ContinueWithNoSaveStartsANewGame()
        {
            using (var run = GameRun.ToTitle())
            {
                // Gold is set high before the start; the new game's 0 shows that nothing was
                // loaded.
                GameRun.Gold = 5000;
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/GameStart"));
                Assert.True(run.WaitFor(() => run.Shows(GameRun.MessagePath) && run.Message().Length > 0 && !SceneManager.Instance.IsFading, 10f));
                // The message of a new game's first line must be shown.
                Assert.StartsWith("A guild hall at the edge of the old cave.", run.Message());
                Assert.Equal(0, GameRun.Gold);
            }
        }

        [Fact]
        public void ContinueLoadsTheNewestSave()
        {
            string home;
            string line;
            using (var run = GameRun.ToStory(0))
            {
                home = run.Home;
                // Slot 3 gets the starting line. Then the story moves on, and slot 1 gets the
                // later line with a gold of 321.
                SaveFromStory(run, "NormalSave3");
                Assert.True(run.Do("click " + ClickPath));
                run.Wait(1f);
                line = run.Message();
                GameRun.Gold = 321;
                SaveFromStory(run, "NormalSave1");
                // Save003.dat is pushed five minutes into the past, so the newest save is slot 1,
                // the lower-numbered one. Continue must choose by time, not by slot number.
                File.SetLastWriteTime(SaveFile("Save003.dat"), System.DateTime.Now.AddMinutes(-5));
            }
            using (var run = GameRun.ToTitle(home))
            {
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/GameStart"));
                // Continue must come back with slot 1's line and its gold.
                Assert.True(run.WaitFor(() => run.Shows(GameRun.MessagePath) && run.Message() == line && !SceneManager.Instance.IsFading, 10f));
                Assert.Equal(321, GameRun.Gold);
            }
        }

        [Fact]
        public void SaveInTheDungeonShowsTheFloorAndLoadsBackOntoIt()
        {
            using (var run = GameRun.ToDungeon())
            {
                // The unit's position is kept before saving, so it can be compared with the
                // position after the load.
                int position = DungeonManager.Instance.s_unitPosition.dungeonPositionValue;
                // The dungeon's menu lives under MapResearchController, without the "Canvas/"
                // prefix used for the guild.
                Assert.True(run.Do("click MapResearchController/Canvas/Button/bottom_menu_sub"));
                Assert.True(run.Do("click MapResearchController/Canvas/GuildPopupMenu/popup_menu_save"));
                WaitScreen(run, "SaveController");
                string slot = Slot("SaveController", "Page1", "NormalSave3");
                ClickAndConfirm(run, slot + "/BackGround");
                // In a dungeon the slot text ends with the line break tag and dungeon 1's
                // showname.
                Assert.EndsWith("<br>" + DataBaseHolder_GuildMaster.Instance.GetDungeon(1).showname, SlotText(run, slot));

                Assert.True(run.Do("click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/TitleButton"));
                Assert.True(run.WaitFor(() => run.Title != null && !SceneManager.Instance.IsFading, 10f));
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Load"));
                WaitScreen(run, "LoadController");
                ClickAndConfirm(run, Slot("LoadController", "Page1", "NormalSave3") + "/BackGround");

                // The load counts as done once a DungeonMapCharaController exists; a further
                // second passes before the position is read.
                Assert.True(run.WaitFor(() => Object.FindObjectOfType<DungeonMapCharaController>() != null && !SceneManager.Instance.IsFading, 10f));
                run.Wait(1f);
                Assert.Equal(1, DungeonManager.Instance.s_unitPosition.dungeonFloorId);
                // The character stands on the field index the save was made on.
                Assert.Equal(position, Object.FindObjectOfType<DungeonMapCharaController>().currentFieldData.index);
            }
        }

        [Fact]
        public void RightAfterTheStartADungeonSaveAndAGuildSaveWithAnOrderedQuestLoadWhereTheyWereSaved()
        {
            string home;
            int position;
            using (var run = GameRun.ToDungeon())
            {
                home = run.Home;
                // The dungeon position is kept for the check after the first load.
                position = DungeonManager.Instance.s_unitPosition.dungeonPositionValue;
                Assert.True(run.Do("click MapResearchController/Canvas/Button/bottom_menu_sub"));
                Assert.True(run.Do("click MapResearchController/Canvas/GuildPopupMenu/popup_menu_save"));
                WaitScreen(run, "SaveController");
                ClickAndConfirm(run, Slot("SaveController", "Page1", "NormalSave1") + "/BackGround");
                Assert.True(run.Do("click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/TitleButton"));
                Assert.True(run.WaitFor(() => run.Title != null && !SceneManager.Instance.IsFading, 10f));
                // Back at the title, run.NewGuild and the two QuestManager calls set up a guild
                // with quest 201 ordered; that guild is then saved into slot 2.
                run.NewGuild();
                QuestManager.Instance.SetQuestSet();
                QuestManager.Instance.SetQuestOrder(201);
                GuildMenu(run, "popup_menu_save");
                WaitScreen(run, "SaveController");
                ClickAndConfirm(run, Slot("SaveController", "Page1", "NormalSave2") + "/BackGround");
            }

            // Each from a fresh start: the title's Load, the slot, Yes.
            foreach (string slot in new[] { "NormalSave1", "NormalSave2" })
            {
                using (var run = GameRun.ToTitle(home))
                {
                    Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Load"));
                    WaitScreen(run, "LoadController");
                    ClickAndConfirm(run, Slot("LoadController", "Page1", slot) + "/BackGround");
                    if (slot == "NormalSave1")
                    {
                        Assert.True(run.WaitFor(() => Object.FindObjectOfType<DungeonMapCharaController>() != null && !SceneManager.Instance.IsFading, 10f));
                        run.Wait(1f);
                        // Slot 1, saved in the dungeon, must return to the same field index.
                        Assert.Equal(position, Object.FindObjectOfType<DungeonMapCharaController>().currentFieldData.index);
                    }
                    else
                    {
                        Assert.True(run.WaitFor(() => run.Shown<GuildController>() != null && !SceneManager.Instance.IsFading, 10f));
                        run.Wait(1f);
                        // Slot 2, saved in the guild, must show quest 201's name in the first
                        // quest panel.
                        Assert.Equal(DataBaseHolder_GuildMaster.Instance.GetQuest(201).showname,
                            run.Text("Canvas/GuildSceneController/Canvas/GuildQuestPanel/QuestPanel1/gild_area_quest_name"));
                    }
                }
            }
        }

        [Fact]
        public void ACgSeenBeforeASaveIsOpenInTheGalleryAfterARestart()
        {
            string home;
            using (var run = GameRun.ToStory(0))
            {
                home = run.Home;
                // Only a story save is made before the restart; the gallery check after it depends
                // on what that save writes.
                SaveFromStory(run, "NormalSave1");
            }
            using (var run = GameRun.ToTitle(home))
            {
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Visual"));
                string thumbnail = "Canvas/CGSceneGalleryController/CGGalleryController/GalleryView1/Thumbnail1";
                Assert.True(run.WaitFor(() => run.Shows(thumbnail) && !SceneManager.Instance.IsFading, 5f));
                // Passing true lets the search include inactive children when it finds the
                // thumbnail's text.
                Assert.Equal("The new master", run.Find(thumbnail).GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text);
            }
        }

        [Fact]
        public void SlotNumbersRunOnAcrossPagesAndTheTabsAndTheScreenKeepThePageLastShown()
        {
            using (var run = GameRun.ToStory(0))
            {
                string line = run.Message();
                Menu(run, "Save");
                WaitScreen(run, "SaveController");
                // Panel2 turns to page 2, where slot names run on: NormalSave7 is shown there and
                // its file is Save007.dat.
                Assert.True(run.Do("click " + Screen + "CommonSystem/PageViewSave/Panel2"));
                Assert.True(run.Shows(Slot("SaveController", "Page2", "NormalSave7")));
                Assert.False(run.Shows(Slot("SaveController", "Page1", "NormalSave1")));
                ClickAndConfirm(run, Slot("SaveController", "Page2", "NormalSave7") + "/BackGround");
                Assert.True(File.Exists(SaveFile("Save007.dat")));

                // The tabs switch both ways on the page shown, and the screen closes, with no
                // exception on standard error.
                var errors = new StringWriter();
                var stderr = System.Console.Error;
                System.Console.SetError(errors);
                try
                {
                    Assert.True(run.Do("click " + Screen + "CommonSystem/PageTab/LoadTab"));
                    Assert.False(run.Shows(Screen + "SaveController"));
                    // The load tab opens on the page shown, page 2, and its slot shows the same
                    // line.
                    Assert.Equal(line, SlotText(run, Slot("LoadController", "Page2", "NormalSave7")));
                    Assert.True(run.Do("click " + Screen + "CommonSystem/PageTab/SaveTab"));
                    Assert.False(run.Shows(Screen + "LoadController"));
                    // Switching back to the save tab also stays on page 2.
                    Assert.True(run.Shows(Slot("SaveController", "Page2", "NormalSave7") + "/ForePanel"));
                    Assert.True(run.Do("click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/BackButton"));
                    Assert.True(run.WaitFor(() => !run.Shows(Screen) && !run.Shows("Canvas/PopupMenuController") && !SceneManager.Instance.IsFading, 5f));
                    run.Frames(2);
                }
                finally
                {
                    System.Console.SetError(stderr);
                }
                // No exception text was written to standard error while tabs switched and the
                // screen closed.
                Assert.DoesNotContain("Exception", errors.ToString());
                Menu(run, "Load");
                WaitScreen(run, "LoadController");
                // Reopened through the menu's Load, the screen starts on page 2 again, the page
                // last shown.
                Assert.True(run.Shows(Slot("LoadController", "Page2", "NormalSave7")));
                Assert.Equal(line, SlotText(run, Slot("LoadController", "Page2", "NormalSave7")));
            }
        }

        [Fact]
        public void AnUnreadableSaveFileShowsAsASlotWithNothingInIt()
        {
            using (var run = GameRun.ToTitle())
            {
                // The file is written after the run reaches the title but before Load opens the
                // screen, so the screen reads this content.
                File.WriteAllText(SaveFile("Save001.dat"), "not a save");
                Assert.True(run.Do("click Canvas/TitleController/ButtonObject/Load"));
                WaitScreen(run, "LoadController");
                string slot = Slot("LoadController", "Page1", "NormalSave1");
                // A file that cannot be read gives a slot with empty text and no screenshot
                // instead of a failure.
                Assert.Equal(string.Empty, SlotText(run, slot));
                Assert.False(run.Shows(slot + "/ForePanel/ScreenShot"));
            }
        }

        [Fact]
        public void LinesReadComeBackFromTheUserDataAfterARestart()
        {
            string home;
            string line;
            using (var run = GameRun.ToStory(1))
            {
                home = run.Home;
                var read = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadingLines;
                // The first line in ReadingLines is kept so the run after the restart can look for
                // it.
                line = read.readingLines[0];
                // The user data is written with the slot locks (and the settings).
                SaveUtility.Save_UserSaveData(new int[21]);
            }
            using (var run = GameRun.ToTitle(home))
            {
                var read = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadingLines;
                // After the restart the line must be back in readingLines.
                Assert.Contains(line, read.readingLines);
            }
        }
    }
}
