/*
 * Defines three plain record classes for quest master rows: D_QuestList for a main quest,
 * D_SideQuestList for a side quest, and D_SideQuestReport for the reward summary of one side quest
 * order. Each class has one constructor whose parameters map one-to-one, in declaration order,
 * onto public auto-properties. The constructors do no checks, conversions or defaulting, so a
 * record holds exactly what its creator passed. Every property also has a public setter, so
 * records stay mutable after construction. None of the classes references another; any link
 * between them is made through id values, not object references.
 */
namespace GuildMaster
{
    /// <summary>
    /// Serves only as a container that groups the nested record types under one name. It has no
    /// members of its own, so code refers to them as QuestMasterData.D_QuestList and so on.
    /// </summary>
    public class QuestMasterData
    {
        /// <summary>
        /// One main-quest row. Its properties fall into blocks: display strings and image names;
        /// floor and rank; the order and report script strings; several clear-condition fields
        /// (battle, monster kills, dungeon, delivered item, place, dropped item); the experience,
        /// material, item and fame rewards; and an unlock condition made of a variable name and a
        /// value.
        /// </summary>
        public class D_QuestList
        {
            /// <summary>
            /// Takes all 41 values by position and stores each in the property of the same name.
            /// Many neighbouring parameters share a type, so swapping two of them still compiles.
            /// For example, _questAchieveBattleId and _questAchieveBattleFlag are both int, and
            /// passing them the wrong way round gives a record whose battle id holds the flag
            /// value. Nothing is validated, so null strings and negative numbers are stored as
            /// given. Because this is the only constructor, there is no parameterless way to create
            /// a D_QuestList.
            /// </summary>
            public D_QuestList(
                int _questId,
                string _questDefineName,
                string _questIconImage1,
                string _questShowName,
                int _questmode,
                string _questIconImage2,
                int _questFloorValue,
                string _questFloorText,
                string _questIconImage3,
                int _questRewardValue,
                string _questIconImage4,
                string _questGoalText,
                string _questInfoText,
                int _questRewardLevel,
                string _questOrderScript,
                string _questReportScript,
                int _questAchieveBattleId,
                int _questAchieveBattleFlag,
                int _questAchieveMonsterId,
                int _questAchieveMonsterValue,
                int _questAchieveDungeonId,
                int _questAchieveDungeonFlag,
                string _questAchieveItemId,
                bool _questAchieveItemValue,
                int _questAchievePlaceId,
                int _questAchievePlaceFlag,
                int _questLowItemId,
                int _questLowItemValue,
                int _questRewardExpValue,
                int _questRewardOreValue,
                int _questRewardQuartzValue,
                int _questRewardStoneValue,
                int _questRewardWoodValue,
                int _questRewardClothValue,
                int _questRewardItem1Id,
                int _questRewardItem2Id,
                int _questRewardItem3Id,
                int _questRewardFameValue,
                int _questAchieveActionFlag,
                string _questRequireVar,
                int _questRequireVarValue
            )
            {
                questId = _questId;
                questDefineName = _questDefineName;
                questIconImage1 = _questIconImage1;
                questShowName = _questShowName;
                questmode = _questmode;
                questIconImage2 = _questIconImage2;
                questFloorValue = _questFloorValue;
                questFloorText = _questFloorText;
                questIconImage3 = _questIconImage3;
                questRewardValue = _questRewardValue;
                questIconImage4 = _questIconImage4;
                questGoalText = _questGoalText;
                questInfoText = _questInfoText;
                questRewardLevel = _questRewardLevel;
                questOrderScript = _questOrderScript;
                questReportScript = _questReportScript;
                questAchieveBattleId = _questAchieveBattleId;
                questAchieveBattleFlag = _questAchieveBattleFlag;
                questAchieveMonsterId = _questAchieveMonsterId;
                questAchieveMonsterValue = _questAchieveMonsterValue;
                questAchieveDungeonId = _questAchieveDungeonId;
                questAchieveDungeonFlag = _questAchieveDungeonFlag;
                questAchieveItemId = _questAchieveItemId;
                questAchieveItemValue = _questAchieveItemValue;
                questAchievePlaceId = _questAchievePlaceId;
                questAchievePlaceFlag = _questAchievePlaceFlag;
                questLowItemId = _questLowItemId;
                questLowItemValue = _questLowItemValue;
                questRewardExpValue = _questRewardExpValue;
                questRewardOreValue = _questRewardOreValue;
                questRewardQuartzValue = _questRewardQuartzValue;
                questRewardStoneValue = _questRewardStoneValue;
                questRewardWoodValue = _questRewardWoodValue;
                questRewardClothValue = _questRewardClothValue;
                questRewardItem1Id = _questRewardItem1Id;
                questRewardItem2Id = _questRewardItem2Id;
                questRewardItem3Id = _questRewardItem3Id;
                questRewardFameValue = _questRewardFameValue;
                questAchieveActionFlag = _questAchieveActionFlag;
                questRequireVar = _questRequireVar;
                questRequireVarValue = _questRequireVarValue;
            }

