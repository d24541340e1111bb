using System;
using UnityEngine;
using DG.Tweening;

namespace CaltaDex.UI
{
    /// <summary>
    /// The message text of the ADV screen: shows a \text block, fades it, runs auto and skip
    /// modes and tells the script when the player has read it.
    /// </summary>
    public class MessageTextController : UIBaseObjectController
    {
        /// <summary>The message window's current fade, which the text waits for.</summary>
        public static event Func<Tween> TweenEvent;

        public void FadeInMessage(int fadeTime)
        {
            throw new NotImplementedException();
        }

        public void FadeOutMessage(int fadeTime)
        {
            throw new NotImplementedException();
        }

        public void SkipStop()
        {
            throw new NotImplementedException();
        }

        public void StopAutoMessage()
        {
            throw new NotImplementedException();
        }

        /// <summary>Waits until the script has its next message ready.</summary>
        public Coroutine WaitNextMessage()
        {
            throw new NotImplementedException();
        }
    }
}
