/*
 * Store button that opens the store panel and shows a gift marker when a rewarded shop ad can be
 * watched. OnEnable refreshes the shop award flag, and Update then checks the ad conditions every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenStore : MonoBehaviour
{
    public GameObject obj_gift;
    void OnEnable()
    {
        SingletonMono<GameADManager>.instance.UpdateAwardtypeShop();
    }

    public void OnClickedOpenStore()
    {
        SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.StorePanel);
    }

    void Update()
    {
        UpdateGift();
    }

    void UpdateGift()
    {
        if (obj_gift == null)
        {
            return;
        }

        // Same four conditions as the store panel's gift: the wait time has run out, incentive ads
        // are on, ads are included, and the shop award type is active.
        if ((SingletonMono<GameADManager>.instance.AwardADWaitTime <=0 )&& SingletonMono<GameADManager>.instance.IncentiveAd && SingletonMono<GameADManager>.instance.IncludeAD&&SingletonMono<GameADManager>.instance.awardtype_shop)
        {
            obj_gift.SetActive(true);
        }
        else
        {
            obj_gift.SetActive(false);
        }

    }
}
