/*
 * Handles what happens when the character steps onto a dungeon map tile. CheckCollision is the
 * entry point. It records the tile as reached on the current floor and checks the first event
 * layer. It then runs the second layer's object checks in a fixed order: trap, lock, chest, mine,
 * fish, gather, monster. Next it marks hide-area entries as passed once no object of the listed
 * kinds sits on the tile, and last it checks battle damage. All game state lives in the
 * DungeonManager, GuildStatusManager, BattleSettingManager and LoadSceneParam singletons. Init
 * must run before a lock or monster tile is reached, because those checks use chara and
 * controller.
 */
using System.Linq;
using UnityEngine;
using CaltaDex;
using Resource;
using Resource.TiledMap;
using CaltaDex.UI;
using DG.Tweening;

namespace GuildMaster
{
    /// <summary>
    /// Must sit on the same GameObject as the TiledMapCreator, since both Init and CheckCollision
    /// fetch it with GetComponent.
    /// </summary>
    public class MapDungeon_Collision : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Supplies the two event layers (event01List, event02List) and the tile objects in
        /// tile_event02, which is keyed by tile index. It is set in Init, or lazily by
        /// CheckCollision.
        /// </summary>
        Resource.TiledMap.TiledMapCreator mapCreater;
        /// <summary>
        /// Frozen through isStop while a lock notice is open, and moved back to oldPos when no
        /// notice window can be created.
        /// </summary>
        DungeonMapCharaController chara;
        /// <summary>
        /// Its buttonList is made non-interactive when a monster encounter starts.
        /// </summary>
        MapResearchController controller;

        /// <summary>
        /// Finds both objects by hierarchy path. GameObject.Find returns null for a missing or
        /// inactive object, and calling GetComponent on that null throws, so the scene must already
        /// contain MapResearchController and its Character child.
        /// </summary>
        public void Init()
        {
            mapCreater =GetComponent<Resource.TiledMap.TiledMapCreator>();
            chara = GameObject.Find("MapResearchController/Character").GetComponent<DungeonMapCharaController>();
            controller = GameObject.Find("MapResearchController").GetComponent<MapResearchController>();
        }

