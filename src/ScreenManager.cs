using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Screen fitting against the 1080x1920 design size, and whether the pointer is on the UI.
/// </summary>
public class ScreenManager
{
    private const float DesignWidth = 1080f;
    private const float DesignHeight = 1920f;

    private static ScreenManager _instance;

    public static ScreenManager Instance
    {
        get { return _instance ?? (_instance = new ScreenManager()); }
    }

    /// <summary>
    /// Factors that turn design sizes into this screen's: below 1 on a screen narrower (or lower)
    /// than 9:16, above 1 on a wider (or taller) one.
    /// </summary>
    public float WidthScale { get; private set; } = 1f;
    public float HeightScale { get; private set; } = 1f;

    public void CheckScale()
    {
        float designAspect = DesignWidth / DesignHeight;
        float aspect = (float)Screen.width / Screen.height;
        WidthScale = aspect / designAspect;
        HeightScale = designAspect / aspect;
        Debug.Log(string.Format("[ScreenManager] {0}x{1} width scale {2} height scale {3}", Screen.width, Screen.height, WidthScale, HeightScale));
    }

    /// <summary>
    /// True while the pointer is over a UI element, so a press there does not aim the ball.
    /// </summary>
    public bool UICheck()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }
}
