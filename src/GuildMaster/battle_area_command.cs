/*
 * Controls one battle command slot made of a button, a command label, a skill icon and an SP cost
 * display. Initialize must run first: it finds the child objects by name, sets them up from the UI
 * database, wires cursor and click sounds, and hides the whole slot. Show fills the slot for one
 * character's skill, wires detail-window hover handlers on icon and button, and greys the slot out
 * when the character lacks the SP. Show_ReturnCommand reuses the slot as a back command without an
 * icon, and callers attach their own actions through the SetButtonEvent methods.
 */
using System;
using CaltaDex;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GuildMaster
{
	public class battle_area_command : UIBaseObjectController
	{
		/// <summary>
		/// The sound handlers turn an int index back into a member name, which is the key of the
		/// button's UI database row.
		/// </summary>
		enum ButtonType
		{
			battle_btn_command,
		}

		enum TextMeshType
		{
			battle_area_commandtext,
		}

		readonly string directory = "battle/";

		ButtonController button;
		TextMeshProUGUI textmesh;
		TextMeshProUGUI battle_area_lowsptext;
		ImageController battle_icon_lowsp;
		public IconSkill iconskill { get; private set; }
		public int skillId { get; private set; }
		public int charaId { get; private set; }
		/// <summary>
		/// Decides whether Show must fully initialize the skill icon or only swap its image and
		/// level.
		/// </summary>
		bool isFirst = true;


		public void Initialize()
		{

			// -1 marks an empty slot until Show stores a skill and character.
			skillId = -1;
			charaId = -1;

			//battle_icon_lowspの初期化
			battle_icon_lowsp = FindChild( gameObject, "battle_icon_lowsp" ).GetComponent<ImageController>();
			DBUtility_GuildMaster.Instance.UISetupFromDB( battle_icon_lowsp, directory, "battle_icon_lowsp" );

			//buttonの初期化
			button = FindChild( gameObject, "battle_btn_command" ).GetComponent<ButtonController>();
			DBUtility_GuildMaster.Instance.UISetupFromDB( button, directory, "battle_btn_command" );

			button.onEnter.AddListener( () =>
			{
				onEnterSe_Play( ( int )ButtonType.battle_btn_command );
			} );

			button.onUp.AddListener( () =>
			{
				onUpSe_Play( ( int )ButtonType.battle_btn_command );
			} );


			//textmeshの初期化
			textmesh = FindChild( gameObject, "battle_area_commandtext" ).GetComponent<TextMeshProUGUI>();
			DBUtility_GuildMaster.Instance.UISetupFromDB( textmesh, TextMeshType.battle_area_commandtext.ToString() );

			//battle_area_lowsptextの初期化
			battle_area_lowsptext = FindChild( gameObject, "battle_area_lowsptext" ).GetComponent<TextMeshProUGUI>();
			DBUtility_GuildMaster.Instance.UISetupFromDB( battle_area_lowsptext, "battle_area_lowsptext" );


			//Iconskillの初期化
			iconskill = FindChild( gameObject, "battle_area_skillicon" ).GetComponent<IconSkill>();
			iconskill.SetPosition( DataBaseHolder_GuildMaster.Instance.GetGUigis( "battle_area_skillicon" ).disp_x,
								   DataBaseHolder_GuildMaster.Instance.GetGUigis( "battle_area_skillicon" ).disp_y );


			//ボタン等の非表示処理
			button.SetActive( false );
			textmesh.gameObject.SetActive( false );
			iconskill.SetActive( false );
			battle_icon_lowsp.SetActive( false );
			battle_area_lowsptext.gameObject.SetActive( false );




		}

		void onUpSe_Play( int index )
		{
			// Index 0 maps to battle_btn_command; with no database row the click stays silent.
			string buttonname = Enum.GetName( typeof( ButtonType ), index );
			G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis( buttonname );

			if( gUigis == null ) return;

			AudioManager.Instance.SysSeSetUp_ForGame( gUigis.snd_click, 0 );
			AudioManager.Instance.PlaySysSE( 0 );
		}


		void onEnterSe_Play( int index )
		{
			// Same lookup as onUpSe_Play, but plays the row's cursor sound on hover.
			string buttonname = Enum.GetName( typeof( ButtonType ), index );
			G_Uigis gUigis = DataBaseHolder_GuildMaster.Instance.GetGUigis( buttonname );

			if( gUigis == null ) return;

			AudioManager.Instance.SysSeSetUp_ForGame( gUigis.snd_cursor, 0 );
			AudioManager.Instance.PlaySysSE( 0 );
		}


		public void SetButtonEvent_OnUp( UnityAction method )
		{
			// The handler goes on both the button and the skill icon, so clicking either one runs
			// the same command.
			button.onUp.AddListener( method );
			iconskill.onUp.AddListener( method );
		}


		public void SetButtonEvent_OnEnter( UnityAction method )
		{
			button.onEnter.AddListener( method );
		}



		public void SetButtonEvent_OnExit( UnityAction method )
		{
			button.onExit.AddListener( method );
		}

		public void Show( DetailWindowCommon detailWindow, int menberid, int charaid, string charakey, string skillname, int skillLevel, int skillid, int index )
		{

			// スキルの消費SPを取得
			int need_sp = BattleSettingManager.Instance.t_skillSet.Find( ( BattleSetting.T_SkillSetList p ) => p.combatSkillId == skillid && p.combatSkillLevel == skillLevel ).expendSp;

			skillId = skillid;
			charaId = charaid;

			// 「ID + レベル」からスキルの名前等を持っているデータベースを検索するための「Key」を作る
			string id = skillid.ToString() + skillLevel.ToString(); 

			// スキル名等を持っている「D」のDataを「Key」で取得する
			SkillList.D_CombatSkillList dataCombatSkillList = SkillListManager.Instance.d_combatSkillDic[ id ];


			//iconskillのDetailWindowをSetする。
			if( isFirst )
			{
				isFirst = false;

				iconskill.Initialize( "icon/",
									  "common/",
									  skillname,
									  ( "adv02_btn_nowcombskill_onmouse" ),
									  ( "adv02_area_combskill_level" ),
									  skillLevel,
									  index );
			}
			else
			{
				iconskill.ChangeIcon( "icon/", skillname );
				iconskill.ChangeLevelText( skillLevel );
			}

			// Hovering the icon or the button opens the combat skill detail for iconskill.id and
			// the given character key, and leaving either one closes it.
			iconskill.onEnter.AddListener( () =>
			{
				DetailWindowManager.SetCombatSkill( detailWindow, iconskill.id, charakey, DetailWindowCommon.WindowType.Battle_Detail );
				DetailWindowManager.Set( detailWindow, "moredetail_area_comskill" );
			} );

			iconskill.onExit.AddListener( () =>
			{
				DetailWindowManager.WindowClose( detailWindow );
			} );

			button.onEnter.AddListener( () =>
			{
				DetailWindowManager.SetCombatSkill( detailWindow, iconskill.id, charakey, DetailWindowCommon.WindowType.Battle_Detail );
				DetailWindowManager.Set( detailWindow, "moredetail_area_comskill" );
			} );

			button.onExit.AddListener( () =>
			{
				DetailWindowManager.WindowClose( detailWindow );
			} );



			textmesh.text = dataCombatSkillList.showName;


			// A zero-cost skill hides the SP icon and number instead of showing 0.
			if( need_sp > 0 )
			{
				battle_area_lowsptext.gameObject.SetActive( true );
				battle_icon_lowsp.SetActive( true );
				battle_area_lowsptext.text = need_sp.ToString();
			}
			else
			{
				battle_icon_lowsp.SetActive( false );
				battle_area_lowsptext.gameObject.SetActive( false );
			}



			//true
			button.SetActive( true );
			textmesh.gameObject.SetActive( true );
			iconskill.SetActive( true );

			// 取得元で所持SPが消費量より低い場合は行動できない
			BattleSetting.D_NowCharaStatus dt = BattleSettingManager.Instance.GetNowCharaStatus( menberid, charaid, 0 );

			// Example: 5 SP against a cost of 8 tints every part grey at 0.6 alpha and makes both
			// button and icon non-interactive; SP equal to the cost is enough.
			if( dt.nowSpValue < need_sp )
			{
				button.GetComponent<Image>().color               = new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				textmesh.color                                   = new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				battle_area_lowsptext.color                      = new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				battle_icon_lowsp.ImageComponent.color           = new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				iconskill.GetComponentInChildren<ButtonController>().GetComponent<Image>().color =
				new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				iconskill.GetComponentInChildren<TextMeshProUGUI>().color = new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				iconskill.GetComponentInChildren<ImageController>().GetComponent<Image>().color =
				new Color( 0.4f, 0.4f, 0.4f, 0.6f );
				button.SetInteractive( false );
				iconskill.GetComponentInChildren<ButtonController>().SetInteractive( false );
			}

		}



		public void Show_ReturnCommand()
		{

			// Only the label and button are shown here; the SP cost parts keep whatever visibility
			// they had.
			textmesh.gameObject.SetActive( true );

			button.SetActive( true );

			iconskill.SetActive( false );
			textmesh.text = "戻る";

		}



	}
}
