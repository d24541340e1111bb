/*
 * Shows the battle party's four slots on the dungeon screen. Initialize binds the slot images and
 * the HP and SP texts by name from layout data, then loads each party character's party icon into
 * its slot. It then fills each slot's current and maximum HP and SP from the member's base status,
 * status changes and damage. Slots whose member is not placed have their gauge and texts hidden
 * instead. Party position i maps to slot i+1 in both loops, so the party order decides which slot
 * shows which character.
 */
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using UnityEngine.Events;


namespace GuildMaster
{
    public class DungeonDispatchMemberArea : UIBaseObjectController
    {
        /// <summary>
        /// The four pset members come first so party position i can index uiList directly; the
        /// gauge backgrounds follow at indexes 4–7.
        /// </summary>
        enum UIImageType
        {
            dungeon_area_pset1,
            dungeon_area_pset2,
            dungeon_area_pset3,
            dungeon_area_pset4,
            dungeon_bg_hpspgage1,
            dungeon_bg_hpspgage2,
            dungeon_bg_hpspgage3,
            dungeon_bg_hpspgage4,
        }

        /// <summary>
        /// Grouped by stat rather than by slot, so slot n's current HP text is at n-1, max HP at
        /// n+3, current SP at n+7 and max SP at n+11.
        /// </summary>
        enum TextMeshType
        {
            dungeon_area_hpnow1,
            dungeon_area_hpnow2,
            dungeon_area_hpnow3,
            dungeon_area_hpnow4,
            dungeon_area_hpmax1,
            dungeon_area_hpmax2,
            dungeon_area_hpmax3,
            dungeon_area_hpmax4,
            dungeon_area_spnow1,
            dungeon_area_spnow2,
            dungeon_area_spnow3,
            dungeon_area_spnow4,
            dungeon_area_spmax1,
            dungeon_area_spmax2,
            dungeon_area_spmax3,
            dungeon_area_spmax4,
        }

        // 使用アセットのディレクトリ
        readonly string directory = "chara/";

        List<ImageController> uiList = new List<ImageController>();
        List<TextMeshProUGUI> textList = new List<TextMeshProUGUI>();

        public void Initialize()
        {
            // パーツごとの配置
            var partsBase = FindChild(gameObject, "Image");
            // Images are bound by child index and enum name; gauge backgrounds load from quest/
            // and the slot images from chara/.
            for (int i = 0; i < partsBase.childCount; ++i)
            {
                var tempDirectory = directory;
                if (i == (int)UIImageType.dungeon_bg_hpspgage1 ||
                    i == (int)UIImageType.dungeon_bg_hpspgage2 ||
                    i == (int)UIImageType.dungeon_bg_hpspgage3 ||
                    i == (int)UIImageType.dungeon_bg_hpspgage4)
                {
                    tempDirectory = "quest/";
                }
                uiList.Add(FindChild(partsBase.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], tempDirectory, Enum.GetName(typeof(UIImageType), i));
            }

            // テキストの配置
            var textBase = FindChild(gameObject, "Text");
            for (int i = 0; i < textBase.childCount; ++i)
            {
                textList.Add(FindChild(textBase.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textList[i], Enum.GetName(typeof(TextMeshType), i));
            }

            // Party positions drive both loops below; position i sets the sprite of uiList[i],
            // which is a pset slot only for positions 0 to 3.
            var dispatchSkill = PartySettingManager.Instance.s_battleParty;

            for (int i = 0; i < dispatchSkill.Count; i++)
            {
                var charaId = dispatchSkill[i].partyCharaId;
                var imagedata = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId);

                // A character with no image data keeps whatever sprite its slot already had.
                if (imagedata == null)
                {
                    continue;
                }

                var resource = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                // Loads the icon from the packed gameui.bin data when it exists, otherwise from
                // StreamingAssets, before ChangeSprite below asks for it under chara/.
                if (resource.CheckGameUigisSpriteBinFile())
                {
                    var fileName = "/gameui/chara/" + imagedata.icon_party_big + ".png";
                    resource.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);

                    var spriteDatas = resource.spriteDataDic["/gameui/chara/"];
                    var spriteData = spriteDatas.ToList().Find(x => x.fileName == fileName);
                    resource.LoadBinSprite(spriteData.fileName, spriteData.fileData, -10);
                }
                else
                {
                    var filePath = Application.streamingAssetsPath + "/gameui/chara/" + imagedata.icon_party_big + ".png";
                    resource.Load(filePath, -10);
                }

                uiList[i].ChangeSprite(directory + imagedata.icon_party_big);
            }

