/*
 * Sets up the side-quest info image and tab on Start, loading both from database records under the
 * quest/ folder by their own names. Both are found as children of this object by name.
 */
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.UI;

namespace GuildMaster
{
    public class SideQuestFloorIcon : CaltaDex.UIBaseObjectController
    {
        private ImageController infometion_image_sidequest;
        private ImageController infometion_tab_sidequest;
        private ImageController sidequest_area_floor_icon;
        private string directory = "quest/";

        protected override void Start()
        {
            this.infometion_image_sidequest = this.FindChild(this.gameObject, "infometion_image_sidequest").GetComponent<ImageController>();
            this.infometion_tab_sidequest = this.FindChild(this.gameObject, "infometion_tab_sidequest").GetComponent<ImageController>();

            DBUtility_GuildMaster.Instance.UISetupFromDB(this.infometion_image_sidequest, directory, "infometion_image_sidequest");
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.infometion_tab_sidequest, directory, "infometion_tab_sidequest");
        }
    }
}
