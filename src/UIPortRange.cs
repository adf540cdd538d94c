using UnityEngine;
/// <summary>
/// 流海屏要囊括进界面
/// </summary>
public class UIPortRange : MonoBehaviour
{
    RectTransform recttrans;
    // Use this for initialization
    void Start()
    {
        recttrans = gameObject.GetComponent<RectTransform>();
        // A width-to-height ratio above 2, for example 2340/1080 ≈ 2.17, counts as a notched
        // screen; the panel is inset to keep clear of the notch.
        if ((float)Screen.width / Screen.height > 2)//超过2的都是刘海屏
        {
            recttrans.anchoredPosition = new Vector2(10f, 22f);
            recttrans.sizeDelta = new Vector2(-156f, -44f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
