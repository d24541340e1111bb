/*
 * Holds one SetCommandManager for system commands, built when the wrapper is made; the public
 * setter lets callers replace it.
 */
using CaltaDex.UI;
using UnityEngine;
using CaltaDex;

namespace CaltaDex.System
{
    /// <summary>
    /// システムコマンド用ラッパークラス
    /// </summary>
    public class SetCommandWrapper
    {
        /// <summary>
        /// システムコマンド用ラッパークラス コンストラクタ
        /// </summary>
        public SetCommandWrapper()
        {
            if (CommandManager == null)
            {
                CommandManager = new SetCommandManager();
            }
        }

        public SetCommandManager CommandManager { get; set; }
    }
}