            // One-based slot number. It is advanced on both the hidden and the shown path so slots
            // stay aligned with party positions.
            int index = 1;
            foreach (var party in dispatchSkill)
            {
                // The key is the member id and the character id joined as text; for example, 7 and
                // 42 give "742".
                var key = party.memberId.ToString() + party.partyCharaId.ToString();
                // 配置されていないキャラは非表示に
                if (!CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(key))
                {
                    if (index == 1)
                    {
                        uiList[(int)UIImageType.dungeon_bg_hpspgage1].SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpnow1].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpmax1].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spnow1].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spmax1].gameObject.SetActive(false);
                    }

                    if (index == 2)
                    {
                        uiList[(int)UIImageType.dungeon_bg_hpspgage2].SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpnow2].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpmax2].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spnow2].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spmax2].gameObject.SetActive(false);
                    }

                    if (index == 3)
                    {
                        uiList[(int)UIImageType.dungeon_bg_hpspgage3].SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpnow3].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpmax3].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spnow3].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spmax3].gameObject.SetActive(false);
                    }

                    if (index == 4)
                    {
                        uiList[(int)UIImageType.dungeon_bg_hpspgage4].SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpnow4].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_hpmax4].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spnow4].gameObject.SetActive(false);
                        textList[(int)TextMeshType.dungeon_area_spmax4].gameObject.SetActive(false);
                    }

                    index++;
                    continue;
                }

                var charaBaseStatus = CharaStatusManager.Instance.s_memberCharaDic[key];
                // These two tables are indexed without a check, so they must hold every key that
                // the member table holds.
                var charaStatusChange = CharaStatusManager.Instance.s_statusChangeValueDic[key];
                var charaStatusDamage = CharaStatusManager.Instance.s_damageStatus[key];

                // Max HP is base plus change, capped at 999; current HP is max minus damage,
                // floored at 0. For example, base 950 and change 80 give 1030, capped to 999, and
                // damage 120 then leaves 879.
                var maxHp = charaBaseStatus.nowHpValue + charaStatusChange.extHpValue;
                if (maxHp > 999) { maxHp = 999; }  // 最高値＝９９９
                var nowHp = maxHp - charaStatusDamage.damageHpValue; // 最終HP＝最大値－ダメージ値
                if (nowHp < 0) { nowHp = 0; }

                // SP follows the same cap and floor as HP.
                var maxSp = charaBaseStatus.nowSpValue + charaStatusChange.extSpValue;
                if (maxSp > 999) { maxSp = 999; }  // 最高値＝９９９
                var nowSp = maxSp - charaStatusDamage.damageSpValue; // 最終SP＝最大値－ダメージ値
                if (nowSp < 0) { nowSp = 0; }

                // Only slots 1 to 4 are written; for a fifth or later party entry the values are
                // computed but shown nowhere.
                if (index == 1)
                {
                    // 配置されているキャラのみ状態表示
                    textList[(int)TextMeshType.dungeon_area_hpmax1].text = maxHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_hpnow1].text = nowHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spmax1].text = maxSp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spnow1].text = nowSp.ToString();
                }

                if (index == 2)
                {
                    // 配置されているキャラのみ状態表示
                    textList[(int)TextMeshType.dungeon_area_hpmax2].text = maxHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_hpnow2].text = nowHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spmax2].text = maxSp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spnow2].text = nowSp.ToString();
                }

                if (index == 3)
                {
                    // 配置されているキャラのみ状態表示
                    textList[(int)TextMeshType.dungeon_area_hpmax3].text = maxHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_hpnow3].text = nowHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spmax3].text = maxSp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spnow3].text = nowSp.ToString();
                }

                if (index == 4)
                {
                    // 配置されているキャラのみ状態表示
                    textList[(int)TextMeshType.dungeon_area_hpmax4].text = maxHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_hpnow4].text = nowHp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spmax4].text = maxSp.ToString();
                    textList[(int)TextMeshType.dungeon_area_spnow4].text = nowSp.ToString();
                }

                index++;
            }
        }
    }
}
