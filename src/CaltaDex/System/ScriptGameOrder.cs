/*
 * Recognises game-command lines in the adventure script and hands each one to
 * GameOrderAnalysis.Instance, which parses it and holds the jump state that the three Jump
 * properties read back. CheckGameOrder and CheckGameMethod tell a caller whether a line is a
 * command or a value-returning call. ScriptSetGameList then runs the command, and
 * ScriptGetMethodList evaluates the call. Commands that move to another scene also set
 * SceneChangeFlag and stop skip or auto text. The class is used through the lazily created static
 * Instance.
 */
using UnityEngine;
using System;
using CaltaDex.UI;

namespace CaltaDex.System {
	public class ScriptGameOrder
	{
		static ScriptGameOrder scriptGameOrder;

		#region スーパーマクロリスト
		/// <summary>
		/// Exact command names. CheckGameOrder compares whole lines against them, so a line that
		/// carries arguments or a trailing \r does not match here, although ScriptSetGameList would
		/// still accept it by prefix.
		/// </summary>
		string[] GameOrderList = 
		{
			"\\SETPARTY",
			"\\RESETPARTY",
			"\\SETITEM",
			"\\BATTLE",
			"\\JUMPGUILD",
			"\\ADDRESOURCE",
			"\\ADDSTATUS",
			"\\SETDUNGEON",
			"\\ADDWEEK",
			"\\JUMPGUILDEVENT",
			"\\EXPENDSTATUS",
			"\\RETURNTODUNGEON",
		};

		/// <summary>
		/// Names of value-returning calls. CheckGameMethod matches them anywhere in a line, not
		/// only at its start.
		/// </summary>
		string[] GameOrderMethodList = 
		{
			"GetQuestOrder",
			"GetMonthValue",
			"GetWeekValue",
			"GetMoneyValue",
		};
		#endregion

