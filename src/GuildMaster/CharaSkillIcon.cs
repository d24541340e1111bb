/*
 * Builds a row of small icons for a party member's equipped adventure skills, using
 * CharaStatusManager and the skill database, positioned by a uigis layout entry. Initialize
 * creates one IconSkill child for each nonzero skill id and leaves the row hidden. Show(true) only
 * reveals the row, while Show(false) destroys every icon before hiding it, so Initialize must run
 * again before the row can show icons.
 */
using System;
using CaltaDex;
using GuildMaster;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{
    public class CharaSkillIcon : UIBaseObjectController
    {
        public void Initialize(string skillKey)
        {
            // Slot order 1 to 4 is kept. A zero id marks an empty slot and gets no icon, but later
            // slots keep their own index, so an empty slot 2 gives children named skill1 and
            // skill3.
            var list = new System.Collections.Generic.List<int>();
            list.Add(CharaStatusManager.Instance.s_equipAdvSkill[skillKey].adventureSkillId1);
            list.Add(CharaStatusManager.Instance.s_equipAdvSkill[skillKey].adventureSkillId2);
            list.Add(CharaStatusManager.Instance.s_equipAdvSkill[skillKey].adventureSkillId3);
            list.Add(CharaStatusManager.Instance.s_equipAdvSkill[skillKey].adventureSkillId4);

            G_Uigis myuigis = DataBaseHolder_GuildMaster.Instance.GetGUigis("party_area_charaskill01");
            var x_ = myuigis.disp_x;
            var y_ = myuigis.disp_y;
            // Position and spacing come from the party_area_charaskill01 uigis row; the
            // HorizontalLayoutGroup then lays the created icons out along the row.
            gameObject.transform.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3((float)x_, (float)y_);
            gameObject.GetComponent<HorizontalLayoutGroup>().spacing = myuigis.initial_value;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != 0)
                {
                    int k = i + 1;

                    IconSkill icon = UIManager.Create<IconSkill>(gameObject, "skill" + k.ToString());
                    CharaStatus.S_EquipAdventureSkill adv = CharaStatusManager.Instance.s_equipAdvSkill[skillKey];
                    string icon_image = string.Empty;
                    if (i == 0)
                        icon_image = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(adv.adventureSkillId1).icon_image_small;
                    if (i == 1)
                        icon_image = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(adv.adventureSkillId2).icon_image_small;
                    if (i == 2)
                        icon_image = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(adv.adventureSkillId3).icon_image_small;
                    if (i == 3)
                        icon_image = DataBaseHolder_GuildMaster.Instance.GetAdvSkill(adv.adventureSkillId4).icon_image_small;
                    icon.Initialize("icon/", "common/",icon_image, string.Empty,string.Empty, 1,i);
                }
            }

            this.SetActive(false);
        }

        public void Show(bool flag)
        {
            if (flag)
            {
                SetActive(true);
            }
            else
            {
                //消す
                var icons = gameObject.GetComponentsInChildren<IconSkill>();
                foreach(var icon in icons)
                {
                    // Destroy takes effect at the end of the frame, so the icon objects still
                    // exist until then.
                    UnityEngine.Object.Destroy(icon.gameObject);
                }

                SetActive(false);
            }
        }
    }
}

public class CombatSkill : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
