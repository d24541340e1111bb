/*
 * Runs a battle screen. Start creates an actor for every merged group plus a hidden extra actor
 * stored in BattleManager.edgarChara. Initialize then builds the DB-configured panels and switches
 * BattleManager to BattleStart, after which saved dead members are marked and the scene fades in.
 * Update refreshes the turn counter and the interactivity of the edger and escape buttons each
 * frame. The edger button runs a one-time skill sequence that computes hits on every living enemy,
 * starts one CreateEffect_Coroutine per enemy, waits on the shared isEffectEnd flag, applies HP
 * loss and then either ends the battle or resumes the turn.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using static GuildMaster.BattleSetting;

namespace GuildMaster
{
    /// <summary>
    /// Reads its battle data from the BattleManager, BattleSettingManager, PartySettingManager and
    /// DungeonManager singletons, and registers the panels it finds back into BattleManager's
    /// lists.
    /// </summary>
    public class BattleController : UIBaseObjectController
    {
        /// <summary>
        /// Dbから持ってくるUI画像の識別
        /// </summary>
        private enum UIImageType
        {
            battle_bg_dungeon,
            battle_bg_dungeon2,
            battle_area_date,//バトルのとこ
            battle_bg_turndate,//ターン数とターン表示
        }

        /// <summary>
        /// Values double as list indexes: Initialize looks up the child named by the enum value for
        /// index i, so buttonList[(int)ButtonType.x] is the button whose GameObject is named x.
        /// UIImageType with uiList and TextType with textmeshList follow the same rule.
        /// </summary>
        private enum ButtonType
        {
            battle_btn_edger,
            battle_btn_escape
        }

        private enum TextType
        {
            battle_area_turncount
        }

        /// <summary>
        /// Prefix passed to UISetupFromDB and to ChangeSprite; for a background named bg01 the
        /// sprite key becomes battle/bg01.
        /// </summary>
        private readonly string directory = "battle/";

        /// <summary>
        /// Filled in child order by Initialize and read by enum index in Update and in the skill
        /// coroutine, so they must be populated before the first Update.
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();
        private List<ButtonController> buttonList = new List<ButtonController>();
        private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

        private ImageController edgarPanel;

        private battle_cutin battle_cutin;
        private BattleCommandSet notice;

        /// <summary>
        /// Handle returned by CoroutineHandler for the running skill sequence, passed to
        /// StopCoroutine when AnnihilationParty reports true.
        /// </summary>
        private Coroutine edgarCoroutine;

        private ImageController battle_bg_setting;

        /// <summary>
        /// True while the skill sequence runs; Update disables both buttons while it is set,
        /// overriding the state-based rules.
        /// </summary>
        private bool nowEdgarAttack;
        /// <summary>
        /// Shared by every CreateEffect_Coroutine instance: each sets it false on entry and true
        /// when it finishes, and the skill coroutine's WaitUntil resumes on the first frame it
        /// reads true.
        /// </summary>
        private bool isEffectEnd;
        /// <summary>
        /// One hit-effect cursor per target, added in the same order as the CreateEffect_Data
        /// entries, so hiteffectIndex[k] advances through data[k].hiteffect; cleared at the start
        /// of each skill use.
        /// </summary>
        private List<int> hiteffectIndex = new List<int>();

        /// <summary>
        /// Order matters here: actors are created before Initialize, and the dead-member pass runs
        /// after it because it searches BattleManager.partyset_panel, which Initialize fills.
        /// Within this class, command event registration is turned back on only at the end of
        /// Action_EdgarSkill_Coroutine.
        /// </summary>
        protected override void Start()
        {
            //登録が完了するまで解除しない
            BattleManager.Instance.IsUpdateRegisterCommandEvent = false;
            ResourceManager _resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            _resourceManager.SetupPackInfoData();

            notice = FindChild(gameObject, "Canvas/battle_area_command").GetComponent<BattleCommandSet>();
            battle_cutin = FindChild(gameObject, "Canvas/battle_area_cutin_b").GetComponent<battle_cutin>();

            edgarPanel = FindChild(gameObject, "Canvas/edgarPanel").GetComponent<ImageController>();
            edgarPanel.SetActive(false);

            //戦闘開始
            BattleManager.Instance.Initialize();
            LoadSceneTexture _loadScene = new LoadSceneTexture();
            _loadScene.Battle();
            notice.Initialize();
            //キャラの生成
            //キャラ（プレイヤー　or　エネミー）の生成
            foreach (var _mergedGroup in BattleSettingManager.Instance.d_mergedGroupSet)
            {
                // Player actors take the memberId of the battle party entry whose partyCharaId
                // matches; enemy actors reuse their set id as memberId, which lets
                // CreateEffect_Coroutine find an enemy's panel by comparing setid with memberid.
                // Any other type keeps -1.
                int _partyMemberId = -1;
                if (_mergedGroup.mergeCharaType == (int)BattleCharaType.Player)
                {
                    PartySetting.S_BattleParty _battleParty = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == _mergedGroup.mergeCharaId);
                    _partyMemberId = _battleParty.memberId;
                }
                else if (_mergedGroup.mergeCharaType == (int)BattleCharaType.Enemy)
                {
                    _partyMemberId = _mergedGroup.mergeSetid;
                }

                Actor _newChara = null;
                _newChara = BattleManager.Instance.CreateChara(FindChild(gameObject, "BattleChara").gameObject
                       , _partyMemberId, _mergedGroup.mergeCharaId, _mergedGroup.mergeAnimeFile
                       , _mergedGroup.mergeSetid, _mergedGroup.mergeCharaType);//最後がSetid

                // Only non-null actors join CharaList, which later drives targeting, fading and
                // the dead-member lookup.
                if (_newChara != null)
                {
                    BattleManager.Instance.CharaList.Add(_newChara);
                }
            }

            //エドガーの生成
            //エドガーの行動したかのデータベース独自でもつ
            //行動できるタイミング(Flagみたいな)
            BattleSetting.S_EdgarSkill _edgar = BattleSettingManager.Instance.s_edgarSkill;
            // The extra actor is created with memberId 0, then made fully transparent and
            // deactivated, so it stays hidden until the skill sequence activates it and fades it
            // in.
            BattleManager.Instance.edgarChara = BattleManager.Instance.CreateChara(FindChild(gameObject, "BattleChara").gameObject
                   , 0, _edgar.memberCharaId, _edgar.memberAnimeFile, _edgar.memberSetId, _edgar.actCharaType);//最後がSetid
            if (BattleManager.Instance.edgarChara != null)
            {
                BattleManager.Instance.edgarChara.ZeroAlpha();
                BattleManager.Instance.edgarChara.gameObject.SetActive(false);
            }

            Initialize();

            //死んでいるキャラ体制に非表示処理
            foreach (var savedata in DungeonManager.Instance.s_statusControl)
            {
                // Each saved status with conditionStatus 1 marks the matching player actor and its
                // party panel as dead, hides the actor through zero alpha and dims the panel to
                // 0.6, so the fade and targeting loops that test isDead skip it.
                DungeonSaveData.S_StatusControl _status = savedata.Value;
                Actor _chara = BattleManager.Instance.CharaList.Find(p => p.charaid == _status.memberCharaId && p.charatype == (int)BattleCharaType.Player);

                if (_status.conditionStatus == 1)
                {
                    battle_partyset_panel _partyPanel = BattleManager.Instance.partyset_panel.Find(p => p.charaid == _chara.charaid);
                    _chara.isDead = true;
                    _chara.ZeroAlpha();
                    _partyPanel.isDead = true;
                    _partyPanel.DeadPanelColor(0.6f);
                }
            }


            // Fades in only after all actors and UI exist, using the scene-change fade time from
            // Sysconf.
            CaltaDex.AdvSystem.SceneManager.Instance.fadePanel.Play(true, CaltaDex.System.Sysconf.Instance.SCENECHANGE_FADETIME, true);
        }

        /// <summary>
        /// Drops this controller's references to its lists and components; actors and panels
        /// registered with BattleManager are not touched here.
        /// </summary>
        protected override void OnDestroy()
        {
            uiList = null;
            buttonList = null;
            textmeshList = null;
            edgarPanel = null;
            battle_cutin = null;
            notice = null;
            edgarCoroutine = null;
            battle_bg_setting = null;
        }

        /// <summary>
        /// Recomputes interactivity every frame, so SetInteractive calls made elsewhere are
        /// overwritten. The one exception is the edger button during CommandSelect once
        /// edgarSkillFlag is non-zero, which Update leaves as it was.
        /// </summary>
        private void Update()
        {
            //デバックで帰れない状況の代替手段
            if (UnityEngine.Input.GetKeyDown(KeyCode.F1))
            {
                // F1 sets the dungeon unit position to -1 and leaves for the DungeonSearch scene
                // without going through BattleEnd.
                DungeonManager.Instance.Set_UnitPosition(-1);
               CaltaDex.AdvSystem.SceneManager.Instance.LoadScene("DungeonSearch");
            }

            //ターン数をいじる
            textmeshList[(int)TextType.battle_area_turncount].text = BattleManager.Instance.BattleTurn.ToString();


            if (nowEdgarAttack)
            {
                buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(false);
                buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(false);
            }
            else
            {
                // Outside CommandSelect both buttons are disabled; inside it,
                // commandSelectNow_EdgarEnable gates both of them.
                if (BattleManager.Instance.BattleState == BattleStateOrder.CommandSelect)
                {
                    // Once the skill has been used the flag is 1 and this block is skipped, so the
                    // edger button keeps the disabled state set by the coroutine or by Initialize.
                    if (BattleSettingManager.Instance.s_edgarSkill.edgarSkillFlag == 0)
                    {
                        if (BattleManager.Instance.commandSelectNow_EdgarEnable)
                        {
                            buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(true);
                        }
                        else
                        {
                            buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(false);
                        }
                    }

                    // Escape needs both commandSelectNow_EdgarEnable and escapeFlag; with
                    // escapeFlag false the button stays disabled even while command selection is
                    // open.
                    if (BattleManager.Instance.commandSelectNow_EdgarEnable)
                    {
                        if (BattleSettingManager.Instance.d_battleEscape.escapeFlag)
                        {
                            buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(true);
                        }
                        else
                        {
                            buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(false);
                        }
                    }
                    else
                    {
                        buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(false);
                    }
                }
                else
                {
                    buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(false);
                    buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(false);
                }
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Builds all battle UI from DB settings and ends by switching BattleManager to
            // BattleStart, so every panel list it fills is ready before that state begins. Each
            // call appends to the lists again.
            Transform _uiTransform = FindChild(gameObject, "Canvas/Image");
            for (int i = 0; i < _uiTransform.childCount; i++)
            {
                String _directory = directory;
                // Child index i is looked up by the UIImageType name with value i, so uiList[i]
                // lines up with the enum whatever order the children have in the hierarchy.
                uiList.Add(FindChild(_uiTransform.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], _directory, Enum.GetName(typeof(UIImageType), i));

            }

            //背景
            String _backgroundName = BattleSettingManager.Instance.d_battleSetting.battlebackground;
            battle_bg_setting = FindChild(gameObject, "Background_Canvas/battle_bg_setting").GetComponent<ImageController>();

            ResourceManager _resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // When the gameui sprite bin exists, the background is read from it: for the name
            // bg01, SetupSpriteData loads the entries under /gameui/battle/ and the one whose
            // fileName is /gameui/battle/bg01.png goes to LoadBinSprite. Otherwise the same path
            // under streamingAssetsPath is loaded directly.
            if (_resourceManager.CheckGameUigisSpriteBinFile())
            {
                string dir = "/gameui/battle/";
                string _fileName = dir + _backgroundName + ".png";
                _resourceManager.SetupSpriteData("gameui.bin", dir, _fileName);

                var spriteDataList = _resourceManager.spriteDataDic[dir];

                //同じファイル名を検索
                var data = spriteDataList.ToList().Find(x => x.fileName == _fileName);

                _resourceManager.LoadBinSprite(data.fileName, data.fileData, -10);
            }
            else
            {
                _resourceManager.Load(Application.streamingAssetsPath + "/gameui/battle/" + _backgroundName + ".png", 0);
            }


            DBUtility_GuildMaster.Instance.UISetupFromDB(battle_bg_setting, directory, "battle_bg_setting");
            // Applies the DB layout first, then swaps to the background named in d_battleSetting,
            // after the load above has run.
            battle_bg_setting.ChangeSprite(directory + _backgroundName);


            Transform _buttonTransform = FindChild(gameObject, "Canvas/Button");
            for (int i = 0; i < _buttonTransform.childCount; i++)
            {
                String _directory = directory;
                buttonList.Add(FindChild(_buttonTransform.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], _directory, Enum.GetName(typeof(ButtonType), i));


                // Copies i into a per-iteration local; a lambda capturing the loop variable itself
                // would see its final value, so every button would play the sounds of the last
                // index.
                int _index = i;
                buttonList[i].onUp.AddListener(() => onUpSe_Play(_index));
                buttonList[i].onEnter.AddListener(() => onEnterSe_Play(_index));
            }

            buttonList[(int)ButtonType.battle_btn_edger].onUp.AddListener(ActionEdgarSkill);
            // Both branches attach EscapeButton_Click; escapeFlag only decides the starting
            // interactivity, which Update keeps adjusting afterward.
            if (BattleSettingManager.Instance.d_battleEscape.escapeFlag)
            {
                buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(true);
                buttonList[(int)ButtonType.battle_btn_escape].onUp.AddListener(EscapeButton_Click);
            }
            else
            {
                buttonList[(int)ButtonType.battle_btn_escape].SetInteractive(false);
                buttonList[(int)ButtonType.battle_btn_escape].onUp.AddListener(EscapeButton_Click);
            }

            // Edger starts enabled only while edgarSkillFlag is 0, that is, before the skill
            // sequence has set it to 1.
            if (BattleSettingManager.Instance.s_edgarSkill.edgarSkillFlag == 0)
            {
                buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(true);
            }
            else
            {
                buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(false);
            }

            Transform _textTransform = FindChild(gameObject, "Canvas/Text");
            for (int i = 0; i < _textTransform.childCount; i++)
            {
                String _directory = directory;
                textmeshList.Add(FindChild(_textTransform.gameObject, Enum.GetName(typeof(TextType), i)).GetComponent<TextMeshProUGUI>());
                // Text entries are set up without the directory prefix, unlike images and buttons.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], Enum.GetName(typeof(TextType), i));
            }
            //ターン数をいじる
            textmeshList[(int)TextType.battle_area_turncount].text = BattleManager.Instance.BattleTurn.ToString();


            //それぞれのDBから取ってくる
            for (int i = 0; i < 4; i++)
            {
                // Reads the first four battle party entries, mapping entry i to panel
                // battle_area_partyset{i+1}, so the list needs at least four entries. A memberId
                // of -1 marks an empty slot, whose panel is closed instead of shown.
                PartySetting.S_BattleParty _settings = PartySettingManager.Instance.s_battleParty[i];
                String _number = (i + 1).ToString();
                String _battleBoneName = "battle_area_partyset" + _number;
                battle_partyset_panel _battleBonePanel = FindChild(gameObject, "Canvas/" + _battleBoneName).GetComponent<battle_partyset_panel>();
                _battleBonePanel.Initialize(_settings.partyCharaId);
                _battleBonePanel.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(_battleBoneName).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(_battleBoneName).disp_y);

                if (_settings.memberId != -1)
                {
                    _battleBonePanel.Show(_settings.partyCharaId);
                }
                else
                {
                    _battleBonePanel.Close();
                }

                // Closed panels are added too, so each call adds four panels to partyset_panel in
                // slot order.
                BattleManager.Instance.partyset_panel.Add(_battleBonePanel);

            }

            #region データから後列位置開放する処理（前衛中衛要素消したため）
            // Nine member slots are created hidden; index k holds battle_area_party{k+1}_member,
            // so the player action with actSetId n below shows index n-1, e.g. actSetId 3 shows
            // battle_area_party3_member.
            for (int i = 0; i < 9; ++i)
            {
                String _number = (i + 1).ToString();
                String _battleBaseName = "battle_area_party"+ _number + "_member";
                battle_area_party_member _battleMemberBone = FindChild(gameObject, "Canvas/battle_area_member/" + _battleBaseName).GetComponent<battle_area_party_member>();
                _battleMemberBone.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(_battleBaseName).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(_battleBaseName).disp_y);

                _battleMemberBone.SetActive(false);
                BattleManager.Instance.battle_area_party_List.Add(_battleMemberBone);
            }

            foreach (var _battleAct in BattleSettingManager.Instance.d_battleAction)
            {
                if (_battleAct.actCharaType != (int)BattleCharaType.Player) continue;
                BattleManager.Instance.battle_area_party_List[_battleAct.actSetId - 1].Initialize(_battleAct.actCharaId, _battleAct.actSetId);
                BattleManager.Instance.battle_area_party_List[_battleAct.actSetId - 1].SetActive(true);
            }

            #endregion

            for (int i = 0; i < 9; i++)
            {
                String _number = (i + 1).ToString();
                String _battleBaseName = "battle_area_enemy" + (_number);
                battle_area_enemy _obj = FindChild(gameObject, "Canvas/battle_area_enemy/" + _battleBaseName).GetComponent<battle_area_enemy>();
                _obj.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(_battleBaseName).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(_battleBaseName).disp_y);
                // Enemy slot i+1 is shown only if d_enemyGroupSet has an entry with that
                // enemySetId. Only shown slots go into battle_area_enemy_List, so that list is
                // searched by setid rather than indexed by slot.
                BattleSetting.D_EnemyGroupSet _enemyGroupSet = BattleSettingManager.Instance.d_enemyGroupSet.Find(p => p.enemySetId == i + 1);
                if (_enemyGroupSet != null)
                {
                    _obj.Initialize(_enemyGroupSet.enemyCharaId, i + 1);
                    _obj.SetActive(true);
                    BattleManager.Instance.battle_area_enemy_List.Add(_obj);
                }
                else
                {
                    _obj.SetActive(false);
                }
            }

            battle_area_notice _notice = FindChild(gameObject, "Canvas/battle_area_notice").GetComponent<battle_area_notice>();
            _notice.Initialize();
            battle_cutin.Initialize();
            // The state change comes last, so BattleStart sees every panel, the notice and the
            // cut-in already initialized.
            BattleManager.Instance.BattleStateChange(BattleStateOrder.BattleStart);
        }

        private void EscapeButton_Click()
        {
            // Sets battleResultFlag to -1 before ending the battle and returning to DungeonSearch.
            LoadSceneParam.Instance.battleResultFlag = -1;
            BattleManager.Instance.BattleStateChange(BattleStateOrder.BattleEnd);
           CaltaDex.AdvSystem.SceneManager.Instance.LoadScene("DungeonSearch");
        }

        /// <summary>
        /// Maps the button index back to its ButtonType name to fetch the G_Uigis row; when none
        /// exists no sound plays. The click uses snd_click on system SE slot 0, and onEnterSe_Play
        /// does the same with snd_cursor.
        /// </summary>
        private void onUpSe_Play(int index)
        {
            String _name = Enum.GetName(typeof(ButtonType), index);
            G_Uigis _g_Uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(_name);
            if (_g_Uigis == null) return;
            AudioManager.Instance.SysSeSetUp_ForGame(_g_Uigis.snd_click);
            AudioManager.Instance.PlaySysSE(0);
        }

        private void onEnterSe_Play(int index)
        {
            String _name = Enum.GetName(typeof(ButtonType), index);
            G_Uigis _g_Uigis = DataBaseHolder_GuildMaster.Instance.GetGUigis(_name);
            if (_g_Uigis == null) return;

            AudioManager.Instance.SysSeSetUp_ForGame(_g_Uigis.snd_cursor);
            AudioManager.Instance.PlaySysSE(0);
        }

        private void ActionEdgarSkill()
        {
            // Runs through CoroutineHandler rather than this MonoBehaviour's StartCoroutine, and
            // stores the returned handle in edgarCoroutine.
            edgarCoroutine = CoroutineHandler.StartStaticCoroutine(Action_EdgarSkill_Coroutine());
        }

        /// <summary>
        /// One-time skill sequence. It hides the party UI, fades in the extra actor and plays the
        /// cut-in, then works out hits on every living enemy and launches one effect coroutine per
        /// enemy. After waiting for isEffectEnd it applies HP loss and marks the skill used, then
        /// either ends the battle or restores the command UI for the next turn.
        /// </summary>
        private IEnumerator Action_EdgarSkill_Coroutine()
        {
            // Setting nowEdgarAttack first makes the next Update disable both buttons, on top of
            // the direct disable of the edger button here.
            nowEdgarAttack = true;
            buttonList[(int)ButtonType.battle_btn_edger].SetInteractive(false);

            foreach (var battle_area_party_member in BattleManager.Instance.battle_area_party_List)
            {
                battle_area_party_member.SetActive(false);
            }
            notice.SetActive(false);

            // edgarPanel is looked up again if it has been set to null.
            if (edgarPanel == null)
            {
                edgarPanel = FindChild(gameObject, "Canvas/edgarPanel").GetComponent<ImageController>();
            }
            edgarPanel.SetActive(true);
            //エドガーの行動処理
            Actor edgar = BattleManager.Instance.edgarChara;
            edgar.gameObject.SetActive(true);
            edgar.FadeIn();
            // Picks the T_SkillSetList row with combatSkillId 75 belonging to the actor's charaid;
            // its cutinEffect, showName and combatSkillId drive the cut-in, the notice text and
            // the effect rows below.
            BattleSetting.T_SkillSetList skill = BattleSettingManager.Instance.t_skillSet.Find(p => (p.combatSkillId == 75 && p.memberCharaId == edgar.charaid));
            battle_area_notice battle_notice = FindChild(gameObject, "Canvas/battle_area_notice").GetComponent<battle_area_notice>();
            // The current notice text is kept so it can be shown again once the sequence finishes.
            string oldnoticetext = battle_notice.GetMessage();

            //キャラ非表示
            foreach (var chara in BattleManager.Instance.CharaList)
            {
                if (chara.charatype == (int)BattleCharaType.Player && !chara.isDead)
                {
                    chara.FadeOut();
                }
            }

            // Lets the fade-ins and fade-outs started above run for one second before the cut-in.
            yield return new WaitForSeconds(1f);
            //カットイン
            if (skill.cutinEffect != String.Empty)
            {
                // An empty cutinEffect skips the cut-in; otherwise the coroutine polls
                // battle_cutin.isShow once per frame until it turns false.
                battle_cutin.Show(skill.cutinEffect, skill.cutinEffectSe);

                while (true)
                {
                    if (battle_cutin.isShow)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    else
                    {
                        break;
                    }
                }
            }

            edgar.Attack(String.Empty);

            //ここから通知バーの文言変える
            Dialog_msg _dim = GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_action01");
            // Builds the notice from message mes_battle_action01 by replacing %c with the hired
            // character's name and %s with the skill's showName.
            String charaname = CharaStatusManager.Instance.d_hireCharaData[edgar.charaid].hireCharaName;
            String _replaceWords = _dim.message.Replace("%c", charaname);
            String _showMessage = _replaceWords.Replace("%s", skill.showName);

            battle_notice.Show(_showMessage);

            //スキル相手取る
            List<Actor> targetList = new List<Actor>();
            // Targets are all enemies alive at this moment; each gets its own damage list,
            // CreateEffect_Data entry and hit-effect cursor, in this same order.
            foreach (var chara in BattleManager.Instance.CharaList)
            {
                if (chara.charatype == (int)BattleCharaType.Enemy && !chara.isDead)
                {
                    targetList.Add(chara);
                }
            }
            int skillid = skill.combatSkillId;


            #region エフェクト作った
            List<BattleSetting.T_SkillSetList> combat = new List<BattleSetting.T_SkillSetList>();
            List<BattleSetting.T_EnemySkillSet> combatEnemy = new List<BattleSetting.T_EnemySkillSet>();
            //（味方）
            string skillname = string.Empty;
            int expendSp = 0;

            List<string> effName = new List<string>();
            List<int> effAccrate = new List<int>();
            List<string> effAttribute = new List<string>();
            List<string> effVariable = new List<string>();
            List<int> effTime = new List<int>();
            List<string> effHitEffect = new List<string>();
            List<int> effTurn = new List<int>();
            List<int> effPower = new List<int>();
            List<string> effElement = new List<string>();

            // GetSkillSetList returns the effect rows for this charaid and skill id. They are
            // split into parallel lists so that row r's name, accuracy, power, hit count (effTime)
            // and the rest share index r. The skill name and SP cost come from row 0.
            combat = BattleSettingManager.Instance.GetSkillSetList(edgar.charaid, skillid);

            skillname = combat[0].showName;
            expendSp = combat[0].expendSp;
            foreach (var _combat in combat)
            {
                effName.Add(_combat.effName);
                effAccrate.Add(_combat.effAccrate);
                effAttribute.Add(_combat.effAttribute);
                effVariable.Add(_combat.effVariable);
                effTime.Add(_combat.effTime);
                effHitEffect.Add(_combat.effHitEffect);
                effTurn.Add(_combat.effTurn);
                effPower.Add(_combat.effPower);
                effElement.Add(_combat.effElement);
            }

            List<string> hiteffect = new List<string>();
            hiteffectIndex.Clear();
            // Only row 0's hit effect is listed; CreateEffect_Coroutine pads the list with that
            // entry up to the number of damage values. The same list object goes to every target.
            hiteffect.Add(effHitEffect[0]);

            // Command set standing for this action; DamageCalc and Damage_Hp_Sub both receive it.
            BattleSetting.D_CommandSet _commandSet = new BattleSetting.D_CommandSet(edgar.memberid, edgar.charaid, 0, 0, -1, skill.combatSkillId, skill.combatSkillLevel, skill.showName, string.Empty, string.Empty);

            int index = 0;
            List<int> damage = null;
            List<CreateEffect_Data> dataList = new List<CreateEffect_Data>();
            //複数ターゲット対応（全体、ランダム）
            foreach (Actor target in targetList)
            {
                // attackResult gets one bool per hit of attack or heal rows, and result gets one
                // bool per other row.
                damage = new List<int>();
                List<bool> result = new List<bool>();
                List<bool> attackResult = new List<bool>();
                bool isMiss = false;
                // Walks every effect row for this target. Once a hit misses, every later row only
                // records false: attack and heal rows into attackResult, the rest into result. So
                // result only ever holds false here.
                for (int j = 0; j < effName.Count; j++)
                {
                    //敵が死んだら終了
                    if (target.isDead)
                    {
                        break;
                    }
                    //攻撃が失敗したら終了
                    if (isMiss)
                    {
                        if (effName[j] == "攻撃" || effName[j] == "回復")
                        {
                            attackResult.Add(false);
                        }
                        else
                        {
                            result.Add(false);
                        }
                        continue;
                    }
                    if (effName[j] == "攻撃")
                    {
                        int _effAccrate = -1;
                        int _effPower = -1;
                        string _effAttribute = string.Empty;
                        string _effElement = string.Empty;
                        int _effTime = 0;

                        // Hit loop for an attack row: hit i reads row i if it exists and is an
                        // attack row, and otherwise keeps the last parameters found. With one
                        // attack row whose effTime is 3, i=0 loads row 0 and i=0, 1 and 2 each
                        // call DamageCalc with row 0's values, giving three damage entries unless
                        // one comes back 0.
                        for (int i = 0; i < effTime[j]; i++)
                        {
                            if (effName.Count > i)
                            {
                                if (effName[i] == "攻撃")
                                {
                                    _effAccrate = effAccrate[i];
                                    _effPower = effPower[i];
                                    _effAttribute = effAttribute[i];
                                    _effElement = effElement[i];
                                    _effTime = effTime[i];
                                }
                            }
                            // Until some attack row has been read, _effAccrate stays -1 and the
                            // hit is skipped without adding to damage or attackResult.
                            if (_effAccrate != -1)
                            {
                                damage.Add(BattleManager.Instance.DamageCalc(_commandSet, _effAccrate, _effPower, _effAttribute, _effElement, _effTime, target));

                            }
                            else
                            {
                                continue;
                            }

                            //ダメージを与えた場合
                            if (damage[damage.Count - 1] == 0)
                            {
                                // A damage of 0 counts as a miss: the 0 stays in the damage list,
                                // isMiss makes every remaining row record false, and the hit loop
                                // stops.
                                attackResult.Add(false);//Missの数字を入れる
                                isMiss = true;
                                break;
                            }
                            else
                            {
                                attackResult.Add(true);
                            }
                        }

                        //ダメージ参照から消したため
                        if (damage.Count == 0)
                        {
                            // Fallback when the hit loop found no attack row among its first
                            // effTime indexes: scan the rows from 0, computing one damage per
                            // attack row, until a row's effTime equals the number of attack rows
                            // seen. For rows [other, attack with effTime 1], the hit loop skips
                            // i=0, then the scan computes one damage at row 1 and stops because 1
                            // equals 1.
                            int count = 0;

                            int _count = 0;
                            while (true)
                            {
                                if (effName[count] == "攻撃")
                                {
                                    _count++;
                                    _effAccrate = effAccrate[count];
                                    _effPower = effPower[count];
                                    _effAttribute = effAttribute[count];
                                    _effElement = effElement[count];
                                    _effTime = effTime[count];

                                    damage.Add(BattleManager.Instance.DamageCalc(_commandSet, _effAccrate, _effPower, _effAttribute, _effElement, _effTime, target));

                                    if (effTime[count] == _count)
                                    {
                                        break;
                                    }
                                }
                                count++;
                            }
                        }

                        // Plays the target's hit reaction 0.5 seconds later through DOTween, once
                        // for each attack row processed.
                        DOVirtual.DelayedCall(0.5f, () => target.Hit());
                    }

                }

                List<BattleSetting.D_EnchantStatus> targetEnchantStatus = new List<BattleSetting.D_EnchantStatus>();

                foreach (var enchant in BattleSettingManager.Instance.d_enchantStatus)
                {
                    // Matches enchant entries to this target by memberId, memberCharaId and actor
                    // type. For 睡眠 entries the chance depends on effectTurn: 2 gives 25, 3 gives
                    // 50, 4 gives 100 and anything else -1.
                    if (enchant.memberId == target.memberid && enchant.memberCharaId == target.charaid && enchant.actCharaType == target.charatype)
                    {
                        int rate = -1;
                        if (enchant.statusParameter == "睡眠")
                        {
                            if (enchant.effectTurn == 2)
                            {
                                rate = 25;
                            }
                            else if (enchant.effectTurn == 3)
                            {
                                rate = 50;
                            }
                            else if (enchant.effectTurn == 4)
                            {
                                rate = 100;
                            }

                            // UnityEngine.Random.Range with int arguments excludes the maximum, so
                            // r runs from 1 to 99: a rate of 100 always passes, 25 passes for r
                            // from 1 to 25, and -1 never does.
                            int r = UnityEngine.Random.Range(1, 100);
                            if (r <= rate)
                            {
                                targetEnchantStatus.Add(enchant);
                            }
                        }
                    }
                }

                // index is copied so the delayed lambda gets this target's position, and the
                // cursor slot added next sits at that same position.
                int temp = index;
                hiteffectIndex.Add(0);
                // filenames is null and isHeal false for this call; effTime is row 0's hit count
                // for every target.
                var eventData = new CreateEffect_Data(hiteffect, null, attackResult, result, target, effTime[0], damage, false);
                dataList.Add(eventData);


                // Each target's effect coroutine starts 0.5 seconds later, together with the
                // delayed Hit call above.
                DOVirtual.DelayedCall(0.5f, () => CoroutineHandler.StartStaticCoroutine(CreateEffect_Coroutine(dataList, temp)));

                index++;

            }
            #endregion

            // Waits until some effect coroutine sets isEffectEnd; because the flag is shared, this
            // resumes as soon as any one of them reports done.
            yield return new WaitUntil(() => isEffectEnd);

            foreach (var target in targetList)
            {
                // Each target receives the damage list built for it in the loop above.
                BattleManager.Instance.Damage_Hp_Sub(_commandSet, target, dataList[targetList.IndexOf(target)].damage);
            }

            // Passes all targets to DeadCharaUIHide once their HP has been reduced.
            BattleManager.Instance.DeadCharaUIHide(targetList);


            yield return new WaitForSeconds(1f);
            // The shared flag is reset for the next use. Right after, edgarSkillFlag becomes 1,
            // which keeps the edger button disabled for the rest of this battle through Update and
            // Initialize.
            isEffectEnd = false;

            //スキル　flag 使用
            BattleSettingManager.Instance.s_edgarSkill.edgarSkillFlag = 1;
            edgar.FadeOut();
            //キャラ表示
            foreach (Actor chara in BattleManager.Instance.CharaList)
            {
                if (chara.charatype == (int)BattleCharaType.Player && !chara.isDead)
                {
                    chara.FadeIn();
                }
            }

            yield return new WaitForSeconds(1f);

            //ターン進行処理は１秒経った後
            yield return new WaitForSeconds(0.2f);
            // nowEdgarAttack clears only after the fades and waits, so both buttons stay disabled
            // until the sequence is over; command event registration is also turned back on here.
            nowEdgarAttack = false;
            BattleManager.Instance.IsUpdateRegisterCommandEvent = true;

            // If AnnihilationParty reports true, the battle ends here. Otherwise turn data is
            // cleared, act numbers are set again and the hidden UI comes back.
            if (BattleManager.Instance.AnnihilationParty())
            {
                StopCoroutine(edgarCoroutine);
                BattleManager.Instance.BattleStateChange(BattleStateOrder.BattleEnd);
            }
            else
            {
                BattleManager.Instance.DataClear_TurnEnd();
                BattleManager.Instance.SetActNumber();

                notice.SetActive(true);
                edgarPanel.SetActive(false);




                // Restores the notice text saved before the skill message replaced it.
                battle_notice.Show(oldnoticetext);

                // A member slot is shown again for each actor whose setid matches a slot not
                // marked dead.
                foreach (var chara in BattleManager.Instance.CharaList)
                {
                    battle_area_party_member _battleMemberBone = BattleManager.Instance.battle_area_party_List.Find(p => p.setid == chara.setid);
                    if (_battleMemberBone != null && !_battleMemberBone.isDead)
                    {
                        _battleMemberBone.SetActive(true);
                    }
                }
            }

            yield return null;
        }

        /// <summary>
        /// Spawns an effect under BattleController/BattleEffect one unit above the given position,
        /// plus the offsets: an actor at (2, 0, 0) with addx 0.3 and addy -0.2 gets the effect at
        /// (2.3, 0.8, 0).
        /// </summary>
        private void CreateEffect(string filename, Vector3 unitPosition, float addx = 0f, float addy = 0f)
        {
            Vector3 _unitPosition = unitPosition;
            BattleManager.Instance.CreateEffect(GameObject.Find("BattleController/BattleEffect").gameObject, filename, new Vector3(_unitPosition.x + addx, _unitPosition.y + 1f + addy, _unitPosition.z));
        }

        /// <summary>
        /// Plays the hit and status effects for target data[index] and writes the shown damage into
        /// that actor's current-status HP, using hiteffectIndex[index] as its cursor into the hit
        /// effects. It sets isEffectEnd false on entry and true on every exit path.
        /// </summary>
        private IEnumerator CreateEffect_Coroutine(List<CreateEffect_Data> data, int index)
        {
            List<string> hiteffect = data[index].hiteffect;
            List<string> filenames = data[index].filenames;
            List<bool> attackResult = data[index].attackResult;
            List<bool> result = data[index].result;
            Actor t = data[index].target;
            int effTime = data[index].effTime;
            List<int> damage = data[index].damage;
            bool isHeal = data[index].isHeal;

            isEffectEnd = false;

            // Pads the hit-effect list with its first entry until it is as long as the damage
            // list, so one effect and three damage values give three copies; a longer list is left
            // as is. The skill coroutine shares one list across targets, so padding done for one
            // target is seen by the others.
            if (hiteffect.Count != damage.Count)
            {
                while (hiteffect.Count < damage.Count)
                {
                    hiteffect.Add(hiteffect[0]);
                }
            }

            int resultIndex = 0;
            while (true)
            {
                // Effects play only while the cursor is inside the hit-effect list. Attack or heal
                // data takes the per-hit branch, while an empty attackResult plays one status
                // effect.
                if (hiteffect.Count > hiteffectIndex[index])
                {
                    if (attackResult.Count != 0)
                    {
                        //発動回数
                        for (int j = 0; j < effTime; j++)
                        {
                            //攻撃ミスで終了
                            if (!attackResult[j])
                            {
                                // A false result for hit j plays ef_miss at the target, waits 0.7
                                // seconds and ends the coroutine, skipping the remaining hits and
                                // all result effects.
                                CreateEffect("ef_miss", t.transform.position);
                                yield return new WaitForSeconds(0.7f);
                                isEffectEnd = true;
                                yield break;
                            }

                            //ダメージ数値データ0で、エフェクト表示のみ
                            bool isEffectOnly = false;
                            // A hit with no damage value at the cursor, or with 0, sets
                            // isEffectOnly. The block below then does not run for that hit, so no
                            // number, no effect and no cursor step happen.
                            if (damage.Count <= hiteffectIndex[index])
                            {
                                isEffectOnly = true;
                            }
                            else if (damage[hiteffectIndex[index]] == 0)
                            {
                                isEffectOnly = true;
                            }

                            if (!isEffectOnly)
                            {
                                //死んだ後回復効果は関係なくnowHpValueが減るからここで判定入れる
                                //敵は死亡が表示されて消えるから弾かれて通らないのでプレイヤーキャラだけ引っかかる
                                if (t.charatype == (int)BattleCharaType.Player && !t.isDead)
                                {
                                    // For a living player target, the member slot is found by
                                    // charaid. Multi-hit skills (effTime over 1) show numbers with
                                    // 0.1/0.2 timings and single hits with 0.3/1. Non-heal values
                                    // are subtracted from nowHpValue and clamped at 0, so 30 HP
                                    // hit for 45 ends at 0.
                                    BattleSetting.D_NowCharaStatus _nowStatus = BattleSettingManager.Instance.GetNowCharaStatus(t.memberid, t.charaid, (int)BattleCharaType.Player);

                                    //パーティにいるかわからない&
                                    //パーティにいて一番目の前衛だ重なって表示されるから一番手前持ってくる
                                    //出てくる順を連想配列で表している
                                    var df = BattleManager.Instance.battle_area_party_List.Find(p => p.charaid == t.charaid);

                                    //現在の仕様では、ターゲット数分エフェクト発生
                                    //例：ターゲット（味方、３体味方いる）=ターゲット３つ選ぶことができる攻撃、攻撃対象数３
                                    //エフェクト数＝ターゲットの数×攻撃対象数17小計3×3＝9　小計2×2=4
                                    //ダメージ表示は後からきた同じIDをもつ数値に上書きされる
                                    if (effTime > 1)
                                    {
                                        if (isHeal)
                                        {
                                            df.ShowHealLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                        }
                                        else
                                        {
                                            df.ShowDamageLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                            _nowStatus.nowHpValue -= damage[hiteffectIndex[index]];
                                        }
                                    }
                                    else
                                    {
                                        if (isHeal)
                                        {
                                            df.ShowHealLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                        }
                                        else
                                        {
                                            df.ShowDamageLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                            _nowStatus.nowHpValue -= damage[hiteffectIndex[index]];
                                        }
                                    }

                                    //0以下の数値になったらnowHpValue =0にする
                                    if (_nowStatus.nowHpValue < 0)
                                    {
                                        _nowStatus.nowHpValue = 0;
                                    }
                                }
                                else if (t.charatype == (int)BattleCharaType.Enemy && !t.isDead)
                                {
                                    // Enemy panels are matched by setid against the actor's
                                    // memberid, which Start set from the enemy's set id; the
                                    // display timings and HP clamping follow the player branch.
                                    battle_area_enemy _battleEnemyBone = BattleManager.Instance.battle_area_enemy_List.Find(p => p.setid == t.memberid);

                                    //パーティにいるかわからない
                                    BattleSetting.D_NowCharaStatus _nowStatus = BattleSettingManager.Instance.GetNowCharaStatus(t.memberid, t.charaid, (int)BattleCharaType.Enemy);

                                    //現在の仕様では、ターゲット数分エフェクト発生
                                    //例：ターゲット（味方、３体味方いる）=ターゲット３つ選ぶことができる攻撃、攻撃対象数３
                                    //エフェクト数＝ターゲットの数×攻撃対象数17小計3×3＝9　小計2×2=4
                                    //ダメージ表示は後からきた同じIDをもつ数値に上書きされる
                                    if (effTime > 1)
                                    {
                                        if (isHeal)
                                        {
                                            _battleEnemyBone.ShowHealLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                        }
                                        else
                                        {
                                            _battleEnemyBone.ShowDamageLog(damage[hiteffectIndex[index]], 0.1f, 0.2f);
                                            _nowStatus.nowHpValue -= damage[hiteffectIndex[index]];
                                        }
                                    }
                                    else
                                    {
                                        if (isHeal)
                                        {
                                            _battleEnemyBone.ShowHealLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                        }
                                        else
                                        {
                                            _battleEnemyBone.ShowDamageLog(damage[hiteffectIndex[index]], 0.3f, 1f);
                                            _nowStatus.nowHpValue -= damage[hiteffectIndex[index]];
                                        }
                                    }

                                    //0以下の数値になったらnowHpValue =0にする
                                    if (_nowStatus.nowHpValue < 0)
                                    {
                                        _nowStatus.nowHpValue = 0;
                                    }
                                }

                                Vector3 _unitPosition = t.transform.position;
                                float addx = 0;
                                float addy = 0;

                                // The first hit plays at the actor position; later hits get a
                                // random offset of up to 0.5 in x and y, so they do not land on
                                // the same spot.
                                if (j != 0)
                                {
                                    addx = UnityEngine.Random.Range(-0.5f, 0.5f);
                                    addy = UnityEngine.Random.Range(-0.5f, 0.5f);
                                }

                                // The effect name is read at the cursor, which then advances. With
                                // damage [40, 35, 50] and effTime 3, the cursor goes from 0 to 3
                                // over three hits, 0.3 seconds apart.
                                CreateEffect(hiteffect[hiteffectIndex[index]], _unitPosition, addx, addy);
                                hiteffectIndex[index]++;

                                //マルチヒットの場合は０．３秒間隔でエフェクトを出し、ヒットした順にダメージ表記がされるまで遅延させる
                                if (effTime > 1)
                                {
                                    yield return new WaitForSeconds(0.3f);
                                }

                            }
                        }
                        // After all hits of this pass, a 0.7-second pause before the HP check
                        // below.
                        yield return new WaitForSeconds(0.7f);
                    }
                    else
                    {
                        //状態異常のエフェクトはMissせずにここ引っかかる

                        CreateEffect(hiteffect[hiteffectIndex[index]], t.transform.position);
                        // Status-only data plays a single effect at the cursor, without offsets,
                        // and advances it.
                        hiteffectIndex[index]++;

                        yield return new WaitForSeconds(0.7f);
                    }
                }

                // Result effects play only while the target's current HP is above 0; at 0 or
                // below, the coroutine ends right away.
                BattleSetting.D_NowCharaStatus _target = BattleSettingManager.Instance.GetNowCharaStatus(t.memberid, t.charaid, t.charatype);

                if (_target.nowHpValue > 0)
                {
                    // No result entries means nothing more to play.
                    if (result.Count == 0)
                    {
                        isEffectEnd = true;
                        yield break;
                    }

                    // Plays every remaining result entry 0.7 seconds apart, ef_miss for false and
                    // filenames[resultIndex] for true, then ends. From the skill coroutine every
                    // result entry is false, so only ef_miss plays and filenames is never read.
                    if (result.Count > resultIndex)
                    {
                        while (true)
                        {
                            if (result.Count == resultIndex)
                            {
                                isEffectEnd = true;
                                yield break;
                            }
                            else
                            {
                                if (!result[resultIndex])
                                {
                                    CreateEffect("ef_miss", t.transform.position);
                                    resultIndex++;
                                }
                                else
                                {
                                    CreateEffect(filenames[resultIndex], t.transform.position);
                                    resultIndex++;
                                }

                                yield return new WaitForSeconds(0.7f);
                            }
                        }
                    }

                    // Reached only when resultIndex is already past the end of result. The loop
                    // ends once it equals the filename count; otherwise one more effect plays and
                    // the outer loop repeats.
                    if (resultIndex == filenames.Count)
                    {
                        break;
                    }
                    else
                    {
                        if (result[resultIndex])
                        {
                            CreateEffect(filenames[resultIndex], t.transform.position);
                        }
                        else
                        {
                            CreateEffect("ef_miss", t.transform.position);
                        }
                    }

                    resultIndex++;
                    yield return new WaitForSeconds(0.7f);
                }
                else
                {
                    isEffectEnd = true;
                    yield break;
                }
            }
            // The normal exit after the break above also reports completion through the shared
            // flag.
            isEffectEnd = true;
        }
    }
}
