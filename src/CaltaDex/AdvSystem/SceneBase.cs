using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// One screen of the scene stack. SceneManager calls Create, then Initialize, then Fade in;
    /// UpdateScene every frame while it is on the stack; Fade out and Destroy when it leaves.
    /// </summary>
    public abstract class SceneBase
    {
        /// <summary>Creates the screen's objects and loads its sprites.</summary>
        public abstract void Create();

        /// <summary>Sets the created objects up.</summary>
        public abstract void Initialize();

        /// <summary>Called every frame while the scene is on the stack.</summary>
        public abstract void UpdateScene();

        /// <summary>Destroys the screen's objects.</summary>
        public abstract void Destroy();

        public abstract CanvasGroup GetCanvasGroup();

        /// <summary>Fades the screen to endValue (1 = shown, 0 = hidden) over duration seconds.</summary>
        public abstract Tweener Fade(float endValue, float duration);

        public abstract void SetActive(bool flag);

        public abstract bool GetActive();
    }
}
