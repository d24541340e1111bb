using System;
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
    /// <summary>Issue 12: party formation with presets, the item list, the shop (incl. forced sell-off).</summary>
    public class PartyShopTests
    {
        private const string Hub = "Canvas/GuildSceneController/Canvas/";
        private const string Party = "Canvas/PartySetSceneController/Canvas/";
        private const string Items = "Canvas/ItemListSceneController/Canvas/";
        private const string Shop = "Canvas/ShopSceneController/Canvas/";
        private const string ShopList = Shop + "shop_area_shoplist/";

        /// <summary>From the start: title, New game, the prologue clicked through, the guild hub.</summary>
        private static GameRun ToHub()
        {
            var run = GameRun.ToTitle();
            run.Do("click Canvas/TitleController/ButtonObject/NewGame");
            for (int i = 0; i < 40 && Shown<GuildController>() == null; i++)
            {
                run.Wait(1f);
                if (Shown<GuildController>() != null)
                {
                    break;
                }
                var choice = run.Find("Canvas/SelectObject/selection");
                run.Do(choice != null && choice.activeInHierarchy
                    ? "click Canvas/SelectObject/selection"
                    : "click Canvas/AdventureSceneController/ClickArea");
            }
            Settle(run, () => Shown<GuildController>() != null);
            return run;
        }

        private static T Shown<T>() where T : Component
        {
            var c = UnityEngine.Object.FindObjectOfType<T>();
            return c != null && c.gameObject.activeInHierarchy ? c : null;
        }

        // Waits for the condition and the end of the scene fade.
        private static void Settle(GameRun run, Func<bool> condition)
        {
            Assert.True(run.WaitFor(() => condition() && !SceneManager.Instance.IsFading, 10f));
            run.Wait(0.5f);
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

        // Members join the way the hire screen does it (issue 11): hired (dismissFlag 2), then kept
        // (0) when the hire list shows again.
        private static void HireThree()
        {
            var chara = CharaStatusManager.Instance;
            foreach (var hire in chara.s_hireCharaDic.Values.Take(3).ToList())
            {
                chara.ClickCharaHireButton(hire);
            }
            foreach (var member in chara.s_memberCharaDic.Values)
            {
                member.dismissFlag = 0;
            }
        }

        private static string Cell(string list, int slot)
        {
            return list + "ScrollView/Viewport/Content/CharaItemImage" + slot + "/ViewItemParts";
        }

        [Fact]
        public void PartyFormedByDragIsSavedAsAPresetAndLoadedBack()
        {
            using (var run = ToHub())
            {
                HireThree();
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_party");
                Settle(run, () => Shown<PartySetController>() != null);
                Assert.Equal("Choose the party members.", Text(run, Party + "CommonUI/Text/cmd_area_helptext"));

                for (int i = 0; i < 3; i++)
                {
                    Assert.True(run.Do("drag " + Cell(Party + "ItemScrollView/", i) + " " + Party + "SelectMember/party_area_pset" + (i + 1)));
                }
                var party = PartySettingManager.Instance.s_battleParty;
                var members = CharaStatusManager.Instance.s_memberCharaDic.Values.Where(m => m.dismissFlag == 0).ToList();
                Assert.Equal(members.Select(m => m.memberCharaId), party.Take(3).Select(p => p.partyCharaId));
                Assert.Equal(-1, party[3].partyCharaId);
                Assert.True(run.Find(Party + "SelectMember/party_area_pset1/party_btn_pset1_close").activeInHierarchy);
                // The members' adventurer skills are tallied for the party and copied to the flags.
                foreach (var skill in PartySettingManager.Instance.s_battleSkill.Values.Where(s => s.battleSkillId <= 15))
                {
                    Assert.Equal(skill.battleSkillCount.ToString(), GlobalManager.Instance.GetIngameVal("flg_advskill_" + skill.battleSkillId.ToString("00")));
                }
                // A member in a slot is locked in the list.
                run.Frames(1);
                Assert.False(run.Find(Cell(Party + "ItemScrollView/", 0) + "/item_image_onmouse").GetComponent<ButtonController>().IsInteractable());

                // Save to preset 1.
                run.Do("click " + Party + "RegisterParty/party_area_p1/party_btn_p1_save");
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => Notice(run) == "Saved.", 5f));
                var preset = PartySettingManager.Instance.s_battlePartyPreset[0];
                Assert.Equal(party[0].partyCharaId, preset.presetChara01Id);
                Assert.Equal(party[2].partyCharaId, preset.presetChara03Id);
                Assert.Equal(-1, preset.presetChara04Id);
                run.Wait(3f);

                // Take the second member out, then load the preset back.
                int second = party[1].partyCharaId;
                run.Do("click " + Party + "SelectMember/party_area_pset2/party_btn_pset2_close");
                Assert.Equal(-1, party[1].partyCharaId);
                run.Do("click " + Party + "RegisterParty/party_area_p1/party_btn_p1_load");
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => Notice(run) == "Loaded.", 5f));
                Assert.Equal(second, PartySettingManager.Instance.s_battleParty[1].partyCharaId);
                Assert.True(run.Find(Party + "SelectMember/party_area_pset2/party_btn_pset2_close").activeInHierarchy);
            }
        }
    }
}
