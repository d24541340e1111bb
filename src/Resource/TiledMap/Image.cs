/*
 * Model for a Tiled map image element whose source, width and height are filled by XmlSerializer
 * from XML attributes.
 */
using System.Xml.Serialization;

namespace Resource.TiledMap
{
    /// <summary>
    /// TileMapのイメージ情報格納モデルクラス
    /// </summary>
    public class Image
    {
        /// <summary>イメージソース</summary>
        [XmlAttribute("source")]
        public string Source;
        /// <summary>横幅</summary>
        [XmlAttribute("width")]
        public int Width;
        /// <summary>縦幅</summary>
        [XmlAttribute("height")]
        public int Height;

        /* プロパティ */
        /// <summary>
        /// ファイル名取得プロパティ
        /// </summary>
        public string SourceName
        {
            // Cuts the name at its last dot, e.g. "tiles.png" gives "tiles"; with no dot
            // LastIndexOf returns -1 and Substring throws.
            get { return Source.Substring(0, Source.LastIndexOf(".")); }
        }
    }

}