		#region 独自メソッド
		/// <summary>
		/// マクロ判定
		/// </summary>
		public bool CheckGameOrder(string nowViewLine)
		{
			//マクロ判定
			for (int k = 0; k < GameOrderList.Length; k++)
			{
				if (nowViewLine == GameOrderList[k])
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 関数マクロ判定
		/// </summary>
		public bool CheckGameMethod(string nowViewLine)
		{
			//マクロ判定
			for (int k = 0; k < GameOrderMethodList.Length; k++)
			{
				if (nowViewLine.Contains(GameOrderMethodList[k]))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// ラベルジャンプする
		/// </summary>
		public bool JumpLabelFlag {
			get {return GameOrderAnalysis.Instance.scriptJumpFlag;}
		}

		/// <summary>
		/// ラベルジャンプするスクリプト名
		/// </summary>
		public string JumpScriptName {
			get {return GameOrderAnalysis.Instance.jumpScriptFileName;}
		}

		/// <summary>
		/// ラベルジャンプのラベル名
		/// </summary>
		public string JumpLabelName {
			get {return GameOrderAnalysis.Instance.jumpScriptLabelName;}
		}

		/// <summary>
		/// シーンが変わる系のマクロ
		/// </summary>
		void SceneChange()
		{
			//シーンチェンジ飛ぶ
			SceneChangeFlag = true;
			// Besides setting SceneChangeFlag, this marks in StatusManager that the next scene is
			// entered from the game, then stops whichever of skip or auto text mode is active.
			StatusManager.isSceneFromGame = true;

			if(StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip) {
				AdventureController.GetMessageText().SkipStop();
			}

			if(StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto) {
				AdventureController.GetMessageText().StopAutoMessage();
			}
		}

		/// <summary>
		/// マクロ振り分け処理
		/// </summary>
		public void ScriptSetGameList(string nowViewLine)
		{
			//ラベルジャンプしない
			GameOrderAnalysis.Instance.scriptJumpFlag = false;

			//現在見ている行
			string OpenLine = nowViewLine.Replace (splitLinefeedr, string.Empty);

			// The jump flag was cleared first, so JumpLabelFlag reads true afterwards only if the
			// analysis called below sets it again. The prefix tests run in order and stop at the
			// first hit; \RESETPARTY does not begin with \SETPARTY, so the two never collide.
			if (OpenLine.StartsWith ("\\SETPARTY")) {
				GameOrderAnalysis.Instance.SetPartyAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\RESETPARTY")) {
				GameOrderAnalysis.Instance.ResetPartyAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\SETITEM")) {
				GameOrderAnalysis.Instance.SetItemAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\BATTLE")) {
				GameOrderAnalysis.Instance.BattleAnalysis(OpenLine);
				// Only this branch, the two guild jumps and \RETURNTODUNGEON call SceneChange
				// after their analysis.
				SceneChange();
			} else if (OpenLine.StartsWith("\\JUMPGUILD")) {
				// \JUMPGUILDEVENT also begins with \JUMPGUILD, so the longer name is told apart
				// inside this branch. An outer test for it placed later in the chain would never
				// be reached.
				if(OpenLine.StartsWith("\\JUMPGUILDEVENT")) {
					GameOrderAnalysis.Instance.JumpGuildEventAnalysis(OpenLine);
				} else {
					GameOrderAnalysis.Instance.JumpGuildAnalysis(OpenLine);
				}
				SceneChange();
			} else if (OpenLine.StartsWith("\\ADDRESOURCE")) {
				GameOrderAnalysis.Instance.AddResourceAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\ADDSTATUS")) {
				GameOrderAnalysis.Instance.AddStatusAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\SETDUNGEON")) {
				GameOrderAnalysis.Instance.SetDungeonAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\ADDWEEK")) {
				GameOrderAnalysis.Instance.AddWeekAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\EXPENDSTATUS")) {
				GameOrderAnalysis.Instance.ExpendStatusAnalysis(OpenLine);
			} else if (OpenLine.StartsWith("\\RETURNTODUNGEON")) {
				GameOrderAnalysis.Instance.ReturnDungeonAnalysis(OpenLine);
				SceneChange();
			}
		}

		/// <summary>
		/// 関数ラッパー処理
		/// </summary>
		public int ScriptGetMethodList(string nowViewLine)
		{
			/*
			 * 文字列の振り分け
			 * 特定の文字列で処理を分ける
			 * **/
			if (nowViewLine.Contains ("GetQuestOrder")) {
				// Branches are tried in this order, so a line that names two calls is handled by
				// the first one; for example, a line with both GetQuestOrder and GetMoneyValue
				// goes to GetQuestOrderAnalysis. A line with none of them yields 0, the same as a
				// call whose result is 0.
				return GameOrderAnalysis.Instance.GetQuestOrderAnalysis(nowViewLine);
			} else if (nowViewLine.Contains ("GetMonthValue")) {
				return GameOrderAnalysis.Instance.GetMonthValueAnalysis(nowViewLine); 
			} else if (nowViewLine.Contains ("GetWeekValue")) {
				return GameOrderAnalysis.Instance.GetWeekValueAnalysis(nowViewLine);
			} else if (nowViewLine.Contains ("GetMoneyValue")) {
				return GameOrderAnalysis.Instance.GetMoneyValueAnalysis(nowViewLine);
			}
			//受け取れない値だった場合
			return 0;
		}
		#endregion

		#region プロパティ
		public bool SceneChangeFlag { get; set; }

		public static ScriptGameOrder Instance {
			get {
				// Created on first access and kept for the rest of the run, so every caller shares
				// one SceneChangeFlag.
				if (scriptGameOrder == null) {
					scriptGameOrder = new ScriptGameOrder();
				}
				return scriptGameOrder;
			}
		}
		#endregion

		#region 改行コード
		/** <summary> 文字列 "\r" 用間章頭文字格納用 </summary> **/
		static string splitLinefeedr = "\r";
		#endregion
	}
}
