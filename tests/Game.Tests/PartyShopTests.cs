/*
 * Exercises the party formation, item list and shop screens from the guild hub, checking both what
 * the screens show and the manager singletons behind them. Each test opens its own GameRun, hires
 * members through HireThree when a party is needed, reaches a screen with a side-menu click and
 * Settle, then drives it with click and drag commands on object paths built from the prefix
 * constants. After each action, gold, held items and party slots are read straight from GameRun
 * and the managers. The expected numbers assume the prologue's 500 gold and its single held sword.
 */
using System;
using System.IO;
using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using GuildMaster;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Party formation with presets, the item list, the shop (incl. forced sell-off).</summary>
    public class PartyShopTests
    {
        /// <summary>
        /// Path prefixes of each screen's canvas. ShopList nests under Shop, so the buy and sell
        /// paths below extend it.
        /// </summary>
        private const string Hub = "Canvas/GuildSceneController/Canvas/";
        private const string Party = "Canvas/PartySetSceneController/Canvas/";
        private const string Items = "Canvas/ItemListSceneController/Canvas/";
        private const string Shop = "Canvas/ShopSceneController/Canvas/";
        private const string ShopList = Shop + "shop_area_shoplist/";

        // Members join the way the hire screen does it: hired (dismissFlag 2), then kept
        // (0) when the hire list shows again.
        private static void HireThree()
        {
            // GameRun.Hire(3) returns the new members. Setting dismissFlag to 0 on each makes them
            // count as kept, which the dismissFlag == 0 filters in the tests rely on.
            foreach (var member in GameRun.Hire(3))
            {
                member.dismissFlag = 0;
            }
        }

        private static string Cell(string list, int slot)
        {
            // Builds the path of one cell's ViewItemParts in a scroll list. For example, slot 0 of
            // the party list gives Party +
            // "ItemScrollView/ScrollView/Viewport/Content/CharaItemImage0/ViewItemParts".
            return list + "ScrollView/Viewport/Content/CharaItemImage" + slot + "/ViewItemParts";
        }

        [Fact]
        public void PartyFormedByDragIsSavedAsAPresetAndLoadedBack()
        {
            using (var run = GameRun.ToHub(true))
            {
                HireThree();
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_party");
                run.Settle(() => run.Shown<PartySetController>() != null);
                Assert.Equal("Choose the party members.", run.Text(Party + "CommonUI/Text/cmd_area_helptext"));

                for (int i = 0; i < 3; i++)
                {
                    // Drags list cell i onto party slot i + 1. Do must return true for each drag.
                    Assert.True(run.Do("drag " + Cell(Party + "ItemScrollView/", i) + " " + Party + "SelectMember/party_area_pset" + (i + 1)));
                }
                var party = PartySettingManager.Instance.s_battleParty;
                var members = CharaStatusManager.Instance.s_memberCharaDic.Values.Where(m => m.dismissFlag == 0).ToList();
                // The first three party slots must hold the kept members in the dictionary's value
                // order. The fourth slot stays at -1, the id that marks an empty slot.
                Assert.Equal(members.Select(m => m.memberCharaId), party.Take(3).Select(p => p.partyCharaId));
                Assert.Equal(-1, party[3].partyCharaId);
                Assert.True(run.Find(Party + "SelectMember/party_area_pset1/party_btn_pset1_close").activeInHierarchy);
                // The members' adventurer skills are tallied for the party and copied to the flags.
                Assert.NotEmpty(PartySettingManager.Instance.s_battleSkill);
                Assert.NotEmpty(run.Find(Party + "PartySkill/PartySkillIcon1").GetComponentsInChildren<IconSkill>());
                // Only skill ids up to 15 are compared with the flags. The id is written as two
                // digits, so skill 3 is read from flg_advskill_03, and its count is compared as
                // text.
                foreach (var skill in PartySettingManager.Instance.s_battleSkill.Values.Where(s => s.battleSkillId <= 15))
                {
                    Assert.Equal(skill.battleSkillCount.ToString(), GlobalManager.Instance.GetIngameVal("flg_advskill_" + skill.battleSkillId.ToString("00")));
                }
                // A member in a slot is locked in the list.
                run.Frames(1);
                // The first list cell, whose member now sits in slot 1, must be non-interactable
                // one frame after the drags.
                Assert.False(run.Find(Cell(Party + "ItemScrollView/", 0) + "/item_image_onmouse").GetComponent<ButtonController>().IsInteractable());

                // Save to preset 1.
                run.Do("click " + Party + "RegisterParty/party_area_p1/party_btn_p1_save");
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => run.Notice() == "Saved.", 5f));
                // Preset 0 is preset 1 on screen. Its slots copy the party, and the unused fourth
                // slot is stored as -1.
                var preset = PartySettingManager.Instance.s_battlePartyPreset[0];
                Assert.Equal(party[0].partyCharaId, preset.presetChara01Id);
                Assert.Equal(party[2].partyCharaId, preset.presetChara03Id);
                Assert.Equal(-1, preset.presetChara04Id);
                run.Wait(3f);

                // Take the second member out, then load the preset back.
                int second = party[1].partyCharaId;
                run.Do("click " + Party + "SelectMember/party_area_pset2/party_btn_pset2_close");
                // Closing slot 2 empties party index 1.
                Assert.Equal(-1, party[1].partyCharaId);
                run.Do("click " + Party + "RegisterParty/party_area_p1/party_btn_p1_load");
                run.Do("click Canvas/DialogObject/YesButton");
                Assert.True(run.WaitFor(() => run.Notice() == "Loaded.", 5f));
                // The slot is read from the manager again rather than through the party local.
                Assert.Equal(second, PartySettingManager.Instance.s_battleParty[1].partyCharaId);
                Assert.True(run.Find(Party + "SelectMember/party_area_pset2/party_btn_pset2_close").activeInHierarchy);
            }
        }

        [Fact]
        public void GoLeadsToTheDungeonChoiceOnlyOnceTheTutorialQuestIsOrdered()
        {
            using (var run = GameRun.ToHub(true))
            {
                HireThree();
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_party");
                run.Settle(() => run.Shown<PartySetController>() != null);
                const string go = Party + "SelectMember/party_btn_go";
                // No member in the party: go is locked.
                Assert.False(run.Find(go).GetComponent<ButtonController>().IsInteractable());
                run.Do("drag " + Cell(Party + "ItemScrollView/", 0) + " " + Party + "SelectMember/party_area_pset1");
                run.Frames(1);
                Assert.True(run.Find(go).GetComponent<ButtonController>().IsInteractable());

                // Quest 201 neither ordered nor cleared: the tutorial notice instead of the dungeon.
                run.Do("click " + go);
                Assert.True(run.WaitFor(() => run.Notice() == "Accept a quest at the quest board.", 5f));
                Assert.NotNull(run.Shown<PartySetController>());
                // The party screen stays, and no dungeon choice opens.
                Assert.Null(run.Shown<DungeonSearchController>());
                run.Wait(3f);

                // The quest set is prepared first, then quest 201 is ordered. Ordering writes "1"
                // to $flg_quest_order201, which lets go proceed on the next click.
                QuestManager.Instance.SetQuestSet();
                QuestManager.Instance.SetQuestOrder(201);
                Assert.Equal("1", GlobalManager.Instance.GetIngameVal("$flg_quest_order201"));
                run.Do("click " + go);
                run.Settle(() => run.Shown<DungeonSearchController>() != null);
                // Reaching the dungeon choice this way sets the party-set scene-change flag.
                Assert.True(LoadSceneParam.Instance.PartySetChangeSceneFlag);
            }
        }

        [Fact]
        public void ItemListFiltersByCategorySortsAndShowsTheDetail()
        {
            using (var run = GameRun.ToHub(true))
            {
                // The prologue gave a sword; a staff, leather armor, a ring and a herb join it.
                foreach (int id in new[] { 2, 11, 21, 31 })
                {
                    ItemListManager.Instance.AddItem(id);
                }
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_item");
                run.Settle(() => run.Shown<ItemListController>() != null);
                Assert.Equal("Items held by the guild.", run.Text(Items + "CommonUI/Text/cmd_area_helptext"));

                var grid = run.Find(Items + "ItemListScrollView/itemlistScroll").GetComponent<ScrollViewController>();
                // Lists, in grid order, the ids of the active cells whose id is not 0. Hidden
                // cells and empty cells (id 0) are skipped.
                Func<int[]> shown = () => grid.GetItemList().Select(i => i.GetComponent<ItemIcon>())
                    .Where(i => i.gameObject.activeSelf && i.itemid != 0).Select(i => i.itemid).ToArray();
                // With no filter, the five items appear in id order.
                Assert.Equal(new[] { 1, 2, 11, 21, 31 }, shown());

                // Weapons only, then armor; the chosen filter is kept.
                run.Do("click " + Items + "itemlist_area_choice/Button/itemlist_btn_sort_weapon");
                // Only ids 1 and 2 count as weapons here.
                Assert.Equal(new[] { 1, 2 }, shown());
                // The cursors take their image's name once set up: weapon_on is the 7th image.
                Assert.True(run.Find(Items + "itemlist_area_choice/Image").transform.GetChild(6).gameObject.activeSelf);
                run.Do("click " + Items + "itemlist_area_choice/Button/itemlist_btn_sort_armor");
                Assert.Equal(new[] { 11 }, shown());
                // The armor filter leaves only id 11 and is stored in s_sortItem[0] as
                // selectIdValue 2.
                Assert.Equal(2, GuildStatusManager.Instance.s_sortItem[0].selectIdValue);
                run.Do("click " + Items + "itemlist_area_choice/Button/itemlist_btn_sort_all");
                Assert.Equal(5, shown().Length);

                // Sort by price (sell price, low first) through the dropdown.
                run.Do("click " + Items + "itemlist_area_sort");
                run.Do("click " + Items + "itemlist_area_sort/DropdownList/Item2");
                // Dropdown entry Item2 sorts by sell price, lowest first, giving 31, 11, 2, 1, 21,
                // and s_sortItem[0] records sortIdValue 2.
                Assert.Equal(new[] { 31, 11, 2, 1, 21 }, shown());
                Assert.Equal(2, GuildStatusManager.Instance.s_sortItem[0].sortIdValue);

                // Pointing at the sword shows its detail.
                var sword = grid.GetItemList().Select(i => i.GetComponent<ItemIcon>()).First(i => i.itemid == 1);
                // Clicking the onmouse part of the sword's icon opens the shared detail window
                // with its text, level 1 and value 200.
                run.Click(sword.GetItem(ViewItemParts.PartsType.item_image_onmouse));
                Assert.True(run.Find(Items + "DetailWindowCommon").activeInHierarchy);
                Assert.Equal("A plain iron sword.", run.Text(Items + "DetailWindowCommon/Text/info_text2"));
                Assert.Equal("1", run.Text(Items + "DetailWindowCommon/Text/area_level"));
                Assert.Equal("200", run.Text(Items + "DetailWindowCommon/Text/money_value"));

                // Pointing at an empty cell fails nothing.
                var empty = grid.GetItemList().Select(i => i.GetComponent<ItemIcon>()).First(i => i.gameObject.activeSelf && i.itemid == 0);
                // The output length before the click marks where new log text starts, so only text
                // written by this click is searched for "failed".
                int at = run.Output.ToString().Length;
                run.Click(empty.GetItem(ViewItemParts.PartsType.item_thum_bg));
                Assert.DoesNotContain("failed", run.Output.ToString().Substring(at));
            }
        }

        [Fact]
        public void ShopScrollButtonsMoveTheListATenthAPress()
        {
            using (var run = GameRun.ToHub(true))
            {
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_shop");
                run.Settle(() => run.Shown<ShopController>() != null);
                var bar = run.Find(ShopList + "ShopScrollBar/BuyScrollView").GetComponent<ScrollViewController>().ScrollbarController.ScrollbarComponent;
                // Starting from the middle, the bottom button lowers the value by a tenth to 0.4,
                // and the top button raises it back to 0.5. The checks compare to three decimal
                // places.
                bar.value = 0.5f;
                run.Do("click " + ShopList + "ShopScrollBar/shop_scroll_bottom");
                Assert.Equal(0.4, bar.value, 3);
                run.Do("click " + ShopList + "ShopScrollBar/shop_scroll_top");
                Assert.Equal(0.5, bar.value, 3);
            }
        }

        [Fact]
        public void ShopBuysWithinTheGoldInTheChosenQuantityAndSells()
        {
            using (var run = GameRun.ToHub(true))
            {
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_shop");
                run.Settle(() => run.Shown<ShopController>() != null);
                const string buy = ShopList + "ShopScrollBar/BuyScrollView/Viewport/Content/";
                const string deal = ShopList + "ShopItemList/Button/shop_area_btnchange20";
                // The guild shows 500 gold, and the deal button stays locked until something is
                // chosen.
                Assert.Equal("500", run.Text(ShopList + "ShopItemList/Text/shop_area_money"));
                Assert.False(run.Find(deal).GetComponent<ButtonController>().IsInteractable());

                // Two swords at 200: pick one, open the quantity and raise it to 2.
                run.Do("click " + buy + "it_sword/ViewItemParts/item_image_onmouse");
                run.Do("click " + buy + "it_sword/ShopPurchaseQuantity/shop_value_bg");
                run.Do("click " + buy + "it_sword/ShopPurchaseQuantity/shop_btn_value_plus");
                Assert.Equal("2", run.Text(buy + "it_sword/ShopPurchaseQuantity/shop_area_valuecount"));
                // Two swords at 200 each total 400.
                Assert.Equal("400", run.Text(ShopList + "ShopItemList/Text/shop_area_price_count"));

                // A staff (180) on top would cost more than the guild has: refused.
                run.Do("click " + buy + "it_staff/ViewItemParts/item_image_onmouse");
                // 400 plus the staff's 180 makes 580, which is over the 500 held. The notice
                // shows, and nothing is planned under key "21".
                Assert.Equal("Not enough money.", run.Notice());
                Assert.False(ItemListManager.Instance.t_planToBuy.ContainsKey("21"));
                run.Wait(3f);

                // The held count is taken before buying, so the checks hold whatever the prologue
                // left.
                int held = ItemListManager.Instance.s_holdItem.Count;
                run.Do("click " + deal);
                // 500 minus 400 leaves 100, and two items join the held list.
                Assert.Equal(100, GameRun.Gold);
                Assert.Equal(held + 2, ItemListManager.Instance.s_holdItem.Count);
                Assert.Equal("100", run.Text(ShopList + "ShopItemList/Text/shop_area_money"));

                // Sell: switch the list, pick the first held item (a sword, sold for 100).
                run.Do("click " + ShopList + "ShopItemList/Button/shop_area_btnchange10");
                // The change button switches the shop to sell mode.
                Assert.Equal(ShopMode.Sell, ShopManager.Instance.shopMode);
                run.Do("click " + ShopList + "ShopScrollBar/SellScrollView/Viewport/Content/ShopItemImage/ViewItemParts/item_image_onmouse");
                Assert.Equal("100", run.Text(ShopList + "ShopItemList/Text/shop_area_price_count"));
                run.Do("click " + deal);
                // The sword sells for 100, half its 200 price. 100 + 100 gives 200 gold, and one
                // item leaves the held list.
                Assert.Equal(200, GameRun.Gold);
                Assert.Equal(held + 1, ItemListManager.Instance.s_holdItem.Count);
            }
        }

        [Fact]
        public void ItemsOverCapacityAfterAScriptForceTheShopUntilEnoughAreSold()
        {
            using (var run = GameRun.ToHub(true))
            {
                // A script gives 30 herbs (with the prologue's sword 31, the limit is 30).
                string path = Path.Combine(Application.streamingAssetsPath, "scripts", "zz_partyshop_overflow.snr");
                // Thirty SETITEM lines, each giving one it_herb, followed by JUMPGUILD, all joined
                // with newlines.
                File.WriteAllText(path, string.Join("\n", Enumerable.Repeat("\\SETITEM(\"it_herb\",1)", 30)) + "\n\\JUMPGUILD()\n");
                try
                {
                    // The story scene is set first, then the scenario is loaded. The jump at its
                    // end lands in the shop, not the guild.
                    SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile("zz_partyshop_overflow.snr", string.Empty, string.Empty, -1, false);
                    run.Settle(() => run.Shown<ShopController>() != null);
                }
                finally
                {
                    File.Delete(path);
                }
                // One sword plus 30 herbs makes 31, one over the limit of 30. The set-item flag
                // stays on, the shop opens in sell mode, and its back button is locked.
                Assert.Equal(31, ItemListManager.Instance.s_holdItem.Count);
                Assert.True(GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag);
                Assert.Equal(ShopMode.Sell, ShopManager.Instance.shopMode);
                Assert.Equal("Too many items. Sell 1 to go back.", run.Notice());
                var back = run.Find(Shop + "CommonUI/Button/cmd_btn_back").GetComponent<ButtonController>();
                Assert.False(back.IsInteractable());
                run.Wait(3f);

                // Selling one herb brings the count to the limit: back opens and leads to the guild.
                run.Do("click " + ShopList + "ShopScrollBar/SellScrollView/Viewport/Content/ShopItemImage/ViewItemParts/item_image_onmouse");
                run.Do("click " + ShopList + "ShopItemList/Button/shop_area_btnchange20");
                run.Frames(1);
                // Selling one item brings 31 down to 30, the limit, so back is interactable one
                // frame after the sale.
                Assert.Equal(30, ItemListManager.Instance.s_holdItem.Count);
                Assert.True(back.IsInteractable());
                run.Do("click " + Shop + "CommonUI/Button/cmd_btn_back");
                run.Settle(() => run.Shown<GuildController>() != null);
                Assert.Null(run.Shown<ShopController>());
            }
        }

        [Fact]
        public void DropOnAFilledSlotReplacesTheMemberAndRecountsThePartySkills()
        {
            using (var run = GameRun.ToHub(true))
            {
                HireThree();
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_party");
                run.Settle(() => run.Shown<PartySetController>() != null);
                run.Do("drag " + Cell(Party + "ItemScrollView/", 0) + " " + Party + "SelectMember/party_area_pset1");
                // The second drag targets the same slot 1 and replaces the first member.
                run.Do("drag " + Cell(Party + "ItemScrollView/", 1) + " " + Party + "SelectMember/party_area_pset1");

                // The test relies on list cell 1 showing the second kept member in dictionary
                // order.
                var second = CharaStatusManager.Instance.s_memberCharaDic.Values.Where(m => m.dismissFlag == 0).ElementAt(1);
                Assert.Equal(second.memberCharaId, PartySettingManager.Instance.s_battleParty[0].partyCharaId);
                // Only the new member's skills count now.
                var equip = CharaStatusManager.Instance.s_equipAdvSkill[second.memberId.ToString() + second.memberCharaId.ToString()];
                var own = new[] { equip.adventureSkillId1, equip.adventureSkillId2, equip.adventureSkillId3, equip.adventureSkillId4 }.Where(id => id != 0).ToList();
                foreach (var skill in PartySettingManager.Instance.s_battleSkill.Values)
                {
                    // Each tallied count must equal how often that id appears among the new
                    // member's skills, so skills held only by the replaced member count 0.
                    Assert.Equal(own.Count(id => id == skill.battleSkillId), skill.battleSkillCount);
                }
                run.Frames(2);
                // Two frames later, slot 1 holds exactly one ImageController, so the replaced
                // member's image is gone.
                Assert.Single(run.Find(Party + "SelectMember/party_area_pset1").GetComponentsInChildren<ImageController>());

                // Closing the slot empties it and takes its skills off the tally.
                run.Do("click " + Party + "SelectMember/party_area_pset1/party_btn_pset1_close");
                Assert.Equal(-1, PartySettingManager.Instance.s_battleParty[0].partyCharaId);
                // With the only member removed, every tallied skill count falls to 0.
                Assert.All(PartySettingManager.Instance.s_battleSkill.Values, s => Assert.Equal(0, s.battleSkillCount));
                Assert.False(run.Find(Party + "SelectMember/party_area_pset1/party_btn_pset1_close").activeSelf);
            }
        }

        [Fact]
        public void ShopRefusesMoreThanTheGuildCanHold()
        {
            using (var run = GameRun.ToHub(true))
            {
                // Room for one more item only.
                GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue = ItemListManager.Instance.s_holdItem.Count + 1;
                run.Do("click " + Hub + "SideMenuPanel/gild_btn_shop");
                run.Settle(() => run.Shown<ShopController>() != null);
                const string buy = ShopList + "ShopScrollBar/BuyScrollView/Viewport/Content/";
                run.Do("click " + buy + "it_herb/ViewItemParts/item_image_onmouse");
                run.Do("click " + buy + "it_herb/ShopPurchaseQuantity/shop_value_bg");
                run.Do("click " + buy + "it_herb/ShopPurchaseQuantity/shop_btn_value_plus");
                // Raising the herb quantity to 2 would pass the limit, so the notice shows and the
                // quantity stays at 1.
                Assert.Equal("The guild cannot hold any more items.", run.Notice());
                Assert.Equal("1", run.Text(buy + "it_herb/ShopPurchaseQuantity/shop_area_valuecount"));
                run.Do("click " + ShopList + "ShopItemList/Button/shop_area_btnchange20");
                // One herb costs 30 here, so 500 minus 30 leaves 470.
                Assert.Equal(470, GameRun.Gold);
                // Full now: the buy button stays locked.
                run.Frames(1);
                // The held count has now reached the limit, so the buy button stays locked.
                Assert.False(run.Find(ShopList + "ShopItemList/Button/shop_area_btnchange20").GetComponent<ButtonController>().IsInteractable());
            }
        }
    }
}
