using System.Collections.Generic;
using UnityEngine;

namespace Resource.TiledMap
{
    /// <summary>
    /// Builds the dungeon floor from the Tiled map SelectMapData.mapname names: one object per
    /// tile on the layers floor, obj01, event01 and event02, and the walkable cells with their
    /// start and end positions.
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

        /// <summary>Builds the floor named by SelectMapData.mapname.</summary>
        public void Create()
        {
            throw new global::System.NotImplementedException();
        }

        /// <summary>Shows a chest tile opened (true) or closed (false).</summary>
        public void ChangeChestTileSprite(GameObject tile, bool isOpen)
        {
            throw new global::System.NotImplementedException();
        }

        /// <summary>Destroys the tile objects under the object at path (e.g. "MapResearchController/MapCreater/").</summary>
        public void DeleteTileObject(string path)
        {
            throw new global::System.NotImplementedException();
        }
    }
}
