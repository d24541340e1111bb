/*
 * Shows one line of notice text over a background on the battle screen. Initialize binds and
 * configures both controls and must run before Show or GetMessage, which only write and read the
 * text.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using TMPro;

namespace GuildMaster
{
    public class battle_area_notice : UIBaseObjectController
    {
        // お知らせエリア背景
        private ImageController     battle_area_notice_bg = null;
        // お知らせエリア文字
        private TextMeshProUGUI     battle_area_notice_text = null;
        // 初期化
        public void Initialize()
        {
            // まだロードされていない場合はロードする
            if (battle_area_notice_bg == null)
            {
                // Guarded by the null check, so later Initialize calls reuse the controls already
                // bound.
                battle_area_notice_bg = FindChild(this.gameObject, "battle_area_notice_bg").GetComponent<ImageController>();
                battle_area_notice_text = FindChild(this.gameObject, "battle_area_notice_text").GetComponent<TextMeshProUGUI>();

                var directory = "battle/";
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.battle_area_notice_bg, directory, "battle_area_notice_bg");
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.battle_area_notice_text, "battle_area_notice_text");
            }
        }

        public void Show( string message )
        {
            battle_area_notice_text.text = message;
        }

        public string GetMessage()
        {
            return battle_area_notice_text.text;
        }
    }
}
