// Stand-in for UnityEngine.Debug (engine log): every line goes to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }

        /// <summary>
        /// Unlike Unity, all levels go to standard error.
        /// </summary>
        private static void Write(string prefix, object message)
        {
            Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }
}
