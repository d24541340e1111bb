/*
 * Links the party screen's buttons and images to their layout settings from the database, using
 * the "quest/" directory for both.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine.UI;

namespace GuildMaster
{
	public class PartyIconUI : UIBaseObjectController
	{

		private enum ButtonType
		{
			party_btn_go,
		}

		private enum UIImageType
		{
			party_bg_quest,
			party_bg_partyset,
			party_bg_member,
			party_bg_select_member,
			party_tab_member,
			party_area_skill01_icon,
			infometion_tab_party,
		}

		private List<ImageController> uiList = new List<ImageController>();
		private List<ButtonController> buttonList = new List<ButtonController>();

		private readonly string directory = "quest/";
		
		/// <summary>
		/// Child i of the Button and Image containers is found by the name of enum value i, so list
		/// positions match enum values. The loops run once per child, so each container must hold
		/// no more children than its enum has names.
		/// </summary>
		public void Initialize()
		{
			Transform buttons = FindChild(this.gameObject, "Button");
			for (int count = 0; buttons.childCount > count; ++count)
			{
				buttonList.Add(FindChild(buttons.gameObject, System.Enum.GetName(typeof(ButtonType), count)).GetComponent<ButtonController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[count], directory, System.Enum.GetName(typeof(ButtonType), count));
			}

			Transform images = FindChild(this.gameObject, "Image");
			for (int count = 0; images.childCount > count; ++count)
			{
				uiList.Add(FindChild(images.gameObject, System.Enum.GetName(typeof(UIImageType), count)).GetComponent<ImageController>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[count], directory, System.Enum.GetName(typeof(UIImageType), count));
			}
		}
	}
}
