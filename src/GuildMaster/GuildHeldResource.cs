/*
 * Shows the guild's held resources. Initialize collects every ImageController and TextMeshProUGUI
 * under this object and styles each one from the database, using the enum name whose ordinal
 * matches its position in the hierarchy. It then calls SetParam, which writes six resource values
 * into the text fields. SetParam indexes textmeshList directly, so Initialize must have filled
 * that list before SetParam is called on its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CaltaDex;
using CaltaDex.UI;
using System.Linq;
using System.Collections.Generic;
using System;

namespace GuildMaster
{
    // --------------------------------------------------------------
    /// <summary>
    /// クラス: GuildHeldResource
    /// </summary>
    // --------------------------------------------------------------
    public class GuildHeldResource : UIBaseObjectController
    {
	    /// <summary>
	    /// UIImageの一覧
	    /// </summary>
	    private List<ImageController> uiList = new List<ImageController>();
	    /// <summary>
	    /// TextMeshの一覧
	    /// </summary>
	    private List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

	    /// <summary>
	    /// Directory prefix passed to UISetupFromDB for the background images.
	    /// </summary>
	    private string LastDirectory = "gild/";

	    /// <summary>
	    /// UIImageType
	    /// </summary>
	    private enum UIImageType
	    {
		    /// <summary>
		    /// Ordinals line up with the order GetComponentsInChildren returns the images, so
		    /// declaration order must follow the child order in the hierarchy.
		    /// </summary>
		    gild_money_bg,
		    gild_resource1_bg,
		    gild_resource2_bg,
	    }


        /// <summary>
        /// TextMeshType
        /// </summary>
        private enum TextMeshType
        {
            /// <summary>
            /// Ordinal i is the database key for the i-th text component, and SetParam uses the
            /// same ordinals as list indices.
            /// </summary>
            gild_area_money,
            gild_area_resource1,
            gild_area_resource2,
            gild_area_resource3,
            gild_area_resource4,
            gild_area_resource5,
        }

        // --------------------------------------------------------------
        /// <summary>
        /// 処理: 初期化
        /// </summary>
        // --------------------------------------------------------------
        public void Initialize()
	    {

		    // --		    
		    // UIの初期化
		    // --

		    // imageの初期化
		    uiList = GetComponentsInChildren<ImageController>().ToList();
		    // Enum.GetName returns null for an index that has no member, so any extra image child
		    // is set up with a null name.
		    for ( int i = 0; i < uiList.Count; i++ )
		    {
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], LastDirectory, Enum.GetName(typeof(UIImageType), i));
		    }

		    textmeshList = GetComponentsInChildren<TextMeshProUGUI>().ToList();
		    for ( int i = 0; i < textmeshList.Count; i++ )
		    {
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], Enum.GetName(typeof(TextMeshType), i));
            }

            // Runs last because it reads textmeshList, which is filled just above.
            SetParam();
	    }

        /// <summary>
        /// Each line reads one resource by its key and writes its resouceValue as text, so this can
        /// be called again to refresh the display. It needs at least six text components, because
        /// the highest index used is 5.
        /// </summary>
        public void SetParam()
        {
            textmeshList[(int)TextMeshType.gild_area_money].text = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_resource1].text = GuildStatusManager.Instance.s_guildResourceItem["R_鉱石"].resouceValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_resource2].text = GuildStatusManager.Instance.s_guildResourceItem["R_マナ"].resouceValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_resource3].text = GuildStatusManager.Instance.s_guildResourceItem["R_資材"].resouceValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_resource4].text = GuildStatusManager.Instance.s_guildResourceItem["R_布"].resouceValue.ToString();
            textmeshList[(int)TextMeshType.gild_area_resource5].text = GuildStatusManager.Instance.s_guildResourceItem["R_石材"].resouceValue.ToString();
        }
    }
}
