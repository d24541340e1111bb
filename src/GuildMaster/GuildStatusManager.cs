/*
 * Holds the tavern's game state as a lazily created singleton, built from
 * DataBaseHolder_GuildMaster tables: resources, facility ranks and costs, the calendar, event and
 * message tables, story variables and the characters seated in the tavern. The constructor fills
 * the collections in a fixed order. SetEventList and SetMessageList run before SetGuildEventChara
 * because that method reads d_EventList and d_messageList. ClearList rebuilds only part of the
 * state and leaves d_structureList, d_messageList and s_sortItem as they are, while ResetSaveList
 * swaps in loaded dictionaries and then refreshes facility values from the database. Facility
 * upgrades take two calls: ClickFacilityButton validates the upgrade and records its costs in
 * t_resourceItem, then GuildEnhancement spends exactly those entries and raises the rank by one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;

namespace GuildMaster
{
	/// <summary>
	/// 酒場計算クラス
	/// </summary>
	public class GuildStatusManager
	{
		#region シングルトン
		/// <summary>
		/// インスタンス取得＆生成
		/// </summary>
		public static GuildStatusManager Instance
		{
			get
			{
				// The first read builds the instance, which runs every loader in the constructor
				// and reads CharaStatusManager and the database holder at that moment; every later
				// read returns that same object, since nothing in this class resets the field.
				if (instance == null)
				{
					instance = new GuildStatusManager();
				}

				return instance;
			}
		}
		/// <summary> インスタンス </summary>
		private static GuildStatusManager instance = null;
		#endregion

		#region プロパティ
		/// <summary> 酒場現在ステータス情報 </summary>
		public GuildStatus.S_GuildNowStatus s_guildNowStatus { get; set; }
		/// <summary> 酒場資源情報 </summary>
		public Dictionary<string, GuildStatus.S_GuildResourceItem> s_guildResourceItem { get; private set; }
		/// <summary> 施設情報 </summary>
		public Dictionary<string, GuildStatus.D_StructureList> d_structureList { get; private set; }
		/// <summary> 施設ステータス情報 </summary>
		public Dictionary<int, GuildStatus.S_StructureStatus> s_structureStatus { get; private set; }
		/// <summary> 酒場現在日付情報 </summary>
		public GuildStatus.S_GuildNowDate s_guildNowDate { get; private set; }
		/// <summary> 酒場キャラクター表示情報 </summary>
		public Dictionary<int, GuildStatus.S_GuildEventChara> s_guildEventChara { get; private set; }
		/// <summary> 酒場キャラ振り分け情報 </summary>
		public Dictionary<int, GuildStatus.S_GuildEventList> s_guildEventList { get; private set; }
		/// <summary> 酒場イベント情報 </summary>
		public Dictionary<int, GuildStatus.D_EventList> d_EventList { get; private set; }
		/// <summary> 酒場イベント読了 </summary>
		public List<GuildStatus.S_EventReading> s_EventReading { get; private set; }
		/// <summary> 酒場メッセージ情報 </summary>
		public List<GuildStatus.D_MessageList> d_messageList { get; private set; }
		/// <summary> 変数情報 </summary>
		public List<GuildStatus.D_VariableValue> d_variableValue { get; private set; }
		/// <summary> アイテム情報 </summary>
		public List<GuildStatus.T_ResourceItem> t_resourceItem { get; private set; }
		/// <summary> ソート情報 </summary>
		public Dictionary<int, GuildStatus.S_SortItem> s_sortItem { get; private set; }
		/// <summary> 酒場メッセージ情報 </summary>
		public List<GuildStatus.T_GuildDialogMsg> t_guildDialogMsg { get; set; }
		#endregion

		#region 初期化
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GuildStatusManager()
		{
			//酒場資源情報の初期化
			s_guildResourceItem = new Dictionary<string, GuildStatus.S_GuildResourceItem>();
			//施設情報の初期化
			d_structureList = new Dictionary<string, GuildStatus.D_StructureList>();
			//施設ステータス情報の初期化
			s_structureStatus = new Dictionary<int, GuildStatus.S_StructureStatus>();
			//酒場キャラクター表示情報の初期化
			s_guildEventChara = new Dictionary<int, GuildStatus.S_GuildEventChara>();
			//酒場キャラ振り分け情報の初期化
			s_guildEventList = new Dictionary<int, GuildStatus.S_GuildEventList>();
			//酒場イベント情報の初期化
			d_EventList = new Dictionary<int, GuildStatus.D_EventList>();
			//酒場イベント読了の初期化
			s_EventReading = new List<GuildStatus.S_EventReading>();
			//酒場メッセージ情報の初期化
			d_messageList = new List<GuildStatus.D_MessageList>();
			//変数情報の初期化
			d_variableValue = new List<GuildStatus.D_VariableValue>();
			//アイテム情報の初期化
			t_resourceItem = new List<GuildStatus.T_ResourceItem>();
			//ソート情報を初期化
			s_sortItem = new Dictionary<int, GuildStatus.S_SortItem>();
			//酒場メッセージ情報の初期化
			t_guildDialogMsg = new List<GuildStatus.T_GuildDialogMsg>();

			//酒場イベント情報を設定する
			SetEventList();

			//酒場現在ステータス情報を設定する
			SetGuildNowStatus();

			//酒場現在日付情報を設定する
			SetGuildNowDate();

			//酒場資源情報を設定する
			SetGuildResourceItem();

			//施設情報を設定する
			SetStructureList();

			//施設ステータス情報を設定する
			SetStructureStatus();

			//酒場メッセージ情報を設定する
			SetMessageList();

			//酒場キャラクター表示情報を設定する
			SetGuildEventChara();

			//ソート情報を設定する
			SetSortItem();
		}
		#endregion

		/// <summary>
		/// リストの初期化
		/// </summary>
		public void ClearList()
		{
			//酒場資源情報の初期化
			s_guildResourceItem.Clear();
			//施設ステータス情報の初期化
			s_structureStatus.Clear();
			//酒場キャラクター表示情報の初期化
			s_guildEventChara.Clear();
			//酒場キャラ振り分け情報の初期化
			s_guildEventList.Clear();
			//酒場イベント情報の初期化
			d_EventList.Clear();
			//酒場イベント読了の初期化
			s_EventReading.Clear();
			//変数情報の初期化
			d_variableValue.Clear();
			//アイテム情報の初期化
			t_resourceItem.Clear();
			//酒場メッセージ情報の初期化
			t_guildDialogMsg.Clear();

			//酒場イベント情報を設定する
			SetEventList();

			//酒場現在ステータス情報を設定する
			SetGuildNowStatus();

			//酒場現在日付情報を設定する
			SetGuildNowDate();

			//酒場資源情報を設定する
			SetGuildResourceItem();

			//施設ステータス情報を設定する
			SetStructureStatus();
		}

		/// <summary>
		/// 保存リストをロードしたものに変える
		/// </summary>
		/// <param name="guildStatusSaveList">酒場ステータスセーブ</param>
		public void ResetSaveList(GuildStatusSaveList guildStatusSaveList)
		{
			//酒場現在ステータス情報
			s_guildNowStatus = guildStatusSaveList.s_guildNowStatus;
			//酒場資源情報
			s_guildResourceItem = guildStatusSaveList.s_guildResourceItem;
			//施設ステータス情報
			s_structureStatus = guildStatusSaveList.s_structureStatus;
			//酒場現在日付情報
			s_guildNowDate = guildStatusSaveList.s_guildNowDate;
			//酒場キャラクター表示情報
			s_guildEventChara = guildStatusSaveList.s_guildEventChara;
			//酒場キャラ振り分け情報
			s_guildEventList = guildStatusSaveList.s_guildEventList;
			//酒場イベント読了
			s_EventReading = guildStatusSaveList.s_EventReading;
			//ソート情報
			s_sortItem = guildStatusSaveList.s_sortItem;
			//酒場メッセージ情報の初期化
			t_guildDialogMsg.Clear();

			//施設ステータス情報をリセットする
			ResetStructureStatus();
		}

		/// <summary>
		/// 施設ステータス情報のリスターするメソッド
		/// </summary>
		public void ResetStructureStatus()
		{
			// The loop only changes fields of stored values and never adds or removes keys, so
			// Count stays fixed for the whole walk.
			for (int i = 0; i < s_structureStatus.Count; i++)
			{
				// ToList copies the entries so the i-th one can be picked by position; the order
				// is the dictionary's enumeration order, which does not matter because every entry
				// is handled the same way.
				var tmp = s_structureStatus.ToList()[i].Value;
				//施設IDと施設ランク付け
				string key = tmp.structId.ToString() + tmp.structLevel.ToString();
				//森の妖精DBから施設ランクをキーに施設情報を取得
				GuildStructureData guildStructure = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData(key);

				// Each of the six checks copies the database value for the saved id and rank when
				// it differs. After the loop, percent, actual value, required guild level and the
				// three material costs match the current table, while structId and structLevel
				// keep their saved values. The key is the id followed by the rank, e.g. id 4 at
				// rank 2 gives "42".
				if (tmp.structPercentValue != guildStructure.eff_percent)
				{
					tmp.structPercentValue = guildStructure.eff_percent;
				}
				if (tmp.structActualValue != guildStructure.eff_actualvalue)
				{
					tmp.structActualValue = guildStructure.eff_actualvalue;
				}
				if (tmp.structGildLevel != guildStructure.gildlevel)
				{
					tmp.structGildLevel = guildStructure.gildlevel;
				}
				// Material costs are refreshed as well, so ClickFacilityButton and
				// CheckStructureResource compare against table costs rather than costs stored in
				// the save.
				if (tmp.structStoneValue != guildStructure.cost_stone)
				{
					tmp.structStoneValue = guildStructure.cost_stone;
				}
				if (tmp.structWoodValue != guildStructure.cost_wood)
				{
					tmp.structWoodValue = guildStructure.cost_wood;
				}
				if (tmp.structClothValue != guildStructure.cost_cloth)
				{
					tmp.structClothValue = guildStructure.cost_cloth;
				}
			}
		}

		/// <summary>
		/// 変数リストをリスターする
		/// </summary>
		public void ResetVariableDataList()
		{
			//変数情報を変更する
			ChangeVariableValue();
			//酒場イベント情報のリストを初期化する
			d_EventList.Clear();
			//酒場イベント情報を設定する
			SetEventList();
		}

		/// <summary>
		/// 酒場イベント情報を設定するメソッド
		/// </summary>
		public void SetEventList()
		{
			//酒場イベントテーブルの全データ取得
			List<GuildEvent> guildEvent = DataBaseHolder_GuildMaster.Instance.GetGuildEvent();
			//酒場イベント情報表示用ディクショナリー取得
			foreach (GuildEvent tmp in guildEvent)
			{
				//酒場イベントのID取得
				int eventId = tmp.id;
				//酒場イベント表示キャラID
				int eventCharaId = tmp.charactorid;
				//変数フラグ名
				string eventVariableFlag = tmp.variableflag;
				//変数フラグ値
				int eventVariableValue = tmp.variablevalue;
				//酒場イベントスクリプトファイル
				string eventScriptFile = tmp.scriptfilename;
				//酒場イベントスクリプトラベル
				string eventScriptLabel = tmp.scriptlabel;
				//酒場イベントの会話既読フラグ初期化
				int eventReadFlag = 0;

				//酒場イベントリーディングの現在のリストの数
				int count = 0;
				// A linear scan sets the flag to 1 as soon as an entry's eventListNo equals this
				// event id. When the list is empty or nothing matches, the flag keeps its initial
				// 0, so on construction, before a save is loaded, every event starts unread.
				foreach (GuildStatus.S_EventReading tmp2 in s_EventReading)
				{
					//イベントリーディングのリストのイベント番号と酒場イベントのID番号が一致したら
					if (tmp2.eventListNo == eventId)
					{
						//会話既読フラグを立てる
						eventReadFlag = 1;
						// Stopping at the first match means duplicate ids in s_EventReading give
						// the same result.
						break;
					}
					else if (count == (s_EventReading.Count - 1))
					{
						//既読フラグが立たなかったら初期化
						eventReadFlag = 0;
					}
					// count tracks the position only so the else-if branch can recognise the last
					// element.
					count++;
				}

				GuildStatus.D_EventList d_EventData = new GuildStatus.D_EventList(eventId, eventCharaId, eventVariableFlag, eventVariableValue,
					eventScriptFile, eventScriptLabel, eventReadFlag);

				// Add throws ArgumentException if the id is already present, which is why
				// ResetVariableDataList and ClearList clear d_EventList before calling this again.
				d_EventList.Add(eventId, d_EventData);
			}
		}

		/// <summary>
		/// 酒場キャラクター表示情報を設定するメソッド
		/// </summary>
		public void SetGuildEventChara()
		{
			//酒場キャラ振り分け情報の初期化
			s_guildEventList.Clear();
			//酒場キャラクター表示情報の初期化
			s_guildEventChara.Clear();
			//出力用配置キャラ情報
			List<CharaStatus.S_MemberChara> listmemberChara = new List<CharaStatus.S_MemberChara>(50);
			//キャラステータスマネージャーからメンバーキャラ情報を取得
			Dictionary<string, CharaStatus.S_MemberChara> memberChara = CharaStatusManager.Instance.s_memberCharaDic;
			//キャラ配置数カウント
			int allCount = 1;

			// Only members whose dismissFlag and isDispatch are both not 1 are candidates for a
			// seat. allCount starts at 1 for the fixed shopkeeper slot and gains one per
			// candidate, so it ends as candidates + 1.
			foreach (KeyValuePair<string, CharaStatus.S_MemberChara> tmp in memberChara)
			{
				//解雇フラグが立ってなく、派遣フラグが立っていなかったら
				if (tmp.Value.dismissFlag != 1 && tmp.Value.isDispatch != 1)
				{
					//出力用リストに追加
					listmemberChara.Add(tmp.Value);
					allCount++;
				}
			}

			//カウントが5以上ならカウントを5にして
			if (allCount >= 5)
			{
				// At most five slots exist: slot 1 for the shopkeeper and slots 2 to 5 for
				// members. With 7 candidates, allCount is 8 here and drops to 5; the list keeps
				// all 7, and after shuffling only the first 4 are used.
				allCount = 5;
			}
			//カウントが5より小さかったら
			else
			{
				// With fewer than 4 candidates the list is padded with nulls until allCount
				// reaches 5, so slots 2 to 5 always index inside the list. For example, 2
				// candidates give allCount 3; two nulls are added, the list holds 4 entries and
				// allCount becomes 5. The Guid-based shuffle below then mixes the nulls in, so
				// empty slots can land anywhere from 2 to 5.
				for (; allCount < 5; allCount++)
				{
					//リストに空のデータを入れる
					listmemberChara.Add(null);
				}
			}

			//listmemberChara順番整列する 
			listmemberChara = listmemberChara.OrderBy(x => Guid.NewGuid()).ToList();

			//キャラ配置数カウント
			int makeCount = 1;
			//リスト表示ナンバー
			int charaListNumber = 0;
			//キャラ出現ID
			int charaId = 0;
			//キャラ表示ID
			int charaReferenceId = 0;
			//キャラアイコン
			string charaIcon = string.Empty;

			//配置数カウントと配置人数が合っていなかったらループ
			while (makeCount <= allCount)
			{
				//1人目なら店主の情報を格納する
				if (makeCount == 1)
				{
					//リスト表示ナンバー
					charaListNumber = makeCount;
					//キャラ出現ID
					charaId = 0;
					//キャラ表示ID
					charaReferenceId = 1;
					//画像群を取得
					CharaStatus.D_HireCharaData d_hireCharaData = CharaStatusManager.Instance.d_hireCharaData[charaReferenceId];
					// Slot 1 always uses the hire data at key 1 with charaId 0. The indexer throws
					// if d_hireCharaData has no key 1, and the image group fetched next is
					// dereferenced for its icon.
					string imageGroup = d_hireCharaData.hireImageGroup;
					ImageGroup image = DataBaseHolder_GuildMaster.Instance.GetImageGroup(imageGroup);
					//アイコンを格納
					charaIcon = image.unit_gildevent;
				}
				else
				{
					// Slot n (2 to 5) reads shuffled position n - 2, so slot 2 takes index 0 and
					// slot 5 takes index 3.
					CharaStatus.S_MemberChara memberChara2 = listmemberChara[makeCount - 2];
					// A null is a padding entry: the slot is still registered in s_guildEventList
					// with ids -1 and an empty icon, but it gets no conversation entry.
					if (memberChara2 != null)
					{
						//リスト表示ナンバー
						charaListNumber = makeCount;
						//キャラ出現ID
						charaId = memberChara2.memberId;
						//キャラ表示ID
						charaReferenceId = memberChara2.memberCharaId;
						//画像群を取得
						CharaStatus.D_HireCharaData d_hireCharaData = CharaStatusManager.Instance.d_hireCharaData[charaReferenceId];
						string imageGroup = d_hireCharaData.hireImageGroup;
						ImageGroup image = DataBaseHolder_GuildMaster.Instance.GetImageGroup(imageGroup);
						//アイコンを格納
						charaIcon = image.unit_gildevent;
					}
					else
					{
						//リスト表示ナンバー
						charaListNumber = makeCount;
						//キャラ出現ID
						charaId = -1;
						//キャラ表示ID
						charaReferenceId = -1;
						//アイコンを格納
						charaIcon = string.Empty;
					}
				}

				//酒場キャラクター表示情報表示用ディクショナリー取得
				GuildStatus.S_GuildEventList s_guildEventList = new GuildStatus.S_GuildEventList(charaListNumber, charaId, charaReferenceId, charaIcon);
				// Keys are the slot numbers 1 to allCount, each added once per call after the
				// clear at the top, so Add never meets a duplicate here. The local of the same
				// name hides the property, which is why the this. prefix is needed.
				this.s_guildEventList.Add(charaListNumber, s_guildEventList);

				//表示キャラID＝－１なら
				if (charaReferenceId == -1)
				{
					//配置数カウントを足して飛ばす
					makeCount++;
				}
				else
				{
					//会話ナンバー
					int eventListNo = 0;
					//キャラ出現ID
					int eventCharaId = 0;
					//キャラアイコン
					string eventSmallImage = string.Empty;
					//立ち絵表示フラグ
					int eventDispFlag = 0;
					//表示するシナリオファイル
					string eventScriptFile = string.Empty;
					//表示するラベル名
					string eventScriptLabel = string.Empty;
					//会話メッセージID
					int eventMessageId = 0;

					//会話リストのIDを入れる
					eventListNo = makeCount;
					//キャラ表示IDを入れる
					eventCharaId = charaReferenceId;
					//キャラアイコンを入れる
					eventSmallImage = charaIcon;
					//会話ランダム用メッセージリスト
					List<int> eventMesarray = new System.Collections.Generic.List<int>();
					//全て値を入れる
					foreach (GuildStatus.D_MessageList messageList in d_messageList)
					{
						//酒場メッセージのキャラIDとキャラ表示IDが一致したら
						if (messageList.msgCharaId == eventCharaId)
						{
							//会話ランダム用メッセージリストに、酒場メッセージのIDを入れる
							eventMesarray.Add(messageList.msgId);
						}
					}

					//会話ランダム用メッセージカウントが0なら出現リストがないので
					if (eventMesarray.Count == 0)
					{
						// A character with no messages in d_messageList keeps its slot in
						// s_guildEventList but is left out of s_guildEventChara.
						makeCount++;
					}
					else
					{
						//会話メッセージIDを会話ランダム用メッセージからランダムで設定する
						int random = eventMesarray[UnityEngine.Random.Range(0, eventMesarray.Count)];
						// Range with int arguments excludes the upper bound, so any index from 0
						// to Count - 1 can be picked; e.g. three matching messages give index 0, 1
						// or 2.
						eventMessageId = random;

						//酒場イベント情報表示用ディクショナリー取得
						foreach (KeyValuePair<int, GuildStatus.D_EventList> tmp in d_EventList)
						{
							// The scan takes the first event, in d_EventList enumeration order,
							// that belongs to this character, has a flag variable with the
							// required value and has an id not in s_EventReading. If none
							// qualifies, the script file and label stay empty and eventDispFlag
							// stays 0.
							GuildStatus.D_EventList eventList = tmp.Value;
							//酒場イベント表示キャラIDが、キャラ表示IDじゃないなら飛ばす 
							if (eventList.eventCharaId != eventCharaId)
							{
								continue;
							}

							//酒場イベント情報の変数フラグ名
							string variableName = eventList.eventVariableFlag;
							//変数のリストから変数フラグ名で検索
							GuildStatus.D_VariableValue variableValue = d_variableValue.Find(x => x.variablename == variableName);
							// Find returns the first variable with that name. Events whose flag is
							// not in d_variableValue are skipped, so while d_variableValue is
							// still empty, as during construction before SetVariableValue runs, no
							// event is attached.
							if (variableValue == null)
							{
								continue;
							}
							//酒場イベント変数フラグの値が変数フラグの値じゃなかったら飛ばす
							if (eventList.eventVariableValue != variableValue.variablevalue)
							{
								continue;
							}

							//酒場イベントのID取得
							int id = eventList.eventId;
							//酒場イベントリーディングのリストからID番号に一致した物を検索
							GuildStatus.S_EventReading eventReading = s_EventReading.Find(x => x.eventListNo == id);
							//既読なら飛ばす
							if (eventReading != null)
							{
								// Checking s_EventReading here, rather than eventReadFlag,
								// reflects readings added after d_EventList was last built.
								continue;
							}

							//会話立ち絵表示フラグを入れる
							if (eventList.eventReadFlag == 0)
							{
								// eventReadFlag was fixed when SetEventList last ran: 1 here means
								// the event was unread at that time, 0 means it was read then.
								eventDispFlag = 1;
							}
							else
							{
								eventDispFlag = 0;
							}
							//表示するシナリオファイル
							eventScriptFile = eventList.eventScriptFile;
							//表示するラベル名
							eventScriptLabel = eventList.eventScriptLabel;
							//コロンが入っていたら取る
							eventScriptLabel = eventScriptLabel.Replace(":", string.Empty);

							// Only the first qualifying event is kept; later events for the same
							// character are reached only once the earlier ones appear in
							// s_EventReading.
							break;
						}

						//配置数をカウントアップ
						makeCount++;

						//酒場キャラクター表示情報表示用ディクショナリー取得
						if (!this.s_guildEventChara.ContainsKey(charaReferenceId))
						{
							//新たに作成する
							GuildStatus.S_GuildEventChara s_guildEventChara = new GuildStatus.S_GuildEventChara(eventListNo, eventCharaId, eventSmallImage, eventDispFlag,
								eventScriptFile, eventScriptLabel, eventMessageId);
							// Entries are keyed by the character's reference id, not by slot, so
							// two slots holding members with the same memberCharaId share one
							// entry.
							this.s_guildEventChara.Add(charaReferenceId, s_guildEventChara);
						}
						else
						{
							//表示させる情報を上書きして更新する
							this.s_guildEventChara[charaReferenceId].eventCharaIcon = eventSmallImage;
							// The later slot overwrites the earlier slot's fields, so only the
							// last such slot's conversation remains.
							this.s_guildEventChara[charaReferenceId].eventCharaId = eventCharaId;
							this.s_guildEventChara[charaReferenceId].eventDispFlag = eventDispFlag;
							this.s_guildEventChara[charaReferenceId].eventListNo = eventListNo;
							this.s_guildEventChara[charaReferenceId].eventMessageId = eventMessageId;
							this.s_guildEventChara[charaReferenceId].eventScriptFile = eventScriptFile;
							this.s_guildEventChara[charaReferenceId].eventScriptLabel = eventScriptLabel;
							this.s_guildEventChara[charaReferenceId].eventMessageId = eventMessageId;
						}
					}
				}
			}
		}

		/// <summary>
		/// 酒場現在ステータス情報を設定するメソッド
		/// </summary>
		public void SetGuildNowStatus()
		{
			//酒場Lv情報
			GuildLevel guildLevel = DataBaseHolder_GuildMaster.Instance.GetGuildLevel(1);

			//酒場ランク値
			int gildLevel = guildLevel.levelvalue;
			//施設使用回数値
			int structUseCount = 0;
			//ギルド名声値
			int gildFame = guildLevel.famevalue;
			//依頼クリア数値
			int questClearCount = 0;
			//所持雇用数
			int maxHireValue = guildLevel.maxhirevalue;
			//所持サイドクエスト数
			int maxSideQuestValue = guildLevel.maxsidequestValue;
			//所持アイテム数
			int maxItemValue = guildLevel.maxitemvalue;
			//詰み予備軍フラグ
			bool soonkatorFlag = false;

			// The starting status takes rank, fame and the three capacity limits from guild level
			// row 1, zeroes the use and clear counts and sets the flag to false. ClearList calls
			// this too, so it resets any progress stored in s_guildNowStatus.
			s_guildNowStatus = new GuildStatus.S_GuildNowStatus(
			//酒場ランク値
			gildLevel,
			//施設使用回数値
			structUseCount,
			//ギルド名声値
			gildFame,
			//依頼クリア数値
			questClearCount,
			//所持雇用数
			maxHireValue,
			//所持サイドクエスト数
			maxSideQuestValue,
			//所持アイテム数
			maxItemValue,
			//詰み予備軍フラグ
			soonkatorFlag
			);
		}

		/// <summary>
		/// 酒場資源情報を設定するメソッド
		/// </summary>
		public void SetGuildResourceItem()
		{
			//アイテム大分類テーブルの全データ取得
			List<ItemSkillCategory> itemSkillCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory();
			// Only categories with groupid 3 become resources, each keyed by its definename and
			// starting at 0. ClickFacilityButton, CheckStructureResource and IncreaseMoney index
			// "R_金", "R_石材", "R_資材" and "R_布" directly, so those names must be among them or the
			// indexers throw KeyNotFoundException. Add throws on a repeated definename, so the
			// dictionary must be empty first, as ClearList ensures.
			for (int i = 0; i < itemSkillCategory.Count; i++)
			{
				//carrot出力（大分類番号で判定）
				if (itemSkillCategory[i].groupid == 3)
				{
					//酒場資源定義名格納
					string s_guildResourceDName = itemSkillCategory[i].definename;
					//酒場資源値格納
					int s_guildResouceValue = 0;

					//酒場資源のインスタンス生成
					GuildStatus.S_GuildResourceItem s_guildResource = new GuildStatus.S_GuildResourceItem(s_guildResourceDName, s_guildResouceValue);

					//酒場資源のディクショナリー生成
					s_guildResourceItem.Add(s_guildResourceDName, s_guildResource);
				}
			}
		}

		/// <summary>
		/// 施設情報を設定するメソッド
		/// </summary>
		public void SetStructureList()
		{
			//施設ランクテーブルの全データ取得
			List<GuildStructureData> guildStructureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData();
			// Builds one display entry per rank row. The key joins the id and rank as text, e.g.
			// objid 2 and struct_level 3 give "23", the same key format the status methods pass to
			// GetGuildStructureData.
			for (int i = 0; i < guildStructureData.Count; i++)
			{
				//施設ランクテーブルの施設IDと施設ランクを取得
				int structId = guildStructureData[i].objid;
				int structLevel = guildStructureData[i].struct_level;

				//施設テーブルの値をIDで取得
				GuildStructure guildStructure = DataBaseHolder_GuildMaster.Instance.GetGuildStructure(structId);
				//アイテム大分類テーブルの値をCategoryIdで取得
				ItemSkillCategory itemSkillCategory = DataBaseHolder_GuildMaster.Instance.GetItemSkillCategory(guildStructure.groupid);

				//施設画像格納
				string structImage = itemSkillCategory.iconimage;
				//施設名格納
				string structName = guildStructure.name;
				//施設概要格納
				string structDesc  = guildStructure.description;
				//施設概要格納
				string structDesc2  = guildStructure.description2;

				//施設ランクテーブルの施設IDと施設ランクに合った施設ランクのデータ取得
				//施設IDと施設ランク付け
				string key = structId.ToString() + structLevel.ToString();
				//施設ランクテーブルから設置のキーの値をIDと施設ランクでフィルターして取得
				var guildStructureData2 = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData(key);

				//次のランクの見出しと紹介文格納
				string structLevelUp = guildStructureData2.levelup;

				//施設リストのインスタンス生成
				GuildStatus.D_StructureList d_StructureList = new GuildStatus.D_StructureList(structId, structLevel, structImage, structName, structDesc, structDesc2, structLevelUp);
				// Add throws on a repeated key. This runs only from the constructor, and ClearList
				// neither clears nor refills d_structureList.
				d_structureList.Add(key, d_StructureList);
			}
		}

		/// <summary>
		/// ソート情報を設定するメソッド
		/// </summary>
		public void SetSortItem()
		{
			// Creates two sort entries, ids 0 and 1, each with up and down values of 0.
			int[] sortNum = new int[2]{ 0, 1 };

			//for文でソートの数
			for (int count = 0; count < 2; count++)
			{
				//今のtimeをstructNumberに格納
				int sortIdNum = sortNum[count];
				//ゲストナンバーに 0 を入れる
				int sortUpNum = 0;
				//ゲストナンバーに 0 を入れる
				int sortDownNum = 0;

				GuildStatus.S_SortItem s_sortItem = new GuildStatus.S_SortItem(sortIdNum, sortUpNum, sortDownNum);
				// Add throws if an id already exists. s_sortItem is not cleared by ClearList, and
				// ResetSaveList replaces it with the saved dictionary instead.
				this.s_sortItem.Add(sortIdNum, s_sortItem);
			}
		}

		/// <summary>
		/// 施設ボタンがクリック出来るかチェックするメソッド
		/// </summary>
		/// <param name="id">施設ID</param>
		public bool ClickFacilityButton(int id)
		{
			//施設ステータス情報の施設ID取得
			GuildStatus.S_StructureStatus structStatus = s_structureStatus[id];
			//施設ステータス情報から次の施設ランク取得
			int structLevel = structStatus.structLevel;
			//酒場ランク値
			int gildLevel = s_guildNowStatus.gildLevel;
			//建設に必要なランク
			int changeGildLevel = structStatus.structGildLevel;
			// t_resourceItem is emptied first so it only ever holds costs from this check;
			// GuildEnhancement later subtracts whatever it contains.
			t_resourceItem.Clear();

			//建設に必要なランクが超えていたら
			if (changeGildLevel > gildLevel)
			{
				// Returns false before any cost is recorded when the facility needs a higher guild
				// level, e.g. structGildLevel 3 against gildLevel 2.
				return false;
			}

			//施設ステータス情報から建設に必要な材料と量を取得（3種類）
			int changeStoneValue = structStatus.structStoneValue;
			int changeWoodValue = structStatus.structWoodValue;
			int changeClothValue = structStatus.structClothValue;

			//施設ランクが５以上だったら
			if (structLevel >= 5)
			{
				// Rank 5 or above cannot be upgraded; CheckStructureResource has no such cap.
				return false;
			}

			//施設IDと施設ランク付け
			string key = structStatus.structId.ToString() + structStatus.structLevel.ToString();
			//施設ランクテーブルから設置のキーの値をIDと施設ランクでフィルターして取得
			GuildStructureData guildStructureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData(key);

			//金
			int changeMoneyValue = guildStructureData.paymoney;
			//酒場資源情報の金を取得
			GuildStatus.S_GuildResourceItem item = s_guildResourceItem["R_金"];
			//酒場資源の金
			int guildMoneyValue = item.resouceValue;

			//建設に必要な金が酒場資源の金より多かったら
			if (changeMoneyValue > guildMoneyValue)
			{
				// Money comes from the rank row for the current id and rank (paymoney), while
				// stone, wood and cloth come from the values stored in the status entry.
				return false;
			}

			//酒場資源定義名格納
			string resourceDName = item.resouceDefineName;
			//酒場資源値格納
			int resourceValue = changeMoneyValue;

			GuildStatus.T_ResourceItem resourceList = new GuildStatus.T_ResourceItem(resourceDName, resourceValue);
			// Each cost is appended only after its check passes, in the order money, stone, wood,
			// cloth. On an early false the list holds only the entries added so far, e.g. just
			// money when stone falls short, so GuildEnhancement must run only after a true result.
			t_resourceItem.Add(resourceList);

			//石材
			//酒場資源情報の石材を取得
			GuildStatus.S_GuildResourceItem item2 = s_guildResourceItem["R_石材"];
			//酒場資源の石材
			int guildStoneValue = item2.resouceValue;

			//建設に必要な石が酒場資源の石より多かったら
			if (changeStoneValue > guildStoneValue)
			{
				// A requirement equal to the stock passes; only a larger requirement fails.
				return false;
			}

			//酒場資源定義名格納
			string resourceDName2 = item2.resouceDefineName;
			//酒場資源値格納
			int resourceValue2 = changeStoneValue;

			GuildStatus.T_ResourceItem resourceList2 = new GuildStatus.T_ResourceItem(resourceDName2, resourceValue2);
			t_resourceItem.Add(resourceList2);

			//資材
			//酒場資源情報の資材を取得
			GuildStatus.S_GuildResourceItem item3 = s_guildResourceItem["R_資材"];
			//酒場資源の資材
			int guildWoodValue = item3.resouceValue;

			//建設に必要な資材が酒場資源の資材より多かったら
			if (changeWoodValue > guildWoodValue)
			{
				return false;
			}

			//酒場資源定義名格納
			string resourceDName3 = item3.resouceDefineName;
			//酒場資源値格納
			int resourceValue3 = changeWoodValue;

			GuildStatus.T_ResourceItem resourceList3 = new GuildStatus.T_ResourceItem(resourceDName3, resourceValue3);
			t_resourceItem.Add(resourceList3);

			//布
			//酒場資源情報の布を取得
			GuildStatus.S_GuildResourceItem item4 = s_guildResourceItem["R_布"];
			//酒場資源の布
			int guildClothValue = item4.resouceValue;

			//建設に必要な布が酒場資源の布より多かったら
			if (changeClothValue > guildClothValue)
			{
				return false;
			}

			//酒場資源定義名格納
			string resourceDName4 = item4.resouceDefineName;
			//酒場資源値格納
			int resourceValue4 = changeClothValue;

			GuildStatus.T_ResourceItem resourceList4 = new GuildStatus.T_ResourceItem(resourceDName4, resourceValue4);
			t_resourceItem.Add(resourceList4);

			// On true, t_resourceItem holds exactly four entries naming the resources and the
			// amounts to spend.
			return true;
		}

		/// <summary>
		/// 施設のレベルチェックをするメソッド
		/// </summary>
		/// <param name="id">施設ID</param>
		public bool CheckStructureLevel(int id)
		{
			//施設ステータス情報の施設ID取得
			GuildStatus.S_StructureStatus structStatus = s_structureStatus[id];
			//担当者のステータスの酒場Lv値取得
			int gildLevel = s_guildNowStatus.gildLevel;
			//施設ステータス情報から建設に必要なランクを取得
			int changeGildLevel = structStatus.structGildLevel;

			//建設に必要なランクが超えていたら
			if (changeGildLevel > gildLevel)
			{
				// Only the guild level requirement is checked here: no resources, no rank cap, and
				// t_resourceItem is left untouched.
				return false;
			}

			return true;
		}

		/// <summary>
		/// 施設の追加リソースチェックをするメソッド
		/// </summary>
		/// <param name="id">施設ID</param>
		public bool CheckStructureResource(int id)
		{
			//施設ステータス情報の施設ID取得
			GuildStatus.S_StructureStatus structStatus = s_structureStatus[id];
			//施設ステータス情報から建設に必要な材料と量を取得（3種類）
			int changeStoneValue = structStatus.structStoneValue;
			int changeWoodValue = structStatus.structWoodValue;
			int changeClothValue = structStatus.structClothValue;

			//施設IDと施設ランク付け
			string key = structStatus.structId.ToString() + structStatus.structLevel.ToString();
			//施設ランクテーブルから設置のキーの値をIDと施設ランクでフィルターして取得
			GuildStructureData guildStructureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData(key);

			//金
			int changeMoneyValue = guildStructureData.paymoney;
			//酒場資源情報の金を取得
			GuildStatus.S_GuildResourceItem item = s_guildResourceItem["R_金"];
			//酒場資源の金
			int guildMoneyValue = item.resouceValue;

			//石材
			//酒場資源情報の石材を取得
			GuildStatus.S_GuildResourceItem item2 = s_guildResourceItem["R_石材"];
			//酒場資源の石材
			int guildStoneValue = item2.resouceValue;

			//資材
			//酒場資源情報の資材を取得
			GuildStatus.S_GuildResourceItem item3 = s_guildResourceItem["R_資材"];
			//酒場資源の資材
			int guildWoodValue = item3.resouceValue;

			//布
			//酒場資源情報の布を取得
			GuildStatus.S_GuildResourceItem item4 = s_guildResourceItem["R_布"];
			//酒場資源の布
			int guildClothValue = item4.resouceValue;

			//建設に必要な金が酒場資源の金より多かったら
			if (changeMoneyValue > guildMoneyValue)
			{
				// All four resource entries were read above before this first comparison, so a
				// missing key throws even when an earlier requirement would already fail. Equal
				// amounts pass, nothing is recorded in t_resourceItem, and rank 5 is not rejected.
				return false;
			}

			//建設に必要な石が酒場資源の石より多かったら
			if (changeStoneValue > guildStoneValue)
			{
				return false;
			}

			//建設に必要な資材が酒場資源の資材より多かったら
			if (changeWoodValue > guildWoodValue)
			{
				return false;
			}

			//建設に必要な布が酒場資源の布より多かったら
			if (changeClothValue > guildClothValue)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 増築画面から値を受け取って建物の名前に変える
		/// </summary>
		/// <param name="id">施設ID</param>
		public string GuildEnhancementButtonClick(int id)
		{
			// Ids 1 to 6 map to fixed facility names; any other id returns the empty string.
			string structureName = string.Empty;

			//施設IDが1なら酒場
			if (id == 1)
			{
				structureName = "酒場";
			}
			//施設IDが2なら訓練場
			if (id == 2)
			{
				structureName = "訓練場";
			}
			//施設IDが3なら寝室
			if (id == 3)
			{
				structureName = "寝室";
			}
			//施設IDが4なら研究室
			if (id == 4)
			{
				structureName = "研究室";
			}
			//施設IDが5なら鍜治場
			if (id == 5)
			{
				structureName = "鍜治場";
			}
			//施設IDが6ならバックパック
			if (id == 6)
			{
				structureName = "バックパック";
			}

			return structureName;
		}

		/// <summary>
		/// 施設の増築をするメソッド
		/// </summary>
		/// <param name="id">施設ID</param>
		public void GuildEnhancement(int id)
		{
			//資源を引く
			for (int i = 0; i < t_resourceItem.Count; i++)
			{
				//変更に使った資源情報の定義名を取得
				string changeResourceName = t_resourceItem[i].payResourceName;
				//変更に使った資源情報の値を取得
				int changeResourceValue = t_resourceItem[i].payResourceValue;

				//酒場資源情報を定義名で検索して取得
				GuildStatus.S_GuildResourceItem item = s_guildResourceItem[changeResourceName];
				//酒場資源値から変更に使った値を引く
				int resouceValue = item.resouceValue - changeResourceValue;

				// Subtracts each recorded amount directly, relying on ClickFacilityButton having
				// just verified the stock. t_resourceItem is not cleared afterwards; the next
				// ClickFacilityButton call empties it.
				s_guildResourceItem[changeResourceName].resouceValue = resouceValue;
			}

			//施設ステータス情報の施設ID取得
			GuildStatus.S_StructureStatus structStatus = s_structureStatus[id];
			//次の施設ランクを＋して施設ランク取得
			int structLevel = structStatus.structLevel + 1;
			//施設IDと施設ランク付け
			string key = id.ToString() + structLevel.ToString();
			//施設ランクテーブルから設置のキーの値をIDと施設ランクでフィルターして取得
			GuildStructureData guildStructureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData(key);

			//施設IDを格納
			int structId = id;
			//次の施設ランクを格納
			int nextStructLevel = structLevel;
			//％増減値を格納
			int changePercentValue = guildStructureData.eff_percent;
			//実増減値を格納
			int changeActualValue = guildStructureData.eff_actualvalue;
			//最低酒場Lvを格納
			int structGildLevel = guildStructureData.gildlevel;
			//石材消費量を格納
			int structStoneValue = guildStructureData.cost_stone;
			//資材消費量を格納
			int structWoodValue = guildStructureData.cost_wood;
			//布消費量を格納
			int structClothValue = guildStructureData.cost_cloth;

			//施設リストに格納
			GuildStatus.S_StructureStatus structurelist = new GuildStatus.S_StructureStatus(structId, nextStructLevel,
			                                                                                changePercentValue, changeActualValue, structGildLevel, structStoneValue, structWoodValue, structClothValue);
			// The entry is replaced with one built from the rank row for the next rank. For
			// example, id 3 at rank 2 reads key "33" and stores rank 3 with that row's effects,
			// required guild level and material costs, which then become the costs of the
			// following upgrade.
			s_structureStatus[id] = structurelist;
		}

		/// <summary>
		/// 施設ステータス情報を設定するメソッド
		/// </summary>
		public void SetStructureStatus()
		{
			//施設IDを初期化
			int structId = 1;

			//施設ランクテーブルの値を取得
			List<GuildStructureData> guildStructureData = DataBaseHolder_GuildMaster.Instance.GetGuildStructureData();
			//forEachで交互に取り出してくる
			foreach (GuildStructureData tmp in guildStructureData)
			{
				//施設ランクテーブルの施設IDと施設ランクを取得
				int structIdTmp = tmp.objid;
				// structId is the facility currently being looked for; a row is taken only when
				// its objid equals it and its rank is 1.
				int structLevel = tmp.struct_level;

				//施設IDと施設ランク初期の値が一致したら
				if (structIdTmp == structId && structLevel == 1)
				{
					//施設ランクテーブルの施設IDと施設ランクを取得
					int setStructId = tmp.objid;
					int setStructLevel = tmp.struct_level;
					//施設テーブルの値をIDで取得
					GuildStructure guildStructure = DataBaseHolder_GuildMaster.Instance.GetGuildStructure(setStructId);

					//％増減値を格納
					int changePercentValue = tmp.eff_percent;
					//実増減値を格納
					int changeActualValue = tmp.eff_actualvalue;
					//最低酒場Lvを格納
					int structGildLevel = tmp.gildlevel;
					//石材消費量を格納
					int structStoneValue = tmp.cost_stone;
					//資材消費量を格納
					int structWoodValue = tmp.cost_wood;
					//布消費量を格納
					int structClothValue = tmp.cost_cloth;

					//施設リストに格納
					GuildStatus.S_StructureStatus structurelist = new GuildStatus.S_StructureStatus(setStructId, setStructLevel,
					                                                                                changePercentValue, changeActualValue, structGildLevel, structStoneValue, structWoodValue, structClothValue);
					// Add throws on an existing id, so s_structureStatus must be empty, as the
					// constructor and ClearList leave it.
					s_structureStatus.Add(setStructId, structurelist);
				}
				//もし施設ランクが５だったら施設IDを＋する
				else if (structLevel == 5)
				{
					// A rank-5 row moves the search to the next id, so the table must list
					// facilities in id order starting at 1, each ending with its rank-5 row. For
					// example, rows (1,1)…(1,5),(2,1) add facility 1 at (1,1), switch to 2 at
					// (1,5) and add facility 2 at (2,1). A rank-1 row that comes before the
					// previous facility's rank-5 row is not added.
					structId++;
				}
			}
		}

		/// <summary>
		/// 施設を通過したら進めるカウント処理
		/// </summary>
		public void AdvanceGuildNowDate()
		{
			//酒場日付情報の月情報、週情報を格納
			int month = s_guildNowDate.gildNowMonth;
			// Weeks run 1 to 4, and any week above 3 rolls over to week 1 of the next month. For
			// example, month 2 week 4 becomes month 3 week 1, while month 2 week 2 becomes week 3.
			int week = s_guildNowDate.gildNowWeek;

			//週情報が３より大きいなら
			if (week > 3)
			{
				//週数を初期化
				week = 1;
				//月数を＋する
				int nextMonth = month + 1;

				//月テーブルを月数から取得
				Month month2 = DataBaseHolder_GuildMaster.Instance.GetMonth(nextMonth);

				//値代入
				s_guildNowDate.gildNowWeek = week;
				s_guildNowDate.gildNowMonth = nextMonth;
				// Name and image come from the Month row for the new month number. The counter
				// only increases here, and the fetched row is dereferenced, so the Month table
				// needs a row for every number reached.
				s_guildNowDate.gildNowMonthName = month2.showname_jp;
				s_guildNowDate.gildNowViewimage = month2.image_tip;
			}
			else
			{
				//週数を＋する
				s_guildNowDate.gildNowWeek = week + 1;
			}

			//酒場日付情報の月情報、週情報を格納
			int monthAf = s_guildNowDate.gildNowMonth;
			// The event label is chosen from the date after advancing, and then side quests
			// advance. gildGoLabel is what ChangeSceneAdventure reads when called without
			// arguments.
			int weekAf = s_guildNowDate.gildNowWeek;

			//週終わりイベントを設定する
			GetEndWeekEventLabel(monthAf, weekAf);

			//サイドクエストの処理
			QuestManager.Instance.Advance_SideQuestReport();
		}

		/// <summary>
		/// お金を増やすメソッド
		/// </summary>
		public void IncreaseMoney()
		{
			//酒場Lv設定
			GuildLevel guildLevel = DataBaseHolder_GuildMaster.Instance.GetGuildLevel(s_guildNowStatus.gildLevel);

			//酒場Lvの資金の値を格納
			int paymoney = guildLevel.paymoney;
			// Income is the guild level row's paymoney scaled by facility 1's percent, with
			// integer division truncating: 1200 × 110 / 100 = 1320 and 999 × 33 / 100 = 329. The
			// cap limits this call's gain to 999999, not the stored total.
			paymoney = (paymoney * s_structureStatus[1].structPercentValue) / 100;
			if (paymoney >= 999999)
			{
				paymoney = 999999;
			}

			//酒場資源に出力する
			s_guildResourceItem["R_金"].resouceValue += paymoney;
		}

		/// <summary>
		/// 死亡した者を回復するメソッド
		/// </summary>
		public void DeathCharaRecover()
		{
			//キャラステータスマネージャーからメンバーキャラ情報を取得
			List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberChara = CharaStatusManager.Instance.s_memberCharaDic.ToList();
			//ダメージステータスを取得
			Dictionary<string, CharaStatus.S_DamageStatus> s_damageStatus = CharaStatusManager.Instance.s_damageStatus;

			// Iterates a ToList snapshot of the members. Only members that are neither dispatched
			// nor dismissed and have a damage entry under memberId followed by memberCharaId (e.g.
			// 12 and 3 give "123") are touched.
			foreach (KeyValuePair<string, CharaStatus.S_MemberChara> tmp in memberChara)
			{
				CharaStatus.S_MemberChara tmp2 = tmp.Value;
				string key = tmp2.memberId.ToString() + tmp2.memberCharaId.ToString();
				if (tmp2.isDispatch == 1
				    || tmp2.dismissFlag == 1)
				{
					continue;
				}

				if (!s_damageStatus.ContainsKey(key))
				{
					continue;
				}
				
				// When recorded damage equals nowHpValue, it is lowered by exactly 1 per call.
				if (tmp2.nowHpValue == s_damageStatus[key].damageHpValue)
				{
					s_damageStatus[key].damageHpValue--;
				}
				else if (DungeonManager.Instance.s_battleDamage.ContainsKey(key))
				{
					// Otherwise, when the dungeon's battle damage for the same key equals
					// nowHpValue, both damage records drop by 1.
					if (tmp2.nowHpValue == DungeonManager.Instance.s_battleDamage[key].damageHpValue)
					{
						// Clear empties s_statusControl as a whole, for all characters, whenever
						// any member meets this case.
						DungeonManager.Instance.s_statusControl.Clear();
						s_damageStatus[key].damageHpValue--;
						DungeonManager.Instance.s_battleDamage[key].damageHpValue--;
					}
				}
			}
		}

		/// <summary>
		/// デバフダメージキャラを回復するメソッド
		/// </summary>
		public void RecoverMemberDamage()
		{
			//キャラステータスマネージャーからメンバーキャラ情報を取得
			List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberChara = CharaStatusManager.Instance.s_memberCharaDic.ToList();
			//ダメージステータスを取得
			Dictionary<string, CharaStatus.S_DamageStatus> s_damageStatus = CharaStatusManager.Instance.s_damageStatus;

			foreach (KeyValuePair<string, CharaStatus.S_MemberChara> tmp in memberChara)
			{
				CharaStatus.S_MemberChara tmp2 = tmp.Value;
				string key = tmp2.memberId.ToString() + tmp2.memberCharaId.ToString();

				// Dispatched or dismissed members are skipped before any lookup, so they need no
				// damage entry.
				if (tmp2.isDispatch == 1 
					|| tmp2.dismissFlag == 1)
				{
					continue;
				}
				// The recovery rate is facility 3's structPercentValue. s_structureStatus must
				// have key 3, and every remaining member must have an entry in s_damageStatus,
				// because the indexers below throw KeyNotFoundException otherwise.
				int structPercent = s_structureStatus[3].structPercentValue;

				// Damage equal to nowHpValue is lowered only by 1, as in DeathCharaRecover.
				if (tmp2.nowHpValue == s_damageStatus[key].damageHpValue)
				{
					s_damageStatus[key].damageHpValue--;
				}
				else
				{
					// Otherwise HP damage drops by percent of itself, by at least 1 and never
					// below 0. At 20%, damage 37 loses 7 and becomes 30; damage 3 computes 0, is
					// raised to 1 and becomes 2; damage 0 would become -1 and is held at 0.
					int damageHp = (s_damageStatus[key].damageHpValue * structPercent) / 100;
					if (damageHp <= 0)
					{
						damageHp = 1;
					}

					int damageHp2 = s_damageStatus[key].damageHpValue - damageHp;
					if (damageHp2 < 0)
					{
						damageHp2 = 0;
					}

					s_damageStatus[key].damageHpValue = damageHp2;
				}

				// SP damage is reduced the same way on every call, whichever HP branch ran.
				int damageSp = (s_damageStatus[key].damageSpValue * structPercent) / 100;
				if (damageSp <= 0)
				{
					damageSp = 1;
				}

				int damageSp2 = s_damageStatus[key].damageSpValue - damageSp;
				if (damageSp2 < 0)
				{
					damageSp2 = 0;
				}

				s_damageStatus[key].damageSpValue = damageSp2;
			}
		}

		/// <summary>
		/// 週終わりのイベントを取得する。
		/// </summary>
		private void GetEndWeekEventLabel(int month, int week)
		{
			//月テーブルを月数から取得
			Month Month = DataBaseHolder_GuildMaster.Instance.GetMonth(month);
			string attEventLavel = string.Empty;
			// Weeks 1 to 4 pick the matching weekevent column of the month row, and any other week
			// leaves the label empty; AdvanceGuildNowDate only passes 1 to 4.
			switch (week)
			{
			case 1:
				attEventLavel = Month.weekevent1;
				break;
			case 2:
				attEventLavel = Month.weekevent2;
				break;
			case 3:
				attEventLavel = Month.weekevent3;
				break;
			case 4:
				attEventLavel = Month.weekevent4;
				break;
			}

			//酒場日付情報の酒場行き先情報に入力する
			s_guildNowDate.gildGoLabel = attEventLavel;
		}

		/// <summary>
		/// シーンを冒険に遷移する
		/// </summary>
		public void ChangeSceneAdventure(string scriptName = "", string scriptLabel = "", bool flag = false)
		{
			//シナリオファイル名
			string scenarioName = string.Empty;
			//遷移先ラベル
			string jumpLabel = string.Empty;

			//模擬バトルの時、日のイベントを読み込めるよう期間とデータを入れる
			if (scriptName != string.Empty || scriptLabel != string.Empty)
			{
				//シナリオファイル名
				scenarioName = scriptName;
				//遷移先ラベル
				jumpLabel = scriptLabel;
			}
			else
			{
				//グローバル変数取得
				GlobalManager globalManager = GlobalManager.Instance;

				//遷移先シナリオファイル
				string fileLabel = globalManager.GetAllGlobalLabel()[s_guildNowDate.gildGoLabel];
				//遷移先シナリオファイル
				const string str = "/";
				// Keeps the part after the last slash, so a value like a/b/c yields c; a value
				// without a slash is kept whole.
				var scriptStr = fileLabel.Split(str[0]);
				fileLabel = scriptStr[scriptStr.Length - 1];

				scenarioName = fileLabel;

				// Without arguments, the jump label is the stored gildGoLabel itself and only the
				// file name comes from the label map. When either argument is non-empty, both come
				// from the arguments, even if one of them is empty.
				jumpLabel = s_guildNowDate.gildGoLabel;
			}

			//酒場描画はオフ
			StatusManager.isGameDisplay = false;
			//酒場から来たフラグオン
			StatusManager.isSceneFromGame = true;

			//コロンが入っていたら取る
			if (jumpLabel.Contains(":"))
			{
				// Colons are stripped from the label, matching what SetGuildEventChara does to its
				// script labels.
				jumpLabel = jumpLabel.Replace(":", string.Empty);
			}

			//".snr"がなかったら追加する
			if (!scenarioName.Contains(".snr"))
			{
				// The extension is added only when the name lacks it, e.g. "c" becomes "c.snr".
				scenarioName += ".snr";
			}

			//一瞬で切り替え
			if (flag)
			{
				//シナリオファイル設定
				var gameManager = GameManager.Instance;
				// With flag set, the scenario is loaded first and the scene swapped at once.
				// Without it, the faded scene change is requested first and the scenario is loaded
				// afterwards.
				gameManager.AdvSystemCore.LoadScenarioFile(scenarioName, jumpLabel, string.Empty, -1, false);

				//酒場から冒険に遷移する
				SceneManager.Instance.LoadResourceScene(new AdventureSceneController());
			}
			//フェードする
			else
			{
				//酒場から冒険に遷移する
				SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

				//シナリオファイル設定
				var gameManager = GameManager.Instance;
				gameManager.AdvSystemCore.LoadScenarioFile(scenarioName, jumpLabel, string.Empty, -1, false);
			}
		}

		/// <summary>
		/// 酒場現在日付情報を設定するメソッド
		/// </summary>
		public void SetGuildNowDate()
		{
			//月テーブルの設定（初期値の月情報取得）
			Month month = DataBaseHolder_GuildMaster.Instance.GetMonth(1);

			//酒場月数を初期化して格納
			int gildNowMonth = 1;
			//酒場週数を初期化して格納
			int gildNowWeek = 1;
			//初期月の名称を格納
			string gildNowMonthName = month.showname_jp;
			//初期月の画像を格納
			string gildNowViewimage = month.image_tip;

			//酒場日付情報
			s_guildNowDate = new GuildStatus.S_GuildNowDate(
				//酒場月数
				gildNowMonth,
				//酒場週数
				gildNowWeek,
				//酒場月の名称
				gildNowMonthName,
				//酒場月の画像パス
				gildNowViewimage,
				//酒場行き先情報
				string.Empty
			);
		}

		/// <summary>
		/// 酒場メッセージ情報のリストを設定するメソッド
		/// </summary>
		public void SetMessageList()
		{
			List<GuildMessage> guildMessage = DataBaseHolder_GuildMaster.Instance.GetGuildMessage();
			List<Charactor> charactor = DataBaseHolder_GuildMaster.Instance.GetCharactor();

			// Joins message rows to character rows by id. A message is added once per character
			// row with that id whose image group exists, and skipped otherwise.
			foreach (GuildMessage tmp in guildMessage)
			{
				foreach (Charactor tmp2 in charactor)
				{
					//もし酒場メッセージテーブルのキャラIDとテーブルキャラIDが一致したら
					if (tmp2.id == tmp.charactorid)
					{
						//キャラ画像情報取得
						ImageGroup imageGroup = DataBaseHolder_GuildMaster.Instance.GetImageGroup(tmp2.imagegroup);

						//キャラ画像格納
						if (imageGroup != null)
						{
							// icon_guld of the character's image group becomes the message's icon
							// path.
							string iconPath = imageGroup.icon_guld;

							//酒場メッセージリストのID格納
							int Id = tmp.id;

							//酒場メッセージリストのキャラID格納
							int charaId = tmp.charactorid;

							//酒場メッセージリストのキャラ名格納
							string charaName = tmp.charactorname;

							//酒場メッセージリストのキャラ音格納
							string charaVoice = tmp.voicefile;

							//酒場メッセージリストのキャラ文章格納
							string charaMess = tmp.messagetext;
							
							//インスタンス生成
							GuildStatus.D_MessageList messageList = new GuildStatus.D_MessageList(Id, charaId, charaName, iconPath, charaVoice, charaMess);
							// Appends without clearing. This runs only from the constructor and
							// ClearList does not touch d_messageList, so the list is built once.
							d_messageList.Add(messageList);
						}
					}
				}
			}
		}

		/// <summary>
		/// 変数値を設定するメソッド
		/// </summary>
		public void SetVariableValue()
		{
			//アイテムテーブル初期化
			List<Item> item = DataBaseHolder_GuildMaster.Instance.GetItemList();
			//アイテムテーブルの値を代入
			foreach (Item tmp in item)
			{
				// Every item is passed to ItemListManager, including those with an empty
				// variable_name that the check below then skips.
				ItemListManager.Instance.SetItemVariable(tmp);
				//アイテムテーブルの変数名が""だったら飛ばす
				if (tmp.variable_name == string.Empty)
				{
					continue;
				}

				//変数リストの名称
				string variableName = tmp.variable_name;
				//変数リストのリストID
				int id = 1;
				//変数リストの値
				int value = 0;
				// Variables start at 0, and their id marks the source table: 1 items, 2 guild
				// events, 3 hires, 4 quests, 5 side quests. Entries are appended, so
				// d_variableValue must be cleared, as ClearList does, before this runs again, or
				// names would repeat.
				GuildStatus.D_VariableValue variablelist = new GuildStatus.D_VariableValue(id, variableName, value);
				d_variableValue.Add(variablelist);
			}

			//ギルドイベントテーブル初期化
			List<GuildEvent> guildEvent = DataBaseHolder_GuildMaster.Instance.GetGuildEvent();
			//ギルドイベントテーブルの値を代入
			foreach (GuildEvent tmp in guildEvent)
			{
				//ギルドイベントテーブルの変数名が空欄だったら飛ばす
				if (tmp.variableflag == string.Empty)
				{
					continue;
				}

				//変数リストの名称
				string variableName = tmp.variableflag;
				//変数リストのリストID
				int id = 2;
				//変数リストの値
				int value = 0;
				GuildStatus.D_VariableValue variablelist = new GuildStatus.D_VariableValue(id, variableName, value);
				d_variableValue.Add(variablelist);
			}

			//雇用テーブル初期化
			List<Hire> hire = DataBaseHolder_GuildMaster.Instance.GetHire();
			//雇用テーブルの値を代入
			foreach (Hire tmp in hire)
			{
				//雇用テーブルの変数名が空欄だったら飛ばす
				if (tmp.variableflag == string.Empty)
				{
					continue;
				}

				//変数リストの名称
				string variableName = tmp.variableflag;
				//変数リストのリストID
				int id = 3;
				//変数リストの値
				int value = 0;
				GuildStatus.D_VariableValue variablelist = new GuildStatus.D_VariableValue(id, variableName, value);
				d_variableValue.Add(variablelist);
			}

			//依頼テーブル初期化
			List<Quest> quest = DataBaseHolder_GuildMaster.Instance.GetQuest();
			//依頼テーブルの値を代入
			foreach (Quest tmp in quest)
			{
				//依頼テーブルの変数名が空欄だったら飛ばす
				if (tmp.requireflag == string.Empty)
				{
					continue;
				}

				//変数リストの名称
				string variableName = tmp.requireflag;
				//変数リストのリストID
				int id = 4;
				//変数リストの値
				int value = 0;

				//依頼情報リストの作成
				QuestManager.Instance.SetQuestList(tmp);

				// Quests are registered with QuestManager only when they carry a requireflag; rows
				// with an empty one are skipped before registration.
				GuildStatus.D_VariableValue variablelist = new GuildStatus.D_VariableValue(id, variableName, value);
				d_variableValue.Add(variablelist);
			}

			//サイドクエストテーブル初期化
			List<SideQuest> sideQuest = DataBaseHolder_GuildMaster.Instance.GetSideQuestList();
			//サイドクエストテーブルの値を代入
			foreach (SideQuest tmp in sideQuest)
			{
				//サイドクエストテーブルの変数名が空欄だったら飛ばす
				if (tmp.requireflag == string.Empty)
				{
					continue;
				}

				//変数リストの名称
				string variableName = tmp.requireflag;
				//変数リストのリストID
				int id = 5;
				//変数リストの値
				int value = 0;

				//サイドクエストリストの作成
				QuestManager.Instance.SetSideQuestList(tmp);

				// Side quests follow the same rule: only rows with a requireflag are registered
				// and get a variable.
				GuildStatus.D_VariableValue variablelist = new GuildStatus.D_VariableValue(id, variableName, value);
				d_variableValue.Add(variablelist);
			}
		}

		/// <summary>
		/// 変数値を変更するメソッド
		/// </summary>
		public void ChangeVariableValue()
		{
			// Values come from GlobalManager's in-game map; variables whose names are absent from
			// it keep their current value.
			Dictionary<string, string> allIngames = GlobalManager.Instance.GetAllIngames();

			//追加ゲームデータから作った変数を取得
			int count = 0;

			foreach (GuildStatus.D_VariableValue tmp in d_variableValue)
			{
				//追加ゲームデータ文字列を格納
				string globalName = tmp.variablename;

				//もし追加ゲームデータに一致したら
				if (allIngames.ContainsKey(globalName))
				{
					//追加ゲームデータの値を格納
					d_variableValue[count].variablevalue = int.Parse(allIngames[globalName]);
				}

				// count moves in step with the foreach, so d_variableValue[count] is tmp itself.
				// Every entry sharing a name receives the same parsed value, and int.Parse throws
				// FormatException when the stored text is not an integer.
				count++;
			}
		}
	}
}
