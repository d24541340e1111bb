// Stand-in part of the engine (not engine API): the frame runner on a fixed 1/60 s clock.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        // Advanced once a frame after LateUpdate: tweens, audio and animators hang on this.
        public static event Action Tick;

        private struct PendingDestroy
        {
            public Object target;
            public double time;
        }

        private static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
        internal static bool s_SceneBuilding;
        internal static bool s_InFrame;
        internal static readonly List<GameObject> s_BuiltObjects = new List<GameObject>();

        internal static void ScheduleDestroy(Object obj, float t)
        {
            PendingDestroy p;
            p.target = obj;
            p.time = Time.s_Time + t;
            s_PendingDestroy.Add(p);
        }

        // One frame: Start, Update, coroutines, LateUpdate, Tick, end-of-frame coroutines,
        // deferred Destroy, pending scene load; then the clock moves on by FrameTime.
        public static void RunFrame()
        {
            s_InFrame = true;
            Input.BeginFrame();
            Lifecycle.RunStarts();
            Lifecycle.RunMessage("Update");
            Coroutines.RunFrameWaits();
            Lifecycle.RunMessage("LateUpdate");
            Action tick = Tick;
            if (tick != null)
            {
                try
                {
                    tick();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Coroutines.RunEndOfFrame();
            ProcessDestroys();
            SceneManager.ProcessPendingLoad();
            Time.s_Time += Time.deltaTime;
            Time.s_UnscaledTime += FrameTime;
            Time.s_FrameCount++;
            s_InFrame = false;
        }

        public static void RunSeconds(float s)
        {
            int frames = (int)Math.Ceiling(s / FrameTime - 1e-6);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        // Non-engine (tests): ends the running program: destroys every object (kept ones too),
        // drops pending destroys, tweens, input, the scene load and the quit request.
        public static void Reset()
        {
            DG.Tweening.DOTween.KillAll();
            for (int pass = 0; pass < 5 && GameObject.s_Roots.Count > 0; pass++)
            {
                foreach (GameObject root in GameObject.s_Roots.ToArray())
                {
                    Object.DestroyNow(root);
                }
            }
            GameObject.s_Roots.Clear();
            s_PendingDestroy.Clear();
            s_BuiltObjects.Clear();
            s_SceneBuilding = false;
            s_InFrame = false;
            Input.BeginFrame();
            Input.BeginFrame();
            SceneManager.ResetLoad();
            Time.timeScale = 1f;
            Application.isQuitRequested = false;
        }

        private static void ProcessDestroys()
        {
            while (true)
            {
                int i = s_PendingDestroy.FindIndex(p => p.time <= Time.s_Time + 1e-6);
                if (i < 0)
                {
                    return;
                }
                Object target = s_PendingDestroy[i].target;
                s_PendingDestroy.RemoveAt(i);
                Object.DestroyNow(target);
            }
        }

        // Builds a scene: objects made by the builder wake together once all exist.
        internal static void BuildScene(Action build)
        {
            s_SceneBuilding = true;
            s_BuiltObjects.Clear();
            try
            {
                build();
            }
            finally
            {
                s_SceneBuilding = false;
            }
            List<GameObject> built = new List<GameObject>(s_BuiltObjects);
            s_BuiltObjects.Clear();
            foreach (GameObject go in built)
            {
                Cloner.MarkInScene(go.transform, false);
            }
            foreach (GameObject go in built)
            {
                if ((object)go.transform.m_Parent == null && !go.m_Destroyed && !GameObject.s_Roots.Contains(go))
                {
                    GameObject.s_Roots.Add(go);
                }
            }
            // Wake each built hierarchy once: its top object has no parent or a parent made earlier.
            HashSet<GameObject> set = new HashSet<GameObject>(built);
            Lifecycle.RefreshMany(built.FindAll(go => !go.m_Destroyed
                && ((object)go.transform.m_Parent == null || !set.Contains(go.transform.m_Parent.m_GameObject))));
        }
    }
}