            /// <summary>
            /// A plain int with no uniqueness check, so any lookup keyed by it relies on the data
            /// source supplying distinct values.
            /// </summary>
            public int questId { get; set; } //!< クエストマスターデータID

            /// <summary>
            /// This and questShowName are separate free strings passed in one after the other;
            /// neither is derived from the other, so a swapped pair of arguments goes unnoticed.
            /// </summary>
            public string questDefineName { get; set; } //!< クエスト表示名
            /// <summary>
            /// Each of the four questIconImage properties keeps an image only as a string; nothing
            /// here loads or checks it, so a wrong name shows up only where the image is used.
            /// </summary>
            public string questIconImage1 { get; set; } //!< クエストアイコン画像1
            public string questShowName { get; set; } //!< 定義用登録名

            /// <summary>
            /// A bare int rather than an enum, so any integer is accepted; the number that stands
            /// for each mode is decided by the code that reads it.
            /// </summary>
            public int questmode { get; set; } //!< ボスか通常受注か定期クエストか
            public string questIconImage2 { get; set; } //!< フロアアイコン画像
            /// <summary>
            /// The floor is held twice, as a number and as display text, and nothing keeps the two
            /// in step. Changing one through its setter leaves the other unchanged.
            /// </summary>
            public int questFloorValue { get; set; } //!< フロア数値
            public string questFloorText { get; set; } //!< フロア名称文字列
            public string questIconImage3 { get; set; } //!< フロアランク画像
            public int questRewardValue { get; set; } //!< フロアランク数値
            public string questIconImage4 { get; set; } //!< 目標アイコン画像
            public string questGoalText { get; set; } //!< 目標の文字列
            public string questInfoText { get; set; } //!< クエスト依頼概要文字列
            public int questRewardLevel { get; set; } //!< 推奨レベル
            /// <summary>
            /// The order and report scripts are separate strings, so a quest can name a different
            /// script for when it is taken and for when it is reported.
            /// </summary>
            public string questOrderScript { get; set; } //!< 受注スクリプト（メール用）
            public string questReportScript { get; set; } //!< 報告スクリプト（報告用）

            /// <summary>
            /// Clear conditions are stored as an id plus a companion field: a flag for battle,
            /// dungeon and place, and a count for monster kills and dropped items. Each is an
            /// independent property, so a record can carry several conditions at once. The
            /// constructor never checks that a flag or count fits its id.
            /// </summary>
            public int questAchieveBattleId { get; set; } //!< クリア判定：戦闘シーンID・戦闘で1回勝利することがクリア条件の場合
            public int questAchieveBattleFlag { get; set; } //!< クリア判定：戦闘シーン
            public int questAchieveMonsterId { get; set; } //!< クリア判定：モンスターID・特定の戦闘シーンで特定のモンスターを1体でも倒すことがクリア条件の場合
            /// <summary>
            /// An int count for questAchieveMonsterId just above; zero and negative values are
            /// accepted as they are.
            /// </summary>
            public int questAchieveMonsterValue { get; set; } //!< クリア判定：モンスター撃破数
            public int questAchieveDungeonId { get; set; }//!< クリア判定：ダンジョンID・特定のダンジョンを制圧することがクリア条件の場合
            public int questAchieveDungeonFlag { get; set; } //!< クリア判定：ダンジョン
            /// <summary>
            /// Unlike every other id in this class, the delivered item id is a string, so comparing
            /// it with an int item id needs an explicit conversion.
            /// </summary>
            public string questAchieveItemId { get; set; } //!< クリア判定：渡すアイテムID
            /// <summary>
            /// Its partner is a bool rather than a count, so this condition records only whether
            /// the item step applies, not how many items are needed.
            /// </summary>
            public bool questAchieveItemValue { get; set; } //!< クリア判定：依頼受注時にアイテム所持の処理を実行する
            public int questAchievePlaceId { get; set; } //!< クリア判定：特定のエリアに行けばOK場所ID
            public int questAchievePlaceFlag { get; set; } //!< クリア判定：場所フラグ
            // クリア条件の補足項目
            public int questLowItemId { get; set; } //!< クリア判定：撃破アイテムID・特定のアイテムが出ればOK場合（食用のお肉等）
            /// <summary>
            /// The count that goes with questLowItemId above. Since the constructor requires every
            /// field, a row that does not use this condition must still pass values for both.
            /// </summary>
            public int questLowItemValue { get; set; } //!< クリア判定：撃破アイテム数

