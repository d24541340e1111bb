/*
 * Drives the party marker on the dungeon map: it places the marker on entry, turns arrow keys,
 * on-screen buttons and map clicks into one-field moves found by RouteSearch, and steps it toward
 * the target each frame. When a step ends, MoveEndDispDialog looks up the reached tile in the
 * floor's trap, gathering, mining, fishing, chest, monster, stair and script-event lists held by
 * DungeonManager. Depending on the match, it plays sounds, shows notices, applies damage, loads
 * the battle or event scene, or rebuilds the map through ChangeTileMap. The isStop flag is the
 * shared gate: opening a notice or dialog sets it, and its close callback or a return flag from a
 * sub-scene, read in Update, clears it. Hidden-area entries with a passFlag record which tiles
 * have already fired. Init must run before the first Update, since Update relies on the map
 * creator, animator and camera that Init looks up.
 */
namespace GuildMaster
{
	public class DungeonMapCharaController : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Fixed depth written back after every position change, because field positions carry
		/// their own z and the Vector2 step in Move drops it.
		/// </summary>
		private readonly int z = -5;
		/// <summary>
		/// World units per second; Move multiplies it by Time.deltaTime, so at 60 frames a second
		/// each frame advances about 0.033 units.
		/// </summary>
		private readonly int MoveSpeed = 2;
		/// <summary>
		/// Walk state hashes computed once; SetMoveAnimation plays walk_R for up/right or
		/// north/east and walk_L for down/left or south/west.
		/// </summary>
		private int hashMove = UnityEngine.Animator.StringToHash("walk_R");
		private int hashMoveL = UnityEngine.Animator.StringToHash("walk_L");

		/// <summary>
		/// True from the moment a target field is chosen until Move reports arrival; while set, key
		/// input is skipped and clicks or buttons only set isNext.
		/// </summary>
		public bool isMoving = false;

		/// <summary>
		/// Field the character is on or heading to; Move sets it to targetPos on every step, and
		/// ChangeTileMap sets it to the new floor's start or end field.
		/// </summary>
		public FieldData currentFieldData
		{
			get;
			private set;
		}
		
		public UnityEngine.Vector3 oldPos
		{
			get;
			private set;
		}

		/// <summary>
		/// Set true when an arrival hands control to a battle or script scene; an uncleared up
		/// stair and BackGuild clear it again.
		/// </summary>
		public bool isEvent = false;
		
		/// <summary>
		/// Set when input arrives during a move and cleared on arrival; it is not otherwise read
		/// here.
		/// </summary>
		private bool isNext = false;

		private UnityEngine.RaycastHit2D hitObject;
		/// <summary>
		/// Field chosen for the current move; Update nulls it after arrival, and both Move and
		/// MoveEndDispDialog read its index, so they run only while it is set.
		/// </summary>
		private FieldData targetPos = null;
		/// <summary>
		/// While true, Update returns before input and movement; paths that load the battle or
		/// event scene leave it set.
		/// </summary>
		public bool isStop = false;
		/// <summary>
		/// Only ChangeTileMap sets this, and nothing in this class resets it.
		/// </summary>
		public bool chnageFloorFlag = false;
		
		/// <summary>
		/// Public wrapper over the auto-property; unlike it, the setter here is open to other
		/// classes.
		/// </summary>
		public FieldData CurrentFieldData
		{
			get { return currentFieldData; }
			set { currentFieldData = value; }
		}

		/// <summary>
		/// Last position produced by Move as a 2D vector; Update zeroes it while idle.
		/// </summary>
		public UnityEngine.Vector2 move;
		
		private Resource.TiledMap.TiledMapCreator mapCreater;
		private UnityEngine.Animator charaAnimetion;
		private UnityEngine.Camera charaCamera;

		/// <summary>
		/// Direction set by UIButton_Move; while it is not None, Update replays the matching walk
		/// animation each frame, and SetWaitAnimation resets it to None.
		/// </summary>
		private UnityEngine.KeyCode key;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init()
		{
			this.isStop = false;
			
			// Requires a scene object named MapCreater carrying a TiledMapCreator; the start and
			// end fields used below and in ChangeTileMap come from it.
			this.mapCreater = UnityEngine.GameObject.Find("MapCreater").GetComponent<Resource.TiledMap.TiledMapCreator>();
			
			// 迷宮セーブデータがあれば
			if (DungeonManager.Instance.d_unitPosition.dungeonPositionValue != -1)
			{
				// The saved dungeon position d_unitPosition wins, but when battleResultFlag is 0
				// the s_unitPosition field replaces it; without a saved position s_unitPosition is
				// used, and with neither, the map's start field. The value -1 means no saved
				// position.
				this.transform.position = RouteSearch.Instance.fieldDataList[DungeonManager.Instance.d_unitPosition.dungeonPositionValue].pos;
				// Each placement is followed by a write that keeps x and y and forces z to -5.
				this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
				
				// バトルログ対策
				if (LoadSceneParam.Instance.battleResultFlag == 0)
				{
					this.transform.position = RouteSearch.Instance.fieldDataList[DungeonManager.Instance.s_unitPosition.dungeonPositionValue].pos;
					this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
				}
			}
			// 迷宮に入るたびに位置を変える
			else if (DungeonManager.Instance.s_unitPosition.dungeonPositionValue != -1)
			{
				this.transform.position = RouteSearch.Instance.fieldDataList[DungeonManager.Instance.s_unitPosition.dungeonPositionValue].pos;
				this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
			}
			else
			{
				this.transform.position = this.mapCreater.initPos.pos;
				this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
			}

			charaAnimetion = GetComponent<UnityEngine.Animator>();
			// The camera is a child named Main Camera; the facing code flips it around the
			// character.
			charaCamera = this.gameObject.transform.Find("Main Camera").GetComponent<UnityEngine.Camera>();

			var index = UnityEngine.Animator.StringToHash("wait_L");
			charaAnimetion.Play(index);

			// currentFieldData becomes the start field in every branch, even when the position
			// came from a saved index.
			this.currentFieldData = this.mapCreater.initPos;
		}

