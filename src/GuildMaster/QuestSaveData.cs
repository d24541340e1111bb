/*
 * Defines small records that track quest state by id: S_QuestOrder and S_QuestSet for main quests,
 * S_QuestClear for a per-quest clear value, and S_SideQuestOrder and S_SideQuestSet for side
 * quests. Each constructor copies its arguments into public auto-properties without checks. Apart
 * from S_SideQuestOrder's name string every member is an int, so these records carry ids and state
 * numbers only, with no rewards or icons.
 */
namespace GuildMaster
{
    public class QuestSaveData
    {
        /// <summary>
        /// An accepted main quest that ties an order id to a quest id and fixes the floor. All four
        /// constructor parameters are ints, so their order must be kept exactly.
        /// </summary>
        public class S_QuestOrder
        {
            public S_QuestOrder(
                int _questOrderId,
                int _questId,
                int _questStoryMode,
                int _questFloor
            )
            {
                questOrderId = _questOrderId;
                questId = _questId;
                questStoryMode = _questStoryMode;
                questFloor = _questFloor;
            }

            public int questOrderId { get; set; } //!< 有効な依頼の管理ID
            public int questId { get; set; } //!< クエスト依頼ID
            public int questStoryMode { get; set; } //!< ストーリークエストなら判定を行うモード
            public int questFloor { get; set; } //!< クエスト依頼のフロアを固定化
        }

        /// <summary>
        /// Progress of one main quest. State and clear result are separate ints, so each can be
        /// updated without touching the other; unlike S_QuestOrder's fixed floor, this floor is the
        /// current one.
        /// </summary>
        public class S_QuestSet
        {
            public S_QuestSet(
                int _questValue,
                int _questId,
                int _questStoryMode,
                int _questStateFlag,
                int _questClearFlag,
                int _questFloor
            )
            {
                questValue = _questValue;
                questId = _questId;
                questStoryMode = _questStoryMode;
                questStateFlag = _questStateFlag;
                questClearFlag = _questClearFlag;
                questFloor = _questFloor;
            }

            public int questValue { get; set; } //!< クエスト管理ID
            public int questId { get; set; } //!< クエストID
            public int questStoryMode { get; set; } //!< クエスト受注モード
            public int questStateFlag { get; set; } //!< クエストの進行状態
            public int questClearFlag { get; set; } //!< クエストのクリア判定
            public int questFloor { get; set; } //!< ダンジョン用の現在のフロア
        }

        public class S_QuestClear
        {
            public S_QuestClear(
                int _questId,
                int _isClearFlag
            )
            {
                questId = _questId;
                isClearFlag = _isClearFlag;
            }

            /// <summary>
            /// Neither property has a comment. isClearFlag is an int, not a bool, so checks against
            /// it compare numbers.
            /// </summary>
            public int questId { get; set; }
            public int isClearFlag { get; set; }
        }

        public class S_SideQuestOrder
        {
            public S_SideQuestOrder(
                int _sideQuestOrderId,
                int _sideQuestId,
                string _sideQuestShowName,
                int _sideQuestClearWeek,
                int _sideQuestProgressWeek,
                int _sideQuestAddSkillFlag
            )
            {
                sideQuestOrderId = _sideQuestOrderId;
                sideQuestId = _sideQuestId;
                sideQuestShowName = _sideQuestShowName;
                sideQuestClearWeek = _sideQuestClearWeek;
                sideQuestProgressWeek = _sideQuestProgressWeek;
                sideQuestAddSkillFlag = _sideQuestAddSkillFlag;
            }

            public int sideQuestOrderId { get; set; } //!< サイドクエスト依頼の管理ID
            public int sideQuestId { get; set; } //!< サイドクエスト依頼ID
            /// <summary>
            /// Holds its own string reference, so reassigning the name on a D_SideQuestList later
            /// does not change this copy.
            /// </summary>
            public string sideQuestShowName { get; set; } //!< 定義用登録名
            /// <summary>
            /// Remaining and elapsed weeks are two separate ints. Nothing here keeps their sum
            /// fixed, so code that advances one must update the other itself.
            /// </summary>
            public int sideQuestClearWeek { get; set; } //!< クエスト完了報告までの残り週数
            public int sideQuestProgressWeek { get; set; } //!< クエスト完了報告までの現在進行週数
            public int sideQuestAddSkillFlag { get; set; } //!< クエスト完了時に新しいスキルを習得したかどうかのフラグ
        }

        public class S_SideQuestSet
        {
            public S_SideQuestSet(
                int _sideQuestValue,
                int _sideQuestId,
                int _sideQuestStateFlag,
                int _sideQuestClearFlag,
                int _sideQuestLevelFlag
            )
            {
                sideQuestValue = _sideQuestValue;
                sideQuestId = _sideQuestId;
                sideQuestStateFlag = _sideQuestStateFlag;
                sideQuestClearFlag = _sideQuestClearFlag;
                sideQuestLevelFlag = _sideQuestLevelFlag;
            }
            
            public int sideQuestValue { get; set; } //!< サイドクエスト管理ID
            public int sideQuestId { get; set; } //!< サイドクエストID
            public int sideQuestStateFlag { get; set; } //!< サイドクエストの進行状態
            public int sideQuestClearFlag { get; set; } //!< サイドクエストのクリア判定
            public int sideQuestLevelFlag { get; set; } //!< サイドクエスト開始時点でのスキルレベル
        }
    }
}
