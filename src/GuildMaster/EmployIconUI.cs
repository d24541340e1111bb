/*
 * Builds the side panel of the employment screen. Initialize binds the image, text and
 * equipment-slot children, settles pending hire or dismiss flags on guild members with a notice,
 * and fills in the gold and member counts. SetParam and SetParamHire then draw the equipment icons
 * of a guild member or of a hire candidate. Images and texts are kept in lists indexed by their
 * enum values, so Initialize must run before either SetParam method. Icons are created under the
 * four public slot areas on every call and are not removed here; EmployScroll.ItemOnExit destroys
 * the children of those same areas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

using TMPro;
using DG.Tweening;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;

namespace GuildMaster
{
	public class EmployIconUI : UIBaseObjectController
	{
		/// <summary>
		/// Filled in enum order by Initialize, so uiList[(byte)UIImageType.x] reaches the image
		/// component of the child named x.
		/// </summary>
		private List<ImageController> uiList = new List<ImageController>();
		private List<TextMeshProUGUI> textMeshList = new List<TextMeshProUGUI>();
		private List<ButtonController> buttonList = new List<ButtonController>();
		/// <summary>
		/// Public so that EmployScroll.ItemOnExit can clear the icons SetParam places under these
		/// areas; assigned by name in Initialize.
		/// </summary>
		public UIBaseObjectController employ_area_equip_weapon;
		public UIBaseObjectController employ_area_equip_armor;
		public UIBaseObjectController employ_area_equip_acc1;
		public UIBaseObjectController employ_area_equip_acc2;

		private const string directory = "adventure/";

		/// <summary>
		/// Each name must match a child of the "Image" object, and each value is that child's index
		/// in uiList.
		/// </summary>
		enum UIImageType : int
		{
			employ_list_bg = 0,
			employ_equipment_bg,
			employ_equip_weapon_bg,
			employ_equip_armor_bg,

			employ_equip_acc1_bg,
			employ_equip_acc2_bg,
			employ_paymoney_bg,
			infometion_tab_employ,

			employ_memberlist_bg,
			employ_memberlist2_bg,
			employ_cost_bg,
			employ_icon_hp,

			employ_icon_sp,
			employ_icon_atk,
			employ_icon_def,
			employ_icon_spd,

			employ_icon_res,
			employ_icon_prs,
			employ_icon_mrs,
			employ_icon_fire,

			employ_icon_water,
			employ_icon_thunder,
			employ_icon_light,
			employ_icon_dark,

			employ_hp_slash,
			employ_sp_slash,
			employ_icon_exp,
			employ_exp_slash,

			employ_icon_level,
			employ_tab_gildmember,
			employ_tab_gildmember2,
			employ_member_slash,
		};

		/// <summary>
		/// Names match children of the "Text" object; values index textMeshList.
		/// </summary>
		enum TextMeshType : int
		{
			employ_area_member_now = 0,
			employ_area_member_max,
			employ_area_paymoney,

		};

		public void Initialize()
		{

			employ_area_equip_weapon = FindChild(this.gameObject, "employ_area_equip_weapon").GetComponent<UIBaseObjectController>();
			employ_area_equip_armor = FindChild(this.gameObject, "employ_area_equip_armor").GetComponent<UIBaseObjectController>();
			employ_area_equip_acc1 = FindChild(this.gameObject, "employ_area_equip_acc1").GetComponent<UIBaseObjectController>();
			employ_area_equip_acc2 = FindChild(this.gameObject, "employ_area_equip_acc2").GetComponent<UIBaseObjectController>();


			List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberCharaList = CharaStatusManager.Instance.s_memberCharaDic.ToList();

			//■反省室に移して現在解雇してない仲間が入っているときに解雇してない仲間になっているときのみ
			DialogManager manager = new DialogManager();
			string charaNameStr = string.Empty;
			// Only the first member with flag 2 is handled. List.Find returns a default pair whose
			// Value is null when nothing matches, and the check below relies on that.
			KeyValuePair<string, CharaStatus.S_MemberChara> koyouMemberCharaData = memberCharaList.Find(x => x.Value.dismissFlag == 2);

			if (koyouMemberCharaData.Value != null)
			{
				Charactor Chara = DataBaseHolder_GuildMaster.Instance.GetCharactor(koyouMemberCharaData.Value.memberCharaId);

				charaNameStr = Chara.name;
				// The notice's "%c" placeholder is replaced by the character's name. A null window
				// skips only the text change; the flag is still reset.
				NoticeWindowController window = manager.NoticeCreate("mes_hire_hire_02", null);

				if (window != null)
					window.ChangeMessageText("%c", charaNameStr);

				//解雇しない状態にする
				string dicId = koyouMemberCharaData.Value.memberId.ToString() + koyouMemberCharaData.Value.memberCharaId.ToString();
				// The key is memberId followed by memberCharaId with no separator, e.g. 3 and 12
				// give "312". It must exist or the indexer throws. Resetting flag 2 to 0 keeps the
				// notice from showing again.
				CharaStatusManager.Instance.s_memberCharaDic[dicId].dismissFlag = 0;
			}

			//■反省室に移して現在解雇してない仲間が入っているときに解雇している仲間になっているときのみ
			KeyValuePair<string, CharaStatus.S_MemberChara> dismissMemberCharaData = memberCharaList.Find(x => x.Value.dismissFlag == 3);

			// Works like the flag 2 case, but for the first member with flag 3, which gets the
			// dismiss notice and is then set to 1; manager and charaNameStr are reused.
			if (dismissMemberCharaData.Value != null)
			{
				Charactor dismisstChara = DataBaseHolder_GuildMaster.Instance.GetCharactor(dismissMemberCharaData.Value.memberCharaId);

				charaNameStr = dismisstChara.name;
				NoticeWindowController window = manager.NoticeCreate("mes_hire_dismis_02", null);

				if (window != null)
					window.ChangeMessageText("%c", charaNameStr);

				//解雇する状態にする
				string dicId = dismissMemberCharaData.Value.memberId.ToString() + dismissMemberCharaData.Value.memberCharaId.ToString();
				CharaStatusManager.Instance.s_memberCharaDic[dicId].dismissFlag = 1;
			}

			Transform imageParent = FindChild(this.gameObject, "Image");
			// The loop count comes from the hierarchy and the names come from the enum. Index i
			// loads the child named by enum value i whatever the child order is, so the child
			// count must not exceed the enum's 32 names.
			for (int i = 0; i < imageParent.childCount; i++)
			{
				string imageName = System.Enum.GetName(typeof(UIImageType), i);
				uiList.Add(FindChild(imageParent.gameObject, imageName).GetComponent<ImageController>());
				// Appearance is read from the database by the image's own name, under the
				// "adventure/" directory.
				DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, imageName);
			}

			Transform textParent = FindChild(this.gameObject, "Text");
			// Same pattern for the three text enum names, which fill textMeshList in enum order.
			for (int i = 0; i < textParent.childCount; i++)
			{
				string textName = System.Enum.GetName(typeof(TextMeshType), i);
				textMeshList.Add(FindChild(textParent.gameObject, textName).GetComponent<TextMeshProUGUI>());
				DBUtility_GuildMaster.Instance.UISetupFromDB(textMeshList[i], textName);
			}

			string[] uiObjectLists = new string[]
			{
				"employ_area_equip_weapon",
				"employ_area_equip_armor",
				"employ_area_equip_acc1",
				"employ_area_equip_acc2",

			};

			//■ゲームビューに座標設定
			for (int i = 0; i < uiObjectLists.Length; i++)
			{
				// Each slot area is placed at the display coordinates the database holds under the
				// area's name; GetGUigis is called once for x and once for y.
				FindChild(this.gameObject, uiObjectLists[i])
					.GetComponent<UIBaseObjectController>()
					.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis(uiObjectLists[i]).disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis(uiObjectLists[i]).disp_y);
			}

			// Shows the guild's gold resource value and its maximum and current member counts.
			// These are read once here and are not refreshed by this class.
			textMeshList[(byte)TextMeshType.employ_area_paymoney].text = GuildStatusManager.Instance.s_guildResourceItem["R_金"].resouceValue.ToString();
			textMeshList[(byte)TextMeshType.employ_area_member_max].text = GuildStatusManager.Instance.s_guildNowStatus.gildMaxMemberValue.ToString();
			textMeshList[(byte)TextMeshType.employ_area_member_now].text = GuildStatusManager.Instance.s_guildNowStatus.gildNowMemberValue.ToString();
		}

		/// <summary>
		/// Shows equipment for the guild member whose key is id followed by charaid, e.g. 2 and 7
		/// give "27". Throws if that key is missing from s_memberCharaDic or s_equipItem.
		/// </summary>
		public void SetParam(int id, int charaid)
		{
			string guildMemberdicKeyStr = id.ToString() + charaid.ToString();

			int charaNowLevel = CharaStatusManager.Instance.s_memberCharaDic[guildMemberdicKeyStr].nowLevel;

			// The exp slash image is visible only below level 50 and hidden from 50 up; the
			// IsActive checks switch it only when its state differs.
			if (charaNowLevel < 50)
			{
				if (uiList[(byte)UIImageType.employ_exp_slash].IsActive() == false)
				{
					uiList[(byte)UIImageType.employ_exp_slash].SetActive(true);
				}
			}
			else
			{
				if (uiList[(byte)UIImageType.employ_exp_slash].IsActive() == true)
				{
					uiList[(byte)UIImageType.employ_exp_slash].SetActive(false);
				}
			}

			CharaStatus.S_EquipItem equipData = CharaStatusManager.Instance.s_equipItem[guildMemberdicKeyStr];

			//■仲間装備表示
			if (equipData.equipWeapon != 0)
			{
				// A slot value of zero means nothing is equipped. The held-item key joins the slot
				// value and the item id with an underscore, e.g. 5 and 101 give "5_101". The level
				// key on the next lines joins holdItemId and itemLevelValue with no separator.
				string holdItemDicStr = equipData.equipWeapon.ToString() + "_" + equipData.equipWeaponItem.ToString();
				ItemList.S_HoldItem holdItemData = ItemListManager.Instance.s_holdItem[holdItemDicStr];
				string itemLvDicStr = holdItemData.holdItemId.ToString() + holdItemData.itemLevelValue.ToString();
				int Lv = ItemListManager.Instance.d_itemImageList[itemLvDicStr].itemLevel;
				// The sprite comes from the item database entry for the equipped item id, while
				// the level comes from the held item.
				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(equipData.equipWeaponItem).iconimage;

				// A new icon is created under the slot area on every call. The last Initialize
				// argument is the slot index, from 0 for the weapon to 3 for the second accessory.
				IconSkill icon = UIManager.Create<IconSkill>(FindChild(this.gameObject, "employ_area_equip_weapon").gameObject, "weapon");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_weapon_lv", Lv, 0);
			}

			if (equipData.equipArmor != 0)
			{
				string holdItemDicStr = equipData.equipArmor.ToString() + "_" + equipData.equipArmorItem.ToString();
				ItemList.S_HoldItem holdItemData = ItemListManager.Instance.s_holdItem[holdItemDicStr];
				string itemLvDicStr = holdItemData.holdItemId.ToString() + holdItemData.itemLevelValue.ToString();
				int Lv = ItemListManager.Instance.d_itemImageList[itemLvDicStr].itemLevel;

				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(equipData.equipArmorItem).iconimage;

				// Unlike the weapon slot, transform.Find looks only at direct children by name, so
				// this area and both accessory areas must sit directly under this object.
				IconSkill icon = UIManager.Create<IconSkill>(transform.Find("employ_area_equip_armor").gameObject, "armor");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_armor_lv", Lv, 1);
			}

			if (equipData.equipAccessory1 != 0)
			{
				string holdItemDicStr = equipData.equipAccessory1.ToString() + "_" + equipData.equipAccessory1Item.ToString();
				ItemList.S_HoldItem holdItemData = ItemListManager.Instance.s_holdItem[holdItemDicStr];
				string itemLvDicStr = holdItemData.holdItemId.ToString() + holdItemData.itemLevelValue.ToString();
				int Lv = ItemListManager.Instance.d_itemImageList[itemLvDicStr].itemLevel;


				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(equipData.equipAccessory1Item).iconimage;

				IconSkill icon = UIManager.Create<IconSkill>(transform.Find("employ_area_equip_acc1").gameObject, "acc1");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_acc1_lv", Lv, 2);
			}

			if (equipData.equipAccessory2 != 0)
			{
				string holdItemDicStr = equipData.equipAccessory2.ToString() + "_" + equipData.equipAccessory2Item.ToString();
				ItemList.S_HoldItem holdItemData = ItemListManager.Instance.s_holdItem[holdItemDicStr];
				string itemLvDicStr = holdItemData.holdItemId.ToString() + holdItemData.itemLevelValue.ToString();
				int Lv = ItemListManager.Instance.d_itemImageList[itemLvDicStr].itemLevel;

				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(equipData.equipAccessory2Item).iconimage;

				IconSkill icon = UIManager.Create<IconSkill>(transform.Find("employ_area_equip_acc2").gameObject, "acc2");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_acc2_lv", Lv, 3);
			}
		}

		/// <summary>
		/// Shows a hire candidate's equipment from s_hireCharaDic, keyed directly by charaid. There
		/// are no held items here, so item ids go straight to the item database and every icon uses
		/// level 1 with the same slot indices as SetParam.
		/// </summary>
		public void SetParamHire(int charaid)
		{
			CharaStatus.S_HireChara s_hireCharaData = CharaStatusManager.Instance.s_hireCharaDic[charaid];

			//■装備表示
			if (s_hireCharaData.hireEquipWeapon != 0)
			{
				//　仮に武器レベル1とする
				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireCharaData.hireEquipWeapon).iconimage;

				IconSkill icon = UIManager.Create<IconSkill>(FindChild(this.gameObject, "employ_area_equip_weapon").gameObject, "weapon");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_weapon_lv", 1, 0);
			}

			if (s_hireCharaData.hireEquipArmor != 0)
			{
				//　仮に防具レベル1とする
				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireCharaData.hireEquipArmor).iconimage;

				IconSkill icon = UIManager.Create<IconSkill>(transform.Find("employ_area_equip_armor").gameObject, "armor");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_armor_lv", 1, 1);
			}

			if (s_hireCharaData.hireEquipAccessory1 != 0)
			{
				//　仮にアクセサリーレベル1とする
				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireCharaData.hireEquipAccessory1).iconimage;

				IconSkill icon = UIManager.Create<IconSkill>(transform.Find("employ_area_equip_acc1").gameObject, "acc1");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_acc1_lv", 1, 2);
			}

			if (s_hireCharaData.hireEquipAccessory2 != 0)
			{
				//　仮にアクセサリーレベル1とする
				string spriteStr = DataBaseHolder_GuildMaster.Instance.GetItem(s_hireCharaData.hireEquipAccessory2).iconimage;

				IconSkill icon = UIManager.Create<IconSkill>(transform.Find("employ_area_equip_acc2").gameObject, "acc2");
				icon.Initialize("icon/", "common/", spriteStr, string.Empty, "employ_area_equip_acc2_lv", 1, 3);
			}
		}
	}
}