            /// <summary>
            /// The reward block is a set of independent ints: experience, five material amounts,
            /// three item ids and fame. Unlike the report records, this class has no money field.
            /// </summary>
            public int questRewardExpValue { get; set; } //!< 報酬の経験値加算値
            public int questRewardOreValue { get; set; } //!< 報酬の鉄鉱石加算値
            public int questRewardQuartzValue { get; set; } //!< 報酬の魔晶石加算値
            public int questRewardStoneValue { get; set; } //!< 報酬の石材加算値
            public int questRewardWoodValue { get; set; } //!< 報酬の木材加算値
            public int questRewardClothValue { get; set; } //!< 報酬の布加算値
            /// <summary>
            /// There are three fixed item slots rather than a list, so a quest can name at most
            /// three reward items. Adding a fourth would take a new property, constructor parameter
            /// and assignment.
            /// </summary>
            public int questRewardItem1Id { get; set; } //!< 報酬のアイテム1ID
            public int questRewardItem2Id { get; set; } //!< 報酬のアイテム2ID
            public int questRewardItem3Id { get; set; } //!< 報酬のアイテム3ID
            public int questRewardFameValue { get; set; } //!< 報酬のギルド名声値

            public int questAchieveActionFlag { get; set; } //!< アクションフラグ
            /// <summary>
            /// The unlock condition is split across two properties: the variable's name as text,
            /// and the int value it is expected to hold. Both are stored unchecked, and a null or
            /// unknown name is kept as given.
            /// </summary>
            public string questRequireVar { get; set; } //!< 解放条件の変数名
            public int questRequireVarValue { get; set; } //!< 解放条件の変数の値
        }

