using System;

namespace CaltaDex
{
    /// <summary>
    /// Gallery totals per resource: how many entries exist and how many the player has unlocked,
    /// indexed by Resource.
    /// </summary>
    [Serializable]
    public class UiGalleryCount
    {
        public enum Resource : int
        {
            Visual,
            Event,
            Bgm,
        }

        public int[] countAllValue = new int[Enum.GetValues(typeof(Resource)).Length];
        public int[] countReadingValue = new int[Enum.GetValues(typeof(Resource)).Length];
    }
}
