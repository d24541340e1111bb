/*
 * Drives the game from the guild hub through GameRun and checks what the hub shows, how the weekly
 * step changes the date, money, healing and events, how a facility upgrade spends gold and is then
 * blocked, and how an event character's story comes back marked read. Each test opens its own run
 * with GameRun.ToHub(true) inside a using block, so the run is disposed when the test ends. Each
 * test reads state in two ways: from the screen, through object paths under the Hub prefix, and
 * directly from the manager singletons. The expected numbers rest on the state the prologue
 * leaves: month 1, week 1, guild level 1 and 500 gold.
 */
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using GuildMaster;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild hub, next week, facility upgrade, character events.</summary>
    public class GuildTests
    {
        /// <summary>
        /// Path prefix of the hub canvas. The trailing slash lets the paths below be built by plain
        /// concatenation, and Tree trims it off where the bare object path is needed.
        /// </summary>
        private const string Hub = "Canvas/GuildSceneController/Canvas/";
        private const string TavernButton = Hub + "GuildStructure/Button/gild_structure_bg2";
        /// <summary>
        /// Reinforce button of the shared detail window that a click on the tavern opens.
        /// </summary>
        private const string ReinforceButton = Hub + "DetailWindowCommon/ReinforceButton";

        [Fact]
        public void HubAfterThePrologueShowsDateLevelMembersMoneyAndPlaysGuildBgm()
        {
            using (var run = GameRun.ToHub(true))
            {
                // The checks below expect the dump to write a label's name, then two spaces, then
                // its quoted text, so each Contains checks one label's shown value, such as the
                // money label showing "500".
                string tree = run.Tree(Hub.TrimEnd('/'));
                Assert.Contains("gild_area_month  \"1\"", tree);
                Assert.Contains("gild_area_week  \"1\"", tree);
                Assert.Contains("gild_area_level  \"1\"", tree);
                Assert.Contains("gild_area_maxadv  \"4\"", tree);
                Assert.Contains("gild_area_money  \"500\"", tree);
                Assert.Contains("gild_area_structure_level1  \"1\"", tree);
                Assert.Contains("gild_area_eventchara1", tree);
                // The controller may carry several AudioSources, so the check passes as long as
                // any one of them is playing a clip whose name starts with bgm_guild.
                var bgm = Object.FindObjectOfType<AudioController>().GetComponents<AudioSource>();
                Assert.Contains(bgm, s => s.clip != null && s.clip.name.StartsWith("bgm_guild") && s.isPlaying);
            }
        }

        [Fact]
        public void HubShowsTheQueuedStoryNoticesOneAfterTheOther()
        {
            using (var run = GameRun.ToHub(true))
            {
                // A story flag asks for the return notices; \JUMPGUILD shows the hub again.
                GlobalManager.Instance.UpdateIngame("$VAR_00_プロローグ", "1");
                SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
                // The first notice may take a moment after the black fade, so the test waits up to
                // five seconds before reading it.
                Assert.True(run.WaitFor(() => run.Notice() != null, 5f));
                Assert.Equal("The guild level went up.", run.Notice());
                // The second notice comes after the first rather than with it, so the test waits
                // for its text instead of reading it at once.
                Assert.True(run.WaitFor(() => run.Notice() == "More adventurers can be hired.", 5f));
                // Once both notices have shown, the story flag reads "0" again.
                Assert.Equal("0", GlobalManager.Instance.GetIngameVal("$VAR_00_プロローグ"));
            }
        }

        [Fact]
        public void NextWeekAdvancesTheDatePaysIncomeAndBringsTheEvent()
        {
            using (var run = GameRun.ToHub(true))
            {
                // Before any week passes, the blow-off button is inactive.
                Assert.False(run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").activeSelf);
                run.NextWeek();
                Assert.NotNull(run.Shown<GuildController>());
                Assert.Equal("2", run.Text(Hub + "GuildDataPanel/Text/gild_area_week"));
                // The starting 500 gold plus one week's income of 500 gives 1000.
                Assert.Equal("1000", run.Text(Hub + "GuildHeldResource/gild_area_money"));
                Assert.True(run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").activeInHierarchy);
            }
        }

        [Fact]
        public void NextWeekHealsMembersByTheBedroomShare()
        {
            using (var run = GameRun.ToHub(true))
            {
                var member = GameRun.Hire(1)[0];
                // Damage records are keyed by the member id's text followed by the member chara
                // id's text.
                var damage = CharaStatusManager.Instance.s_damageStatus[member.memberId.ToString() + member.memberCharaId.ToString()];
                damage.damageHpValue = 40;
                damage.damageSpValue = 10;
                run.NextWeek();
                // Bedroom level 1 heals 20 percent of the damage left.
                Assert.Equal(32, damage.damageHpValue);
                Assert.Equal(8, damage.damageSpValue);
            }
        }

        [Fact]
        public void AfterWeekFourTheMonthRollsAndItsWeekEventPlays()
        {
            using (var run = GameRun.ToHub(true))
            {
                // Three steps take week 1 to week 4, and the fourth step after the check rolls the
                // month over.
                for (int i = 0; i < 3; i++)
                {
                    run.NextWeek();
                }
                Assert.Equal("4", run.Text(Hub + "GuildDataPanel/Text/gild_area_week"));
                run.NextWeek();
                var date = GuildStatusManager.Instance.s_guildNowDate;
                Assert.Equal(2, date.gildNowMonth);
                Assert.Equal(1, date.gildNowWeek);
                // The go label matches the new date, month 2 week 1.
                Assert.Equal("ev_month02_week1", date.gildGoLabel);
                // The week's story event: the calendar script plays in the story screen.
                Assert.Null(run.Shown<GuildController>());
                Assert.True(run.WaitFor(() => run.Tree("Canvas").Contains("Spring is here."), 5f));
            }
        }

        [Fact]
        public void TheLastWeekOfTheYearRollsToJanuary()
        {
            using (var run = GameRun.ToHub(true))
            {
                // The date is set straight to December week 3, and AdvanceGuildNowDate is then
                // called directly, with no weekly screens in between.
                var date = GuildStatusManager.Instance.s_guildNowDate;
                date.gildNowMonth = 12;
                date.gildNowWeek = 3;
                GuildStatusManager.Instance.AdvanceGuildNowDate();
                Assert.Equal(12, date.gildNowMonth);
                Assert.Equal(4, date.gildNowWeek);
                // Week 4 of month 12 rolls over to week 1 of month 1, and the month name follows
                // the new month.
                GuildStatusManager.Instance.AdvanceGuildNowDate();
                Assert.Equal(1, date.gildNowMonth);
                Assert.Equal(1, date.gildNowWeek);
                Assert.Equal("January", date.gildNowMonthName);
            }
        }

        [Fact]
        public void UpgradeWithEnoughGoldPaysAndRaisesTheFacility()
        {
            using (var run = GameRun.ToHub(true))
            {
                run.Do("click " + TavernButton);
                Assert.True(run.Find(ReinforceButton).activeInHierarchy);
                // Clicking Reinforce asks for confirmation in a dialog before anything is paid.
                run.Do("click " + ReinforceButton);
                Assert.Equal("Upgrade the 酒場?", run.Text("Canvas/DialogObject/MessageText"));
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => run.Notice() != null, 5f));
                Assert.Equal("The 酒場 was upgraded.", run.Notice());
                // Structure index 1 is the tavern, which goes from level 1 to 2. Gold falls from
                // 500 to 200, so the upgrade took 300.
                Assert.Equal(2, GuildStatusManager.Instance.s_structureStatus[1].structLevel);
                Assert.Equal(200, GameRun.Gold);
                Assert.Equal("2", run.Text(Hub + "GuildStructure/Text/gild_area_structure_level2"));
                // The next tavern level asks for guild level 2; the materials notice follows.
                run.Wait(3f);
                run.Do("click " + TavernButton);
                // The second click shows the guild-level notice at once and keeps Reinforce
                // hidden, and the materials notice follows later.
                Assert.Equal("The guild level is too low to upgrade this facility.", run.Notice());
                Assert.False(run.Find(ReinforceButton).activeSelf);
                Assert.True(run.WaitFor(() => run.Notice() == "Not enough materials to upgrade this facility.", 5f));
                Assert.Equal(2, GuildStatusManager.Instance.s_structureStatus[1].structLevel);
                // The tavern's new level raises the income: 500 at 110 percent.
                run.Wait(3f);
                run.NextWeek();
                // 200 gold plus the raised income of 550 (500 at 110 percent) gives 750.
                Assert.Equal(750, GameRun.Gold);

                // The effect's input block ends with its notice: a candidate is hired, a member's detail opens.
                AdventurerTests.OpenHire(run);
                AdventurerTests.Hire(run, 0);
                // Hiring the first candidate raises the member count from 0 to 1.
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue);
                AdventurerTests.OpenDetail(run, 0);
            }
        }

        [Fact]
        public void EventCharacterSaysALineAndItsStoryComesBackMarkedRead()
        {
            using (var run = GameRun.ToHub(true))
            {
                // The event character's window shows a name and one of two lines, so either line
                // passes the check.
                run.Do("click " + Hub + "EventButton/Button/gild_area_eventchara1");
                Assert.Equal("Master", run.Text(Hub + "CharacterWindow/gild_area_name"));
                Assert.Contains(run.Text(Hub + "CharacterWindow/gild_area_message"),
                    new[] { "Hello, I am Master.", "Welcome to the guild." });

                run.NextWeek();
                run.Do("click " + Hub + "EventButton/Button/gild_area_eventblowoff1");
                Assert.True(run.WaitFor(() => run.Tree("Canvas").Contains("The quest board is by the door."), 5f));
                // Each click on the story's click area moves the text on. The loop clicks at most
                // five times and stops once the guild controller is back.
                for (int i = 0; i < 5 && run.Shown<GuildController>() == null; i++)
                {
                    run.Do("click Canvas/AdventureSceneController/ClickArea");
                    run.Wait(1f);
                }
                // Waits for the return fade to finish, and one more second, before reading the
                // event flags.
                Assert.True(run.WaitFor(() => run.Shown<GuildController>() != null && !SceneManager.Instance.IsFading, 5f));
                run.Wait(1f);
                // Event entry 1 now has its read flag set to 1, and its blow-off button is hidden
                // again.
                Assert.Equal(1, GuildStatusManager.Instance.d_EventList[1].eventReadFlag);
                Assert.False(run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").activeSelf);
            }
        }
    }
}
