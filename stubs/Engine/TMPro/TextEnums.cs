// Stand-in for the TMPro text enums (text package): alignment (the package's int values, since the code casts ints), overflow modes.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 0x101,
    }

    public enum TextOverflowModes
    {
        Overflow = 0,
    }
}
