/*
 * Shows a zoomed character portrait that the player can drag within bounds and close with a
 * button. Initialize hides the view and sets up the image and the close button once. CharaChange
 * picks a character by index, loads the portrait and shows the view. Update recomputes the drag
 * bounds every frame from the image size and a 1280x720 screen, and OnDrag moves the image by the
 * pointer delta and clamps it to those bounds. Begin, drag and end events are re-raised through
 * public UnityEvents.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CaltaDex.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GuildMaster
{
    public class ZoomImage : CaltaDex.UIBaseObjectController,IBeginDragHandler,IDragHandler,IEndDragHandler
    {
        private ImageController zoomImage;
        private ButtonController closeButton;
        private ResourceManager mgr;
        /// <summary>
        /// Sprite key of the portrait now shown, in the form "chara/&lt;name&gt;".
        /// </summary>
        private string nowShowImageName = string.Empty;

        /// <summary>
        /// Invoked at the start of each drag handler, before any movement is applied.
        /// </summary>
        public UnityEvent onBeginDrag = new UnityEvent();
        public UnityEvent onDrag = new UnityEvent();
        public UnityEvent onEndDrag = new UnityEvent();

        //画面外に画像を表示させない用
        private float MinWidth;
        /// <summary>
        /// Set in Update to 1280 minus the image width; the other three bounds are also set there,
        /// so they stay current if the image is resized.
        /// </summary>
        private float MaxWidth;
        private float MaxHeight;
        private float MinHeight;

        /// <summary>
        /// The null checks mean later calls only hide the view again and refresh mgr, without
        /// adding duplicate close-button listeners.
        /// </summary>
        public void Initialize()
        {
            mgr = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            SetActive(false);
            //拡大画像取得
            if (zoomImage == null) {
             
                zoomImage = FindChild(this.gameObject, "adv02_area_zoomimage").GetComponent<ImageController>();
                DBUtility_GuildMaster.Instance.UISetupFromDB(zoomImage, "chara/", "adv02_area_zoomimage");
            }

            //戻るボタンをセット
            if (closeButton == null)
            {
                closeButton = FindChild(this.gameObject, "adv02_btn_zoom_close").GetComponent<ButtonController>();
                DBUtility_GuildMaster.Instance.UISetupFromDB(closeButton, "common/", "adv02_btn_zoom_close");

                closeButton.onEnter.AddListener(() =>
                {
                    NormalButtonSelect("adv02_btn_zoom_close");
                });

                // UnityEvent listeners run in the order they were added, so the click sound plays
                // before the view is hidden.
                closeButton.onUp.AddListener(() =>
                {
                    NormalButtonClick("adv02_btn_zoom_close");
                });

                closeButton.onUp.AddListener(() =>
                {
                    //非表示シーンにする
                    SetActive(false);
                });
            }
        }


        //ノーマルボタンに選択カーソル合わさった時
        private void NormalButtonSelect(string buttonUigisStr)
        {
            // Unknown keys play nothing; known ones load the cursor sound into system SE slot 0
            // and play it.
            string str = buttonUigisStr;
            G_Uigis ui = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (ui == null)
            {
                return;
            }
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(ui.snd_cursor, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
        }

        //ノーマルボタンをクリックしたとき
        private void NormalButtonClick(string buttonUigisStr)
        {
            // Same lookup as NormalButtonSelect, but plays the click sound.
            string str = buttonUigisStr;
            G_Uigis ui = DataBaseHolder_GuildMaster.Instance.GetGUigis(str);
            if (ui == null)
            {
                return;
            }
            CaltaDex.UI.AudioManager.Instance.SysSeSetUp_ForGame(ui.snd_click, 0);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE(0);
        }



        /// <summary>
        /// The index points into the battle party list when LoadSceneParam.isPartyCharaDetail is
        /// set, and into the member dictionary's entries otherwise. Both lists are copied fresh on
        /// each call, and an index outside the chosen list throws.
        /// </summary>
        public void CharaChange(int index) {
            SetActive(true);

            int memberId = 0;
            int charaId = 0;

            

            List<PartySetting.S_BattleParty> partyList = PartySettingManager.Instance.s_battleParty.ToList();
            List<KeyValuePair<string, CharaStatus.S_MemberChara>> memberList = CharaStatusManager.Instance.s_memberCharaDic.ToList();

            if (LoadSceneParam.Instance.isPartyCharaDetail)
            {
                memberId = partyList[index].memberId;
                charaId = partyList[index].partyCharaId;
            }
            else {
                memberId = memberList[index].Value.memberId;
                charaId = memberList[index].Value.memberCharaId;
            }

            string key = memberId.ToString() + charaId.ToString();
            

            string chara_img = DataBaseHolder_GuildMaster.Instance.GetCharactorImageDataRelation(charaId).image_chara_zoom;
            // The portrait comes from the gameui.bin sprite pack when CheckGameUigisSpriteBinFile
            // returns true, matched by its full path, and from the PNG under StreamingAssets
            // otherwise.
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string file = "/gameui/chara/" + chara_img + ".png";
                mgr.SetupSpriteData("gameui.bin", "/gameui/chara/", file);
                //gameui.binからロードする(バイナリから取得する)
                List<SpriteData> spriteData_list = mgr.spriteDataDic["/gameui/chara/"].ToList();
                SpriteData s = spriteData_list.Find((SpriteData x) =>
                {
                    return x.fileName == file;
                });

                mgr.LoadBinSprite(s.fileName, s.fileData, -10);
            } else { 
            mgr.Load(Application.streamingAssetsPath + "/gameui/chara/" + chara_img + ".png", -10);
            }

            // The sprite is loaded before ChangeSprite is called with the same "chara/<name>" key.
            nowShowImageName = "chara/" + chara_img;
            zoomImage.ChangeSprite("chara/" + chara_img);
        }

        // Update is called once per frame
        void Update()
        {
            //左端
            MinWidth = 0.00f;
            //右端
            MaxWidth = 1280f - zoomImage.GetComponent<RectTransform>().sizeDelta.x;
            //上側
            MinHeight = 0.00f;
            //下側
            MaxHeight = zoomImage.GetComponent<RectTransform>().sizeDelta.y - 720f;
        }

        // ドラッグ開始
        public void OnBeginDrag(PointerEventData eventData)
        {
            onBeginDrag.Invoke();
        }
        // ドラッグしている間
        public void OnDrag(PointerEventData eventData)
        {
            onDrag.Invoke();

            // The image moves by the frame's pointer delta. Each axis is then clamped, checking
            // the upper bound first: for a 1000-pixel-tall image, MaxHeight is 280, so y stays
            // within 0 to 280.
            zoomImage.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(eventData.delta.x, eventData.delta.y, 0);

            if (zoomImage.GetComponent<RectTransform>().anchoredPosition3D.x > MaxWidth)
            {
                //右端からはみ出しそうならストッパー
                zoomImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(MaxWidth, zoomImage.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
            }
            else if (zoomImage.GetComponent<RectTransform>().anchoredPosition3D.x < MinWidth)
            {
                //左端からはみ出しそうならストッパー
                zoomImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(MinWidth, zoomImage.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
            }
            // The vertical check is separate from the horizontal one, so both axes can be clamped
            // in the same drag event.
            if (zoomImage.GetComponent<RectTransform>().anchoredPosition3D.y > MaxHeight)
            {
                //上端からはみ出しそうならストッパー
                zoomImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(zoomImage.GetComponent<RectTransform>().anchoredPosition3D.x, MaxHeight, 0);
            }
            else if (zoomImage.GetComponent<RectTransform>().anchoredPosition3D.y< MinHeight)
            {
                //下端からはみ出しそうならストッパー
                zoomImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(zoomImage.GetComponent<RectTransform>().anchoredPosition3D.x, MinHeight, 0);
            }
        }
        // ドラッグが終わったとき
        public void OnEndDrag(PointerEventData eventData)
        {
            onEndDrag.Invoke();
        }
    }
}
