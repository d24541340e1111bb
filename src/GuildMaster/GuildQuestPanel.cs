/*
 * Builds the guild's quest-order list. Initialize finds the top and foot background images by name
 * and the three row containers QuestPanel1 to QuestPanel3. It places the rows from the
 * "gild_area_quest_order" layout entry, hides everything, and has SetPanel style each row's
 * children from the database. SetPanelInfo then reads the current quest orders. It shows one row
 * per order, up to three, and stacks them downward. It also sets each row's story icon and name,
 * and wires hover handlers that open and close the quest detail window. Initialize must run first,
 * because SetPanelInfo indexes uiList and emptyList.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CaltaDex;
using CaltaDex.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;

namespace GuildMaster
{
    // --------------------------------------------------------------
    /// <summary>
    /// クラス: GuildQuestPanel
    /// </summary>
    // --------------------------------------------------------------
    public class GuildQuestPanel : UIBaseObjectController
    {
        /// <summary>
        /// UIImageの一覧
        /// </summary>
        private List<ImageController> uiList = new List<ImageController>();

        /// <summary>
        /// These enums name the components inside each row. The j-th component of a kind gets the
        /// member with ordinal j as its database key.
        /// </summary>
        private enum PanelImageType
        {
            gild_area_quest_icon,
        }
        private enum PanelButtonType
        {
            gild_quest_order_bg,
        }
        private enum PanelTextType
        {
            gild_area_quest_name,
        }


        /// <summary>
        /// emptyGameObject
        /// </summary>
        private List<GameObject> emptyList = new List<GameObject>();

        /// <summary>
        /// UIImageType
        /// </summary>
        private enum UIImageType
        {
            /// <summary>
            /// Initialize adds top then foot, so their positions in uiList equal these ordinals,
            /// which SetPanelInfo relies on.
            /// </summary>
            gild_quest_top_bg,
            gild_quest_foot_bg,
        }

        private string LastDirectory = "gild/";

       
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
            int number = 0;

            // Looking these two up by name keeps the row images inside the QuestPanel containers
            // out of uiList.
            Transform headerImage = FindChild(gameObject, Enum.GetName(typeof(UIImageType), number));
            uiList.Add(headerImage.GetComponent<ImageController>());
            int numberFooter = 1;


            Transform footerImage = FindChild(gameObject, Enum.GetName(typeof(UIImageType), numberFooter));
            uiList.Add(footerImage.GetComponent<ImageController>());

            for ( int i = 0; i < uiList.Count; i++ )
            {
                // Each image is styled with the name at its own index, so index 0 gets the top
                // image's entry and index 1 the foot's.
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], LastDirectory, Enum.GetName(typeof(UIImageType), i));
            }

            // Only three row containers exist, so no more than three orders can be displayed.
            emptyList.Add(FindChild(gameObject, "QuestPanel1").gameObject);
            emptyList.Add(FindChild(gameObject, "QuestPanel2").gameObject);
            emptyList.Add(FindChild(gameObject, "QuestPanel3").gameObject);

            // Both values come from the same layout entry. disp_y is a double and is cast to float
            // for the position.
            double disp_y = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_quest_order").disp_y;
            float  areaHeight =  DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_quest_order").areaheight;


            // Initial stacking is disp_y plus n row heights. With disp_y 10 and areaheight 40, the
            // rows sit at 10, 50 and 90.
            Vector3 pos = new Vector3(0, (float)disp_y);
            emptyList[0].GetComponent<RectTransform>().anchoredPosition3D = pos;

            Vector3 pos2 = new Vector3(0, (float)disp_y + areaHeight);
            emptyList[1].GetComponent<RectTransform>().anchoredPosition3D = pos2;

            Vector3 pos3 = new Vector3(0, (float)disp_y + (areaHeight*2));
            emptyList[2].GetComponent<RectTransform>().anchoredPosition3D = pos3;


            //全て非表示
            foreach ( ImageController image in uiList )
            {
                // Everything stays hidden until SetPanelInfo decides what to show.
                image.SetActive(false);
            }
            foreach (GameObject empty in emptyList)
            {
                empty.SetActive(false);
            }

            // Runs after the rows are found, since it styles each row's children.
            SetPanel();
        }


        /// <summary>
        /// 各パネルに値をセットする
        /// </summary>
        private void SetPanel()
        {
            for ( int i = 0; i < emptyList.Count; i++ )
            {

                // This local uiList hides the field, so the header and footer list is left
                // unchanged.
                List<ImageController> uiList = new List<ImageController>();
                List<ButtonController> areaUIList = new List<ButtonController>();
                List<TextMeshProUGUI> textmeshList = new List<TextMeshProUGUI>();

                uiList = emptyList[i].GetComponentsInChildren<ImageController>().ToList();
                areaUIList = emptyList[i].GetComponentsInChildren<ButtonController>().ToList();
                textmeshList = emptyList[i].GetComponentsInChildren<TextMeshProUGUI>().ToList();

                // Objectの初期化
                for ( int j = 0; j < uiList.Count; j++ )
                {
                    // Each row holds the same layout, so every row's icon, order button and name
                    // text get the same database entries.
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[j], LastDirectory, Enum.GetName(typeof(PanelImageType), j));
                }

                for ( int j = 0; j < areaUIList.Count; j++ )
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(areaUIList[j], LastDirectory, Enum.GetName(typeof(PanelButtonType), j));
                }

                for ( int j = 0; j < textmeshList.Count; j++ )
                {
                    DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[j], Enum.GetName(typeof(PanelTextType), j));
                }
            }
        }


		/// <summary>
		/// Plays the cursor sound of the named database entry, and does nothing when the entry is
		/// missing.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{

			// データベースから情報取得
			string seKey = buttonUigisStr;
			G_Uigis table = DataBaseHolder_GuildMaster.Instance.GetGUigis(seKey);
			if ( table == null )
				return;



			AudioManager.Instance.SysSeSetUp_ForGame(table.snd_cursor);

			AudioManager.Instance.PlaySysSE(0);
		}

		public void SetPanelInfo( DetailWindowQuest detailWindow )
        {
            // The orders are copied into a list so row i can take the i-th order, in the
            // dictionary's enumeration order.
            List<KeyValuePair<int, QuestSaveData.S_QuestOrder>> orderQuest = QuestManager.Instance.s_questOrder.ToList();
            if ( orderQuest.Count != 0)
            {
                // The backgrounds are shown only when there is at least one order.
                for (int i = 0; i < uiList.Count; i++)
                {
                    uiList[i].SetActive(true);
                }
                // The top background is moved to the row of the first order. With 3
                // orders and areaheight 40 it goes to y 80.
                float areaHeight = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_quest_order").areaheight;
                Vector3 footPos = new Vector3(0,areaHeight* (orderQuest.Count-1));
                uiList[(int)UIImageType.gild_quest_top_bg].SetPosition(footPos);
            }
            else
            {
                for (int i = 0; i < uiList.Count; i++)
                {
                    uiList[i].SetActive(false);
                }
            }


            // Rows past the number of orders are hidden, so with 2 orders QuestPanel3 is turned
            // off.
            for (int i = 0; i < emptyList.Count; i++)
            {
                //非表示設定
                if ( orderQuest.Count <= i)
                {
                    emptyList[i].SetActive(false);
                }
                else
                {
                    //オーダー情報
                    emptyList[i].SetActive(true);
                    double disp_y = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_quest_order").disp_y;
                    float areaHeight = DataBaseHolder_GuildMaster.Instance.GetGUigis("gild_area_quest_order").areaheight;

                    // Row i goes to areaheight × (count − 1 − i). With 3 orders and areaheight 40,
                    // the rows sit at 80, 40 and 0, so the first order is at the top and lines up
                    // with the top background.
                    float height = areaHeight* (orderQuest.Count - 1);
                    height -= areaHeight * i;
                    Vector3 pos = new Vector3(0, height);
                    emptyList[i].GetComponent<RectTransform>().anchoredPosition3D = pos;

                    KeyValuePair<int, QuestSaveData.S_QuestOrder> order = orderQuest[i];
                    // questId is copied into a local so each row's hover handler keeps its own
                    // quest.
                    int questId = order.Value.questId;

                    ImageController image = new ImageController();
                    ButtonController area = new ButtonController();
                    TextMeshProUGUI text = new TextMeshProUGUI();

                    int imageType = (int)PanelImageType.gild_area_quest_icon;
                    // The icon is found by name, while the button and text are the first of their
                    // kind in the row.
                    image = FindChild(emptyList[i], Enum.GetName(typeof(PanelImageType), imageType)).GetComponent<ImageController>();
                    area = emptyList[i].GetComponentInChildren<ButtonController>();
                    text = emptyList[i].GetComponentInChildren<TextMeshProUGUI>();

                    // Only questStoryMode 1 shows the story icon, and any other value hides it.
                    if(order.Value.questStoryMode == 1 )
                    {
                        image.SetActive(true);
                        image.ChangeSprite("gild/icon_story");
                    }
                    else
                    {
                        image.SetActive(false);
                    }

                    // Old listeners are cleared first, so calling SetPanelInfo again does not
                    // stack duplicate handlers on the same button.
                    area.onEnter.RemoveAllListeners();
                    area.onExit.RemoveAllListeners();
                    // On hover, plays the cursor sound of the gild_quest_order_bg entry and opens
                    // the detail window for this row's quest.
                    area.onEnter.AddListener(() => {
                        string seKey = Enum.GetName(typeof(PanelButtonType), (int)PanelButtonType.gild_quest_order_bg);
                        NormalButtonSelect(seKey);

                        DetailWindowManager.Show_QuestDetailWindow(detailWindow, questId);
                    });

                    area.onExit.AddListener(() => {
                        DetailWindowManager.Close_QuestDetailWindow(detailWindow);
                    });

                    // The display name comes from the master quest list, keyed by the order's
                    // questId.
                    QuestMasterData.D_QuestList questData = QuestManager.Instance.d_questList[questId];
                    text.text = questData.questShowName;
                }
            }

        }

    }
}
