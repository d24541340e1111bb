/*
 * Interprets the adventure-script commands that act on guild, party, item, dungeon and battle
 * state. Each public method receives one raw command line and removes its leading command text and
 * every closing parenthesis. Most methods then split the remainder on commas into the shared
 * splitLine array and strip double quotes from the arguments. Results are written directly into
 * the GuildMaster manager singletons, and several commands end by requesting a scene after all
 * their manager writes. SETPARTY saves the party before changing it and the party-restoring method
 * reads that save back, so they must run in that order. The Get...Analysis methods return numbers
 * for script conditions instead of changing state.
 */
using GuildMaster;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace CaltaDex.System
{
public class GameOrderAnalysis
{
#region 宣言
/// <summary>
/// Backing field for the single instance handed out by Instance; it stays null until Instance is
/// first read.
/// </summary>
private static GameOrderAnalysis gameOrderAnalysis = null;
/// <summary>
/// Scratch array shared by every comma-splitting parser. Each call overwrites it, so its contents
/// are only meaningful inside the method that just filled it.
/// </summary>
private string[] splitLine;
/// <summary>
/// Comma between command arguments; the parsers pass its first character to Split.
/// </summary>
private const string SplitKonma = ",";
/// <summary>
/// Space between the tokens of a GetQuestOrder condition; used the same way as SplitKonma.
/// </summary>
private const string SplitHalfSpace = " ";
#endregion
#region プロパティ
/// <summary>
/// Script file that holds the jump label. It is set together with jumpScriptLabelName and
/// scriptJumpFlag when BattleAnalysis cannot start a battle. Within this class only BattleAnalysis
/// sets these three properties, and nothing here clears them.
/// </summary>
public string jumpScriptFileName { get; set; }
public string jumpScriptLabelName { get; set; }
public bool scriptJumpFlag { get; set; }
#endregion
#region コンストラクタ
/// <summary>
/// Returns the one shared instance, creating it on first access. Because every later access returns
/// the same object, splitLine and the jump properties persist from one command to the next.
/// </summary>
public static GameOrderAnalysis Instance
{
get
{
if(gameOrderAnalysis == null)
{
gameOrderAnalysis = new GameOrderAnalysis();
}
return gameOrderAnalysis;
}
}
#endregion
#region ※SETPARTY
/// <summary>
/// Handles \SETPARTY("define", reset) and puts the character with that define name into the slot
/// whose partyId is 1. A non-zero integer reset argument first empties every slot; zero, empty text
/// or non-numeric text leaves the other slots as they are. The party as it stood before the command
/// is copied to s_battlePartySave first, so ResetPartyAnalysis can restore it later.
/// </summary>
public void SetPartyAnalysis(string nowViewLine)
{
// Example: \SETPARTY("A",1) splits into two parts, and the next two lines reduce them to "A" with
// its quotes still on and 1. The reset argument is read from splitLine[1], so the command needs
// two arguments.
splitLine = nowViewLine.Split(SplitKonma[0]);
splitLine[0] = splitLine[0].Replace("\\SETPARTY(", string.Empty);
splitLine[(splitLine.Length - 1)] = splitLine[(splitLine.Length - 1)].Replace(")", string.Empty);
//1_キャラクター定義名 2_リセットフラグ
int resetMemberId = 0;
string charaDefine = string.Empty;
bool resetParty = false;
//リセットフラグ
if(splitLine[1] != string.Empty)
{
if(int.TryParse(splitLine[1], out resetMemberId))
{
if(resetMemberId == 0)
{
resetParty = false;
}
else
{
resetParty = true;
}
}
}
else
{
resetParty = false;
}
int partyId = 0;
int memberId = 0;
int partyCharaId = 0;
int spdValue = 0;
int dispatchFlag = 0;
//※セットパーティ前のデータをセーブ領域に保存しておく
GuildMaster.PartySettingManager.Instance.s_battlePartySave.Clear();
// The save list is cleared just before this loop, so afterwards it holds one entry per current
// slot, in slot order. ResetPartyAnalysis copies entries back by index and relies on that order.
// The snapshot is taken before any early return below, so it exists even when the party ends up
// unchanged.
foreach(GuildMaster.PartySetting.S_BattleParty chara in GuildMaster.PartySettingManager.Instance.s_battleParty)
{
partyId = chara.partyId;
memberId = chara.memberId;
partyCharaId = chara.partyCharaId;
spdValue = chara.nowSpdValue;
dispatchFlag = chara.dispathFlag;
GuildMaster.PartySetting.S_BattlePartySave data = new GuildMaster.PartySetting.S_BattlePartySave(partyId, memberId, partyCharaId, spdValue, dispatchFlag);
GuildMaster.PartySettingManager.Instance.s_battlePartySave.Add(data);
}
//定義名
charaDefine = splitLine[0].Replace("\"", string.Empty);
//初期化
if(resetParty)
{
// Reset path: every slot is set to -1 first. If a check further down returns early, all slots
// remain at -1, while the snapshot above still holds the previous members.
foreach(GuildMaster.PartySetting.S_BattleParty chara in GuildMaster.PartySettingManager.Instance.s_battleParty)
{
chara.memberId = -1;
chara.partyCharaId = -1;
chara.dispathFlag = -1;
chara.nowSpdValue = -1;
}
// Only the slot with partyId 1 receives the character; the else branch sets every other slot to -1
// again.
foreach(GuildMaster.PartySetting.S_BattleParty chara in GuildMaster.PartySettingManager.Instance.s_battleParty)
{
if(chara.partyId == 1)
{
List<GuildMaster.Charactor> charaList = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetCharactor();
//次呼び出すキャラクターdefineから取得
GuildMaster.Charactor resetChara = charaList.Find(x => x.definename == charaDefine);
//メンバーIDの取得
List<KeyValuePair<string, GuildMaster.CharaStatus.S_MemberChara>> memberList = GuildMaster.CharaStatusManager.Instance.s_memberCharaDic.ToList();
// The member table is searched for a memberCharaId equal to the character's id. When nothing
// matches, Find returns a default pair whose Value is null, and the check below catches that.
KeyValuePair<string, GuildMaster.CharaStatus.S_MemberChara> findChara = memberList.Find(x => x.Value.memberCharaId == resetChara.id);
//要素が入っているかチェック
if(findChara.Value == null)
{
// An unknown member ends the command without filling slot 1.
return;
}
//メンバーが派遣中かチェック
if(findChara.Value.isDispatch == 1 ||
findChara.Value.dismissFlag == 1)
{
// A member whose dispatch flag or dismiss flag is 1 is not placed in the party.
return;
}
//スピードの計算
string changeValueKey = findChara.Value.memberId.ToString() + findChara.Value.memberCharaId.ToString();
// The status-change entry is keyed by memberId and memberCharaId joined as text; memberId 3 and
// memberCharaId 12 give "312". The indexer throws if that key is missing. Slot speed is the
// member's current speed plus the entry's extra speed, e.g. 40 + 5 = 45.
GuildMaster.CharaStatus.S_StatusChangeValue changeValueChara = GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic[changeValueKey];
chara.memberId = findChara.Value.memberId;
chara.partyCharaId = findChara.Value.memberCharaId;
chara.nowSpdValue = findChara.Value.nowSpdValue + changeValueChara.extSpdValue;
// The slot's dispatch flag copies isDispatch, which the check above has already limited to values
// other than 1.
chara.dispathFlag = findChara.Value.isDispatch;
}
else
{
chara.memberId = -1;
chara.partyCharaId = -1;
chara.nowSpdValue = -1;
chara.dispathFlag = -1;
}
}
}
else
{
// Non-reset path: the other slots keep their members and only slot 1 is overwritten.
List<GuildMaster.Charactor> charaList = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetCharactor();
//次呼び出すキャラクターdefineから取得
GuildMaster.Charactor resetChara = charaList.Find(x => x.definename == charaDefine);
//同じキャラクター化チェック
GuildMaster.PartySetting.S_BattleParty sameChara = GuildMaster.PartySettingManager.Instance.s_battleParty.Find(x => x.partyCharaId == resetChara.id);
// If the character already occupies any slot, the command does nothing, so one character cannot
// appear twice in the party.
if(sameChara != null)
{
return;
}
// The member previously in slot 1 is replaced and is not moved to another slot.
foreach(GuildMaster.PartySetting.S_BattleParty chara in GuildMaster.PartySettingManager.Instance.s_battleParty)
{
if(chara.partyId == 1)
{
//メンバーIDの取得
List<KeyValuePair<string, GuildMaster.CharaStatus.S_MemberChara>> memberList = GuildMaster.CharaStatusManager.Instance.s_memberCharaDic.ToList();
// Same lookup and checks as the reset path. An early return here leaves the party exactly as it
// was.
KeyValuePair<string, GuildMaster.CharaStatus.S_MemberChara> findChara = memberList.Find(x => x.Value.memberCharaId == resetChara.id);
//要素が入っているかチェック
if(findChara.Value == null)
{
return;
}
//メンバーが派遣中かチェック
if(findChara.Value.isDispatch == 1 ||
findChara.Value.dismissFlag == 1)
{
return;
}
//スピードの計算
string changeValueKey = findChara.Value.memberId.ToString() + findChara.Value.memberCharaId.ToString();
GuildMaster.CharaStatus.S_StatusChangeValue changeValueChara = GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic[changeValueKey];
chara.memberId = findChara.Value.memberId;
chara.partyCharaId = findChara.Value.memberCharaId;
chara.nowSpdValue = findChara.Value.nowSpdValue + changeValueChara.extSpdValue;
chara.dispathFlag = findChara.Value.isDispatch;
}
}
}
}
/// <summary>
/// Undoes SETPARTY by copying memberId, partyCharaId, speed and dispatch flag back into the first
/// four slots from s_battlePartySave, matched by index, then empties the save. Both lists need at
/// least four entries in matching order, so SetPartyAnalysis must have saved the party since the
/// last restore; indexing an empty save throws.
/// </summary>
public void ResetPartyAnalysis(string nowViewLine)
{
string string01 = nowViewLine.Replace("\\SETITEM(", string.Empty);
string01 = string01.Replace(")", string.Empty);
List<GuildMaster.PartySetting.S_BattleParty> charaList = GuildMaster.PartySettingManager.Instance.s_battleParty;
List<GuildMaster.PartySetting.S_BattlePartySave> charaListSave = GuildMaster.PartySettingManager.Instance.s_battlePartySave;
for(int count = 0; count < 4; count++)
{
charaList[count].memberId = charaListSave[count].memberId;
charaList[count].partyCharaId = charaListSave[count].partyCharaId;
charaList[count].nowSpdValue = charaListSave[count].nowSpdValue;
charaList[count].dispathFlag = charaListSave[count].dispathFlag;
}
// Because the save is cleared here, a second restore without a new SETPARTY finds an empty list.
GuildMaster.PartySettingManager.Instance.s_battlePartySave.Clear();
}
#endregion
#region ※SETITEM
/// <summary>
/// Handles \SETITEM("define", price) by adding one held item. The item is built from the item table
/// and from the item-data row chosen by the item id and the price argument. The price defaults to 1
/// when the second argument is empty, and int.Parse throws on any other non-numeric text. An empty
/// define name adds nothing.
/// </summary>
public void SetItemAnalysis(string nowViewLine)
{
splitLine = nowViewLine.Split(SplitKonma[0]);
splitLine[0] = splitLine[0].Replace("\\SETITEM(", string.Empty);
splitLine[(splitLine.Length - 1)] = splitLine[(splitLine.Length - 1)].Replace(")", string.Empty);
//1.定義名 2.売却価値
string defineName = string.Empty; ;
int priceValue = 0;
//初期化
if(splitLine[0] != string.Empty)
{
defineName = splitLine[0].Replace("\"", string.Empty);
if(splitLine[1] != string.Empty)
{
priceValue = int.Parse(splitLine[1]);
}
//売却価値が定義していない場合は1を代入しておく
else
{
priceValue = 1;
}
}
//推測して使用するデータ
int itemId = 0;
string itemDefine = string.Empty;
string itemColorDefine = string.Empty;
int itemUsePossible = 1;
int tarinsflag = 0;
int rankaflag = 0;
int setItemOrder = 1;
//@②@ItemList.csv に @加えるデータ
int itemGroupId = 0;
int equip1 = 0;
int equip2 = 0;
int equip3 = 0;
int equip4 = 0;
int equip5 = 0;
int equip6 = 0;
int equip7 = 0;
int equip8 = 0;
int sellMoney = 0;
//@③@ItemData.csv から @加えるデータ
int statusHp = 0;
int statusSp = 0;
int statusAtk = 0;
int statusDef = 0;
int statusSpd = 0;
int statusCri = 0;
int statusAvd = 0;
int statusTolFire = 0;
int statusTolWater = 0;
int statusTolWind = 0;
int statusTolLight = 0;
int statusTolDark = 0;
int statusTolRes = 0;
int statusTolPrs = 0;
int statusTolMrs = 0;
int materialNameFirst = 0;
int payValueFirst = 0;
int materialNameSecond = 0;
int payValueSecond = 0;
if(defineName != string.Empty)
{
//定義名から取得 @①
GuildMaster.Item resultItem = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetItem(defineName);
// The item row is looked up by define name, and its id feeds both keys built below.
itemId = resultItem.id;
//ホールド数
//初期値
if(GuildMaster.ItemListManager.Instance.s_holdItem.Count != 0)
{
// The new hold number is one above the highest hold number already held, or 1 when nothing is
// held; held numbers 2, 5 and 7 give 8. Gaps left by removed items are never reused.
setItemOrder = GuildMaster.ItemListManager.Instance.s_holdItem.ToList().Max(x => x.Value.holdNumber) + 1;
}
//定義由来データの取得
itemColorDefine = itemId.ToString() + priceValue.ToString();
// Item-data rows are keyed by the item id followed by the price value as text, so id 15 with price
// 2 gives "152". The price argument therefore also selects which data row applies.
GuildMaster.ItemData resultItemData = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetItemDataList(itemColorDefine);
//定義名の上書き
//自分自身の@定義名 = ホールド数と商品のidを「_」で結合したもの
itemDefine = setItemOrder.ToString() + "_" + itemId.ToString();
//追加
{
#region ※②@ItemList.csv
//合否基準
itemUsePossible = 0;
tarinsflag = 0;
rankaflag = 0;
//③ItemData.csv からのデータ
itemGroupId = resultItem.groupid;
equip1 = resultItem.equippossible1;
equip2 = resultItem.equippossible2;
equip3 = resultItem.equippossible3;
equip4 = resultItem.equippossible4;
equip5 = resultItem.equippossible5;
equip6 = resultItem.equippossible6;
equip7 = resultItem.equippossible7;
equip8 = resultItem.equippossible8;
sellMoney = resultItemData.sellmoney;
//素材品２個前提
materialNameFirst = resultItemData.materialname1;
// Exactly two material name and pay value pairs are read from the data row.
payValueFirst = resultItemData.payvalue1;
materialNameSecond = resultItemData.materialname2;
payValueSecond = resultItemData.payvalue2;
//データの作成し、追加
GuildMaster.ItemList.S_HoldItem data = new GuildMaster.ItemList.S_HoldItem(setItemOrder, itemId, itemUsePossible, tarinsflag, rankaflag, priceValue, sellMoney, resultItemData.atk, resultItemData.def, itemGroupId, equip1, equip2, equip3, equip4, equip5, equip6, equip7, equip8, materialNameFirst, payValueFirst, materialNameSecond, payValueSecond);
// Both item dictionaries use the hold number and item id joined by an underscore as key, e.g.
// "8_15". Add throws if that key already exists.
GuildMaster.ItemListManager.Instance.s_holdItem.Add(itemDefine, data);
#endregion
/********************************************************************/
#region ※③ItemData.csv
#region【ステータス値】
statusHp = resultItemData.hp_max;
statusSp = resultItemData.sp_max;
statusAtk = resultItemData.atk;
statusDef = resultItemData.def;
statusSpd = resultItemData.spd;
statusCri = resultItemData.critical;
statusAvd = resultItemData.avoide;
#endregion
#region【属性】
statusTolFire = resultItemData.tol_fire;
statusTolWater = resultItemData.tol_water;
statusTolWind = resultItemData.tol_thunder;
statusTolLight = resultItemData.tol_light;
statusTolDark = resultItemData.tol_dark;
#endregion
#region【状態異常】
statusTolRes = resultItemData.tol_res;
statusTolPrs = resultItemData.tol_prs;
statusTolMrs = resultItemData.tol_mrs;
#endregion
//データの作成し、追加
GuildMaster.ItemList.S_HoldItemStatus holdItemData = new GuildMaster.ItemList.S_HoldItemStatus(setItemOrder, itemId, statusHp, statusSp, statusAtk, statusDef, statusSpd, statusCri, statusAvd, statusTolFire, statusTolWater, statusTolWind, statusTolLight, statusTolDark, statusTolRes, statusTolPrs, statusTolMrs);
// The status record uses the same key as the held item, so for items added here the two
// dictionaries stay paired entry for entry.
GuildMaster.ItemListManager.Instance.s_holdItemStatus.Add(itemDefine, holdItemData);
#endregion
//最大要素数を超えた場合
int maxItemValue = GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildMaxItemValue;
// Count is read after the add, so the flag goes up only once holdings exceed the guild's limit;
// with a limit of 30, the 31st item raises it. The flag is not cleared here. JumpGuildAnalysis,
// JumpGuildEventAnalysis and ReturnGuild read it to open the shop scene.
if(maxItemValue < ItemListManager.Instance.s_holdItem.Count)
{
GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag = true;
}
}
}
}
#endregion
#region ※BATTLE
/// <summary>
/// Handles \BATTLE("group", :label) by preparing a battle against a monster group and loading the
/// Battle scene. In three cases it records a jump to the label and returns without a battle: the
/// party is empty, the group is unknown, or all nine group positions are filled. Otherwise it fills
/// the per-battle data (result voices, turn count, damage copies, field enemies) and then builds
/// the battle command, which carries the label and the group id.
/// </summary>
public void BattleAnalysis(string nowViewLine)
{
splitLine = nowViewLine.Split(SplitKonma[0]);
splitLine[0] = splitLine[0].Replace("\\BATTLE(", string.Empty);
splitLine[(splitLine.Length - 1)] = splitLine[(splitLine.Length - 1)].Replace(")", string.Empty);
//1.モンスターグループ 2. :(無い場合は):)
string monGroupDefine = splitLine[0].Replace("\"", string.Empty);//モンスターグループdefineName
// Quotes and colons are both removed, so :"End" and End become the same label. splitLine[1] must
// exist, so the command needs two arguments.
string jumpLabel = splitLine[1].Replace("\"", string.Empty);//ジャンプ先ラベル
jumpLabel = jumpLabel.Replace(":", string.Empty);
//パーティチェック
List<GuildMaster.PartySetting.S_BattleParty> battleParty = GuildMaster.PartySettingManager.Instance.s_battleParty.FindAll(x => x.partyCharaId != -1);
// With no occupied slot, the script is redirected to the label instead of fighting.
if(battleParty.Count == 0)
{
const string slash = "/";
GlobalManager globalManager = GlobalManager.Instance;
// The label's script file comes from the global label table; the indexer throws if the label is
// not registered there.
string key = globalManager.GetAllGlobalLabel()[jumpLabel];
// The three properties set here are the only result of this early exit; no scene is loaded.
jumpScriptFileName = key;//スクリプトファイル名
jumpScriptLabelName = jumpLabel;//ジャンプ先ラベル名
scriptJumpFlag = true;//スクリプトジャンプフラグ
return;
}
//指定したモンスターグループが存在しているかチェック
MonsterGroup monsterGroupFind = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetMonsterGroup().Find(x => x.name == monGroupDefine);
// An unknown group name takes the same redirect as an empty party.
if(monsterGroupFind == null)
{
const string slash = "/";
GlobalManager globalManager = GlobalManager.Instance;
string key = globalManager.GetAllGlobalLabel()[jumpLabel];
jumpScriptFileName = key;//スクリプトファイル名
jumpScriptLabelName = jumpLabel;//ジャンプ先ラベル名
scriptJumpFlag = true;//スクリプトジャンプフラグ
return;
}
int monGroupId = monsterGroupFind.id;
//モンスター配置数チェック
if(monsterGroupFind.pos1_1 != string.Empty &&
monsterGroupFind.pos1_2 != string.Empty &&
monsterGroupFind.pos1_3 != string.Empty &&
monsterGroupFind.pos2_1 != string.Empty &&
monsterGroupFind.pos2_2 != string.Empty &&
monsterGroupFind.pos2_3 != string.Empty &&
monsterGroupFind.pos3_1 != string.Empty &&
monsterGroupFind.pos3_2 != string.Empty &&
monsterGroupFind.pos3_3 != string.Empty)
{
// This redirect happens only when all nine positions, pos1_1 through pos3_3, are non-empty. A
// group with any empty position goes on to the battle.
const string slash = "/";
GlobalManager globalManager = GlobalManager.Instance;
string key = globalManager.GetAllGlobalLabel()[jumpLabel];
jumpScriptFileName = key;//スクリプトファイル名
jumpScriptLabelName = jumpLabel;//ジャンプ先ラベル名
scriptJumpFlag = true;//スクリプトジャンプフラグ
return;
}
//NonChannelボイス再生フラグがオンならオフにする。
if(SingletonMonoBehaviour<AudioManager>.Instance.PlayNonChannelVoiceFlag)
{
// A voice still playing outside the channels is stopped before the scene change.
SingletonMonoBehaviour<AudioManager>.Instance.StopVoice_NonChannel();
}
//リザルトボイス保存領域のリセット
GuildMaster.DungeonManager.Instance.t_resultVoice.Clear();
// リザルトボイス取得
foreach(GuildMaster.PartySetting.S_BattleParty chara in battleParty)
{
if(chara.partyCharaId == -1)
{
continue;
}
// A character's result voice comes from the ImageGroup row whose id equals the party character id.
// Characters without such a row, or with an empty vo_result, add nothing, so t_resultVoice may end
// up empty.
ImageGroup resultRresult = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetImageGroup().Find(x => x.id == chara.partyCharaId);
if(resultRresult == null)
{
continue;
}
if(resultRresult.vo_result != string.Empty)
{
GuildMaster.DungeonSaveData.T_ResultVoice data = new GuildMaster.DungeonSaveData.T_ResultVoice(resultRresult.vo_result);
GuildMaster.DungeonManager.Instance.t_resultVoice.Add(data);
}
}
//バッドエンド条件取得
if(GuildMaster.DungeonManager.Instance.d_batendlist == null)
{
// Bad-end conditions are loaded when missing. They are loaded again when both the script label and
// the script name are empty.
GuildMaster.DungeonManager.Instance.SetBadEndList();
}
//データがない場合はもう一度データ取得をする
if(GuildMaster.DungeonManager.Instance.d_batendlist.scriptLabel == string.Empty &&
GuildMaster.DungeonManager.Instance.d_batendlist.scriptName == string.Empty)
{
GuildMaster.DungeonManager.Instance.SetBadEndList();
}
//バトルダメージ設定
if(GuildMaster.DungeonManager.Instance.s_battleDamage.Count == 0)
{
// Damage copies are made only while s_battleDamage is empty, so an already filled table is left
// untouched. Each slot is keyed by memberId and partyCharaId as text, and empty slots give "-1-1".
// Any slot without an s_damageStatus entry is skipped.
foreach(GuildMaster.PartySetting.S_BattleParty chara in GuildMaster.PartySettingManager.Instance.s_battleParty)
{
string key = chara.memberId.ToString() + chara.partyCharaId.ToString();
if(!GuildMaster.CharaStatusManager.Instance.s_damageStatus.ContainsKey(key))
{
continue;
}
GuildMaster.CharaStatus.S_DamageStatus damageData = GuildMaster.CharaStatusManager.Instance.s_damageStatus[key];
GuildMaster.DungeonSaveData.S_BattleDamage data = new GuildMaster.DungeonSaveData.S_BattleDamage(chara.memberId, chara.partyCharaId,
damageData.damageHpValue, damageData.damageSpValue);
GuildMaster.DungeonManager.Instance.s_battleDamage.Add(key, data);
// ダンジョン内で状態異常だったら変更
string key2 = chara.partyId.ToString() + chara.memberId.ToString() + chara.partyCharaId.ToString();
if(GuildMaster.DungeonManager.Instance.s_statusControl.ContainsKey(key2))
{
if(GuildMaster.DungeonManager.Instance.s_statusControl[key2].conditionStatus != (int)GuildMaster.CharaStatus.E_CONDITION.NOMAL)
{
GuildMaster.DungeonManager.Instance.s_statusControl[key2].conditionStatus = (int)GuildMaster.CharaStatus.E_CONDITION.NOMAL;
}
}
}
}
//逃げられるか取得
int isEscape = monsterGroupFind.escape;
// The group's escape value is passed to the battle settings unchanged.
GuildMaster.BattleSettingManager.Instance.Set_BattleEscape(isEscape);
//戦闘回数初期化
if(GuildMaster.BattleSettingManager.Instance.d_battleTurnCount == null)
{
// The turn counter object is created when missing and then set to 0 in either case, so every
// battle starts from turn 0.
GuildMaster.BattleSettingManager.Instance.Set_BattleTurnCount(0);
}
GuildMaster.BattleSettingManager.Instance.d_battleTurnCount.countTurnValue = 0;
//バトルBGMと背景のセット
string battleBgm = monsterGroupFind.battlebgm;
string battleBackGround = monsterGroupFind.battlebackground;
if(GuildMaster.BattleSettingManager.Instance.d_battleSetting == null)
{
// The settings object is created with empty values first, so the two assignments below always have
// a target.
GuildMaster.BattleSettingManager.Instance.Set_BattleSetting(string.Empty, string.Empty);
}
GuildMaster.BattleSettingManager.Instance.d_battleSetting.battlebgm = battleBgm;
GuildMaster.BattleSettingManager.Instance.d_battleSetting.battlebackground = battleBackGround;
//フィールドに残る敵リストを作成する。
//戦闘に待機しておいてリストを登録する。
#region フィールドに残る敵
//戦闘ごとにリセットされているが、ダンジョン内派戦闘ならば、残る
int floorId = 0;
// Enemy entries are recorded against the unit's current floor.
GuildMaster.DungeonSaveData.S_UnitPosition unitPosition = GuildMaster.DungeonManager.Instance.s_unitPosition;
floorId = unitPosition.dungeonFloorId;
int enemyTableId = 999;
Dictionary<string, GuildMaster.DungeonSaveData.D_EnemyList> dEnemyList = GuildMaster.DungeonManager.Instance.d_enemyList;
// Entries left by an earlier script battle carry tip id 999. They are collected into a separate
// list first because removing keys while enumerating the dictionary itself would throw.
List<KeyValuePair<string, GuildMaster.DungeonSaveData.D_EnemyList>> dungeonEnemyList = GuildMaster.DungeonManager.Instance.d_enemyList.Where(x => x.Value.tipIdValue == 999).ToList();
foreach(KeyValuePair<string, GuildMaster.DungeonSaveData.D_EnemyList> chara in dungeonEnemyList)
{
GuildMaster.DungeonManager.Instance.d_enemyList.Remove(chara.Key);
}
int encountTimeId = 1;
// A filled position becomes an enemy entry only when CheckEnemyPos accepts the group and the
// position's define name matches a monster. Positions are numbered 1 to 9 row by row, from pos1_1
// = 1 up to pos3_3 = 9.
if(GuildMaster.DungeonManager.Instance.CheckEnemyPos(monsterGroupFind))
{
//保存してあったデータから引用するために、
//セーブしておいた int buttleやMonsterに該当するデータをリストに保存していく。
List<GuildMaster.Monster> monsterList = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetMonster();//データベースは一回だけ
if(monsterGroupFind.pos1_1 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos1_1);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 1, encountTimeId, searchMonster);
// The key joins table id 999 and the entry's position as text, so position 5 gives "9995". Add
// throws if that key is already present.
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos1_2 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos1_2);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 2, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos1_3 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos1_3);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 3, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos2_1 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos2_1);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 4, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos2_2 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos2_2);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 5, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos2_3 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos2_3);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 6, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos3_1 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos3_1);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 7, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos3_2 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos3_2);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 8, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
if(monsterGroupFind.pos3_3 != string.Empty)
{
GuildMaster.Monster searchMonster = monsterList.Find(x => x.definename == monsterGroupFind.pos3_3);
if(searchMonster != null)
{
GuildMaster.DungeonSaveData.D_EnemyList resultData = GuildMaster.DungeonManager.Instance.GetEnemyList(floorId, enemyTableId, 9, encountTimeId, searchMonster);
string saveKey = enemyTableId.ToString() + resultData.positionValue.ToString();
GuildMaster.DungeonManager.Instance.d_enemyList.Add(saveKey, resultData);
}
}
}
#endregion
//ダンジョンダイアログリストをChara.s_Memberの情報をもとに設定する
GuildMaster.DungeonManager.Instance.SetStatusControl();
//戦闘コマンド
GuildMaster.BattleSetting.D_BattleCommand battleCommandData = new GuildMaster.BattleSetting.D_BattleCommand(jumpLabel, monGroupId);
GuildMaster.BattleSettingManager.Instance.SetBattleCommand(battleCommandData);
//エンカウントモンスター
LoadSceneParam.Instance.encountMonsterTipid = 999;
//戦闘シーンに移動する。
SceneManager.Instance.LoadScene("Battle");
}
#endregion
#region ※JUMPGUILD
/// <summary>
/// Handles \JUMPGUILD(flag) by returning to the guild scene. Only the integer 1 advances the week;
/// empty text, non-numeric text and any other number keep the current week. The guild scene is
/// requested first, and later branches may request another scene after it.
/// </summary>
public void JumpGuildAnalysis(string nowViewLine)
{
string string01 = nowViewLine.Replace("\\JUMPGUILD(", string.Empty);
string string02 = string01.Replace(")", string.Empty);
int timeChangeFlag = 0;
bool timeChange = false;
if(string02 != string.Empty)
{
if(int.TryParse(string02, out timeChangeFlag))
{
if(timeChangeFlag == 1)
{
timeChange = true;
}
else
{
timeChange = false;
}
}
}
else
{
timeChange = false;
}
//ギルドシーンに移動する。
//NonChannelボイス再生フラグがオンならオフにする。
if(SingletonMonoBehaviour<AudioManager>.Instance.PlayNonChannelVoiceFlag)
{
SingletonMonoBehaviour<AudioManager>.Instance.StopVoice_NonChannel();
}
// This guild request comes before the week logic. Any branch below that requests no scene leaves
// this request as the result.
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
GameManager.Instance.WrapperManager.WaitWrapper.WaitCancel();
//ギルドシーンに行く前にこちらのメソッドに行く。
if(timeChange)
{
// Week-advance path: the same bookkeeping sequence as ReturnGuild, without its dungeon-data reset
// and backpack check.
AdventureController.GetMessageWindow().FacePanelRemove();
LoadSceneParam.Instance.isAddWeek = true;
LoadSceneParam.Instance.isGuildUpdate = true;
SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(false);
GuildMaster.CharaStatusManager.Instance.ReturnGuildSetDamageStatus();
GuildMaster.GuildStatusManager.Instance.AdvanceGuildNowDate();
GuildMaster.QuestManager.Instance.SetQuestSet();
GuildMaster.GuildStatusManager.Instance.SetGuildEventChara();
GuildMaster.CharaStatusManager.Instance.SetHireChara();
GuildMaster.CharaStatusManager.Instance.ResetHireNewFlag();
GuildMaster.ItemListManager.Instance.ResetItemNewFlag();
}
else
{
// Same-week path: refreshes variables, the shop list, quests and side quests. When the item-limit
// flag is up, a shop scene request follows the guild one. The method then ends before any report
// check.
GuildMaster.GuildStatusManager.Instance.ChangeVariableValue();
GuildMaster.ItemListManager.Instance.SetAddShopList();
GuildMaster.QuestManager.Instance.SetQuestSet();
GuildMaster.QuestManager.Instance.SetSideQuestSet();
GuildMaster.CharaStatusManager.Instance.SetSecondWeekLater();
if(GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
{
SceneManager.Instance.SetScene(new GuildMaster.ShopSceneController(), SceneManager.FadeType.Black);
}
return;
}
// Report order after a week change is: the first cleared quest still in s_questOrder opens the
// quest report; otherwise pending side-quest reports; otherwise the week's script label; otherwise
// the shop over the guild when items exceed the limit.
GuildMaster.QuestManager.Instance.SetQuestClear();
// A copy of the dictionary is iterated, and the loop ends with a return at the first match.
List<KeyValuePair<int, GuildMaster.QuestSaveData.S_QuestClear>> questClearList = GuildMaster.QuestManager.Instance.s_questClear.ToList();
foreach(KeyValuePair<int, GuildMaster.QuestSaveData.S_QuestClear> chara in questClearList)
{
if(chara.Value.isClearFlag == 1 &&
GuildMaster.QuestManager.Instance.s_questOrder.ContainsKey(chara.Value.questId))
{
SceneManager.Instance.SetScene(new GuildMaster.QuestReportSceneController(), SceneManager.FadeType.Black);
return;
}
}
if(GuildMaster.QuestManager.Instance.d_sideQuestReport.Count > 0)
{
SceneManager.Instance.SetScene(new GuildMaster.SidequestReportSceneController(), SceneManager.FadeType.Black);
}
else if(GuildMaster.GuildStatusManager.Instance.s_guildNowDate.gildGoLabel != string.Empty)
{
ScriptCheckParser scriptCheck = new ScriptCheckParser();
// When the label's script passes CheckScriptParser, the adventure scene is entered. When it fails
// and the item flag is down, no further scene is requested and the earlier guild request remains.
if(scriptCheck.CheckScriptParser(GuildMaster.GuildStatusManager.Instance.s_guildNowDate.gildGoLabel))
{
GuildMaster.GuildStatusManager.Instance.ChangeSceneAdventure(string.Empty, string.Empty, false);
}
else if(GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
{
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
SceneManager.Instance.AddScene(new GuildMaster.ShopSceneController(), true, true);
}
}
else if(GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
{
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
SceneManager.Instance.AddScene(new GuildMaster.ShopSceneController(), true, true);
}
}
#endregion
#region ※ADDRESOURCE
/// <summary>
/// Handles \ADDRESOURCE("name", amount) by adding a signed amount to a guild resource and clamping
/// the result. The GOLD key is kept within 0 to 999999 and every other resource within 0 to 999;
/// for example, 990 + 20 becomes 999 and 5 - 10 becomes 0. The resource indexer throws for an
/// unknown name, and int.Parse throws on a non-numeric amount.
/// </summary>
public void AddResourceAnalysis(string nowViewLine)
{
splitLine = nowViewLine.Split(SplitKonma[0]);
splitLine[0] = splitLine[0].Replace("\\ADDRESOURCE(", string.Empty);
splitLine[(splitLine.Length - 1)] = splitLine[(splitLine.Length - 1)].Replace(")", string.Empty);
//1_資源のデータ名 2_増加数
const int LIMITED = 999;
const string GOLD = "R_金";
const int GOLDMAX = 999999;
string string03 = splitLine[0].Replace("\"", string.Empty);
int value = int.Parse(splitLine[1]);
int nowlValue = GuildMaster.GuildStatusManager.Instance.s_guildResourceItem[string03].resouceValue;
int setValue = nowlValue + value;
//上限関係
if(string03 != GOLD)
{
if(setValue > LIMITED)
{
setValue = LIMITED;
}
else if(setValue < 0)
{
setValue = 0;
}
}
else
{
if(setValue > GOLDMAX)
{
setValue = GOLDMAX;
}
else if(setValue < 0)
{
setValue = 0;
}
}
GuildMaster.GuildStatusManager.Instance.s_guildResourceItem[string03].resouceValue = setValue;
}
#endregion
#region ※ADDSTATUS
/// <summary>
/// Handles \ADDSTATUS(name, sign, points, limit) by recording one status change in d_addStatusValue
/// and then calling Set_AddStatusChara. Any of the four arguments may be quoted; quotes are removed
/// before use. A limit of 0 records nothing. The sign text is stored as given and is not checked
/// here.
/// </summary>
public void AddStatusAnalysis(string nowViewLine)
{
splitLine = nowViewLine.Split(SplitKonma[0]);
splitLine[0] = splitLine[0].Replace("\\ADDSTATUS(", string.Empty);
splitLine[(splitLine.Length - 1)] = splitLine[(splitLine.Length - 1)].Replace(")", string.Empty);
//1_状態名 2_―(下がる)/+(上がる) 3_増減ポイント 4_上限値
if(splitLine[0].Contains("\""))
{
splitLine[0] = splitLine[0].Replace("\"", string.Empty);
}
string changeStatus = splitLine[0];
if(splitLine[1].Contains("\""))
{
splitLine[1] = splitLine[1].Replace("\"", string.Empty);
}
string plusOrMinus = splitLine[1];
if(splitLine[2].Contains("\""))
{
splitLine[2] = splitLine[2].Replace("\"", string.Empty);
}
int changeValue = int.Parse(splitLine[2]);
if(splitLine[3].Contains("\""))
{
splitLine[3] = splitLine[3].Replace("\"", string.Empty);
}
int maxValue = int.Parse(splitLine[3]);
//値が0の時には処理を終わる
if(maxValue == 0)
{
return;
}
// A new id is one above the highest statusId in the list, or 1 when the list is empty; ids 1 and 4
// give 5.
int resultInnerIdValue = 1;
if(GuildMaster.DungeonManager.Instance.d_addStatusValue.Count != 0)
{
resultInnerIdValue = GuildMaster.DungeonManager.Instance.d_addStatusValue.Max(x => x.statusId) + 1;
}
GuildMaster.DungeonSaveData.D_AddStatusValue resultData = new GuildMaster.DungeonSaveData.D_AddStatusValue(resultInnerIdValue,
changeStatus, plusOrMinus, changeValue, maxValue);
GuildMaster.DungeonManager.Instance.d_addStatusValue.Add(resultData);
// Called after the add, so it sees the new entry.
GuildMaster.DungeonManager.Instance.Set_AddStatusChara();
}
#endregion
#region ※SETDUNGEON
/// <summary>
/// Handles \SETDUNGEON("define") by selecting the dungeon and then marking the jump-floor entry for
/// that dungeon's floor as cleared. When no jump-floor entry has that floor id, the selection still
/// stands and nothing is marked.
/// </summary>
public void SetDungeonAnalysis(string nowViewLine)
{
string string01 = nowViewLine.Replace("\\SETDUNGEON(", string.Empty);
string string02 = string01.Replace(")", string.Empty);
string dungeonDefine = string02.Replace("\"", string.Empty);
GuildMaster.DungeonManager.Instance.SetDungeon(dungeonDefine);
//Dungeonから@dungeonIdを取り出し
GuildMaster.Dungeon dungeonTable = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetDungeon(dungeonDefine);
int dungeonFloorId = dungeonTable.floorid;
//dungeonTableから@dungeonIdが合致するものを見つける
GuildMaster.DungeonSaveData.D_JumpFloorList hitDungeonTable = GuildMaster.DungeonManager.Instance.d_jumpFloorList.Find(x => x.floorId == dungeonFloorId);
if(hitDungeonTable == null)
{
return;
}
//見つけたデータの クリアフラグを 1 にする
int resultIndex = GuildMaster.DungeonManager.Instance.d_jumpFloorList.IndexOf(hitDungeonTable);
hitDungeonTable.isClearFlag = 1;
GuildMaster.DungeonManager.Instance.d_jumpFloorList[resultIndex] = hitDungeonTable;
}
#endregion
#region ※ADDWEEK
public void AddWeekAnalysis(string nowViewLine) {
string string01 = nowViewLine.Replace("\\ADDWEEK(", string.Empty);
string string02 = string01.Replace(")", string.Empty);
int week = int.Parse(string02);
}
#endregion
#region ※JUMPGUILDEVENT
/// <summary>
/// Handles \JUMPGUILDEVENT(id). It resets dungeon data, marks the event as read, sets the event
/// character's eventDispFlag to 0, appends the event to s_EventReading and returns to the guild
/// scene. The shop is added over the guild when the item-limit flag is up. Unlike JUMPGUILD, this
/// command never advances the week. int.Parse throws on a non-numeric id.
/// </summary>
public void JumpGuildEventAnalysis(string nowViewLine)
{
string string01 = nowViewLine.Replace("\\JUMPGUILDEVENT(", string.Empty);
string string02 = string01.Replace(")", string.Empty);
GuildMaster.DungeonManager.Instance.ResetDataList(true);
int eventId = int.Parse(string02);
GuildMaster.GuildStatusManager.Instance.d_EventList[eventId].eventReadFlag = 1;
// The event's eventCharaId selects which guild event character entry is updated.
int charaId = GuildMaster.GuildStatusManager.Instance.d_EventList[eventId].eventCharaId;
GuildMaster.GuildStatusManager.Instance.s_guildEventChara[charaId].eventDispFlag = 0;
GuildMaster.GuildStatus.S_EventReading eventReading = new GuildMaster.GuildStatus.S_EventReading(eventId);
GuildMaster.GuildStatusManager.Instance.s_EventReading.Add(eventReading);
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
//ボイスを止める
//NonChannelボイス再生フラグがオンならオフにする。
if(SingletonMonoBehaviour<AudioManager>.Instance.PlayNonChannelVoiceFlag)
{
SingletonMonoBehaviour<AudioManager>.Instance.StopVoice_NonChannel();
}
if(GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
{
SceneManager.Instance.AddScene(new GuildMaster.ShopSceneController(), true, true);
}
}
#endregion
#region ※EXPENDSTATUS
/// <summary>
/// Handles \EXPENDSTATUS(status, target, percent) by changing HP or SP by a percentage of a base
/// value. "HP" selects HP and any other status text selects SP. "all" applies the change to every
/// party slot; any other target applies it to one random occupied slot. A positive percent lowers
/// the recorded damage and a negative one raises it.
/// </summary>
public void ExpendStatusAnalysis(string nowViewLine)
{
splitLine = nowViewLine.Split(SplitKonma[0]);
splitLine[0] = splitLine[0].Replace("\\EXPENDSTATUS(", string.Empty);
splitLine[(splitLine.Length - 1)] = splitLine[(splitLine.Length - 1)].Replace(")", string.Empty);
//プレイヤーステータスパーセンテージ
if(splitLine[0].Contains("\""))
{
splitLine[0] = splitLine[0].Replace("\"", string.Empty);
}
string changeStatus = splitLine[0];
if(splitLine[1].Contains("\""))
{
splitLine[1] = splitLine[1].Replace("\"", string.Empty);
}
string targetValue = splitLine[1];
if(splitLine[2].Contains("\""))
{
splitLine[2] = splitLine[2].Replace("\"", string.Empty);
}
int changevalue = int.Parse(splitLine[2]);
GuildMaster.DungeonSaveData.D_ExpendStatusValue resultData = new GuildMaster.DungeonSaveData.D_ExpendStatusValue(targetValue, changeStatus,
changevalue);
// The new entry is handed to Set_ExpendStatusValue. The loop below applies whatever
// d_expendStatusValue then holds, and the list is cleared at the end.
GuildMaster.DungeonManager.Instance.Set_ExpendStatusValue(resultData);
//メンバー
//ダンジョン以外だと、ステータスが消えないから、注意
if(GuildMaster.DungeonManager.Instance.d_expendStatusValue.Count != 0)
{
foreach(GuildMaster.DungeonSaveData.D_ExpendStatusValue chara in GuildMaster.DungeonManager.Instance.d_expendStatusValue)
{
if(chara.targetValue == "all")
{
// Every slot is visited, including empty ones. A slot whose keys are absent from the tables is
// skipped by the checks below.
foreach(GuildMaster.PartySetting.S_BattleParty battleChara in GuildMaster.PartySettingManager.Instance.s_battleParty)
{
// Converts the integer percent to a fraction: 25 becomes 0.25 and -50 becomes -0.5.
float changePercentage = chara.changeValue / 100f;
if(chara.changeStatus == "HP")
{
// A dungeonFloorId other than -1 selects DungeonManager's damage and status tables. A value of -1
// selects CharaStatusManager's tables.
if(GuildMaster.DungeonManager.Instance.s_unitPosition.dungeonFloorId != -1)
{
//バトルで使用しているリスト
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
// The damage table is keyed by memberId and partyCharaId, and the status table by partyId,
// memberId and partyCharaId, all joined as text.
string statusKey = battleChara.partyId.ToString() + battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.DungeonManager.Instance.s_battleDamage.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.DungeonManager.Instance.s_statusControl.ContainsKey(statusKey))
{
continue;
}
GuildMaster.DungeonSaveData.S_StatusControl statusValue = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey];
// The base is current HP from the status-control entry. A result strictly between 0 and 1 becomes
// 1, and one strictly between -1 and 0 becomes -1, so a non-zero percent of a non-zero base always
// moves at least one point. Larger values are truncated toward zero by the int cast, so 2.7 gives
// 2.
float nowStatus = statusValue.nowHpValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
int oldDamageValue = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey].nowHpValue;
// Worked example: base 80 and percent 25 give 20, so damage 30 becomes 10. Percent -50 gives -40,
// so damage 50 would become 90; that is above 80, so it is cut to 79. Damage below 0 is raised to
// 0.
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue -= (int)nowStatus;
if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue > oldDamageValue)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue = oldDamageValue - 1;
}
else if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue < 0)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue = 0;
}
//ステータス異常の治療
if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue <= oldDamageValue &&
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue > 0)
{
// A remaining abnormal condition is reset to NOMAL only when damage after the change is above 0
// and not above the base. This happens only in the dungeon HP branches.
if(statusValue.conditionStatus != (int)GuildMaster.CharaStatus.E_CONDITION.NOMAL)
{
GuildMaster.DungeonManager.Instance.s_statusControl[statusKey].conditionStatus
= (int)GuildMaster.CharaStatus.E_CONDITION.NOMAL;
}
}
}
else
{
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.CharaStatusManager.Instance.s_damageStatus.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(statusKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic.ContainsKey(statusKey))
{
continue;
}
GuildMaster.CharaStatus.S_MemberChara memberData = GuildMaster.CharaStatusManager.Instance.s_memberCharaDic[statusKey];
GuildMaster.CharaStatus.S_StatusChangeValue statusData = GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic[statusKey];
// The guild-side base is current HP plus extra HP from the status-change values, capped at 999 and
// set to 1 when negative; 950 + 80 gives 999.
int nowValue = memberData.nowHpValue + statusData.extHpValue;
if(nowValue > 999)
{
nowValue = 999;
}
else if(nowValue < 0)
{
nowValue = 1;
}
float nowStatus = nowValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue -= (int)nowStatus;
if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue > nowValue)
{
// Same rounding and clamping as the dungeon branch, applied to s_damageStatus with this base. No
// condition is cleared on this side.
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue = nowValue - 1;
}
else if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue < 0)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue = 0;
}
}
}
else
{
if(GuildMaster.DungeonManager.Instance.s_unitPosition.dungeonFloorId != -1)
{
//バトルで使用しているリスト
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.partyId.ToString() + battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.DungeonManager.Instance.s_battleDamage.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.DungeonManager.Instance.s_statusControl.ContainsKey(statusKey))
{
continue;
}
GuildMaster.DungeonSaveData.S_StatusControl statusValue = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey];
// SP counterpart of the dungeon HP branch: nowSpValue is the base, damageSpValue is the value
// changed, and no condition is cured.
float nowStatus = statusValue.nowSpValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
int oldDamageValue = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey].nowSpValue;
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue -= (int)nowStatus;
if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue > oldDamageValue)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue = oldDamageValue - 1;
}
else if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue < 0)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue = 0;
}
}
else
{
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.CharaStatusManager.Instance.s_damageStatus.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(statusKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic.ContainsKey(statusKey))
{
continue;
}
GuildMaster.CharaStatus.S_MemberChara memberData = GuildMaster.CharaStatusManager.Instance.s_memberCharaDic[statusKey];
GuildMaster.CharaStatus.S_StatusChangeValue statusData = GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic[statusKey];
// Guild-side SP base is current SP plus extra SP, with the same 999 cap and the same negative-to-1
// rule as HP.
int nowValue = memberData.nowSpValue + statusData.extSpValue;
if(nowValue > 999)
{
nowValue = 999;
}
else if(nowValue < 0)
{
nowValue = 1;
}
float nowStatus = nowValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue -= (int)nowStatus;
if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue > nowValue)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue = nowValue - 1;
}
else if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue < 0)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue = 0;
}
}
}
}
}
else
{
//バトルで使用しているリスト
List<GuildMaster.PartySetting.S_BattleParty> battleParty = GuildMaster.PartySettingManager.Instance.s_battleParty.FindAll(x => x.partyCharaId != -1);
// Single-target entries draw only from occupied slots. When there are none, this entry is skipped
// and the next pending entry is processed.
if(battleParty.Count == 0)
{
continue;
}
// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Count - 1.
int ranNum = UnityEngine.Random.Range(0, battleParty.Count);
GuildMaster.PartySetting.S_BattleParty battleChara = battleParty[ranNum];
//リストから探す。
float changePercentage = chara.changeValue / 100f;
// The four branches below repeat the all-target formulas for the chosen slot. Here a failed key
// check continues with the next pending entry, not the next slot.
if(chara.changeStatus == "HP")
{
if(GuildMaster.DungeonManager.Instance.s_unitPosition.dungeonFloorId != -1)
{
//バトルで使用しているリスト
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.partyId.ToString() + battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.DungeonManager.Instance.s_battleDamage.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.DungeonManager.Instance.s_statusControl.ContainsKey(statusKey))
{
continue;
}
GuildMaster.DungeonSaveData.S_StatusControl dungeonData = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey];
float nowStatus = dungeonData.nowHpValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
int oldDamageValue = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey].nowHpValue;
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue -= (int)nowStatus;
if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue > oldDamageValue)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue = oldDamageValue - 1;
}
else if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue < 0)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue = 0;
}
//ステータス異常の治療
if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue <= oldDamageValue &&
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageHpValue > 0)
{
if(dungeonData.conditionStatus != (int)GuildMaster.CharaStatus.E_CONDITION.NOMAL)
{
GuildMaster.DungeonManager.Instance.s_statusControl[statusKey].conditionStatus
= (int)GuildMaster.CharaStatus.E_CONDITION.NOMAL;
}
}
}
else
{
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.CharaStatusManager.Instance.s_damageStatus.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(statusKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic.ContainsKey(statusKey))
{
continue;
}
GuildMaster.CharaStatus.S_MemberChara memberData = GuildMaster.CharaStatusManager.Instance.s_memberCharaDic[statusKey];
GuildMaster.CharaStatus.S_StatusChangeValue statusData = GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic[statusKey];
int nowValue = memberData.nowHpValue + statusData.extHpValue;
if(nowValue > 999)
{
nowValue = 999;
}
else if(nowValue < 0)
{
nowValue = 1;
}
float nowStatus = nowValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue -= (int)nowStatus;
if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue > nowValue)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue = nowValue - 1;
}
else if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue < 0)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageHpValue = 0;
}
}
}
else
{
if(GuildMaster.DungeonManager.Instance.s_unitPosition.dungeonFloorId != -1)
{
//バトルで使用しているリスト
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.partyId.ToString() + battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.DungeonManager.Instance.s_battleDamage.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.DungeonManager.Instance.s_statusControl.ContainsKey(statusKey))
{
continue;
}
GuildMaster.DungeonSaveData.S_StatusControl dungeonData = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey];
//リストから探す。
float nowStatus = dungeonData.nowSpValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
int oldDamageValue = GuildMaster.DungeonManager.Instance.s_statusControl[statusKey].nowSpValue;
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue -= (int)nowStatus;
if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue > oldDamageValue)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue = oldDamageValue - 1;
}
else if(GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue < 0)
{
GuildMaster.DungeonManager.Instance.s_battleDamage[damageKey].damageSpValue = 0;
}
}
else
{
string damageKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
string statusKey = battleChara.memberId.ToString() + battleChara.partyCharaId.ToString();
if(!GuildMaster.CharaStatusManager.Instance.s_damageStatus.ContainsKey(damageKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(statusKey))
{
continue;
}
if(!GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic.ContainsKey(statusKey))
{
continue;
}
GuildMaster.CharaStatus.S_MemberChara memberData = GuildMaster.CharaStatusManager.Instance.s_memberCharaDic[statusKey];
GuildMaster.CharaStatus.S_StatusChangeValue statusData = GuildMaster.CharaStatusManager.Instance.s_statusChangeValueDic[statusKey];
int nowValue = memberData.nowSpValue + statusData.extSpValue;
if(nowValue > 999)
{
nowValue = 999;
}
else if(nowValue < 0)
{
nowValue = 1;
}
float nowStatus = nowValue * changePercentage;
if(nowStatus < 1f && nowStatus > 0f)
{
nowStatus = 1f;
}
if(nowStatus > -1f && nowStatus < -0f)
{
nowStatus = -1f;
}
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue -= (int)nowStatus;
if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue > nowValue)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue = nowValue - 1;
}
else if(GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue < 0)
{
GuildMaster.CharaStatusManager.Instance.s_damageStatus[damageKey].damageSpValue = 0;
}
}
}
}
}
}
// Emptied after processing so that a later EXPENDSTATUS does not apply these entries again.
GuildMaster.DungeonManager.Instance.d_expendStatusValue.Clear();
}
#endregion
#region ※RETURNTODUNGEON(0:ダンジョンに戻る、1:ギルドに戻り時間を進める)
/// <summary>
/// Handles \RETURNTODUNGEON(flag). A flag of 0 applies in-game flags to dungeon events and locks,
/// then goes back to the dungeon search scene. A flag of 1 removes the face panel and runs
/// ReturnGuild. Any other number only stops the non-channel voice, and int.Parse throws on
/// non-numeric text.
/// </summary>
public void ReturnDungeonAnalysis(string nowViewLine)
{
string string01 = nowViewLine.Replace("\\RETURNTODUNGEON(", string.Empty);
string string02 = string01.Replace(")", string.Empty);
int returnFlag = int.Parse(string02);
//NonChannelボイス再生フラグがオンならオフにする。
if(SingletonMonoBehaviour<AudioManager>.Instance.PlayNonChannelVoiceFlag)
{
SingletonMonoBehaviour<AudioManager>.Instance.StopVoice_NonChannel();
}
if(returnFlag == 0)
{
GlobalManager globalManager = GlobalManager.Instance;
//ダンジョン用のフラグをリセット
foreach(GuildMaster.DungeonSaveData.D_DungeonEventList chara in GuildMaster.DungeonManager.Instance.d_dungeonEventList)
{
// An event counts as cleared when its requireflag exists among the in-game variables and the
// stored value equals IngameValueType.ON. int.Parse throws if that stored value is not numeric.
if(globalManager.GetAllIngames().ContainsKey(chara.requireflag))
{
int allIngamesValue = int.Parse(globalManager.GetAllIngames()[chara.requireflag]);
if(allIngamesValue == (int)IngameValueType.ON)
{
chara.clearFlag = 1;
}
}
}
List<GuildMaster.DungeonCell> dungeonCell = GuildMaster.DataBaseHolder_GuildMaster.Instance.GetDungeonCell();
foreach(GuildMaster.DungeonSaveData.D_LockList data in GuildMaster.DungeonManager.Instance.d_lockList)
{
// Each lock entry is matched to the dungeon cell with the same floor id and tile id. When the
// cell's lock flag is ON, the entry takes the cell's unlock message and is marked cleared.
List<GuildMaster.DungeonCell> dung = dungeonCell.FindAll(x => x.floorid == data.dungeonFloorId);
GuildMaster.DungeonCell dun = dung.Find(x => x.tiledid == data.tipIdValue);
if(globalManager.GetAllIngames().ContainsKey(dun.lock_flg))
{
int allIngamesValue = int.Parse(globalManager.GetAllIngames()[dun.lock_flg]);
if(allIngamesValue == (int)IngameValueType.ON)
{
data.dispMassage = dun.unlock_message;
data.clearFlag = 1;
}
}
}
//現在位置の取得
int floorId = GuildMaster.DungeonManager.Instance.s_unitPosition.dungeonFloorId;
int positionValue = GuildMaster.DungeonManager.Instance.s_unitPosition.dungeonPositionValue;
// The dungeon is rebuilt only when LoadFromAdvResetDataList returns true. Otherwise the existing
// dungeon data is kept, and only the map and the scene are set.
if(GuildMaster.DungeonManager.Instance.LoadFromAdvResetDataList())
{
GuildMaster.DungeonManager.Instance.Set_SelectDungeon(floorId);
GuildMaster.DungeonManager.Instance.ResetDataList(false);
GuildMaster.DungeonManager.Instance.SelectDungeon(floorId);
//プレイヤーステータスの設定
GuildMaster.DungeonManager.Instance.SetStatusControl();
GuildMaster.DungeonManager.Instance.Set_SaveUnitPosition(floorId, positionValue);
}
SelectMap.Set(floorId);
//スクリプトからダンジョンシーン移動であることを移動するためのフラグ
LoadSceneParam.Instance.isFromDungeonEvent = true;
//ダンジョンフィールドシーンに移動する。
SceneManager.Instance.LoadScene("DungeonSearch");
}
//ギルドシーンに移動
else if(returnFlag == 1)
{
//ギルドシーンへの移動のメソッドにつなぐ
AdventureController.GetMessageWindow().FacePanelRemove();
ReturnGuild();
}
}
/// <summary>
/// Back to the guild with the week ended (\RETURNTODUNGEON(1), and leaving the dungeon): the loot
/// is judged when the backpack holds any, otherwise the quest and side-quest reports, the week's
/// story, the forced shop or the guild follow.
/// </summary>
public void ReturnGuild()
{
// The week-change bookkeeping runs before any scene is chosen, so every report or shop scene below
// sees the advanced date and the refreshed quests.
LoadSceneParam.Instance.isAddWeek = true;
LoadSceneParam.Instance.isGuildUpdate = true;
SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(false);
GuildMaster.CharaStatusManager.Instance.ReturnGuildSetDamageStatus();
GuildMaster.GuildStatusManager.Instance.AdvanceGuildNowDate();
GuildMaster.QuestManager.Instance.SetQuestSet();
GuildMaster.GuildStatusManager.Instance.SetGuildEventChara();
GuildMaster.CharaStatusManager.Instance.SetHireChara();
GuildMaster.CharaStatusManager.Instance.ResetHireNewFlag();
GuildMaster.ItemListManager.Instance.ResetItemNewFlag();
GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
GuildMaster.DungeonManager.Instance.ResetDataList(true);
//確認できない所で、バッグリストがのこっているなら、整理に行く。
if(GuildMaster.BattleSettingManager.Instance.s_backpackList.Count != 0)
{
// Backpack contents take priority: the judge scene opens, and SetQuestClear and the report checks
// are skipped.
SceneManager.Instance.SetScene(new GuildMaster.JudgeSceneController(), SceneManager.FadeType.Black);
return;
}
// The report order matches JumpGuildAnalysis, except that every outcome here requests a scene,
// ending with the plain guild scene.
GuildMaster.QuestManager.Instance.SetQuestClear();
List<KeyValuePair<int, GuildMaster.QuestSaveData.S_QuestClear>> questClearList = GuildMaster.QuestManager.Instance.s_questClear.ToList();
foreach(KeyValuePair<int, GuildMaster.QuestSaveData.S_QuestClear> chara in questClearList)
{
if(chara.Value.isClearFlag == 1 &&
GuildMaster.QuestManager.Instance.s_questOrder.ContainsKey(chara.Value.questId))
{
SceneManager.Instance.SetScene(new GuildMaster.QuestReportSceneController(), SceneManager.FadeType.Black);
return;
}
}
if(GuildMaster.QuestManager.Instance.d_sideQuestReport.Count > 0)
{
SceneManager.Instance.SetScene(new GuildMaster.SidequestReportSceneController(), SceneManager.FadeType.Black);
}
else if(GuildMaster.GuildStatusManager.Instance.s_guildNowDate.gildGoLabel != string.Empty)
{
ScriptCheckParser scriptCheck = new ScriptCheckParser();
if(scriptCheck.CheckScriptParser(GuildMaster.GuildStatusManager.Instance.s_guildNowDate.gildGoLabel))
{
GuildMaster.GuildStatusManager.Instance.ChangeSceneAdventure(string.Empty, string.Empty, false);
}
else if(GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
{
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
SceneManager.Instance.AddScene(new GuildMaster.ShopSceneController(), true, true);
}
else
{
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
}
return;
}
else if(GuildMaster.GuildStatusManager.Instance.s_guildNowStatus.gildSetItemFlag)
{
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
SceneManager.Instance.AddScene(new GuildMaster.ShopSceneController(), true, true);
}
else
{
SceneManager.Instance.SetScene(new GuildMaster.GuildSceneController(), SceneManager.FadeType.Black);
}
}
#endregion
#region ※GetQuestOrder(@other 中身は @使う無し)
/// <summary>
/// Evaluates a condition line such as if( GetQuestOrder(12) == 1 ). Removing the prefix and every
/// closing parenthesis leaves "12 == 1 ", and the first space-separated token, 12, is the quest id.
/// Returns 1 when that id is a key of s_questOrder and 0 otherwise; int.Parse throws if the first
/// token is not a number.
/// </summary>
public int GetQuestOrderAnalysis(string nowViewLine)
{
string string01 = nowViewLine.Replace("if( GetQuestOrder(", string.Empty);
string string02 = string01.Replace(")", string.Empty);
string[] splitData = string02.Split(SplitHalfSpace[0]);
int questId = int.Parse(splitData[0]);
const int IFFALSE = 0;
const int IFTRUE = 1;
int resultValue = IFFALSE;
Dictionary<int, GuildMaster.QuestSaveData.S_QuestOrder> questOrder = GuildMaster.QuestManager.Instance.s_questOrder;
if(questOrder.ContainsKey(questId))
{
resultValue = IFTRUE;
}
else
{
resultValue = IFFALSE;
}
return resultValue;
}
#endregion
#region ※GetMonthValue(@other 中身は @使う無し)
/// <summary>
/// Returns the current guild month; the line argument is ignored.
/// </summary>
public int GetMonthValueAnalysis(string nowViewLine)
{
return GuildMaster.GuildStatusManager.Instance.s_guildNowDate.gildNowMonth;
}
#endregion
#region ※GetWeekValue(@other 中身は @使う無し)
/// <summary>
/// Returns the current guild week; the line argument is ignored.
/// </summary>
public int GetWeekValueAnalysis(string nowViewLine)
{
return GuildMaster.GuildStatusManager.Instance.s_guildNowDate.gildNowWeek;
}
#endregion
#region ※GetMoneyValue(@other 中身は @使う無し)
/// <summary>
/// Returns the gold amount from the same resource table that ADDRESOURCE updates; the indexer
/// throws if there is no gold entry.
/// </summary>
public int GetMoneyValueAnalysis(string nowViewLine)
{
const string GOLD = "R_金";
return GuildMaster.GuildStatusManager.Instance.s_guildResourceItem[GOLD].resouceValue;
}
#endregion
}
}
