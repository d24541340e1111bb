using System;

namespace CaltaDex.UI
{
    /// <summary>
    /// Pictures of the ADV screen (backgrounds, CG, sprites) on the draw layers of DrawPriority:
    /// display with effects, clear, move, quake, filter.
    /// </summary>
    public class GraphicController : UIBaseObjectController
    {
        public void Setup()
        {
            throw new NotImplementedException();
        }

        public void DestroyGraphicController()
        {
            throw new NotImplementedException();
        }

        public void SetDisplay(string effectType, int effectTime, string easeingType)
        {
            throw new NotImplementedException();
        }

        public void SetClear(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int fadeTime, bool isWait)
        {
            throw new NotImplementedException();
        }

        public void SetQuake(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int rollingValue, int pitchingValue, int quakeTime, bool isWait)
        {
            throw new NotImplementedException();
        }

        public void SetFilter(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, string filterName, string colorName, int alphaValue)
        {
            throw new NotImplementedException();
        }

        public void SetSyncro(TargetProcess target, bool isCancel)
        {
            throw new NotImplementedException();
        }

        public void SetMove(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int xPos, int yPos, int moveTime, string easingType)
        {
            throw new NotImplementedException();
        }
    }
}
