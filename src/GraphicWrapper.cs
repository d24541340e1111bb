using CaltaDex.UI;
using UnityEngine;

/// <summary>
/// Creates the GraphicController lazily. Every command calls Initialize first, so commands work
/// again after Destroy.
/// </summary>
public class GraphicWrapper
{
    public GraphicController graphicController;

    public GameObject canvasObj;

    public GraphicWrapper()
    {
    }

    /// <summary>
    /// Safe to call repeatedly. Unity's == treats a destroyed object as null, so a destroyed canvas
    /// or controller is looked up or rebuilt again.
    /// </summary>
    public void Initialize()
    {
        if (canvasObj == null)
        {
            canvasObj = CaltaDex.GameManager.Instance.CanvasManager.GetCanvasObject();
        }

        if (graphicController == null)
        {
            // Both the object name and the image UI name are "GraphicController".
            graphicController = UIManager.Create<GraphicController>(canvasObj, "GraphicController", "GraphicController");

            // Setup runs only when a new controller is created, never on reuse.
            graphicController.Setup();
        }
    }

    /// <summary>
    /// ゲームシーン破棄処理
    /// </summary>
    public void Destroy()
    {
        // The screen list is cleared even when no controller exists.
        DrawPriority drawPriority = DrawPriority.Instance;

        drawPriority.ClearScreenList();

        if (graphicController != null)
        {
            graphicController.DestroyGraphicController();

            // Clearing the reference lets the next graphic command rebuild the controller through
            // Initialize.
            graphicController = null;
        }

    }
    /// <summary>
    /// 画像配置
    /// </summary>
    /// <param name="targetScreen"></param>
    /// <param name="spType"></param>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    public void SetPosition(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int xPos, int yPos)
    {
        Initialize();
    }

    /// <summary>
    /// 画像画面演出設定出力処理
    /// </summary>
    /// <param name="effectType"></param>
    /// <param name="effectTime"></param>
    public void SetDisplay(string effectType = "", int effectTime = 0, string easeingType = "")
    {
        // With the defaults, empty strings and a time of 0 are passed straight through to the
        // controller.
        Initialize();

        graphicController.SetDisplay(effectType, effectTime, easeingType);
    }

    /// <summary>
    /// 画像クリア処理
    /// </summary>
    /// <param name="targetScreen"></param>
    /// <param name="spType"></param>
    /// <param name="fadeTime"></param>
    /// <param name="isWait"></param>
    public void SetClear(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int fadeTime, bool isWait)
    {
        Initialize();

        graphicController.SetClear(targetScreen, spType, fadeTime, isWait);
    }

    /// <summary>
    /// 画像揺れ演出
    /// </summary>
    /// <param name="targetScreen"></param>
    /// <param name="spType"></param>
    /// <param name="rollingValue"></param>
    /// <param name="pitchingValue"></param>
    /// <param name="quakeTime"></param>
    /// <param name="isWait"></param>
    public void SetQuake(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int rollingValue, int pitchingValue, int quakeTime, bool isWait)
    {
        Initialize();

        graphicController.SetQuake(targetScreen, spType, rollingValue, pitchingValue, quakeTime, isWait);
    }

    /// <summary>
    /// フィルタ処理
    /// </summary>
    /// <param name="targerScreen"></param>
    /// <param name="spType"></param>
    /// <param name="filterName"></param>
    /// <param name="colorName"></param>
    /// <param name="alphaValue"></param>
    public void SetFilter(DrawPriority.ScreenType targerScreen, 
                          DrawPriority.SpType spType , 
                          string filterName = "None", 
                          string colorName = "", 
                          int    alphaValue = 100)
    {
        // With the defaults, filterName "None" and alphaValue 100 reach the controller.
        Initialize();

        graphicController.SetFilter(targerScreen, 
                                    spType, 
                                    filterName, 
                                    colorName, 
                                    alphaValue);
    }

    /// <summary>
    /// 同期
    /// </summary>
    /// <param name="target">TargetProcess</param>
    /// <param name="isCancel">bool</param>
    public void SetSyncro(TargetProcess target, bool isCancel)
    {
        Initialize();

        graphicController.SetSyncro(target, isCancel);
    }

    /// <summary>
    /// 移動処理
    /// </summary>
    /// <param name="targetScreen"></param>
    /// <param name="spType"></param>
    /// <param name="xPos"></param>
    /// <param name="yPos"></param>
    /// <param name="moveTime"></param>
    /// <param name="isCancel"></param>
    /// <param name="easingType"></param>
    public void SetMove(DrawPriority.ScreenType targetScreen, 
                        DrawPriority.SpType spType, 
                        int xPos = 0,
                        int yPos = 0,
                        int moveTime = 100,
                        string easingType = "LINEAR")
    {
        // With the defaults, the image moves to 0,0 over 100 using "LINEAR" easing.
        Initialize();

        graphicController.SetMove(targetScreen, spType, xPos, yPos, moveTime, easingType);
    }
}
