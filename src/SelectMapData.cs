/// <summary>The Tiled map of the dungeon floor to build next (e.g. "map_dungeon_b03").</summary>
public static class SelectMapData
{
    public static string mapname = string.Empty;
}
