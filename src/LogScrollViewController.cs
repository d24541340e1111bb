/*
 * Creates a scroll view from the LogScrollView prefab in Resources, attaches it under a parent,
 * and gives its Image the first sprite loaded from a Resources path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// バックログ画面処理クラス :: ログスクロールビューコントローラー
/// </summary>
public class LogScrollViewController : MonoBehaviour
{
    #region フィールド

    //==========
    // コンポーネント
    //==========

    /// <summary>
    /// スクロールビュー
    /// </summary>
    ScrollRect scrollRect;

    #endregion

    #region 公開メソッド

    /// <summary>
    /// 初期化処理 
    /// </summary>
    /// <remarks>
    /// インスタンスを生成する為の処理
    /// </remarks>
    /// <param name="parent">生成オブジェクト</param>
    /// <param name="name">生成オブジェクトに対する設定名</param>
    /// <param name="imagePath">イメージパス名</param>
    /// <returns>自クラスのインスタンス</returns>
    public static LogScrollViewController Create(GameObject parent, string name, string imagePath)
    {
        var prefab = Resources.Load<GameObject>("prefabs/UI/LogScrollView");
        GameObject obj = Instantiate(prefab, Vector2.zero, Quaternion.identity);
        obj.name = name;
        // worldPositionStays false keeps the prefab's local layout relative to the new parent
        // instead of preserving its world position.
        obj.transform.SetParent(parent.transform, false);

        var returnComponent = obj.GetComponent<LogScrollViewController>();
        // Name and parent are set before SetupComponent, which caches the ScrollRect and loads the
        // sprite.
        returnComponent.SetupComponent(imagePath);
        return returnComponent;
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="imagePath"></param>
    public void SetupComponent(string imagePath)
    {
        if (!scrollRect)
        {
            scrollRect = GetComponent<ScrollRect>();
        }

        LoadSprite(imagePath);
    }

    /// <summary>
    /// スプライトの読み込み処理 
    /// </summary>
    /// <param name="imagePath">イメージパス名</param>
    public void LoadSprite(string imagePath)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>(imagePath);
        // LoadAll returns an empty array when nothing is found at imagePath, and indexing it then
        // throws IndexOutOfRangeException.
        gameObject.GetComponent<Image>().sprite = sprites[0];
    }
    #endregion
}