        /// <summary>
        /// One side-quest row. In place of clear conditions it carries three skill checks (id,
        /// icon, level) and three extra skills (id and level, with no icon). It also holds a
        /// duration in weeks, minimum and maximum success values, a guild level gate, the same
        /// unlock-variable pair as main quests, and a reward block with one bonus item id added.
        /// </summary>
        public class D_SideQuestList
        {
            /// <summary>
            /// Takes all 42 values by position with no checks. The string icon between each skill
            /// id and level lets the compiler catch some slips. But _sideQuestLevel1Value and
            /// _sideQuestSkill2Id are adjacent ints, as are all six add-skill parameters and the
            /// ten reward ints, so swapping any of those still compiles and stores wrong values.
            /// </summary>
            public D_SideQuestList(
                int _sideQuestId,
                string _sideQuestDefineName,
                string _sideQuestIconImage1,
                string _sideQuestShowName,
                string _sideQuestIconImage2,
                int _sideQuestRewardValue,
                int _sideQuestWeekValue,
                int _sideQuestSkill1Id,
                string _sideQuestSkill1Icon,
                int _sideQuestLevel1Value,
                int _sideQuestSkill2Id,
                string _sideQuestSkill2Icon,
                int _sideQuestLevel2Value,
                int _sideQuestSkill3Id,
                string _sideQuestSkill3Icon,
                int _sideQuestLevel3Value,
                string _sideQuestText,
                string _sideQuestOrderScript,
                string _sideQuestReportScript,
                int _sideQuestReorderFlag,
                string _sideQuestRequireVar,
                int _sideQuestRequireVarValue,
                int _sideQuestMinValue,
                int _sideQuestMaxValue,
                int _sideQuestGildLevelValue,
                int _sideQuestAddSkill1Id,
                int _sideQuestAddLevel1Value,
                int _sideQuestAddSkill2Id,
                int _sideQuestAddLevel2Value,
                int _sideQuestAddSkill3Id,
                int _sideQuestAddLevel3Value,
                int _sideQuestRewardExpValue,
                int _sideQuestRewardOreValue,
                int _sideQuestRewardQuartzValue,
                int _sideQuestRewardStoneValue,
                int _sideQuestRewardWoodValue,
                int _sideQuestRewardClothValue,
                int _sideQuestRewardItem1Id,
                int _sideQuestRewardItem2Id,
                int _sideQuestRewardItem3Id,
                int _sideQuestRewardAddItemId,
                int _sideQuestRewardFameValue
            )
            {
                sideQuestId = _sideQuestId;
                sideQuestDefineName = _sideQuestDefineName;
                sideQuestIconImage1 = _sideQuestIconImage1;
                sideQuestShowName = _sideQuestShowName;
                sideQuestIconImage2 = _sideQuestIconImage2;
                sideQuestRewardValue = _sideQuestRewardValue;
                sideQuestWeekValue = _sideQuestWeekValue;
                sideQuestSkill1Id = _sideQuestSkill1Id;
                sideQuestSkill1Icon = _sideQuestSkill1Icon;
                sideQuestLevel1Value = _sideQuestLevel1Value;
                sideQuestSkill2Id = _sideQuestSkill2Id;
                sideQuestSkill2Icon = _sideQuestSkill2Icon;
                sideQuestLevel2Value = _sideQuestLevel2Value;
                sideQuestSkill3Id = _sideQuestSkill3Id;
                sideQuestSkill3Icon = _sideQuestSkill3Icon;
                sideQuestLevel3Value = _sideQuestLevel3Value;
                sideQuestText = _sideQuestText;
                sideQuestOrderScript = _sideQuestOrderScript;
                sideQuestReportScript = _sideQuestReportScript;
                sideQuestReorderFlag = _sideQuestReorderFlag;
                sideQuestRequireVar = _sideQuestRequireVar;
                sideQuestRequireVarValue = _sideQuestRequireVarValue;
                sideQuestMinValue = _sideQuestMinValue;
                sideQuestMaxValue = _sideQuestMaxValue;
                sideQuestGildLevelValue = _sideQuestGildLevelValue;
                sideQuestAddSkill1Id = _sideQuestAddSkill1Id;
                sideQuestAddLevel1Value = _sideQuestAddLevel1Value;
                sideQuestAddSkill2Id = _sideQuestAddSkill2Id;
                sideQuestAddLevel2Value = _sideQuestAddLevel2Value;
                sideQuestAddSkill3Id = _sideQuestAddSkill3Id;
                sideQuestAddLevel3Value = _sideQuestAddLevel3Value;
                sideQuestRewardExpValue = _sideQuestRewardExpValue;
                sideQuestRewardOreValue = _sideQuestRewardOreValue;
                sideQuestRewardQuartzValue = _sideQuestRewardQuartzValue;
                sideQuestRewardStoneValue = _sideQuestRewardStoneValue;
                sideQuestRewardWoodValue = _sideQuestRewardWoodValue;
                sideQuestRewardClothValue = _sideQuestRewardClothValue;
                sideQuestRewardItem1Id = _sideQuestRewardItem1Id;
                sideQuestRewardItem2Id = _sideQuestRewardItem2Id;
                sideQuestRewardItem3Id = _sideQuestRewardItem3Id;
                sideQuestRewardAddItemId = _sideQuestRewardAddItemId;
                sideQuestRewardFameValue = _sideQuestRewardFameValue;
            }

            /// <summary>
            /// A plain int with no uniqueness or range check; duplicate ids are stored like any
            /// other value.
            /// </summary>
            public int sideQuestId { get; set; } //!< クエストマスターデータID

            public string sideQuestDefineName { get; set; } //!< クエスト表示名
            public string sideQuestIconImage1 { get; set; } //!< クエストアイコン画像1
            public string sideQuestShowName { get; set; } //!< 定義用登録名

