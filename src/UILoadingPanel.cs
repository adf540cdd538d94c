/*
 * Loading overlay that closes itself after a timeout: 30 seconds, or the first open argument read
 * as a number of seconds. Closing cancels any timer still pending.
 */
using UnityEngine;


public class UILoadingPanel : BasePanel
{
    private float closetime = 30f;

    void Start()
    {
        Canvas canvas = GetComponent<Canvas>();
        canvas.overrideSorting = true;
    }

    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);
        float time = closetime;
        if (obj != null && obj.Length > 0)
        {
            // float.TryParse sets time to 0 when the text is not a number, so an unreadable
            // argument closes the panel almost at once instead of after the default.
            float.TryParse(obj[0].ToString(), out time);
        }

        Invoke("ClosePanel", time);
    }

    public override void OnClosePanel(params object[] obj)
    {
        base.OnClosePanel(obj);
        // Cancelling here means a panel closed early is not closed again by the old timer.
        CancelInvoke("ClosePanel");
    }
}
