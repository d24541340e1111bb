/*
 * Runs the battle's command-selection phase: it walks the surviving party members in order, shows
 * each one's skill list and records one command per member, then lets every enemy with condition
 * status 0 pick its action and switches the battle to combat. Exec finds the UI, shows the first
 * selectable member and starts a coroutine that runs every frame until Finalization stops it. That
 * coroutine handles right-click stepping back and recounts enemies whenever BattleManager raises
 * its update flag. Clicking a skill either records the command at once (all or self range) or
 * enters target mode, where collide areas on the chosen side take the click and call SelectTarget.
 * The handlers share nowSelectIndex, firstIndex, selectskill, skillIndex and nowState, and
 * CommandUISet is the one step that skips members with status 2 and decides when selection is
 * finished.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{
	public class CommandSelect : BattleState
	{
		/// <summary>
		/// The right-click handler and the collide-area hover handlers test for the two
		/// SelectTarget values; None and SelectCommand both leave the skill list in charge.
		/// </summary>
		private enum State : int
		{
			None,
			SelectCommand,
			SelectTarget_Enemy,
			SelectTarget_Member,
			Self,
		}

		/// <summary>
		/// Set to SelectCommand by skill hover and target clicks, to a SelectTarget value while
		/// waiting for a target click, and to None after backing out.
		/// </summary>
		private State nowState = State.SelectCommand;

		/// <summary>コマンド選択用UI</summary>
		private BattleCommandSet commandSet;

		/// <summary>メッセージウィンドウ</summary>
		private battle_area_notice battle_notice;

		/// <summary>コマンド選択メイン処理</summary>
		private Coroutine coroutine;

		/// <summary>現在選択しているパーティ・メンバー の番号</summary>
		private int nowSelectIndex = -1;

		/// <summary>ひとりめの活動可能メンバー</summary>
		private int firstIndex = -1;

		/// <summary>使用するスキルのID</summary>
		private int selectskill = -1;

		/// <summary>使用するスキル番号</summary>
		private int skillIndex = -1;

		/// <summary>
		/// 実行処理
		/// </summary>
		public override void Exec()
		{
			// Clears the previous round's registered actions before any new ones are added by the
			// coroutine or the enemy AI.
			BattleSettingManager.Instance.d_battleAction.Clear();

			//Edgarの能力をONに
			BattleManager.Instance.commandSelectNow_EdgarEnable = true;

			//先頭から選択する
			nowSelectIndex = 0;

			BattleManager.Instance.SetActNumber();

			//メッセージ、コマンドウィンドウの取得
			battle_notice = GameObject.Find("BattleController/Canvas/battle_area_notice").GetComponent<battle_area_notice>();
			commandSet = GameObject.Find("BattleController/Canvas/battle_area_command").GetComponent<BattleCommandSet>();
			commandSet.SetActive(true);

			//コマンドウィンドウのUI設定
			commandSet.Initialize();
			// With nowSelectIndex at 0 this skips forward over members with status 2, fixes
			// firstIndex to the first member that remains and shows that member's skills.
			CommandUISet(0, -1);

			//先頭メンバー以外から始まる場合は戻るボタンを隠す
			if (nowSelectIndex > 0)
				commandSet.GetReturnCommand().SetActive(false);

			//メインコルーチン開始
			coroutine = CoroutineHandler.StartStaticCoroutine(InputMouseRight_Return());
		}

		/// <summary>
		/// 終了時処理
		/// </summary>
		public override void Finalization()
		{
			// The coroutine loops forever, so it must be stopped here or it keeps reading
			// right-clicks after the phase ends.
			commandSet.Destroy();
			if (coroutine != null)
				CoroutineHandler.StopStaticCoroutine(coroutine);
		}

		/// <summary>
		/// 右クリックでコマンド選択をもどる。
		/// グループ合流検知もここで行っている
		/// </summary>
		/// <returns></returns>
		private IEnumerator InputMouseRight_Return()
		{
			while (true)
			{
				// remainEnemyCount is only recomputed while this flag is set, so the skill-range
				// rules read the count from the last recount.
				if (BattleManager.Instance.IsUpdateRegisterCommandEvent)
				{
					//残りの敵数を数え直し、戦闘不能者の行動を登録する
					BattleManager.Instance.remainEnemyCount = 0;
					// Each merged entry with condition status 1 gets an action registered with -1
					// as its first argument; every other enemy entry adds one to the remaining
					// count.
					foreach (var v in BattleSettingManager.Instance.d_mergedGroupSet)
					{
						if (v.mergeConditionStatus == 1)
						{
							BattleSettingManager.Instance.Set_BattleAction(-1,
																			v.mergeSetid,
																			v.mergeCharaId,
																			v.mergeCharaType,
																			v.mergeConditionStatus);
						}
						else if (v.mergeCharaType == (int)BattleCharaType.Enemy)
						{
							BattleManager.Instance.remainEnemyCount++;
						}
					}
					// Clearing the flag makes the recount run once per request instead of once per
					// frame.
					BattleManager.Instance.IsUpdateRegisterCommandEvent = false;
				}

				//右クリックでもどる
				if (Input.GetMouseButtonDown(1))
				{
					//対象ターゲット選択中の場合
					if(nowState == State.SelectTarget_Enemy || nowState == State.SelectTarget_Member)
					{
						// Leaves target mode and returns to the same member's skill list; the
						// recorded commands are unchanged.
						NowTargetSelect_ReturnSelectCommand();
					}
					//先頭以外で前に選択している人がいれば戻る
					else if (nowSelectIndex > 0
						&& nowSelectIndex != firstIndex)
					{
						// Reached only when the member shown is past firstIndex, because
						// firstIndex has no earlier member to return to.
						ClickReturnCommand();
					}
				}
				// Yields one frame so the loop checks input once per frame.
				yield return null;
			}
		}


		/// <summary>
		/// Binds handlers to each command button in list order; the button's position is passed as
		/// skillIndex, which CommandSet turns into one of the five equipped skill levels.
		/// </summary>
		private void RegisterCommandEvent()
		{
			int num = 0;
			foreach (var v in commandSet.GetCommandList())
			{
				{
					// Copied into a local inside the block so each lambda keeps its own position;
					// capturing num would give every button the value num has after the loop.
					int skillIndex = num;
					v.SetButtonEvent_OnUp(() => ClickCommandButton(v.skillId, v.charaId, skillIndex));
				}
				// Hovering either the button or its skill icon shows the same range preview.
				v.SetButtonEvent_OnEnter(() => Command_OnEnter(v.charaId, v.skillId));
				v.SetButtonEvent_OnExit(() => Command_OnExit());
				v.iconskill.onEnter.AddListener(() => Command_OnEnter(v.charaId, v.skillId));
				v.iconskill.onExit.AddListener(Command_OnExit);
				num++;
			}

			//やめるボタン
			if (commandSet.GetReturnCommand().IsActive())
			{
				// The return button only gets a handler when it is shown, which CommandUISet
				// decides before calling here.
				commandSet.GetReturnCommand().SetButtonEvent_OnUp(ClickReturnCommand);
			}
		}

		/// <summary>
		/// 当たり判定エリアへの登録
		/// </summary>
		/// <param name="efftarget"></param>
		private void RegisterCollideEvent(string efftarget)
		{
			// Only "enemy" and "party" do anything; any other string adds no collide areas, so no
			// target can be clicked.
			if (efftarget == "enemy")
			{
				foreach (battle_area_enemy enemy in BattleManager.Instance.battle_area_enemy_List)
				{
					// A battle unit is matched to its group entry by both character id and set id;
					// units with no entry or with condition status 1 get no collide area.
					BattleSetting.D_EnemyGroupSet find = BattleSettingManager.Instance.d_enemyGroupSet.Find(
						p => p.enemyCharaId == enemy.charaid && enemy.setid == p.enemySetId
					);
                    if (find == null)
                        continue;
					if (find.enemyConditionStatus == 1)
						continue;

					enemy.CreateCollideArea();
					enemy.GetCollideArea().onEnter.AddListener(() => CollideAreaEnemy_OnEnter(enemy));
					enemy.GetCollideArea().onExit.AddListener(() => CollideAreaEnemy_OnExit(enemy));
					// Enemies pass 1 and members pass 0 as the last argument, which SelectTarget
					// uses to choose the enemy or the party list.
					enemy.GetCollideArea().onUp.AddListener(() => SelectTarget(enemy.charaid, enemy.setid, 1));
				}
			}
			else if (efftarget == "party")
			{
				foreach (battle_area_party_member member in BattleManager.Instance.battle_area_party_List)
				{
					BattleSetting.D_PartyGroupSet find = BattleSettingManager.Instance.d_partyGroupSet.Find(
						p => p.memberCharaId == member.charaid && member.setid == p.memberSetId
					);
                    if (find == null)
                        continue;
					if (find.memberConditionStatus == 1)
						continue;

					member.CreateCollideArea();
					member.GetCollideArea().onEnter.AddListener(() => CollideAreaMember_OnEnter(member));
					member.GetCollideArea().onExit.AddListener(() => CollideAreaMember_OnExit(member));
					member.GetCollideArea().onUp.AddListener(() => SelectTarget(member.charaid, member.setid, 0));
				}
			}
		}



		//--- クリック時の処理
		private void ClickCommandButton(int skillid, int charaid, int _skillIndex)
		{
			//EDGAR能力は発動していない
			BattleManager.Instance.commandSelectNow_EdgarEnable = false;

			//記録用のインデックスを外部から読み込み
			skillIndex = _skillIndex;

			//自身のデータ取ってくる
			BattleSetting.D_PartyGroupSet party = BattleSettingManager.Instance.d_partyGroupSet.Find(
				p => p.memberCharaId == charaid
			);

			//スキル有効範囲を取ってくる
			BattleSetting.T_SkillSetList skillSet = BattleSettingManager.Instance.t_skillSet.Find(
				p => p.memberCharaId == charaid && p.combatSkillId == skillid
			);
			// The table range is then widened to "all" when picking a target would be pointless.
			// Example: one enemy left and a single-target enemy skill becomes "all", while a
			// single-target party skill stays "target"; with one survivor a single-target party
			// skill becomes "all" instead.
			string skilleff = skillSet.effRange;

			//相手が１体だけの場合は、オールに変更する
			//敵側が残り１体
			if (BattleManager.Instance.remainEnemyCount == 1
				&&  skilleff != "self")
			{
				//味方の単体対象はそのまま
				if(skilleff == "target"
				 &&skillSet.effTarget=="party")
				{

				}
				else
				{
					skilleff = "all";
				}
			}
			//プレイヤー側が残り１人
			if (BattleManager.Instance.survivorParty.Count == 1
				&& skilleff != "self")
			{
				//敵の単体対象はそのまま
				if (skilleff == "target"
				 && skillSet.effTarget == "enemy")
				{

				}
				else
				{
					skilleff = "all";
				}
			}

			if (skillSet != null)
			{
				//既にコマンド設定済みなら何もしない
				var backCheckSkill = BattleSettingManager.Instance.d_commandSet.Find(p => p.memberCharaId == charaid);
				// Ignores the click if this character already has a recorded command, so one
				// member can never hold two entries in d_commandSet.
				if (backCheckSkill != null)
					return;

				int tgtType = -1;                               //ターゲットのタイプ敵か味方か
				int tgtSetid = -1;                              //ターゲット対象のセットID

				//指定した範囲が全体
				if (skilleff == "all")
				{
					// tgtType reaches CommandSet as actionRange and tgtSetid as actionTarget; for
					// "all", the party side uses set id 0 and the enemy side -1.
					tgtType = 0;
					if (skillSet.effTarget == "party")
					{
						tgtSetid = 0;
					}
					else if (skillSet.effTarget == "enemy")
					{
						tgtSetid = -1;
					}

				
					CommandSet(skillid, 0, tgtType, tgtSetid,skillIndex);
					// CommandSet reads survivorParty[nowSelectIndex], so the index must be
					// advanced only after the command is recorded.
					nowSelectIndex++;
					CommandUISet(skillid, 1);
				}
				//効果範囲が自身
				else if (skilleff == "self")
				{
					// A self skill records range 1 with the caster's own set id as its target.
					tgtType = 1;
					tgtSetid = party.memberSetId;
					CommandSet(skillid, 0, tgtType, tgtSetid,skillIndex);
					nowSelectIndex++;
					CommandUISet(skillid, 1);

				}
				//どっちかの単体効果の場合
				else if (skilleff == "target")
				{
					//当たり判定エリアにリスナーをセット
					RegisterCollideEvent(skillSet.effTarget);

					//対象になっているスキルid
					selectskill = skillid;

					//コマンドを非表示にして対象をターゲットモードに変更する
					commandSet.SetActive(false);
					// The guide text is loaded from the dialog database by key and shown while the
					// player picks a target.
					CaltaDex.Dialog_msg dialog = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_guide_target");
					string dialog_msg = dialog.message;
					battle_notice.Show(dialog_msg);

					//対象の相手が敵の場合
					if (skillSet.effTarget == "enemy")
					{
						// Only the chosen side keeps clickable areas; the other side's areas are
						// turned off, with ?. because a unit may have none yet.
						nowState = State.SelectTarget_Enemy;

						//味方側の当たり判定を無効化する
						foreach (var v in BattleManager.Instance.battle_area_party_List)
						{
							v.GetCollideArea()?.SetActive(false);
						}
					}
					//味方をターゲットに取る場合
					else if (skillSet.effTarget == "party")
					{
						nowState = State.SelectTarget_Member;

						//敵の当たり判定を無効化する
						foreach (var v in BattleManager.Instance.battle_area_enemy_List)
						{
							v.GetCollideArea()?.SetActive(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// 対象モードを操作モードに戻す
		/// </summary>
		private void NowTargetSelect_ReturnSelectCommand()
		{
			//もとに戻った場合EDGARを使用可能に
			if(nowSelectIndex == firstIndex)
				BattleManager.Instance.commandSelectNow_EdgarEnable = true;

			// Going back clears the pending skill and hides every target icon and collide area on
			// both sides, so a stale click cannot record a command.
			nowState = State.None;
			commandSet.SetActive(true);
			selectskill = -1;
			skillIndex = -1;
			foreach (var v in BattleManager.Instance.battle_area_party_List)
			{
				if (!v.IsActive())
					continue;

				v.SetActive_TargetIcon(false);
				if (v.GetCollideArea() != null)
				{
					v.GetCollideArea().SetActive(false);
				}
			}
			foreach (var v in BattleManager.Instance.battle_area_enemy_List)
			{
				if (!v.IsActive())
					continue;

				v.SetActive_TargetIcon(false);
				if (v.GetCollideArea() != null)
				{
					v.GetCollideArea().SetActive(false);
				}
			}

			//デフォルトのメッセージ
			PartySetting.S_BattleParty sbparty = PartySettingManager.Instance.s_battleParty.Find(b => b.partyCharaId == BattleManager.Instance.survivorParty[nowSelectIndex].memberCharaId);
			CaltaDex.Dialog_msg dialog = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_guide_selectskill");
			var charaName = CharaStatusManager.Instance.d_hireCharaData[sbparty.partyCharaId].hireCharaName;
			// "%c" in the guide text is replaced with the member's hired character name.
			string dialog_message = dialog.message.Replace("%c", charaName);
			battle_notice.Show(dialog_message);
		}

		/// <summary>
		/// 前のメンバーの選択に戻る場合
		/// </summary>
		private void ClickReturnCommand()
		{
			//今のキャラ
			nowSelectIndex--;

			//生きているメンバーを前に探す
			while (true)
			{
				// Steps back over members with status 2 and stops at firstIndex. Example:
				// firstIndex 0, now at 3 and member 2 at status 2 leaves the index at 1. It then
				// drops the most recently recorded command so that member can choose again.
				if (nowSelectIndex < firstIndex)
				{
					nowSelectIndex = firstIndex;
					break;
				}
				else if (BattleManager.Instance.survivorParty[nowSelectIndex].memberConditionStatus == 2)
				{
					nowSelectIndex--;
				}
				else
				{
					break;
				}
			}

			//もとに戻った場合EDGARを使用可能に
			if (nowSelectIndex == firstIndex)
				BattleManager.Instance.commandSelectNow_EdgarEnable = true;

			//最後尾を削除する
			if (BattleSettingManager.Instance.d_commandSet.Count > 0)
				BattleSettingManager.Instance.d_commandSet.RemoveAt(BattleSettingManager.Instance.d_commandSet.Count - 1);

			//UI表示を更新
			CommandUISet(-1, -1);
			// Clearing the pending skill means a target click arriving later has no skill to
			// record.
			selectskill = -1;
			skillIndex = -1;

			// None ends target mode, so collide-area hover no longer lights target icons.
			nowState = State.None;
		}

		/// <summary>
		/// UI表記内容の操作
		/// </summary>
		/// <param name="skillid"></param>
		private void CommandUISet(int skillid,int target)
		{
			//生きているメンバーを探す
			while (true)
			{
				// Stops at the end of survivorParty so the skip loop never reads past the list.
				if (BattleManager.Instance.survivorParty.Count - 1 < nowSelectIndex)
					break;

				// Members with status 2 have no turn to choose, so the index moves past them.
				if (BattleManager.Instance.survivorParty[nowSelectIndex].memberConditionStatus == 2)
				{
					nowSelectIndex++;
				}
				else
				{
					break;
				}
			}

			commandSet.SetActive(true);

			//選択情報の変更
			if (nowSelectIndex == -1)
			{
				// A -1 index falls back to firstIndex without refreshing the list or the message.
				nowSelectIndex = firstIndex;
			}
			else
			{
				// firstIndex is set once, by the first call, and stays fixed until
				// SelectCommandEnd resets it to -1.
				if (firstIndex == -1) { firstIndex = nowSelectIndex; }
				Command_OnExit();

				//戦闘不能でないメンバーを集める
				List<BattleSetting.D_PartyGroupSet> notDiePartyMember = new List<BattleSetting.D_PartyGroupSet>();
				// The end test counts d_partyGroupSet entries whose status is not 1. Example: four
				// entries with one at status 1 give three, so once nowSelectIndex reaches 3
				// selection ends.
				for (int i = 0; i < BattleSettingManager.Instance.d_partyGroupSet.Count; i++)
				{
					if (BattleSettingManager.Instance.d_partyGroupSet[i].memberConditionStatus != 1)
					{
						notDiePartyMember.Add(BattleSettingManager.Instance.d_partyGroupSet[i]);
					}
				}

				//すべてのメンバーを選択し終えた場合
				if(notDiePartyMember.Count -1 < nowSelectIndex)
				{
					//パーティメンバー選択を終了する
					SelectCommandEnd();
					// Returns at once because SelectCommandEnd has hidden the UI and moved the
					// battle on.
					return;
				}



				// コマンド一覧取得
				PartySetting.S_BattleParty party = PartySettingManager.Instance.s_battleParty.Find(
					b => b.partyCharaId == BattleManager.Instance.survivorParty[nowSelectIndex].memberCharaId
				);
				// The buttons must exist before RegisterCommandEvent binds handlers to them.
				commandSet.Show_CommandList(party.memberId, party.partyCharaId);
				RegisterCommandEvent();

				// The return button is hidden for the first selectable member, matching the
				// right-click rule.
				if (nowSelectIndex == firstIndex)
				{
					commandSet.GetReturnCommand().SetActive(false);
				}
				else
				{
					commandSet.GetReturnCommand().SetActive(true);
				}

				//[来栖］専用処理。選択中のキャラを記録するだけ
				BattleManager.Instance.commnadSelectChara = party.partyCharaId;

				//デフォルトのメッセージを表示
				CaltaDex.Dialog_msg dialog = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetDialogMsg("mes_battle_guide_selectskill");
				// Shows the default guide text naming the member now choosing.
				var charaName = CharaStatusManager.Instance.d_hireCharaData[party.partyCharaId].hireCharaName;
				string dialog_message = dialog.message.Replace("%c", charaName);
				battle_notice.Show(dialog_message);
			}
		}



		//--- スキル・キャラクタ選択時のイベント
		private void CommandSet(int skillid, int actCharaType, int actionRange, int actionTarget,int skillIndex)
		{
			// A skill id of -1 means no skill, and the last command is taken back instead.
			if(skillid != -1)
			{
				if (actCharaType == (int)BattleCharaType.Player)
				{
					int skillLevel = -1;

					// Uses the member at the current index, so callers must record before
					// advancing nowSelectIndex.
					BattleSetting.D_PartyGroupSet party = BattleManager.Instance.survivorParty[nowSelectIndex];
					var sbparty = PartySettingManager.Instance.s_battleParty.Find(b => b.partyCharaId == party.memberCharaId);

		
					//キャラ毎の装備スキルのレベルを取ってくる
					var skillyou = CharaStatusManager.Instance.s_equipCombatSkill[sbparty.memberId.ToString() + sbparty.partyCharaId.ToString()];
					// Positions 0 to 4 pick the matching equipped level; any other value keeps
					// skillLevel at -1.
					if (skillIndex == 0)
					{
						skillLevel = skillyou.combatSkillLevel1;
					}
					else if (skillIndex == 1)
					{
						skillLevel = skillyou.combatSkillLevel2;
					}
					else if (skillIndex == 2)
					{
						skillLevel = skillyou.combatSkillLevel3;
					}
					else if (skillIndex == 3)
					{
						skillLevel = skillyou.combatSkillLevel4;
					}
					else if (skillIndex == 4)
					{
						skillLevel = skillyou.combatSkillLevel5;
					}

				


					//スキル名を表示に変更
					string skillName = SkillListManager.Instance.d_combatSkillDic[skillid.ToString() + skillLevel.ToString()].showName;	//表示名
					// The display name comes from the skill id followed by the level. Example:
					// skill 105 at level 2 reads the "1052" entry. The command is then recorded
					// with an empty string in the ninth argument.
					BattleSettingManager.Instance.Set_CommandSet(party.memberSetId, 
																party.memberCharaId, 
																actCharaType,
																actionRange,
																actionTarget,
																skillid, 
																skillLevel,
																skillName,
																string.Empty,
																skillIndex);
				}
				else if(actCharaType == (int)BattleCharaType.Enemy)
				{
					//EnemyAIを実行。関数を呼び出すと設定される
					BattleSetting.D_EnemyGroupSet enemy = BattleSettingManager.Instance.d_enemyGroupSet[nowSelectIndex];
					// The enemy branch reads the enemy at nowSelectIndex and its level-1 skill
					// name, and running EnemyAI records that enemy's action.
					string standardskillName = SkillListManager.Instance.d_combatSkillDic[ skillid.ToString() + "1".ToString()].showName;	//表示名

					//エネミーのコマンド読み込みを直接行う
					var enemyai = new EnemyAI();
					var aidate = enemyai.Exec(enemy.enemySetId, enemy.enemyCharaId);
				}
			}
			else
			{
				// Back_CommandSet takes back the last recorded command when no skill is given.
				BattleSettingManager.Instance.Back_CommandSet();
			}
		}


		//--- スキルの上にカーソルを合わせた時の挙動
		private void Command_OnEnter(int charaid, int skillid)
		{
			// Takes the first entry for this character and skill, and widens its range by the same
			// rules as ClickCommandButton so the preview matches what a click will do.
			BattleSetting.T_SkillSetList check = BattleSettingManager.Instance.GetSkillSetList(charaid, skillid)[0];
			string skilleff = check.effRange;
			//相手が１体だけの場合は、オールに変更する
			//敵側が残り１体
			if (BattleManager.Instance.remainEnemyCount == 1
				&& skilleff != "self")
			{
				//味方の単体対象はそのまま
				if (skilleff == "target"
				 && check.effTarget == "party")
				{

				}
				else
				{
					skilleff = "all";
				}
			}
			//プレイヤー側が残り１人
			if (BattleManager.Instance.survivorParty.Count == 1
				&& skilleff != "self")
			{
				//敵の単体対象はそのまま
				if (skilleff == "target"
				 && check.effTarget == "enemy")
				{

				}
				else
				{
					skilleff = "all";
				}
			}

			if (check != null)
			{
				// An "all" skill lights the icon on every active, living unit of the targeted
				// side.
				if (skilleff == "all")
				{
					nowState = State.SelectCommand;

					if (check.effTarget == "party")
					{
						foreach (battle_area_party_member v in BattleManager.Instance.battle_area_party_List)
						{
							if (!v.IsActive())
								continue;

							if (!v.isDead)
							{
								v.SetActive_TargetIcon(true);
							}
						}
					}
					else if (check.effTarget == "enemy")
					{
						foreach (battle_area_enemy v in BattleManager.Instance.battle_area_enemy_List)
						{
							if (!v.IsActive())
								continue;

							if (!v.isDead)
							{
								v.SetActive_TargetIcon(true);
							}
						}
					}
				}
				// A self skill lights only the caster's own icon, found by character id.
				if (skilleff == "self")
				{
					nowState = State.SelectCommand;

					//自身のみを探してtrueに
					var member = BattleManager.Instance.battle_area_party_List.Find(p => p.charaid == check.memberCharaId);
					if (member != null && member.IsActive())
						member.SetActive_TargetIcon(true);
				}
				// A single-target skill lights nothing on hover; the icons appear later when the
				// pointer enters a collide area in target mode.
				if (skilleff == "target")
				{
					nowState = State.SelectCommand;
				}
			}
		}

		/// <summary>
		/// スキルの上に載せていたマウスをどかした時のイベント
		/// </summary>
		private void Command_OnExit()
		{
			// Clears icons on both sides; CommandUISet also calls this when the shown member
			// changes, so no preview from the last member stays lit.
			foreach (battle_area_party_member v in BattleManager.Instance.battle_area_party_List)
			{
				if (!v.IsActive())
					continue;

				v.SetActive_TargetIcon(false);
			}
			foreach (battle_area_enemy v in BattleManager.Instance.battle_area_enemy_List)
			{
				if (!v.IsActive())
					continue;

				v.SetActive_TargetIcon(false);
			}
		}

		/// <summary>
		/// ターゲットを選択した時の挙動
		/// </summary>
		/// <param name="_charaid"></param>
		/// <param name="_setid"></param>
		private void SelectTarget(int _charaid, int _setid,int target)
		{
			// Setting SelectCommand first makes the hover handlers stop lighting icons before the
			// areas are turned off.
			nowState = State.SelectCommand;

			//当たり判定エリアを無効化する
			//パーティ側のやつを無効化
			foreach (var v in BattleManager.Instance.battle_area_party_List)
			{
				if (!v.IsActive())
					continue;

				if (v.GetCollideArea() != null)
				{
					v.GetCollideArea().SetActive(false);
				}
			}

			//敵側のやつを無効化
			foreach (var v in BattleManager.Instance.battle_area_enemy_List)
			{
				if (!v.IsActive())
					continue;

				if (v.GetCollideArea() != null)
				{
					v.GetCollideArea().SetActive(false);
				}
			}

			// The skill is looked up by skill id alone, taking the first table entry with that id.
			var skillset = BattleSettingManager.Instance.t_skillSet.Find(p => p.combatSkillId == selectskill);
			// The table range, not the widened one, is turned into a number: all 0, self 1, enemy
			// 2, party 3, and a single-target party skill also 3; a single-target enemy skill
			// matches no branch and keeps -10.
			int effRange = -10;


			if (skillset.effRange == "all")
			{
				effRange = 0;
			}
			else if (skillset.effRange == "self")
			{
				effRange = 1;
			}
			else if (skillset.effRange == "enemy")
			{
				effRange = 2;
			}
			else if (skillset.effRange == "party")
			{
				effRange = 3;
			}
			else if (skillset.effTarget == "party"
			      	 && skillset.effRange == "target")
			{
				effRange = 3;
			}

			//ステータスを決める
			BattleSetting.D_PartyGroupSet partyset = BattleSettingManager.Instance.d_partyGroupSet.Find(p => p.memberSetId == _setid);
			BattleSetting.D_EnemyGroupSet enemyset = BattleSettingManager.Instance.d_enemyGroupSet.Find(p => p.enemySetId == _setid);
			if (partyset != null
				&& target == 0)
			{
				CommandSet(selectskill, 0, effRange, partyset.memberSetId,skillIndex);
			}
			else if (enemyset != null
				&& target == 1)
			{
				CommandSet(selectskill, 0, effRange, enemyset.enemySetId,skillIndex);
			}

			// Moves on after recording, whether or not a matching set entry was found.
			nowSelectIndex++;
			CommandUISet(1,1);
		}



		//--- 当たり判定エリアの上にマウスが乗った時のイベント
		private void CollideAreaEnemy_OnEnter(battle_area_enemy enemy)
		{
			// Only reacts in enemy target mode, so hovering an enemy after backing out lights
			// nothing.
			if (nowState == State.SelectTarget_Enemy)
			{
				enemy.SetActive_TargetIcon(true);
			}
		}
		private void CollideAreaEnemy_OnExit(battle_area_enemy enemy)
		{
			if (nowState == State.SelectTarget_Enemy)
			{
				enemy.SetActive_TargetIcon(false);
			}
		}

		/// <summary>
		/// Only reacts in member target mode, so member areas stay quiet during enemy selection.
		/// </summary>
		private void CollideAreaMember_OnEnter(battle_area_party_member member)
		{
			if (nowState == State.SelectTarget_Member)
			{
				member.SetActive_TargetIcon(true);
			}
		}

		private void CollideAreaMember_OnExit(battle_area_party_member member)
		{
			if (nowState == State.SelectTarget_Member)
			{
				member.SetActive_TargetIcon(false);
			}
		}


		/// <summary>
		/// コマンド選択が終了した場合の挙動
		/// </summary>
		private void SelectCommandEnd()
		{
			// Resets the shared index and first member so the next Exec starts from the top of the
			// party.
			BattleManager.Instance.commnadSelectChara = -2;
			nowSelectIndex = 0;
			firstIndex = -1;
			commandSet.SetActive(false);

			//敵のコマンドを決めたい
			foreach (BattleSetting.D_EnemyGroupSet ene in BattleSettingManager.Instance.d_enemyGroupSet)
			{
				// Only enemies with condition status 0 get an AI action; after that the battle
				// moves to combat.
				if (ene.enemyConditionStatus != 0)
				{
					continue;
				}

				//EnemyAIを実行。関数を呼び出すと設定される
				var enemyai = new EnemyAI();
				var aidate = enemyai.Exec(ene.enemySetId, ene.enemyCharaId);
			}

			//戦闘フェイズ
			BattleManager.Instance.BattleStateChange(BattleStateOrder.InCombat);
		}

		/// <summary>
		/// 全メンバーのコマンド選択が済んだか判定する
		/// </summary>
		/// <returns></returns>
		private bool IsCommandSelect()
		{
			// True once nowSelectIndex is past the last d_partyGroupSet index, meaning every slot
			// has been handled.
			if (BattleSettingManager.Instance.d_partyGroupSet.Count - 1 < nowSelectIndex)
				return true;

			return false;
		}
		

	}
}
