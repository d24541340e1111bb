using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Base for the three galleries. CurrentPage is the 0-based character tab index whose view is
    /// shown, and GalleryViewList is indexed the same way. The controller passes that index + 1 to
    /// ChangeThumbnailSprite.
    /// </summary>
    public abstract class GalleryBase : UIBaseObjectController
    {
        /// <summary>
        /// ギャラリービューのリスト
        /// </summary>
        public List<GalleryViewController> GalleryViewList { get; protected set; }

        /// <summary>
        /// キャラ切り替えView
        /// </summary>
        public RadioButtonController characterTab;

        /// <summary>
        /// キャラ切り替えで変わる表示したいキャラ格納用
        /// </summary>
        public int CurrentPage { get; set; }

        public abstract void Initialize();

        /// <summary>
        /// CG表示のギャラリーのキャラクター切り替え処理
        /// </summary>
        public abstract void ChangeThumbnailSprite(int characterValue);

        /// <summary>
        /// 解除された枚数を取得する
        /// </summary>
        public abstract int GetReleaseCount();

        /// <summary>
        /// ギャラリーの総数を取得する
        /// </summary>
        public abstract int GetTotalCount();

        /// <summary>
        /// キャラカメラのリセット
        /// </summary>
        public abstract void ParameterReset(int selectCharaId);
    }
}
