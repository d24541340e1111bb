/*
 * Runs a panel of four dispatch party presets. Each preset has a save button, a load button and a
 * row of member portraits with overlay images. Initialize collects the buttons and images under
 * this object, sets each one up from a DB record keyed by an enum name, and attaches sound and
 * save/load handlers. It then draws the stored presets and the current dispatch party. Saving
 * copies the current dispatch party into a DispatchPartyList preset and redraws that preset's row.
 * Loading writes a preset's ids back into the dispatch slots and rebuilds the portraits and skill
 * icons under the SelectMember and PartySkill objects. Indices into the button and image lists
 * come from enum positions, so the order of child objects must match the enum order.
 */
using CaltaDex;
using CaltaDex.System;
using CaltaDex.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{

    public class DispatchRegisterParty :

        // Base class.
        UIBaseObjectController

    {

        /// <summary>
        /// The declaration order is the index into buttonList: preset n (0 to 3) has its save
        /// button at 2n and its load button at 2n+1. CheckPartyListCharacter and the handler wiring
        /// in Initialize depend on this. Each name is also the DB key that UISetupFromDB and the
        /// sound lookups use.
        /// </summary>
        private enum ButtonType
           
        {
            dispatch_btn_p1_save,
            dispatch_btn_p1_load,
            dispatch_btn_p2_save,
            dispatch_btn_p2_load,
            dispatch_btn_p3_save,
            dispatch_btn_p3_load,
            dispatch_btn_p4_save,
            dispatch_btn_p4_load
        }


        /// <summary>
        /// Resolved by name in Initialize and used to load character sprites when rows and slots
        /// are drawn. SaveButtonEvent and LoadButtonEvent declare a local DialogManager that is
        /// also named mgr.
        /// </summary>
        private ResourceManager mgr;
        /// <summary>
        /// Filled in Initialize from this object's child ButtonControllers, in hierarchy order.
        /// Entry i is treated as the button named by ButtonType value i.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();

        #region UI Key Name



        // Uigisの識別キー名称
        private enum UIImageType
        {
            /// <summary>
            /// Eight names per preset, alternating a portrait (area) and an overlay (btn) for each
            /// of four members. Preset n, member j has its portrait at n*8 + 2j and its overlay at
            /// n*8 + 2j + 1. For example, preset index 1 with member j = 2 gives 12,
            /// dispatch_area_p2_03, and 13, dispatch_btn_p2_03.
            /// </summary>
            dispatch_area_p1_01, // p1, 1
            dispatch_btn_p1_01, // p1, 1-2
            dispatch_area_p1_02, //p1, 2
            dispatch_btn_p1_02,//p1, 2-2
            dispatch_area_p1_03,
            dispatch_btn_p1_03,
            dispatch_area_p1_04,
            dispatch_btn_p1_04,
            dispatch_area_p2_01,
            dispatch_btn_p2_01,
            dispatch_area_p2_02,
            dispatch_btn_p2_02,
            dispatch_area_p2_03,
            dispatch_btn_p2_03,
            dispatch_area_p2_04,
            dispatch_btn_p2_04,
            dispatch_area_p3_01,
            dispatch_btn_p3_01,
            dispatch_area_p3_02,
            dispatch_btn_p3_02,
            dispatch_area_p3_03,
            dispatch_btn_p3_03,
            dispatch_area_p3_04,
            dispatch_btn_p3_04,
            dispatch_area_p4_01,
            dispatch_btn_p4_01,
            dispatch_area_p4_02,
            dispatch_btn_p4_02,
            dispatch_area_p4_03,
            dispatch_btn_p4_03,
            dispatch_area_p4_04,
            dispatch_btn_p4_04
        }

        //Img
        private List<ImageController> p1Image = new List<ImageController>();
        /// <summary>
        /// Each list holds the ImageControllers under dispatch_area_pN in child order. Even indices
        /// are member portraits and odd indices are their overlays. Index 2j and 2j+1 belong to
        /// member j of that preset.
        /// </summary>
        private List<ImageController> p2Image = new List<ImageController>();
        private List<ImageController> p3Image = new List<ImageController>();
        private List<ImageController> p4Image = new List<ImageController>();
        

        // UIのdirectory
        private readonly string directory = "quest/";

        #endregion


        #region public methods

        public DispatchRegisterParty()
        {

        }

        /// <summary>
        /// Must run before any handler can fire, because it fills mgr, buttonList and the four
        /// image lists. It also pushes the stored presets into DispatchPartyList, which
        /// CheckPartyListCharacter reads.
        /// </summary>
        public void Initialize()
        {
            // GameObject.Find returns null when no active object has this name, so GetComponent
            // would then throw a NullReferenceException.
            mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // The list overload of GetComponentsInChildren refills buttonList with this object's
            // buttons, including any on the object itself. The loop below pairs each button i with
            // the ButtonType name at position i.
            base.gameObject.GetComponentsInChildren(buttonList);
            for (int i = 0; i < buttonList.Count; i++)
            {
                //Load
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, System.Enum.GetName(typeof(ButtonType), i));

                //ButtonのOnEnterにSE設定
                string enterSe = System.Enum.GetName(typeof(ButtonType), i);
                // enterSe is declared inside the loop body, so each lambda captures its own key
                // string rather than the shared loop counter i.
                buttonList[i].onEnter.AddListener(() => NormalButtonSelect(enterSe));


                string upSe = System.Enum.GetName(typeof(ButtonType), i);
                // These sound listeners are added to onUp before the save and load handlers below,
                // so a save or load button has both a sound listener and an action listener.
                buttonList[i].onUp.AddListener(() => NormalButtonClick(upSe));
            }

            //SaveButtonEvent
            buttonList[(int)ButtonType.dispatch_btn_p1_save].onUp.AddListener(() => SaveButtonEvent(0));
            // The number passed is the preset index 0 to 3. It selects the DispatchPartyList
            // preset and the image row that SaveButton_Click writes to.
            buttonList[(int)ButtonType.dispatch_btn_p2_save].onUp.AddListener(() => SaveButtonEvent(1));
            buttonList[(int)ButtonType.dispatch_btn_p3_save].onUp.AddListener(() => SaveButtonEvent(2));
            buttonList[(int)ButtonType.dispatch_btn_p4_save].onUp.AddListener(() => SaveButtonEvent(3));

            //LoadButtonEvent
            buttonList[(int)ButtonType.dispatch_btn_p1_load].onUp.AddListener(() => LoadButtonEvent(0));
            // Load handlers mirror the save handlers: preset index 0 to 3 is read back by
            // LoadButton_Click.
            buttonList[(int)ButtonType.dispatch_btn_p2_load].onUp.AddListener(() => LoadButtonEvent(1));
            buttonList[(int)ButtonType.dispatch_btn_p3_load].onUp.AddListener(() => LoadButtonEvent(2));
            buttonList[(int)ButtonType.dispatch_btn_p4_load].onUp.AddListener(() => LoadButtonEvent(3));

            // FindChild locates each preset's area by name, and the list overload collects its
            // ImageControllers in child order.
            FindChild(base.gameObject, "dispatch_area_p1").GetComponentsInChildren(p1Image);
            FindChild(base.gameObject, "dispatch_area_p2").GetComponentsInChildren(p2Image);
            FindChild(base.gameObject, "dispatch_area_p3").GetComponentsInChildren(p3Image);
            FindChild(base.gameObject, "dispatch_area_p4").GetComponentsInChildren(p4Image);

            // The p1Image count bounds all four lists, so each preset area is expected to hold the
            // same number of images.
            for (int i = 0; i < p1Image.Count; i++)
            {
                //Load
                DBUtility_GuildMaster.Instance.UISetupFromDB(p1Image[i], directory, System.Enum.GetName(typeof(UIImageType), i));
                // The offsets 8, 16 and 24 step to the block of UIImageType names for presets 2, 3
                // and 4. For example, i = 3 in p3Image gives 19, dispatch_btn_p3_02.
                DBUtility_GuildMaster.Instance.UISetupFromDB(p2Image[i], directory, System.Enum.GetName(typeof(UIImageType), i + 8));
                DBUtility_GuildMaster.Instance.UISetupFromDB(p3Image[i], directory, System.Enum.GetName(typeof(UIImageType), i + 16));
                DBUtility_GuildMaster.Instance.UISetupFromDB(p4Image[i], directory, System.Enum.GetName(typeof(UIImageType), i + 24));
            }

            // Sets each preset's load button from the DispatchPartyList contents as they stand
            // before SetPresetIcon rewrites them.
            for (int i = 0; i < DispatchPartyList.PresetCount; i++)
            {
                CheckPartyListCharacter(i);
            }

            // SetPresetIcon must run first. It draws the saved preset rows and stores them into
            // DispatchPartyList. SetPartyIcon then draws the live dispatch slots and their skill
            // icons.
            SetPresetIcon();
            SetPartyIcon();

        }


        /// <summary>
        /// Plays the cursor sound for the button whose name is given. The name is the G_Uigis key,
        /// and the record's snd_cursor value is loaded into system SE slot 0 and played.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            //Uigisのデータから使用するSE名を取得する
            //Uigisをキーで取得
            string buttonUigisKey = buttonUigisStr;

            //Uigisをキーから取得
            var ugs = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisKey);
            // A button with no G_Uigis record stays silent instead of failing.
            if (ugs == null)
            {
                return;
            }

            //Selectは基本的に1_4(enter)
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(ugs.snd_cursor, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Same lookup as NormalButtonSelect, but plays the record's snd_click sound on release.
        /// </summary>
        private void NormalButtonClick(string buttonUigisStr)
        {
            //Uigisのデータから使用するSE名を取得する
            //Uigisをキーで取得
            string buttonUigisKey = buttonUigisStr;

            //Uigisをキーから取得
            var ugs = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonUigisKey);
            if (ugs == null)
            {
                return;
            }

            // Uses the same slot 0 as the cursor sound, so a click sound replaces whatever was set
            // up there.
            SingletonMonoBehaviour<AudioManager>.Instance.SysSeSetUp_ForGame(ugs.snd_click, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }



        /// <summary>
        /// Sets whether the load button of preset index is clickable. The button is found at
        /// index*2+1 through the ButtonType layout, so index 2 gives buttonList[5],
        /// dispatch_btn_p3_load.
        /// </summary>
        private void CheckPartyListCharacter(int index)
        {
            // Collects only the -1 entries, so preset.Count is the number of empty slots in the
            // preset.
            List<int> preset = DispatchPartyList.Instance.Get(index, DispatchSceneManager.PartyType.Dispatch).FindAll(p => p == -1);

            //プリセットの中が全て-1の場合（誰も登録されていない場合、登録メニューを押せるようにする、誰かが登録されているのなら押せないようにする）
            if (preset.Count == 4)
            {
                // All four slots hold -1, so the load button is disabled. A preset with fewer than
                // four stored entries never reaches this count.
                buttonList[index * 2 + 1].SetInteractive(false);
            }
            else
            {
                buttonList[index * 2 + 1].SetInteractive(true);
            }
        }


        /// <summary>
        /// Runs on a save button release. It saves only when at least one live dispatch slot holds
        /// a character, otherwise it shows the mes_partyset_msg notice and stores nothing. When the
        /// user config asks for dialogs, the save waits for the Yes button of a confirmation
        /// dialog; otherwise it runs immediately.
        /// </summary>
        private void SaveButtonEvent(int index)
        {
            // List.Find returns null here when no slot has a partyCharaId other than -1, which
            // marks an empty party.
            PartySetting.S_DispatchParty dispatch = PartySettingManager.Instance.s_dispatchParty.Find(x => x.partyCharaId != -1);
            DialogManager mgr = new DialogManager();
            if (dispatch != null)
            {
                if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
                {
                    mgr.Create("mes_form_saveset_01");
                    // The lambda captures index and this local DialogManager, so the confirmed
                    // save writes to the preset whose button was pressed.
                    mgr.SetYesButtonEvent(() =>
                    {
                        // The notice is shown before SaveButton_Click rewrites the row.
                        NoticeWindowController notice = mgr.NoticeCreate("mes_form_saveset_02");
                        SaveButton_Click(index);
                    });
                }
                else
                {
                    NoticeWindowController notice = mgr.NoticeCreate("mes_form_saveset_02");

                    SaveButton_Click(index);
                }
            }

            else
            {
                NoticeWindowController notice = mgr.NoticeCreate("mes_partyset_msg");
            }


        }

        /// <summary>
        /// Runs on a load button release, with the same dialog-or-immediate choice as saving. There
        /// is no emptiness check here; CheckPartyListCharacter disables this button for a preset
        /// whose slots are all -1.
        /// </summary>
        private void LoadButtonEvent(int index)
        {
            DialogManager mgr = new DialogManager();
            if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
            {
                mgr.Create("mes_form_loadset_01");
                mgr.SetYesButtonEvent(() =>
                {
                    NoticeWindowController notice = mgr.NoticeCreate("mes_form_loadset_02");
                    LoadButton_Click(index);
                });
            }
            else
            {
                NoticeWindowController notice = mgr.NoticeCreate("mes_form_loadset_02");

                LoadButton_Click(index);
            }
        }


        /// <summary>
        /// Copies the current dispatch party into preset index. It redraws that preset's row of
        /// portraits and overlays, then stores the ids in DispatchPartyList and rechecks the load
        /// button.
        /// </summary>
        private void SaveButton_Click(int index)
        {
            // preart holds character ids and premem holds member ids. They are parallel lists in
            // slot order.
            List<int> preart = new List<int>();
            List<int> premem = new List<int>();

            // Order matters: slot k of the party fills member position k of the preset row.
            foreach (PartySetting.S_DispatchParty party in DispatchSceneManager.Instance.GetDispatchCharaList())
            {
                preart.Add(party.partyCharaId);
                premem.Add(party.memberId);
            }

            for (int k = 0; k < preart.Count; k++)
            {

                // m is the portrait position in the row and m+1 is the overlay. p is the matching
                // UIImageType index, for example index 2 with k = 3 gives m = 6 and p = 22.
                int m = k * 2;
                int p = index * 8 + m;  //プリセットのImageのインデックス

                // The member chara key is the member id text followed by the character id text,
                // for example member 12 and character 3 give "123".
                string dspid = premem[k].ToString() + preart[k].ToString();
                int dsp = 0;

                // A key not found in the dictionary leaves dsp at 0, so no overlay is shown for
                // that member.
                if (CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(dspid))
                {
                    dsp = CharaStatusManager.Instance.s_memberCharaDic[dspid].isDispatch;
                }


                // -1 marks an empty slot; those are cleared in the else branch below.
                if (preart[k] != -1)
                {
                    // Presets use the small party icon, while the live slots use icon_party_big.
                    string tex = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(preart[k]).icon_party_small;

                    // When the sprite bin is available, the icon is extracted from gameui.bin by
                    // its path. Otherwise the PNG is loaded from StreamingAssets. Both paths share
                    // the same -10 argument.
                    if (mgr.CheckGameUigisSpriteBinFile())
                    {
                        string fileName = "/gameui/chara/" + tex + ".png";
                        mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                        SpriteData[] spriteList = mgr.spriteDataDic["/gameui/chara/"];
                        SpriteData sd = spriteList.ToList().Find(x => x.fileName == fileName);
                        mgr.LoadBinSprite(sd.fileName, sd.fileData, -10);
                    }
                    else
                    {
                        string _cacheCharaImg = Application.streamingAssetsPath + "/gameui/chara/" + tex + ".png";
                        mgr.Load(_cacheCharaImg, -10);

                    }

                    // The overlay sprite name is the module name of this slot's overlay record
                    // (enum index p+1) with "_na" appended. For example, index 1 and k = 0 give p
                    // = 8 and the record dispatch_btn_p2_01.
                    string nt = DataBaseHolder_GuildMaster.Instance.GetGUigis(System.Enum.GetName(typeof(UIImageType), p + 1)).modulename + "_na";
                    //緑枠付きImage変更
                    if (index == 0)
                    {
                        // Each index value selects the matching row list. The four branches differ
                        // only in which list they write to.
                        p1Image[m].ChangeSprite("chara/" + tex);
                        // An isDispatch value of 1 shows the overlay with its sprite; any other
                        // value hides it.
                        if (dsp == 1)
                        {
                            p1Image[m + 1].ChangeSprite("common/" + nt);
                            p1Image[m + 1].SetActive(true);
                        }
                        else
                        {
                            p1Image[m + 1].SetActive(false);
                        }
                    }
                    else if (index == 1)
                    {
                        p2Image[m].ChangeSprite("chara/" + tex);
                        if (dsp == 1)
                        {
                            p2Image[m + 1].ChangeSprite("common/" + nt);
                            p2Image[m + 1].SetActive(true);
                        }
                        else
                        {
                            p2Image[m + 1].SetActive(false);
                        }
                    }
                    else if (index == 2)
                    {
                        p3Image[m].ChangeSprite("chara/" + tex);
                        if (dsp == 1)
                        {
                            p3Image[m + 1].ChangeSprite("common/" + nt);
                            p3Image[m + 1].SetActive(true);
                        }
                        else
                        {
                            p3Image[m + 1].SetActive(false);
                        }
                    }
                    else if (index == 3)
                    {
                        p4Image[m].ChangeSprite("chara/" + tex);
                        if (dsp == 1)
                        {
                            p4Image[m + 1].ChangeSprite("common/" + nt);
                            p4Image[m + 1].SetActive(true);
                        }
                        else
                        {
                            p4Image[m + 1].SetActive(false);
                        }
                    }
                }
                else
                {
                    // Empty slot: the portrait sprite is set to an empty name and the overlay is
                    // hidden, so stale faces from an earlier save disappear.
                    if (index == 0)
                    {
                        p1Image[m].ChangeSprite("");
                        p1Image[m + 1].SetActive(false);
                    }
                    else if (index == 1)
                    {
                        p2Image[m].ChangeSprite("");
                        p2Image[m + 1].SetActive(false);
                    }
                    else if (index == 2)
                    {
                        p3Image[m].ChangeSprite("");
                        p3Image[m + 1].SetActive(false);
                    }
                    else if (index == 3)
                    {
                        p4Image[m].ChangeSprite("");
                        p4Image[m + 1].SetActive(false);
                    }

                }
            }

            //保存する際に最大人数以上のデータが参加しないように先に1日のクエストのプリセットを変更する
            DispatchPartyList.Instance.Set(index, preart, premem, DispatchSceneManager.PartyType.Dispatch);

            //保存する際にプリセットの人数確認を行う
            CheckPartyListCharacter(index);


        }

        /// <summary>
        /// Applies preset index to the live dispatch slots. Skill counters are reset first, then
        /// each slot is handled in turn. An empty slot is cleared. A slot beyond the quest's party
        /// limit is skipped. Any other slot is rebuilt with its portrait, an optional overlay, its
        /// close button and up to four skill icons.
        /// </summary>
        private void LoadButton_Click(int index)
        {

            // temp is indexed by slot number below, so the preset must hold at least PresetCount
            // entries.
            List<int> temp = DispatchPartyList.Instance.Get(index, DispatchSceneManager.PartyType.Dispatch);

            // 人数制限
            int questNo = LoadSceneParam.Instance.selectSideQuestNumber;
            // 指定したクエスト情報を取得.
            QuestMasterData.D_SideQuestList s_sideQuestList = QuestManager.Instance.d_sideQuestList[questNo];

            // Counts are zeroed so the loop below recounts from scratch. The first slot using a
            // skill then gets count 1 instead of adding to counts from an earlier load.
            var skillSelectDic = PartySettingManager.Instance.s_dispatchSkill;
            foreach (KeyValuePair<int, PartySetting.S_DispatchSkill> item in skillSelectDic)
            {
                item.Value.dispatchSkillCount = 0;
            }

            // PresetCount also serves as the slot count here. Only i from 0 to 3 has object names,
            // and other values are skipped.
            for (int i = 0; i < DispatchPartyList.PresetCount; i++)
            {
                string dispatchAreaObjectName = string.Empty;
                string dispatchBtnCloseObjectName = string.Empty;
                string dispatchAreaOnmouseObjectName = string.Empty;

                string partyskillObjectName = string.Empty;
                string partyskillsetObjectName = string.Empty;

                if (i == 0)
                {
                    dispatchAreaObjectName = "dispatch_area_pset1";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset1_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset1_onmouse";
                    partyskillObjectName = "party_area_skill_p1";
                    partyskillsetObjectName = "party_area_skillset1";
                }
                else if (i == 1)
                {
                    dispatchAreaObjectName = "dispatch_area_pset2";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset2_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset2_onmouse";
                    partyskillObjectName = "party_area_skill_p2";
                    partyskillsetObjectName = "party_area_skillset2";
                }
                else if (i == 2)
                {
                    dispatchAreaObjectName = "dispatch_area_pset3";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset3_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset3_onmouse";
                    partyskillObjectName = "party_area_skill_p3";
                    partyskillsetObjectName = "party_area_skillset3";
                }
                else if (i == 3)
                {
                    dispatchAreaObjectName = "dispatch_area_pset4";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset4_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset4_onmouse";
                    partyskillObjectName = "party_area_skill_p4";
                    partyskillsetObjectName = "party_area_skillset4";
                }
                else
                {
                    continue;
                }

                // The slot's area under SelectMember receives the portrait and overlay images.
                // GameObject.Find returns null when the path does not resolve.
                GameObject dp = GameObject.Find("SelectMember/" + dispatchAreaObjectName).gameObject;
                int j = i + 1;
                // Skill icon holders are numbered from 1, so slot i uses PartySkillIcon(i+1).
                GameObject s = GameObject.Find("PartySkill/PartySkillIcon" + j).gameObject;

                // The close button sits inside the slot area and is shown only when the slot holds
                // a character.
                ButtonController onMouse = FindChild(dp, dispatchBtnCloseObjectName).GetComponent<ButtonController>();

                // -1 means the preset has no character in this slot, so any portrait and skill
                // icons already shown are removed.
                if (temp[i] == -1)
                {
                    DispatchCharaDelete(dp, s, i);
                    onMouse.SetActive(false);
                }
                else
                {
                    // sideQuestMaxValue is the party size limit of the selected side quest. With a
                    // limit of 3, slot index 3 is skipped and its close button is hidden.
                    if (s_sideQuestList.sideQuestMaxValue <= i)
                    {
                        onMouse.SetActive(false);
                        continue;
                    }

                    // Registers the preset's character for the slot before its icon is loaded.
                    DispatchSceneManager.Instance.AddDispatchChara(i, DispatchPartyList.Instance.Get(index, DispatchSceneManager.PartyType.Dispatch)[i], DispatchSceneManager.PartyType.Dispatch);

                    string tex = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(temp[i]).icon_party_big;

                    if (mgr.CheckGameUigisSpriteBinFile())
                    {
                        string fileName = "/gameui/chara/" + tex + ".png";
                        mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                        SpriteData[] spriteList = mgr.spriteDataDic["/gameui/chara/"];
                        SpriteData sd = spriteList.ToList().Find(x => x.fileName == fileName);
                        mgr.LoadBinSprite(sd.fileName, sd.fileData, -10);
                    }
                    else
                    {
                        string _cacheCharaImg = Application.streamingAssetsPath + "/gameui/chara/" + tex + ".png";
                        mgr.Load(_cacheCharaImg, -10);
                    }


                    // DispatchCharaDelete also calls RemoveDispatchChara for this slot. The
                    // AddDispatchChara call right after it is what keeps the slot registered.
                    DispatchCharaDelete(dp, s, i);

                    DispatchSceneManager.Instance.AddDispatchChara(i, temp[i], DispatchSceneManager.PartyType.Dispatch);

                    //キャラ画像
                    ImageController image = UIManager.Create<ImageController>(dp, "item", string.Empty);
                    // DispatchCharaDelete later finds the portrait to destroy by looking for an
                    // ImageController whose name contains "chara/".
                    image.SetupComponent("chara/" + tex);
                    // A zero anchored position places the image at the slot area's anchor.
                    image.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                    // Memberデータを取得する.
                    Dictionary<string, CharaStatus.S_MemberChara> dic = CharaStatusManager.Instance.s_memberCharaDic;

                    // The member record is matched by memberCharaId. A nonzero isDispatch adds a
                    // second image, built from the onmouse record's module name plus "_na", on top
                    // of the portrait.
                    if (dic.ToList().Find(x => x.Value.memberCharaId == temp[i]).Value.isDispatch != 0)
                    {
                        ImageController image2 = UIManager.Create<ImageController>(dp, "item", string.Empty);
                        var ugs = DataBaseHolder_GuildMaster.Instance.GetGUigis(dispatchAreaOnmouseObjectName);
                        image2.SetupComponent("common/" + ugs.modulename + "_na");
                        image2.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                    }

                    // Moving the close button to the last sibling draws it above the images just
                    // created, because later siblings render on top in Unity UI.
                    onMouse.SetActive(true);
                    onMouse.gameObject.transform.SetAsLastSibling();

                    //アイコン→パーティ画像差し替え

                    // 使用するスキルをＤｂから取得する
                    var s_dispatchParty = PartySettingManager.Instance.s_dispatchParty[i];
                    // Skill data is keyed by the same member id text plus character id text used
                    // for member records, read from live party slot i.
                    var dispMemId = s_dispatchParty.memberId;
                    var dispPty = s_dispatchParty.partyCharaId;

                    List<int> s_skillList = new List<int>();
                    // The four equipped adventure skill ids go in order. An id of 0 marks an empty
                    // skill slot and is skipped below.
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId1);
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId2);
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId3);
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId4);

                    //uigis
                    string partySkillUigisKey = partyskillObjectName;
                    string partySkillSetUigisKey = partyskillsetObjectName;

                    // GameObjectに対して座標を変更する
                    G_Uigis ug = DataBaseHolder_GuildMaster.Instance.GetGUigis(partySkillUigisKey);
                    // The skill row is placed at the disp_x and disp_y values of the slot's
                    // party_area_skill record, with z left at 0.
                    s.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)ug.disp_x, (float)ug.disp_y);

                    //SetSpacingAll
                    G_Uigis s_spacing = DataBaseHolder_GuildMaster.Instance.GetGUigis(partySkillSetUigisKey);
                    // Icon spacing in the horizontal layout comes from the initial_value of the
                    // slot's skillset record.
                    s.GetComponent<HorizontalLayoutGroup>().spacing = (float)s_spacing.initial_value;

                    // Skillをセットします.
                    for (int k = 0; k < s_skillList.Count; k++)
                    {
                        int skillId = s_skillList[k];
                        if (skillId != 0)
                        {

                            // Selectの初期化
                            // 追加したアビリティスキルが存在しない場合は登録する.
                            if (!PartySettingManager.Instance.s_dispatchSkill.ContainsKey(skillId))
                            {
                                // The first use of a skill during this pass creates its entry with
                                // count 1 and this member id.
                                PartySetting.S_DispatchSkill skill = new PartySetting.S_DispatchSkill(skillId, dispMemId, 1);
                                PartySettingManager.Instance.s_dispatchSkill.Add(skillId, skill);
                            }
                            //存在した場合は何回同じスキルを選択しているのか把握する.
                            else
                            {
                                // カウンターインクリメント.
                                int count = PartySettingManager.Instance.s_dispatchSkill[skillId].dispatchSkillCount + 1;
                                // A repeated skill gets a new entry with the count raised by one.
                                // For example, the same skill in slots 0 and 2 ends with count 2
                                // and the member id of slot 2.
                                PartySetting.S_DispatchSkill skill = new PartySetting.S_DispatchSkill(skillId, dispMemId, count);
                                PartySettingManager.Instance.s_dispatchSkill[skillId] = skill;
                            }


                            // Icon objects are named skill1 to skill4 after the skill position.
                            int l = k + 1;
                            IconSkill iconSkill = UIManager.Create<IconSkill>(s, "skill" + l, string.Empty);

                            CharaStatus.S_EquipAdventureSkill s_e_a_s = CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()];

                            string adventureSkillIcon = string.Empty;
                            // k selects the same adventureSkillIdN that filled s_skillList[k], so
                            // the icon matches the id that passed the 0 check.
                            if (k == 0)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId1).icon_image_small;
                            }
                            if (k == 1)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId2).icon_image_small;
                            }
                            if (k == 2)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId3).icon_image_small;
                            }
                            if (k == 3)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId4).icon_image_small;
                            }

                            // The slot index i is passed as the last argument, tying the icon to
                            // its party slot.
                            iconSkill.Initialize("icon/", "common/", adventureSkillIcon, string.Empty, string.Empty, 1, i);
                        }
                    }
                }

            }
        }

        //ロード画面
        /// <summary>
        /// パーティのプリセット表示関数.
        /// </summary>
        private void SetPresetIcon()
        {
            // The preset list is copied, so this method reads a snapshot. It draws each preset's
            // row and writes the ids into DispatchPartyList.
            List<PartySetting.S_DispatchPartyPreset> dpp = new List<PartySetting.S_DispatchPartyPreset>(PartySettingManager.Instance.s_dispatchPartyPreset);

            //プリセット
            for (int i = 0; i < dpp.Count; i++)
            {
                //プリセットの数
                List<int> preart = new List<int>(); //Party(chara)
                // Each preset expands to four parallel entries. A null preset gives four -1
                // character ids and four -1 member ids.
                List<int> premem = new List<int>(); //pre(member)

                // The four blocks below repeat the null check for each member position 01 to 04.
                if (dpp[i] != null)
                {
                    preart.Add(dpp[i].presetChara01Id);
                    premem.Add(dpp[i].presetmember01Id);
                }
                else
                {
                    preart.Add(-1);
                    premem.Add(-1);
                }

                if (dpp[i] != null)
                {
                    preart.Add(dpp[i].presetChara02Id);
                    premem.Add(dpp[i].presetmember02Id);
                }
                else
                {
                    preart.Add(-1);
                    premem.Add(-1);
                }

                if (dpp[i] != null)
                {
                    preart.Add(dpp[i].presetChara03Id);
                    premem.Add(dpp[i].presetmember03Id);
                }
                else
                {
                    preart.Add(-1);
                    premem.Add(-1);
                }
                if (dpp[i] != null)
                {
                    preart.Add(dpp[i].presetChara04Id);
                    premem.Add(dpp[i].presetmember04Id);
                }
                else
                {
                    preart.Add(-1);
                    premem.Add(-1);
                }

                for (int j = 0; j < preart.Count; j++)
                {

                    int k = j * 2;
                    // k is the portrait position in the row and m is the UIImageType index. For
                    // example, i = 3 and j = 1 give k = 2 and m = 26, and m+1 = 27 is
                    // dispatch_btn_p4_02, the overlay record.
                    int m = i * 8 + k;  //プリセットのImageのインデックス

                    //プリセットの数
                    string texturePath = string.Empty;

                    // A character id with no image record, -1 included, leaves texturePath empty,
                    // so the portrait below is given the bare "chara/" name.
                    if (DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(preart[j]) != null)
                    {
                        texturePath = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(preart[j]).icon_party_small;

                        if (mgr.CheckGameUigisSpriteBinFile())
                        {
                            string fileName = "/gameui/chara/" + texturePath + ".png";
                            mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                            SpriteData[] spriteList = mgr.spriteDataDic["/gameui/chara/"];
                            SpriteData sd = spriteList.ToList().Find(x => x.fileName == fileName);
                            mgr.LoadBinSprite(sd.fileName, sd.fileData, -10);
                        }
                        else
                        {
                            string _cacheCharaImg = Application.streamingAssetsPath + "/gameui/chara/" + texturePath + ".png";
                            mgr.Load(_cacheCharaImg, -10);
                        }
                    }

                    //緑枠付きImage変更
                    string nextTexturePath = DataBaseHolder_GuildMaster.Instance.GetGUigis(System.Enum.GetName(typeof(UIImageType), m + 1)).modulename + "_na";

                    // Preset data.
                    string str = premem[j].ToString() + preart[j].ToString();
                    // Same member chara key rule as in SaveButton_Click; a missing key keeps
                    // dispatch at 0.
                    int dispatch = 0;
                    if (CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(str))
                    {
                        dispatch = CharaStatusManager.Instance.s_memberCharaDic[str].isDispatch;
                    }



                    if (i == 0)
                    {
                        p1Image[k].ChangeSprite("chara/" + texturePath);
                        // With dispatch at 1, only the overlay sprite is changed; its active state
                        // is left as it is. Any other value hides the overlay.
                        if (dispatch == 1)
                        {
                            p1Image[k + 1].ChangeSprite("common/" + nextTexturePath);
                        }
                        else
                        {
                            p1Image[k + 1].SetActive(false);
                        }
                    }
                    else if (i == 1)
                    {
                        p2Image[k].ChangeSprite("chara/" + texturePath);
                        if (dispatch == 1)
                        {
                            p2Image[k + 1].ChangeSprite("common/" + nextTexturePath);
                        }
                        else
                        {
                            p2Image[k + 1].SetActive(false);
                        }
                    }
                    else if (i == 2)
                    {
                        p3Image[k].ChangeSprite("chara/" + texturePath);
                        if (dispatch == 1)
                        {
                            p3Image[k + 1].ChangeSprite("common/" + nextTexturePath);
                        }
                        else
                        {
                            p3Image[k + 1].SetActive(false);
                        }
                    }
                    else if (i == 3)
                    {
                        p4Image[k].ChangeSprite("chara/" + texturePath);
                        if (dispatch == 1)
                        {
                            p4Image[k + 1].ChangeSprite("common/" + nextTexturePath);
                        }
                        else
                        {
                            p4Image[k + 1].SetActive(false);
                        }
                    }


                    if (preart.Count > 0)
                    {
                        // Stores the preset's ids so CheckPartyListCharacter and later loads see
                        // what is drawn.
                        DispatchPartyList.Instance.Set(i, preart, premem, DispatchSceneManager.PartyType.Dispatch);
                    }

                    // Re-evaluates the preset's load button from the ids just stored.
                    CheckPartyListCharacter(i);
                }

            }
            
        }

        /// <summary>
        /// 現在のパーティー状況表示関数.
        /// </summary>
        private void SetPartyIcon()
        {

            // Works on the live list, not a copy. It follows the same flow as LoadButton_Click but
            // reads the current dispatch party. Slots over the quest limit are cleared here, not
            // only skipped.
            List<PartySetting.S_DispatchParty> s_dpart = PartySettingManager.Instance.s_dispatchParty;
            // 人数制限
            int questNo = LoadSceneParam.Instance.selectSideQuestNumber;
            // 指定したクエスト情報を取得.
            QuestMasterData.D_SideQuestList s_sideQuestList = QuestManager.Instance.d_sideQuestList[questNo];

            // Counters are zeroed before recounting, for the same reason as in LoadButton_Click.
            var skillSelectDic = PartySettingManager.Instance.s_dispatchSkill;
            foreach (KeyValuePair<int, PartySetting.S_DispatchSkill> item in skillSelectDic)
            {
                item.Value.dispatchSkillCount = 0;
            }

            // Only s_dpart indices 0 to 3 have scene objects; others are skipped.
            for (int i = 0; i < s_dpart.Count; i++)
            {
                string dispatchAreaObjectName = string.Empty;
                string dispatchBtnCloseObjectName = string.Empty;
                string dispatchAreaOnmouseObjectName = string.Empty;

                string partyskillObjectName = string.Empty;
                string partyskillsetObjectName = string.Empty;

                if (i == 0)
                {
                    dispatchAreaObjectName = "dispatch_area_pset1";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset1_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset1_onmouse";
                    partyskillObjectName = "party_area_skill_p1";
                    partyskillsetObjectName = "party_area_skillset1";
                }
                else if (i == 1)
                {
                    dispatchAreaObjectName = "dispatch_area_pset2";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset2_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset2_onmouse";
                    partyskillObjectName = "party_area_skill_p2";
                    partyskillsetObjectName = "party_area_skillset2";
                }
                else if (i == 2)
                {
                    dispatchAreaObjectName = "dispatch_area_pset3";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset3_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset3_onmouse";
                    partyskillObjectName = "party_area_skill_p3";
                    partyskillsetObjectName = "party_area_skillset3";
                }
                else if (i == 3)
                {
                    dispatchAreaObjectName = "dispatch_area_pset4";
                    dispatchBtnCloseObjectName = "dispatch_btn_pset4_close";
                    dispatchAreaOnmouseObjectName = "dispatch_area_pset4_onmouse";
                    partyskillObjectName = "party_area_skill_p4";
                    partyskillsetObjectName = "party_area_skillset4";
                }
                else
                {
                    continue;
                }

                // A null party entry is skipped and its slot objects are left untouched.
                if (s_dpart[i] == null)
                {
                    continue;
                }

                GameObject dp = GameObject.Find("SelectMember/" + dispatchAreaObjectName).gameObject;
                int iconNumber = i + 1;
                GameObject s = GameObject.Find("PartySkill/PartySkillIcon" + iconNumber).gameObject;

                ButtonController onMouse = FindChild(dp, dispatchBtnCloseObjectName).GetComponent<ButtonController>();

                //キャラ画像、スキル設定
                if (s_dpart[i].partyCharaId == -1)
                {
                    // An empty slot is cleared; its close button state is not changed on this
                    // path.
                    DispatchCharaDelete(dp, s, i);
                }
                else
                {
                    // A slot past the quest limit loses its portrait, skill icons and close
                    // button. For example, a limit of 2 clears slots 2 and 3.
                    if (s_sideQuestList.sideQuestMaxValue <= i)
                    {
                        DispatchCharaDelete(dp, s, i);
                        onMouse.SetActive(false);
                        continue;
                    }

                    string tex = string.Empty;

                    // CharaImageをロードする.
                    if (DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_dpart[i].partyCharaId) != null)
                    {
                        // tex stays empty when the character has no image record, and the portrait
                        // is then created with the bare "chara/" name.
                        tex = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(s_dpart[i].partyCharaId).icon_party_big;

                        if (mgr.CheckGameUigisSpriteBinFile())
                        {
                            string fileName = "/gameui/chara/" + tex + ".png";
                            mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                            SpriteData[] spriteList = mgr.spriteDataDic["/gameui/chara/"];
                            SpriteData sd = spriteList.ToList().Find(x => x.fileName == fileName);
                            mgr.LoadBinSprite(sd.fileName, sd.fileData, -10);
                        }
                        else
                        {
                            string _cacheCharaImg = Application.streamingAssetsPath + "/gameui/chara/" + tex + ".png";
                            mgr.Load(_cacheCharaImg, -10);
                        }
                    }

                    // The slot is registered once here, before the portrait is built.
                    DispatchSceneManager.Instance.AddDispatchChara(i, s_dpart[i].partyCharaId, DispatchSceneManager.PartyType.Dispatch);
                    //キャラ画像
                    ImageController image = UIManager.Create<ImageController>(dp, "item", string.Empty);
                    image.SetupComponent("chara/" + tex);
                    image.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                    // MemberChara
                    var memberChara = s_dpart[i].memberId + "" + s_dpart[i].partyCharaId;
                    // The dictionary indexer needs the key to be present; a missing member chara
                    // key throws KeyNotFoundException, unlike the ContainsKey checks used for
                    // presets.
                    CharaStatus.S_MemberChara mmchara = CharaStatusManager.Instance.s_memberCharaDic[memberChara];

                    if (mmchara.isDispatch != 0)
                    {
                        ImageController image2 = UIManager.Create<ImageController>(dp, "item", string.Empty);
                        var ugs = DataBaseHolder_GuildMaster.Instance.GetGUigis(dispatchAreaOnmouseObjectName);
                        image2.SetupComponent("common/" + ugs.modulename + "_na");
                        image2.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                    }

                    // The close button is shown and moved last so it draws above the portrait and
                    // overlay.
                    onMouse.SetActive(true);
                    onMouse.gameObject.transform.SetAsLastSibling();

                    //アイコン→パーティ画像差し替え

                    // 使用するスキルをＤｂから取得する
                    var s_dispatchParty = PartySettingManager.Instance.s_dispatchParty[i];
                    var dispMemId = s_dispatchParty.memberId;
                    var dispPty = s_dispatchParty.partyCharaId;

                    List<int> s_skillList = new List<int>();
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId1);
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId2);
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId3);
                    s_skillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()].adventureSkillId4);

                    //uigis
                    string partySkillUigisKey = partyskillObjectName;
                    string partySkillSetUigisKey = partyskillsetObjectName;

                    // GameObjectに対して座標を変更する
                    G_Uigis ug = DataBaseHolder_GuildMaster.Instance.GetGUigis(partySkillUigisKey);
                    // The skill row position comes from the slot's G_Uigis record, as in
                    // LoadButton_Click.
                    s.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)ug.disp_x, (float)ug.disp_y);

                    //SetSpacingAll
                    G_Uigis s_spacing = DataBaseHolder_GuildMaster.Instance.GetGUigis(partySkillSetUigisKey);
                    s.GetComponent<HorizontalLayoutGroup>().spacing = (float)s_spacing.initial_value;

                    // Skillをセットします.
                    for (int j = 0; j < s_skillList.Count; j++)
                    {
                        int skillId = s_skillList[j];
                        // An id of 0 is an empty equip slot and creates no icon or counter entry.
                        if (skillId != 0)
                        {
                            // 追加したアビリティスキルが存在しない場合は登録する.
                            if (!PartySettingManager.Instance.s_dispatchSkill.ContainsKey(skillId))
                            {
                                PartySetting.S_DispatchSkill skill = new PartySetting.S_DispatchSkill(skillId, dispMemId, 1);
                                PartySettingManager.Instance.s_dispatchSkill.Add(skillId, skill);
                            }
                            //存在した場合は何回同じスキルを選択しているのか把握する.
                            else
                            {
                                // カウンターインクリメント.
                                int count = PartySettingManager.Instance.s_dispatchSkill[skillId].dispatchSkillCount + 1;
                                // Replaces the entry with the count raised by one, so the
                                // dictionary holds how many slots use the skill.
                                PartySetting.S_DispatchSkill skill = new PartySetting.S_DispatchSkill(skillId, dispMemId, count);
                                PartySettingManager.Instance.s_dispatchSkill[skillId] = skill;
                            }

                            // Icon names are 1-based: skill1 to skill4.
                            int k = j + 1;
                            IconSkill iconSkill = UIManager.Create<IconSkill>(s, "skill" + k, string.Empty);

                            CharaStatus.S_EquipAdventureSkill s_e_a_s = CharaStatusManager.Instance.s_equipAdvSkill[dispMemId.ToString() + dispPty.ToString()];

                            string adventureSkillIcon = string.Empty;
                            // j selects the matching adventureSkillIdN so the icon and the counted
                            // id agree.
                            if (j == 0)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId1).icon_image_small;
                            }
                            if (j == 1)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId2).icon_image_small;
                            }
                            if (j == 2)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId3).icon_image_small;
                            }
                            if (j == 3)
                            {
                                adventureSkillIcon = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_e_a_s.adventureSkillId4).icon_image_small;
                            }

                            iconSkill.Initialize("icon/", "common/", adventureSkillIcon, string.Empty, string.Empty, 1, i);
                        }
                    }
                }
            }
        }


        #endregion

        #region show/hide methods

        // ディスパッチで出撃する時に抜けているキャラがいたら空にする
        public void DispatchCharaDelete(GameObject parent, GameObject skill, int index)
        {
            // GetComponentsInChildren without includeInactive returns only active components, and
            // returns an empty array, not null, when none match.
            ImageController[] image = parent.GetComponentsInChildren<ImageController>();
            IconSkill[] iconSkill = skill.GetComponentsInChildren<IconSkill>();

            // Because the array is never null, this branch runs on each call, so the slot is
            // removed from DispatchSceneManager even when no portrait exists.
            if (image != null)
            {
                DispatchSceneManager.Instance.RemoveDispatchChara(index, DispatchSceneManager.PartyType.Dispatch);
                // Only the first image whose name contains "chara/" is destroyed; overlay images
                // are not matched by this test.
                ImageController im = image.ToList().Find(x => x.name.Contains("chara/"));
                if (im != null)
                {
                    // Unity's Destroy takes effect at the end of the frame, so the object is still
                    // present to other lookups in the same frame.
                    Destroy(im.gameObject);
                }
            }
            if (iconSkill != null)
            {
                // Every active skill icon under the slot's PartySkillIcon holder is destroyed,
                // clearing all four positions at once.
                foreach (IconSkill sk in iconSkill)
                {
                    if (sk != null)
                    {
                        Destroy(sk.gameObject);
                    }
                }
            }
        }
        #endregion

    }
}
