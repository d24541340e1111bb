/*
 * Runs one turn-based battle as a single scene object. It builds character and effect objects from
 * Resources prefabs and switches between battle state objects. It also computes gauge and buff
 * values, marks dead characters in the battle data and UI, assigns speed-based action order and
 * decides win or loss. The actor and panel lists kept here, and the shared lists held by
 * BattleSettingManager, are the state these methods read and change. Initialize must run before
 * any state change, because BattleStateChange finishes the current state object first and Clear
 * sets that object to null. Clear destroys every object this manager tracks and empties its lists,
 * ready for the next Initialize.
 */
using UnityEngine;
using System.Collections.Generic;
using GuildMaster;
using System;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Anima2D;

namespace GuildMaster
{
	/// <summary>
	/// Other code reaches the one live instance through Instance, as DeadCharaUIHide does with its
	/// own icon-removal calls.
	/// </summary>
	public class BattleManager : SingletonMonoBehaviour<BattleManager>
    {
        //現在の敵の出現数
        public int remainEnemyCount;

        //戦闘の生存者データ格納用
        public List<BattleSetting.D_PartyGroupSet> survivorParty = new List<BattleSetting.D_PartyGroupSet>();

        // The member variable for strategy
        BattleState NowBattleState;

        //攻撃の適用順争い用のメソッド
        static System.Comparison<Actor> baa;

        //キャラクター
        public List<Actor> CharaList
        {
            // Created only when Initialize finds it null, so the same list is reused from battle
            // to battle; Clear destroys each actor's GameObject and then empties it. CreateChara
            // does not add to it, so the caller has to.
            get; private set;
        }

        /// <summary>
        /// Initialize assigns a fresh Actor here each time, and Clear destroys its gameObject and
        /// sets it back to null, so between Clear and the next Initialize this is null.
        /// </summary>
        public Actor edgarChara
        {
            get; set;
        }

        /// <summary>
        /// One status panel per player character, found by charaid in DeadCharaUIHide and the
        /// icon-removal methods; created on first Initialize and emptied by Clear.
        /// </summary>
        public List<battle_partyset_panel> partyset_panel
        {
            get; private set;
        }
        /// <summary>
        /// Player battle-area entries, found by setid when a character dies and hidden when either
        /// side is wiped out.
        /// </summary>
        public List<battle_area_party_member> battle_area_party_List
        {
            get; private set;
        }
        /// <summary>
        /// Enemy battle-area entries, keyed by setid; the enemy branches of the icon-removal
        /// methods look them up by an enemy status entry's memberId.
        /// </summary>
        public List<battle_area_enemy> battle_area_enemy_List
        {
            get; private set;
        }



        //Effect
        List<GameObject> effectList = new List<GameObject>();


        //ターン
        public int BattleTurn
        {
            // Set to 1 by Initialize and raised only by AddBattleTurn; Clear leaves it as it is.
            get; private set;
        }

        //戦闘終了フラグ
        public BattleFinishState IsBattleFinish
        {
            get; set;
        }


        /// <summary>
        /// Written only through SetPhase and reset to 0 by both Initialize and Clear.
        /// </summary>
        public int Phase
        {
            get; private set;
        }


        //現在の戦闘フェーズ
        public BattleStateOrder BattleState
        {
            // Holds the order most recently passed to BattleStateChange, while the private
            // NowBattleState field holds the running state object of the same name's type.
            get; private set;
        }


        //現在コマンド選択中はTRUE
        public bool commandSelectNow_EdgarEnable
        {
            get; set;
        }

        public bool IsUpdateRegisterCommandEvent
        {
            get; set;
        }

        public int commnadSelectChara
        {
            get; set;
        }


        /// <summary>
        /// BattleController初期化処理
        /// </summary>
        public void Initialize()
        {
            // Each list is made only when missing, so calling Initialize again keeps the existing
            // list objects rather than replacing them.
            if (CharaList == null)
            {
                CharaList = new List<Actor>();
            }

            edgarChara = new Actor();

            if (battle_area_party_List == null)
            {
                battle_area_party_List = new List<battle_area_party_member>();
            }

            if (battle_area_enemy_List == null)
            {
                battle_area_enemy_List = new List<battle_area_enemy>();
            }

            if (partyset_panel == null)
            {
                partyset_panel = new List<battle_partyset_panel>();
            }


            //戦闘ステートクラスを初期化
            NowBattleState = new BattleState();

            //戦闘状態管理変数初期化
            BattleTurn = 1;
            // The fresh base BattleState set just above matters because BattleStateChange calls
            // Finalization on the current state; after Clear has set it to null, the first change
            // would otherwise fail.
            Phase = 0;
            // Cleared here so an end result left over from a previous battle cannot be seen by the
            // new one.
            IsBattleFinish = BattleFinishState.None;

            //現在の戦闘ステート変更
            BattleStateChange(BattleStateOrder.BattleInit);
        }

        public void BattleEnd()
        {
            // Ending a battle does nothing beyond the full teardown in Clear.
            Clear();
        }

        /// <summary>
        /// 戦闘終了
        /// </summary>
        public void Clear()
        {
            //リストをクリア
            BattleSettingManager.Instance.DataClear();

            // From here until the next Initialize, BattleStateChange cannot be used, since it
            // calls Finalization on this field.
            NowBattleState = null;

            // The objects are destroyed while the lists still refer to them; the lists are emptied
            // only afterwards, because they are the only record of what to destroy.
            foreach (Actor Chara in CharaList)
            {
                Destroy(Chara.gameObject);
            }

            foreach (battle_area_party_member Member in battle_area_party_List)
            {
                Destroy(Member.gameObject);
            }

            foreach (battle_area_enemy Enemy in battle_area_enemy_List)
            {
                Destroy(Enemy.gameObject);
            }

            foreach (battle_partyset_panel status_panel in partyset_panel)
            {
                Destroy(status_panel.gameObject);
            }

            // edgarChara is dereferenced without a check, so Clear expects Initialize to have run
            // since the last Clear.
            Destroy(edgarChara.gameObject);
            edgarChara = null;

            partyset_panel.Clear();
            battle_area_party_List.Clear();
            battle_area_enemy_List.Clear();
            survivorParty.Clear();
            CharaList.Clear();
            // Phase and the finish flag are reset, but BattleTurn is not; Initialize sets it back
            // to 1.
            Phase = 0;

            IsBattleFinish = BattleFinishState.None;
        }

