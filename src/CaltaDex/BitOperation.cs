namespace CaltaDex
{
    /// <summary>
    /// Bit flags in an int, by 1-based position: position 1 is the lowest bit. The save/load
    /// screen keeps one int per page, a bit per locked slot.
    /// </summary>
    public static class BitOperation
    {
        /// <summary>Number of positions an int holds.</summary>
        private const int BitCount = 32;

        /// <summary>Sets the bit at position (1..32).</summary>
        public static void SetBitFlag(int position, ref int value)
        {
            value |= 1 << (position - 1);
        }

        /// <summary>flags[i] is the bit at position i + 1.</summary>
        public static void CheckBitFlag(int value, out bool[] flags)
        {
            flags = new bool[BitCount];
            for (int i = 0; i < BitCount; i++)
            {
                flags[i] = (value & (1 << i)) != 0;
            }
        }
    }
}
