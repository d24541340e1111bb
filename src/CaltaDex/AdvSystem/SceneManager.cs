using System.Collections;
using System.Collections.Generic;
using CaltaDex.System;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The scene stack. SetScene replaces every scene with one; AddScene and Set put an overlay
    /// on top; BackScene takes the top one off. The top scene's UpdateScene runs every frame.
    /// LoadScene switches the engine scene (TestMain, DungeonSearch, Battle) behind the fade panel.
    /// </summary>
    public class SceneManager : SingletonMonoBehaviour<SceneManager>
    {
        /// <summary>How a scene change is shown.</summary>
        public enum FadeType
        {
            None,
            Black,
            Cross,
        }

        /// <summary>Which tab a shared screen (save/load, galleries) opens on.</summary>
        public enum TabType
        {
            Save,
            Load,
            Visual,
            Event,
            Music,
        }

        /// <summary>One scene on the stack. isSub: added over another screen (AddScene, Set).</summary>
        private class SceneEntry
        {
            public SceneBase scene;
            public bool isSub;
            public bool hidePrevious;

            public SceneEntry(SceneBase scene, bool isSub, bool hidePrevious)
            {
                this.scene = scene;
                this.isSub = isSub;
                this.hidePrevious = hidePrevious;
            }
        }

        private readonly List<SceneEntry> sceneList = new List<SceneEntry>();

        // The SetScene change under way and the scenes it has still to remove.
        private Coroutine changing;
        private readonly List<SceneEntry> changingOld = new List<SceneEntry>();

        /// <summary>Tab the next shared screen opens on.</summary>
        public TabType SceneType;

        /// <summary>True while a scene change fades; screens ignore input meanwhile.</summary>
        public bool IsFading;

        /// <summary>Full-screen panel that covers the screen across engine scene loads.</summary>
        public FadePanel fadePanel;

        /// <summary>True while an overlay scene (config, backpack...) is on the stack.</summary>
        public bool isSubScene
        {
            get
            {
                foreach (SceneEntry entry in sceneList)
                {
                    if (entry.isSub)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private float FadeTime
        {
            get { return Sysconf.Instance.SCENECHANGE_FADETIME; }
        }

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
            CreateFadePanel();
        }

        private void Update()
        {
            // Only the top scene runs; the ones below wait until they are on top again.
            if (sceneList.Count > 0)
            {
                sceneList[sceneList.Count - 1].scene.UpdateScene();
            }
        }

        /// <summary>The fade panel lives on its own object that survives engine scene loads.</summary>
        private void CreateFadePanel()
        {
            GameObject fadeRoot = new GameObject("FadeCanvas");
            DontDestroyOnLoad(fadeRoot);
            GameObject panel = new GameObject("FadePanel");
            panel.transform.SetParent(fadeRoot.transform, false);
            CanvasGroup canvasGroup = panel.AddComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            Image image = panel.AddComponent<Image>();
            image.color = Color.black;
            image.raycastTarget = false;
            fadePanel = panel.AddComponent<FadePanel>();
            fadePanel.SetupComponent(string.Empty);
        }

        public TabType GetSceneType()
        {
            return SceneType;
        }

        /// <summary>Removes every scene and shows the given one.</summary>
        public void SetScene(SceneBase scene, FadeType fadeType)
        {
            // A change still under way is replaced by this one (the last SetScene wins); the
            // scenes it was to remove go with this one.
            if (changing != null)
            {
                StopCoroutine(changing);
                changing = null;
                IsFading = false;
            }
            List<SceneEntry> oldList = new List<SceneEntry>(changingOld);
            oldList.AddRange(sceneList);
            changingOld.Clear();
            sceneList.Clear();
            SceneEntry entry = new SceneEntry(scene, false, false);

            switch (fadeType)
            {
                case FadeType.Black:
                    changingOld.AddRange(oldList);
                    changing = StartCoroutine(BlackChange(oldList, entry));
                    break;
                case FadeType.Cross:
                    changingOld.AddRange(oldList);
                    changing = StartCoroutine(CrossChange(oldList, entry));
                    break;
                default:
                    DestroyScenes(oldList);
                    Open(entry);
                    break;
            }
        }

        /// <summary>Shows the scene at once in place of every scene (nothing fades).</summary>
        public void LoadResourceScene(SceneBase scene)
        {
            SetScene(scene, FadeType.None);
        }

        /// <summary>Puts the scene on top at once, over whatever is shown.</summary>
        public void Set(SceneBase scene)
        {
            Push(new SceneEntry(scene, true, false), false);
        }

        /// <summary>
        /// Puts the scene on top. isFade: it fades in. hidePrevious: the screen below is hidden
        /// once it is shown, and made anew (Create, Initialize) when this one goes, so it shows
        /// what changed meanwhile (a guild screen opened from the hub, the dispatch screen over the
        /// side quests); false keeps it as it is (system screens over the story, title or map).
        /// A scene of a type already on the stack goes back to that place: that one and
        /// everything above it are removed.
        /// </summary>
        public void AddScene(SceneBase scene, bool isFade = false, bool hidePrevious = true)
        {
            int index = sceneList.FindIndex(x => x.scene.GetType() == scene.GetType());
            if (index >= 0)
            {
                List<SceneEntry> removed = sceneList.GetRange(index, sceneList.Count - index);
                sceneList.RemoveRange(index, sceneList.Count - index);
                DestroyScenes(removed);
                if (sceneList.Count > 0)
                {
                    sceneList[sceneList.Count - 1].scene.SetActive(true);
                }
            }
            Push(new SceneEntry(scene, true, hidePrevious), isFade);
        }

        /// <summary>
        /// Takes the top scene off; the one below is made anew and shown if the top one had hidden
        /// it. Cross: the top fades out over the screen below. Black: the top fades out, then the
        /// screen below fades in.
        /// </summary>
        public void BackScene(FadeType fadeType)
        {
            if (sceneList.Count == 0)
            {
                return;
            }
            SceneEntry top = sceneList[sceneList.Count - 1];
            sceneList.RemoveAt(sceneList.Count - 1);
            SceneBase below = (sceneList.Count > 0 && top.hidePrevious) ? sceneList[sceneList.Count - 1].scene : null;

            if (fadeType == FadeType.None)
            {
                top.scene.Destroy();
                if (below != null)
                {
                    Renew(below);
                }
                return;
            }
            StartCoroutine(BackChange(top, below, fadeType));
        }

        /// <summary>Loads an engine scene behind the fade panel; every scene on the stack goes.</summary>
        public void LoadScene(string sceneName)
        {
            StartCoroutine(LoadSceneCoroutine(sceneName));
        }

        private IEnumerator LoadSceneCoroutine(string sceneName)
        {
            IsFading = true;
            fadePanel.Play(false, FadeTime, true);
            yield return new WaitForSeconds(FadeTime);
            List<SceneEntry> oldList = new List<SceneEntry>(sceneList);
            sceneList.Clear();
            DestroyScenes(oldList);
            IsFading = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            // The battle screen shows itself once it is built; other scenes are shown at once.
            if (sceneName != "Battle")
            {
                yield return null;
                fadePanel.Play(true, FadeTime, true);
            }
        }

        private void Push(SceneEntry entry, bool isFade)
        {
            SceneBase previous = sceneList.Count > 0 ? sceneList[sceneList.Count - 1].scene : null;
            if (!isFade)
            {
                Open(entry);
                if (previous != null && entry.hidePrevious)
                {
                    previous.SetActive(false);
                }
                return;
            }
            StartCoroutine(FadeInOverlay(entry, previous));
        }

        /// <summary>Creates, sets up and shows a scene on top of the stack.</summary>
        private void Open(SceneEntry entry)
        {
            sceneList.Add(entry);
            entry.scene.Create();
            entry.scene.Initialize();
        }

        /// <summary>A hidden scene comes back made anew: its old objects go, Create and Initialize run again.</summary>
        private void Renew(SceneBase scene)
        {
            scene.Destroy();
            scene.Create();
            scene.Initialize();
        }

        private void DestroyScenes(List<SceneEntry> list)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                list[i].scene.Destroy();
            }
        }

        private IEnumerator FadeInOverlay(SceneEntry entry, SceneBase previous)
        {
            IsFading = true;
            Open(entry);
            yield return WaitTween(entry.scene.Fade(1, FadeTime));
            if (previous != null && entry.hidePrevious && sceneList.Contains(entry))
            {
                previous.SetActive(false);
            }
            IsFading = false;
        }

        private IEnumerator BlackChange(List<SceneEntry> oldList, SceneEntry entry)
        {
            IsFading = true;
            if (oldList.Count > 0)
            {
                yield return WaitTween(oldList[oldList.Count - 1].scene.Fade(0, FadeTime));
            }
            changingOld.Clear();
            DestroyScenes(oldList);
            Open(entry);
            yield return WaitTween(entry.scene.Fade(1, FadeTime));
            IsFading = false;
            changing = null;
        }

        private IEnumerator CrossChange(List<SceneEntry> oldList, SceneEntry entry)
        {
            IsFading = true;
            Open(entry);
            if (oldList.Count > 0)
            {
                oldList[oldList.Count - 1].scene.Fade(0, FadeTime);
            }
            yield return WaitTween(entry.scene.Fade(1, FadeTime));
            changingOld.Clear();
            DestroyScenes(oldList);
            IsFading = false;
            changing = null;
        }

        private IEnumerator BackChange(SceneEntry top, SceneBase below, FadeType fadeType)
        {
            IsFading = true;
            if (fadeType == FadeType.Cross && below != null)
            {
                Renew(below);
            }
            yield return WaitTween(top.scene.Fade(0, FadeTime));
            top.scene.Destroy();
            if (fadeType == FadeType.Black && below != null)
            {
                Renew(below);
                yield return WaitTween(below.Fade(1, FadeTime));
            }
            IsFading = false;
        }

        /// <summary>Waits out a fade started with FadeTime (tweens run on the frame clock).</summary>
        private WaitForSeconds WaitTween(Tween tween)
        {
            return new WaitForSeconds(FadeTime);
        }
    }
}
