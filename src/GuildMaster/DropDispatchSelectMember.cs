/*
 * Handles a character icon dropped onto one of four dispatch slots. When the dragged object
 * carries a ViewItemParts whose Id is not already in the dispatch party, it loads that character's
 * party icon and clears out the slot's current occupant, together with that occupant's skill
 * counts and skill icons. It then registers the new character through DispatchSceneManager, counts
 * and draws its equipped adventure skills, places its image in the slot and raises onDrop. Setup
 * must be called first with the object that new images are created under; until then every drop is
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine.Events;
using System.Linq;
using System.Collections.Generic;

namespace GuildMaster
{
    public class DropDispatchSelectMember : UIBaseObjectController ,IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Raised only at the very end of a successful OnDrop, after the party, the skill counts
        /// and the slot images have all been updated.
        /// </summary>
        public UnityEvent onDrop = new UnityEvent();

        /// <summary>
        /// Object that the new character image is created under before it is moved into this slot;
        /// set by Setup, and while it is null OnDrop returns before changing anything.
        /// </summary>
        private GameObject parent = null;
        /// <summary>
        /// Last dragged object seen by OnDrop; it is set and read only within OnDrop.
        /// </summary>
        private GameObject dropObject = null;

        public void Setup(GameObject _parent)
        {
            parent = _parent;
        }

        // カーソルがUI上に入った
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (eventData.pointerDrag == null)
            {
                return;
            }
        }

        // カーソルがUI上から出た
        public void OnPointerExit(PointerEventData eventData)
        {
            if (eventData.pointerDrag == null)
            {
                return;
            }
        }

        // UI上でドロップされた
        public void OnDrop(PointerEventData eventData)
        {
            if (eventData.pointerDrag == null)
            {
                return;
            }

            dropObject = eventData.pointerDrag;
            if (parent == null)
            {
                return;
            }

            if (dropObject == null)
            {
                return;
            }

            // Only dragged items that carry ViewItemParts are accepted, and its Id is the
            // character id used for every later lookup.
            if (dropObject.GetComponent<ViewItemParts>() == null)
            {
                return;
            }

            var charaId = dropObject.GetComponent<ViewItemParts>().Id;
            // A character already registered in the dispatch party is refused, so the same
            // character cannot fill two slots.
            if (DispatchSceneManager.Instance.CheckRegisterChara(charaId, DispatchSceneManager.PartyType.Dispatch))
            {
                return;
            }

            // Loads the character's party icon sprite before the slot is identified: from the
            // packed gameui.bin data when CheckGameUigisSpriteBinFile reports it, otherwise from
            // the file under StreamingAssets. The "chara/" image created at the end uses the same
            // icon name.
            var resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            var charaIconData = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId);
            var partyIconSmall = charaIconData.icon_party_big;

            if (resource.CheckGameUigisSpriteBinFile())
            {
                var fileName = "/gameui/chara/" + partyIconSmall + ".png";
                resource.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);

                // Finds the entry that SetupSpriteData just registered by matching its full file
                // name; if no entry matches, Find returns null.
                var spriteDatas = resource.spriteDataDic["/gameui/chara/"];
                var spriteData = spriteDatas.ToList().Find(x => x.fileName == fileName);
                resource.LoadBinSprite(spriteData.fileName, spriteData.fileData, -10);
            }
            else
            {
                var filePath = Application.streamingAssetsPath + "/gameui/chara/" + partyIconSmall + ".png";
                resource.Load(filePath, -10);
            }

            var dispatchAreaName = gameObject.name;
            var dispatchAreaIndex = -1;
            var noteObjName = string.Empty;
            // The slot is identified by this object's name: dispatch_area_pset1 to pset4 give
            // party index 0 to 3 and the matching skill layout row. Any other name ends the drop
            // here, after the sprite load but before any party change.
            if (dispatchAreaName == "dispatch_area_pset1")
            {
                dispatchAreaIndex = 0;
                noteObjName = "party_area_skill_p1";

            }
            else if (dispatchAreaName == "dispatch_area_pset2")
            {
                dispatchAreaIndex = 1;
                noteObjName = "party_area_skill_p2";

            }
            else if (dispatchAreaName == "dispatch_area_pset3")
            {
                dispatchAreaIndex = 2;
                noteObjName = "party_area_skill_p3";

            }
            else if (dispatchAreaName == "dispatch_area_pset4")
            {
                dispatchAreaIndex = 3;
                noteObjName = "party_area_skill_p4";
            }
            else
            {
                return;
            }

            // スキルアイコン読込場所
            var index = dispatchAreaIndex + 1;
            // Skill icon row for this slot, found by its one-based number; for example, slot index
            // 2 gives "PartySkill/PartySkillIcon3".
            var memberSkillParent  = GameObject.Find("PartySkill/PartySkillIcon" + index).gameObject;

            var uiParts = gameObject.GetComponentsInChildren<ImageController>();

            // GetComponentsInChildren returns an array rather than null, so this block, which
            // evicts the slot's current occupant, runs on every drop that gets this far.
            if (uiParts != null)
            {
                var memberId = PartySettingManager.Instance.s_dispatchParty[dispatchAreaIndex].memberId;
                var partyCharaId = PartySettingManager.Instance.s_dispatchParty[dispatchAreaIndex].partyCharaId;
                // Party entries are keyed by the member id and the character id written out and
                // joined as text; for example, member 12 and character 305 give "12305". key1
                // below uses the same scheme.
                var key = memberId.ToString() + partyCharaId.ToString();

                if (CharaStatusManager.Instance.s_equipAdvSkill.ContainsKey(key))
                {
                    // キャラのアビリティ取得
                    var list = new List<int>();
                    list.Add(CharaStatusManager.Instance.s_equipAdvSkill[key].adventureSkillId1);
                    list.Add(CharaStatusManager.Instance.s_equipAdvSkill[key].adventureSkillId2);
                    list.Add(CharaStatusManager.Instance.s_equipAdvSkill[key].adventureSkillId3);
                    list.Add(CharaStatusManager.Instance.s_equipAdvSkill[key].adventureSkillId4);

                    // アビリティのスキルを取得
                    for (int j = 0; j < list.Count; j++)
                    {
                        var count = 0;
                        // Each of the outgoing character's skills that is already counted loses
                        // one from its count and takes the outgoing member id. The entry is kept
                        // even when its count reaches zero.
                        if (PartySettingManager.Instance.s_dispatchSkill.ContainsKey(list[j]))
                        {
                            count = PartySettingManager.Instance.s_dispatchSkill[list[j]].dispatchSkillCount - 1;
                            var dispatchParty = new PartySetting.S_DispatchSkill(list[j], memberId, count);
                            PartySettingManager.Instance.s_dispatchSkill[list[j]] = dispatchParty;
                        }
                    }

                    // スキルアイコン削除
                    var skillIcon = memberSkillParent.GetComponentsInChildren<IconSkill>();
                    // Destroys every skill icon in the slot's row so the new character's icons can
                    // be created from scratch below.
                    if (skillIcon != null)
                    {
                        foreach (var icon in skillIcon)
                        {
                            if (icon != null)
                            {
                                Destroy(icon.gameObject);
                            }
                        }
                    }
                }

                // パーティから消す
                DispatchSceneManager.Instance.RemoveDispatchChara(dispatchAreaIndex, DispatchSceneManager.PartyType.Dispatch);

                // キャラ画像削除
                var charaImages = uiParts.ToList().Find(x =>x.name.Contains("chara/"));
                if (charaImages != null)
                {
                    Destroy(charaImages.gameObject);
                }
            }

            // パーティに追加
            DispatchSceneManager.Instance.AddDispatchChara(dispatchAreaIndex, charaId, DispatchSceneManager.PartyType.Dispatch);

            // 前編成画面へ--------------------------
            var list1 = CharaStatusManager.Instance.s_memberCharaDic.ToDictionary(a => a.Value.memberCharaId, a => a);
            var memberId1 = list1[charaId].Value.memberId;
            var key1 = memberId1.ToString() + charaId.ToString();
            var list2 = new List<int>();

            // The equipped-skill entry for the new key is read without a ContainsKey check, so the
            // dropped character must already have one.
            list2.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId1.ToString() + charaId.ToString()].adventureSkillId1);
            list2.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId1.ToString() + charaId.ToString()].adventureSkillId2);
            list2.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId1.ToString() + charaId.ToString()].adventureSkillId3);
            list2.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId1.ToString() + charaId.ToString()].adventureSkillId4);

            var effectUi = DataBaseHolder_GuildMaster.Instance.GetGUigis(noteObjName);
            // Positions the slot's skill row and sets its spacing from the layout row chosen by
            // slot name, for example party_area_skill_p2 for the second slot.
            memberSkillParent.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)effectUi.disp_x, (float)effectUi.disp_y);
            memberSkillParent.GetComponent<HorizontalLayoutGroup>().spacing = effectUi.initial_value;

            for (int j = 0; j < list2.Count; j++)
            {
                var count = 0;
                // Each non-zero skill id raises its shared count by one, or starts it at 1 when
                // first seen, mirroring the decrement for the evicted character above. An id of 0
                // is skipped in both branches and when drawing, so it is never counted or shown.
                if (PartySettingManager.Instance.s_dispatchSkill.ContainsKey(list2[j]))
                {
                    if (list2[j] != 0)
                    {
                        count = PartySettingManager.Instance.s_dispatchSkill[list2[j]].dispatchSkillCount + 1;
                        var dispatchParty = new PartySetting.S_DispatchSkill(list2[j], memberId1, count);
                        PartySettingManager.Instance.s_dispatchSkill[list2[j]] = dispatchParty;
                    }
                }
                else
                {
                    if (list2[j] != 0)
                    {
                        var dispatchParty = new PartySetting.S_DispatchSkill(list2[j], memberId1, 1);
                        PartySettingManager.Instance.s_dispatchSkill.Add(list2[j], dispatchParty);
                    }
                }

                if (list2[j] != 0)
                {
                    var skillindex = j + 1;
                    // Icons are named skill1 to skill4 after their position j, and j also picks
                    // which of the four equipped skill ids supplies the small icon image.
                    var skillIcon = UIManager.Create<IconSkill>(memberSkillParent, "skill" + skillindex);
                    var equiptAdvSkill = CharaStatusManager.Instance.s_equipAdvSkill[memberId1.ToString() + charaId.ToString()];


                    var icondata = string.Empty;
                    if (j == 0)
                    {
                        icondata = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(equiptAdvSkill.adventureSkillId1).icon_image_small;
                    }
                    if (j == 1)
                    {
                        icondata = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(equiptAdvSkill.adventureSkillId2).icon_image_small;
                    }
                    if (j == 2)
                    {
                        icondata = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(equiptAdvSkill.adventureSkillId3).icon_image_small;
                    }
                    if (j == 3)
                    {
                        icondata = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(equiptAdvSkill.adventureSkillId4).icon_image_small;
                    }
                    skillIcon.Initialize("icon/", "common/", icondata, string.Empty, string.Empty, 1, j);
                }
            }

            // 前編成画面へ--------------------------
            var item = UIManager.Create<ImageController>(parent, "item");
            item.SetupComponent("chara/" + partyIconSmall);
            item.transform.SetParent(gameObject.transform);
            item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            onDrop.Invoke();
        }
    }
}
