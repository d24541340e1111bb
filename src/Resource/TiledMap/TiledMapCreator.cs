using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Resource.TiledMap
{
    /// <summary>
    /// Builds the dungeon floor from the Tiled map SelectMapData.mapname names: one object per
    /// tile on the layers floor, obj01, event01 and event02, and the walkable cells with their
    /// start and end positions.
    /// The map is StreamingAssets/tmx/(mapname).tmx: an isometric Tiled map 30 cells wide
    /// (RouteSearch's row width), layers in CSV, one external tileset read by TSXLoader from
    /// StreamingAssets/tsx/, and the map properties "initpos" and "endpos" giving the start cell
    /// and the arrival cell from below as "column,row". A floor cell with tile 0 is a wall; on the
    /// event layers the tile id is the tip id that gd_dungeoncell.tiledid names. An opened chest
    /// is drawn with the tile one row below the closed one in the tileset image.
    /// </summary>
    public class TiledMapCreator : MonoBehaviour
    {
        /// <summary>Set when the floor changes, so the next Create builds the new map.</summary>
        public bool ChangeTileMapFlag;

        /// <summary>Start cell (arrival from above) and end cell (arrival from below).</summary>
        public FieldData initPos;
        public FieldData endPos;

        /// <summary>Cells of the event layers.</summary>
        public List<FieldData> event01List = new List<FieldData>();
        public List<FieldData> event02List = new List<FieldData>();

        /// <summary>Tile objects of each layer, by cell index.</summary>
        public Dictionary<int, GameObject> tile_floor = new Dictionary<int, GameObject>();
        public Dictionary<int, GameObject> tile_obj01 = new Dictionary<int, GameObject>();
        public Dictionary<int, GameObject> tile_event01 = new Dictionary<int, GameObject>();
        public Dictionary<int, GameObject> tile_event02 = new Dictionary<int, GameObject>();

        private const string MapFolder = "/tmx/";
        private const string TilesetFolder = "/tsx/";
        private const float PixelsPerUnit = 100f;

        private static readonly string[] LayerNames = { "floor", "obj01", "event01", "event02" };

        /// <summary>Tile id of each event02 object, so a chest can be shown opened or closed.</summary>
        private Dictionary<GameObject, int> tileIds = new Dictionary<GameObject, int>();
        private Texture2D tilesetTexture;
        private TileSetXml tileset;
        private int firstGid = 1;

        /// <summary>Builds the floor named by SelectMapData.mapname.</summary>
        public void Create()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Application.streamingAssetsPath + MapFolder + SelectMapData.mapname + ".tmx");
            XmlElement map = doc.DocumentElement;

            int width = int.Parse(map.GetAttribute("width"));
            int height = int.Parse(map.GetAttribute("height"));
            float halfWidth = int.Parse(map.GetAttribute("tilewidth")) / PixelsPerUnit / 2f;
            float halfHeight = int.Parse(map.GetAttribute("tileheight")) / PixelsPerUnit / 2f;

            LoadTileset(map);

            ClearLists();

            List<FieldData> field = new List<FieldData>();
            TiledMapCollision collision = new TiledMapCollision();

            for (int layerIndex = 0; layerIndex < LayerNames.Length; layerIndex++)
            {
                string layerName = LayerNames[layerIndex];
                int[] gids = ReadLayer(map, layerName, width * height);

                // Layers sit one unit apart on z, the event layers in front of the floor.
                Transform layer = transform.Find(layerName);
                if (layer == null)
                {
                    GameObject layerObject = new GameObject(layerName);
                    layer = layerObject.transform;
                    layer.SetParent(transform, false);
                }
                layer.localPosition = new Vector3(0f, 0f, -layerIndex);

                for (int index = 0; index < gids.Length; index++)
                {
                    int column = index % width;
                    int row = index / width;
                    Vector3 pos = new Vector3((column - row) * halfWidth, -(column + row) * halfHeight, 0f);
                    int gid = gids[index];

                    if (layerName == "floor")
                    {
                        field.Add(new FieldData(index, gid, pos));
                    }
                    if (gid == 0)
                    {
                        continue;
                    }

                    GameObject tile = CreateTile(layer, index, gid, pos);
                    if (layerName == "floor")
                    {
                        // Clicks on the map pick the floor tile under the pointer.
                        collision.AddCollision(tile);
                        tile_floor.Add(index, tile);
                    }
                    else if (layerName == "obj01")
                    {
                        tile_obj01.Add(index, tile);
                    }
                    else if (layerName == "event01")
                    {
                        tile_event01.Add(index, tile);
                        event01List.Add(new FieldData(index, gid, pos));
                    }
                    else
                    {
                        tile_event02.Add(index, tile);
                        event02List.Add(new FieldData(index, gid, pos));
                        tileIds[tile] = gid;
                    }
                }
            }

            initPos = field[CellIndex(map, "initpos", width)];
            endPos = field[CellIndex(map, "endpos", width)];

            RouteSearch.Instance.Destroy();
            RouteSearch.Instance.Initialize(field);
        }

        /// <summary>Shows a chest tile opened (true) or closed (false).</summary>
        public void ChangeChestTileSprite(GameObject tile, bool isOpen)
        {
            int gid;
            if (tile == null || !tileIds.TryGetValue(tile, out gid))
            {
                return;
            }
            int columns = tileset != null && tileset.Columns > 0 ? tileset.Columns : 1;
            tile.GetComponent<SpriteRenderer>().sprite = CreateSprite(isOpen ? gid + columns : gid);
        }

        /// <summary>Destroys the tile objects under the object at path (e.g. "MapResearchController/MapCreater/").</summary>
        public void DeleteTileObject(string path)
        {
            GameObject root = GameObject.Find(path.TrimEnd('/'));
            if (root == null)
            {
                root = gameObject;
            }
            foreach (string layerName in LayerNames)
            {
                Transform layer = root.transform.Find(layerName);
                if (layer == null)
                {
                    continue;
                }
                foreach (Transform tile in layer)
                {
                    Destroy(tile.gameObject);
                }
                // Gone from the layer at once, so the next Create fills an empty layer.
                layer.DetachChildren();
            }
            ClearLists();
        }

        /// <summary>Empties the tile and event lists.</summary>
        private void ClearLists()
        {
            tile_floor.Clear();
            tile_obj01.Clear();
            tile_event01.Clear();
            tile_event02.Clear();
            event01List.Clear();
            event02List.Clear();
            tileIds.Clear();
        }

        private GameObject CreateTile(Transform layer, int index, int gid, Vector3 pos)
        {
            GameObject tile = new GameObject(index.ToString());
            tile.transform.SetParent(layer, false);
            tile.transform.localPosition = pos;
            tile.AddComponent<SpriteRenderer>().sprite = CreateSprite(gid);
            return tile;
        }

        /// <summary>The picture of tile gid cut out of the tileset image.</summary>
        private Sprite CreateSprite(int gid)
        {
            int local = gid - firstGid;
            int columns = tileset.Columns > 0 ? tileset.Columns : 1;
            int column = local % columns;
            int row = local / columns;
            Rect rect = new Rect(column * tileset.TileWidth, tilesetTexture.height - (row + 1) * tileset.TileHeight, tileset.TileWidth, tileset.TileHeight);
            Sprite sprite = Sprite.Create(tilesetTexture, rect, new Vector2(0.5f, 0.5f), PixelsPerUnit);
            sprite.name = tileset.Name + "_" + local;
            return sprite;
        }

        private void LoadTileset(XmlElement map)
        {
            XmlElement tilesetNode = (XmlElement)map.GetElementsByTagName("tileset")[0];
            firstGid = int.Parse(tilesetNode.GetAttribute("firstgid"));
            string folder = Application.streamingAssetsPath + TilesetFolder;
            tileset = TSXLoader.Load(folder + tilesetNode.GetAttribute("source"));

            tilesetTexture = new Texture2D(tileset.SourceImage.Width, tileset.SourceImage.Height);
            string imagePath = folder + tileset.SourceImage.Source;
            if (File.Exists(imagePath))
            {
                tilesetTexture.LoadImage(File.ReadAllBytes(imagePath));
            }
            tilesetTexture.name = tileset.SourceImage.SourceName;
        }

        /// <summary>Tile ids of a CSV layer, row by row; a missing layer is empty.</summary>
        private static int[] ReadLayer(XmlElement map, string layerName, int count)
        {
            int[] gids = new int[count];
            foreach (XmlElement layer in map.GetElementsByTagName("layer"))
            {
                if (layer.GetAttribute("name") != layerName)
                {
                    continue;
                }
                string[] values = layer["data"].InnerText.Split(new char[] { ',', '\n', '\r', ' ', '\t' }, global::System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < values.Length && i < count; i++)
                {
                    gids[i] = int.Parse(values[i]);
                }
            }
            return gids;
        }

        /// <summary>Cell index of a "column,row" map property.</summary>
        private static int CellIndex(XmlElement map, string propertyName, int width)
        {
            foreach (XmlElement property in map.GetElementsByTagName("property"))
            {
                if (property.GetAttribute("name") == propertyName)
                {
                    string[] cell = property.GetAttribute("value").Split(',');
                    return int.Parse(cell[1].Trim()) * width + int.Parse(cell[0].Trim());
                }
            }
            return 0;
        }
    }
}
