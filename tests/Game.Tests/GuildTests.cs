using System;
using CaltaDex.AdvSystem;
using GuildMaster;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class GuildTests
    {
        private readonly ITestOutputHelper log;

        public GuildTests(ITestOutputHelper log)
        {
            this.log = log;
        }

        /// <summary>
        /// Title up, new-game state as the title's New game sets it, then the guild as
        /// \JUMPGUILD (no argument) enters it.
        /// </summary>
        private static GameRun ToGuild()
        {
            var run = GameRun.ToTitle();
            run.Title.ClearGameList();
            SceneManager.Instance.SetScene(new GuildSceneController(), SceneManager.FadeType.Black);
            GuildStatusManager.Instance.ChangeVariableValue();
            ItemListManager.Instance.SetAddShopList();
            run.WaitFor(() => Guild() != null && !SceneManager.Instance.IsFading, 10f);
            run.Frames(2);
            return run;
        }

        private static GuildController Guild()
        {
            var guild = UnityEngine.Object.FindObjectOfType<GuildController>();
            return guild != null && guild.gameObject.activeInHierarchy ? guild : null;
        }

        [Fact]
        public void Probe()
        {
            using (var run = ToGuild())
            {
                log.WriteLine(run.Tree());
                log.WriteLine(run.Output.ToString());
                Assert.NotNull(Guild());
            }
        }
    }
}
