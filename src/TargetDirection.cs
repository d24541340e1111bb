/// <summary>
/// Direction of a step on the dungeon grid. North..West are 0..3, the order of the neighbour
/// list RouteSearch builds, so a neighbour index casts to its direction.
/// </summary>
public enum TargetDirection
{
    None = -1,
    North = 0,
    South = 1,
    East = 2,
    West = 3,
}