        /// <summary>
        /// ターン終了時のデータクリア
        /// </summary>
        public void DataClear_TurnEnd()
        {
            // Per-turn data lives in BattleSettingManager; this only forwards the request.
            BattleSettingManager.Instance.DataClear_TurnEnd();
        }

        public void ShowDebugCommand()
        {
            // The text is rebuilt from empty on every call, so the panel shows only the current
            // merged groups and queued commands.
            TextMeshProUGUI bLog = GameObject.Find("BattleController/Canvas/Debug/bLog").GetComponent<TextMeshProUGUI>();
            bLog.text = string.Empty;
            bLog.fontSize = 15;

            foreach (BattleSetting.D_MergedGroupSet Values in BattleSettingManager.Instance.d_mergedGroupSet)
            {
                bLog.text += "setid" + Values.mergeSetid + " /" + "charatype" + Values.mergeCharaType + "\n";
            }

            foreach (BattleSetting.D_CommandSet Values in BattleSettingManager.Instance.d_commandSet)
            {
                string _charaName = string.Empty;
                if (Values.actCharaType == (int)BattleCharaType.Player)
                {
                    // Players are named from the hire data indexed by memberCharaId; enemies are
                    // named from the monster list entry whose id matches.
                    _charaName = "・" + CharaStatusManager.Instance.d_hireCharaData[Values.memberCharaId].hireCharaName;
                }
                else
                {
                    _charaName = "・" + DataBaseHolder_GuildMaster.Instance.GetMonster().Find(p => p.id == Values.memberCharaId).name;
                }

                bLog.text += _charaName + " / " + Values.skillName + "\n";
            }
        }

        /// <summary>
        /// デバッグログ出力
        /// </summary>
        public void ShowDebugLog()
        {
            // For each merged group this prints a name line, then one indented line per abnormal
            // status and one per enchant status held by that character.
            TextMeshProUGUI bLog = GameObject.Find("BattleController/Canvas/Debug/log").GetComponent<TextMeshProUGUI>();
            bLog.text = string.Empty;
            bLog.fontSize = 15;

            foreach (BattleSetting.D_MergedGroupSet Values in BattleSettingManager.Instance.d_mergedGroupSet)
            {
                string _charaName = string.Empty;
                if (Values.mergeCharaType == (int)BattleCharaType.Player)
                {
                    _charaName = "・" + CharaStatusManager.Instance.d_hireCharaData[Values.mergeCharaId].hireCharaName;
                }
                else
                {
                    _charaName = "・" + DataBaseHolder_GuildMaster.Instance.GetMonster().Find(p => p.id == Values.mergeCharaId).name;
                }
                bLog.text += _charaName + "\n";

                List<BattleSetting.D_AbnormalStatus> _abnormalList = new List<BattleSetting.D_AbnormalStatus>();
                if (Values.mergeCharaType == (int)BattleCharaType.Player)
                {
                    // A player's statuses are matched by memberCharaId; an enemy's are matched by
                    // memberId against its set slot (mergeSetid), the same split IsCharaEnchant
                    // and the icon-removal methods use.
                    _abnormalList = BattleSettingManager.Instance.d_abnormalStatus.FindAll(p => p.memberCharaId == Values.mergeCharaId && p.actCharaType == Values.mergeCharaType);
                }
                else
                {
                    _abnormalList = BattleSettingManager.Instance.d_abnormalStatus.FindAll(p => p.memberId == Values.mergeSetid && p.actCharaType == Values.mergeCharaType);
                }
                foreach (BattleSetting.D_AbnormalStatus Status in _abnormalList)
                {
                    bLog.text += "　【" + Status.effectName + "】" + Status.statusParameter + "：" + Status.effectValue + "/ 経過ターン：" + Status.effectCount + "\n";
                }

                List<BattleSetting.D_EnchantStatus> _enchantList = new List<BattleSetting.D_EnchantStatus>();
                if (Values.mergeCharaType == (int)BattleCharaType.Player)
                {
                    _enchantList = BattleSettingManager.Instance.d_enchantStatus.FindAll(p => p.memberCharaId == Values.mergeCharaId && p.actCharaType == Values.mergeCharaType);
                }
                else
                {
                    _enchantList = BattleSettingManager.Instance.d_enchantStatus.FindAll(p => p.memberId == Values.mergeSetid && p.actCharaType == Values.mergeCharaType);
                }
                foreach (BattleSetting.D_EnchantStatus Status in _enchantList)
                {
                    bLog.text += "　【" + Status.statusParameter + "】効果ターン：" + Status.effectCount + "/" + Status.effectTurn + "\n";
                }
            }
        }




