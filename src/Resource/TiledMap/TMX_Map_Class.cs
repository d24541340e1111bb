/*
 * Maps a tileset XML element for XmlSerializer: name, tile size, tile count and columns come from
 * attributes, and the nested image element fills SourceImage.
 */
using System.Xml.Serialization;

namespace Resource.TiledMap
{
    [XmlRoot("tileset")]
    public class
      TileSetXml
    {
        [XmlAttribute("name")]
        public string Name;

        [XmlAttribute("tilewidth")]
        public int TileWidth;

        [XmlAttribute("tileheight")]
        public int TileHeight;

        [XmlAttribute("tilecount")]
        public int TileCount;

        [XmlAttribute("columns")]
        public int Columns;
        
        [XmlElement("image")]
        public Image SourceImage;
    }
 
}