		/// <summary>
		/// Per-frame driver: it waits out fades and sub-scenes, clears isStop when a closed
		/// sub-scene reports back, reads keys and clicks to pick a target, then advances the move
		/// and runs the arrival events.
		/// </summary>
		private void Update()
		{
			if (CaltaDex.AdvSystem.SceneManager.Instance.IsFading)
			{
				return;
			}
			
			// サブシーンオブジェクトがあったら処理中断(設定・所持アイテム・立ち去る確認アイテム表示)
			if (CaltaDex.AdvSystem.SceneManager.Instance.isSubScene)
			{
				return;
			}

			// 設定シーン終了後
			if (LoadSceneParam.Instance.isDungeonConfigClose)
			{
				// Each return flag is set back to false here, so it unblocks input only once.
				this.isStop = false;
				LoadSceneParam.Instance.isDungeonConfigClose = false;
			}

			// 所持アイテムシーン終了後
			if (LoadSceneParam.Instance.isBackpackDisplay)
			{
				this.isStop = false;
				LoadSceneParam.Instance.isBackpackDisplay = false;
			}

			// 立ち去り・休憩確認ダイアログ終了後
			if (LoadSceneParam.Instance.isDungeonPopUpMenuClose && !CaltaDex.StatusManager.isShowDialog && !CaltaDex.StatusManager.isNotAdvSceneBack)
			{
				// The popup-menu flag is consumed only once no dialog is showing and
				// isNotAdvSceneBack is false; until then it stays set and isStop stays on.
				this.isStop = false;
				LoadSceneParam.Instance.isDungeonPopUpMenuClose = false;
			}
			
			// Returning here skips both input and movement, so a move in progress pauses while a
			// notice is open.
			if (this.isStop)
				return;

			if (!this.isMoving)
			{
				// ダイアログ表示中は操作受付しない
				if (!CaltaDex.GameManager.Instance.DialogManager.IsCreateDialog())
				{
					// キー入力
					if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) ||
					    UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) ||
					    UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow) ||
					    UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow)
					   )
					{
						// The arrow check above only gates entry; the key used is the first held
						// one in KeyCode enumeration order, which Search_Key and SetMoveAnimation
						// then receive.
						UnityEngine.KeyCode key = UnityEngine.KeyCode.None;
						
						// 1. for文で回す
						foreach (UnityEngine.KeyCode code in System.Enum.GetValues(typeof(UnityEngine.KeyCode)))
						{
							if (UnityEngine.Input.GetKey(code))
							{
								key = code;
								break;
							}
						}
						
						if (this.isMoving)
						{
							this.isNext = true;
						}
						else
						{
							// Search_Key gives the neighbouring field in the key's direction, or
							// null; targetPos is null while idle, so a null result leaves the
							// character still.
							var pos = RouteSearch.Instance.Search_Key(this.transform.position, key);
							if (null != pos)
							{
								this.targetPos = pos;
							}

							if (null != this.targetPos)
							{
								this.isMoving = true;
							}
						}

						// Facing follows the key even when no move starts, so pressing toward a
						// dead end still turns the character.
						SetMoveAnimation(key, TargetDirection.None);
					}
				}
			}
			else
			{
				this.move = UnityEngine.Vector2.zero;
			}

			if (UnityEngine.Input.GetMouseButtonDown(0))
			{
				// A click is ignored only when both hold: the pointer is over an event-system
				// object, and IsPointerOverUI finds a Canvas under the topmost hit. Returning here
				// also skips the movement step for this frame.
				if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && this.IsPointerOverUI())
				{
					return;
				}

				// Uses Camera.main rather than charaCamera to turn the click into world space.
				var clickPosition = UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
				var hitCollider2D = UnityEngine.Physics2D.OverlapPoint(clickPosition);
				if (hitCollider2D)
				{
					// The downward ray from the click point supplies the collider whose object
					// position becomes the route goal.
					hitObject = UnityEngine.Physics2D.Raycast(clickPosition, -UnityEngine.Vector2.up);

					if (hitObject)
					{
						if (this.isMoving)
						{
							this.isNext = true;
						}
						else
						{
							// Search returns the next field toward the clicked tile and sets
							// DirTargetIndex, which decides the facing before the move starts.
							var pos = RouteSearch.Instance.Search(this.transform.position, hitObject.collider.gameObject.transform.position);
							this.SetMoveAnimation(UnityEngine.KeyCode.None, RouteSearch.Instance.DirTargetIndex);

							if (null != pos)
							{
								this.targetPos = pos;
							}

							if (null != this.targetPos)
							{
								this.isMoving = true;
							}
						}
					}
				}
			}

			// Move returns true on arrival or when a lock tile stops the step; MoveEndDispDialog
			// reads targetPos, so it must run before targetPos is cleared.
			if (this.isMoving)
			{
				if (Move(targetPos.pos))
				{
					if (this.isNext)
					{
						this.isNext = false;
					}
					
					// MOVEイベント処理
					this.MoveEndDispDialog();
					
					this.isMoving = false;
					this.targetPos = null;
					this.SetWaitAnimation();
				}
			}
			else
			{
				// On idle frames a walk state is turned into its wait state every frame.
				this.move = UnityEngine.Vector2.zero;
				this.SetWaitAnimation();
			}

			// key here is the field set by UIButton_Move, not the local in the input block; it
			// keeps the walk animation running during a button-driven move. SetWaitAnimation
			// clears it on arrival and on idle frames, both before this check.
			if (this.key != UnityEngine.KeyCode.None)
			{
				this.SetMoveAnimation(key);
			}
		}

		/// <summary>
		/// True when the topmost object under the pointer is a UI element (one under a Canvas),
		/// not a map tile.
		/// </summary>
		private bool IsPointerOverUI()
		{
			var eventSystem = UnityEngine.EventSystems.EventSystem.current;
			var eventData = new UnityEngine.EventSystems.PointerEventData(eventSystem);
			eventData.position = UnityEngine.Input.mousePosition;
			var results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
			eventSystem.RaycastAll(eventData, results);
			// RaycastAll sorts its results, so index 0 is the topmost hit; an empty list counts as
			// not over UI.
			return results.Count > 0 && results[0].gameObject.GetComponentInParent<UnityEngine.Canvas>() != null;
		}

		/// <summary>
		/// Turns a walk state into its wait state and sets the camera to match: y 0 for left, y 180
		/// for right. States other than the two walks are left alone.
		/// </summary>
		private void SetWaitAnimation()
		{
			// Clears the button direction so Update stops replaying the walk animation.
			this.key = UnityEngine.KeyCode.None;

			var animeInfo = charaAnimetion.GetCurrentAnimatorStateInfo(0);

			if (animeInfo.IsName("walk_L"))
			{
				var index = UnityEngine.Animator.StringToHash("wait_L");
				charaAnimetion.Play(index);
				
				// Turning the camera 180 degrees about y and negating its local z keeps its
				// distance but puts it on the opposite side, so the scene is seen mirrored left to
				// right; for example, local z -10 becomes 10.
				if (charaCamera.transform.localEulerAngles.y != 0.0f)
				{
					var localPosition = charaCamera.gameObject.transform.localPosition;
					localPosition.z = localPosition.z * -1.0f;
					charaCamera.transform.localPosition = localPosition;

					var rot = new UnityEngine.Vector3 (0.0f, 0.0f, 0.0f);
					charaCamera.transform.localEulerAngles = rot;
				}
			}

			if (animeInfo.IsName("walk_R"))
			{
				var index = UnityEngine.Animator.StringToHash("wait_R");
				charaAnimetion.Play(index);
				
				if (charaCamera.transform.localEulerAngles.y != 180.0f)
				{
					var localPosition = charaCamera.gameObject.transform.localPosition;
					localPosition.z = localPosition.z * -1.0f;
					charaCamera.transform.localPosition = localPosition;

					var rot = new UnityEngine.Vector3 (0.0f, 180.0f, 0.0f);
					charaCamera.transform.localEulerAngles = rot;
				}
			}
		}

		/// <summary>
		/// A click direction takes priority and returns early; otherwise the key decides. Up/right
		/// and north/east play walk_R with the camera at y 180, down/left and south/west play
		/// walk_L at y 0, and any other key changes nothing.
		/// </summary>
		private void SetMoveAnimation(UnityEngine.KeyCode code, TargetDirection targetDirection = TargetDirection.None)
		{
			if (targetDirection != TargetDirection.None)
			{
				if (targetDirection == TargetDirection.North || targetDirection == TargetDirection.East)
				{
					// The z flip happens only when the rotation is not already at the target, so
					// repeated calls do not swap the camera back and forth.
					if (charaCamera.transform.localEulerAngles.y != 180.0f)
					{
						var localPosition = charaCamera.gameObject.transform.localPosition;
						localPosition.z = localPosition.z * -1.0f;
						charaCamera.transform.localPosition = localPosition;

						var rot = new UnityEngine.Vector3 (0.0f, 180.0f, 0.0f);
						charaCamera.transform.localEulerAngles = rot;
					}
					
					charaAnimetion.Play(hashMove);
				}
				
				else if (targetDirection == TargetDirection.South || targetDirection == TargetDirection.West)
				{
					if (charaCamera.transform.localEulerAngles.y != 0.0f)
					{
						var localPosition = charaCamera.gameObject.transform.localPosition;
						localPosition.z = localPosition.z * -1.0f;
						charaCamera.transform.localPosition = localPosition;

						var rot = new UnityEngine.Vector3 (0.0f, 0.0f, 0.0f);
						charaCamera.transform.localEulerAngles = rot;
					}
					
					charaAnimetion.Play(hashMoveL);
				}
					
				// Update passes a direction with KeyCode.None for clicks, and a key with
				// TargetDirection.None for arrow input.
				return;
			}
			
			if (code == UnityEngine.KeyCode.UpArrow || code == UnityEngine.KeyCode.RightArrow)
			{
				if (charaCamera.transform.localEulerAngles.y != 180.0f)
				{
					var localPosition = charaCamera.gameObject.transform.localPosition;
					localPosition.z = localPosition.z * -1.0f;
					charaCamera.transform.localPosition = localPosition;

					var rot = new UnityEngine.Vector3 (0.0f, 180.0f, 0.0f);
					charaCamera.transform.localEulerAngles = rot;
				}

				charaAnimetion.Play(hashMove);
			}
			else if (code == UnityEngine.KeyCode.DownArrow || code == UnityEngine.KeyCode.LeftArrow)
			{
				if (charaCamera.transform.localEulerAngles.y != 0.0f)
				{
					var localPosition = charaCamera.gameObject.transform.localPosition;
					localPosition.z = localPosition.z * -1.0f;
					charaCamera.transform.localPosition = localPosition;

					var rot = new UnityEngine.Vector3 (0.0f, 0.0f, 0.0f);
					charaCamera.transform.localEulerAngles = rot;
				}
				
				charaAnimetion.Play(hashMoveL);
			}
		}

		/// <summary>
		/// Handler for the on-screen arrows: 0 up, 1 down, 2 right, 3 left. Any other index keeps
		/// the previous key, which is None after SetWaitAnimation. While a move runs it only sets
		/// isNext.
		/// </summary>
		public void UIButton_Move(int dirindex)
		{
			if (this.isMoving)
			{
				this.isNext = true;
				return;
			}

			if (dirindex == 0)
			{
				this.key = UnityEngine.KeyCode.UpArrow;
			}
			else if(dirindex == 1)
			{
				this.key = UnityEngine.KeyCode.DownArrow;
			}
			else if(dirindex == 2)
			{
				this.key = UnityEngine.KeyCode.RightArrow;
			}
			else if(dirindex == 3)
			{
				this.key = UnityEngine.KeyCode.LeftArrow;
			}

			// The animation is not set here; Update plays it from the key field on the following
			// frames.
			var pos = RouteSearch.Instance.Search_Key(this.transform.position, this.key);
			
			if (null != pos)
			{
				this.targetPos = pos;
			}

			if (null != this.targetPos)
			{
				this.isMoving = true;
			}
		}
		
		/// <summary>
		/// Se経由したVOICEの場合は
		/// </summary>
		private void SetSePlay(string soundName, string voiceName = "")
		{
			var holder = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder;
			// The system sound plays only when soundName is found in the system SE database;
			// callers that pass an empty name get the voice alone.
			CaltaDex.System_SE se = holder.GetSysSEDB(soundName);

			if (se != null)
			{
				// Channel 0 carries system sounds and channel 1 voices; StopVoiceEncount polls
				// channel 1 to learn when the voice ends.
				CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame (soundName, 0);
				CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
			}

			// Callers pass string.Empty when no voice was picked, which plays only the sound.
			if (voiceName == string.Empty)
			{
				return;
			}
			
			CaltaDex.UI.AudioManager.Instance.SeSetUp_ForGame (voiceName, 1);
			CaltaDex.UI.AudioManager.Instance.PlaySE(1);
		}
		
		/// <summary>
		/// listにあるイベントを実行
		/// </summary>
		public void MoveEndDispDialog()
		{
			// voiceName is shared by all branches below, and each branch overwrites it only when
			// its voice list has entries, so an empty list reuses whatever an earlier branch
			// picked.
			var voiceName = string.Empty;
			
			// A negative turn count skips all arrival handling.
			if (DungeonManager.Instance.s_turnCount.turnCountValue < 0)
			{
				return;
			}
			
			// 現在進行中のダンジョンフロアID
			var floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;

			// 通った部分になったかどうかを確認
			var infos = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorId);
			// infos (s_hideArea) and nowinfos (s_nowHideArea) hold per-tile passFlag records for
			// this floor; the branches below check each list separately.
			var nowinfos = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorId);
			
			
			// 今いるフロアにあるクリエイトされているチェストの模様変え
			var chestList = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
			// Chests whose tip has no entry in either hidden-area list get the unopened sprite
			// (false) again; each such chest needs an event02List entry, since the Find result is
			// dereferenced directly.
			foreach (var chestData in chestList)
			{
				// 現在かどうかのチェック
				var info = infos.Find(x => x.tipIdValue == chestData.tipIdValue);
				if (info == null)
				{
					var nowinfo = nowinfos.Find(x => x.tipIdValue == chestData.tipIdValue);
					if (nowinfo == null)
					{
						// EVENT_02にあるか
						var index = this.mapCreater.event02List.Find(p => p.floorId == chestData.tipIdValue).index;
						this.mapCreater.ChangeChestTileSprite(this.mapCreater.tile_event02[index], false);
					}
				}
			}
			
			// The block below runs only when the reached field is an event02 tile; each category
			// matches it by comparing check.floorId with tipIdValue.
			var check = this.mapCreater.event02List.Find(p => p.index == this.targetPos.index);
			
			// チェックポイントのマス発見
			if (null != check)
			{
				// まだ隠されている状態かどうかの確認
				var info = infos.Find(p => p.tipIdValue == check.floorId);
				var nowinfo = nowinfos.Find(p => p.tipIdValue == check.floorId);
				
				// 今いるフロアに罠リストの中から該当物IDを検列
				var trapLists = DungeonManager.Instance.d_trapList.FindAll(x => x.dungeonFloorId == floorId);
				// Trap: a tile already passed in either list returns from the whole method, which
				// also skips the later categories and the event01 check.
				var result = trapLists.Find(p => p.tipIdValue == check.floorId);
				if (null != result)
				{
					if (null != info && info.passFlag == 1)
					{
						return;
					}
					else if (null != nowinfo && nowinfo.passFlag == 1)
					{
						return;
					}
					
					if (!result.clearFlag)
					{
						// Ordering by a fresh Guid per element shuffles the voices, so list[0] is
						// a random one.
						var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_trapVoice, x => System.Guid.NewGuid()));
						if (list.Count != 0)
						{
							voiceName = list[0].trapVoice;
						}
						
						this.SetSePlay("map_trap", voiceName);
						
						// true hides this tile when the notice closes.
						this.CreateNoticeMessage(result.viewMessage, check.index, true);
						
						// 範囲ダメージ
						if (result.targetValue == 0)
						{
							// targetValue 0 damages one member: filled slots (partyCharaId not -1)
							// are shuffled, fainted members (conditionStatus 1) are skipped, and
							// the loop breaks after the first hit.
							var battleParty = PartySettingManager.Instance.s_battleParty.FindAll(x => x.partyCharaId != -1);
							var list2 = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(battleParty, x => System.Guid.NewGuid()));
								
							foreach (var data in list2)
							{
								// 罠ポジションのキャラがいる
								var temp = data;
								
								// 気絶しているかを確認(UserTempMode:TRUEなら処理対象)
								var objectKey = temp.partyId.ToString() + temp.memberId.ToString() + temp.partyCharaId.ToString();
								// Status keys join partyId, memberId and partyCharaId as text,
								// e.g. 1, 2 and 30 give "1230"; s_battleDamage keys use only
								// memberId and partyCharaId, "230".
								if (DungeonManager.Instance.s_statusControl.ContainsKey(objectKey))
								{
									// 状態以上or気絶確認
									if (DungeonManager.Instance.s_statusControl[objectKey].conditionStatus == 1)
									{
										continue;
									}
								}
								
								DungeonManager.Instance.Set_BattleDamage(temp.memberId, temp.partyCharaId, result.damageHp, result.damageSp);
								
								// 差吟香した数値を反映する
								objectKey = temp.memberId.ToString() + temp.partyCharaId.ToString();
								var damageHp = DungeonManager.Instance.s_battleDamage[objectKey].damageHpValue;
								objectKey = temp.partyId.ToString() + temp.memberId.ToString() + temp.partyCharaId.ToString();
								var NowHp = DungeonManager.Instance.s_statusControl[objectKey].nowHpValue;
								if (damageHp == NowHp)
								{
									// 0だったので気絶
									DungeonManager.Instance.s_statusControl[objectKey].conditionStatus = 1;
								}
								
								var canvasObj = UnityEngine.GameObject.Find("MapResearchController/Canvas");

								var num = temp.partyId.ToString();
								var charaId = temp.partyCharaId;
								var memberId = temp.memberId;
								var panelObj = canvasObj.transform.Find("research_partyset" + num + "_panel");
								var moveObj = new UnityEngine.Vector3(15, 15);
								// Shakes the panel named by the hit member's partyId, 15 units on
								// x and y for 0.3 seconds.
								DoTweenOperator.Instance.RectQuake(panelObj.gameObject, moveObj, 0.3f);
								
								break;
							}
						}
						// スポット罠
						else
						{
							var canvasObj = UnityEngine.GameObject.Find("MapResearchController/Canvas");
							
							// Any other targetValue hits every filled, non-fainted slot; the panel
							// name uses the slot index plus one, so slot 0 shakes
							// research_partyset1_panel.
							for (var i = 0; i < PartySettingManager.Instance.s_battleParty.Count; i++)
							{
								var num = (i + 1).ToString();
								var charaId = PartySettingManager.Instance.s_battleParty[i].partyCharaId;
								var memberId = PartySettingManager.Instance.s_battleParty[i].memberId;
								var partyId = PartySettingManager.Instance.s_battleParty[i].partyId;
								if (charaId == -1)
								{
									continue;
								}

								// 気絶しているかを確認(UserTempMode:TRUEなら処理対象)
								var objectKey = partyId.ToString() + memberId.ToString() + charaId.ToString();
								if (DungeonManager.Instance.s_statusControl.ContainsKey(objectKey))
								{
									// 状態以上or気絶確認
									if (DungeonManager.Instance.s_statusControl[objectKey].conditionStatus == 1)
									{
										continue;
									}
								}
								
								DungeonManager.Instance.Set_BattleDamage(PartySettingManager.Instance.s_battleParty[i].memberId, PartySettingManager.Instance.s_battleParty[i].partyCharaId, result.damageHp, result.damageSp);
								
								// 差吟香した数値を反映する
								objectKey = memberId.ToString() + charaId.ToString();
								var damageHp = DungeonManager.Instance.s_battleDamage[objectKey].damageHpValue;
								objectKey = partyId.ToString() + memberId.ToString() + charaId.ToString();
								var NowHp = DungeonManager.Instance.s_statusControl[objectKey].nowHpValue;
								if (damageHp == NowHp)
								{
									// 0だったので気絶
									DungeonManager.Instance.s_statusControl[objectKey].conditionStatus = 1;
								}
								
								var panelObj = canvasObj.transform.Find("research_partyset" + num + "_panel");
								if (charaId != -1)
								{
									var moveObj = new UnityEngine.Vector3(15, 15);
									DoTweenOperator.Instance.RectQuake(panelObj.gameObject, moveObj, 0.3f);
								}
							}
						}
						
						// With both lists marked passed, a later arrival returns at the check
						// above, so a triggered trap fires once.
						if (null != info)
						{
							info.passFlag = 1;
						}
						if (null != nowinfo)
						{
							nowinfo.passFlag = 1;
						}
					}
					else
					{
						// A cleared trap plays the opened sound, marks the tile passed and hides
						// it after the notice.
						this.SetSePlay("map_openunlock", string.Empty);
						
						if (info != null && info.passFlag == 0)
						{
							info.passFlag = 1;
						}
						if (null != nowinfo && nowinfo.passFlag == 0)
						{
							nowinfo.passFlag = 1;
						}
						
						this.CreateNoticeMessage(result.viewMessage, check.index, true);
					}
				}
				
				// 今いるフロアにアイテムリストの中から該当物IDを検列
				var gatherLists = DungeonManager.Instance.d_gatherList.FindAll(x => x.dungeonFloorId == floorId);
				var result2 = gatherLists.Find(p => p.tipIdValue == check.floorId);
				// Gathering: a passed tile returns only when isDispFlag is not 0, so a failed
				// gather (isDispFlag 0) shows its message again on each arrival, while a success
				// shows once.
				if (null != result2)
				{
					// 礼状結果がすでに取得
					if (null != info)
					{
						// 取得起動に入っているが、表示の可否がしてらないまま
						if (info.passFlag == 1 && result2.isDispFlag != 0)
						{
							return;
						}
						
						info.passFlag = 1;
					}
					if (null != nowinfo)
					{
						if (nowinfo.passFlag == 1 && result2.isDispFlag != 0)
						{
							return;
						}
						
						nowinfo.passFlag = 1;
					}
					
					// 取得できるはずだが、取ろうとした結果失敗して表示をかけるか
					if (result2.isDispFlag == 0)
					{
						this.SetSePlay("map_nogetitem", string.Empty);
						
						// The failure notice keeps the tile visible; the success notice below
						// hides it.
						this.CreateNoticeMessage(result2.viewMessage, check.index);
					}
					else
					{
						var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_itmeVoice, x => System.Guid.NewGuid()));
						if (list.Count != 0)
						{
							voiceName = list[0].itemVoice;
						}
						
						this.SetSePlay("map_getitem", voiceName);
						
						this.CreateNoticeMessage(result2.viewMessage, check.index, true);
					}
				}
				
				// 今いるフロアに発掘リストの中から該当物IDを検列
				var mineLists = DungeonManager.Instance.d_mineList.FindAll(x => x.dungeonFloorId == floorId);
				var result3 = mineLists.Find(p => p.tipIdValue == check.floorId);
				// Mining follows the same rules as gathering, using its own list; fishing below
				// does the same.
				if (null != result3)
				{
					// 礼状結果がすでに取得
					if (null != info)
					{
						// 取得起動に入っているが、表示の可否がしてらないまま
						if (info.passFlag == 1 && result3.isDispFlag != 0)
						{
							return;
						}
						
						info.passFlag = 1;
					}
					if (null != nowinfo)
					{
						if (nowinfo.passFlag == 1 && result3.isDispFlag != 0)
						{
							return;
						}
						
						nowinfo.passFlag = 1;
					}
					
					// 取得できるはずだが、取ろうとした結果失敗して表示をかけるか
					if (result3.isDispFlag == 0)
					{
						this.SetSePlay("map_nogetitem", string.Empty);
						
						this.CreateNoticeMessage(result3.viewMessage, check.index, false);
					}
					else
					{
						var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_itmeVoice, x => System.Guid.NewGuid()));
						if (list.Count != 0)
						{
							voiceName = list[0].itemVoice;
						}
						
						this.SetSePlay("map_getitem", voiceName);
						
						this.CreateNoticeMessage(result3.viewMessage, check.index, true);
					}
				}
				
				// 今いるフロアに釣りリストの中から該当物IDを検列
				var fishLists = DungeonManager.Instance.d_fishList.FindAll(x => x.dungeonFloorId == floorId);
				var result4 = fishLists.Find(p => p.tipIdValue == check.floorId);
				if (null != result4)
				{
					// 礼状結果がすでに取得
					if (null != info)
					{
						// 取得起動に入っているが、表示の可否がしてらないまま
						if (info.passFlag == 1 && result4.isDispFlag != 0)
						{
							return;
						}
						
						info.passFlag = 1;
					}
					if (null != nowinfo)
					{
						if (nowinfo.passFlag == 1 && result4.isDispFlag != 0)
						{
							return;
						}
						
						nowinfo.passFlag = 1;
					}
					
					// 取得できるはずだが、取ろうとした結果失敗して表示をかけるか
					if (result4.isDispFlag == 0)
					{
						this.SetSePlay("map_nogetitem", string.Empty);
						
						this.CreateNoticeMessage(result4.viewMessage, check.index, false);
					}
					else
					{
						var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_itmeVoice, x => System.Guid.NewGuid()));
						if (list.Count != 0)
						{
							voiceName = list[0].itemVoice;
						}
						
						this.SetSePlay("map_getitem", voiceName);
						
						this.CreateNoticeMessage(result4.viewMessage, check.index, true);
					}
				}
				
				// 今いるフロアにチェストリストの中から該当物IDを検列
				var chestLists = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
				var result5 = chestLists.Find(p => p.tipIdValue == check.floorId);
				// Chest: a tile passed in either list returns; otherwise it is marked passed, and
				// the sprite switches to open even before the notice closes.
				if (null != result5)
				{
					// 礼状結果がすでに取得
					if (null != info)
					{
						if (info.passFlag == 1)
						{
							return;
						}
						
						info.passFlag = 1;
					}
					if (null != nowinfo)
					{
						if (nowinfo.passFlag == 1)
						{
							return;
						}
						
						nowinfo.passFlag = 1;
					}
					
					// The close callback decides between a battle for a mimic and a
					// backpack-capacity check.
					var dialog = new CaltaDex.UI.DialogManager();
					var window = dialog.NoticeCreate(result5.viewMessage, UnityEngine.GameObject.Find("Canvas"));
					this.isStop = true;
					// mimickFlag 1 marks a mimic: the encounter sound plays now and the battle
					// starts after the notice.
					if (result5.mimickFlag == 1)
					{
						this.SetSePlay("map_encount", string.Empty);
					}
					else
					{
						var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_itmeVoice, x => System.Guid.NewGuid()));
						if (list.Count != 0)
						{
							voiceName = list[0].itemVoice;
						}
					
						this.SetSePlay("map_chest", voiceName);
					}
					this.mapCreater.ChangeChestTileSprite(this.mapCreater.tile_event02[check.index], true);
					
					if (window != null)
					{
						window.SetEndEvent(() =>
						{
							// ミミックチェスト
							if (result5.mimickFlag == 1)
							{
								this.isEvent = true;
								
								// 0が対象なので代入
								var monster = DungeonManager.Instance.d_monsterList.Find(p => p.tipIdValue == check.floorId);
								// The mimic battle uses the monster list entry with the same tip
								// id; that entry must exist, because monster is dereferenced.
								LoadSceneParam.Instance.encountMonsterTipid = monster.tipIdValue;
								CaltaDex.AdvSystem.SceneManager.Instance.LoadScene("Battle");
							}
							else
							{
								this.isStop = false;
								
								// 道具欄
								var cnt = BattleSettingManager.Instance.s_backpackList.Count;
								// Capacity is read from the backpack facility's status. Going over it
								// opens the backpack scene and keeps isStop set until that scene
								// reports closing through isBackpackDisplay.
								var max = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;

								if (cnt > max)
								{
									this.isStop = true;
									// 所持アイテムシーン呼び出し
									CaltaDex.AdvSystem.SceneManager.Instance.Set(new BackpackSceneController());
								}
							}
						});
					}
					else
					{
						// Without a notice window, the same choice runs at once.
						if (result5.mimickFlag == 1)
						{
							this.isEvent = true;
								
							// 0が対象なので代入
							var monster = DungeonManager.Instance.d_monsterList.Find(p => p.tipIdValue == check.floorId);
							LoadSceneParam.Instance.encountMonsterTipid = monster.tipIdValue;
							CaltaDex.AdvSystem.SceneManager.Instance.LoadScene("Battle");
						}
						else
						{
							this.isStop = false;
							
							// 道具欄
							var cnt = BattleSettingManager.Instance.s_backpackList.Count;
							var max = GuildStatusManager.Instance.s_structureStatus[(int)UpdateValue.GUILD_STRUCTURE.backpack].structActualValue;

							if (cnt > max)
							{
								this.isStop = true;
								// 所持アイテムシーン呼び出し
								CaltaDex.AdvSystem.SceneManager.Instance.Set(new BackpackSceneController());
							}
						}
					}
				}
				
				// 今いるフロアに戦闘リストの中から該当物IDを検列
				var monsterLists = DungeonManager.Instance.d_monsterList.FindAll(x => x.dungeonFloorId == floorId);
				var result6 = monsterLists.Find(p => p.tipIdValue == check.floorId);
				// Monster tiles fire only when no chest shares the tip, which leaves mimics to the
				// chest branch; only s_nowHideArea decides whether the fight has already happened.
				if (result6 != null && result5 == null)
				{
					if (null != nowinfo)
					{
						if (nowinfo.passFlag == 1)
						{
							return;
						}
						
						nowinfo.passFlag = 1;
					}
					
					this.isStop = true; // 戦闘の是非を選ぶ段階から処理を止めるように変更
					this.isEvent = true;

					// With a voice, the battle scene loads after voice channel 1 goes quiet;
					// without one it loads at once.
					var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_battleVoice, x => System.Guid.NewGuid()));
					if (list.Count > 0)
					{
						voiceName = list[0].battleVoice;
						this.SetSePlay("map_encount", voiceName);
						StartCoroutine(this.StopVoiceEncount());
					}
					else
					{
						NoVoiceChara_EnemyEncount();
					}
				}
				
				// 今いるフロアに移動フロアリストの中から該当物IDを検列
				var jumpFloors = DungeonManager.Instance.d_jumpFloorList.FindAll(x => x.dungeonFloorId == floorId);
				// Stairs: isStartFlag 1 leads up, where floorId -1 returns to the guild; otherwise
				// the stair leads down to floorId. An uncleared stair only shows its message.
				var jumpFloor = jumpFloors.Find(p => p.tipIdValue == check.floorId);
				if (null != jumpFloor)
				{
					// 階段かどうか
					if (jumpFloor.isStartFlag == 1)
					{
						// ダイアログ
						var dialog = new CaltaDex.UI.DialogManager();
						var canvas = UnityEngine.GameObject.Find("Canvas");

						// クリアしているかのフラグ
						if (jumpFloor.isClearFlag == 1)
						{
							if (jumpFloor.floorId == -1)
							{
								// The return voice is played with an empty sound name, so only the
								// voice channel is used.
								var list = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(DungeonManager.Instance.t_returnVoice, x => System.Guid.NewGuid()));
								if (list.Count > 0)
								{
									voiceName = list[0].returnVoice;
									this.SetSePlay(string.Empty, voiceName);
								}
							}
							
							this.isStop = true;
							// With the confirmation option on, a yes/no dialog decides: Yes starts
							// a coroutine that acts once the dialog is gone, and No unblocks
							// input. With the option off, the move happens at once.
							if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
							{
								dialog.Create(jumpFloor.viewMessage, canvas);
								dialog.SetYesButtonEvent(() =>
								{
									this.StartCoroutine(BackGuild(jumpFloor));
								});
								dialog.SetNoButtonEvent(()=>
								{
									this.isStop = false;
								});
							}
							else
							{
								if (jumpFloor.floorId == -1)
								{
									DungeonManager.Instance.GoBackGuildScene();
								}
								else
								{
									this.isStop = false;
									this.SetSePlay("stairs_up", string.Empty);
									this.ChangeTileMap(jumpFloor.floorId, false);
								}
							}
						}
						else
						{
							// クリアしてないそのまま表示
							var window = dialog.NoticeCreate(jumpFloor.viewMessage, canvas);
							this.isStop = true;
							if (window != null)
							{
								window.SetEndEvent(() =>
								{
									this.isStop = false;
									// Closing the notice of an uncleared up stair clears isEvent
									// as well as isStop.
									this.isEvent = false;
								});
							}
							else
							{
								this.isStop = false;
								this.isEvent = false;
							}
						}
					}
					else
					{
						// ダイアログ
						var dialog = new CaltaDex.UI.DialogManager();
						var canvas = UnityEngine.GameObject.Find("Canvas");

						// クリアしているかのフラグ
						if (jumpFloor.isClearFlag == 1)
						{
							this.isStop = true;
							if (CaltaDex.System.UserSaveData.UserConfig.System.isShowDialog)
							{
								dialog.Create(jumpFloor.viewMessage, canvas);
								dialog.SetYesButtonEvent(() =>
								{
									this.StartCoroutine(DownFloor(jumpFloor));
								});
								dialog.SetNoButtonEvent(()=>
								{
									this.isStop = false;
								});
							}
							else
							{
								this.isStop = false;
								this.SetSePlay("stairs_down", string.Empty);
								// The default downFlag true puts the character on the new floor's
								// start field.
								this.ChangeTileMap(jumpFloor.floorId);
							}
						}
						else
						{
							// クリアしてないそのまま表示
							var window = dialog.NoticeCreate(jumpFloor.viewMessage, canvas);
							this.isStop = true;
							if (window != null)
							{
								window.SetEndEvent(() =>
								{
									this.isStop = false;
								});
							}
							else
							{
								this.isStop = false;
							}
						}
					}
					
				}
			}
			
			// event01 tiles run script events; this check is reached only when no earlier branch
			// returned.
			var checkEvent = this.mapCreater.event01List.Find(p => p.index == this.targetPos.index);
			
			if (null != checkEvent)
			{
				// 隠しマップの通ったかどうか
				var chk = infos.Find(p => p.tipIdValue == checkEvent.floorId);
				var chknow = nowinfos.Find(p => p.tipIdValue == checkEvent.floorId);
					
				var resultEventList = DungeonManager.Instance.d_dungeonEventList.FindAll(x => x.dungeonFloorId == floorId);
				var result = resultEventList.Find(p => p.tipIdValue == checkEvent.floorId);
				
				// 今いるフロアにイベントリストの中から該当物IDを検列
				if (null != result)
				{
					// 処理実行後じゃないと実行しない
					if (result.clearFlag == 0)
					{
						return;
					}

					// 隠し部屋(ここに入ったら自動的に隠し部屋を消す)
					if (null != chk)
					{
						if (chk.passFlag == 1)
						{
							return;
						}
						
						chk.passFlag = 1;
					}
					if (null != chknow)
					{
						if (chknow.passFlag == 1)
						{
							return;
						}
						
						chknow.passFlag = 1;
					}
					
					// Stores the floor and tip of this event in t_losePassFlagReset before the
					// scene changes.
					DungeonManager.Instance.t_losePassFlagReset.dungeonFloorId = floorId;
					DungeonManager.Instance.t_losePassFlagReset.tipIdValue = checkEvent.floorId;
					
					this.isEvent = true;
					this.isStop = true;
					// Hands the script name and label to DungeonManager, stores -1 as the unit
					// position and loads the TestMain scene; isStop stays set here.
					DungeonManager.Instance.Set_NowActiveEvent(result.scriptName, result.scriptLabel);
					DungeonManager.Instance.Set_UnitPosition(-1);
					CaltaDex.AdvSystem.SceneManager.Instance.LoadScene ("TestMain");
				}
			}
		}
		
		/// <summary>
		/// Checks at the end of each frame until DialogManager reports no dialog, so the floor
		/// change happens only after the confirmation dialog is gone.
		/// </summary>
		private System.Collections.IEnumerator DownFloor(DungeonSaveData.D_JumpFloorList jumpFloor)
		{
			while (true)
			{
				if (!CaltaDex.GameManager.Instance.DialogManager.IsCreateDialog())
				{
					this.isStop = false;
					this.SetSePlay("stairs_down", string.Empty);
					this.ChangeTileMap(jumpFloor.floorId);
					
					break;
				}
				
				yield return new UnityEngine.WaitForEndOfFrame();
			}
			
			yield return null;
		}
		
		/// <summary>
		/// Same wait as DownFloor; floorId -1 returns to the guild scene, and any other floor is
		/// loaded with the character on its end field.
		/// </summary>
		private System.Collections.IEnumerator BackGuild(DungeonSaveData.D_JumpFloorList jumpFloor)
		{
			while (true)
			{
				if (!CaltaDex.GameManager.Instance.DialogManager.IsCreateDialog())
				{
					if (jumpFloor.floorId == -1)
					{
						DungeonManager.Instance.GoBackGuildScene();
					}
					else
					{
						this.isStop = false;
						this.isEvent = false;
						this.SetSePlay("stairs_up", string.Empty);
						this.ChangeTileMap(jumpFloor.floorId, false);
					}
					
					break;
				}
				
				yield return new UnityEngine.WaitForEndOfFrame();
			}
			
			yield return null;
		}
		
		/// <summary>
		/// チェストのマスをすでに行ったかどうか
		/// </summary>
		public void ChangeChestSprite()
		{
			// 現在進行中のダンジョンフロアID
			var floorId = DungeonManager.Instance.d_selectDungeon.dungeonFloorId;
			
			// 今いるフロアにあるクリエイトされているチェストの模様変え
			var chestList = DungeonManager.Instance.d_chestList.FindAll(x => x.dungeonFloorId == floorId);
			// ToDictionary needs tipIdValue to be unique among this floor's chests, since a
			// duplicate throws ArgumentException; only the keys are used.
			var Keys = System.Linq.Enumerable.ToDictionary(chestList, x => x.tipIdValue).Keys;
					
			foreach (var tipId in Keys)
			{
				var eventObj = this.mapCreater.event02List.Find(x => x.floorId == tipId);
				
				// 模様変え処理が入る
				var hideArea = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorId);
				var info = hideArea.Find(x => x.tipIdValue == tipId);
				// A chest shows as open when its tile is in event02List and either hidden-area
				// list marks it passed; other chests keep their current sprite.
				if (null != info && null != eventObj && info.passFlag == 1)
				{
					this.mapCreater.ChangeChestTileSprite(this.mapCreater.tile_event02[eventObj.index], true);
					continue;
				}

				var nownohideArea = DungeonManager.Instance.s_nowHideArea.FindAll(x => x.dungeonFloorId == floorId);
				var nowno = nownohideArea.Find(x => x.tipIdValue == tipId);
				if (null != nowno && null != eventObj && nowno.passFlag == 1)
				{
					this.mapCreater.ChangeChestTileSprite(this.mapCreater.tile_event02[eventObj.index], true);
					continue;
				}
			}
		}
		
		/// <summary>
		/// Battle entry used when no encounter voice exists; isStop stays set so the map takes no
		/// input during the scene change.
		/// </summary>
		private void NoVoiceChara_EnemyEncount()
		{
			this.isStop = true;
			CaltaDex.AdvSystem.SceneManager.Instance.LoadScene("Battle");
		}
		
		// ボイス再生終了まで待機してから戦闘へ
		private System.Collections.IEnumerator StopVoiceEncount()
		{
			// WaitUntil polls voice channel 1 once per frame.
			isStop = true;
			yield return new UnityEngine.WaitUntil(() =>
			{
				return !CaltaDex.UI.AudioManager.Instance.SePlayFlag(1);
			});
			
			CaltaDex.AdvSystem.SceneManager.Instance.LoadScene("Battle");
			
			yield return null;
		}
		
		/// <summary>
		/// Rebuilds the map for floorId and places the character on its start field (downFlag true)
		/// or end field (false). Callers clear isStop themselves.
		/// </summary>
		public void ChangeTileMap(int floorId, bool downFlag = true)
		{
			// クリアしたデータ削除
			DungeonManager.Instance.ChangeFloor_ClearData();
			this.chnageFloorFlag = true;
			
			// StatusManagerにフロアのセーブを適応させる
			DungeonManager.Instance.Set_SelectDungeon(floorId);
			DungeonManager.Instance.SelectDungeon(floorId);
			
			var musicName = DungeonManager.Instance.d_selectDungeon.dungeonbgm;
			
			CaltaDex.UI.AudioManager.Instance.SetBgmData_ForGame (musicName, false);
			CaltaDex.UI.AudioManager.Instance.PlayLoopBGM_ForGame ();
			
			// 今回のダンジョンタイルマップデータを保存
			SelectMap.Set(floorId);

			// 下の階層に出現する
			// 前階層に変更する場合は変更フラグを立てて終了地点を渡す
			
			// 既存のタイル削除
			var tilemapObject = "MapResearchController/MapCreater/";
			this.mapCreater.DeleteTileObject(tilemapObject);
			
			// C#側ではZを触らないゲームオブジェクトでトランスフォーム使用するとZ値にうまみといして入り込む可能性ある
			this.mapCreater.transform.position = new UnityEngine.Vector3(this.mapCreater.transform.position.x, this.mapCreater.transform.position.y, 0);
			
			// initPos and endPos are read after Create, so the character is placed on the new
			// map's fields.
			this.mapCreater.Create ();

			// それぞれの位置にキャラを持っていく
			if (downFlag)
			{
				this.transform.position = this.mapCreater.initPos.pos;
				this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
				
				// 現在地値
				this.currentFieldData = this.mapCreater.initPos;
			}
			else
			{
				this.transform.position = this.mapCreater.endPos.pos;
				this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
				
				// 現在地値
				this.currentFieldData = this.mapCreater.endPos;
			}
			
			// 引き継ぎ要素を再設定する
			DungeonManager.Instance.Set_UnitPosition(-1);
			// Both calls pass -1, the value Init treats as no saved position.
			DungeonManager.Instance.Set_SaveUnitPosition(floorId, -1);
			
			// Z値の決定処理
			var canvasMap = UnityEngine.GameObject.Find("Canvas");
			// The canvas depth sets the map's final z to canvasZ + 10; a canvas at z 0 puts the
			// map at z 10.
			var canvasZ = canvasMap.GetComponent<UnityEngine.RectTransform>().anchoredPosition3D.z;
			
			this.mapCreater.ChangeTileMapFlag = true;
			
			var raes = UnityEngine.GameObject.Find ("ResourceManager").GetComponent<ResourceManager>();
			var battlePath = "/gameui/battle";
			var loadSceneTex = new LoadSceneTexture();
			// Loads the new floor's name image, named by shownameimage plus .png, from gameui.bin
			// under /gameui/battle.
			loadSceneTex.LoadBinFile_UseTexture(battlePath + "/" + DungeonManager.Instance.d_selectDungeon.shownameimage + ".png", "gameui.bin", battlePath);

			this.mapCreater.transform.position = new UnityEngine.Vector3(this.mapCreater.transform.position.x, this.mapCreater.transform.position.y, canvasZ + 10);
			
			// Runs after Create so that tile_event02 refers to the new tiles.
			ChangeChestSprite();
		}
		
		/// <summary>
		/// メッセージダイアログ作成
		/// </summary>
		public void CreateNoticeMessage(string message, int index, bool flag = false)
		{
			var dialog = new CaltaDex.UI.DialogManager();
			var window = dialog.NoticeCreate(message, UnityEngine.GameObject.Find("Canvas"));
			// Input stays blocked until the notice closes, and with flag true the event tile at
			// index is hidden at that point. With a null window, the same steps run at once.
			this.isStop = true;

			if (window != null)
			{
				window.SetEndEvent(() =>
				{
					this.isStop = false;

					if (flag)
					{
						if (this.mapCreater.tile_event02.ContainsKey(index))
						{
							this.mapCreater.tile_event02[index].SetActive(false);
						}
					}
				});
			}
			else
			{
				this.isStop = false;

				if (flag)
				{
					if (this.mapCreater.tile_event02.ContainsKey(index))
					{
						this.mapCreater.tile_event02[index].SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Checks for a lock on the target first: a locked tile, or an open one not yet passed,
		/// shows its notice and returns true without moving. Otherwise it steps toward endPosition
		/// and returns true on arrival.
		/// </summary>
		public bool Move(UnityEngine.Vector3 endPosition)
		{
			var check = this.mapCreater.event02List.Find(p => p.index == this.targetPos.index);
			// チェックポイントのマス発見
			if (null != check)
			{
				// 現在進行中のダンジョンフロアID
				var floorId = DungeonManager.Instance.s_unitPosition.dungeonFloorId;

				// 今いるフロアにロックリストの中から該当物IDを検列
				var lockLists = DungeonManager.Instance.d_lockList.FindAll(x => x.dungeonFloorId == floorId);
				var result = lockLists.Find(p => p.tipIdValue == check.floorId);
				
				// 通った部分になったかどうかを確認
				var info = DungeonManager.Instance.s_hideArea.FindAll(x => x.dungeonFloorId == floorId);
				var check2 = info.Find(p => p.tipIdValue == check.floorId);
					
				if (null != result)
				{
					// 解放されていない
					if (result.clearFlag == 0)
					{
						// check2 comes from s_hideArea only; a lock tile without an entry there
						// still stops the party, with nothing to mark.
						if (null != check2 && check2.passFlag == 0)
						{
							// 通った部分にする
							check2.passFlag = 1;
						}

						// tipSkillId 5, 9 and 11 choose the sound; other ids show the notice
						// without one.
						if (result.tipSkillId == 5)
						{
							this.SetSePlay("map_unlock", string.Empty);
						}
						if (result.tipSkillId == 9)
						{
							this.SetSePlay("map_dispel", string.Empty);
						}
						if (result.tipSkillId == 11)
						{
							this.SetSePlay("map_strength", string.Empty);
						}

						var dispMessage = result.dispMassage;
						
						// メッセージウィンドウを作成して、spacekey入力待ちの間は
						var dialog = new CaltaDex.UI.DialogManager();
						var window = dialog.NoticeCreate(result.dispMassage, UnityEngine.GameObject.Find("Canvas"));
						this.isStop = true;
						if (window != null)
						{
							window.SetEndEvent(() =>
							{
								this.isStop = false;
							});
						}
						else
						{
							this.isStop = false;
						}
						
						// Returning true with the position unchanged ends the move in Update, so
						// the character stays on its field while the arrival events still run.
						return true;
					}
					else // 解放されている
					{
						// A lock that is open but not yet passed plays its open sound once, saves
						// the unlock and hides the lock tile. Later arrivals fall through to
						// normal movement, as does a lock tile without an s_hideArea entry.
						if (null != check2 && check2.passFlag == 0)
						{
							if (result.tipSkillId == 5)
							{
								this.SetSePlay("map_openunlock", string.Empty);
							}
							if (result.tipSkillId == 9)
							{
								
								this.SetSePlay("map_opendispel", string.Empty);
							}
							if (result.tipSkillId == 11)
							{
								this.SetSePlay("map_openstrength", string.Empty);
							}
							
							var dialog = new CaltaDex.UI.DialogManager();
							var window = dialog.NoticeCreate(result.dispMassage, UnityEngine.GameObject.Find("Canvas"));
							
							// 通った部分にする
							check2.passFlag = 1;
							
							// 開いたのでセーブ
							DungeonManager.Instance.Set_UnlockDataList(floorId, check.floorId);
							
							this.isStop = true;

							if (window != null)
							{
								window.SetEndEvent(() =>
								{
									this.isStop = false;

									if (this.mapCreater.tile_event02.ContainsKey(check.index))
									{
										this.mapCreater.tile_event02[check.index].SetActive(false);
									}
								});
							}
							else
							{
								this.isStop = false;
								if (this.mapCreater.tile_event02.ContainsKey(check.index))
								{
									this.mapCreater.tile_event02[check.index].SetActive(false);
								}
							}

							return true;
						}
					}
				}
			}
				
			// oldPos and currentFieldData are updated on every step, so currentFieldData names the
			// target while the character is still on its way.
			this.oldPos = this.transform.position;
			this.currentFieldData = this.targetPos;
				
			var isMoved = false;
			// Example: 1 unit away at 60 frames a second, each step is 2/60, about 0.033 units, so
			// arrival takes about 30 frames. The Vector2 result drops z, which the next writes
			// restore.
			this.move = UnityEngine.Vector2.MoveTowards(this.transform.position, endPosition, MoveSpeed * UnityEngine.Time.deltaTime);
			this.transform.position = this.move;
			this.transform.position = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y, z);
				
				
			// Exact comparison works because MoveTowards returns the target itself once the
			// remaining distance fits within one step.
			if (this.move.x == endPosition.x && this.move.y == endPosition.y)
			{
				// 完全に入り組んだタイミングで文を処理して次の移動をまた探索に持っていきたいから
				isMoved = true;
			}

			return isMoved;
		}
	}
}