        /// <summary>
        /// キャラ生成
        /// </summary>
        /// <param name="parent">親オブジェクト</param>
        /// <returns></returns>
        public Actor CreateChara(GameObject parent, int memberid, int charaid, string charaName, int setid, int isplayer)
        {
            bool _tmpIsPlayer = false;
            // isplayer 0 means player and 1 means enemy; any other value leaves the flag false and
            // is built as an enemy.
            if (isplayer == 0)
            {
                _tmpIsPlayer = true;
            }
            else if (isplayer == 1)
            {
                _tmpIsPlayer = false;
            }

            //プレハブ探す
            GameObject tmpPrefab = null;
            int _charaType = -1;
            if (_tmpIsPlayer)
            {

                // Players load from the Unit folder and enemies from the Enemy folder; the
                // charaType passed to Actor.Initialize is 0 for a player and 1 for an enemy.
                tmpPrefab = Resources.Load<GameObject>("Unit/" + charaName);
                _charaType = 0;
            }
            else
            {
                tmpPrefab = Resources.Load<GameObject>("Enemy/" + charaName);
                _charaType = 1;
            }

            // A missing prefab gives null with nothing created, so callers must check the returned
            // Actor.
            if (tmpPrefab == null)
            {
                return null;
            }

            //生成処理開始
            GameObject tmpObj = Instantiate(tmpPrefab);

            //materialディレクターを追加
            if (tmpObj.GetComponent<AutoDestroyMaterials>() == null)
            {
                tmpObj.AddComponent<AutoDestroyMaterials>();
            }

            //Actorコンポーネントがない場合
            if (tmpObj.GetComponent<Actor>() == null)
            {
                //戦闘キャラのアタッチ
                tmpObj.AddComponent<Actor>();
            }

            //キャラステータス設定
            tmpObj.GetComponent<Actor>().Initialize(memberid,charaid, _charaType, setid);
            // Characters go on layer 9, while CreateEffect puts effects that lack their own
            // SortingGroup on layer 10.
            tmpObj.layer = 9;

            //描画順を遅らせる
            //前
            if (setid == 1 || setid == 4 || setid == 7)
            {
                // The SortingGroup is expected on the prefab. Slots 1, 4 and 7 draw on top with
                // order 2, slots 2, 5 and 8 get 1, and slots 3, 6 and 9 get 0; for example setid 5
                // gets order 1. Any other setid keeps the prefab's own order.
                tmpObj.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 2;
            }//中
            else if (setid == 2 || setid == 5 || setid == 8)
            {
                tmpObj.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 1;
            }//後
            else if (setid == 3 || setid == 6 || setid == 9)
            {
                tmpObj.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 0;
            }
            // The object is parented first and then positioned by CharacterPlacement from its slot
            // and side.
            tmpObj.transform.SetParent(parent.transform);

            //オブジェクト出現配置
            CharacterPlacement charaPlace = new CharacterPlacement();
            charaPlace.Set(tmpObj.transform, setid, _tmpIsPlayer);

            //オブジェクト格納
            return tmpObj.GetComponent<Actor>();
        }

        /// <summary>
        /// 戦闘内容変更ステート
        /// Context Method
        /// </summary>
        /// <param name="order">戦闘モード</param>
        public void BattleStateChange(BattleStateOrder order)
        {
            //ステートの格納クラス
            BattleState tmp = null;

            // The enum property is updated before the old state's Finalization runs, so
            // Finalization already sees the new order. Only the six listed orders create a state
            // object.
            switch (order)
            {
                case BattleStateOrder.BattleStart:
                    this.BattleState = BattleStateOrder.BattleStart;
                    tmp = new BattleStart();
                    break;
                case BattleStateOrder.BattleInit:
                    this.BattleState = BattleStateOrder.BattleInit;
                    tmp = new BattleInit();
                    break;
                case BattleStateOrder.CommandSelect:
                    this.BattleState = BattleStateOrder.CommandSelect;
                    tmp = new CommandSelect();
                    break;
                case BattleStateOrder.InCombat:
                    this.BattleState = BattleStateOrder.InCombat;
                    tmp = new InCombat();
                    break;
                case BattleStateOrder.TurnEnd:
                    this.BattleState = BattleStateOrder.TurnEnd;
                    tmp = new TurnEnd();
                    break;
                case BattleStateOrder.BattleEnd:
                    this.BattleState = BattleStateOrder.BattleEnd;
                    tmp = new BattleEnd();
                    break;
                default:
                    break;
            }

            //前のシーンを処理を終了
            NowBattleState.Finalization();
            //次の処理を設定
            NowBattleState = tmp;
            //処理を開始
            NowBattleState.Exec();
        }

        /// <summary>
        /// ゲージ(％)計算
        /// </summary>
        /// <param name="now">現在値</param>
        /// <param name="max">最大値</param>
        /// <returns></returns>
        public int GagePercent(int now, int max)
        {
            int _result = -1;
            // Multiplying by 1f makes the division floating point; for example now 37 and max 50
            // give 74, and 1 of 3 gives 33.33, which rounds to 33.
            float persentCalc = 1f * now / max * 100;
            // Mathf.RoundToInt returns the even integer for an exact .5, so 1 of 8 (12.5) gives
            // 12.
            _result = Mathf.RoundToInt(persentCalc);

            return _result;
        }

        //ターンを経過させる
        public void AddBattleTurn()
        {
           BattleTurn++;
        }

        public void SetPhase(int index)
        {
            // The value is stored as given, with no range check.
            Phase = index;
        }

        public int GetPhase()
        {
            return Phase;
        }

