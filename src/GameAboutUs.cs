/*
 * Runs an about panel: it swaps between the panel and its opening button, and on each enable shows
 * or hides the QQ and WeChat entries by SDK flags and shows the app version. The contact buttons
 * go through SdkTools to start a phone call, join a QQ group or copy text to the clipboard, and a
 * copy is confirmed by a tip only when it reports success.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAboutUs : MonoBehaviour
{
    public GameObject obj_ui;
    public GameObject obj_back;
    public GameObject obj_qq;
    public GameObject obj_wechat;
    public Text text_version;

    private void OnEnable()
    {
        UpdateUI();
    }
    void UpdateUI()
    {
        // Visibility is read from SdkTools per key on every enable, so it follows the SDK flags
        // without a restart.
        this.obj_qq.SetActive(SingletonMono<SdkTools>.instance.ShowState("qqgroup"));
        this.obj_wechat.SetActive(SingletonMono<SdkTools>.instance.ShowState("wechat"));
        this.text_version.text = "版本:" + Application.version;
    }

    public void OnClickedOpen()
    {
        obj_back.SetActive(false);
        obj_ui.SetActive(true);
    }

    public void OnClickedClose()
    {
        obj_back.SetActive(true);
        obj_ui.SetActive(false);
    }

    public void OnClickedPhone()
    {
        SingletonMono<SdkTools>.instance.CallPhone("0000-00000000");
    }

    public void OnClickedMail()
    {
        if (SingletonMono<SdkTools>.instance.CopyContent("kefu@game.example"))
        {
            SingletonMono<UIPanelManager>.instance.OpenTipPanel(UITips.TipsType.Ok, null, "复制kefu@game.example成功");
        }
    }

    public void OnClickedWechat()
    {
        if (SingletonMono<SdkTools>.instance.CopyContent("Demo-Game"))
        {
            SingletonMono<UIPanelManager>.instance.OpenTipPanel(UITips.TipsType.Ok, null, "复制Demo-Game成功，请前往微信搜索关注！超多游戏福利尽在官方公众号，等你来领哦~");
        }
    }

    public void OnClickedQQ()
    {
        SingletonMono<SdkTools>.instance.joinQQGroup("123456");
    }
}
