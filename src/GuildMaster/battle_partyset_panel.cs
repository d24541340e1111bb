/*
 * Drives one party member's battle status panel: portrait, HP and SP numbers and gauges, name, a
 * highlight plate, and rows of status and ailment icons. Initialize must run first. It binds child
 * objects by their enum names, lays them out from DataBaseHolder_GuildMaster entries, and fills
 * the lists that the other methods index by enum value. Show binds a character and loads its
 * portrait. After that, Update refreshes the numbers every frame and shows the highlight while
 * BattleManager is choosing a command for that character. Icons are added and removed by name
 * through one dictionary shared by both icon rows, and two colour methods switch the panel between
 * normal and greyed-out.
 */
using CaltaDex;
using CaltaDex.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GuildMaster
{
    public class battle_partyset_panel : UIBaseObjectController
    {
        ImageController battle_partyset;
        Transform image;
        Transform text;
        Transform button;
        Transform slider;
        public Transform ailment;
        public Transform status;
        /// <summary>
        /// Prefix passed to the database setup calls and prepended to sprite names loaded from
        /// ResourceManager.
        /// </summary>
        private readonly string directory = "battle/";

        /// <summary>
        /// -1 means no character is bound; Update skips SetParam until Initialize or Show sets a
        /// real id.
        /// </summary>
        public int charaid = -1;
        public bool isDead = false;

        private List<ImageController> uiList = new List<ImageController>();
        private List<TMPro.TextMeshProUGUI> textmeshList = new List<TMPro.TextMeshProUGUI>();
        private List<ButtonController> buttonList = new List<ButtonController>();
        private List<SliderController> sliderList = new List<SliderController>();

        private List<ImageController> statusiconList = new List<ImageController>();
        private List<ImageController> alimentList = new List<ImageController>();

        /// <summary>
        /// Shared by status and ailment icons and keyed by icon image name, so a name can be in
        /// only one of the two rows at a time, and adding it again is ignored.
        /// </summary>
        private Dictionary<string, ImageController> iconStatusFileName = new Dictionary<string, ImageController>();

        /// <summary>
        /// In these enums the member names are the child object names and database keys, and the
        /// member values are the list indexes, so their order must match the order Initialize adds
        /// elements.
        /// </summary>
        private enum ButtonType
        {
            battle_btn_partyset1,
        }

        private enum TextMeshType
        {
            battle_area_partyset1_hpnow,
            battle_area_partyset1_hpmax,
            battle_area_partyset1_spnow,
            battle_area_partyset1_spmax,
            battle_area_partyset1_name,
        }

        private enum UIImageType
        {
            battle_icon_partyset1_hp,
            battle_icon_partyset1_sp,
            battle_partyset1_hpslash,
            battle_partyset1_spslash,
            battle_area_partyset1_image,
        }

        private enum SliderType
        {
            battle_area_hpgage1,
            battle_area_spgage1,
        }

        protected override void OnDestroy()
        {
            ailment = null;
            status = null;
        }

        public void Initialize(int _charaid)
        {
            // Found by object name in the scene; Initialize and SetIcon both need an object named
            // ResourceManager to exist.
            ResourceManager rm = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            charaid = _charaid;

            // Image生成
            image = FindChild(this.gameObject, "Image");
            // The loop index is used as a UIImageType value, so the Image container must have no
            // more children than the enum has members; each child is then found by member name,
            // not by its position.
            for (int i = 0; i < image.childCount; i++)
            {
                string imagematerialpath = directory;

                uiList.Add(FindChild(image.gameObject, Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], imagematerialpath, Enum.GetName(typeof(UIImageType), i));
            }

            //status
            status = FindChild(this.gameObject, "battle_area_status1");
            // The container takes its position from the icon entry, and each child icon is then
            // set to 0,0 so that it sits at the container's origin.
            status.GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_area_statusicon1").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_area_statusicon1").disp_y);
            status.GetComponentsInChildren<ImageController>(statusiconList);
            for (int i = 0; i < status.childCount; i++)
            {
                string imagematerialpath = directory;
                // Every pre-made child icon is set up from this one shared database entry.
                DBUtility_GuildMaster.Instance.UISetupFromDB(statusiconList[i], imagematerialpath, "battle_area_statusicon1");
                statusiconList[i].SetPosition(0, 0);
            }

            //ailment
            ailment = FindChild(this.gameObject, "battle_area_ailment1");
            ailment.GetComponent<UIBaseObjectController>().SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_area_ailmenticon1").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_area_ailmenticon1").disp_y);
            ailment.GetComponentsInChildren<ImageController>(alimentList);
            for (int i = 0; i < ailment.childCount; i++)
            {
                string imagematerialpath = directory;
                DBUtility_GuildMaster.Instance.UISetupFromDB(alimentList[i], imagematerialpath, "battle_area_ailmenticon1");
                alimentList[i].SetPosition(0, 0);
            }

            //カーソル置いたとき
            battle_partyset = FindChild(this.gameObject, "battle_partyset").GetComponent<ImageController>();
            // The highlight plate starts hidden; Update shows it only while this character is the
            // one choosing a command.
            battle_partyset.SetupComponent("battle/btn_plate_over");
            battle_partyset.SetPosition(DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_btn_partyset1").disp_x, DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_btn_partyset1").disp_y);
            battle_partyset.SetActive(false);

            // Text生成
            text = FindChild(this.gameObject, "Text");
            for (int i = 0; i < text.childCount; i++)
            {
                string materialpath = directory;
                textmeshList.Add(FindChild(text.gameObject, Enum.GetName(typeof(TextMeshType), i)).GetComponent<TMPro.TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], Enum.GetName(typeof(TextMeshType), i));
            }

            // Button生成
            button = FindChild(this.gameObject, "Button");
            for (int i = 0; i < button.childCount; i++)
            {
                string imagematerialpath = directory;
                buttonList.Add(FindChild(button.gameObject, Enum.GetName(typeof(ButtonType), i)).GetComponent<ButtonController>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(buttonList[i], imagematerialpath, Enum.GetName(typeof(ButtonType), i));
            }

            // Slider生成
            slider = FindChild(this.gameObject, "Slider");
            string bgname = string.Empty;
            string bgresource = string.Empty;
            // There are two gauges: pass 0 is HP and pass 1 is SP. bgresource names the background
            // entry, and bgname names the fill entry, which is also the SliderType name used for
            // position and size.
            for (int i = 0; i < 2; i++)
            {
                if(i == 0)
                {
                    bgresource = "battle_bg_hpgage1";
                    bgname = "battle_area_hpgage1";
                }
                else if(i == 1)
                {
                    bgresource = "battle_bg_spgage1";
                    bgname = "battle_area_spgage1";
                }
                sliderList.Add(FindChild(slider.gameObject, Enum.GetName(typeof(SliderType), i)).GetComponent<SliderController>());
                sliderList[i].SetupComponent(string.Empty);

                double disp_x = DataBaseHolder_GuildMaster.Instance.GetGUigis(Enum.GetName(typeof(SliderType), i)).disp_x;
                double disp_y = DataBaseHolder_GuildMaster.Instance.GetGUigis(Enum.GetName(typeof(SliderType), i)).disp_y;
                sliderList[i].SetPosition(disp_x, disp_y);
                // The handle area is hidden so the gauge shows only a bar.
                FindChild(this.sliderList[i].gameObject, "Slider/Handle Slide Area").gameObject.SetActive(false);

                string moduleNameIn_Bg = DataBaseHolder_GuildMaster.Instance.GetGUigis(bgresource).modulename;
                this.sliderList[i].transform.Find("Slider/Background").GetComponent<Image>().sprite = rm.GetSprite(directory + moduleNameIn_Bg);

                string moduleName_Fill = DataBaseHolder_GuildMaster.Instance.GetGUigis(bgname).modulename;
                this.sliderList[i].transform.Find("Slider/Fill Area/Fill").GetComponent<Image>().sprite = rm.GetSprite(directory + moduleName_Fill);

                // The gauge starts empty until SetParam gives it a percentage.
                sliderList[i].SetValue(0);

                // Sized from the fill entry's area width and height, not from the background
                // entry.
                sliderList[i].SliderComponent.GetComponent<RectTransform>().sizeDelta = new Vector2((float)DataBaseHolder_GuildMaster.Instance.GetGUigis(bgname).areawidth, (float)DataBaseHolder_GuildMaster.Instance.GetGUigis(bgname).areaheight);
            }
        }

        void Update()
        {
            // Runs every frame, so the highlight and the numbers follow the battle state without
            // explicit calls; Close does not reset charaid, so refreshes go on while the panel is
            // closed.
            if (BattleManager.Instance.commnadSelectChara == charaid)
            {
                SetCommandSelectPanel(true);
            }
            else
            {
                SetCommandSelectPanel(false);
            }

            if (charaid != -1)
            {
                SetParam(charaid);
            }
        }

        public void Show(int _charaid)
        {
            // Set before SetParam because SetParam reads the field, not only its argument, for its
            // lookups.
            charaid = _charaid;
            SetIcon(_charaid);
            SetParam(_charaid);
            this.SetActive(true);
        }

        public void SetCommandSelectPanel(bool flag)
        {
            battle_partyset.SetActive(flag);
        }

        public void Close()
        {
            // Leaves the button container visible but not interactive, while every other group is
            // hidden.
            button.gameObject.SetActive(true);
            buttonList[(int)ButtonType.battle_btn_partyset1].SetInteractive(false);
            image.gameObject.SetActive(false);
            slider.gameObject.SetActive(false);
            text.gameObject.SetActive(false);
            status.gameObject.SetActive(false);
            ailment.gameObject.SetActive(false);
        }
        #region Partyset

        private void SetIcon(int _charaid)
        {
            ResourceManager rm = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
            string imageName = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(_charaid).battle_status;
            // The portrait is read from the gameui.bin sprite bundle when ResourceManager reports
            // it present, otherwise from the same relative path under streaming assets; both use
            // the character's battle_status image name.
            if (rm.CheckGameUigisSpriteBinFile())
            {
                string fileName = "/gameui/chara/" + imageName + ".png";
                rm.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                SpriteData[] list = rm.spriteDataDic["/gameui/chara/"];
                SpriteData data = list.ToList().Find(p => p.fileName == fileName);
                rm.LoadBinSprite(data.fileName, data.fileData, -10);
            }
            else
            {
                string url = Application.streamingAssetsPath + "/gameui/chara/" + imageName + ".png";
                rm.Load(url, -10);
            }
            // The portrait sprite is loaded above before it is assigned here.
            uiList[(int)UIImageType.battle_area_partyset1_image].ChangeSprite("chara/" + imageName);
        }

        public void SetParam(int _charaid)
        {
            //所属する結合グループ取得
            BattleSetting.D_MergedGroupSet dMergedGroupSet = BattleSettingManager.Instance.d_mergedGroupSet.Find(p => p.mergeCharaId == _charaid);
            // A character in no merged group keeps the values already shown.
            if (dMergedGroupSet == null)
            {
                return;
            }
            //所属するパーティー取得
            PartySetting.S_BattleParty s_battleParty = PartySettingManager.Instance.s_battleParty.Find(p => p.partyCharaId == dMergedGroupSet.mergeCharaId);

            // mergeCharaId equals _charaid after the Find above, so this finds the party entry of
            // the character itself.
            int partyId = s_battleParty.partyId;
            int memberId = s_battleParty.memberId;
            // memberId is an int and the right operand a string, so the values are joined as text:
            // member 2 and chara 15 give "215", the same key format BattleCommandSet builds.
            string key = memberId + charaid.ToString();
            if (!CharaStatusManager.Instance.s_memberCharaDic.ContainsKey(key))
            {
                return;
            }

            //現在のキャラのステータスを取得
            BattleSetting.D_NowCharaStatus d_nowCharaStatus = BattleSettingManager.Instance.GetNowCharaStatus(memberId, charaid, (int)BattleCharaType.Player);
            BattleSetting.D_SetCharaStatus d_characollect = BattleSettingManager.Instance.GetSetCharaStatus(memberId, charaid, (int)BattleCharaType.Player);

            textmeshList[(int)TextMeshType.battle_area_partyset1_hpnow].text = d_nowCharaStatus.nowHpValue.ToString();
            textmeshList[(int)TextMeshType.battle_area_partyset1_spnow].text = d_nowCharaStatus.nowSpValue.ToString();
            textmeshList[(int)TextMeshType.battle_area_partyset1_hpmax].text = d_characollect.maxHpValue.ToString();
            textmeshList[(int)TextMeshType.battle_area_partyset1_spmax].text = d_characollect.maxSpValue.ToString();
            textmeshList[(int)TextMeshType.battle_area_partyset1_name].text = CharaStatusManager.Instance.d_hireCharaData[charaid].hireCharaName;

            // Gauges take the value from BattleManager.GagePercent, while the text shows the raw
            // numbers.
            int percentHp = BattleManager.Instance.GagePercent(d_nowCharaStatus.nowHpValue, d_characollect.maxHpValue);
            int percentSp = BattleManager.Instance.GagePercent(d_nowCharaStatus.nowSpValue, d_characollect.maxSpValue);

            sliderList[(int)SliderType.battle_area_hpgage1].SetValue(percentHp);
            sliderList[(int)SliderType.battle_area_spgage1].SetValue(percentSp);

        }

        /// <summary>
        /// Creates an icon under the ailment container with sprite "battle/" plus the name, and
        /// records it in both the shared dictionary and alimentList. A name already registered by
        /// either icon method is ignored.
        /// </summary>
        public void SetAlimentIcon(string iconimage)
        {
            if (!iconStatusFileName.ContainsKey(iconimage))
            {
                ImageController image = UIManager.Create<ImageController>(ailment.gameObject, iconimage, string.Empty, false);
                image.SetupComponent("battle/" + iconimage);
                iconStatusFileName.Add(iconimage, image);
                alimentList.Add(image);
            }
        }

        /// <summary>
        /// Works like SetAlimentIcon but uses the status container and statusiconList, with the
        /// same shared duplicate check.
        /// </summary>
        public void SetStatusIcon(string iconimage)
        {
            if (!iconStatusFileName.ContainsKey(iconimage))
            {
                ImageController image = UIManager.Create<ImageController>(status.gameObject, iconimage, string.Empty, false);
                image.SetupComponent("battle/" + iconimage);
                iconStatusFileName.Add(iconimage, image);
                statusiconList.Add(image);
            }
        }

        public void DeleteAlimentIcon(string iconimage)
        {
            // The object is destroyed only if it is in alimentList, but the dictionary entry is
            // removed either way.
            if (iconStatusFileName.ContainsKey(iconimage))
            {
                ImageController icontestDel = iconStatusFileName[iconimage];
                int icontestId = alimentList.IndexOf(icontestDel);
                if (icontestId != -1)
                {
                    UnityEngine.Object.Destroy(alimentList[icontestId].gameObject);
                }
                iconStatusFileName.Remove(iconimage);
                alimentList.Remove(icontestDel);
            }
        }

        public void DeleteStatusIcon(string iconimage)
        {
            // Works like DeleteAlimentIcon, checking statusiconList instead.
            if (iconStatusFileName.ContainsKey(iconimage))
            {
                ImageController icontestDel = iconStatusFileName[iconimage];
                int icontestId = statusiconList.IndexOf(icontestDel);
                if (icontestId != -1)
                {
                    UnityEngine.Object.Destroy(statusiconList[icontestId].gameObject);
                }
                iconStatusFileName.Remove(iconimage);
                statusiconList.Remove(icontestDel);
            }
        }

        /// <summary>
        /// Reverses DeadPanelColor for the images, text, button and gauges; neither method touches
        /// the icons or the highlight plate.
        /// </summary>
        public void DefaultPanelColor()
        {
            foreach (var controller in uiList)
            {
                controller.ImageComponent.color = new Color(1f, 1f, 1f, 1f);
            }

            foreach (var textplus in textmeshList)
            {
                // Font colour is looked up by the text object's name; if it does not parse, the
                // current RGB is kept.
                G_FontSetting fontSetting = DataBaseHolder_GuildMaster.Instance.GetGFontSetting(textplus.name);
                Color color;
                if (ColorUtility.TryParseHtmlString(fontSetting.fontcolor, out color))
                {
                    textplus.color = color;
                }
                // Forces full opacity whether the parsed colour had its own alpha or parsing
                // failed and a dead-panel alpha remained.
                textplus.color = new Color(textplus.color.r, textplus.color.g, textplus.color.b, 1f);
            }

            foreach (var controller in buttonList)
            {
                controller.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }

            foreach (var slider in sliderList)
            {
                // These paths are relative to SliderComponent, whereas Initialize searched from
                // the controller's own transform through "Slider/".
                slider.SliderComponent.transform.Find("Background").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                slider.SliderComponent.transform.Find("Fill Area").GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

        /// <summary>
        /// Greys each image, text, button and gauge part to 0.4 RGB with the given alpha, so alpha
        /// 0.5 gives half-transparent grey; DefaultPanelColor restores the normal colours.
        /// </summary>
        public void DeadPanelColor(float alpha)
        {
            foreach (var controller in uiList)
            {
                controller.ImageComponent.color = new Color(0.4f, 0.4f, 0.4f, alpha);
            }

            foreach (var textplus in textmeshList)
            {
                textplus.color = new Color(0.4f, 0.4f, 0.4f, alpha);
            }

            foreach (var controller in buttonList)
            {
                controller.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, alpha);
            }

            foreach (var slider in sliderList)
            {
                slider.SliderComponent.transform.Find("Background").GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, alpha);
                slider.SliderComponent.transform.Find("Fill Area").GetComponentInChildren<Image>().color = new Color(0.4f, 0.4f, 0.4f, alpha);
            }
        }

        #endregion
    }
}
