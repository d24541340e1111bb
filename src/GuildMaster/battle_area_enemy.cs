/*
 * Drives one enemy's panel on the battle screen. Initialize binds the child images, texts and HP
 * slider by enum name, lays them out from the UI database and hides the damage readout, and it
 * must run before anything else. Every frame, Update pulls the enemy's current status to refresh
 * the HP gauge, rewrites the name and action number, and hides the panel once isDead is set.
 * Outside code toggles the target marker and builds a transparent clickable area that plays cursor
 * and click sounds. It also starts fade-in/fade-out damage or heal readouts and adds or removes
 * ailment and status icons, which share one name dictionary.
 */
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace GuildMaster
{
    /// <summary>
    /// 敵エリアUI
    /// </summary>
    public class battle_area_enemy : UIBaseObjectController
    {
        // 状態異常アイコンの親
        public Transform ailment;
        // ステータスアイコンの親
        public Transform status;

        // 当たり判定エリア
        private ButtonController collide_area;
        /// <summary>
        /// Sprite folder prefix passed to UISetupFromDB and prepended to the HP gauge sprite names
        /// in Initialize.
        /// </summary>
        private readonly string directory = "battle/";

        // UI一覧
        private List<ImageController>   uiList          = new List<ImageController>();       
        /// <summary>
        /// Like uiList, these lists are filled in enum order by Initialize, so an enum value cast
        /// to int is the index of its control.
        /// </summary>
        private List<TextMeshProUGUI>   textmeshList    = new List<TextMeshProUGUI>();
        private List<SliderController>  sliderList      = new List<SliderController>();

        // 状態異常アイコン
        private List<ImageController>                   statusiconList   = new List<ImageController>();
        private List<ImageController>                   alimentList      = new List<ImageController>();
        /// <summary>
        /// Maps an icon name to its created icon for both ailment and status icons. Because the key
        /// space is shared, a name already added as one kind is skipped if later requested as the
        /// other, and both Delete methods find the controller here before destroying it.
        /// </summary>
        private Dictionary<string, ImageController>     iconStatusFileName = new Dictionary<string, ImageController>();
        // キャラクターID
        public int charaid { get; set; }
        // セットID
        public int setid { get; set; }
        // 死亡しているかどうか
        public bool isDead { get; set; }

        // UI画像
        private enum UIImageType
        {
            battle_bg_enemy1_name = 0,          // 敵の背景
            battle_icon_enemy1_number,          // 敵の番号アイコン
            battle_area_enemy1_target,          // 敵のターゲット
            battle_bg_enemydamage1,             // 敵が受けたダメージの背景 
        }

        // テキスト
        private enum TextMeshType
        {
            battle_area_enemy1_name = 0,        // 敵の名前
            battle_area_enemy1_number,          // 敵の番号
            battle_area_enemydamage1,           // 敵が受けたダメージ
        };

        // スライダー
        private enum SliderType
        {
            battle_area_enemy1_hpgage = 0,      // 敵のHPゲージ
        };

        /// <summary>
        /// 敵のUIを初期化する
        /// </summary>
        /// <param name="_charaid">キャラクターのID</param>
        /// <param name="_setid">セットID</param>
        public void Initialize(int _charaid,int _setid)
        {
            setid = _setid;
            charaid = _charaid;
            isDead = false;

            var     uigism  = DataBaseHolder_GuildMaster.Instance;      //  UIデータ管理クラス

            //------------------------------------------------------------
            // コントローラーの初期化
            //------------------------------------------------------------

            // 画像
            var image = FindChild(gameObject, "Image");
            // Child i is found by the name of UIImageType value i, so uiList[i] lines up with the
            // enum. This relies on Image having exactly as many children as the enum has members
            // (four), since an index with no member gives a null name.
            for (int i = 0; i < image.childCount; i++)
            {
                this.uiList.Add(FindChild(image.gameObject, System.Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>());

                // Each image is configured from the UI database entry of the same name, using
                // directory as its sprite folder.
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
            }

            // 先頭アイコンの初期化
            this.uiList[(int)UIImageType.battle_area_enemy1_target].SetActive(false);

            // ステータスアイコン
            this.status = FindChild(gameObject, "battle_area_enemy1_status");
            // The status icon container is placed at the coordinates of its own database entry.
            this.status.GetComponent<UIBaseObjectController>().SetPosition(uigism.GetGUigis("battle_area_enemy1_status").disp_x, uigism.GetGUigis("battle_area_enemy1_status").disp_y);
            // Collects the ImageControllers already under the container; the loop below indexes
            // this list by child count, so each child is expected to carry one.
            this.status.GetComponentsInChildren<ImageController>(this.statusiconList);
            for (int i = 0; i < this.status.childCount; i++)
            {
                string directory = "battle/";
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.statusiconList[i], directory, "battle_area_enemy1_statusicon");
                this.statusiconList[i].SetPosition(0, 0);
            }

            // 状態異常アイコン
            this.ailment = FindChild(gameObject, "battle_area_enemy1_ailment");
            this.ailment.GetComponent<UIBaseObjectController>().SetPosition(uigism.GetGUigis("battle_area_enemy1_ailment").disp_x, uigism.GetGUigis("battle_area_enemy1_ailment").disp_y);
            // Same setup as the status row, but for the ailment container and its ailmenticon
            // database entry.
            this.ailment.GetComponentsInChildren<ImageController>(this.alimentList);
            for (int i = 0; i < this.ailment.childCount; i++)
            {
                string directory = "battle/";
                DBUtility_GuildMaster.Instance.UISetupFromDB(this.alimentList[i], directory, "battle_area_enemy1_ailmenticon");
                this.alimentList[i].SetPosition(0, 0);
            }

            // テキスト
            var text = FindChild(gameObject, "Text");
            for (int i = 0; i < text.childCount; i++)
            {
                // Text children follow the same rule as images: child i must be named after
                // TextMeshType value i.
                this.textmeshList.Add(FindChild(text.gameObject, System.Enum.GetName(typeof(TextMeshType), i)).GetComponent<TextMeshProUGUI>()); 
                
                // Texts use the overload without a sprite folder.
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), i));
            }

            // スライダー
            var slider = FindChild(gameObject, "Slider");
            // SliderType has one member, so sliderList holds exactly one slider, at index 0.
            var sliderType = System.Enum.GetName(typeof(SliderType), (int)SliderType.battle_area_enemy1_hpgage);

            this.sliderList.Add(FindChild(slider.gameObject, sliderType).GetComponent<SliderController>());
            this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].SetupComponent(string.Empty);
            var guigis      = DataBaseHolder_GuildMaster.Instance.GetGUigis(sliderType);
            var x = guigis.disp_x;
            var y = guigis.disp_y;
            this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].SetPosition(x, y);
            // Hiding the handle area leaves only the background and fill visible on the gauge.
            FindChild(this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].gameObject, "Slider/Handle Slide Area").gameObject.SetActive(false);

            // 画像をセットアップ
            var bgName  = System.Enum.GetName(typeof(SliderType), (int)SliderType.battle_area_enemy1_hpgage);
            var damageDirecyory = "battle_bg_enemydamage1";
            // The gauge background reuses the sprite named by the damage-background entry, while
            // the fill uses the HP gauge entry's sprite; both are loaded as directory plus
            // modulename.
            var backgroundName = DataBaseHolder_GuildMaster.Instance.GetGUigis(damageDirecyory).modulename;
            var fillName = DataBaseHolder_GuildMaster.Instance.GetGUigis(bgName).modulename;

            // スプライトをセット
            var spriteManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].transform.Find("Slider/Background").GetComponent<Image>().sprite = spriteManager.GetSprite(directory + backgroundName);
            this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].transform.Find("Slider/Fill Area/Fill").GetComponent<Image>().sprite = spriteManager.GetSprite(directory + fillName);

            // The gauge starts empty and is filled from live HP on the first Update.
            this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].SetValue(0);
            // The slider is sized to the HP gauge entry's area width and height.
            this.sliderList[(int)SliderType.battle_area_enemy1_hpgage].SliderComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(DataBaseHolder_GuildMaster.Instance.GetGUigis(bgName).areawidth
                                                                                                             , DataBaseHolder_GuildMaster.Instance.GetGUigis(bgName).areaheight);

            //------------------------
            // 透明にする
            //------------------------
            var alpha       = uiList[(int)UIImageType.battle_bg_enemydamage1].GetComponent<ImageController>().ImageComponent;
            var textcolor   = textmeshList[(int)TextMeshType.battle_area_enemydamage1].color;

            // The damage background and damage text start fully transparent with their colors
            // kept, so the readout stays hidden until ShowDamageLog fades alpha up to 1.
            alpha.color = new Color(alpha.color.r, alpha.color.g, alpha.color.b, 0);
            textcolor   = new Color(textcolor.r, textcolor.g, textcolor.b, 0);
            // Color is a struct, so textcolor is a copy; the transparent copy must be written back
            // or the text would stay visible.
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].color = textcolor;
            // キャラクターIDからパラメータをセットする
            SetParam(charaid);
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        void Update()
        {
            // 割合をセットする
            for (int i = 0; i < this.sliderList.Count; i++)
            {
                // Polled every frame. A null status, meaning no entry for this setid, charaid and
                // enemy type, leaves the gauge at its last value.
                var                     charaStatus      = BattleSettingManager.Instance.GetNowCharaStatus(setid, charaid, (int)BattleCharaType.Enemy);      // 現在のステータス
                if(charaStatus != null)
                {
                    var     monsterData = DataBaseHolder_GuildMaster.Instance.GetMonster().Find(p => p.id == this.charaid);
                    // GagePercent turns current HP against hp_max from the monster table into the
                    // slider value; the monster is found by the same charaid used for the status
                    // lookup.
                    var last = BattleManager.Instance.GagePercent(charaStatus.nowHpValue, monsterData.hp_max);
                    this.sliderList[i].SetValue(last);
                }
            }

            // パラメータをセットする
            SetParam(charaid);

            // 死んでいる場合は、非アクティブにする
            if (isDead)
            {
                // Unity stops calling Update on an inactive object, so once hidden the panel stays
                // hidden until something reactivates it.
                this.SetActive(false);
            }
 
        }

        // 当たり判定エリアを作成する
        public void CreateCollideArea()
        {

            // 削除する
            if (collide_area != null)
            {
                // Destroy only takes effect at the end of the frame, but clearing the field at
                // once means repeated calls leave exactly one referenced area.
                GameObject.Destroy(collide_area.gameObject);
                collide_area = null;
            }

            this.collide_area = UIManager.Create<ButtonController>(this.gameObject, "collide_area", string.Empty, false);

            var gUigis  = DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_area_enemy1_target");
            var x       = gUigis.disp_x;
            var y       = gUigis.disp_y;
            this.collide_area.SetPosition(x, y);
            this.collide_area.SetSize(new Vector2(gUigis.areawidth, gUigis.areaheight));
            // Zero alpha makes the area invisible while its image still takes pointer events, so
            // it works as a hit box over the enemy.
            this.collide_area.GetComponent<Image>().color = new Color(0, 0, 0, 0);

            // Listeners go on the new area only; the old area and its listeners were destroyed
            // above.
            this.collide_area.onUp.AddListener(this.onUpSe_Play);
            this.collide_area.onEnter.AddListener(this.onEnterSe_Play);
        }

        /// <summary>
        /// Up時の決定音
        /// </summary>
        private void onUpSe_Play()
        {
            var uigism  = DataBaseHolder_GuildMaster.Instance;      //  UIデータ管理クラス
            // Sound keys come from the battle_area_enemy1 entry, not from the target entry used
            // for layout; a missing entry plays nothing.
            var gUigis  = uigism.GetGUigis("battle_area_enemy1");
            if (gUigis == null) return;

            var seKey = gUigis.snd_click;
            var manager = AudioManager.Instance;
            // Slot 0 is loaded with the key and then played, so this sound replaces whatever slot
            // 0 held.
            manager.SysSeSetUp_ForGame(seKey, 0);
            manager.PlaySysSE(0);
        }

        /// <summary>
        /// Enter時の移動音
        /// </summary>
        private void onEnterSe_Play()
        {
            var uigism  = DataBaseHolder_GuildMaster.Instance;      //  UIデータ管理クラス
            var gUigis  = uigism.GetGUigis("battle_area_enemy1");
            if (gUigis == null) return;

            var seKey = gUigis.snd_cursor;
            var manager = AudioManager.Instance;
            manager.SysSeSetUp_ForGame(seKey, 0);
            manager.PlaySysSE(0);
        }


        // 当たり判定エリアを取得する
        public ButtonController GetCollideArea()
        {
            return this.collide_area;
        }

        // ターゲットアイコンの表示制御
        public void SetActive_TargetIcon( bool flag ) 
        {
            // The marker is hidden by Initialize and shown only through this call.
            this.uiList[(int)UIImageType.battle_area_enemy1_target].SetActive(flag);
        }
        // パラメータをセットする
        private void SetParam( int _charaid )
        {

            var     monster     = DataBaseHolder_GuildMaster.Instance.GetMonster();
            // Called from Initialize and every Update; an unknown id returns before either text is
            // touched.
            var     monsterData = monster.Find(p => p.id == _charaid);
            if (monsterData == null)
            {
                return;
            }
            this.textmeshList[(int)TextMeshType.battle_area_enemy1_name].text = monsterData.name;

            // Takes the first action that matches charaid, enemy type and setid, so two enemies
            // sharing a charaid keep separate numbers. With no match, the number text keeps its
            // previous value.
            foreach (var battleAction in BattleSettingManager.Instance.d_battleAction)
            {
                // 行動の待機中にセットする
                if ((battleAction.actCharaId == _charaid) && (battleAction.actCharaType == (int)BattleCharaType.Enemy) && (battleAction.actSetId == this.setid))
                {
                    this.textmeshList[(int)TextMeshType.battle_area_enemy1_number].text = battleAction.actNumber.ToString();
                    break;
                }

            }
        }

        /// <summary>
        /// ダメージ量の表示
        /// </summary>
        /// <param name="damage">ダメージ量</param>
        /// <param name="fadeTime">フェード時間</param>
        /// <param name="showTime">表示時間</param>
        public void ShowDamageLog(int damage, float fadeTime, float showTime)
        {
            // Each call starts its own coroutine, so overlapping calls animate the same image and
            // text at once.
            StartCoroutine(ShowDamageLog_Coroutine(damage, fadeTime, showTime));
        }

        /// <summary>
        /// 回復量の表示
        /// </summary>
        /// <param name="damage">回復量</param>
        /// <param name="fadeTime">フェード時間</param>
        /// <param name="showTime">表示時間</param>
        public void ShowHealLog(int damage, float fadeTime, float showTime)
        {
            StartCoroutine(ShowHealLog_Coroutine(damage, fadeTime, showTime));
        }

        /// <summary>
        /// ダメージ量の表示
        /// </summary>
        /// <param name="damage">ダメージ量</param>
        /// <param name="fadeTime">フェード時間</param>
        /// <param name="showTime">表示時間</param>
        /// <returns></returns>
        IEnumerator ShowDamageLog_Coroutine(int damage, float fadeTime, float showTime)
        {
            // The number is written first; if the font color string fails to parse, the text keeps
            // its current color.
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].text = damage.ToString();

            // フォントの色を変更
            var fontdata = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("battle_area_enemydamage1");
            Color normalColor;
            if (ColorUtility.TryParseHtmlString(fontdata.fontcolor, out normalColor))
            {
                this.textmeshList[(int)TextMeshType.battle_area_enemydamage1].color = normalColor;
            }

            uiList[(int)UIImageType.battle_bg_enemydamage1].SetActive(true);
            var alpha = uiList[(int)UIImageType.battle_bg_enemydamage1].GetComponent<ImageController>().ImageComponent;

            alpha.DOFade(1, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].DOFade(1, fadeTime);
            // The wait starts as the fade-in starts. With fadeTime 0.2 and showTime 1.0, the
            // readout fades in over 0–0.2 s, holds until 1.0 s and fades out over 1.0–1.2 s; the
            // coroutine ends without waiting for the fade-out.
            yield return new WaitForSeconds(showTime);
            alpha.DOFade(0, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].DOFade(0, fadeTime);

            yield return null;
        }

        /// <summary>
        /// 回復量の表示
        /// </summary>
        /// <param name="damage">回復量</param>
        /// <param name="fadeTime">フェード時間</param>
        /// <param name="showTime">表示時間</param>
        /// <returns></returns>
        IEnumerator ShowHealLog_Coroutine(int damage, float fadeTime, float showTime)
        {

            // The heal readout reuses the damage text but takes the heel font entry's color.
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].text = damage.ToString();


            // フォントの色を変更
            var fontdata = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("battle_area_enemyheel1");
            Color normalColor;
            if (ColorUtility.TryParseHtmlString(fontdata.fontcolor, out normalColor))
            {
                this.textmeshList[(int)TextMeshType.battle_area_enemydamage1].color = normalColor;
            }

            // Unlike the damage readout, the background is switched off here, so only the number
            // appears while both fades run.
            uiList[(int)UIImageType.battle_bg_enemydamage1].SetActive(false);
            var alpha = uiList[(int)UIImageType.battle_bg_enemydamage1].GetComponent<ImageController>().ImageComponent;
            alpha.DOFade(1, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].DOFade(1, fadeTime);
            yield return new WaitForSeconds(showTime);
            alpha.DOFade(0, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_enemydamage1].DOFade(0, fadeTime);

            yield return null;
        }

        /// <summary>
        /// 状態異常アイコンをセットする
        /// </summary>
        /// <param name="iconimage">アイコン</param>
        public void SetAlimentIcon( string iconimage) 
        {
            // A name already registered, as either an ailment or a status icon, is ignored, so
            // repeated calls create only one icon.
            if ( iconStatusFileName.ContainsKey(iconimage) == false)
            {
                var imageController = UIManager.Create<ImageController>(this.ailment.gameObject, iconimage, string.Empty, false);
                // The sprite path is the battle folder plus the given name.
                imageController.SetupComponent("battle/" + iconimage);
                // ディクショナリに追加
                this.iconStatusFileName.Add(iconimage, imageController);
                // 状態異常アイコンリストに追加
                this.alimentList.Add(imageController);

            }
        }

        /// <summary>
        /// ステータスアイコンを設定する
        /// </summary>
        /// <param name="iconimage">アイコン名</param>
        public void SetStatusIcon(string iconimage)
        {
            if (iconStatusFileName.ContainsKey(iconimage) == false)
            {
                var imageController = UIManager.Create<ImageController>(this.status.gameObject, iconimage, string.Empty, false);

                imageController.SetupComponent("battle/" + iconimage);
                // ディクショナリに追加
                this.iconStatusFileName.Add(iconimage, imageController);

                // ステータスアイコンリストに追加
                this.statusiconList.Add(imageController);
            }
        }

        /// <summary>
        /// 状態異常アイコンを削除する
        /// </summary>
        /// <param name="iconimage">アイコン</param>
        public void DeleteAlimentIcon(string iconimage)
        {
            if (this.iconStatusFileName.ContainsKey(iconimage))
            {
                var imageController = this.iconStatusFileName[iconimage];

                // The object is destroyed only if the controller is in the ailment list; the
                // dictionary entry is removed either way.
                var index = alimentList.IndexOf(imageController);
                if (index != -1)
                {
                    var gameObject = this.alimentList[index].gameObject;
                    GameObject.Destroy(gameObject);
                }
                this.iconStatusFileName.Remove(iconimage);
                this.alimentList.Remove(imageController);
            }
        }

        /// <summary>
        /// ステータスアイコンを削除する
        /// </summary>
        /// <param name="iconimage">アイコン名</param>
        public void DeleteStatusIcon(string iconimage)
        {
            if ( this.iconStatusFileName.ContainsKey(iconimage))
            {
                var imageController = this.iconStatusFileName[iconimage];

                // The object is destroyed only if the controller is in the status list; the
                // dictionary entry is removed either way.
                var index = statusiconList.IndexOf(imageController);
                if (index != -1)
                {
                    var gameObject = this.statusiconList[index].gameObject;
                    GameObject.Destroy(gameObject);
                }
                this.iconStatusFileName.Remove(iconimage);
                this.statusiconList.Remove(imageController);
            }
        }
    }
}
