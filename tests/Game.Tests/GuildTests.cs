using System;
using System.Linq;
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

        private const string Hub = "Canvas/GuildSceneController/Canvas/";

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
            run.WaitFor(() => Guild() != null && !SceneManager.Instance.IsFading, 10f);
            run.Wait(1f);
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
            using (var run = ToHub())
            {
                var ge = GuildStatusManager.Instance.s_guildEventChara;
                foreach (var kv in ge)
                {
                    log.WriteLine(kv.Key + " file=" + kv.Value.eventScriptFile + " label=" + kv.Value.eventScriptLabel + " disp=" + kv.Value.eventDispFlag);
                }
                var b = run.Find(Hub + "EventButton/Button/gild_area_eventblowoff1").GetComponent<CaltaDex.UI.ButtonController>();
                log.WriteLine("visible " + DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_eventblowoff1").visible + " active " + b.gameObject.activeSelf);
                var list = GuildStatusManager.Instance.s_guildEventList;
                foreach (var kv in list) log.WriteLine("slot " + kv.Key + " chara " + kv.Value.sortCharaId);
                run.Do("click " + Hub + "EventButton/Button/gild_area_eventblowoff1");
                run.Wait(2f);
                log.WriteLine(run.Tree("Canvas"));
                log.WriteLine(run.Output.ToString());
            }
        }
    }
}
