// Stand-in for UnityEngine.Application (engine paths): data under the output folder, writable folders under GAME_HOME.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // Non-engine: set by Quit(), read by the host.
        public static bool isQuitRequested { get; internal set; }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>
        /// Unity gives the game's data folder; here it is a created Data folder under GAME_HOME.
        /// </summary>
        public static string dataPath { get { return Folder("Data"); } }
        public static string temporaryCachePath { get { return Folder("Temp"); } }

        public static void Quit() { isQuitRequested = true; }

        private static string Folder(string name)
        {
            string home = Environment.GetEnvironmentVariable("GAME_HOME");
            if (string.IsNullOrEmpty(home))
            {
                home = Path.Combine(AppContext.BaseDirectory, "GameHome");
            }
            string path = Path.Combine(home, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity's real screen size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }
}
