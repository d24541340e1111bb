/*
 * Reads tileset descriptions into TileSetXml objects. TMXLoad scans a map file for tileset
 * references and passes each one to Load. Load gets the tileset XML either from an encrypted pack
 * in streaming assets or from a loose file. It then pulls the attribute values out by splitting
 * the raw text rather than by using XmlSerializer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Resource.TiledMap;

public class TSXLoader
{

    public class TSXData
    {
        public string filename;
        public int tilewidth;
        public int tileheight;
        public int tilecount;
        public int width;
        public int height;
        public int columns;
        
        public TSXData(string _filename, int _tilewidth, int _tileheight, int _tilecount, int _columns, int _width, int _height)
        {
            this.filename = _filename; this.tilewidth = _tilewidth; this.tileheight = _tileheight; this.tilecount = _tilecount; this.columns = _columns; this.width = _width; this.height = _height;
        }
    }

    List<string> tsxfileList = new List<string>();
    List<TSXData> tsxdataList = new List<TSXData>();

    public TSXLoader()
    {



    }

    public bool TMXLoad(string path)
    {
        XmlDocument doc = new XmlDocument();
        // Clearing the resolver keeps the document from loading external DTDs or entities that the
        // file refers to.
        doc.XmlResolver = null;
        doc.Load(path);
        XmlNodeList xnl = doc.GetElementsByTagName("tileset");
        foreach (XmlNode node in xnl)
        {
            // Each tileset element must carry a source attribute naming an external tileset file;
            // an element without one throws here.
            tsxfileList.Add(node.Attributes["source"].Value);
        }

        foreach (string st in tsxfileList)
        {
            // No pack list is passed, so Load reads these as loose files under the project's
            // Assets/Tsx folder.
            Load("Assets/Tsx/" + st);
        }

        return true;
    }
    
    private static bool CheckBinFile()
    {
        // Tile sets are read from the packed archive when tsx.bin exists and Load is given its
        // pack list, and from loose files otherwise.
        string path = Application.streamingAssetsPath + "/" + "tsx" + ".bin";
        FileInfo fi = new FileInfo(path);
        if (fi.Exists)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    public static TileSetXml Load(string xmlPath, List<PackInfo> tsxList = null)
    {
        XmlDocument doc;

        // Assets 폴더 밑에는 bin파일이 안생기니까 이렇게 조건 달아줌. 배포할때는 Assets 밑에서 작업할일 없을테니
        if (tsxList != null && CheckBinFile())
        {
            byte[] data = null;
            string path = Application.streamingAssetsPath + "/" + "tsx" + ".bin";

            // The pack index is keyed by the path relative to streaming assets, e.g.
            // <streamingAssetsPath>/Tsx/a.tsx becomes /Tsx/a.tsx.
            string filename = xmlPath.Replace(Application.streamingAssetsPath, String.Empty);

            PackInfo FI = tsxList.Find(x => x.fileName == filename);

            DataEncrypt ec = new DataEncrypt();
            // The entry's index and size pick this tileset's block inside tsx.bin, and the
            // decrypted bytes come back in data.
            ec.DecryptBinFile(path, FI.index, FI.size, out data);
            // Every zero byte is dropped before UTF-8 decoding, so LoadXml is given only the
            // remaining text.
            byte[] NullDeleteData = data.Where(x => x != 0x00).ToArray();

            string sBinData = System.Text.Encoding.UTF8.GetString(NullDeleteData);
            doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(sBinData);
        }
        else
        {
            doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);
        }


        // Parsing works on the serialized text: splitting on angle brackets leaves the contents of
        // each tag as one fragment.
        string SXMLData = doc.InnerXml;
        string[] ST = SXMLData.Split(new char[] { '<', '>' });

        TileSetXml data2 = new TileSetXml();

        string TSXName = string.Empty;
        // -1 marks values not yet found, but only the TileSetXml fields are returned, so a file
        // without these tags leaves them at their defaults (0 or null).
        int tileWidth = -1, tileHeight = -1, TileCount = -1;
        int imgW = -1, imgH = -1, columns = -1;
        foreach (string st in ST)
        {
            st.Trim();
            string strRemoveSpace = st.Replace(" ", String.Empty);
            string strreplace = strRemoveSpace.Replace("\\", String.Empty);
            // With spaces and backslashes removed, splitting on quotes puts the attribute values
            // at odd indices. For example, tileset name="a" tilewidth="16" tileheight="16"
            // tilecount="64" columns="8" gives a, 16, 16, 64 and 8 at 1, 3, 5, 7 and 9. This
            // depends on that attribute order, and any spaces inside values are lost.
            string[] DataArr = strreplace.Split('\"');

            // The test uses the fragment before space removal, so it needs name as the first
            // attribute after exactly one space.
            if (st.IndexOf("tileset name=") != -1)
            {
                TSXName = DataArr[1];
                tileWidth = int.Parse(DataArr[3]);
                tileHeight = int.Parse(DataArr[5]);
                TileCount = int.Parse(DataArr[7]);
                columns = int.Parse(DataArr[9]);

                data2.TileCount = TileCount;
                data2.TileHeight = tileHeight;
                data2.TileWidth = tileWidth;
                data2.Name = TSXName;
                data2.Columns = columns;
            }

            // An image fragment is read for source, width and height at indices 1, 3 and 5, and a
            // later image tag overwrites an earlier one.
            if (st.IndexOf("image source=") != -1)
            {
                imgW = int.Parse(DataArr[3]);
                imgH = int.Parse(DataArr[5]);
                if (data2.SourceImage == null)
                {
                    data2.SourceImage = new Image();
                }
                data2.SourceImage.Source = DataArr[1];
                data2.SourceImage.Width = imgW;
                data2.SourceImage.Height = imgH;
            }
        }
        return data2;
    }

}
