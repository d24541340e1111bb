/*
 * Plays a character cut-in. Initialize binds the ImageController on this object and makes it
 * transparent, and Show loads the named character sprite, optionally plays a sound, places the
 * object at x 1280 and starts the Cutin coroutine. Cutin slides the image in while fading it to
 * opaque, holds it, fades it out and then clears isShow, which stays true for about 1.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using DG.Tweening;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace GuildMaster
{
    public class battle_cutin : UIBaseObjectController
    {
        // カットインのびよイメージコンポーネント
        private ImageController cutinImage;
        // カットインを表示しているかどうか
        public bool isShow { get; private set; }
        // 初期化
        public void Initialize()
        {
            this.cutinImage = this.GetComponent<ImageController>();

            var     directory   = "battle/";
            DBUtility_GuildMaster.Instance.UISetupFromDB(this.cutinImage, directory, "battle_area_cutin_b");
            this.SetActive(true);

            // 透明にする
            var alpha = cutinImage.ImageComponent;

            alpha.color = new Color(1, 1, 1, 0);
        }

        /// <summary>
        /// カットイン
        /// </summary>
        /// <returns></returns>
        IEnumerator Cutin()
        {
            float time = 0.4f;
            // The target x depends on the object's width: for width 400 it is 1280 − 400 − 640 =
            // 240, reached in 0.4 s as the image fades in.
            int x = 1280 - (int)(this.GetSize().x) - 640;
            this.cutinImage.ImageComponent.GetComponent<RectTransform>().DOLocalMoveX(x, time);

            // 透明から出現
            var alhpa = cutinImage.ImageComponent;
            alhpa.DOFade(1, time);

            yield return new WaitForSeconds(time);

            // The second 0.4 s wait is the hold at full opacity before the fade-out.
            yield return new WaitForSeconds(time);

            // 透明に消える
            alhpa.DOFade(0, time);

            yield return new WaitForSeconds(time);

            this.isShow = false;
            alhpa.color = new Color(1, 1, 1, 0);

            yield return null;
        }

        /// <summary>
        /// カットインを表示する
        /// </summary>
        /// <param name="cutinimage">びよのチャレンジ画像</param>
        /// <param name="sename">SE名</param>
        public void Show( string cutinimage, string sename )
        {
            // 透明にする
            var alhpa = cutinImage.ImageComponent;

            alhpa.color = new Color(1, 1, 1, 0);

            var resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();

            // パックしたスプライトデータを使用する場合
            if (resourceManager.CheckGameUigisSpriteBinFile())
            {
                var fileName = "/gameui/chara/" + cutinimage + ".png";

                resourceManager.SetupSpriteData("gameui.bin", "/gameui/chara/", fileName);
                var spriteData = resourceManager.spriteDataDic["/gameui/chara/"];

                // 指定したスプライトデータを見つける
                var data = spriteData.ToList().Find(p => p.fileName == fileName);
                // 指定のスプライトデータを読み込む
                resourceManager.LoadBinSprite(data.fileName,  data.fileData, -10);
            }
            // 通常の場合
            else
            {
                // スプライトのファイル名
                var spirteFIlePath = "/gameui/chara/" + cutinimage + ".png";

                spirteFIlePath = Application.streamingAssetsPath + spirteFIlePath;

                // 指定したスプライトデータを読み込む
                resourceManager.Load(spirteFIlePath, -10);
            }


            this.cutinImage.ChangeSprite("chara/" + cutinimage);

            // An empty sound name skips the sound effect.
            if (sename != string.Empty)
            {
                // サウンド管理クラスにセットする
                AudioManager.Instance.SeSetUp_ForGame(sename, 0);
                // se再生
                AudioManager.Instance.PlaySE(0);
            }

            // カットインフラグをオンにする
            this.isShow = true;
            this.SetPosition(1280, 0);

            // カットイン開始
            StartCoroutine(Cutin());

        }

        /// <summary>
        /// カットインを非表示にする
        /// </summary>
        private void Hide()
        {

        }
    }
}
