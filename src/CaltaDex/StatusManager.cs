using CaltaDex.UI;

namespace CaltaDex
{
    /// <summary>
    /// Program-wide state flags shared by the scenes, windows and the script interpreter.
    /// </summary>
    public static class StatusManager
    {
        /// <summary>Page shown in the CG gallery: the thumbnails, or one CG full screen.</summary>
        public enum CGGalleryState
        {
            Main,
            View,
        }

        /// <summary>How the message text advances.</summary>
        public enum MessageTextMode
        {
            Normal,
            Auto,
            Skip,
        }

        /// <summary>
        /// Named mode values compared with messageTextMode. EMPTY is the plain mode, in which no
        /// auto or skip runs and the wait icon is shown after a message.
        /// </summary>
        public static class MESSAGE_TEXT_MODE
        {
            public const MessageTextMode EMPTY = MessageTextMode.Normal;
        }

        // Start and scene origin
        public static bool isFirstStart = true;
        public static bool isSceneFromTitle = false;
        public static bool isSceneFromGame = false;
        public static bool isSceneFromLoad = false;
        public static bool isSceneGotoPopupMenu = false;
        public static bool isNotAdvSceneBack = false;
        public static bool isRightClickReturnScene = false;
        public static bool isGameDisplay = false;

        // Input locks and waits
        public static bool isCanNotClick = false;
        public static bool isNotUserAction = false;
        public static bool isWaiting = false;
        public static bool isScriptWait = false;
        public static WaitScriptController.UserActionWaitType UserActionWait;

        // Script progress
        public static bool isNextOrder = false;
        public static bool isClickNextOrder = false;
        public static bool isMessageShowing = false;
        public static MessageTextMode messageTextMode = MessageTextMode.Normal;
        public static MessageTextMode messageContinuation = MessageTextMode.Normal;

        // Windows shown
        public static bool isShowMessageWindow = false;
        public static bool isShowBacklog = false;
        public static bool isShowBackpack = false;
        public static bool isShowDetailWindow = false;
        public static bool isShowDialog = false;
        public static bool isShowHelp = false;
        public static bool isShowItemOver = false;
        public static bool isShowPopupmenu = false;

        // Gallery and save/load pages
        public static CGGalleryState cgGalleryState = CGGalleryState.Main;
        /// <summary>Event gallery page to reopen over the title; -1 when none is pending.</summary>
        public static int isSceneEventPanelNumber = -1;
        public static int isSaveLoadCurrentPageNum = 0;
    }
}
