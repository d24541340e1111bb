/*
 * Builds the guild's party panel and fills it from the current battle party. Initialize places
 * four member icons and one button from G_Uigis records, wires the button to open the party setup
 * scene, styles the background, and then calls ParamSet. ParamSet walks PartySettingManager's
 * s_battleParty in step with the icons. Empty slots are hidden. Filled slots load the character's
 * icon sprite from the packed gameui.bin or from StreamingAssets, and get a click handler that
 * stores the chosen slot in LoadSceneParam before opening the adventurer detail scene. ParamSet
 * clears the icon listeners before adding new ones, so it can be called again to refresh the
 * panel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace GuildMaster
{
    public class PartyOrganization : UIBaseObjectController
    {
        /// <summary>
        /// Each member name is both a child object name under "CharaIcon" and a G_Uigis task name.
        /// Icon slot i pairs with s_battleParty[i].
        /// </summary>
        private enum CharaIconType
        {
            gild_area_member1,
            gild_area_member2,
            gild_area_member3,
            gild_area_member4,
        }

        /// <summary>
        /// Its only member names the single button's child object and its DB record. That button
        /// opens party setup.
        /// </summary>
        private enum ButtonType
        {
            gild_party_btn10,
        }
        /// <summary>
        /// Indexed in step with s_battleParty, so the party list must not be longer than the number
        /// of icons.
        /// </summary>
        private List<CharaItemImage> charaIcon = new List<CharaItemImage>();
        private List<ButtonController> buttonList = new List<ButtonController>(); 
        private ImageController bg;
        private string directory = "gild/";

        public void Initialize()
        {
            Transform charaIconTrans = FindChild(this.gameObject,"CharaIcon");
            for(int i = 0;i < charaIconTrans.childCount; i++)
            {
                // The child index is turned into the enum name, which is the key for both the
                // record holding the icon's position and the child lookup.
                string enumtaskname = ((PartyOrganization.CharaIconType)i).ToString();
                G_Uigis uigisdata = DataBaseHolder_GuildMaster.Instance.GetGUigis(enumtaskname);
                charaIcon.Add(FindChild(charaIconTrans.gameObject,((PartyOrganization.CharaIconType)i).ToString()).GetComponent<CharaItemImage>());
                charaIcon[i].SetPosition(uigisdata.disp_x,uigisdata.disp_y);
            }

            Transform buttonTrans = FindChild(this.gameObject,"Button");
            for(int i = 0;i < buttonTrans.childCount; i++)
            {
                buttonList.Add(FindChild(buttonTrans.gameObject,((PartyOrganization.ButtonType)i).ToString()).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, ((PartyOrganization.ButtonType)i).ToString());
                // The name is copied into a new local on each pass so each lambda keeps its own
                // value. A lambda capturing the for-loop variable i would see its final value.
                string enterSe = ((PartyOrganization.ButtonType)i).ToString();
                buttonList[i].onEnter.AddListener(() => NormalButtonSelect(enterSe));
                string upSe = ((PartyOrganization.ButtonType)i).ToString();
                buttonList[i].onUp.AddListener(() => NormalButtonClick(upSe));
            }
            // Added in addition to the click-sound listener above. On release it adds
            // PartySetSceneController to the scene manager.
            buttonList[(int)ButtonType.gild_party_btn10].onUp.AddListener(() =>
            {
                 SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new PartySetSceneController(), true, true);
            });

            bg = FindChild(this.gameObject,"Image" + "/" + "gild_party_bg").GetComponent<ImageController>();
            DBUtility_GuildMaster.Instance.UISetupFromDB(bg, directory, "gild_party_bg");
            
            // Runs last because it indexes charaIcon, which the first loop fills.
            ParamSet();
        }

        private void NormalButtonSelect(string buttonUigisStr)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (gUigis == null)
            {
                return;
            }

            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_cursor);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        private void NormalButtonClick(string buttonUigisStr)
        {
            G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisStr);
            if (gUigis == null)
            {
                return;
            }

            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(gUigis.snd_click);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

         /// <summary>
         /// Both branches below load the icon and wire it the same way. The inactive branch also
         /// switches the icon on, while the active branch refreshes it in place.
         /// </summary>
         public void ParamSet()
        {
            
            List<PartySetting.S_BattleParty> s_battleParty = PartySettingManager.Instance.s_battleParty;
            for(int i = 0; i<s_battleParty.Count;i++)
            {
                // A partyCharaId of -1 marks an empty slot, which is handled by hiding the icon at
                // the end.
                if(s_battleParty[i].partyCharaId != -1)
                {
                    if(!charaIcon[i].IsActive())  
                    {
                        // ResourceManager is found by object name once for each filled slot.
                        var resourceMan = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

                        //画像アイテムの名前を元に戻す
                        if(charaIcon[i].id != 0)
                        {
                            charaIcon[i].GetItem(ViewItemParts.PartsType.area_item_image).name = "area_item_image";
                        }

                        //画像セット
                        ImageGroup igData = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_battleParty[i].partyCharaId);
                        // If the packed sprite file is present, the sprite data for
                        // "/gameui/chara/" is set up and the entry whose fileName equals the full
                        // path is loaded. Otherwise the PNG is loaded from StreamingAssets by the
                        // same relative path.
                        if (resourceMan.CheckGameUigisSpriteBinFile())
                        {
                            string fileName = "/gameui/chara/" + igData.icon_chara_select + ".png";
                            resourceMan.SetupSpriteData("gameui.bin", "/gameui/chara/",fileName);
                            SpriteData[] spriteArray = resourceMan.spriteDataDic["/gameui/chara/"];
                            SpriteData sprite = spriteArray.ToList<SpriteData>().Find(x => x.fileName == fileName);
                            resourceMan.LoadBinSprite(sprite.fileName, sprite.fileData, -10);
                        }
                        else
                        {
                            string fileName = Application.streamingAssetsPath + "/gameui/chara/" + igData.icon_chara_select + ".png";
                            resourceMan.Load(fileName, -10);
                        }

                        charaIcon[i].Set(string.Empty, string.Empty, igData.icon_chara_select, s_battleParty[i].partyCharaId, "gild_area_member_onmouse");
                        charaIcon[i].SetActive(true);
                        
                        //押した時の処理
                        int partyNum = s_battleParty[i].partyId;
                        int memberId = s_battleParty[i].memberId;
                        int charaId = s_battleParty[i].partyCharaId;
                        // The status key is the two ids joined as text: memberId 12 and charaId 3
                        // give "123".
                        string keyStr = memberId.ToString() + charaId.ToString();
                        ButtonController button = charaIcon[i].GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();
                        // Clearing first keeps repeated ParamSet calls from stacking handlers on
                        // the same button.
                        button.onEnter.RemoveAllListeners();
                        button.onEnter.AddListener (() => NormalButtonSelect("gild_area_member_onmouse"));
                        button.onUp.RemoveAllListeners();
                        button.onUp.AddListener(()=>
                        {
                            NormalButtonClick("gild_area_member_onmouse");
                            // The value stored is partyId minus one, so partyId 1 becomes 0. It is
                            // set together with isPartyCharaDetail before the detail scene is
                            // added.
                            LoadSceneParam.Instance.advListCharaClickNumber = partyNum-1;
                            LoadSceneParam.Instance.isPartyCharaDetail = true;
                            ItemListManager.Instance.CheckPreInstalled(memberId,charaId);
                            SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new AdventurerDetailSceneController(), true, true);
                        });

                        // The dictionary indexer throws if the key is missing. A member with
                        // isDispatch 1 gets a non-interactive button.
                        var charaData = CharaStatusManager.Instance.s_memberCharaDic[keyStr];
                        if(charaData.isDispatch == 1)
                        {
                            button.SetInteractive(false);
                        }
                        else
                        {
                            button.SetInteractive(true);
                        }
                    }
                    else
                    {
                        // The icon is already visible, so it gets the same reload and rewiring as
                        // above, without a SetActive call.
                        if (charaIcon[i].id != 0)
                        {
                            charaIcon[i].GetItem(ViewItemParts.PartsType.area_item_image).name = "area_item_image";
                        }

                        ImageGroup igData = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_battleParty[i].partyCharaId);
                        var resourceMan = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
                        if (resourceMan.CheckGameUigisSpriteBinFile())
                        {
                            string fileName = "/gameui/chara/" + igData.icon_chara_select + ".png";
                            resourceMan.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                            SpriteData[] spriteArray = resourceMan.spriteDataDic["/gameui/chara/"];
                            SpriteData sprite = spriteArray.ToList<SpriteData>().Find(x => x.fileName == fileName);
                            resourceMan.LoadBinSprite(sprite.fileName, sprite.fileData, -10);
                        }
                        else
                        {
                        string fileName = Application.streamingAssetsPath + "/gameui/chara/" + igData.icon_chara_select + ".png";
                        resourceMan.Load(fileName, -10);
                        }

                        charaIcon[i].Set(string.Empty, string.Empty, igData.icon_chara_select, s_battleParty[i].partyCharaId, "gild_area_member_onmouse");

  
                        //押した時の処理
                        int partyNum = s_battleParty[i].partyId;
                        int memberId = s_battleParty[i].memberId;
                        int charaId = s_battleParty[i].partyCharaId;
                        string keyStr = memberId.ToString() + charaId.ToString();
                        ButtonController button = charaIcon[i].GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();
                        button.onEnter.RemoveAllListeners();
                        button.onEnter.AddListener (() => NormalButtonSelect("gild_area_member_onmouse"));
                        button.onUp.RemoveAllListeners();
                        button.onUp.AddListener(()=>
                        {
                            NormalButtonClick("gild_area_member_onmouse");
                            LoadSceneParam.Instance.advListCharaClickNumber = partyNum-1;
                            LoadSceneParam.Instance.isPartyCharaDetail = true;
                            ItemListManager.Instance.CheckPreInstalled(memberId,charaId);
                            SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new AdventurerDetailSceneController(), true, true);
                        });

                        var charaData = CharaStatusManager.Instance.s_memberCharaDic[keyStr];
                        if(charaData.isDispatch == 1)
                        {
                            button.SetInteractive(false);
                        }
                        else
                        {
                            button.SetInteractive(true);
                        }
                    }
                }
                else
                {
                    //画像の非表示
                    charaIcon[i].SetActive(false);
                }
            }
        }

    }
}
