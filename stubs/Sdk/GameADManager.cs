// Stand-in of the ad service, which cannot be had here: it shows no ad, logs each request,
// and runs the rewarded ad's cooldown on the game's clock.
using UnityEngine;

public class GameADManager : MonoBehaviour
{
    /// <summary>Seconds after a rewarded ad before the next one.</summary>
    public const int AWARD_COOLDOWN = 90;

    public bool IncentiveAd = true;
    public bool IncludeAD = true;
    public bool awardtype_shop;
    public bool isOpenAd;
    public bool consent;

    float awardReadyTime;

    public void IniAds(bool consent)
    {
        this.consent = consent;
        Debug.Log("Ads: initialised, consent " + consent);
    }

    public void UpdateAwardtypeShop()
    {
        awardtype_shop = true;
    }

    /// <summary>Whole seconds until a rewarded ad may be shown again.</summary>
    public int AwardADWaitTime
    {
        get { return Mathf.CeilToInt(awardReadyTime - Time.time); }
    }

    public void ShowAwardVideo(string placement)
    {
        Debug.Log("Ads: rewarded video " + placement);
        awardReadyTime = Time.time + AWARD_COOLDOWN;
    }

    public void ShowInterstitial(string placement)
    {
        Debug.Log("Ads: interstitial " + placement);
    }

    public void UpdateBannerState()
    {
        Debug.Log("Ads: banner updated");
    }
}
