/*
 * Manages a party-preset panel with four preset slots. Each slot has a save button, a load button
 * and four character thumbnails, each paired with a marker image. Initialize gathers the child
 * buttons and images, configures them from G_Uigis database records, wires hover/click sounds and
 * the save/load handlers, then draws the stored presets and rebuilds the current battle-party
 * display. Saving copies the current battle party from DispatchSceneManager into a
 * DispatchPartyList slot and redraws that slot's thumbnails. Loading reads a slot back, rebuilds
 * face icons, close buttons and skill icons for each party position, and recounts equipped skills
 * in PartySettingManager.s_battleSkill. Initialize must run before any handler fires, because the
 * handlers depend on the lists and the resource manager it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.System;

namespace GuildMaster
{
    /// <summary>
    /// Gameuigisで作成されているWindowやListを制御するクラスです
    /// DBUtility_GuildMasterクラスでDBから参照したデータを利用しています
    /// ユーザーが登録した編成設定の情報、所持しているキャラクター情報はグローバルで保持し、常に参照・更新が可能な状態です
    /// </summary>
    public class PartyRegisterParty : UIBaseObjectController
    {
        /// <summary>
        /// ボタンタイプ列挙
        /// </summary>
        private enum ButtonType
        {
            /// <summary>
            /// Initialize indexes buttonList by these ordinals, so the declaration order must match
            /// the order in which GetComponentsInChildren returns the ButtonControllers. Save and
            /// load alternate per preset, so preset k's load button sits at ordinal k*2+1, which
            /// CheckPartyListCharacter relies on.
            /// </summary>
            party_btn_p1_save,
            party_btn_p1_load,
            party_btn_p2_save,
            party_btn_p2_load,
            party_btn_p3_save,
            party_btn_p3_load,
            party_btn_p4_save,
            party_btn_p4_load,
        }
        /// <summary>
        /// UIイメージタイプ列挙
        /// </summary>
        private enum UIImageType
        {
            /// <summary>
            /// Eight entries per preset, alternating a thumbnail (area) entry and its marker (btn)
            /// entry. The name at ordinal preset*8 + position*2 + 1 is the marker's G_Uigis key.
            /// For example, preset index 1 and position 2 give 8+4+1 = 13, which is
            /// party_btn_p2_03.
            /// </summary>
            party_area_p1_01,
            party_btn_p1_01,
            party_area_p1_02,
            party_btn_p1_02,
            party_area_p1_03,
            party_btn_p1_03,
            party_area_p1_04,
            party_btn_p1_04,

            party_area_p2_01,
            party_btn_p2_01,
            party_area_p2_02,
            party_btn_p2_02,
            party_area_p2_03,
            party_btn_p2_03,
            party_area_p2_04,
            party_btn_p2_04,

            party_area_p3_01,
            party_btn_p3_01,
            party_area_p3_02,
            party_btn_p3_02,
            party_area_p3_03,
            party_btn_p3_03,
            party_area_p3_04,
            party_btn_p3_04,

            party_area_p4_01,
            party_btn_p4_01,
            party_area_p4_02,
            party_btn_p4_02,
            party_area_p4_03,
            party_btn_p4_03,
            party_area_p4_04,
            party_btn_p4_04,
        }

        /// <summary>
        /// 担当者リソースマネージャー
        /// </summary>
        ResourceManager mgr;

        /// <summary>
        /// イメージコントローラーリスト
        /// </summary>
        List<ImageController> p1Image = new List<ImageController>();
        /// <summary>
        /// Each per-preset list holds that preset's ImageControllers in hierarchy order. Even
        /// indexes are character thumbnails and odd indexes are the marker images shown when the
        /// character is dispatched.
        /// </summary>
        List<ImageController> p2Image = new List<ImageController>();
        List<ImageController> p3Image = new List<ImageController>();
        List<ImageController> p4Image = new List<ImageController>();

        /// <summary>
        /// ボタンコントローラーリスト
        /// </summary>
        List<ButtonController> buttonList = new List<ButtonController>();

        /// <summary>
        /// ボタン分岐用常設文字
        /// </summary>
        private readonly string directory = "quest/";

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // The manager is looked up by scene object name, so a scene without an object named
            // ResourceManager fails here. All later sprite loading in this class goes through this
            // field.
            mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            //使用するボタンをフィールドから取り出し、リストに格納していく
            gameObject.GetComponentsInChildren(buttonList);
            // Button i is configured from the database under the ButtonType name with ordinal i.
            // If more than eight buttons are found, Enum.GetName returns null for the extra
            // ordinals.
            for (int i = 0; i < buttonList.Count; i++)
            {
                //DBデータをUIに反映
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], directory, Enum.GetName(typeof(ButtonType), i));
                // The name is copied into a local inside the loop so each lambda captures its own
                // value; capturing the loop variable i would give every listener the final value.
                string enterSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onEnter.AddListener(() => NormalButtonSelect(enterSe));
                // The same ButtonType name doubles as the G_Uigis key for the click sound.
                string upSe = Enum.GetName(typeof(ButtonType), i);
                buttonList[i].onUp.AddListener(() => NormalButtonClick(upSe));
            }

            //セーブボタンのイベント登録
            buttonList[(int)ButtonType.party_btn_p1_save].onUp.AddListener(() => SaveButtonEvent(0));
            // Added after the generic click-sound listener from the loop above, so each save
            // button carries both listeners. The argument is the zero-based preset index.
            buttonList[(int)ButtonType.party_btn_p2_save].onUp.AddListener(() => SaveButtonEvent(1));
            buttonList[(int)ButtonType.party_btn_p3_save].onUp.AddListener(() => SaveButtonEvent(2));
            buttonList[(int)ButtonType.party_btn_p4_save].onUp.AddListener(() => SaveButtonEvent(3));

            //ロードボタンのイベント登録
            buttonList[(int)ButtonType.party_btn_p1_load].onUp.AddListener(() => LoadButtonEvent(0));
            // Load buttons get the same preset indexes 0 to 3 as the matching save buttons.
            buttonList[(int)ButtonType.party_btn_p2_load].onUp.AddListener(() => LoadButtonEvent(1));
            buttonList[(int)ButtonType.party_btn_p3_load].onUp.AddListener(() => LoadButtonEvent(2));
            buttonList[(int)ButtonType.party_btn_p4_load].onUp.AddListener(() => LoadButtonEvent(3));

            //使用するイメージをフィールドから取り出し、リストに格納していく
            FindChild(gameObject, "party_area_p1").GetComponentsInChildren(p1Image);
            // Each preset's images come from its own container object, so the list order follows
            // that container's child hierarchy.
            FindChild(gameObject, "party_area_p2").GetComponentsInChildren(p2Image);
            FindChild(gameObject, "party_area_p3").GetComponentsInChildren(p3Image);
            FindChild(gameObject, "party_area_p4").GetComponentsInChildren(p4Image);
            string str = directory;
            for (int i = 0; i < p1Image.Count; i++)
            {
                if (i / 2 == 0)
                {
                    str = "quest/";
                }
                else
                {
                    str = "common/";
                }

                //DBデータをUIに反映
                DBUtility_GuildMaster.Instance.UISetupFromDB(p1Image[i], directory, Enum.GetName(typeof(UIImageType), i));
                // The offsets 8, 16 and 24 select each preset's block of UIImageType names; for
                // example, i = 3 in the third preset gives ordinal 19, party_btn_p3_02. The loop
                // runs to p1Image.Count, so the other three lists must have at least as many
                // entries.
                DBUtility_GuildMaster.Instance.UISetupFromDB(p2Image[i], directory, Enum.GetName(typeof(UIImageType), i + 8));
                DBUtility_GuildMaster.Instance.UISetupFromDB(p3Image[i], directory, Enum.GetName(typeof(UIImageType), i + 16));
                DBUtility_GuildMaster.Instance.UISetupFromDB(p4Image[i], directory, Enum.GetName(typeof(UIImageType), i + 24));
            }
            // Sets each preset's load button from what DispatchPartyList already holds.
            // SetPresetIcon later rewrites the presets and repeats this check.
            for (int i = 0; i < DispatchPartyList.PresetCount; i++)
            {
                CheckPartyListCharacter(i);
            }


            //プリセット情報アイコンをセット
            SetPresetIcon();

            //仮設置部分
            //プリセット情報を読み込み、編成情報テーブルに反映
            SetPartyIcon();
        }

        /// <summary>
        /// ボタンにカーソルが乗ったときの効果音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string buttonModuleName = buttonUigisStr;
            // The button name is used directly as the G_Uigis module key to find the record
            // holding its sound settings.
            G_Uigis button = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonModuleName);
            // With no database record there is no sound to play, so hovering stays silent instead
            // of failing.
            if (button == null)
            {
                return;
            }

            // The sound is set up first so that PlaySysSE plays the cursor sound of this
            // particular button.
            AudioManager.Instance.SysSeSetUp_ForGame(button.snd_cursor);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// ボタンをクリックしたときの効果音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        private void NormalButtonClick(string buttonUigisStr)
        {
            string buttonModuleName = buttonUigisStr;
            // Same lookup as NormalButtonSelect, but it plays the record's click sound instead of
            // the cursor sound.
            G_Uigis button = DataBaseHolder_GuildMaster.Instance.GetGUigis(buttonModuleName);
            if (button == null)
            {
                return;
            }
            // Set up, then play, as in NormalButtonSelect.
            AudioManager.Instance.SysSeSetUp_ForGame(button.snd_click);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// 各プリセットのキャラリストを検査し、ボタン有効化無効化を行う
        /// </summary>
        private void CheckPartyListCharacter(int index)
        {
            //-1が４つあるならば“まだキャラリストが一つも無い"
            List<int> check = DispatchPartyList.Instance.Get(index, DispatchSceneManager.PartyType.Battle).FindAll(p => p == -1);
            //全部キャラリストが無いならば無効化
            if (check.Count == 4)
            {
                // The preset holds four -1 entries, meaning no characters, so its load button is
                // disabled. index*2+1 maps the preset to its load button in ButtonType order; for
                // example, index 2 gives 5, party_btn_p3_load.
                buttonList[(index * 2) + 1].SetInteractive(false);
            }
            else
            {
                // At least one entry differs from -1, so there is something to load.
                buttonList[(index * 2) + 1].SetInteractive(true);
            }
        }

        /// <summary>
        /// セーブボタンイベント
        /// </summary>
        /// <param name="index">パーティ配列インデックス</param>
        private void SaveButtonEvent(int index)
        {
            // Finds the first position in the current battle party that holds a character
            // (partyCharaId other than -1). A null result means the party is empty, and nothing is
            // saved.
            PartySetting.S_BattleParty battle = PartySettingManager.Instance.s_battleParty.Find(x => x.partyCharaId != -1);
            // This local DialogManager named mgr hides the ResourceManager field for the rest of
            // this method, including inside the lambda.
            DialogManager mgr = new DialogManager();
            // Only a party with at least one character can be written to a preset.
            if (battle != null)
            {
                //システム設定で有効になっている場合にダイアログを出す
                if (UserSaveData.UserConfig.System.isShowDialog == true)
                {
                    // The save runs only inside the Yes callback, so dismissing the confirmation
                    // leaves the preset unchanged.
                    mgr.Create("mes_form_saveset_01");
                    mgr.SetYesButtonEvent(() =>
                    {
                        // The completion notice is created before SaveButton_Click runs.
                        NoticeWindowController notice = mgr.NoticeCreate("mes_form_saveset_02");
                        SaveButton_Click(index);
                    });
                }
                else
                {
                    // With confirmation dialogs turned off in the user config, the save happens
                    // immediately.
                    NoticeWindowController notice = mgr.NoticeCreate("mes_form_saveset_02");
                    SaveButton_Click(index);
                }
            }
            else
            {
                // An empty party shows a message and leaves the stored preset as it is.
                NoticeWindowController notice = mgr.NoticeCreate("mes_partyset_msg");
            }

        }

        /// <summary>
        /// ロードボタンイベント
        /// </summary>
        /// <param name="index">パーティ配列インデックス</param>
        private void LoadButtonEvent(int index)
        {
            // Loading has no emptiness check of its own; an empty preset's load button has already
            // been disabled by CheckPartyListCharacter.
            DialogManager mgr = new DialogManager();
            //システム設定で有効になっている場合にダイアログを出す
            if (UserSaveData.UserConfig.System.isShowDialog == true)
            {
                // The load runs only if the user answers Yes.
                mgr.Create("mes_form_loadset_01");
                mgr.SetYesButtonEvent(() =>
                {
                    // The notice is created before the load itself, as with saving.
                    NoticeWindowController notice = mgr.NoticeCreate("mes_form_loadset_02");
                    LoadButton_Click(index);
                });
            }
            else
            {
                // Without confirmation, the load runs at once.
                NoticeWindowController notice = mgr.NoticeCreate("mes_form_loadset_02");
                LoadButton_Click(index);
            }
        }

        /// <summary>
        /// 保存ボタンをクリックしたときの処理
        /// </summary>
        /// <param name="index">編成IDインデックス</param>
        private void SaveButton_Click(int index)
        {
            // These two parallel lists share indexes: entry n of each describes party position n,
            // and they are stored together through DispatchPartyList.Set.
            List<int> charaIdList = new List<int>();
            List<int> memberIdList = new List<int>();

            //取得したキャラIDをtempリストに入れていく
            foreach (var chara in DispatchSceneManager.Instance.GetBattleCharaList())
            {
                // A partyCharaId of -1 is kept as-is and later marks an empty position.
                charaIdList.Add(chara.partyCharaId);
                memberIdList.Add(chara.memberId);
            }

            //tempリストの数だけ処理をかける
            for (int i = 0; i < charaIdList.Count; i++)
            {
                //キャラクター顔アイコン書き換えのイメージ配列
                int imageMaxIndex = i * 2;
                //img配列番号
                int imgListIndex = index * 8 + imageMaxIndex;

                //派遣判定チェック用文字列
                string str = memberIdList[i].ToString() + charaIdList[i].ToString();
                // The dispatch flag defaults to 0 when no entry exists. The key is the member id
                // text followed by the character id text; for example, member 12 with character 3
                // gives "123".
                int dispatch = 0;
                // Checking first avoids looking up a missing key.
                if (CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(str))
                {
                    dispatch = CharaStatusManager.Instance.s_memberCharaDic[str].isDispatch;
                }

                // -1 marks an empty party position, which is handled in the else branch.
                if (charaIdList[i] != -1) //キャラいるよ
                {
                    //画像の要素変更
                    string faceSpriteElement = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaIdList[i]).icon_party_small;
                    //バイナリファイルから値を取り出していく
                    if (mgr.CheckGameUigisSpriteBinFile() == true)
                    {
                        // The sprite is loaded through the resource manager before ChangeSprite is
                        // given the same "chara/" name. It comes from the packed gameui.bin when
                        // that file exists, otherwise from StreamingAssets/gameui/chara.
                        string faceFileName = "/gameui/chara" + "/" + faceSpriteElement + ".png";
                        mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", faceFileName);
                        SpriteData[] data = mgr.spriteDataDic["/gameui/chara/"];
                        SpriteData faceData = data.ToList().Find(x => x.fileName == faceFileName);
                        mgr.LoadBinSprite(faceData.fileName, faceData.fileData, -10);
                    }
                    else
                    {
                        string bandElementFilePath = Application.streamingAssetsPath + "/gameui" + "/chara" + "/" + faceSpriteElement + ".png";
                        // Fallback path used when the packed sprite file is not present.
                        mgr.Load(bandElementFilePath, -10);
                    }

                    //画像の要素変更(車椅子変更)
                    string wheelString = DataBaseHolder_GuildMaster.Instance.GetGUigis(Enum.GetName(typeof(UIImageType), imgListIndex + 1)).modulename + "_na";
                    // index selects which preset's image list is updated. The marker sprite name
                    // is the G_Uigis modulename of the position's btn entry plus "_na", taken at
                    // ordinal imgListIndex + 1.
                    switch (index)
                    {
                        case 0:
                            p1Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                            // Only a dispatch value of exactly 1 shows the marker; any other value
                            // hides it.
                            if (dispatch == 1)
                            {
                                p1Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                p1Image[imageMaxIndex + 1].SetActive(true);
                            }
                            else
                            {
                                p1Image[imageMaxIndex + 1].SetActive(false);
                            }
                            break;
                        case 1:
                            p2Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                            if (dispatch == 1)
                            {
                                p2Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                p2Image[imageMaxIndex + 1].SetActive(true);
                            }
                            else
                            {
                                p2Image[imageMaxIndex + 1].SetActive(false);
                            }
                            break;
                        case 2:
                            p3Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                            if (dispatch == 1)
                            {
                                p3Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                p3Image[imageMaxIndex + 1].SetActive(true);
                            }
                            else
                            {
                                p3Image[imageMaxIndex + 1].SetActive(false);
                            }
                            break;
                        case 3:
                            p4Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                            if (dispatch == 1)
                            {
                                p4Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                p4Image[imageMaxIndex + 1].SetActive(true);
                            }
                            else
                            {
                                p4Image[imageMaxIndex + 1].SetActive(false);
                            }
                            break;
                        // A preset index outside 0 to 3 changes no images, but the lists are still
                        // stored by the Set call after the loop.
                        default:
                            break;
                    }
                }
                else //キャラいないよ
                {
                    //画像の要素変更(空にしてね)
                    switch (index)
                    {
                        case 0:
                            // An empty position gets an empty sprite name on its thumbnail and has
                            // its marker hidden.
                            p1Image[imageMaxIndex].ChangeSprite(string.Empty);
                            p1Image[imageMaxIndex + 1].SetActive(false);
                            break;
                        case 1:
                            p2Image[imageMaxIndex].ChangeSprite(string.Empty);
                            p2Image[imageMaxIndex + 1].SetActive(false);
                            break;
                        case 2:
                            p3Image[imageMaxIndex].ChangeSprite(string.Empty);
                            p3Image[imageMaxIndex + 1].SetActive(false);
                            break;
                        case 3:
                            p4Image[imageMaxIndex].ChangeSprite(string.Empty);
                            p4Image[imageMaxIndex + 1].SetActive(false);
                            break;
                        default:
                            break;
                    }
                }
            }
            //作成した情報群をパーティ編成テーブルに上書き
            DispatchPartyList.Instance.Set(index, charaIdList, memberIdList, DispatchSceneManager.PartyType.Battle);
            // Re-checked right after storing, so saving a non-empty party into a previously empty
            // preset enables that preset's load button.
            CheckPartyListCharacter(index);
        }

        /// <summary>
        /// ロードボタンをクリックしたときの処理
        /// </summary>
        /// <param name="index">プリセットインデックス</param>
        private void LoadButton_Click(int index)
        {
            //編成情報を取得してくる
            List<int> memberIdList = DispatchPartyList.Instance.Get(index, DispatchSceneManager.PartyType.Battle);

            //対象の編成に設定されているスキルを取得
            var battleSkill = PartySettingManager.Instance.s_battleSkill;
            // Every skill counter is reset before the positions are walked, so the counts below
            // reflect only the loaded party and do not build up across repeated loads.
            foreach (var item in battleSkill)
            {
                //カウンターを初期化
                item.Value.battleSkillCount = 0;
            }

            // The loop variable i is a party position, while index is the preset being loaded.
            // Positions beyond 3 have no object names and are skipped.
            for (int i = 0; i < DispatchPartyList.PresetCount; i++)
            {
                //上からパーティ選択GameObject名、パーティ選択へ戻るボタン名、エフェクトに使用するオブジェクト、車椅子背景CpntrollerGameObject、アビリティの親GameObject

                string selectObjectStr = string.Empty;
                string buttonName = string.Empty;
                string effectObjectStr = string.Empty;
                string supportobjectStr = string.Empty;
                string setObjectStr = string.Empty;

                // Maps each position to the names of its selection area, close button, marker
                // G_Uigis record, skill-area record and skill-spacing record.
                if (i == 0)
                {
                    selectObjectStr = "party_area_pset1";
                    buttonName = "party_btn_pset1_close";
                    effectObjectStr = "party_area_pset1_onmouse";
                    supportobjectStr = "party_area_skill_p1";
                    setObjectStr = "party_area_skillset1";
                }
                else if (i == 1)
                {
                    selectObjectStr = "party_area_pset2";
                    buttonName = "party_btn_pset2_close";
                    effectObjectStr = "party_area_pset2_onmouse";
                    supportobjectStr = "party_area_skill_p2";
                    setObjectStr = "party_area_skillset2";
                }
                else if (i == 2)
                {
                    selectObjectStr = "party_area_pset3";
                    buttonName = "party_btn_pset3_close";
                    effectObjectStr = "party_area_pset3_onmouse";
                    supportobjectStr = "party_area_skill_p3";
                    setObjectStr = "party_area_skillset3";
                }
                else if (i == 3)
                {
                    selectObjectStr = "party_area_pset4";
                    buttonName = "party_btn_pset4_close";
                    effectObjectStr = "party_area_pset4_onmouse";
                    supportobjectStr = "party_area_skill_p4";
                    setObjectStr = "party_area_skillset4";
                }
                else continue;

                //編成ボタンのゲームオブジェクト調達
                GameObject selectGameObject = UnityEngine.GameObject.Find("SelectMember/" + selectObjectStr).gameObject;
                // Skill containers are numbered from 1, so position 0 uses PartySkillIcon1.
                int uigisIndex = i + 1;
                //スキルのゲームオブジェクト調達
                GameObject partyCharactorSkillIconGameObject = UnityEngine.GameObject.Find("PartySkill/PartySkillIcon" + uigisIndex).gameObject;

                //編成ボタンから編成へ戻るボタンを調達
                ButtonController closeButton = FindChild(selectGameObject, buttonName).GetComponent<ButtonController>();

                // An empty position clears whatever character and skills are shown there and hides
                // its close button.
                if (memberIdList[i] == -1)
                {
                    //キャラ情報がないのであればリストから削除
                    DispatchCharaDelete(selectGameObject, partyCharactorSkillIconGameObject, i);
                    //もし削除で読み込まれているボタンがあるならば削除
                    closeButton.SetActive(false);
                }
                else
                {
                    // This registration is undone by the DispatchCharaDelete call further down,
                    // which calls RemoveDispatchChara. The AddDispatchChara after that delete is
                    // the one that leaves the position registered.
                    DispatchSceneManager.Instance.AddDispatchChara(i, DispatchPartyList.Instance.Get(index, DispatchSceneManager.PartyType.Battle)[i], DispatchSceneManager.PartyType.Battle);
                    //顔アイコンの読み込み
                    string fileName = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(memberIdList[i]).icon_party_big;
                    //バイナリファイルから値を取り出していく
                    if (mgr.CheckGameUigisSpriteBinFile() == true)
                    {
                        // Same two-way sprite loading as in SaveButton_Click, but using the large
                        // party icon.
                        string faceFileName = "/gameui/chara" + "/" + fileName + ".png";
                        mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", faceFileName);
                        SpriteData[] data = mgr.spriteDataDic["/gameui/chara/"];
                        SpriteData faceData = data.ToList().Find(x => x.fileName == faceFileName);
                        mgr.LoadBinSprite(faceData.fileName, faceData.fileData, -10);
                    }
                    else
                    {
                        string faceFilePath = Application.streamingAssetsPath + "/gameui" + "/chara" + "/" + fileName + ".png";
                        mgr.Load(faceFilePath, -10);
                    }

                    //キャラ情報がまだ無いならば作る
                    //もう今後はないと思うけど一応こっちの保険もかけておこうね♪
                    //また新規で追加するために一回削除する
                    DispatchCharaDelete(selectGameObject, partyCharactorSkillIconGameObject, i);

                    // Registers the position again after the delete removed it, so the dispatch
                    // manager ends up holding this preset's entry.
                    DispatchSceneManager.Instance.AddDispatchChara(i, memberIdList[i], DispatchSceneManager.PartyType.Battle);
                    //顔アイコンを新規に読み込み
                    ImageController image = UIManager.Create<ImageController>(selectGameObject, "item");
                    image.SetupComponent("chara/" + fileName);
                    image.GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                    // This dictionary is searched here by its values' memberCharaId, not by the
                    // member-plus-character key used elsewhere.
                    var memberCharaDic = CharaStatusManager.Instance.s_memberCharaDic;

                    // Any non-zero isDispatch adds a marker image over the face icon.
                    if (memberCharaDic.ToList().Find(x => x.Value.memberCharaId == memberIdList[i]).Value.isDispatch != 0)
                    {
                        //生成した顔アイコンに車椅子背景を読み込み
                        ImageController wheelChair = UIManager.Create<ImageController>(selectGameObject, "item");
                        // The marker sprite is the modulename of this position's marker record
                        // plus "_na" under "common/".
                        G_Uigis Effect = DataBaseHolder_GuildMaster.Instance.GetGUigis(effectObjectStr);
                        wheelChair.SetupComponent("common/" + Effect.modulename + "_na");
                        wheelChair.GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                    }


                    //新規に作成したボタンに解除追加

                    //顔アイコンボタンに効果音追加
                    closeButton.SetActive(true);
                    // Moving the close button to the last sibling draws it above the icons just
                    // created, because Unity UI renders later siblings on top.
                    closeButton.gameObject.transform.SetAsLastSibling();
                    // The hover sound uses the close button's own name as its G_Uigis key. Each
                    // load adds another listener to the same button.
                    closeButton.onEnter.AddListener(() => NormalButtonSelect(buttonName));

                    #region アビリティ設定読み取り
                    //パーティのCharaIdとアビリティを接続している値を検索し
                    //テーブルに格納されているスキルをリストに格納

                    var battleParty = PartySettingManager.Instance.s_battleParty;
                    // Skill data is read from position i of the current battle party in
                    // PartySettingManager, not from the preset list. Its member id and character
                    // id together form the s_equipAdvSkill key.
                    PartySetting.S_BattleParty partyList = battleParty[i];
                    int memberId = partyList.memberId;
                    int guildcharaId = partyList.partyCharaId;

                    List<int> equipSkillList = new List<int>();
                    // Collects the four equipped skill ids in slot order; a value of 0 marks an
                    // empty skill slot.
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId1);
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId2);
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId3);
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId4);

                    // The skill container is moved to the display coordinates stored in this
                    // position's skill-area record.
                    G_Uigis skillSmall = DataBaseHolder_GuildMaster.Instance.GetGUigis(supportobjectStr);
                    //位置をずらす
                    partyCharactorSkillIconGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)skillSmall.disp_x, (float)skillSmall.disp_y);
                    //スキルアイコンの横感覚を指定
                    G_Uigis uiSett = DataBaseHolder_GuildMaster.Instance.GetGUigis(setObjectStr);
                    // The horizontal spacing between skill icons comes from the spacing record's
                    // initial_value.
                    partyCharactorSkillIconGameObject.GetComponent<HorizontalLayoutGroup>().spacing = uiSett.initial_value;
                    // e is the skill slot, from 0 to 3, matching the order of equipSkillList.
                    for (int e = 0; e < equipSkillList.Count; e++)
                    {
                        // Empty skill slots (0) are skipped; they neither count nor get an icon.
                        if (equipSkillList[e] != 0)
                        {
                            //対象のスキルを接続している設定値一覧に格納
                            //0で無い_だったら次へ
                            if (!PartySettingManager.Instance.s_battleSkill.ContainsKey(equipSkillList[e]))
                            {
                                //無いならば新規作成
                                PartySetting.S_BattleSkill add = new PartySetting.S_BattleSkill(equipSkillList[e], memberId, 1);
                                // The first sighting of a skill id creates an entry with a count
                                // of 1.
                                PartySettingManager.Instance.s_battleSkill.Add(equipSkillList[e], add);
                            }
                            else
                            {
                                //あるならば指定のIDを探して渡す
                                int value = PartySettingManager.Instance.s_battleSkill[equipSkillList[e]].battleSkillCount + 1;
                                // An existing entry is replaced by a new object with the count
                                // raised by one. For example, a skill equipped by two party
                                // members goes 0, 1, 2 after the reset above, and the stored
                                // member id is the one seen last.
                                PartySetting.S_BattleSkill addItem = new PartySetting.S_BattleSkill(equipSkillList[e], memberId, value);
                                PartySettingManager.Instance.s_battleSkill[equipSkillList[e]] = addItem;
                            }

                            //アビリティスキルアイコン生成
                            int Num = e + 1;
                            // The icon object is named after its 1-based slot; for example, e = 0
                            // gives "skill1".
                            IconSkill Skill = UIManager.Create<IconSkill>(partyCharactorSkillIconGameObject, "skill" + Num);
                            CharaStatus.S_EquipAdventureSkill s_EquipAdventureSkill
                                 = CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()];
                            string faceFileNameFirst = string.Empty;
                            // Picks the small icon of the skill in slot e; exactly one of these
                            // four branches matches.
                            if (e == 0)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId1).icon_image_small;
                            }
                            if (e == 1)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId2).icon_image_small;
                            }
                            if (e == 2)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId3).icon_image_small;
                            }
                            if (e == 3)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId4).icon_image_small;
                            }

                            // Builds the icon with the "icon/" and "common/" directories, the
                            // selected icon name and the party position i.
                            Skill.Initialize("icon/", "common/", faceFileNameFirst, string.Empty, string.Empty, 1, i);
                        }
                    }
                    #endregion
                }
            }
            //バリアブルフラグもついでに立てておく
            PartySettingManager.Instance.SetVariableFlag();
        }

        /// <summary>
        /// 前回選んだプリセットアイコンを反映させる
        /// </summary>
        private void SetPresetIcon()
        {
            // A new list copies the preset entries, so the loop below walks a separate list from
            // the manager's.
            List<PartySetting.S_BattlePartyPreset> preset =
                new List<PartySetting.S_BattlePartyPreset>(PartySettingManager.Instance.s_battlePartyPreset);
            // i is the preset index here, and it selects both the image list and the
            // DispatchPartyList slot.
            for (int i = 0; i < preset.Count; i++)
            {
                // Builds fixed four-entry parallel lists; a null preset entry becomes four -1
                // pairs, which means an empty preset.
                List<int> partyCharaId = new List<int>();
                List<int> memberId = new List<int>();
                // Each of the four blocks below adds one party position, so both lists always end
                // up with exactly four entries.
                if (preset[i] != null)
                {
                    partyCharaId.Add(preset[i].presetChara01Id);
                    memberId.Add(preset[i].presetmember01Id);
                }
                else
                {
                    partyCharaId.Add(-1);
                    memberId.Add(-1);
                }
                if (preset[i] != null)
                {
                    partyCharaId.Add(preset[i].presetChara02Id);
                    memberId.Add(preset[i].presetmember02Id);
                }
                else
                {
                    partyCharaId.Add(-1);
                    memberId.Add(-1);
                }
                if (preset[i] != null)
                {
                    partyCharaId.Add(preset[i].presetChara03Id);
                    memberId.Add(preset[i].presetmember03Id);
                }
                else
                {
                    partyCharaId.Add(-1);
                    memberId.Add(-1);
                }
                if (preset[i] != null)
                {
                    partyCharaId.Add(preset[i].presetChara04Id);
                    memberId.Add(preset[i].presetmember04Id);
                }
                else
                {
                    partyCharaId.Add(-1);
                    memberId.Add(-1);
                }
                //tempリストの数だけ処理をかける
                for (int j = 0; j < partyCharaId.Count; j++)
                {
                    //キャラクター顔アイコン書き換えのイメージ配列
                    int imageMaxIndex = j * 2;
                    //img配列番号
                    int imgListIndex = i * 8 + imageMaxIndex;
                    //キャラいるよ
                    if (partyCharaId[j] != -1)
                    {
                        // When no image relation exists for the character, nothing is loaded and
                        // the thumbnail is given a "chara/" name with no element.
                        string faceSpriteElement = string.Empty;
                        if (DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(partyCharaId[j]) != null)
                        {
                            faceSpriteElement = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(partyCharaId[j]).icon_party_small;
                            //バイナリファイルから値を取り出していく
                            if (mgr.CheckGameUigisSpriteBinFile() == true)
                            {
                                string faceFileName = "/gameui/chara" + "/" + faceSpriteElement + ".png";
                                mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", faceFileName);
                                SpriteData[] data = mgr.spriteDataDic["/gameui/chara/"];
                                SpriteData faceData = data.ToList().Find(x => x.fileName == faceFileName);
                                mgr.LoadBinSprite(faceData.fileName, faceData.fileData, -10);
                            }
                            else
                            {
                                string faceFilePath = Application.streamingAssetsPath +
                                    "/gameui" + "/chara" + "/" + faceSpriteElement + ".png";
                                mgr.Load(faceFilePath, -10);
                            }
                        }


                        //車椅子背景を獲得
                        string wheelString =
                            DataBaseHolder_GuildMaster.Instance.GetGUigis(
                                Enum.GetName(typeof(UIImageType), imgListIndex + 1)).
                                modulename + "_na";

                        //派遣判定チェック用文字列
                        string str = memberId[j].ToString() + partyCharaId[j].ToString();
                        // The dispatch flag uses the same member-plus-character key as
                        // SaveButton_Click and defaults to 0 when the key is missing.
                        int dispatch = 0;
                        if (CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(str))
                        {
                            dispatch = CharaStatusManager.Instance.s_memberCharaDic[str].isDispatch;
                        }

                        //顔アイコン変更、車椅子背景変更、表示の切り替えなど
                        switch (i)
                        {
                            // Unlike SaveButton_Click, a dispatched character's marker only gets
                            // its sprite here and is not activated; a non-dispatched one is
                            // hidden.
                            case 0:
                                p1Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                                if (dispatch == 1)
                                {
                                    p1Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                }
                                else
                                {
                                    p1Image[imageMaxIndex + 1].SetActive(false);
                                }
                                break;
                            case 1:
                                p2Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                                if (dispatch == 1)
                                {
                                    p2Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                }
                                else
                                {
                                    p2Image[imageMaxIndex + 1].SetActive(false);
                                }
                                break;
                            case 2:
                                p3Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                                if (dispatch == 1)
                                {
                                    p3Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                }
                                else
                                {
                                    p3Image[imageMaxIndex + 1].SetActive(false);
                                }
                                break;
                            case 3:
                                p4Image[imageMaxIndex].ChangeSprite("chara/" + faceSpriteElement);
                                if (dispatch == 1)
                                {
                                    p4Image[imageMaxIndex + 1].ChangeSprite("common/" + wheelString);
                                }
                                else
                                {
                                    p4Image[imageMaxIndex + 1].SetActive(false);
                                }
                                break;
                            // Presets past the fourth have no image list, so nothing is drawn, but
                            // they are still stored below.
                            default:
                                break;
                        }
                    }
                    // This runs inside the position loop, so each preset's complete four-entry
                    // lists are written to DispatchPartyList four times over.
                    if (partyCharaId.Count > 0)
                    {
                        DispatchPartyList.Instance.Set(i, partyCharaId, memberId, DispatchSceneManager.PartyType.Battle);
                    }
                    // Updates the preset's load button to match the lists just stored.
                    CheckPartyListCharacter(i);
                }
            }
        }

        /// <summary>
        /// パーティアイコンを反映
        /// </summary>
        private void SetPartyIcon()
        {
            //編成情報取得
            List<PartySetting.S_BattleParty> party = PartySettingManager.Instance.s_battleParty;

            //対象の編成に設定されているスキルを取得
            var battleSkill = PartySettingManager.Instance.s_battleSkill;
            // Resets all skill counters before recounting, as LoadButton_Click does.
            foreach (var item in battleSkill)
            {
                //カウンターを初期化
                item.Value.battleSkillCount = 0;
            }

            // i is a party position taken from the current battle party; entries past index 3 have
            // no object names and are skipped.
            for (int i = 0; i < party.Count; i++)
            {
                //上からパーティ選択GameObject名、パーティ選択へ戻るボタン名、エフェクトに使用するオブジェクト、車椅子背景CpntrollerGameObject、アビリティの親GameObject

                string selectObjectStr = string.Empty;
                string buttonName = string.Empty;
                string effectObjectStr = string.Empty;
                string supportobjectStr = string.Empty;
                string setObjectStr = string.Empty;

                // Same position-to-object-name mapping as in LoadButton_Click.
                if (i == 0)
                {
                    selectObjectStr = "party_area_pset1";
                    buttonName = "party_btn_pset1_close";
                    effectObjectStr = "party_area_pset1_onmouse";
                    supportobjectStr = "party_area_skill_p1";
                    setObjectStr = "party_area_skillset1";
                }
                else if (i == 1)
                {
                    selectObjectStr = "party_area_pset2";
                    buttonName = "party_btn_pset2_close";
                    effectObjectStr = "party_area_pset2_onmouse";
                    supportobjectStr = "party_area_skill_p2";
                    setObjectStr = "party_area_skillset2";
                }
                else if (i == 2)
                {
                    selectObjectStr = "party_area_pset3";
                    buttonName = "party_btn_pset3_close";
                    effectObjectStr = "party_area_pset3_onmouse";
                    supportobjectStr = "party_area_skill_p3";
                    setObjectStr = "party_area_skillset3";
                }
                else if (i == 3)
                {
                    selectObjectStr = "party_area_pset4";
                    buttonName = "party_btn_pset4_close";
                    effectObjectStr = "party_area_pset4_onmouse";
                    supportobjectStr = "party_area_skill_p4";
                    setObjectStr = "party_area_skillset4";
                }
                else continue;

                //編成ボタンのゲームオブジェクト調達
                if (party[i] == null)
                {
                    // A null party entry leaves its position untouched, including the icons and
                    // close button already shown.
                    continue;
                }

                // Skill containers are 1-based, so position 0 uses PartySkillIcon1.
                int uigisIndex = i + 1;
                GameObject selectGameObject = UnityEngine.GameObject.Find("SelectMember/" + selectObjectStr).gameObject;
                //スキルのゲームオブジェクト調達
                GameObject partyCharactorSkillIconGameObject = UnityEngine.GameObject.Find("PartySkill/PartySkillIcon" + uigisIndex).gameObject;

                //編成ボタンから編成へ戻るボタンを調達
                ButtonController closeButton = FindChild(selectGameObject, buttonName).GetComponent<ButtonController>();

                // Unlike LoadButton_Click, clearing an empty position here leaves the close
                // button's visibility as it is.
                if (party[i].partyCharaId == -1)
                {
                    //キャラ情報がないのであればリストから削除
                    DispatchCharaDelete(selectGameObject, partyCharactorSkillIconGameObject, i);
                }
                else
                {
                    //顔アイコンの読み込み

                    string fileName = string.Empty;
                    // fileName stays empty when the character has no image relation, and nothing
                    // is loaded.
                    if (DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(party[i].partyCharaId) != null)
                    {
                        fileName = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(party[i].partyCharaId).icon_party_big;
                        //バイナリファイルから値を取り出していく
                        if (mgr.CheckGameUigisSpriteBinFile() == true)
                        {
                            string faceFileName = "/gameui/chara" + "/" + fileName + ".png";
                            mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", faceFileName);
                            SpriteData[] data = mgr.spriteDataDic["/gameui/chara/"];
                            SpriteData faceData = data.ToList().Find(x => x.fileName == faceFileName);
                            mgr.LoadBinSprite(faceData.fileName, faceData.fileData, -10);
                        }
                        else
                        {
                            string faceFilePath = Application.streamingAssetsPath + "/gameui" + "/chara" + "/" + fileName + ".png";
                            mgr.Load(faceFilePath, -10);
                        }
                    }

                    // Unlike LoadButton_Click, there is no DispatchCharaDelete before this
                    // registration, so existing icons under the selection area are not removed
                    // first.
                    DispatchSceneManager.Instance.AddDispatchChara(i, party[i].partyCharaId, DispatchSceneManager.PartyType.Battle);
                    //顔アイコンを新規に読み込み
                    ImageController image = UIManager.Create<ImageController>(selectGameObject, "item");
                    // The face icon is created under the selection area and centred, as in
                    // LoadButton_Click.
                    image.SetupComponent("chara/" + fileName);
                    image.GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

                    //派遣されているかどうか
                    string dispatchChara = party[i].memberId.ToString() + party[i].partyCharaId.ToString();
                    // Here the dispatch state is read with the member-plus-character key directly,
                    // whereas LoadButton_Click searches by memberCharaId.
                    var memberCharaDic = CharaStatusManager.Instance.s_memberCharaDic;

                    // Any non-zero isDispatch adds the marker over the face.
                    if (memberCharaDic[dispatchChara].isDispatch != 0)
                    {
                        //生成した顔アイコンに車椅子背景を読み込み
                        ImageController wheelChair = UIManager.Create<ImageController>(selectGameObject, "item");
                        G_Uigis Effect = DataBaseHolder_GuildMaster.Instance.GetGUigis(effectObjectStr);
                        // The marker sprite name is this position's marker-record modulename plus
                        // "_na".
                        wheelChair.SetupComponent("common/" + Effect.modulename + "_na");
                        wheelChair.GetComponent<UnityEngine.RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
                    }
                    //新規に作成したボタンに解除追加

                    //顔アイコンボタンに効果音追加
                    closeButton.SetActive(true);
                    // Putting the close button last draws it above the newly created icons.
                    closeButton.gameObject.transform.SetAsLastSibling();
                    // Hover sound keyed by the close button's own name; each call adds another
                    // listener.
                    closeButton.onEnter.AddListener(() => NormalButtonSelect(buttonName));

                    #region アビリティ設定読み取り
                    //パーティのCharaIdとアビリティを接続している値を検索し
                    PartySetting.S_BattleParty partyList = party[i];
                    // Member id and character id together form the s_equipAdvSkill key for this
                    // party member.
                    int memberId = partyList.memberId;
                    int guildcharaId = partyList.partyCharaId;
                    //テーブルに格納されているスキルをリストに格納
                    List<int> equipSkillList = new List<int>();
                    // Four equipped skill ids in slot order, where 0 marks an empty slot.
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId1);
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId2);
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId3);
                    equipSkillList.Add(CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()].adventureSkillId4);

                    // Positions the skill container from this position's skill-area record.
                    G_Uigis skillSmall = DataBaseHolder_GuildMaster.Instance.GetGUigis(supportobjectStr);
                    //位置をずらす
                    partyCharactorSkillIconGameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)skillSmall.disp_x, (float)skillSmall.disp_y);
                    //スキルアイコンの横感覚を指定
                    G_Uigis uiSett = DataBaseHolder_GuildMaster.Instance.GetGUigis(setObjectStr);
                    // Skill icon spacing comes from initial_value of the spacing record.
                    partyCharactorSkillIconGameObject.GetComponent<HorizontalLayoutGroup>().spacing = uiSett.initial_value;
                    for (int e = 0; e < equipSkillList.Count; e++)
                    {
                        // Empty skill slots are neither counted nor drawn.
                        if (equipSkillList[e] != 0)
                        {
                            //対象のスキルを接続している設定値一覧に格納
                            //0で無い_だったら次へ
                            if (!PartySettingManager.Instance.s_battleSkill.ContainsKey(equipSkillList[e]))
                            {
                                //無いならば新規作成
                                PartySetting.S_BattleSkill add = new PartySetting.S_BattleSkill(equipSkillList[e], memberId, 1);
                                // A skill id seen for the first time starts at a count of 1.
                                PartySettingManager.Instance.s_battleSkill.Add(equipSkillList[e], add);
                            }
                            else
                            {
                                //あるならば指定のIDを探して渡す
                                int value = PartySettingManager.Instance.s_battleSkill[equipSkillList[e]].battleSkillCount + 1;
                                // A repeated skill id replaces its entry with one whose count is
                                // higher by one and whose member id is the current member.
                                PartySetting.S_BattleSkill addItem = new PartySetting.S_BattleSkill(equipSkillList[e], memberId, value);
                                PartySettingManager.Instance.s_battleSkill[equipSkillList[e]] = addItem;
                            }

                            //アビリティスキルアイコン生成
                            int Num = e + 1;
                            // Each icon is named "skill" plus its 1-based slot number.
                            IconSkill Skill = UIManager.Create<IconSkill>(partyCharactorSkillIconGameObject, "skill" + Num);
                            CharaStatus.S_EquipAdventureSkill s_EquipAdventureSkill
                                 = CharaStatusManager.Instance.s_equipAdvSkill[memberId.ToString() + guildcharaId.ToString()];
                            // Exactly one of the branches below sets the icon name for slot e.
                            string faceFileNameFirst = string.Empty;
                            if (e == 0)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId1).icon_image_small;
                            }
                            if (e == 1)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId2).icon_image_small;
                            }
                            if (e == 2)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId3).icon_image_small;
                            }
                            if (e == 3)
                            {
                                faceFileNameFirst = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(s_EquipAdventureSkill.adventureSkillId4).icon_image_small;
                            }

                            // Same icon setup as in LoadButton_Click, tagged with party position
                            // i.
                            Skill.Initialize("icon/", "common/", faceFileNameFirst, string.Empty, string.Empty, 1, i);
                        }
                    }
                    #endregion
                }
            }
            //バリアブルフラグもついでに立てておく
            PartySettingManager.Instance.SetVariableFlag();
        }

        /// <summary>
        /// 対象の派遣リストが保存されているリスト一覧からキャラ情報を削除
        /// </summary>
        public void DispatchCharaDelete(GameObject parent, GameObject skill, int index)
        {
            // Collects every ImageController under the selection area, including the ones created
            // for face and marker icons.
            ImageController[] imgNode = parent.GetComponentsInChildren<ImageController>();
            // Collects every skill icon currently under this position's skill container.
            IconSkill[] skillNode = skill.GetComponentsInChildren<IconSkill>();

            // GetComponentsInChildren returns an array rather than null, so the position is always
            // removed from the dispatch manager here, whether or not any images were found.
            if (imgNode != null)
            {
                //キャラの情報を削除
                DispatchSceneManager.Instance.RemoveDispatchChara(index, DispatchSceneManager.PartyType.Battle);
                // Only the first image whose object name contains "chara/" is destroyed; any other
                // images under the parent remain.
                ImageController oldFace = imgNode.ToList().Find(x => x.name.Contains("chara/"));
                if (oldFace != null)
                {
                    // Unity destroys the object at the end of the frame, not immediately.
                    UnityEngine.Object.Destroy(oldFace.gameObject);
                }
            }
            if (skillNode != null)
            {
                // Every skill icon under the container is destroyed, so the caller can rebuild the
                // skill row from scratch.
                foreach (var oldSkill in skillNode)
                {
                    if (oldSkill != null)
                    {
                        // A null check guards each entry before it is destroyed.
                        UnityEngine.Object.Destroy(oldSkill.gameObject);
                    }
                }
            }
        }
    }
}
