/*
 * Creates one instance of each of its nine wrappers on construction and exposes them, so script
 * code reaches sound, graphics, dialogs, waits, menus, replay, commands and text through a single
 * object. Only this class can set the properties, and in the shown code only its constructor does.
 * TextWindowWrapper calls the WaitWrapper held by GameManager.Instance.WrapperManager instead of
 * making its own.
 */
using UnityEngine;
using CaltaDex.UI;
using CaltaDex.System;
using CaltaDex;

namespace CaltaDex.System
{
    public class WrapperManager
    {
        public DialogWrapper DialogWrapper { get; private set; }

        public WaitWrapper  WaitWrapper    { get; private set; }

        public SoundDataWrapper SoundDataWrapper { get; private set; }

        public GraphicWrapper GraphicWrapper { get; private set; }
        public SelectWrapper SelectWrapper { get; private set; }

        public ReplayModeWrapper ReplayModeWrapper { get; private set; }

        public JumpToTitleWrapper JumpToTitleWrapper { get; private set; }

        public SetCommandWrapper SetCommandWrapper { get; private set; }

        public TextWindowWrapper TextWindowWrapper { get; private set; }

        public WrapperManager()
        {
            // Properties start null in a new object, so every one of these checks passes and each
            // wrapper is created here. The wrapper constructors do nothing more, except
            // SetCommandWrapper, which builds its SetCommandManager.
            if (DialogWrapper == null)
            {
                DialogWrapper = new DialogWrapper();
            }

            if (SoundDataWrapper == null)
            {
                SoundDataWrapper = new SoundDataWrapper();
            }

            if (GraphicWrapper == null)
            {
                GraphicWrapper = new GraphicWrapper();
            }

            if (SelectWrapper == null)
            {
                SelectWrapper = new SelectWrapper();
            }

            if (WaitWrapper == null)
            {
                WaitWrapper = new WaitWrapper();
            }

            if (ReplayModeWrapper == null)
            {
                ReplayModeWrapper = new ReplayModeWrapper();
            }
            
            if (JumpToTitleWrapper == null)
            {
                JumpToTitleWrapper = new JumpToTitleWrapper();
            }

            if (SetCommandWrapper == null)
            {
                SetCommandWrapper = new SetCommandWrapper();
            }

            if (TextWindowWrapper == null)
            {
                TextWindowWrapper = new TextWindowWrapper();
            }
        }
    }
}
