/*
 * Drives the guild game's adventurer screens through GameRun, building hierarchy paths from the
 * constant prefixes and checking both what the screens show and the state held in the manager
 * singletons. Each test opens a fresh run with GameRun.ToHub inside a using block. The helpers
 * chain into flows. OpenHire must come before Hire, because Hire's paths sit under the hire
 * screen. OpenDetail backs out of the hire screen when it is showing, so tests can go straight
 * from hiring to the character detail. Gold, member counts, equipment, held items and resources
 * are read directly from the managers after each step.
 */
using System.Linq;
using CaltaDex.AdvSystem;
using GuildMaster;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Adventurers (hire, dismiss, list and detail, equip, enhance).</summary>
    public class AdventurerTests
    {
        /// <summary>
        /// Scene path prefixes end in a slash because callers append object names to them directly.
        /// </summary>
        private const string Hub = "Canvas/GuildSceneController/Canvas/";
        private const string Employ = "Canvas/EmploySceneController/Canvas/";
        private const string EmployDetail = "Canvas/EmployDetailSceneController/Canvas/IconUI/";

        /// <summary>
        /// The click result is asserted here, unlike in most later steps, and Settle is given the
        /// condition that EmployController is shown before any hire-screen path is used.
        /// </summary>
        internal static void OpenHire(GameRun run)
        {
            Assert.True(run.Do("click " + Hub + "HireIcon/gild_btn_hire"));
            run.Settle(() => run.Shown<EmployController>() != null);
        }

        /// <summary>
        /// Builds the path of one list slot's hover target. The tests use "employ_scroll" for the
        /// member list and "employ_scroll2" for candidates. For example, Thumb("employ_scroll2", 4)
        /// ends in "CharaItemImage4/ViewItemParts/item_image_onmouse". Callers swap the last
        /// segment for item_thum_bg to point at the thumbnail instead.
        /// </summary>
        private static string Thumb(string list, int slot)
        {
            return Employ + "EmployScroll/" + list + "/ScrollView/Viewport/Content/CharaItemImage" + slot + "/ViewItemParts/item_image_onmouse";
        }

        // Candidate slot -> detail -> hire -> yes, back on the list.
        internal static void Hire(GameRun run, int slot)
        {
            // No step of a hire is asserted here. When the hire is refused, the detail page stays
            // open, and the first test relies on that.
            run.Do("click " + Thumb("employ_scroll2", slot));
            run.Settle(() => run.Shown<EmployDetailIconUI>() != null);
            run.Do("click " + EmployDetail + "Button/employ02_btn_koyou");
            run.Frames(2);
            run.Do("click Canvas/DialogObject/YesButton");
            // After Yes, a fixed two-second wait is used instead of a settle condition. Callers
            // then read state and the announcement text.
            run.Wait(2f);
        }

        /// <summary>
        /// Settles on both the hire screen being gone and the guild screen being shown, then
        /// reopens it. The list is therefore built again and shows earlier hires and dismissals.
        /// </summary>
        private static void BackToHubAndReopenHire(GameRun run)
        {
            run.Do("click " + Employ + "CommonUI/Button/cmd_btn_back");
            run.Settle(() => run.Shown<EmployController>() == null && run.Shown<GuildController>() != null);
            OpenHire(run);
        }

        [Fact]
        public void HirePaysGoldAddsMemberWithEquipmentAndSkills_RefusedWithoutGold()
        {
            using (var run = GameRun.ToHub())
            {
                // Starting gold is 500. Alan in candidate slot 4 costs 100, so 500 − 100 gives the
                // 400 checked below.
                Assert.Equal(500, GameRun.Gold);
                OpenHire(run);
                // Candidates in id order: Lina (150), Borg, Kira, Sera (3000), Alan (100).
                Hire(run, 4);
                Assert.Equal(400, GameRun.Gold);
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue);
                // Member 1, character 7: the list, made anew on the way back, announces and keeps him.
                Assert.Contains("Alan joined the guild.", run.Tree("Canvas"));
                // A dismissFlag of 0 marks a current member. The dismiss test checks that the same
                // entry turns to 1 rather than being removed.
                Assert.Equal(0, CharaStatusManager.Instance.s_memberCharaDic["17"].dismissFlag);
                var equip = CharaStatusManager.Instance.s_equipItem["17"];
                Assert.Equal(1, equip.equipWeaponItem);
                Assert.Equal(11, equip.equipArmorItem);
                // A hold key is the item number plus "_1". The sword's hold must exist and carry
                // the id stored in equipWeapon.
                Assert.True(ItemListManager.Instance.s_holdItem.ContainsKey(equip.equipWeapon + "_1"));
                Assert.Equal(1, CharaStatusManager.Instance.s_equipCombatSkill["17"].combatSkillId1);
                Assert.Equal(1, CharaStatusManager.Instance.s_equipAdvSkill["17"].adventureSkillId1);
                // His sword and armour are given once (the prologue's sword is hold 1), and their
                // bonuses counted once.
                Assert.Equal(3, ItemListManager.Instance.s_holdItem.Count);
                // An extAtkValue of 10 is the sword's attack counted once. Granting the sword
                // twice would give 20, and would also give a hold count of 5 instead of 3.
                Assert.Equal(10, CharaStatusManager.Instance.s_statusChangeValueDic["17"].extAtkValue);

                // Sera in slot 3 costs 3000, more than the 400 left, so gold and the member count
                // stay unchanged and the refusal text appears.
                Hire(run, 3);
                Assert.Equal(400, GameRun.Gold);
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue);
                Assert.Contains("Not enough money.", run.Tree("Canvas"));

                // Refused, the page stays; its back button opens the list anew, which leaves the hired
                // one out of the candidates and holds him among the members.
                run.Do("click " + EmployDetail + "Button/employ02_btn_back");
                run.Settle(() => run.Shown<EmployDetailIconUI>() == null && run.Shown<EmployController>() != null);
                // The tree text is split at "employ_scroll2". The text before it covers the member
                // list and the text after it covers the candidates, which holds only while the
                // member scroll comes first in the tree.
                string tree = run.Tree(Employ + "EmployScroll");
                Assert.Contains("chara/icon_chara_select_alan", tree.Substring(0, tree.IndexOf("employ_scroll2")));
                Assert.DoesNotContain("chara/icon_chara_select_alan", tree.Substring(tree.IndexOf("employ_scroll2")));
                Assert.Contains("\"400\"", run.Tree(Employ + "IconUI/Text"));

                // A full guild takes no one more, as its greyed hire button shows.
                GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue = 1;
                CharaStatusManager.Instance.ClickCharaHireButton(CharaStatusManager.Instance.s_hireCharaDic.Values.First(h => h.hireCharaId == 3));
                Assert.Single(CharaStatusManager.Instance.s_memberCharaDic);
            }
        }

        [Fact]
        public void DismissFlagsMemberAndFreesEquipment()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                Hire(run, 4);
                // Lina is hired as a second member, because the last member cannot be dismissed,
                // as DismissRefusedForTheLastMember shows.
                Hire(run, 0);
                Assert.Equal(2, GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue);
                // The hold key is captured now because the "17" equipment entry is removed by the
                // dismissal.
                string hold = CharaStatusManager.Instance.s_equipItem["17"].equipWeapon + "_1";
                BackToHubAndReopenHire(run);

                // Member list slot 0 is Alan (member 1, announced on opening).
                run.Do("click " + Thumb("employ_scroll", 0));
                run.Settle(() => run.Shown<EmployDetailIconUI>() != null);
                Assert.Contains("\"Alan\"", run.Tree(EmployDetail + "Text"));
                // The kaiko button opens the confirmation dialog whose text is checked two frames
                // later.
                run.Do("click " + EmployDetail + "Button/employ02_btn_kaiko");
                run.Frames(2);
                Assert.Contains("Dismiss Alan?", run.Tree("Canvas/DialogObject"));
                run.Do("click Canvas/DialogObject/YesButton");
                run.Wait(2f);

                // The list, made anew on the way back, names him and lets him go.
                Assert.Contains("Alan left the guild.", run.Tree("Canvas"));
                // The member entry stays with its flag set to 1. The count drops from 2 to 1, the
                // equipment record goes away, and the sword's hold is marked unequipped so others
                // may wear it.
                Assert.Equal(1, CharaStatusManager.Instance.s_memberCharaDic["17"].dismissFlag);
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue);
                Assert.False(CharaStatusManager.Instance.s_equipItem.ContainsKey("17"));
                Assert.Equal(0, ItemListManager.Instance.s_holdItem[hold].itemEquipFlag);

                // Opened again: he is off the member list.
                BackToHubAndReopenHire(run);
                string members = run.Tree(Employ + "EmployScroll/employ_scroll");
                // "alan" must be absent from the member scroll only. Lina, still a member, must
                // remain.
                Assert.DoesNotContain("icon_chara_select_alan", members);
                Assert.Contains("icon_chara_select_lina", members);
            }
        }

        private const string List = "Canvas/AdventurerListSceneController/Canvas/";
        private const string Detail = "Canvas/AdventureDetailController/Canvas/";

        // Hub -> character list -> the member in list slot `slot` -> detail.
        internal static void OpenDetail(GameRun run, int slot)
        {
            // The side menu is on the guild hub, so an open hire screen is closed first. Without
            // this step the character button click would target a screen that is not showing.
            if (run.Shown<EmployController>() != null)
            {
                run.Do("click " + Employ + "CommonUI/Button/cmd_btn_back");
                run.Settle(() => run.Shown<EmployController>() == null && run.Shown<GuildController>() != null);
            }
            run.Do("click " + Hub + "SideMenuPanel/gild_btn_character");
            run.Settle(() => run.Shown<AdventurerListController>() != null);
            run.Do("click " + List + "CharaList/ItemScrollView/ScrollView/Viewport/Content/CharaItemImage" + slot + "/ViewItemParts/item_image_onmouse");
            run.Settle(() => run.Shown<AdventurerDetailController>() != null);
        }

        private static string Shows(GameRun run, string text)
        {
            // Cuts the label's tree line from its first quote and strips the quotes, so a line
            // ending in "28" yields 28. A line with no quote makes IndexOf return -1, and
            // Substring then throws ArgumentOutOfRangeException.
            string line = run.Tree(Detail + "StatusUI/Text/" + text).Trim();
            return line.Substring(line.IndexOf('"')).Trim('"');
        }

        // The grid cell of the held item (hold number), as the host names it.
        private static string Cell(int holdNumber)
        {
            // Grid cells are named by the icon object, not by hold number, so the icon whose id
            // matches is looked up first. Null entries are skipped, and First throws
            // InvalidOperationException if no icon has that id.
            var icon = ContentItemManager.Instance.ItemListContent.First(i => i != null && i.id == holdNumber);
            return Detail + "EquipItemArea/ItemScrollView/ScrollView/Viewport/Content/" + icon.name + "/ViewItemParts/item_image_onmouse";
        }

        [Fact]
        public void ListAndDetailShowStatsSkillsEquipment_PageAndSort()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                Hire(run, 4);
                Hire(run, 0);
                OpenDetail(run, 0);

                // Alan: 18 attack + 10 of his sword, 14 defence + 5 of his leather armour.
                Assert.Equal("Alan", Shows(run, "adv02_area_charaname"));
                Assert.Equal("28", Shows(run, "adv02_area_atk"));
                Assert.Equal("19", Shows(run, "adv02_area_def"));
                Assert.Equal("Human", Shows(run, "adv02_area_race"));
                string buttons = run.Tree(Detail + "StatusUI/Button");
                Assert.Contains("icon_cs_slash  [image: icon/icon_cs_slash]", buttons);
                Assert.Contains("icon_as_scout", buttons);
                Assert.Contains("weapon  [image: icon/icon_it_sword]", buttons);
                Assert.Contains("armor  [image: icon/icon_it_leather]", buttons);

                // The grid holds what Alan may wear: the prologue's sword (hold 1), his sword and
                // armour (2, 3). Sorted by defence, the armour comes first.
                var grid = run.Shown<EquipItemArea>().scrollView.GetScrollView();
                // The default order puts hold 1 first. After Item4 is chosen in the sort dropdown,
                // hold 3, the armour, comes first, and the choice is stored as sortIdValue 4 in
                // s_sortItem[1].
                Assert.Equal(1, ((ItemIcon)grid.GetItemList()[0]).id);
                run.Do("click " + Detail + "EquipItemArea/adv02_area_sort");
                // Checks that the dropdown has opened with an Item4 entry before that entry is
                // clicked.
                Assert.Contains("Item4  [image: common/", run.Tree(Detail + "EquipItemArea/adv02_area_sort"));
                run.Do("click " + Detail + "EquipItemArea/adv02_area_sort/DropdownList/Item4");
                Assert.Equal(3, ((ItemIcon)grid.GetItemList()[0]).id);
                Assert.Equal(4, GuildStatusManager.Instance.s_sortItem[1].sortIdValue);

                // The weapon filter leaves the two swords.
                run.Do("click " + Detail + "DetailChoice/Button/adv02_btn_sort_weapon");
                // Only active icons count. They are ordered so the check does not depend on grid
                // order, and the filter hides hold 3, the armour.
                var shown = ContentItemManager.Instance.ItemListContent.Where(i => i.gameObject.activeSelf).Select(i => i.id).OrderBy(i => i);
                Assert.Equal(new[] { 1, 2 }, shown);

                // The next page is Lina.
                run.Do("click " + Detail + "StatusUI/Button/adv02_btn_right");
                Assert.Equal("Lina", Shows(run, "adv02_area_charaname"));
                Assert.Equal("Elf", Shows(run, "adv02_area_race"));
            }
        }

        [Fact]
        public void EquipAndUnequipByDragRecomputeStats()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                Hire(run, 4);
                OpenDetail(run, 0);
                Assert.Equal("28", Shows(run, "adv02_area_atk"));

                // Unequip the sword: attack back to Alan's own 18, the slot empty.
                run.Do("click " + Detail + "StatusUI/Button/adv02_btn_equip_weapon_onmouse");
                Assert.Equal("18", Shows(run, "adv02_area_atk"));
                Assert.Equal(0, CharaStatusManager.Instance.s_equipItem["17"].equipWeapon);
                Assert.Equal(0, CharaStatusManager.Instance.s_statusChangeValueDic["17"].extAtkValue);
                Assert.DoesNotContain("icon_it_sword", run.Tree(Detail + "StatusUI/Button/adv02_area_equip_weapon"));

                // Drag the prologue's sword (hold 1) onto the weapon slot.
                run.Do("drag " + Cell(1) + " " + Detail + "StatusUI/Button/adv02_area_equip_weapon");
                Assert.Equal("28", Shows(run, "adv02_area_atk"));
                var equip = CharaStatusManager.Instance.s_equipItem["17"];
                Assert.Equal(1, equip.equipWeapon);
                Assert.Equal(10, CharaStatusManager.Instance.s_statusChangeValueDic["17"].extAtkValue);
                // Hold 1 is now marked worn. Hold 2, Alan's own sword, stays unworn after the
                // earlier unequip. Both swords give 10 attack, so the total is again 18 + 10 = 28.
                Assert.Equal(1, ItemListManager.Instance.s_holdItem["1_1"].itemEquipFlag);
                Assert.Equal(0, ItemListManager.Instance.s_holdItem["2_1"].itemEquipFlag);
                Assert.Contains("weapon  [image: icon/icon_it_sword]", run.Tree(Detail + "StatusUI/Button/adv02_area_equip_weapon"));
            }
        }

        // Resources the dungeon would bring, and the training ground raised to level 2 (the cap of
        // physical combat skills).
        private static void GiveResources()
        {
            // Writes straight into manager state instead of going through a dungeon, and sets
            // s_structureStatus[2] to level 2.
            GuildStatusManager.Instance.s_structureStatus[2].structLevel = 2;
            GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue = 30;
            GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue = 20;
        }

        [Fact]
        public void EnhanceSkillSpendsResources()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                Hire(run, 4);
                OpenDetail(run, 0);

                // Without resources the reinforce button is shown but cannot be pressed.
                run.Do("click " + Detail + "StatusUI/Button/adv02_area_combskill/icon_cs_slash");
                // The assertion passes if the click reports failure or if no dialog appears.
                // Either result means the enhancement did not start.
                Assert.False(run.Do("click " + Detail + "DetailWindowCommon/ReinforceButton") && run.Shown<CaltaDex.UI.DialogObjectController>() != null);
                // The detail window is closed before the second attempt so the skill icon can be
                // clicked again.
                run.Do("click " + Detail + "DetailWindowCommon/BackPanel");

                GiveResources();
                run.Do("click " + Detail + "StatusUI/Button/adv02_area_combskill/icon_cs_slash");
                run.Do("click " + Detail + "DetailWindowCommon/ReinforceButton");
                Assert.Contains("Enhance Slash?", run.Tree("Canvas/DialogObject"));
                run.Do("click Canvas/DialogObject/YesButton");
                run.Frames(2);

                Assert.Equal(2, CharaStatusManager.Instance.s_equipCombatSkill["17"].combatSkillLevel1);
                // Enhancing from level 1 to 2 cost 10 of the first resource (30 → 20) and 5 of the
                // second (20 → 15).
                Assert.Equal(20, GameRun.Resource("R_鉱石"));
                Assert.Equal(15, GameRun.Resource("R_マナ"));
                Assert.Contains("Level  \"2\"", run.Tree(Detail + "StatusUI/Button/adv02_area_combskill"));
                Assert.Contains("Slash was enhanced.", run.Tree("Canvas"));
            }
        }

        [Fact]
        public void EnhanceItemSpendsResources()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                Hire(run, 4);
                OpenDetail(run, 0);
                GiveResources();
                // Alan's sword (hold 2) in the grid, then the reinforce button.
                run.Do("click " + Cell(2));
                run.Do("click " + Detail + "DetailWindowCommon/ReinforceButton");
                Assert.Contains("Enhance Sword?", run.Tree("Canvas/DialogObject"));
                run.Do("click Canvas/DialogObject/YesButton");
                run.Frames(2);

                Assert.Equal(2, ItemListManager.Instance.s_holdItem["2_1"].itemLevelValue);
                // The sword's enhancement cost 5 (30 → 25) and 3 (20 → 17). Its attack bonus rises
                // from 10 to 13 while it is worn.
                Assert.Equal(25, GameRun.Resource("R_鉱石"));
                Assert.Equal(17, GameRun.Resource("R_マナ"));
                // The worn sword's new attack (13) counts at once.
                Assert.Equal(13, CharaStatusManager.Instance.s_statusChangeValueDic["17"].extAtkValue);
                Assert.Contains("Sword was enhanced.", run.Tree("Canvas"));
            }
        }

        [Fact]
        public void CandidateValuesCountEveryStartingItem_PagingClearsTheSlots()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                // Borg (list slot 1): a mace (atk 8, def 1), chain mail (def 10) and a ring.
                var borg = CharaStatusManager.Instance.d_hireCharaData[4];
                // Listed again, as each month's first week does, he keeps his values.
                int hp = borg.hireHpValue;
                // hireHpValue is compared across a second SetHireChara call, so listing again must
                // not change a listed candidate's values.
                CharaStatusManager.Instance.SetHireChara();
                Assert.Equal(hp, borg.hireHpValue);
                // The expected totals are base attack + 8 for the mace and base defence + 1 + 10
                // for the mace and chain mail, so the ring adds to neither.
                string atk = (borg.hireAtkValue + 8).ToString(), def = (borg.hireDefValue + 11).ToString();
                // Pointing at the thumbnail fills the list's status panel.
                run.Do("click " + Thumb("employ_scroll2", 1).Replace("item_image_onmouse", "item_thum_bg"));
                Assert.Equal(atk, run.Text(Employ + "StatusUI/Text/employ_area_atk_max"));
                Assert.Equal(def, run.Text(Employ + "StatusUI/Text/employ_area_def_max"));
                run.Do("click " + Thumb("employ_scroll2", 1));
                run.Settle(() => run.Shown<EmployDetailIconUI>() != null);
                Assert.Equal(atk, run.Text(EmployDetail + "Text/employ02_area_atk"));
                Assert.Equal(def, run.Text(EmployDetail + "Text/employ02_area_def"));

                // Next page: Kira, a bow and leather armour, no accessory.
                run.Do("click " + EmployDetail + "Button/employ02_btn_right");
                run.Frames(1);
                Assert.Contains("\"Kira\"", run.Tree(EmployDetail + "Text"));
                // Kira has a weapon but no accessory, so an empty acc1 slot proves that paging
                // cleared Borg's ring icon instead of leaving it behind.
                Assert.Equal(1, run.Find(EmployDetail + "employ02_area_equip_weapon").transform.childCount);
                Assert.Equal(0, run.Find(EmployDetail + "employ02_area_equip_acc1").transform.childCount);
            }
        }

        [Fact]
        public void PointingAtAnEmptyHireSlotFailsNothing()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                // No member yet: member slot 0 is empty; candidate slot 7 is past the five candidates.
                int at = run.Output.ToString().Length;
                run.Do("click " + Thumb("employ_scroll", 0).Replace("item_image_onmouse", "item_thum_bg"));
                run.Do("click " + Thumb("employ_scroll2", 7).Replace("item_image_onmouse", "item_thum_bg"));
                Assert.DoesNotContain("failed", run.Output.ToString().Substring(at));
            }
        }

        [Fact]
        public void DismissRefusedForTheLastMember()
        {
            using (var run = GameRun.ToHub())
            {
                OpenHire(run);
                Hire(run, 4);
                BackToHubAndReopenHire(run);
                run.Do("click " + Thumb("employ_scroll", 0));
                run.Settle(() => run.Shown<EmployDetailIconUI>() != null);

                // Output length is recorded so that only the text written by the kaiko click is
                // searched for "refused".
                int at = run.Output.ToString().Length;
                run.Do("click " + EmployDetail + "Button/employ02_btn_kaiko");
                Assert.Contains("refused", run.Output.ToString().Substring(at));
                Assert.Null(run.Shown<CaltaDex.UI.DialogObjectController>());

                // The rule itself refuses too.
                CharaStatusManager.Instance.ClickCharaDismissalButton(CharaStatusManager.Instance.s_memberCharaDic["17"]);
                Assert.Equal(0, CharaStatusManager.Instance.s_memberCharaDic["17"].dismissFlag);
                Assert.Equal(1, GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue);
            }
        }
    }
}