        /// <summary>
        /// playerFieldIndex is a tile position. It is matched against FieldData.index and saved as
        /// floorTileId. Each FieldData also carries a floorId, which is the tip id that the dungeon
        /// object lists match on tipIdValue.
        /// </summary>
        public void CheckCollision(int playerFieldIndex)
        {
            // This lazy lookup lets the method run before Init, but CheckLock and CheckMonster
            // still need the fields that only Init sets.
            if (mapCreater == null)
            {
                mapCreater = GetComponent<Resource.TiledMap.TiledMapCreator>();
            }

            DungeonSaveData.D_SelectDungeon d_select = DungeonManager.Instance.d_selectDungeon;

            int floor = d_select.dungeonFloorId;

            // Records each tile at most once per floor. For example, stepping on tile 42 of floor
            // 3 twice adds one entry, because the second visit finds the existing one.
            var a_Achieve = DungeonManager.Instance.s_AchieveArea.FindAll(x => x.dungeonFloorId == floor);
            var Achieve = a_Achieve.Find(p => p.floorTileId == playerFieldIndex);
            if (Achieve == null)
            {
                DungeonManager.Instance.Set_AchieveArea(d_select.dungeonFloorId,playerFieldIndex);
            }

            // First layer: a tile with data here is passed to CheckEventList with the floor id.
            var nowFieldData = mapCreater.event01List.Find(p => p.index == playerFieldIndex);
            if (nowFieldData != null)
            {
                CheckEventList(nowFieldData, floor);
            }

            // Second layer: the checks below run in this order. A lock can push the character
            // back, and a monster only triggers when no chest shares its tip id.
            var nowField = mapCreater.event02List.Find(p => p.index == playerFieldIndex);
            if (nowField != null)
            {
                CheckTrap(nowField,floor);
                CheckLock(nowField, floor);
                CheckChest(nowField, floor);
                CheckMine(nowField, floor);
                CheckFish(nowField, floor);
                CheckGather(nowField, floor);
                CheckMonster(nowField, floor);
                // From here on, index is the tile's tip id (FieldData.floorId), not the tile
                // position. The six object lookups below match any floor, while the hide lookups
                // are narrowed to the current floor.
                int index = nowField.floorId;
                int floorID = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
                var trap = DungeonManager.Instance.d_trapList.Find(p => p.tipIdValue == index);
                var chest = DungeonManager.Instance.d_chestList.Find(p => p.tipIdValue == index);
                var fish = DungeonManager.Instance.d_fishList.Find(p => p.tipIdValue == index);
                var mine = DungeonManager.Instance.d_mineList.Find(p => p.tipIdValue == index);
                var gather = DungeonManager.Instance.d_gatherList.Find(p => p.tipIdValue == index);
                // The enemy collection is a key/value collection that is turned into a list of
                // pairs. When no pair matches, Find returns a default pair, so enemy comes out
                // null.
                var enemy = DungeonManager.Instance.d_enemyList.ToList().Find(p => p.Value.tipIdValue == index).Value;
                var S_hide = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorID);
                var hideField = S_hide.Find(p => p.tipIdValue == index);
                // An unpassed hide entry flips to passed only when no trap, chest, enemy, fish,
                // mine or gather is listed for this tip id. Locks are not among them. For example,
                // tip 12 with none of the six listed gets passFlag 1, and later
                // chest/mine/fish/gather checks on that tip id stop early.
                if(hideField != null && hideField.passFlag == 0)
                {
                    if(trap == null && chest == null && enemy == null && fish == null && mine == null && gather == null)
                    {
                        hideField.passFlag = 1;
                    }
                }
                // The same rule applies to s_nowHideArea, the second hide list, which the chest,
                // mine, fish, gather and monster checks consult.
                var S_hideNow = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorID);
                var nowHide = S_hideNow.Find(p => p.tipIdValue == index);
                if (nowHide != null && nowHide.passFlag == 0)
                {
                    if (trap == null && chest == null && enemy == null && fish == null && mine == null && gather == null)
                    {
                        nowHide.passFlag = 1;
                    }
                }
            }

            // Runs on every call, whether or not either layer had data for the tile.
            DamageCheck();
        }

        /// <summary>
        /// Plays only when the name exists in the system SE database; unknown names are silently
        /// ignored. The sound is loaded into slot 0 and slot 0 is played, so each call replaces
        /// whatever that slot held.
        /// </summary>
        private void SetSePlay(string soundName)
        {
            DataBaseHolder dataBase = GameManager.Instance.AdvSystemCore.DatabaseHolder;
            System_SE sysSE = dataBase.GetSysSEDB(soundName);

            if (sysSE != null)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(soundName, 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
            }
        }

        private void CheckTrap(FieldData fielddata,int floorId)
        {
            var traps = DungeonManager.Instance.d_trapList.FindAll(p => p.dungeonFloorId == floorId);

            var trap = traps.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);
            var HideMemory = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var memoryArea = HideMemory.Find(p => p.tipIdValue == fielddata.floorId);

            // A trap is only considered when the floor's hide entry for its tip id is absent or
            // unpassed, and while its clearFlag is false.
            if (trap != null)
            {
                if (hideArea != null && hideArea.passFlag == 1)
                {
                    return;
                }
                if (memoryArea != null && memoryArea.passFlag == 1)
                {
                    return;
                }
                if (trap.clearFlag == false)
                {
                    if (trap.targetValue == 0)
                    {
                    }
                    else if (trap.targetValue == 1)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the tile has a lock and its hide entry is absent or unpassed. clearFlag 0
        /// means still locked, and 1 means openable. Any other value matches neither block, so
        /// nothing happens.
        /// </summary>
        private void CheckLock(FieldData fielddata,int floorId)
        {
            var locks = DungeonManager.Instance.d_lockList.FindAll(x => x.dungeonFloorId == floorId);
            var lockst = locks.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);

            if (lockst != null && (hideArea == null || hideArea.passFlag == 0))
            {
                if (lockst.clearFlag == 0)
                {
                    // tipSkillId picks the sound: 5, 9 and 11 each have a paired locked and opened
                    // variant. Other ids show the notice without a sound.
                    if (lockst.tipSkillId == 5)
                    {
                        SetSePlay("map_unlock");
                    }
                    if (lockst.tipSkillId == 9)
                    {
                        SetSePlay("map_dispel");
                    }
                    if (lockst.tipSkillId == 11)
                    {
                        SetSePlay("map_strength");
                    }
                    // The lock's dispMassage text is shown in a notice window parented under the
                    // Canvas object.
                    DialogManager rewindDialog = new DialogManager();
                    NoticeWindowController rewindcontroller = rewindDialog.NoticeCreate(lockst.dispMassage, GameObject.Find("Canvas"));
                    if (rewindcontroller != null)
                    {
                        // Stops the character until the notice is closed; the end event clears the
                        // flag.
                        chara.isStop = true;
                        rewindcontroller.SetEndEvent(() =>
                        {
                            chara.isStop = false;

                            return;
                        });
                    }
                    else
                    {
                        // Without a window, the character is put back at oldPos, so a locked tile
                        // cannot be entered.
                        chara.transform.position = chara.oldPos;
                    }
                }
                // Opening plays the matching sound and shows the message. The unlock is recorded,
                // and the tile object hidden, only after the notice closes.
                if (lockst.clearFlag == 1)
                {
                    if (lockst.tipSkillId == 5)
                    {
                        SetSePlay("map_openunlock");
                    }
                    if (lockst.tipSkillId == 9)
                    {
                        SetSePlay("map_opendispel");
                    }
                    if (lockst.tipSkillId == 11)
                    {
                        SetSePlay("map_openstrength");
                    }

                    DialogManager rewindDialog = new DialogManager();
                    NoticeWindowController rewindcontroller = rewindDialog.NoticeCreate(lockst.dispMassage, GameObject.Find("Canvas"));
                    if (rewindcontroller != null)
                    {
                        chara.isStop = true;
                        rewindcontroller.SetEndEvent(() =>
                        {
                            chara.isStop = false;
                            // Set_UnlockDataList takes the tip id. tile_event02, however, is keyed
                            // by tile position, and the ContainsKey guard avoids a
                            // KeyNotFoundException when no object was drawn there.
                            DungeonManager.Instance.Set_UnlockDataList(floorId, fielddata.floorId);
                            if (mapCreater.tile_event02.ContainsKey(fielddata.index))
                            {
                                mapCreater.tile_event02[fielddata.index].SetActive(false);
                            }
                            return;
                        });
                    }
                    else
                    {
                        // With no window, the unlock is applied at once and the character is
                        // released.
                        chara.isStop = false;
                        DungeonManager.Instance.Set_UnlockDataList(floorId, fielddata.floorId);
                        if (mapCreater.tile_event02.ContainsKey(fielddata.index))
                        {
                            mapCreater.tile_event02[fielddata.index].SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the chest's item to the backpack. An s_hideArea entry takes precedence over an
        /// s_nowHideArea entry when both exist.
        /// </summary>
        private void CheckChest(FieldData fielddata, int floorId)
        {
            var chests = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
            var chest = chests.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);
            var HideMemory = DungeonManager.Instance.s_nowHideArea.FindAll(p => p.dungeonFloorId == floorId);
            var memoryArea = HideMemory.Find(p => p.tipIdValue == fielddata.floorId);
            if (chest != null)
            {
                // With a hide entry, the item is given only while that entry is unpassed and
                // mimickFlag is 0.
                if (hideArea != null)
                {
                    if (hideArea.passFlag == 0)
                    {
                        if (chest.mimickFlag == 0)
                        {
                            BattleSettingManager.Instance.SetBackpackItem(chest.itemId);
                        }
                    }
                }
                else if (memoryArea != null)
                {
                    if (memoryArea.passFlag == 0)
                    {
                        if (chest.mimickFlag == 0)
                        {
                            BattleSettingManager.Instance.SetBackpackItem(chest.itemId);
                        }
                    }
                }
                else
                {
                    // With neither hide entry, the item is given whatever mimickFlag holds. For
                    // example, a chest with mimickFlag 1 and no hide entries still yields its
                    // item.
                    BattleSettingManager.Instance.SetBackpackItem(chest.itemId);
                }
            }
        }

        /// <summary>
        /// Hands out the mine's rewards unless an s_hideArea or s_nowHideArea entry for its tip id
        /// is already passed. Both lists are checked, and either one can stop it.
        /// </summary>
        private void CheckMine(FieldData fielddata, int floorId)
        {
            var mines = DungeonManager.Instance.d_mineList.FindAll(x => x.dungeonFloorId == floorId);
            var mine = mines.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);
            var HideMemory = DungeonManager.Instance.s_nowHideArea.FindAll(p => p.dungeonFloorId == floorId);
            var memoryArea = HideMemory.Find(p => p.tipIdValue == fielddata.floorId);
            if (mine != null)
            {
                if (hideArea != null && hideArea.passFlag == 1)
                {
                    return;
                }
                if (memoryArea != null && memoryArea.passFlag == 1)
                {
                    return;
                } 

                //資材取得
                var eventItem = DungeonManager.Instance.d_eventRewardResource.FindAll(x => x.tipIdValue == mine.tipIdValue);
                // Every resource reward row with the mine's tip id counts; several rows for one
                // resource add up. The resource is found by its category's definename, and the
                // dictionary indexer throws if that name is missing.
                foreach (var item in eventItem)
                {
                    var mResource = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(item.rewardResouceId);
                    int resourceItem = GuildStatusManager.Instance.s_guildResourceItem[mResource.definename].resouceValue + item.rewardResouceValue;

                    // Resource stock is capped at 999. For example, 995 held plus a reward of 10
                    // gives 999, not 1005.
                    if (resourceItem > 999)
                    {
                        resourceItem = 999;
                    }
                    GuildStatusManager.Instance.s_guildResourceItem[mResource.definename].resouceValue = resourceItem;
                }
                //アイテム取得
                var eventItems = DungeonManager.Instance.d_eventRewardItem.FindAll(x => x.tipIdValue == mine.tipIdValue);
                // Each item reward row adds one backpack item. No cap is applied here.
                foreach (var item in eventItems)
                {
                    BattleSettingManager.Instance.SetBackpackItem(item.rewardItemId);
                }
            }
        }

        /// <summary>
        /// Works like CheckMine, but the reward rows are matched on the fishing spot's tip id.
        /// </summary>
        private void CheckFish(FieldData fielddata, int floorId)
        {
            var fishs = DungeonManager.Instance.d_fishList.FindAll(x => x.dungeonFloorId == floorId);
            var fish = fishs.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);
            var HideMemory = DungeonManager.Instance.s_nowHideArea.FindAll(p => p.dungeonFloorId == floorId);
            var memoryArea = HideMemory.Find(p => p.tipIdValue == fielddata.floorId);
            if (fish != null)
            {
                if (hideArea != null && hideArea.passFlag == 1)
                {
                    return;
                }
                if (memoryArea != null && memoryArea.passFlag == 1)
                {
                    return;
                }

                //資材取得
                var eventItem = DungeonManager.Instance.d_eventRewardResource.FindAll(x => x.tipIdValue == fish.tipIdValue);
                foreach (var item in eventItem)
                {
                    var mResource = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(item.rewardResouceId);
                    // The same 999 cap applies: current value plus reward, clamped before writing
                    // back.
                    int resourceItem = GuildStatusManager.Instance.s_guildResourceItem[mResource.definename].resouceValue + item.rewardResouceValue;

                    if (resourceItem > 999)
                    {
                        resourceItem = 999;
                    }
                    GuildStatusManager.Instance.s_guildResourceItem[mResource.definename].resouceValue = resourceItem;
                }
                //アイテム取得
                var eventItems = DungeonManager.Instance.d_eventRewardItem.FindAll(x => x.tipIdValue == fish.tipIdValue);
                foreach (var item in eventItems)
                {
                    BattleSettingManager.Instance.SetBackpackItem(item.rewardItemId);
                }
            }
        }

        /// <summary>
        /// Works like CheckMine and CheckFish, but the reward rows are matched on the gathering
        /// spot's tip id.
        /// </summary>
        private void CheckGather(FieldData fielddata, int floorId)
        {
            var gathers = DungeonManager.Instance.d_gatherList.FindAll(x => x.dungeonFloorId == floorId);
            var gather = gathers.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);
            var HideMemory = DungeonManager.Instance.s_nowHideArea.FindAll(p => p.dungeonFloorId == floorId);
            var memoryArea = HideMemory.Find(p => p.tipIdValue == fielddata.floorId);
            if (gather != null)
            {
                if (hideArea != null && hideArea.passFlag == 1)
                {
                    return;
                }
                if (memoryArea != null && memoryArea.passFlag == 1)
                {
                    return;
                }

                //資材取得
                var eventItem = DungeonManager.Instance.d_eventRewardResource.FindAll(x => x.tipIdValue == gather.tipIdValue);
                foreach (var item in eventItem)
                {
                    var mResource = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(item.rewardResouceId);
                    // Adds the reward and clamps at 999. A stock already at 999 stays at 999.
                    int resourceItem = GuildStatusManager.Instance.s_guildResourceItem[mResource.definename].resouceValue + item.rewardResouceValue;

                    if (resourceItem > 999)
                    {
                        resourceItem = 999;
                    }
                    GuildStatusManager.Instance.s_guildResourceItem[mResource.definename].resouceValue = resourceItem;
                }
                //アイテム取得
                var eventItems = DungeonManager.Instance.d_eventRewardItem.FindAll(x => x.tipIdValue == gather.tipIdValue);
                foreach (var item in eventItems)
                {
                    BattleSettingManager.Instance.SetBackpackItem(item.rewardItemId);
                }
            }
        }
        /// <summary>
        /// Starts an encounter: every research-controller button is made non-interactive, and the
        /// tile's tip id is stored in LoadSceneParam.encountMonsterTipid.
        /// </summary>
        private void CheckMonster(FieldData fielddata, int floorId)
        {
            var monsters = DungeonManager.Instance.d_monsterList.FindAll(p => p.dungeonFloorId == floorId);
            var monster = monsters.Find(p => p.tipIdValue == fielddata.floorId);
            // The chest lookup is not limited to this floor. Any chest with the same tip id
            // prevents the encounter, and only s_nowHideArea, not s_hideArea, is consulted.
            var chest = DungeonManager.Instance.d_chestList.Find(p => p.tipIdValue == fielddata.floorId);
            var HideMemory = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorId);
            var memoryArea = HideMemory.Find(p => p.tipIdValue == fielddata.floorId);

            // An encounter does not start on a tile whose current hide entry is already passed.
            if (monster != null && chest == null && (memoryArea == null || memoryArea.passFlag == 0))
            {
                // Nothing in this class re-enables these buttons.
                foreach(var btn in controller.buttonList)
                {
                    btn.SetInteractive(false);
                }
                LoadSceneParam.Instance.encountMonsterTipid = fielddata.floorId;
                SetSePlay("map_encount");
            }
        }

        private void CheckEventList(FieldData fielddata, int floorId)
        {
            var events = DungeonManager.Instance.d_dungeonEventList.FindAll(p => p.dungeonFloorId == floorId);

            var dEvent = DungeonManager.Instance.d_dungeonEventList.Find(p => p.tipIdValue == fielddata.floorId);
            var Hide = DungeonManager.Instance.s_hideArea.FindAll(p => p.dungeonFloorId == floorId);
            var hideArea = Hide.Find(p => p.tipIdValue == fielddata.floorId);
            if (dEvent != null)
            {

            }
        }
        /// <summary>
        /// Looks up each party member's pending battle damage and subtracts it from current HP and
        /// SP.
        /// </summary>
        private void DamageCheck()
        {
            var player = DungeonManager.Instance.s_statusControl.ToList();

            for (int i = 0; i < player.Count; i++)
            {
                // The key joins the two ids as text. For example, memberId 1 and memberCharaId 23
                // give "123", which must match how s_battleDamage keys were written.
                var key = player[i].Value.memberId.ToString() + player[i].Value.memberCharaId.ToString();
                if (DungeonManager.Instance.s_battleDamage.ContainsKey(key))
                {
                    // For example, nowHpValue 50 with damageHpValue 12 gives hp 38. A damage
                    // larger than the current value gives a negative result, because nothing
                    // clamps it.
                    int hp = (player[i].Value.nowHpValue -
                        DungeonManager.Instance.s_battleDamage[key].damageHpValue);
                    int sp = (player[i].Value.nowSpValue -
                        DungeonManager.Instance.s_battleDamage[key].damageSpValue);
                }
            }
        }
    }
}
