/*
 * Settings panel that resets to its main view each time it opens. The about entry follows the
 * SDK's "kefu" show state, and the code-key and about-content subviews start hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingPanel : BasePanel
{
    public GameObject obj_cdkey;
    public GameObject obj_aboutcontent,obj_setting;
    public GameObject obj_about;
    /// <summary>
    /// Runs UpdateUI on every open, so a subview left open last time is closed again.
    /// </summary>
    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);
        UpdateUI();
    }

    void UpdateUI()
    {
        obj_about.SetActive(SingletonMono<SdkTools>.instance.ShowState("kefu"));
        obj_cdkey.SetActive(false);
        obj_aboutcontent.SetActive(false);
        obj_setting.SetActive(true);
    }
}
