using DG.Tweening;
using UnityEngine;

/// <summary>Tween shortcuts shared by the screens.</summary>
public class DoTweenOperator
{
    public static readonly DoTweenOperator Instance = new DoTweenOperator();

    /// <summary>Shows a canvas group: alpha to 1 over duration seconds.</summary>
    public Tweener FadeIn(CanvasGroup canvasGroup, float duration)
    {
        return canvasGroup.DOFade(1, duration);
    }

    /// <summary>Hides a canvas group: alpha to 0 over duration seconds.</summary>
    public Tweener FadeOut(CanvasGroup canvasGroup, float duration)
    {
        return canvasGroup.DOFade(0, duration);
    }

    /// <summary>Shakes a UI object by strength for duration seconds, then puts it back.</summary>
    public void RectQuake(GameObject target, Vector3 strength, float duration)
    {
        Transform rect = target.transform;
        Vector3 origin = rect.localPosition;
        rect.DOLocalMoveX(origin.x + strength.x, duration / 2);
        DOVirtual.DelayedCall(duration, () =>
        {
            if (rect != null)
            {
                rect.localPosition = origin;
            }
        });
    }
}
