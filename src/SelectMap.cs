/// <summary>
/// Stores a map name built from the level in SelectMapData.mapname: 10 and 11 give
/// "map_dungeon_b10" and "map_dungeon_b11", and other levels add "b0", e.g. 3 gives
/// "map_dungeon_b03".
/// </summary>
public class SelectMap
{
    public static void Set(int _level)
    {
        string number = _level.ToString();

        string _name = "";

        if (number == "10" || number == "11")
        {
            _name = "map_dungeon_b";
        }
        else
        {
            _name = "map_dungeon_b0";
        }

        SelectMapData.mapname = _name + number;
    }
}
