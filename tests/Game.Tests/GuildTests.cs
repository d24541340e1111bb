using System.Linq;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using GuildMaster;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 10: the guild hub, next week, facility upgrade, character events.</summary>
    public class GuildTests
    {
        private const string Hub = "Canvas/GuildSceneController/Canvas/";
        private const string NextWeekButton = Hub + "GuildDataPanel/Button/gild_btn_nextweek";
        private const string TavernButton = Hub + "GuildStructure/Button/gild_structure_bg2";
        private const string TrainingButton = Hub + "GuildStructure/Button/gild_structure_bg1";
        private const string ReinforceButton = Hub + "DetailWindowCommon/ReinforceButton";

        /// <summary>From the start: title, New game, the prologue clicked through, the guild hub.</summary>
        private static GameRun ToHub()
        {
            var run = GameRun.ToTitle();
            run.Do("click Canvas/TitleController/ButtonObject/NewGame");
            for (int i = 0; i < 40 && Guild() == null; i++)
            {
                run.Wait(1f);
                if (Guild() != null)
                {
                    break;
                }
                var choice = run.Find("Canvas/SelectObject/selection");
                run.Do(choice != null && choice.activeInHierarchy
                    ? "click Canvas/SelectObject/selection"
                    : "click Canvas/AdventureSceneController/ClickArea");
            }
            Assert.True(run.WaitFor(() => Guild() != null && !SceneManager.Instance.IsFading, 10f));
            run.Wait(1f);
            // The prologue's notices (a new floor) close by themselves.
            Assert.True(run.WaitFor(() => Notice(run) == null, 15f));
            return run;
        }

        private static GuildController Guild()
        {
            var guild = Object.FindObjectOfType<GuildController>();
            return guild != null && guild.gameObject.activeInHierarchy ? guild : null;
        }

        private static string Text(GameRun run, string path)
        {
            return run.Find(path).GetComponent<TextMeshProUGUI>().text;
        }

        private static string Notice(GameRun run)
        {
            var notice = run.Find("Canvas/NoticeWindow");
            return notice != null && notice.activeInHierarchy ? Text(run, "Canvas/NoticeWindow/MessageText") : null;
        }

        private static int Money()
        {
            return GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue;
        }

        /// <summary>Next week through the button and the confirm dialog, until the hub is back.</summary>
        private static void NextWeek(GameRun run)
        {
            run.Do("click " + NextWeekButton);
            run.Do("click Canvas/DialogObject/YesButton");
            run.Wait(0.5f);
            run.WaitFor(() => !SceneManager.Instance.IsFading, 5f);
            run.Wait(1f);
        }

        [Fact]
        public void HubAfterThePrologueShowsDateLevelMembersMoneyAndPlaysGuildBgm()
        {
            using (var run = ToHub())
            {
                string tree = run.Tree(Hub.TrimEnd('/'));
                Assert.Contains("gild_area_month  \"1\"", tree);
                Assert.Contains("gild_area_week  \"1\"", tree);
                Assert.Contains("gild_area_level  \"1\"", tree);
                Assert.Contains("gild_area_maxadv  \"4\"", tree);
                Assert.Contains("gild_area_money  \"500\"", tree);
                Assert.Contains("gild_area_structure_level1  \"1\"", tree);
                Assert.Contains("gild_area_eventchara1", tree);
                var bgm = Object.FindObjectOfType<AudioController>().GetComponents<AudioSource>();
                Assert.Contains(bgm, s => s.clip != null && s.clip.name.StartsWith("bgm_guild") && s.isPlaying);
            }
        }

        [Fact]
        public void HubShowsTheQueuedStoryNoticesOneAfterTheOther()
        {
            using (var run = ToHub())
            {
                // A story flag asks for the return notices; \JUMPGUILD shows the hub again.
                GlobalManager.Instance.UpdateIngame("$VAR_00_プロローグ", "1");
                SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
                Assert.True(run.WaitFor(() => Notice(run) != null, 5f));
                Assert.Equal("The guild level went up.", Notice(run));
                Assert.True(run.WaitFor(() => Notice(run) == "More adventurers can be hired.", 5f));
                Assert.Equal("0", GlobalManager.Instance.GetIngameVal("$VAR_00_プロローグ"));
            }
        }

        [Fact]
        public void NextWeekAdvancesTheDatePaysIncomeAndBringsTheEvent()
        {
            using (var run = ToHub())
            {
                Assert.False(run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").activeSelf);
                NextWeek(run);
                Assert.NotNull(Guild());
                Assert.Equal("2", Text(run, Hub + "GuildDataPanel/Text/gild_area_week"));
                Assert.Equal("1000", Text(run, Hub + "GuildHeldResource/gild_area_money"));
                Assert.True(run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").activeInHierarchy);
            }
        }

        [Fact]
        public void NextWeekHealsMembersByTheBedroomShare()
        {
            using (var run = ToHub())
            {
                var chara = CharaStatusManager.Instance;
                chara.ClickCharaHireButton(chara.s_hireCharaDic.Values.First());
                var member = chara.s_memberCharaDic.Values.First();
                var damage = chara.s_damageStatus[member.memberId.ToString() + member.memberCharaId.ToString()];
                damage.damageHpValue = 40;
                damage.damageSpValue = 10;
                NextWeek(run);
                // Bedroom level 1 heals 20 percent of the damage left.
                Assert.Equal(32, damage.damageHpValue);
                Assert.Equal(8, damage.damageSpValue);
            }
        }

        [Fact]
        public void AfterWeekFourTheMonthRollsAndItsWeekEventPlays()
        {
            using (var run = ToHub())
            {
                for (int i = 0; i < 3; i++)
                {
                    NextWeek(run);
                }
                Assert.Equal("4", Text(run, Hub + "GuildDataPanel/Text/gild_area_week"));
                NextWeek(run);
                var date = GuildStatusManager.Instance.s_guildNowDate;
                Assert.Equal(2, date.gildNowMonth);
                Assert.Equal(1, date.gildNowWeek);
                Assert.Equal("ev_month02_week1", date.gildGoLabel);
                // The week's story event: the calendar script plays in the story screen.
                Assert.Null(Guild());
                Assert.True(run.WaitFor(() => run.Tree("Canvas").Contains("Spring is here."), 5f));
            }
        }

        [Fact]
        public void TheLastWeekOfTheYearRollsToJanuary()
        {
            using (var run = ToHub())
            {
                var date = GuildStatusManager.Instance.s_guildNowDate;
                date.gildNowMonth = 12;
                date.gildNowWeek = 3;
                GuildStatusManager.Instance.AdvanceGuildNowDate();
                Assert.Equal(12, date.gildNowMonth);
                Assert.Equal(4, date.gildNowWeek);
                GuildStatusManager.Instance.AdvanceGuildNowDate();
                Assert.Equal(1, date.gildNowMonth);
                Assert.Equal(1, date.gildNowWeek);
                Assert.Equal("January", date.gildNowMonthName);
            }
        }

        [Fact]
        public void UpgradeWithEnoughGoldPaysAndRaisesTheFacility()
        {
            using (var run = ToHub())
            {
                run.Do("click " + TavernButton);
                Assert.True(run.Find(ReinforceButton).activeInHierarchy);
                run.Do("click " + ReinforceButton);
                Assert.Equal("Upgrade the 酒場?", Text(run, "Canvas/DialogObject/MessageText"));
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => Notice(run) != null, 5f));
                Assert.Equal("The 酒場 was upgraded.", Notice(run));
                Assert.Equal(2, GuildStatusManager.Instance.s_structureStatus[1].structLevel);
                Assert.Equal(200, Money());
                Assert.Equal("2", Text(run, Hub + "GuildStructure/Text/gild_area_structure_level2"));
                // The next tavern level asks for guild level 2; the materials notice follows.
                run.Wait(3f);
                run.Do("click " + TavernButton);
                Assert.Equal("The guild level is too low to upgrade this facility.", Notice(run));
                Assert.False(run.Find(ReinforceButton).activeSelf);
                Assert.True(run.WaitFor(() => Notice(run) == "Not enough materials to upgrade this facility.", 5f));
                Assert.Equal(2, GuildStatusManager.Instance.s_structureStatus[1].structLevel);
                // The tavern's new level raises the income: 500 at 110 percent.
                run.Wait(3f);
                NextWeek(run);
                Assert.Equal(750, Money());
            }
        }

        [Fact]
        public void UpgradeIsRefusedWithoutMaterials()
        {
            using (var run = ToHub())
            {
                // The training ground asks for stone, wood and cloth, which a new guild lacks.
                run.Do("click " + TrainingButton);
                Assert.Equal("Not enough materials to upgrade this facility.", Notice(run));
                Assert.False(run.Find(ReinforceButton).activeSelf);
                Assert.Equal(1, GuildStatusManager.Instance.s_structureStatus[2].structLevel);
                Assert.Equal(500, Money());
            }
        }

        [Fact]
        public void EventCharacterSaysALineAndItsStoryComesBackMarkedRead()
        {
            using (var run = ToHub())
            {
                run.Do("click " + Hub + "EventButton/Button/gild_area_eventchara1");
                Assert.Equal("Master", Text(run, Hub + "CharacterWindow/gild_area_name"));
                Assert.Contains(Text(run, Hub + "CharacterWindow/gild_area_message"),
                    new[] { "Hello, I am Master.", "Welcome to the guild." });

                NextWeek(run);
                run.Do("click " + Hub + "EventButton/Button/gild_area_eventblowoff1");
                Assert.True(run.WaitFor(() => run.Tree("Canvas").Contains("The quest board is by the door."), 5f));
                for (int i = 0; i < 5 && Guild() == null; i++)
                {
                    run.Do("click Canvas/AdventureSceneController/ClickArea");
                    run.Wait(1f);
                }
                Assert.True(run.WaitFor(() => Guild() != null && !SceneManager.Instance.IsFading, 5f));
                run.Wait(1f);
                Assert.Equal(1, GuildStatusManager.Instance.d_EventList[1].eventReadFlag);
                Assert.False(run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").activeSelf);
            }
        }
    }
}
