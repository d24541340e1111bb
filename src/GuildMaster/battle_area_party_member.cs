/*
 * Drives one party member's panel on the battle screen, like the enemy panel but without a name,
 * HP gauge or icons. Initialize binds child images and texts by enum name, configures them from
 * the UI database and hides the damage readout, and it must run before the other members. Each
 * frame, Update rewrites the action-order number and hides the panel once isDead is set. Outside
 * code toggles the target marker, builds a transparent clickable area with cursor and click
 * sounds, and starts fade-in/fade-out damage or heal readouts.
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
    /// パーティメンバーの表示エリア
    /// </summary>
    public class battle_area_party_member : UIBaseObjectController
    {

        // 当たり判定エリア
        private ButtonController               collide_area;
        private  readonly   string              directory = "battle/";

        // UI一覧
        private List<ImageController>         uiList          = new List<ImageController>();
        private List<TextMeshProUGUI>         textmeshList    = new List<TextMeshProUGUI>();

        // UI画像
        private enum UIImageType
        {
            battle_icon_party1_number = 0,          // パーティのアイコン
            battle_area_party1_target,              // パーティのターゲット
            battle_bg_memberdamage1,                // メンバーが受けたダメージの背景 
        }

        // テキスト
        private enum TextMeshType
        {
            battle_area_party1_number = 0,              // パーティの番号
            battle_area_memberdamage1,                  // メンバーが受けたダメージ
        };


        // セットID
        public int  setid { get; private set; }
        // CharaID
        public int  charaid { get; private set; }
        // 死亡しているかどうか
        public bool isDead { get; set; }

        /// <summary>
        /// パーティメンバーのUIを初期化する
        /// </summary>
        /// <param name="_charaid">キャラクターのID</param>
        /// <param name="_setid">セットID</param>
        public void Initialize(int _charaid,int _setid)
        {
            // setid and charaid can only be set here; SetParam filters actions by charaid alone,
            // not by setid.
            setid = _setid;
            charaid = _charaid;
            isDead = false;

            //------------------------------------------------------------
            // コントローラーの初期化
            //------------------------------------------------------------

            // 画像
            var image = FindChild(gameObject, "Image");
            // Child i of Image is fetched by the name of UIImageType value i, so uiList indexes
            // match the enum; Image should hold exactly its three named children, since an index
            // with no member gives a null name.
            for (int i = 0; i < image.childCount; i++)
            {             
                this.uiList.Add(FindChild(image.gameObject, System.Enum.GetName(typeof(UIImageType), i)).GetComponent<ImageController>() );
                DBUtility_GuildMaster.Instance.UISetupFromDB(uiList[i], directory, System.Enum.GetName(typeof(UIImageType), i));
            }

            // 先頭アイコンの初期化
            this.uiList[(int)UIImageType.battle_area_party1_target].SetActive(false);

            // テキスト
            var text = FindChild( gameObject, "Text" );
            // Text children follow the same rule: exactly two, named after TextMeshType values 0
            // and 1.
            for ( int i = 0; i < text.childCount; i++ )
            {               
                this.textmeshList.Add( FindChild( text.gameObject, System.Enum.GetName( typeof( TextMeshType ), i ) ).GetComponent<TextMeshProUGUI>());
                DBUtility_GuildMaster.Instance.UISetupFromDB(textmeshList[i], System.Enum.GetName(typeof(TextMeshType), i));
            }


            //------------------------
            // 画像を透明にする
            //------------------------
            var alpha       = uiList[(int)UIImageType.battle_bg_memberdamage1].GetComponent<ImageController>().ImageComponent;
            var textcolor   = textmeshList[(int)TextMeshType.battle_area_memberdamage1].color;

            // The damage background and damage text start fully transparent so the readout stays
            // hidden until a damage or heal call fades it in.
            alpha.color = new Color(alpha.color.r, alpha.color.g, alpha.color.b, 0);
            textcolor = new Color(textcolor.r, textcolor.g, textcolor.b, 0);
            // Color is a struct, so the transparent copy must be assigned back for the text to
            // disappear.
            textmeshList[(int)TextMeshType.battle_area_memberdamage1].color = textcolor;

            // キャラクターIDからパラメータをセットする
            SetParam(_charaid);
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        void Update()
        {         
            // パラメータをセットする
            SetParam(charaid);

            // 死んでいる場合は、非アクティブにする
            if (isDead)
            {
                // Unity no longer calls Update on the inactive object, so the panel stays hidden
                // until reactivated.
                this.SetActive(false);
            }
        }

        // 当たり判定エリアを作成する
        public void CreateCollideArea()
        {

            // 削除する
            if ( collide_area != null)
            {
                // Clearing the field right away means repeated calls leave exactly one referenced
                // area, even though Destroy takes effect at frame end.
                GameObject.Destroy(collide_area.gameObject);
                collide_area = null;
            }

            this.collide_area   = UIManager.Create<ButtonController>(this.gameObject, "collide_area", string.Empty,false);
            var gUigis          =   DataBaseHolder_GuildMaster.Instance.GetGUigis("battle_area_party1_target");
            var x               =   gUigis.disp_x;
            var y               =   gUigis.disp_y;
            this.collide_area.SetPosition( x, y );
            this.collide_area.SetSize(new Vector2(gUigis.areawidth, gUigis.areaheight));
            // Zero alpha keeps the hit box invisible while its image still takes pointer events.
            this.collide_area.GetComponent<Image>().color = new Color(0, 0, 0, 0);

            this.collide_area.onUp.AddListener(this.onUpSe_Play);
            this.collide_area.onEnter.AddListener(this.onEnterSe_Play);
        }


        // 当たり判定エリアを取得する
        public ButtonController GetCollideArea()
        {
            return this.collide_area;
        }

        /// <summary>
        /// Up時の決定音
        /// </summary>
        private void onUpSe_Play()
        {
            var uigism  = DataBaseHolder_GuildMaster.Instance;      //  UIデータ管理クラス
            // Sounds come from the battle_area_party1_member entry, while layout comes from the
            // target entry; a missing entry plays nothing.
            var gUigis  = uigism.GetGUigis("battle_area_party1_member");
            if (gUigis == null) return;

            var seKey = gUigis.snd_click;
            var manager = AudioManager.Instance;
            // Slot 0 is loaded and then played, replacing whatever it held.
            manager.SysSeSetUp_ForGame(seKey, 0);
            manager.PlaySysSE(0);
        }

        /// <summary>
        /// Enter時の移動音
        /// </summary>
        private void onEnterSe_Play()
        {
            var uigism  = DataBaseHolder_GuildMaster.Instance;      //  UIデータ管理クラス
            var gUigis  = uigism.GetGUigis("battle_area_party1_member");
            if (gUigis == null) return;

            var seKey = gUigis.snd_cursor;
            var manager = AudioManager.Instance;
            manager.SysSeSetUp_ForGame(seKey, 0);
            manager.PlaySysSE(0);
        }

        /// <summary>
        /// ターゲットアイコンの表示制御
        /// </summary>
        /// <param name="flag">true 表示 false 非表示</param>
        public void SetActive_TargetIcon( bool flag ) 
        {
            this.uiList[(int)UIImageType.battle_area_party1_target].SetActive(flag);
        }

        /// <summary>
        /// ダメージ量の表示
        /// </summary>
        /// <param name="damage">ダメージ量</param>
        /// <param name="fadeTime">フェード時間</param>
        /// <param name="showTime">表示時間</param>
        public void ShowDamageLog( int damage,float fadeTime, float showTime )
        {
            // Every call starts a separate coroutine; overlapping ones animate the same image and
            // text together.
            StartCoroutine(ShowDamageLog_Coroutine( damage,fadeTime,showTime ) );
        }

        /// <summary>
        /// 回復量の表示
        /// </summary>
        /// <param name="damage">回復量</param>
        /// <param name="fadeTime">フェード時間</param>
        /// <param name="showTime">表示時間</param>
        public void ShowHealLog(int damage, float fadeTime, float showTime)
        {
            StartCoroutine(ShowHealLog_Coroutine(damage,fadeTime,showTime));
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

            textmeshList[(int)TextMeshType.battle_area_memberdamage1].text = damage.ToString();


            // フォントの色を変更
            var fontdata = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("battle_area_memberdamage1");
            Color normalColor;
            // If the font color fails to parse, the text keeps its current color.
            if (ColorUtility.TryParseHtmlString(fontdata.fontcolor, out normalColor))
            {
                this.textmeshList[(int)TextMeshType.battle_area_memberdamage1].color = normalColor;
            }

            var alpha = uiList[(int)UIImageType.battle_bg_memberdamage1].GetComponent<ImageController>().ImageComponent;

            uiList[(int)UIImageType.battle_bg_memberdamage1].SetActive(true);
            alpha.DOFade(1, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_memberdamage1].DOFade(1, fadeTime);
            // The wait runs alongside the fade-in, so with fadeTime 0.5 and showTime 0.3 the
            // fade-out starts at 0.3 s, before the fade-in has finished.
            yield return new WaitForSeconds(showTime);
            alpha.DOFade(0, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_memberdamage1].DOFade(0, fadeTime);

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

            textmeshList[(int)TextMeshType.battle_area_memberdamage1].text = damage.ToString();


            // フォントの色を変更
            var fontdata = DataBaseHolder_GuildMaster.Instance.GetGFontSetting("battle_area_memberheel1");
            Color normalColor;
            if (ColorUtility.TryParseHtmlString(fontdata.fontcolor, out normalColor))
            {
                this.textmeshList[(int)TextMeshType.battle_area_memberdamage1].color = normalColor;
            }

            // Heal readouts switch the background off, so only the number is shown.
            uiList[(int)UIImageType.battle_bg_memberdamage1].SetActive(false);
            var alpha = uiList[(int)UIImageType.battle_bg_memberdamage1].GetComponent<ImageController>().ImageComponent;
            alpha.DOFade(1, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_memberdamage1].DOFade(1, fadeTime);
            yield return new WaitForSeconds(showTime);
            alpha.DOFade(0, fadeTime);
            textmeshList[(int)TextMeshType.battle_area_memberdamage1].DOFade(0, fadeTime);

            yield return null;
        }

        /// <summary>
        /// パーティメンバーIDからパラメータをセットする
        /// </summary>
        /// <param name="_charaid">パーティメンバーのID</param>
        private void SetParam( int _charaid )
        {

            // The first action matching charaid and player type wins; with no match, the number
            // text is left unchanged.
            foreach (var battleAction in BattleSettingManager.Instance.d_battleAction)
            {
                // 行動の待機中にセットする
                if ( ( battleAction.actCharaId == _charaid) && (battleAction.actCharaType == (int)BattleCharaType.Player))
                {
                    this.textmeshList[(int)TextMeshType.battle_area_party1_number].text = battleAction.actNumber.ToString();
                    break;
                }

            }
        }
    }
}
