/*
 * Drives the party formation screen. Initialize wires the common back button and message text,
 * initializes the child panels and fills a scroll list with the guild's active members as
 * draggable thumbnails. UpdateScene is called over and over through the scene controller and
 * rebuilds the state from the shared PartySettingManager and CharaStatusManager data. It sets
 * whether the go button can be pressed, shows one adventure skill icon per battle skill with its
 * current count, and enables or disables list thumbnails depending on whether a member is already
 * placed or dispatched. Initialize must run first, because UpdateScene uses partySelectMember and
 * scrollView, which are assigned only there.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using GuildMaster;
using System.Collections.Generic;
using UnityEngine.Events;
using GuildMaster;

namespace GuildMaster
{
    /// <summary>
    /// パーティセット|Main
    /// </summary>
    public class PartySetController : CaltaDex.UIBaseObjectController
    {
        private PartyIconUI partyIconUI = null;                             //パーティのアドベンチャラスキルアイコンと編成欄のタブの描画
        private PartyRegisterParty registerParty = null;                    //詳細説明欄とパーティ登録の描画
        private PartyQuestOrderArea orderArea = null;                       //受けたクエストの受注状況の箇所の描画
        private PartySelectMember partySelectMember = null;                 //まだ選択されていないメンバーの欄の描画
        private ItemScrollView scrollView = null;                           //アイテム一覧の描画
        /// <summary>
        /// Hover panel showing a member's skills. It is filled and shown on the thumbnail's onEnter
        /// and hidden on onExit.
        /// </summary>
        private CharaSkillIcon charaSkillIcon = null;
        /// <summary>
        /// Parent object of the adventure skill icons. Each icon is created under its child
        /// "skillid&lt;id&gt;".
        /// </summary>
        private CaltaDex.UIBaseObjectController party_area_advicon  = null;

        /// <summary>
        /// Maps a battle skill id to the icon created for it. UpdateScene creates an icon only for
        /// ids not yet in this map; after that it only updates the icon's level text and
        /// visibility.
        /// </summary>
        private Dictionary<int, IconSkill> area_advskillList = new Dictionary<int, IconSkill>();

        /// <summary>
        /// ●UI全般の初期設定
        /// </summary>
        public void Initialize()
        {
            //--ベースオブジェクト一覧--
            //Common: BackButtonの設定ができるシステムコンポーネント
            CommonUI commonUI = FindChild(gameObject, "Canvas/CommonUI").GetComponent<CommonUI>();

            ////Common: BackButtonに対する押された時のイベント設定
            commonUI.GetBackButton().onUp.RemoveAllListeners();
            // The existing listeners are removed first, so this handler is the only onUp action of
            // the shared back button.
            commonUI.GetBackButton().onUp.AddListener(() =>
            {
                //ダブルタップ防止
                if(StatusManager.isNotUserAction == true)
                {
                    return;
                }

                //SE
                NormalButtonClick("cmd_btn_back");

                //シーン移行して戻る場合
                if (LoadSceneParam.Instance.PartySetChangeSceneFlag)
                {
                    // The flag is cleared before returning, so a later back press uses SceneBack
                    // again unless the go button sets the flag once more.
                    LoadSceneParam.Instance.PartySetChangeSceneFlag = false;
                    SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
                }
                else
                {
                    SystemUtility_GuildMaster.SceneBack();
                }
            });

            //------------------
            LoadDatabase db = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase;
            // The "info_partyhensei" message is shown at the start and shown again each time the
            // pointer leaves the back button.
            Dialog_msg dialog_msg = db.GetDialogMsg("info_partyhensei");

            commonUI.GetBackButton().onExit.AddListener(() =>
            {
                commonUI.SetMessageText(dialog_msg.message);
            });

            commonUI.SetMessageText(dialog_msg.message);

            party_area_advicon = FindChild(gameObject, "Canvas/party_area_advicon").GetComponent<CaltaDex.UIBaseObjectController>();
            party_area_advicon.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("party_area_advicon").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("party_area_advicon").disp_y);


            // The child panels are initialized here once. PartySelectMember.Initialize sets
            // party_btn_go, which UpdateScene needs.
            partyIconUI = FindChild(gameObject, "Canvas/PartyIconUI").GetComponent<PartyIconUI>();
            partyIconUI.Initialize();

            partySelectMember = FindChild(gameObject, "Canvas/SelectMember").GetComponent<PartySelectMember>();
            partySelectMember.Initialize();

            orderArea = FindChild(gameObject, "Canvas/PartyQuestOrderArea").GetComponent<PartyQuestOrderArea>();
            orderArea.Initialize();

            //「5.4詳細」「パーティ登録」欄の設定
            registerParty = FindChild(gameObject, "Canvas/RegisterParty").GetComponent<PartyRegisterParty>();
            registerParty.Initialize();

            //Scrollview内のパーティ候補の設定
            scrollView = FindChild(gameObject, "Canvas/ItemScrollView").GetComponent<ItemScrollView>();

            // The folder and G_Uigis ids used to lay out the list view, thumbnails, slider, scroll
            // buttons and scroll area. The same param is passed back on each AddItem.
            ItemScrollView.ItemScrollViewParam param = new ItemScrollView.ItemScrollViewParam
            (
                "common/",
                "quest/",
                "party_area_charalist_view",
                "party_area_chara_thum",
                "slidebar_nob",
                "bg_slidebar_ss",
                "party_bar_up",
                "party_bar_down",
                "party_area_scroll",
                "party_scroll_top",
                "party_scroll_bottom"
            );
            scrollView.Initialize(param);

            //エンターイベント_se専用
            scrollView.GetScrollView().ScrollbarController.onEnter.AddListener(() => {
                // The scrollbar's hover sound is skipped while it is being dragged.
                if( !scrollView.GetScrollView().ScrollbarController.DragFlag )
                {
                    NormalButtonSelect("party_bar_nob");
                }
            });

            //※キャラの所有数の表記欄を作ります
            int xSize = DataBaseHolder_GuildMaster.Instance.GetGUigis("party_area_charalist_view").initial_value;
            // initial_value of "party_area_charalist_view" gives the columns and max_value gives
            // the starting rows.
            int ySize = DataBaseHolder_GuildMaster.Instance.GetGUigis("party_area_charalist_view").max_value;

            //＜所属メンバーのみに＞
            List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberChara = CharaStatusManager.Instance.s_memberCharaDic.ToList();
            //CharaStatusManagerにキャラが残ってるので、既に退職している可能性がある
            List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberActiveChara = memberChara.FindAll(p => p.Value.dismissFlag == 0);

            //指定したサイズになっているかどうかを確認する　＜キャラ＞
            int memberCount = xSize * ySize;
            int partyCount = memberActiveChara.Count;
            if (partyCount > memberCount)
            {
                // Adds rows until the grid holds every active member. Example: 4 columns and 3
                // rows hold 12 cells; 14 members make it 4 rows and 16 cells, and the last 2 cells
                // stay empty.
                while (partyCount > memberCount)
                {
                    ySize++;
                    memberCount = xSize * ySize;
                }
            }

            //新レイアウトを適用
            charaSkillIcon = UIManager.Create<CharaSkillIcon>(FindChild(gameObject, "Canvas/CharaSkill").gameObject, "CharaSkillIcon");

            //＜作る＞
            int listNum = 0;
            // One thumbnail is created per grid cell. Cells past the end of the member list get an
            // empty image and id -1.
            for (int i = 0; i < memberCount; i++)
            {
                CharaItemImage item = UIManager.Create<CharaItemImage>(scrollView.GetScrollView().GetContent().gameObject, "CharaItemImage" + i);

                string gameObj;
                int memberId;
                if (memberActiveChara.Count <= listNum)
                {
                    gameObj = string.Empty;
                    memberId = -1;
                }
                else
                {
                    //＜ところてん箇所＞
                    if (memberActiveChara[listNum].Value.dismissFlag == 1)
                    {
                        listNum++;

                        //消す
                        i--;
                        Destroy(item.gameObject);
                        continue;
                    }

                    // The DragEvent is added only to cells that hold a member, so empty cells
                    // cannot be dragged.
                    DragEvent dragEvent = item.GetComponentInChildren<ViewItemParts>().gameObject.AddComponent<DragEvent>();

                    GameObject canvas = FindChild(gameObject, "Canvas").GetComponent<Canvas>().gameObject; 

                    memberId = memberActiveChara[listNum].Value.memberId;
                    int memberCharaId = memberActiveChara[listNum].Value.memberCharaId;
                    string itemUigisCode = memberId.ToString() + memberCharaId.ToString();

                    //キャラのアイコン画像
                    gameObj = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(memberCharaId).icon_chara_select;

                    // memberId is replaced by the id of the character record for memberCharaId.
                    // This is the value item.Set stores as item.id, which later code compares with
                    // memberCharaId and partyCharaId.
                    memberId = DataBaseHolder_GuildMaster.Instance.GetCharactor(memberCharaId).id;
                    // Gives the drag handler the canvas to draw on, the source cell, the icon
                    // image and the viewport position.
                    dragEvent.Setup( canvas, item.gameObject , gameObj , scrollView.GetScrollView().GetViewPort().GetPosition() );
                    listNum++;
                }

                item.Set("quest/", "party_chara_thum_bg", gameObj, memberId, "party_chara_image_onmouse");
                ButtonController itemButton = item.GetItem(ViewItemParts.PartsType.item_image_onmouse).GetComponent<ButtonController>();
                itemButton.onEnter.AddListener(() =>
                {
                    // The lookup is rebuilt on every hover and maps memberCharaId to its entry.
                    // ToDictionary throws if two members share a memberCharaId.
                    Dictionary<int, KeyValuePair<string, CharaStatus.S_MemberChara>> CharaOriginCode = CharaStatusManager.Instance.s_memberCharaDic.ToDictionary(x => x.Value.memberCharaId);
                    int itemId = CharaOriginCode[item.id].Value.memberId;
                    // Builds the same memberId-plus-character-id string key used by the other
                    // status tables, then fills and shows the skill panel.
                    string memberCharaCode = itemId.ToString() + item.id.ToString();
                    charaSkillIcon.Initialize(memberCharaCode);
                    charaSkillIcon.Show( true );
                });
                itemButton.onExit.AddListener(()=>{
                    charaSkillIcon.Show( false );
                });
                scrollView.AddItem(param, item);
            }
            //編成した際に出るボイスの設定
            PartySettingManager.Instance.SetPartySettingVoice();
        }

        /// <summary>
        /// クエストに行っているかいないか
        /// </summary>
        /// <param name="charaCount"></param>
        /// <returns></returns>
        private bool CheckDispatchMember(List<PartySetting.S_BattleParty> charaCount)
        {
            // Returns true as soon as any listed member has isDispatch 1, and false for an empty
            // list. Every member's key must exist in s_memberCharaDic, or the indexer throws.
            for (int i = 0; i < charaCount.Count; i++)
            {
                string memberCharaCode = charaCount[i].memberId.ToString() + charaCount[i].partyCharaId.ToString();

                if(CharaStatusManager.Instance.s_memberCharaDic[memberCharaCode].isDispatch == 1)
                {
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Plays the hover sound from the G_Uigis record's snd_cursor. Unknown ids are ignored.
        /// </summary>
        private void NormalButtonSelect( string buttonUigisStr )
        {
            string uigisID = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis( uigisID );

            if( uigis == null )
            {
                return;
            }
            // ========= SE =========
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame( uigis.snd_cursor );
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE( 0 );
        }


        /// <summary>
        /// Plays the click sound from the G_Uigis record's snd_click. Unknown ids are ignored.
        /// </summary>
        private void NormalButtonClick( string buttonUigisStr )
        {
            string uigisID = buttonUigisStr;
            G_Uigis uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis( uigisID );

            if( uigis == null )
            {
                return;
            }
            // ========= SE =========
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame( uigis.snd_click );
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE( 0 );
        }

        public void UpdateScene()
        {

            //＜パーティへの配属の可否設定＞
            List<PartySetting.S_BattleParty> buttonFlg = PartySettingManager.Instance.s_battleParty.FindAll(a => a.partyCharaId != -1);
            List<PartySetting.S_BattleParty> buttonFlg2 = PartySettingManager.Instance.s_battleParty.FindAll(a => a.partyId != -1);//※クエストに行けるかどう

            //クエストに行っているキャラがいるかを確認
            //探索に行っているキャラはパーティには入れられない

            bool isDispatch = CheckDispatchMember(buttonFlg);

            // The go button is disabled if any placed member is out on a dispatch. Otherwise it is
            // enabled only when at least one slot is filled.
            if (isDispatch)
            {
                //ボタンを操作不能にする
                partySelectMember.party_btn_go.SetInteractive(false);
               
            }
            else if (buttonFlg.Count != 0)
            {
                //ボタンを操作可能にする
                partySelectMember.party_btn_go.SetInteractive(true);
            }
            else
            {
                partySelectMember.party_btn_go.SetInteractive(false);
            }

            //アドベンチャラーのスキルのランク表示欄
            if (buttonFlg2.Count > 0)
            {
                //詰める
                List<KeyValuePair<int, PartySetting.S_BattleSkill>> frontBattleSkillList = PartySettingManager.Instance.s_battleSkill.ToList();

                // Walks every battle skill on every call. Skills that already have an icon are
                // only updated; new skill ids get an icon created.
                for (int i = 0; i < frontBattleSkillList.Count; i++)
                {
                    string iconImageSkillId = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(frontBattleSkillList[i].Value.battleSkillId).icon_image_small;

                    //そのスキルIDが登録されていた場合は、そのIDのレベル確認して飛ばす
                    if (area_advskillList.ContainsKey(frontBattleSkillList[i].Value.battleSkillId))
                    {
                        area_advskillList[frontBattleSkillList[i].Value.battleSkillId].ChangeLevelText(frontBattleSkillList[i].Value.battleSkillCount);

                        // A count of 0 hides the icon but keeps it in the map, so a later
                        // placement shows it again with its new level.
                        if (frontBattleSkillList[i].Value.battleSkillCount == 0)
                        {
                            if (area_advskillList[frontBattleSkillList[i].Value.battleSkillId].IsActive())
                            {
                                area_advskillList[frontBattleSkillList[i].Value.battleSkillId].SetActive(false);
                            }
                        }
                        else
                        {
                            if (!area_advskillList[frontBattleSkillList[i].Value.battleSkillId].IsActive())
                            {
                                area_advskillList[frontBattleSkillList[i].Value.battleSkillId].SetActive(true);
                            }
                        }
                        continue;
                    }
                    
                    // The icon is created under the child of party_area_advicon named "skillid"
                    // plus the skill id. That child must exist, or FindChild fails.
                    IconSkill advSkillIcon = UIManager.Create<IconSkill>(FindChild(party_area_advicon.gameObject, "skillid" + frontBattleSkillList[i].Value.battleSkillId).gameObject, "AdvIcon");
                    advSkillIcon.Initialize("icon/", "common/", iconImageSkillId, string.Empty, "party_area_advlevel", frontBattleSkillList[i].Value.battleSkillCount, i);

                    area_advskillList.Add(frontBattleSkillList[i].Value.battleSkillId, advSkillIcon);
                }
            }
            
            //配置キャラクターが決まっていて、選択欄だった場合にはボタンを使用不能にする
            //パーティが決まっていた場合は、他の箇所の編成したキャラのボタンを使用不能まで。
            List<CaltaDex.UIBaseObjectController> scrollViewItems = scrollView.GetScrollView().GetItemList();

            // The branch depends on whether any slot is filled.
            if (buttonFlg.Count != 0)
            {
                for (int i = 0; i < scrollViewItems.Count; i++)
                {
                    CharaItemImage charaImage = scrollViewItems[i].GetComponent<CharaItemImage>();

                    // Find returns null when no slot holds this thumbnail's id.
                    PartySetting.S_BattleParty charaOnUse = PartySettingManager.Instance.s_battleParty.Find(x => x.partyCharaId == charaImage.id);

                    if (charaOnUse != null)
                    {
                        // Members already placed in a slot cannot be picked again from the list;
                        // all others are enabled.
                        charaImage.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
                    }
                    else
                    {
                        charaImage.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(true);
                    }
                }
                
                //他キャラの配置まで制御を入れる
                List<KeyValuePair<string, CharaStatus.S_MemberChara>> anotherMember = CharaStatusManager.Instance.s_memberCharaDic.ToList().FindAll(x => x.Value.isDispatch == 1);
                // Disables dispatched members. anotherMemberCount advances only on a match, so a
                // member is disabled only when its thumbnail comes in the same order as in the
                // dictionary.
                int anotherMemberCount = 0;

                for (int i = 0; i < scrollViewItems.Count; i++)
                {
                    if (anotherMember.Count > anotherMemberCount)
                    {
                        CharaItemImage scrollViewItem = scrollViewItems[i].GetComponent<CharaItemImage>();

                        if (scrollViewItem != null)
                        {
                            if (scrollViewItem.id == anotherMember[anotherMemberCount].Value.memberCharaId)
                            {
                                scrollViewItem.GetComponent<CharaItemImage>().GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
                                anotherMemberCount++;
                            }
                        }
                    }
                }
            }
            else
            {
                //他パーティ配置されているかを確認
                List<KeyValuePair<string, CharaStatus.S_MemberChara>> anotherMember = CharaStatusManager.Instance.s_memberCharaDic.ToList().FindAll(x => x.Value.isDispatch == 1);

                if (anotherMember != null)
                {
                    int anotherMemberCount = 0;

                    // Every thumbnail is enabled first, so a member who has come back from
                    // dispatch becomes selectable again.
                    for (int i = 0; i < scrollViewItems.Count; i++)
                    {
                        CharaItemImage scrollViewItem = scrollViewItems[i].GetComponent<CharaItemImage>();
                        scrollViewItem.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(true);
                    }

                    for (int i = 0; i < scrollViewItems.Count; i++)
                    {
                        if (anotherMember.Count > anotherMemberCount)
                        {
                            int charaId = anotherMember[i].Value.memberCharaId;

                            // Finds the thumbnail whose id matches the dispatched member and
                            // disables it below.
                            CharaItemImage scrollViewItem = scrollViewItems.Find(x => x.GetComponent<CharaItemImage>().id == charaId).GetComponent<CharaItemImage>();

                            if (scrollViewItem != null)
                            {
                                //IDが入っていたら
                                if (scrollViewItem.id == anotherMember[anotherMemberCount].Value.memberCharaId)
                                {
                                    scrollViewItem.GetComponent<CharaItemImage>().GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(false);
                                    anotherMemberCount++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //ボタンをfalseにしているからとりあえずtrueにしておく
                    for (int i = 0; i < scrollViewItems.Count; i++)
                    {
                        CharaItemImage scrollViewItem = scrollViewItems[i].GetComponent<CharaItemImage>();
                        if (scrollViewItem.id > 0)
                        {
                            scrollViewItem.GetItem(ViewItemParts.PartsType.item_image_onmouse).SetInteractive(true);
                        }
                    }
                }
            }

            //右クリック時はシーン移行フラグを戻す
            if (Input.GetMouseButtonDown(1) && !StatusManager.isNotUserAction && LoadSceneParam.Instance.PartySetChangeSceneFlag)
            {
                // A right click while user input is allowed clears the flag, so the next back
                // press uses SceneBack.
                LoadSceneParam.Instance.PartySetChangeSceneFlag = false;
            }
        }
    }
}
