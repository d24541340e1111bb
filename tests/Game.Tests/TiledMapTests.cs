/*
 * Unit tests for tiled-map code that need no running game. The first builds a small grid of
 * FieldData for RouteSearch to step around a wall. The second writes a tileset file to a temporary
 * path and reads it with TSXLoader.
 */
using System.Collections.Generic;
using Resource.TiledMap;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TiledMapTests
    {
        [Fact]
        public void RouteSearchStepsAroundAWall()
        {
            // 30 columns, 3 rows; index 32 (row 1, column 2) is a wall.
            List<FieldData> tiles = new List<FieldData>();
            // Tile i sits at x = i % 30, y = -(i / 30), so rows go downward; for example, index 32
            // is at (2, -1). The second argument is 0 for the wall and 1 for floor.
            for (int i = 0; i < 90; i++)
            {
                tiles.Add(new FieldData(i, i == 32 ? 0 : 1, new Vector3(i % 30, -(i / 30), 0f)));
            }
            RouteSearch search = new RouteSearch();
            search.Initialize(tiles);

            Vector3 start = tiles[31].pos;
            // Moving right from 31 would enter the wall at 32, so there is no step.
            Assert.Null(search.Search_Key(start, KeyCode.RightArrow));

            // The route goes up from 31 to 1, right along row 0 to 3, then down to 33, around the
            // wall. Each Search call must return the next tile of the route.
            int[] route = { 31, 1, 2, 3, 33 };
            for (int i = 0; i + 1 < route.Length; i++)
            {
                FieldData next = search.Search(tiles[route[i]].pos, tiles[route[i + 1]].pos);
                Assert.NotNull(next);
                Assert.Equal(route[i + 1], next.index);
            }
            // A wall tile as the target gives no step.
            Assert.Null(search.Search(tiles[31].pos, tiles[32].pos));

            // The row's ends are walls: no step across to the next or the previous row.
            Assert.Null(search.Search_Key(tiles[29].pos, KeyCode.RightArrow));
            Assert.Null(search.Search_Key(tiles[30].pos, KeyCode.LeftArrow));
            // Even at range 1, index 30 is not seen from 29, because 30 starts the next row.
            Assert.DoesNotContain(30, search.CheckPerception(tiles[29], 1));
        }

        [Fact]
        public void TsxFileIsParsedByTheLoader()
        {
            // A fresh GUID in the name keeps parallel runs from sharing the file.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tsx-" + System.Guid.NewGuid().ToString("N") + ".tsx");
            System.IO.File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<tileset name=\"dungeon\" tilewidth=\"32\" tileheight=\"16\" tilecount=\"64\" columns=\"8\">\n" +
                " <image source=\"dungeon_tiles.png\" width=\"256\" height=\"128\"/>\n" +
                "</tileset>\n");
            try
            {
                TileSetXml set = TSXLoader.Load(path);
                Assert.Equal("dungeon", set.Name);
                Assert.Equal(16, set.TileHeight);
                Assert.Equal(8, set.Columns);
                Assert.Equal("dungeon_tiles.png", set.SourceImage.Source);
                Assert.Equal(128, set.SourceImage.Height);
            }
            finally
            {
                // Deleting in finally removes the file even when an assert fails.
                System.IO.File.Delete(path);
            }
        }
    }
}
