using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    /// <summary>
    /// Draw order of the ADV graphics: the screens (layers) and the sprites on them. The graphic
    /// commands name a screen and a sprite kind.
    /// </summary>
    public class DrawPriority
    {
        /// <summary>Layer a graphic is drawn on, back to front.</summary>
        public enum ScreenType
        {
            Back,
            Middle,
            Front,
        }

        /// <summary>Kind of sprite on a screen.</summary>
        public enum SpType
        {
            Background,
            Character,
            EventCG,
        }

        public static readonly DrawPriority Instance = new DrawPriority();

        /// <summary>The graphics shown, by screen.</summary>
        private readonly Dictionary<ScreenType, List<GameObject>> screenList = new Dictionary<ScreenType, List<GameObject>>();

        /// <summary>Forgets every graphic shown (the ADV screen is gone).</summary>
        public void ClearScreenList()
        {
            screenList.Clear();
        }
    }
}