        public void CreateEffect(GameObject parent, string fileName, Vector3 pos)
        {
            //プレハブ探す
            GameObject tmpPrefab = null;
            // A missing effect prefab is ignored with no object created, no sound played and no
            // fade started.
            tmpPrefab = Resources.Load<GameObject>("Effect/" + fileName);

            if (tmpPrefab == null)
            {
                return;
            }

            //生成処理開始
            GameObject tmpObj = Instantiate(tmpPrefab);

            //SortingGroupを追加
            if (tmpObj.GetComponent<UnityEngine.Rendering.SortingGroup>() == null)
            {
                // A SortingGroup is added only when the prefab lacks one, and only then is the
                // layer forced to 10; prefabs that bring their own group keep their layer.
                tmpObj.AddComponent<UnityEngine.Rendering.SortingGroup>();
                tmpObj.layer = 10;
            }

            if (tmpObj.GetComponent<AutoDestroyMaterials>() == null)
            {
                tmpObj.AddComponent<AutoDestroyMaterials>();
            }

            // Order 10 puts effects above the 0 to 2 orders CreateChara gives characters, when
            // they share a sorting layer.
            tmpObj.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = 10;
            tmpObj.transform.SetParent(parent.transform);

            // The position is set after parenting and is a world position, so the parent's
            // transform does not offset it.
            tmpObj.transform.position = pos;

            // Every effect stays tracked here until AllEffectDelete destroys it, including ones
            // that have already faded.
            effectList.Add(tmpObj);


            //エフェクトアセットに入っている効果音を再生
            Transform _audioTrans = tmpObj.transform.Find("Audio Source");
            // Only a direct child named "Audio Source" is used. Its volume is master/100 times
            // SE/100; for example master 80 and SE 50 give 0.4.
            if (_audioTrans != null && CaltaDex.System.UserSaveData.UserConfig.Sound.isSoundEffect)
            {
                AudioSource _audio = _audioTrans.GetComponent<AudioSource>();
                if (_audio != null)
                {
                    int _master = CaltaDex.System.UserSaveData.UserConfig.Sound.MasterVolValue;
                    int _se = CaltaDex.System.UserSaveData.UserConfig.Sound.SoundEffectValue;
                    float _nowvol =(float)_master / 100* ((float)_se / 100);
                    bool _mastebool = CaltaDex.System.UserSaveData.UserConfig.Sound.isMasterVol;
                    bool _seboo = CaltaDex.System.UserSaveData.UserConfig.Sound.isSoundEffect;

                    // Sound plays only when both the master and the sound-effect switches are on;
                    // the clip is played once with PlayOneShot at the computed volume.
                    if (_mastebool && _seboo)
                    {
                        SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SetNormalizeMixerSE(_audio, _nowvol);
                        _audio.volume = _nowvol;
                        _audio.PlayOneShot(_audio.clip);
                    }
                }
            }

            //エフェクトの透明度減少
            EffectFade(fileName, tmpObj);
        }

        /// <summary>
        /// Only the names listed below fade; any other effect stays fully visible until it is
        /// destroyed.
        /// </summary>
        private void EffectFade(string fileName, GameObject obj)
        {
            //ダメージ関連
            if (fileName == "ef_badstatus_poison" || fileName == "ef_badstatus_palarysis" ||
               fileName == "ef_badstatus_sleep" || fileName == "ef_badstatus_stone" ||
               fileName == "ef_miss" || fileName == "ef_debuff_atk" || fileName == "ef_debuff_cri" ||
               fileName == "ef_debuff_dark" || fileName == "ef_debuff_def" || fileName == "ef_debuff_fire" ||
               fileName == "ef_debuff_light" || fileName == "ef_debuff_mrs" || fileName == "ef_debuff_prs" ||
               fileName == "ef_debuff_res" || fileName == "ef_debuff_spd" || fileName == "ef_debuff_thunder" ||
               fileName == "ef_debuff_water" ||
               fileName == "ef_hit_light" || fileName == "ef_hit_normal" || fileName == "ef_hit_skill" ||
               fileName == "ef_hit_thunder" || fileName == "ef_hit_water" ||
               fileName == "ef_miss" || fileName == "ef_hit_resurrect" || fileName == "ef_hit_explosion" ||
               fileName == "ef_heal" || fileName == "ef_hit_dark" ||
               fileName == "ef_buff_cri" || fileName == "ef_clear" || fileName == "ef_actionunit" ||
               fileName == "ef_buff_atk" || fileName == "ef_buff_atkdef" || fileName == "ef_buff_dark" ||
               fileName == "ef_buff_fire" || fileName == "ef_buff_guard" || fileName == "ef_buff_light" ||
               fileName == "ef_buff_mrs" || fileName == "ef_buff_prs" || fileName == "ef_buff_res" ||
               fileName == "ef_buff_spd" || fileName == "ef_buff_thunder" || fileName == "ef_buff_water")
            {
                // Every SpriteMeshInstance under the effect is faded, not just the root one.
                SpriteMeshInstance[] _target = obj.GetComponentsInChildren<SpriteMeshInstance>();

                foreach (SpriteMeshInstance Sprite in _target)
                {
                    // Each sprite waits 1 second and then fades its alpha to 0 over 1 second, so
                    // it is invisible about 2 seconds after creation. The foreach variable is
                    // captured fresh for each sprite.
                    DOVirtual.DelayedCall(1f, delegate//指定した秒数以降にメソッドを呼ぶ
                    {
                        DOTween.ToAlpha(() => Sprite.color, color => Sprite.color = color, 0f, 1f);
                    });
                }
            }
        }

