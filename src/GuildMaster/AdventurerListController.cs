/*
 * Top-level controller of the adventurer list screen. It finds the icon panel, the status panel
 * and the character grid under its Canvas and initializes them in dependency order.
 */
namespace GuildMaster
{
    using CaltaDex;
    using CaltaDex.UI;
    using UnityEngine;
    using UnityEngine.Events;

    public class AdventurerListController : UIBaseObjectController
    {
        private AdventurerCharaList charaList;
        private AdventurerIconUI iconUI;
        private AdventurerStatusUI statusUI;
        private int pageIndex;

        /// <summary>
        /// The icon and status panels are initialized first because the grid's hover listeners call
        /// into them. The back button's exit listener clears the help text that hovers leave in the
        /// message area.
        /// </summary>
        public void Initialize()
        {
            CommonUI commonUI = base.GetComponentInChildren<CommonUI>();
            commonUI.GetBackButton().onExit.AddListener(delegate {
                commonUI.SetMessageText(string.Empty);
            });
            this.iconUI = base.FindChild(base.gameObject, "Canvas/IconUI").GetComponent<AdventurerIconUI>();
            this.iconUI.Initialize();
            this.statusUI = base.FindChild(base.gameObject, "Canvas/StatusUI").GetComponent<AdventurerStatusUI>();
            this.statusUI.Initialize();
            this.charaList = base.FindChild(base.gameObject, "Canvas/CharaList").GetComponent<AdventurerCharaList>();
            this.charaList.Initialize(this.iconUI, this.statusUI, commonUI);
        }

        public void UpdateScene()
        {
        }
    }
}
