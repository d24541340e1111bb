/*
 * Builds the member slot panel of the party screen: a button that moves on to dungeon selection,
 * and four party slots whose close buttons take a placed character back out. Initialize finds each
 * slot and its close button by name, positions them from G_Uigis data and attaches listeners. A
 * close button stays hidden until the slot's DropPartySelectMember reports a drop. Removing a
 * member updates the shared PartySettingManager state (the slot entry and the adventure skill
 * counts), destroys the slot's images and skill icons, may play a voice, and ends with
 * SetVariableFlag.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using GuildMaster;
using System.Collections.Generic;
using UnityEngine.Events;
using GuildMaster;


namespace GuildMaster
{
    /// <summary>
    /// 選択するメンバー欄
    /// </summary>
    public class PartySelectMember : CaltaDex.UIBaseObjectController
    {
        /// <summary>
        /// Public so that PartySetController.UpdateScene can switch its interactivity; it is
        /// assigned only in Initialize, so it is null until Initialize has run.
        /// </summary>
        public ButtonController party_btn_go = null;//ボタン_ダンジョン選択画面に移行する

        /// <summary>
        /// UI全般の初期設定
        /// </summary> 
        public void Initialize()
        {  
            //ボタン_ダンジョン選択画面に移行する
            party_btn_go = FindChild(gameObject, "party_btn_go").GetComponent<ButtonController>();
            // Applies the button's layout and images from the database entry "party_btn_go", using
            // the "quest/" folder.
            DBUtility_GuildMaster.Instance.UISetupFromDB(party_btn_go , "quest/", "party_btn_go");
            // The click sound is added as a separate onUp listener further down, so it plays even
            // when this handler returns early.
            party_btn_go.onUp.AddListener(() =>
            {
                //ダブルタップ防止
                if(StatusManager.isNotUserAction == true)
                {
                    return;
                }

                Dictionary<string, string> ingame = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();       
                // Blocks the move only when both flags exist and both parse to 0. If either key is
                // missing, the code goes on to dungeon selection. int.Parse throws if a stored
                // value is not a number.
                if (ingame.ContainsKey("$flg_quest_order201") && ingame.ContainsKey("$flg_quest201_clear"))
                {
                    int order = int.Parse(ingame["$flg_quest_order201"]);
                    int clear = int.Parse(ingame["$flg_quest201_clear"]);
                    if (order == 0 && clear == 0)
                    {
                        // Shows the "mes_quest_tutorial" notice and stops, leaving the scene
                        // unchanged.
                        GameManager.Instance.DialogManager.NoticeCreate("mes_quest_tutorial");
                        return;
                    }
                }
               
                //ダンジョンを選択する画面に遷移する
                LoadSceneParam.Instance.PartySetChangeSceneFlag = true;
                // PartySetController's back button reads the flag set just above: while it is
                // true, going back uses BackButton_Click with a cross fade, not SceneBack. A right
                // click in UpdateScene clears it again.
                SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new DungeonSearchSceneController(), true, true);
            });
                //エンターイベント_se専用
                party_btn_go.onEnter.AddListener(() => {
                NormalButtonSelect("party_btn_go");
            });
            //クリックイベント_se専用
            party_btn_go.onUp.AddListener(() => {
                NormalButtonClick("party_btn_go");
            });


            //パーティの割当処理
            string[] partyArea = new string[]{
                "party_area_pset1",
                "party_area_pset2",
                "party_area_pset3",
                "party_area_pset4",
            };

            // Runs 1 to 4 in step with partyArea, so the slot "party_area_pset2" gets the close
            // button "party_btn_pset2_close".
            int wodCount = 1;

            foreach (string code in partyArea)
            {
                //編成欄の単体の基本設定
                GameObject memberCharaSetTask = FindChild(gameObject, code).gameObject;                              
                // Places the slot at the disp_x and disp_y of its G_Uigis record, looked up by the
                // slot name.
                memberCharaSetTask.GetComponent<CaltaDex.UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(code).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(code).disp_y);

                //解除ボタンの確認用のタスク
                string partyTask = "party_btn_pset" + wodCount + "_close";

                //解除ボタンの設定
                ButtonController closeButton = FindChild(memberCharaSetTask, "party_btn_pset" + wodCount + "_close").GetComponent<ButtonController>();
                // partyTask and closeButton are declared inside the loop, so every lambda below
                // captures the values of its own slot.
                DBUtility_GuildMaster.Instance.UISetupFromDB(closeButton, "quest/", "party_btn_pset" + wodCount + "_close");

                //エンターイベントをつける
                closeButton.onEnter.AddListener(() => {
                    NormalButtonSelect(partyTask);
                });

                //解除ボタンのイベント　＜ボタンにつけ続ける＞
                closeButton.onUp.AddListener(() =>
                {
                    //＜条件判定＞
                    int partyPos = 0;
                    // The slot index comes from the digit in the button's name. For
                    // "party_btn_pset3_close" only the "3" check matches, which gives partyPos 2.
                    // If several checks matched, the last one would win.
                    if (closeButton.name.Contains("1"))
                    {
                        partyPos = 0;
                    }
                    if (closeButton.name.Contains("2"))
                    {
                        partyPos = 1;
                    }
                    if (closeButton.name.Contains("3"))
                    {
                        partyPos = 2;
                    }
                    if (closeButton.name.Contains("4"))
                    {
                        partyPos = 3;
                    }

                    //＜回収処理＞
                    PartySetting.S_BattleParty deckCapture = PartySettingManager.Instance.s_battleParty[partyPos];
                    int memberId = deckCapture.memberId;
                    int partyCharaId = deckCapture.partyCharaId;
                    // Builds the key from the two ids as strings, e.g. memberId 12 and
                    // partyCharaId 5 give "125". The same key format is used for s_equipAdvSkill,
                    // t_partyVoice and s_memberCharaDic.
                    string memberCharaCode = memberId.ToString() + partyCharaId.ToString();

                    //アドベンチャラースキルの減算作業
                    List<int> skillList = new List<int>();
                    // Gathers the character's four equipped adventure skill ids. The indexer
                    // throws if the key is absent.
                    skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId1);
                    skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId2);
                    skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId3);
                    skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + partyCharaId.ToString()].adventureSkillId4);

                    //-1にしてしまう
                    for (int i = 0; i < skillList.Count; i++)
                    {
                        //そのスキルが登録されているか確認する
                        if (PartySettingManager.Instance.s_battleSkill.ContainsKey(skillList[i]))
                        {
                            // Lowers the party-wide count of each registered skill by one; ids not
                            // in s_battleSkill are skipped. If the same id fills two of the four
                            // slots, it is lowered twice. A count of 0 makes UpdateScene hide that
                            // skill's icon.
                            int frontCount = PartySettingManager.Instance.s_battleSkill[skillList[i]].battleSkillCount - 1;
                            // Builds a new S_BattleSkill with the lowered count and puts it in
                            // place of the old entry.
                            PartySetting.S_BattleSkill bSkill = new PartySetting.S_BattleSkill(skillList[i], memberId, frontCount);
                            //リストに登録し直す
                            PartySettingManager.Instance.s_battleSkill[skillList[i]] = bSkill;
                        }
                    }

                    //＜本体の編成情報の登録の初期化＞
                    PartySettingManager.Instance.s_battleParty[partyPos] = new PartySetting.S_BattleParty(partyPos + 1, -1, -1, -1, -1);

                    //＜画像＞
                    int partyNum = partyPos + 1;

                    //＜オブジェクト＞
                    GameObject charaSetObject = FindChild(gameObject, code).gameObject;
                    // Searches the whole scene by path, not under this panel. Slot n uses
                    // "PartySkill/PartySkillIcon" followed by n.
                    GameObject charaSkillInObject = GameObject.Find("PartySkill/PartySkillIcon" + partyNum).gameObject;

                    //＜現在の削除する画像＞
                    ImageController[] setChara = charaSetObject.GetComponentsInChildren<ImageController>();
                    IconSkill[] charaSkillIcon = charaSkillInObject.GetComponentsInChildren<IconSkill>();
                    // Hidden again until the next drop on this slot shows it.
                    closeButton.SetActive(false);

                    ImageGroup inImage = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(partyCharaId);

                    //＜削除＞
                    foreach (ImageController image in setChara)
                    {
                        // Removes every ImageController below the slot, which clears the character
                        // images placed there.
                        GameObject.Destroy(image.gameObject);
                    }

                    foreach (IconSkill image in charaSkillIcon)
                    {
                        GameObject.Destroy(image.gameObject);
                    }

                    // Throws if t_partyVoice has no entry for the key. An empty partyOffVoice
                    // means no voice is played.
                    string voiceId = PartySettingManager.Instance.t_partyVoice[memberCharaCode].partyOffVoice;

                    //取得するとボイスを再生する
                    if (voiceId != string.Empty)
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame(voiceId);
                        // The voice is loaded into SE slot 0 and then played from that slot.
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0);
                    }

                    //<変数フラグ制御表記>
                    PartySettingManager.Instance.SetVariableFlag();

                });

                //解除ボタンを非表示に設定しておく
                closeButton.SetActive(false);

                // Slots without a DropPartySelectMember get no drop handling, so their close
                // button never becomes visible.
                DropPartySelectMember dropPartySelectMember = memberCharaSetTask.GetComponent<DropPartySelectMember>();
                if (dropPartySelectMember != null)
                {
                    dropPartySelectMember.Setup( memberCharaSetTask );
                    dropPartySelectMember.onDrop.AddListener(()=>{
                        closeButton.SetActive( true );
                        // Moving the button to the last sibling draws it above the character image
                        // that was just dropped.
                        closeButton.gameObject.transform.SetAsLastSibling();
                    });
                }
                wodCount++;
            }
        }

        /// <summary>
        /// Plays the hover sound: it looks up the G_Uigis record by id, loads its snd_cursor into
        /// system SE slot 0 and plays it. An unknown id plays nothing.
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
        /// Same as NormalButtonSelect, but plays snd_click instead of snd_cursor.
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
    }
}
