/*
 * Defines short-lived result records used while reporting quests. They hold totals of resources,
 * money and fame, one reward item id, and one party member linked to a side quest. Each
 * constructor copies its arguments straight into members with no checks.
 */
namespace GuildMaster
{
    /* クエストの一時データ
     */
    public class QuestTimeData
    {
        /// <summary>
        /// Its eight parameters are all consecutive ints, so the compiler cannot catch two that are
        /// swapped; the argument order must match the declaration.
        /// </summary>
        public class T_QuestReportResource
        {
            public T_QuestReportResource(
                int _reportQuestExpValue,
                int _reportQuestOreValue,
                int _reportQuestQuartzValue,
                int _reportQuestStoneValue,
                int _reportQuestWoodValue,
                int _reportQuestClothValue,
                int _reportQuestMoneyValue,
                int _reportQuestFameValue
            )
            {
                reportQuestExpValue = _reportQuestExpValue;
                reportQuestOreValue = _reportQuestOreValue;
                reportQuestQuartzValue = _reportQuestQuartzValue;
                reportQuestStoneValue = _reportQuestStoneValue;
                reportQuestWoodValue = _reportQuestWoodValue;
                reportQuestClothValue = _reportQuestClothValue;
                reportQuestMoneyValue = _reportQuestMoneyValue;
                reportQuestFameValue = _reportQuestFameValue;
            }

            public int reportQuestExpValue { get; set; } //!< 報酬の経験値加算値
            public int reportQuestOreValue { get; set; } //!< 報酬の鉄鉱石加算値
            public int reportQuestQuartzValue { get; set; } //!< 報酬の魔晶石加算値
            public int reportQuestStoneValue { get; set; } //!< 報酬の石材加算値
            public int reportQuestWoodValue { get; set; } //!< 報酬の木材加算値
            public int reportQuestClothValue { get; set; } //!< 報酬の布加算値
            public int reportQuestMoneyValue { get; set; } //!< 報酬の現金
            public int reportQuestFameValue { get; set; } //!< 報酬のギルド名声値
        }

        /// <summary>
        /// Holds a single item id, so a report with several reward items needs one object per item.
        /// </summary>
        public class T_QuestReportItem
        {
            public T_QuestReportItem(
                int _reportQuestItemId
            )
            {
                reportQuestItemId = _reportQuestItemId;
            }

            public int reportQuestItemId { get; set; } //!< 報酬のアイテムID
        }

        /// <summary>
        /// Unlike the other records, this one exposes public fields rather than properties. One
        /// instance pairs a member id and a character id with one side quest id.
        /// </summary>
        public class T_PartyMemberList
        {
            public int clearMemberId;
            public int clearCharaId;
            public int clearSideQuestId;

            public T_PartyMemberList(
                int _clearMemberId,
                int _clearCharaId,
                int _clearSideQuestId
            )
            {
                clearMemberId = _clearMemberId;
                clearCharaId = _clearCharaId;
                clearSideQuestId = _clearSideQuestId;
            }
        }
    }
}
