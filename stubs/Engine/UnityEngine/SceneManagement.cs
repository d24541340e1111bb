// Stand-in for UnityEngine.SceneManagement (engine scene loading): the host builds each scene's root objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name
        {
            get { return m_Name; }
        }

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.s_Roots.ToArray();
        }
    }

    public static class SceneManager
    {
        private static string s_Active;
        private static string s_Pending;

        // Non-engine: set by the host; creates the root objects of the named scene.
        public static Action<string> SceneBuilder;

        public static Scene GetActiveScene()
        {
            Scene s;
            s.m_Name = s_Active;
            return s;
        }

        // Takes effect at the end of the current frame, as in the engine.
        public static void LoadScene(string sceneName)
        {
            s_Pending = sceneName;
        }

        internal static void ResetLoad()
        {
            s_Pending = null;
            s_Active = null;
        }

        internal static void ProcessPendingLoad()
        {
            if (s_Pending == null)
            {
                return;
            }
            string name = s_Pending;
            s_Pending = null;
            foreach (GameObject root in GameObject.s_Roots.ToArray())
            {
                if (!root.m_DontDestroyOnLoad)
                {
                    Object.DestroyNow(root);
                }
            }
            s_Active = name;
            Action<string> builder = SceneBuilder;
            if (builder != null)
            {
                EngineLoop.BuildScene(() => builder(name));
            }
        }
    }
}
