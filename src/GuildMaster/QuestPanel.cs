/*
 * Sets up a quest panel. It styles its first child button and text from G_Uigis records and places
 * itself at the disp_x and disp_y of "gild_area_questpanel". It then attaches Panel_Click, whose
 * body is empty, to the button's release.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace GuildMaster{
    public class QuestPanel : UIBaseObjectController
    {
        private string LastDirectory = "common/";
        private ButtonController panel;
        private TextMeshProUGUI textmesh;
        public void Initialize()
        {
                // GetComponentInChildren returns the first match found, so the first button and
                // the first text in the hierarchy are the ones styled.
                panel = GetComponentInChildren<ButtonController>();
                DBUtility_GuildMaster.Instance.UISetupFromDB(panel, LastDirectory, "gild_quest_bg");
                textmesh = GetComponentInChildren<TextMeshProUGUI>();
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmesh, "gild_area_quest");
                double x = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_questpanel").disp_x;
                double y = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_questpanel").disp_y;
                SetPosition(x,y);
                panel.onUp.AddListener(Panel_Click);
        }
        private void Panel_Click()
        {
        } 
    }
}
