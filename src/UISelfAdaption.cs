using UnityEngine;
public class UISelfAdaption : MonoBehaviour
{
    /// <summary>
    /// 适配标准值
    /// </summary>
    public static Vector2 Screen_standard = new Vector2(576f, 1024f);
    RectTransform recttrans;
    // Use this for initialization
    void Start()
    {
        SetScale();
    }

    [ContextMenu("SetScale")]
    private void SetScale()
    {
        // Returns only when the standard is 768x1024; the default of 576x1024 always goes on to
        // scale.
        if (Screen_standard.x == 768 && Screen_standard.y == 1024)
        {
            return;
        }
        recttrans = SingletonMono<UIPanelManager>.instance.PanelParent as RectTransform;
        if (recttrans != null)
        {
            Vector2 size = recttrans.sizeDelta;

            float ratioX = size.x / Screen_standard.x;
            float ratioY = size.y / Screen_standard.y;

            // The larger of both ratios, so a parent smaller than the standard shrinks the panel.
            // For example, a parent of 720x1280 gives max(1.25, 1.25) = 1.25, one of 288x512 0.5.
            float scale = Mathf.Max(ratioY, ratioX);
            // Ratios above 10, or 0 from a parent that has not been laid out yet, are ignored.
            if (scale > 10 || scale == 0)
            {
                return;
            }
            transform.localScale = scale * Vector3.one;
        }
    }
}
