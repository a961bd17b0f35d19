using UnityEngine;

/// <summary>
/// Overlay that shows one window at a time above the menus; hide is set while none is shown.
/// </summary>
public class ExtraNotification : MonoBehaviour
{
    public ExtraNotificationWindow offerWindow;

    public bool hide = true;

    ExtraNotificationWindow shown;

    public void ShowSomething(ExtraNotificationWindow window)
    {
        Hide();
        shown = window;
        shown.gameObject.SetActive(true);
        hide = false;
    }

    /// <summary>
    /// Shows the window of the car on sale.
    /// </summary>
    public void ShowOffer()
    {
        ShowSomething(offerWindow);
    }

    public void Hide()
    {
        if (shown != null)
            shown.gameObject.SetActive(false);
        hide = true;
    }
}
