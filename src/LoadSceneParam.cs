using CaltaDex.AdvSystem;
using GuildMaster;

/// <summary>
/// シーン遷移で渡す情報.
/// </summary>
public class LoadSceneParam
{
    /// <summary>
    /// Instance.
    /// </summary>
    public static readonly LoadSceneParam Instance = new LoadSceneParam();

    /// <summary>
    /// 冒険者一覧で選んだキャラクターの画像番号.
    /// </summary>
    public int advListCharaClickNumber = 0;

    /// <summary>
    /// 生成所で選んだキャラクターの画像番号.
    /// </summary>
    public int employCharaClickNumber = 0;

    /// <summary>
    /// キャラクター生成から戻ってきたかどうか.
    /// </summary>
    public bool isEmployKoyou = false;

    /// <summary>
    /// パーティ編成のキャラ詳細から来たかどうか.
    /// </summary>
    public bool isPartyCharaDetail = false;

    /// <summary>
    /// ギルド画面に戻る際にギルドシーンの更新を行うか.
    /// </summary>
    public bool isGuildUpdate = false;

    /// <summary>
    /// ギルド画面のイベント開始時にキャラアイコンの表示を行うか.
    /// </summary>
    public bool isGuildEventCharaIconUpdata = false;

    /// <summary>
    /// タイトルに戻る際に確認ダイアログを出すかどうか.
    /// </summary>
    public bool isTitleBackDialog = false;

    /// <summary>
    /// まとめて一週間進めるかどうかのフラグ.
    /// </summary>
    public bool isAddWeek = false;

    /// <summary>
    /// パーティ編成画面へ行った際に変更されたか戻った際にされたか.
    /// </summary>
    public bool PartySetChangeSceneFlag = false;

    /// <summary>
    /// 冒険結果報告画面から来たかどうか.
    /// </summary>
    public bool isBattleAfter = false;

    /// <summary>
    /// ドロップダウン戻り.
    /// </summary>
    public int selectQuestNumber = -1;

    /// <summary>
    /// ドロップダウン戻り.
    /// </summary>
    public int selectSideQuestNumber = -1;

    /// <summary>
    /// ダンジョン画面で生成モンスターパネルを閉じさせるフラグ.
    /// </summary>
    public bool isDungeonPopUpMenuClose;

    /// <summary>
    /// ドロップダウン戻り.
    /// </summary>
    public bool isDungeonConfigClose;

    /// <summary>
    /// ドロップダウン戻り.
    /// </summary>
    public bool isDungeonGotoTitle;

    /// <summary>
    /// モンスターTip.
    /// </summary>
    public int encountMonsterTipid = -1;

    /// <summary>
    /// ロードファイルパネル戻り.
    /// </summary>
    public string loadFilePanelType = string.Empty;

    /// <summary>
    /// ロードファイルパネル戻り.
    /// </summary>
    public int loadFilePanelId = -1;

    /// <summary>
    /// 「バトル後」画面へ戻る.
    /// </summary>
    public bool isBackpackDisplay = false;

    /// <summary>
    /// 戦闘終了結果.
    /// </summary>
    public int battleResultFlag = -1;

    /// <summary>
    /// ダンジョンイベントから来たかどうか.
    /// </summary>
    public bool isFromDungeonEvent = false;
}
