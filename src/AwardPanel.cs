using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励界面: opened with (icon, title, content, AwardType); the claim button gives that type's reward and closes.
/// </summary>
public class AwardPanel : BasePanel
{
    /// <summary>
    /// Balls for coming back after LOGIN_TIME_INTERVAL days or more.
    /// </summary>
    public const int LOGININTERVAL_BALL = 5;

    public Text text_title;
    public Text text_content;

    AwardType awardtype;

    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);
        text_title.text = obj[1].ToString();
        text_content.text = obj[2].ToString();
        awardtype = (AwardType)obj[3];
    }

    public void OnClickedGet()
    {
        switch (awardtype)
        {
            case AwardType.LoginInterval:
                SingletonMono<ConfigControl>.instance.AddBall(LOGININTERVAL_BALL);
                break;
            default:
                break;
        }
        ClosePanel();
    }
}