            public string sideQuestIconImage2 { get; set; } //!< サイドクエストアイコン画像
            public int sideQuestRewardValue { get; set; } //!< 報酬ランク数値
            /// <summary>
            /// The week count for the whole side quest. It accepts zero or negative values, and
            /// nothing in this class relates it to the week counters in
            /// QuestSaveData.S_SideQuestOrder.
            /// </summary>
            public int sideQuestWeekValue { get; set; } //!< 必要週数
            /// <summary>
            /// Each of the three skill checks is spread over three numbered properties rather than
            /// held in a collection. Code that walks the checks must pick properties by slot
            /// number, and must repeat any change for all three slots.
            /// </summary>
            public int sideQuestSkill1Id { get; set; } //!< スキル1ID
            public string sideQuestSkill1Icon { get; set; } //!< スキル1アイコン
            public int sideQuestLevel1Value { get; set; } //!< スキル1判定
            public int sideQuestSkill2Id { get; set; } //!< スキル2ID
            public string sideQuestSkill2Icon { get; set; } //!< スキル2アイコン
            public int sideQuestLevel2Value { get; set; } //!< スキル2判定
            public int sideQuestSkill3Id { get; set; } //!< スキル3ID
            public string sideQuestSkill3Icon { get; set; } //!< スキル3アイコン
            public int sideQuestLevel3Value { get; set; } //!< スキル3判定
            public string sideQuestText { get; set; } //!< サイドクエスト概要文字列
            public string sideQuestOrderScript { get; set; } //!< サイドクエスト依頼スクリプトファイル名
            public string sideQuestReportScript { get; set; } //!< サイドクエスト報告スクリプトファイル名
            /// <summary>
            /// An int, not a bool, so which numbers mean reset is left to the code that reads it.
            /// </summary>
            public int sideQuestReorderFlag { get; set; } //!< クエストの成功・失敗で初期化するフラグ
            public string sideQuestRequireVar { get; set; } //!< クエストの解放条件変数名
            public int sideQuestRequireVarValue { get; set; } //!< クエストの解放条件値
            /// <summary>
            /// Minimum and maximum are stored independently. The constructor does not require
            /// sideQuestMinValue to be at most sideQuestMaxValue, so a row with min 80 and max 50
            /// is kept as given.
            /// </summary>
            public int sideQuestMinValue { get; set; } //!< クエスト成功の最低換算値
            public int sideQuestMaxValue { get; set; } //!< クエスト成功の最大（フル）換算値
            /// <summary>
            /// This guild level gate is separate from the variable-based unlock above, so each row
            /// carries both kinds of unlock data.
            /// </summary>
            public int sideQuestGildLevelValue { get; set; } //!< ギルドランクの依頼解放レベル

            /// <summary>
            /// The extra-skill slots mirror the three skill checks but have no icon property, so
            /// this record holds no image for them.
            /// </summary>
            public int sideQuestAddSkill1Id { get; set; } //!< 追加スキル1ID
            public int sideQuestAddLevel1Value { get; set; } //!< 追加スキル1判定
            public int sideQuestAddSkill2Id { get; set; } //!< 追加スキル2ID
            public int sideQuestAddLevel2Value { get; set; } //!< 追加スキル2判定
            public int sideQuestAddSkill3Id { get; set; } //!< 追加スキル3ID
            public int sideQuestAddLevel3Value { get; set; } //!< 追加スキル3判定

            public int sideQuestRewardExpValue { get; set; } //!< 報酬の経験値加算値
            public int sideQuestRewardOreValue { get; set; } //!< 報酬の鉄鉱石加算値
            public int sideQuestRewardQuartzValue { get; set; } //!< 報酬の魔晶石加算値
            public int sideQuestRewardStoneValue { get; set; } //!< 報酬の石材加算値
            public int sideQuestRewardWoodValue { get; set; } //!< 報酬の木材加算値
            public int sideQuestRewardClothValue { get; set; } //!< 報酬の布加算値
            public int sideQuestRewardItem1Id { get; set; } //!< 報酬のアイテム1ID
            public int sideQuestRewardItem2Id { get; set; } //!< 報酬のアイテム2ID
            public int sideQuestRewardItem3Id { get; set; } //!< 報酬のアイテム3ID
            /// <summary>
            /// A fourth reward item id in its own property, not an index into the three fixed item
            /// slots.
            /// </summary>
            public int sideQuestRewardAddItemId { get; set; } //!< 報酬の合計得点時の加算アイテムID
            public int sideQuestRewardFameValue { get; set; } //!< 報酬のギルド名声値
        }

