/*
 * Drives the free-ball panel: the ball count, a countdown to the next free ball, and a gift icon
 * for rewarded ads. ConfigControl supplies counts and timers, and GameADManager supplies the ad
 * flags. OnEnable refreshes everything once and then follows PlayerData events until OnDisable
 * unsubscribes. OnClickedGift repeats the checks from UpdateBallText before claiming, so a click
 * only claims when the label would read as claimable.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetBallPanel : MonoBehaviour
{
    public GameObject obj_gift;
    public Text text_num;
    public Text text_countdown;
    public Animator animator_gift;

    /// <summary>
    /// Unsubscribing here pairs with the subscriptions in OnEnable, so a hidden panel stops
    /// receiving static events and is not subscribed twice when it is shown again.
    /// </summary>
    void OnDisable()
    {
        PlayerData.eventUpdateBall -= PlayerData_eventUpdateBall;
        PlayerData.eventUpdateGetBallTime -= PlayerData_eventUpdateGetBallTime;
    }

    void OnEnable()
    {
        // Refreshes awardtype_shop before UpdateGift reads it below.
        SingletonMono<GameADManager>.instance.UpdateAwardtypeShop();
        UpdateBallNum();
        UpdateBallText();
        UpdateGift();
        PlayerData.eventUpdateBall += PlayerData_eventUpdateBall;
        PlayerData.eventUpdateGetBallTime += PlayerData_eventUpdateGetBallTime;
    }

    private void PlayerData_eventUpdateGetBallTime()
    {
        UpdateBallText();
        UpdateGift();
    }

    private void PlayerData_eventUpdateBall()
    {
        UpdateBallNum();
    }

    void UpdateBallNum()
    {
        if (text_num != null)
        {
            text_num.text = string.Format("{0}", SingletonMono<ConfigControl>.instance.GetBallNum());
        }
    }
    /// <summary>
    /// Chooses among three states: a countdown while the wait time is positive, a claim label when
    /// it reaches zero, and an exhausted label when CanGetBall is false. The gift animation plays
    /// only in the claim state.
    /// </summary>
    void UpdateBallText()
    {
        if (text_countdown != null)
        {
            if (SingletonMono<ConfigControl>.instance.CanGetBall())
            {
                int time = SingletonMono<ConfigControl>.instance.GetNeedTime();
                if (time > 0)
                {
                    PlayIdel();
                    // The time is split into minutes and seconds, e.g. 125 gives "02:05". D2 only
                    // sets a minimum width, so 6000 shows "100:00".
                    text_countdown.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
                }
                else
                {
                    PlayGift();
                    text_countdown.text = "领取奖励";
                }
            }
            else
            {
                PlayIdel();
                text_countdown.text = "次数耗尽";
            }
        }
    }
    void UpdateGift()
    {
        if (obj_gift != null)
        {
            // The gift shows only when incentive ads are on, ads are included, the shop award type
            // is active, and the ad wait time has run out.
            if (SingletonMono<GameADManager>.instance.IncentiveAd && SingletonMono<GameADManager>.instance.IncludeAD&& SingletonMono<GameADManager>.instance.awardtype_shop)
            {
                obj_gift.SetActive(SingletonMono<GameADManager>.instance.AwardADWaitTime <= 0);
            }
            else
            {
                obj_gift.SetActive(false);
            }
        }
    }

    public void OnClickedGift()
    {
        if (SingletonMono<ConfigControl>.instance.CanGetBall())
        {
            int time = SingletonMono<ConfigControl>.instance.GetNeedTime();
            if (time > 0)
            {
                SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, "时间还没到哦，请等会儿再来哦~");
            }
            else
            {
                // Claims the free ball, then returns the animation to idle because the claim state
                // just ended.
                SingletonMono<ConfigControl>.instance.GetDayGift();
                PlayIdel();
            }
        }
        else
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, "本日免费赠送次数已用尽，请明天再来哦~");
        }

    }

    void PlayGift()
    {
        if (animator_gift != null)
        {
            animator_gift.Play("gift");
        }
    }
    void PlayIdel()
    {
        if (animator_gift != null)
        {
            animator_gift.Play("gift_idle");
        }
    }
}
