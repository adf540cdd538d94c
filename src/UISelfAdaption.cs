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

            float num = size.x / Screen_standard.x;
            float num2 = size.y / Screen_standard.y;

            float num3 = Screen_standard.x / size.x;
            float num4 = Screen_standard.y / size.y;

            // The largest of both ratios and their inverses, so the result is never below 1. For
            // example, a parent of 720x1280 gives max(1.25, 1.25, 0.8, 0.8) = 1.25.
            float num5 = Mathf.Max(new float[]
            {
                num2,
                num,
                num3,
                num4
            });
            // Ratios above 10, as from a parent that has not been laid out yet, are ignored.
            if (num5 > 10)
            {
                return;
            }
            transform.localScale = num5 * Vector3.one;
        }
    }
}