        //キャラに付与効果が適用中かチェック
        public bool IsCharaEnchant(int _id, int _charatype)
        {
            // The result is false when nothing matches, and also when exactly one entry matches
            // and its statusParameter is "毒". It is true when one entry with another parameter
            // matches, or when two or more entries match. For example "毒" alone gives false, while
            // "毒" plus one other entry gives true.
            bool _result = false;

            if (_charatype == (int)BattleCharaType.Player)
            {
                // Player entries are matched by memberCharaId and must also have effectName "付与".
                List<BattleSetting.D_EnchantStatus> _enchantList = BattleSettingManager.Instance.d_enchantStatus.FindAll(
                    p => p.memberCharaId == _id && p.actCharaType == _charatype && p.effectName == "付与");
                if (_enchantList.Count > 0)
                {
                    if (_enchantList.Count == 1)
                    {
                        if (_enchantList[0].statusParameter == "毒")
                        {
                            _result = false;
                        }
                        else
                        {
                            _result = true;
                        }
                    }
                    else
                    {
                        _result = true;
                    }
                }
            }
            else if(_charatype == (int)BattleCharaType.Enemy)
            {
                // Enemy entries are matched by memberId (the set slot) and type only, with no
                // effectName filter.
                List<BattleSetting.D_EnchantStatus> _enchantList = BattleSettingManager.Instance.d_enchantStatus.FindAll(
                    p => p.memberId == _id && p.actCharaType == _charatype);
                if (_enchantList.Count > 0)
                {
                    if (_enchantList.Count == 1)
                    {
                        if (_enchantList[0].statusParameter == "毒")
                        {
                            _result = false;
                        }
                        else
                        {
                            _result = true;
                        }
                    }
                    else
                    {
                        _result = true;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// エフェクトオブジェクトの削除
        /// </summary>
        public void AllEffectDelete()
        {
            // Destroyed objects are removed from tracking too, so a second call does nothing.
            foreach(GameObject Effect in effectList)
            {
                Destroy(Effect);
            }
            effectList.Clear();
        }

        public void AbnormalIconDelete(int _memberid, int _charaid, int _charatype)
        {
            // Players are matched by _charaid and enemies by _memberid, which for enemies is the
            // set slot compared with the enemy panel's setid.
            if (_charatype == (int)BattleCharaType.Player)
            {
                // FindAll returns a separate list, so removing entries from d_abnormalStatus
                // inside the loop does not disturb the iteration.
                List<BattleSetting.D_AbnormalStatus> _deletList = BattleSettingManager.Instance.d_abnormalStatus.FindAll(
                    p => p.memberCharaId == _charaid && p.actCharaType == _charatype);
                foreach (BattleSetting.D_AbnormalStatus Effect in _deletList)
                {
                    battle_partyset_panel tmpPanel = partyset_panel.Find(p => p.charaid == Effect.memberCharaId);
                    // Each status icon is removed from the character's panel before the status
                    // entry is removed from the shared data.
                    tmpPanel.DeleteStatusIcon(Effect.iconImage);
                    BattleSettingManager.Instance.d_abnormalStatus.Remove(Effect);
                }
            }
            else if (_charatype == (int)BattleCharaType.Enemy)
            {
                List<BattleSetting.D_AbnormalStatus> _deletList = BattleSettingManager.Instance.d_abnormalStatus.FindAll(
                p => p.memberId == _memberid && p.actCharaType == _charatype);
                foreach (BattleSetting.D_AbnormalStatus Effect in _deletList)
                {
                    battle_area_enemy tmpPanel = battle_area_enemy_List.Find(p => p.setid == Effect.memberId);
                    tmpPanel.DeleteStatusIcon(Effect.iconImage);
                    BattleSettingManager.Instance.d_abnormalStatus.Remove(Effect);
                }
            }
        }

        public void EnchantIconDelete(int _memberid, int _charaid, int _charatype)
        {
            // Works the same way as AbnormalIconDelete, but on enchant entries and their icons.
            if (_charatype == (int)BattleCharaType.Player)
            {
                List<BattleSetting.D_EnchantStatus> _deletList = BattleSettingManager.Instance.d_enchantStatus.FindAll(
                    p => p.memberCharaId == _charaid && p.actCharaType == _charatype);
                foreach (BattleSetting.D_EnchantStatus Effect in _deletList)
                {
                    battle_partyset_panel tmpPanel = partyset_panel.Find(p => p.charaid == Effect.memberCharaId);
                    tmpPanel.DeleteStatusIcon(Effect.iconImage);
                    BattleSettingManager.Instance.d_enchantStatus.Remove(Effect);
                }
            }
            else if (_charatype == (int)BattleCharaType.Enemy)
            {
                List<BattleSetting.D_EnchantStatus> _deletList = BattleSettingManager.Instance.d_enchantStatus.FindAll(
                p => p.memberId == _memberid && p.actCharaType == _charatype);
                foreach (BattleSetting.D_EnchantStatus Effect in _deletList)
                {
                    battle_area_enemy tmpPanel = battle_area_enemy_List.Find(p => p.setid == Effect.memberId);
                    tmpPanel.DeleteStatusIcon(Effect.iconImage);
                    BattleSettingManager.Instance.d_enchantStatus.Remove(Effect);
                }
            }
        }


        /// <summary>
        /// HPダメージ計算
        /// </summary>
        /// <param name="commandset">コマンドセットクラスデータ</param>
        public int DamageCalc(BattleSetting.D_CommandSet commandset, int effAccrate, int effPower, string effAttribute, string effElement, int effTime, Actor target)
        {
            int _damage = 0;

            //キャラタイプ判定
            if (commandset.actCharaType == (int)BattleCharaType.Player)
            {
            }

            // With actionTarget 0 the formula is skipped and the damage stays 0; otherwise
            // CombatFormula decides the value.
            if (commandset.actionTarget != 0)
            {

                //ダメージ計算
                _damage = CombatFormula.DamageCalculation(commandset, effAccrate, effPower, effAttribute, effElement, target);
                if (_damage == 0)
                {
                    return _damage;
                }
            }
            return _damage;
        }




        /// <summary>
        /// HPダメージ引く
        /// </summary>
        /// <param name="commandset">コマンドセットクラスデータ</param>
        /// <param name="target">ターゲットとなるアクター</param>
        /// <param name="damage">ダメージを格納する</param>
        public void Damage_Hp_Sub(BattleSetting.D_CommandSet commandset, Actor target, List<int> damage)
        {
            //加算するステータス格納用
            int _id = -1;

            //キャラタイプ判定
            if (commandset.actCharaType == (int)BattleCharaType.Player)
            {
                //ステータステーブル呼び出し（エンビーがいた場合の特殊対応）
                if (commandset.memberCharaId == 2)
                {
                    // A player with memberCharaId 2 uses status index 0. Other players take
                    // memberId from the battle-party entry whose partyCharaId matches.
                    _id = 0;
                }
                else//通常の場合
                {

                    //パーティ所持キャラのIDをチェック
                    PartySetting.S_BattleParty battleparty = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == commandset.memberCharaId);
                    _id = battleparty.memberId;
                }
            }
            else if (commandset.actCharaType == (int)BattleCharaType.Enemy)
            {
                // Enemies use the command's memberId directly as the status key.
                _id = commandset.memberId;
            }


            //ステータステーブル呼び出し
            BattleSetting.D_NowCharaStatus _nowstatus_attacker = BattleSettingManager.Instance.GetNowCharaStatus(_id, commandset.memberCharaId, commandset.memberCharaId);

            // No HP is changed here. The method reacts to the target's current nowHpValue.
            BattleSetting.D_NowCharaStatus nowstatus_target = BattleSettingManager.Instance.GetNowCharaStatus(target.memberid, target.charaid, target.charatype);

            //死亡チェック(死亡判断100%の場合)
            if (nowstatus_target.nowHpValue < 1)
            {
                // When HP is below 1, the target's battle action and merged group entries are
                // marked Disabled, which SetActNumber and DeadCharaUIHide later act on.
                BattleSetting.D_BattleAction battleactionstatus = BattleSettingManager.Instance.GetBattleAction(target.setid, target.charatype);

                BattleSetting.D_MergedGroupSet battlegroup_target = BattleSettingManager.Instance.GetMergedGroup(target.setid, target.charatype, false);

                BattleSetting.D_BattleAction battleactionstatus_target = BattleSettingManager.Instance.GetBattleAction(target.setid, target.charatype);
                battlegroup_target.mergeConditionStatus = (int)BattleEabled.Disabled;
                battleactionstatus.conditionStatus = (int)BattleEabled.Disabled;
                battleactionstatus_target.conditionStatus = (int)BattleEabled.Disabled;

                if (nowstatus_target.actCharaType == (int)BattleCharaType.Player)
                {
                    BattleSetting.D_PartyGroupSet _partygroupSet = BattleSettingManager.Instance.GetPartyGroup(target.setid);
                    _partygroupSet.memberConditionStatus = (int)BattleEabled.Disabled;

                    //死亡時のステータス修正
                    PartySetting.S_BattleParty battleparty = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == nowstatus_target.memberCharaId);
                    // The dungeon-side status is keyed by partyId, memberId and partyCharaId
                    // joined as text; for example 1, 2 and 15 give "1215".
                    DungeonManager.Instance.s_statusControl[battleparty.partyId.ToString() + battleparty.memberId.ToString() + battleparty.partyCharaId.ToString()].conditionStatus = (int)BattleEabled.Disabled;
                }
                else if (nowstatus_target.actCharaType == (int)BattleCharaType.Enemy)
                {
                    BattleSetting.D_EnemyGroupSet _enemyGroup = BattleSettingManager.Instance.GetEnemyGroup(target.setid);
                    // Enemies are disabled in their enemy group entry, which AnnihilationCheck
                    // reads.
                    _enemyGroup.enemyConditionStatus = (int)BattleEabled.Disabled;
                }
            }
            else
            {
                // Zero entries are skipped, so an empty or all-zero list leaves every damageFlag
                // untouched; any nonzero entry sets the flags, and repeating it changes nothing.
                foreach (int _dam in damage)
                {
                    if (_dam == 0)
                    {
                        continue;
                    }

                    foreach (BattleSetting.D_EnchantStatus enc in BattleSettingManager.Instance.d_enchantStatus)
                    {
                        if (enc.actCharaType == (int)BattleCharaType.Player)
                        {
                            // Player enchant entries are matched on the target's memberid, and
                            // enemy ones on its setid.
                            if (enc.memberId == target.memberid && enc.actCharaType == target.charatype)
                            {
                                enc.damageFlag = (int)DamageEnabled.Enabled;
                            }
                        }
                        else if (enc.actCharaType == (int)BattleCharaType.Enemy)
                        {
                            if (enc.memberId == target.setid && enc.actCharaType == target.charatype)
                            {
                                enc.damageFlag = (int)DamageEnabled.Enabled;
                            }
                        }

                    }

                }
            }

        }

        /// <summary>
        /// 累積効果(mainなし)の補正計算
        /// </summary>
        public int BuffDebuff_Calc(string effVariable, string effName, BattleSetting.D_NowCharaStatus targetstatus, BattleSetting.D_SetCharaStatus maxstatus, int effPower)
        {
            // The result is 0 for an unknown effVariable, and then nothing is written.
            int _result = 0;



            //能力値本体処理はsubで
            //ATK
            if (effVariable == "ATK")
            {
                // Each effect replaces the stored offset rather than adding to it: effPower 130
                // stores +30 and effPower 80 stores -20. Any effName other than the two handled
                // ones keeps both offsets and only recomputes.
                if (effName == "強化")
                {
                    targetstatus.buffAtkValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffAtkValue = effPower - 100;
                }

                // The current value is max times (buff + debuff + 100) percent. For example max
                // ATK 200 with +30 and -20 gives 200 × 110 × 0.01 = 220. Mathf.Round sends an
                // exact .5 to the even integer.
                _result = (int)Mathf.Round(maxstatus.maxAtkValue * (targetstatus.buffAtkValue + (targetstatus.debuffAtkValue + 100)) * 0.01f);
                targetstatus.lowAtkValue = _result;
            }//DEF
            else if (effVariable == "DEF")
            {
                if (effName == "強化")
                {
                    targetstatus.buffDefValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffDefValue = effPower - 100;
                }

                // Each block below applies the same formula to its own max, buff and debuff
                // fields.
                _result = (int)Mathf.Round(maxstatus.maxDefValue * (targetstatus.buffDefValue + (targetstatus.debuffDefValue + 100)) * 0.01f);
                targetstatus.lowDefValue = _result;

            }//SPD
            else if (effVariable == "SPD")
            {
                if (effName == "強化")
                {
                    targetstatus.buffSpdValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffSpdValue = effPower - 100;
                }


                _result = (int)Mathf.Round(maxstatus.maxSpdValue * (targetstatus.buffSpdValue + (targetstatus.debuffSpdValue + 100)) * 0.01f);
                targetstatus.lowSpdValue = _result;


            }//CRI
            else if (effVariable == "CRI")
            {
                if (effName == "強化")
                {
                    targetstatus.buffCriticalValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffCriticalValue = effPower - 100;
                }

                
                _result = (int)Mathf.Round(maxstatus.maxCriticalValue * (targetstatus.buffCriticalValue + (targetstatus.debuffCriticalValue + 100)) * 0.01f);
                targetstatus.lowCriticalValue = _result;
            }//AVOIDE
            else if (effVariable == "AVOIDE")
            {
                if (effName == "強化")
                {
                    targetstatus.buffAvoideValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffAvoideValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxAvoideValue * (targetstatus.buffAvoideValue + (targetstatus.debuffAvoideValue + 100)) * 0.01f);
                targetstatus.lowAvoideValue = _result;
            }//FIRE
            else if (effVariable == "FIRE")
            {
                if (effName == "強化")
                {
                    targetstatus.buffFireValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffFireValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxFireValue * (targetstatus.buffFireValue + (targetstatus.debuffFireValue + 100)) * 0.01f);
                targetstatus.lowFireValue = _result;

            }//WATER
            else if (effVariable == "WATER")
            {
                if (effName == "強化")
                {
                    targetstatus.buffWaterValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffWaterValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxWaterValue * (targetstatus.buffWaterValue + (targetstatus.debuffWaterValue + 100)) * 0.01f);
                targetstatus.lowWaterValue = _result;
            }//THUNDER
            else if (effVariable == "THUNDER")
            {
                if (effName == "強化")
                {
                    targetstatus.buffThunderValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffThunderValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxThunderValue * (targetstatus.buffThunderValue + (targetstatus.debuffThunderValue + 100)) * 0.01f);
                targetstatus.lowThunderValue = _result;
            }//LIGHT
            else if (effVariable == "LIGHT")
            {
                if (effName == "強化")
                {
                    targetstatus.buffLightValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffLightValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxLightValue * (targetstatus.buffLightValue + (targetstatus.debuffLightValue + 100)) * 0.01f);
                targetstatus.lowLightValue = _result;
            }//DARK
            else if (effVariable == "DARK")
            {
                if (effName == "強化")
                {
                    targetstatus.buffDarkValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffDarkValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxDarkValue * (targetstatus.buffDarkValue + (targetstatus.debuffDarkValue + 100)) * 0.01f);
                targetstatus.lowDarkValue = _result;
            }//RES
            else if (effVariable == "RES")
            {
                if (effName == "強化")
                {
                    targetstatus.buffResValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffResValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxResValue * (targetstatus.buffResValue + (targetstatus.debuffResValue + 100)) * 0.01f);
                targetstatus.lowResValue = _result;
            }//PRS
            else if (effVariable == "PRS")
            {
                if (effName == "強化")
                {
                    targetstatus.buffPreValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffPreValue = effPower - 100;
                }

                // Note that PRS reads and writes the Pre-named fields.
                _result = (int)Mathf.Round(maxstatus.maxPreValue * (targetstatus.buffPreValue + (targetstatus.debuffPreValue + 100)) * 0.01f);
                targetstatus.lowPreValue = _result;
            }//MRS
            else if (effVariable == "MRS")
            {
                if (effName == "強化")
                {
                    targetstatus.buffMrsValue = effPower - 100;
                }
                else if (effName == "弱体化")
                {
                    targetstatus.debuffMrsValue = effPower - 100;
                }

                _result = (int)Mathf.Round(maxstatus.maxMrsValue * (targetstatus.buffMrsValue + (targetstatus.debuffMrsValue + 100)) * 0.01f);
                targetstatus.lowMrsValue = _result;
            }


            return _result;
        }

        public void DeadCharaUIHide(List<Actor> charaList)
        {
            //死亡キャラのUIを消します
            foreach (Actor Chara in charaList)
            {
                // Actors with no battle action entry are skipped; only entries already marked
                // Disabled (for example by Damage_Hp_Sub) are treated as dead.
                BattleSetting.D_BattleAction actionTarget = BattleSettingManager.Instance.d_battleAction.Find(p => p.actSetId == Chara.setid && p.actCharaType == Chara.charatype);
                if (actionTarget == null)
                {
                    continue;
                }
                if (actionTarget.conditionStatus == (int)BattleEabled.Disabled)
                {
                    Chara.DeadAction();
                    // The enchant and abnormal icons and their data entries are removed as soon as
                    // the character dies.
                    BattleManager.Instance.EnchantIconDelete(Chara.memberid, Chara.charaid, Chara.charatype);
                    BattleManager.Instance.AbnormalIconDelete(Chara.memberid, Chara.charaid, Chara.charatype);
                    if (Chara.charatype == (int)BattleCharaType.Player)
                    {
                        battle_area_party_member deadtarget = battle_area_party_List.Find(p => p.setid == Chara.setid);
                        battle_partyset_panel panel = partyset_panel.Find(p => p.charaid == Chara.charaid);
                        deadtarget.isDead = true;
                        panel.isDead = true;
                        // A dead player's panel is dimmed with 0.6, and its status and ailment
                        // children are hidden.
                        panel.DeadPanelColor(0.6f);
                        panel.status.gameObject.SetActive(false);
                        panel.ailment.gameObject.SetActive(false);
                    }
                    else if (Chara.charatype == (int)BattleCharaType.Enemy)
                    {
                        battle_area_enemy deadtarget = battle_area_enemy_List.Find(p => p.setid == Chara.setid);
                        // Enemies have only their battle-area entry flagged; there is no panel to
                        // update.
                        deadtarget.isDead = true;
                    }
                }
            }
        }

        /// <summary>
        /// 勝敗確認処理
        /// </summary>
        /// <returns></returns>
        public bool AnnihilationParty()
        {

            // Both sides are always checked. If both are wiped out, the Win assignment runs after
            // Lose and overrides it.
            bool playeflag = AnnihilationCheck((int)BattleCharaType.Player);
            bool enemyflag = AnnihilationCheck((int)BattleCharaType.Enemy);

            if (playeflag || enemyflag)
            {
                if (playeflag)
                {
                    LoadSceneParam.Instance.battleResultFlag = (int)BattleResultFlag.Lose;
                }

                if (enemyflag)
                {
                    LoadSceneParam.Instance.battleResultFlag = (int)BattleResultFlag.Win;
                }

                // All battle-area entries on both sides are hidden once either side is out; the
                // true return tells the caller the battle is decided.
                foreach (battle_area_party_member Member in battle_area_party_List)//全キャラ
                {
                    Member.SetActive(false);
                }

                foreach (battle_area_enemy Enemy in battle_area_enemy_List)
                {
                    Enemy.SetActive(false);
                }
                return true;
            }

            return false;
        }

        //戦闘キャラのスピード値を取得する
        private int CheckSpeed(BattleSetting.D_MergedGroupSet merged)
        {
            CharaParam nowstatus = new CharaParam();
            int _speed = -1;

            if (merged.mergeCharaType == (int)BattleCharaType.Player)
            {
                // A player's status is found through the battle-party entry's memberId, and an
                // enemy's through its set slot.
                PartySetting.S_BattleParty partySetting = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == merged.mergeCharaId);
                BattleSetting.D_NowCharaStatus FIX_nowstatus = BattleSettingManager.Instance.GetNowCharaStatus(partySetting.memberId, partySetting.partyCharaId, merged.mergeCharaType);
                _speed = FIX_nowstatus.lowSpdValue;
            }
            else
            {
                BattleSetting.D_NowCharaStatus FIX_Enemystatus = BattleSettingManager.Instance.GetNowCharaStatus(merged.mergeSetid, merged.mergeCharaId, merged.mergeCharaType);
                _speed = FIX_Enemystatus.lowSpdValue;
            }

            // The speed is also copied into the matching Actor. SetActNumber's CharaList sort
            // relies on that copy, and it expects the actor to be present in CharaList.
            Actor _actortarget = CharaList.Find(p => p.setid == merged.mergeSetid && p.charatype == merged.mergeCharaType);
            _actortarget.spd = _speed;

            return _speed;
        }

        /// <summary>
        /// SPDの高い順から行動番号付与
        /// </summary>
        public void SetActNumber()
        {
            int _actNumber = 1;
            // The enemy count and the survivor list are rebuilt from scratch on every call.
            remainEnemyCount = 0;
            survivorParty.Clear();
            //SPD高順に行動順並び替え
            BattleSettingManager.Instance.d_mergedGroupSet.Sort((a, b) =>
            {
                // The comparer sorts from highest to lowest speed and, as a side effect, refreshes
                // each Actor's spd. That is why this sort must come before the CharaList sort.
                return CheckSpeed(b) - CheckSpeed(a);
            });

            CharaList.Sort((a, b) =>
            {
                return b.spd - a.spd;
            });

            foreach (BattleSetting.D_MergedGroupSet Values in BattleSettingManager.Instance.d_mergedGroupSet)
            {
                //動けないキャラは行動番号を必ず-1
                if (Values.mergeConditionStatus == (int)BattleEabled.Disabled)
                {
                    // Disabled characters get number -1 and do not use up a number. For example
                    // speeds 50, 40 and 30, with the 30 disabled, give 1, 2 and -1.
                    BattleSettingManager.Instance.Set_BattleAction(-1, Values.mergeSetid, Values.mergeCharaId, Values.mergeCharaType, Values.mergeConditionStatus);
                }
                else
                {
                    if (Values.mergeCharaType == (int)BattleCharaType.Enemy)
                    {
                        // Only enabled enemies are counted, and only enabled players are
                        // collected, using the party group entry that matches memberCharaId.
                        remainEnemyCount++;
                    }
                    else
                    {
                        BattleSetting.D_PartyGroupSet _member = BattleSettingManager.Instance.d_partyGroupSet.Find(p => p.memberCharaId == Values.mergeCharaId);
                        survivorParty.Add(_member);
                    }

                    BattleSettingManager.Instance.Set_BattleAction(_actNumber, Values.mergeSetid, Values.mergeCharaId, Values.mergeCharaType, Values.mergeConditionStatus);
                    _actNumber++;
                }
                
            }

        }


        /// <summary>
        /// party全滅チェック
        /// </summary>
        /// <param name="actCharaType">チェック対象（プレイヤかエネミー）</param>
        /// <returns></returns>
        private bool AnnihilationCheck(int actCharaType)
        {
            // The result starts true and any group entry that is not Disabled makes it false. An
            // empty group list, or an unrecognized type, therefore counts as wiped out.
            bool _result = true;


            //チェック対象がキャラのグループか判別
            if (actCharaType == (int)BattleCharaType.Player)
            {
                foreach (BattleSetting.D_PartyGroupSet _group in BattleSettingManager.Instance.d_partyGroupSet)
                {
                    PartySetting.S_BattleParty partySetting = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == _group.memberCharaId);
                    BattleSetting.D_NowCharaStatus FIX_nowstatus = BattleSettingManager.Instance.GetNowCharaStatus(partySetting.memberId, partySetting.partyCharaId, (int)BattleCharaType.Player);
                    if (_group.memberConditionStatus != (int)BattleEabled.Disabled)
                    {
                        _result = false;
                    }
                }
            }
            else if (actCharaType == (int)BattleCharaType.Enemy)
            {
                foreach (BattleSetting.D_EnemyGroupSet _group in BattleSettingManager.Instance.d_enemyGroupSet)
                {
                    // Enemies are judged only by enemyConditionStatus, the field Damage_Hp_Sub
                    // sets when an enemy drops below 1 HP.
                    if (_group.enemyConditionStatus != (int)BattleEabled.Disabled)
                    {
                        _result = false;
                    }
                }
            }

            return _result;
        }
    }//class

}//namespace
