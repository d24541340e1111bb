/*
 * Builds one dungeon floor entry on the quest map. Initialize loads its three question images,
 * their mouse-over buttons, an entrance button and an entrance icon from layout data, sizes its
 * hit area and hides all of them. Callers then show parts with SetActiveParts1–3 and SetEntrance
 * and reach the buttons through the getters. Clicking the entrance passes the floor number to
 * DungeonManager, and hovering over it shows the entrance icon. Initialize must run before the
 * show, hide and getter methods, because they index the lists it fills.
 */
using System;
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildMaster
{
    public class DungeonAreaQuest : UIBaseObjectController ,IPointerExitHandler, IPointerEnterHandler
    {
        /// <summary>
        /// onEnter is raised on every pointer enter; onExit is raised only when the exit event's
        /// button is the left one.
        /// </summary>
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();

        /// <summary>
        /// Member order matters: each value is its image's index in uiList, and the matching child
        /// must carry the member name.
        /// </summary>
        enum UIImageType
        {
            dungeon_area_q1,
            dungeon_area_q2,
            dungeon_area_q3,
            dungeon_area_enticon1,
        }

        /// <summary>
        /// Each value is a child index under Button and, for the first four, also the index in
        /// buttonList. dungeon_area_enticon1 is last, so leaving it out of buttonList shifts no
        /// other index.
        /// </summary>
        enum ButtonType
        {
            dungeon_area_q1_onmouse,
            dungeon_area_q2_onmouse,
            dungeon_area_q3_onmouse,
            dungeon_area_entrance1,
            dungeon_area_enticon1,
        }

        // 使用アセットのディレクトリ
        readonly string directory = "common/";

        List<ImageController> uiList = new List<ImageController>();
        List<ButtonController> buttonList = new List<ButtonController>();

        // ダンジョンの階層
        int floorNum = -1;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Initialize(int _floorNum)
        {
            floorNum = _floorNum;
    
            var anchor = 0;
            // Even floors shift the entrance button and icon 18 units right, and odd floors not at
            // all; for example, floor 3 gives 0 and floor 4 gives 18. A negative odd floor also
            // gets 18, because its remainder is -1.
            if (floorNum % 2 != 1)
            {
                anchor = 18;
            }

            // 当たり判定のサイズ変更
            var width = DataBaseHolder_GuildMaster.Instance.GetGUigis("dungeon_area_quest").areawidth;
            var height = DataBaseHolder_GuildMaster.Instance.GetGUigis("dungeon_area_quest").areaheight;
            // The hit area size comes from the dungeon_area_quest layout row, not from the images.
            var collider = FindChild(gameObject, "Collider").GetComponent<UIBaseObjectController>();
            collider.SetSize(new Vector2(width, height));

            // パーツごとの配置
            var imageBase = FindChild(gameObject, "Image");
            // Child i is looked up by the name of UIImageType value i, so each uiList index
            // matches its enum value.
            for (int i = 0; i < imageBase.childCount; ++i)
            {
                var tempDirectory = directory;
                uiList.Add(FindChild(imageBase.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], tempDirectory, Enum.GetName(typeof(UIImageType), i));
            }

            var buttonBase = FindChild(gameObject, "Button");
            for (int i = 0; i < buttonBase.childCount; ++i)
            {
                var tempDirectory = directory;
                if (i == (int)ButtonType.dungeon_area_entrance1)
                {
                    tempDirectory = "quest/";
                }

                // The entrance icon sits under Button but is an image. It is appended to uiList
                // and then read back at index 3, which matches only if the image loop above added
                // exactly three entries.
                if (i == (int)ButtonType.dungeon_area_enticon1)
                {
                    tempDirectory = "quest/";
                    uiList.Add(FindChild(buttonBase.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ImageController>());
                    DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[(int)UIImageType.dungeon_area_enticon1], tempDirectory, Enum.GetName(typeof(ButtonType), i));
                    uiList[(int)UIImageType.dungeon_area_enticon1].SetActive(false);
                }
                else
                {
                    buttonList.Add(FindChild(buttonBase.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                    DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], tempDirectory, Enum.GetName(typeof(ButtonType), i));     
                }
            }

            // EntranceClickにアタッチ
            buttonList[(int)ButtonType.dungeon_area_entrance1].onUp.AddListener(() => EntranceClick(floorNum));

            // ダンジョン入口表示
            buttonList[(int)ButtonType.dungeon_area_entrance1].onEnter.AddListener(() => 
                {
                    uiList[(int)UIImageType.dungeon_area_enticon1].SetActive(true);
                });
            buttonList[(int)ButtonType.dungeon_area_entrance1].onExit.AddListener(() =>
                {
                    uiList[(int)UIImageType.dungeon_area_enticon1].SetActive(false);
                });

            // The entrance starts hidden, and it and its icon are shifted by anchor from their
            // laid-out positions.
            buttonList[(int)ButtonType.dungeon_area_entrance1].SetActive(false);
            var buttonPos = buttonList[(int)ButtonType.dungeon_area_entrance1].GetPosition();
            buttonList[(int)ButtonType.dungeon_area_entrance1].SetPosition(buttonPos.x + anchor, buttonPos.y);
            var iconPos = uiList[(int)UIImageType.dungeon_area_enticon1].GetPosition();
            uiList[(int)UIImageType.dungeon_area_enticon1].SetPosition(iconPos.x + anchor, iconPos.y);

            // All three question parts start hidden until a caller shows them.
            SetActiveParts1(false);
            SetActiveParts2(false);
            SetActiveParts3(false);
        }

        /// <summary>
        /// 入口クリック時
        /// </summary>
        public void EntranceClick(int _floorid)
        {
            // Passes the given floor number to DungeonManager as the selected dungeon.
            DungeonManager.Instance.Set_SelectDungeon(_floorid);
        }

        public void SetActiveParts1(bool flag)
        {
            uiList[(int)UIImageType.dungeon_area_q1].SetActive(flag);
            buttonList[(int)ButtonType.dungeon_area_q1_onmouse].SetActive(flag);
        }

        public void SetActiveParts2(bool flag)
        {
            uiList[(int)UIImageType.dungeon_area_q2].SetActive(flag);
            buttonList[(int)ButtonType.dungeon_area_q2_onmouse].SetActive(flag);
        }

        public void SetActiveParts3(bool flag)
        {
            uiList[(int)UIImageType.dungeon_area_q3].SetActive(flag);
            buttonList[(int)ButtonType.dungeon_area_q3_onmouse].SetActive(flag);
        }

        public void SetEntrance(bool flag)
        {
            buttonList[(int)ButtonType.dungeon_area_entrance1].SetActive(flag);
        }

        public void OnEnter(int id, int floor)
        {
        }

        public void OnExit()
        {
            // Hides only the entrance icon; the entrance button and the question parts keep their
            // current state.
            uiList[(int)UIImageType.dungeon_area_enticon1].SetActive(false);
        }


        public ButtonController GetOnMouse1()
        {
            return buttonList[(int)ButtonType.dungeon_area_q1_onmouse];
        }
        public ButtonController GetOnMouse2()
        {
            return buttonList[(int)ButtonType.dungeon_area_q2_onmouse];
        }
        public ButtonController GetOnMouse3()
        {
            return buttonList[(int)ButtonType.dungeon_area_q3_onmouse];
        }

        // 入口を選びますのボタン
        public ButtonController GetEntrance()
        {
            return buttonList[(int)ButtonType.dungeon_area_entrance1];
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        // カーソルがオブジェクトから外れた
        public void OnPointerExit(PointerEventData eventData)
        {
            // 左クリック以外なら処理しない
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
    
            onExit.Invoke();
        }
    }
}