        /// <summary>
        /// The result summary for one accepted side quest, identified by the order id; the class
        /// has no side-quest id field. Unlike D_SideQuestList, it stores an icon string next to
        /// each reward item id, along with a money amount and a skill-added flag. A report can
        /// therefore be shown without looking up item icons again.
        /// </summary>
        public class D_SideQuestReport
        {
            /// <summary>
            /// Takes 20 values by position, unchecked. Item id and icon parameters alternate int
            /// and string, but experience, the five materials and money are seven consecutive ints,
            /// so their order must match exactly.
            /// </summary>
            public D_SideQuestReport(
                int _reportSideQuestOrderId,
                string _reportSideQuestIconImage1,
                string _reportSideQuestShowName,
                int _reportSideQuestExpValue,
                int _reportSideQuestOreValue,
                int _reportSideQuestQuartzValue,
                int _reportSideQuestStoneValue,
                int _reportSideQuestWoodValue,
                int _reportSideQuestClothValue,
                int _reportSideQuestMoneyValue,
                int _reportSideQuestItem1Id,
                string _reportSideQuestItem1Icon,
                int _reportSideQuestItem2Id,
                string _reportSideQuestItem2Icon,
                int _reportSideQuestItem3Id,
                string _reportSideQuestItem3Icon,
                int _reportSideQuestAddItemId,
                string _reportSideQuestAddItemIcon,
                int _reportSideQuestFameValue,
                int _reportSideQuestAddSkillFlag
            )
            {
                reportSideQuestOrderId = _reportSideQuestOrderId;
                reportSideQuestIconImage1 = _reportSideQuestIconImage1;
                reportSideQuestShowName = _reportSideQuestShowName;
                reportSideQuestExpValue = _reportSideQuestExpValue;
                reportSideQuestOreValue = _reportSideQuestOreValue;
                reportSideQuestQuartzValue = _reportSideQuestQuartzValue;
                reportSideQuestStoneValue = _reportSideQuestStoneValue;
                reportSideQuestWoodValue = _reportSideQuestWoodValue;
                reportSideQuestClothValue = _reportSideQuestClothValue;
                reportSideQuestMoneyValue = _reportSideQuestMoneyValue;
                reportSideQuestItem1Id = _reportSideQuestItem1Id;
                reportSideQuestItem1Icon = _reportSideQuestItem1Icon;
                reportSideQuestItem2Id = _reportSideQuestItem2Id;
                reportSideQuestItem2Icon = _reportSideQuestItem2Icon;
                reportSideQuestItem3Id = _reportSideQuestItem3Id;
                reportSideQuestItem3Icon = _reportSideQuestItem3Icon;
                reportSideQuestAddItemId = _reportSideQuestAddItemId;
                reportSideQuestAddItemIcon = _reportSideQuestAddItemIcon;
                reportSideQuestFameValue = _reportSideQuestFameValue;
                reportSideQuestAddSkillFlag = _reportSideQuestAddSkillFlag;
            }

            public int reportSideQuestOrderId { get; set; } //!< サイドクエスト依頼の管理ID
            public string reportSideQuestIconImage1 { get; set; } //!< クエストアイコン画像1
            /// <summary>
            /// Its own string reference, so reassigning the name on a D_SideQuestList later does
            /// not change this value.
            /// </summary>
            public string reportSideQuestShowName { get; set; } //!< 定義用登録名

            public int reportSideQuestExpValue { get; set; } //!< 報酬の経験値加算値
            public int reportSideQuestOreValue { get; set; } //!< 報酬の鉄鉱石加算値
            public int reportSideQuestQuartzValue { get; set; } //!< 報酬の魔晶石加算値
            public int reportSideQuestStoneValue { get; set; } //!< 報酬の石材加算値
            public int reportSideQuestWoodValue { get; set; } //!< 報酬の木材加算値
            public int reportSideQuestClothValue { get; set; } //!< 報酬の布加算値
            /// <summary>
            /// Money appears in the report but has no counterpart in D_SideQuestList, so it is not
            /// a direct copy of a master column.
            /// </summary>
            public int reportSideQuestMoneyValue { get; set; } //!< 報酬の現金
            public int reportSideQuestItem1Id { get; set; } //!< 報酬のアイテム1ID
            public string reportSideQuestItem1Icon { get; set; } //!< 報酬のアイテム1アイコン画像
            public int reportSideQuestItem2Id { get; set; } //!< 報酬のアイテム2ID
            public string reportSideQuestItem2Icon { get; set; } //!< 報酬のアイテム2アイコン画像
            public int reportSideQuestItem3Id { get; set; } //!< 報酬のアイテム3ID
            public string reportSideQuestItem3Icon { get; set; } //!< 報酬のアイテム3アイコン画像
            public int reportSideQuestAddItemId { get; set; } //!< 報酬の合計得点時の加算アイテムID
            public string reportSideQuestAddItemIcon { get; set; } //!< 報酬の合計得点時の加算アイテムのアイコン画像
            public int reportSideQuestFameValue { get; set; } //!< 報酬のギルド名声値
            /// <summary>
            /// An int rather than a bool, so callers decide which numbers mean added.
            /// S_SideQuestOrder carries a field of the same kind.
            /// </summary>
            public int reportSideQuestAddSkillFlag { get; set; } //!< 報酬のキャラクタースキル追加済みのフラグ
        }
    }
}
