/*
 * Holds the plain data records that SkillListManager builds from the game database: one record per
 * adventurer skill and one per combat skill at each level. The manager fills each record through
 * its constructor. It stores the records in dictionaries and reads them back through the public
 * properties. When a combat skill is upgraded, ClickSkillButton reads the material name and amount
 * fields of the record for the current level to decide whether the guild can pay.
 */
using UnityEngine;

// スキルリスト
namespace GuildMaster
{
    /// <summary>
    /// Only serves as an enclosing scope for the two nested record types and has no state of its
    /// own.
    /// </summary>
    public class SkillList
    {
        public SkillList()
        {
        }

        // 冒険者スキルリスト
        // SkillListManagerのsetAdventureSkillListで取得したAdvSkillのデータを保持しておきます
        public class D_AdventureSkillList
        {
            /// <summary>
            /// Copies each argument into the property of the same name. groupIdImage and
            /// skillIconImage receive icon image names that SetAdventureSkillList has already
            /// resolved through GetItemSkillCategory, not raw category ids.
            /// </summary>
            public D_AdventureSkillList(int _skillId, string _showName, string _iconImage, string _iconImageSmall,
                string _groupIdImage, string _skillIconImage, string _detailsText)
            {
                skillId = _skillId;
                showName = _showName;
                iconImage = _iconImage;
                iconImageSmall = _iconImageSmall;
                groupIdImage = _groupIdImage;
                skillIconImage = _skillIconImage;
                detailsText = _detailsText;
            }
            // スキルID
            public int skillId { get; set; }
            // スキル名
            public string showName { get; set; }
            // アイコン画像
            public string iconImage { get; set; }
            // アイコン画像（小）
            public string iconImageSmall { get; set; }
            // カテゴリ画像
            public string groupIdImage { get; set; }
            // スキルアイコン画像
            public string skillIconImage { get; set; }
            // 詳細
            public string detailsText { get; set; }
        }

        // 戦闘スキルリスト
        // SkillListManagerのsetCombatSkillListで取得したCombatSkillのデータを保持しておきます
        public class D_CombatSkillList
        {
            /// <summary>
            /// Arguments are matched by position. SetCombatSkillList passes each material's
            /// category definename into the useMaterialNResouse parameter and its icon image into
            /// useMaterialN. Reordering the parameters would change which key ClickSkillButton uses
            /// to look up held materials.
            /// </summary>
            public D_CombatSkillList(int _skillId, string _showName, int _skillLevel, string _iconImage,
                string _iconImageSmall, string _groupIdImage, string _detailsText1, string _detailsText2,
                string _detailsText3, string _levelupText, string _useMaterial1Resouse, string _useMaterial1,
                int _useMaterialValue1, string _useMaterial2Resouse, string _useMaterial2, int _useMaterialValue2,
                string _useMaterial3Resouse, string _useMaterial3, int _useMaterialValue3)
            {
                skillId = _skillId;
                showName = _showName;
                skillLevel = _skillLevel;
                iconImage = _iconImage;
                iconImageSmall = _iconImageSmall;
                groupIdImage = _groupIdImage;
                detailsText1 = _detailsText1;
                detailsText2 = _detailsText2;
                detailsText3 = _detailsText3;
                levelupText = _levelupText;
                useMaterial1Resouse = _useMaterial1Resouse;
                useMaterial1 = _useMaterial1;
                useMaterialValue1 = _useMaterialValue1;
                useMaterial2Resouse = _useMaterial2Resouse;
                useMaterial2 = _useMaterial2;
                useMaterialValue2 = _useMaterialValue2;
                useMaterial3Resouse = _useMaterial3Resouse;
                useMaterial3 = _useMaterial3;
                useMaterialValue3 = _useMaterialValue3;
            }
            // スキルID
            public int skillId { get; set; }
            // スキル名
            public string showName { get; set; }
            // スキルレベル
            public int skillLevel { get; set; }
            // アイコン画像
            public string iconImage { get; set; }
            // アイコン画像（小）
            public string iconImageSmall { get; set; }
            // カテゴリ画像
            public string groupIdImage { get; set; }
            /// <summary>
            /// Copied from the skill row's detailstext1, so every level entry of one skill carries
            /// the same text.
            /// </summary>
            public string detailsText1 { get; set; }
            // 効果
            public string detailsText2 { get; set; }
            // 強化後の効果
            public string detailsText3 { get; set; }
            // 強化
            public string levelupText { get; set; }
            // 消費素材
            public string useMaterial1Resouse { get; set; }
            /// <summary>
            /// Receives the icon image of the first material's category, or an empty string when
            /// that level's first cost is zero or less.
            /// </summary>
            public string useMaterial1 { get; set; }
            /// <summary>
            /// Cost of the first material for upgrading from this level. It is -1 only when no
            /// level data row had been found yet for the skill.
            /// </summary>
            public int useMaterialValue1 { get; set; }
            /// <summary>
            /// The second and third slots follow the same layout as the first. ClickSkillButton
            /// checks the three slots in order 1, 2, 3.
            /// </summary>
            public string useMaterial2Resouse { get; set; }
            public string useMaterial2 { get; set; }
            public int useMaterialValue2 { get; set; }
            public string useMaterial3Resouse { get; set; }
            public string useMaterial3 { get; set; }
            public int useMaterialValue3 { get; set; }
        }
    }
}
