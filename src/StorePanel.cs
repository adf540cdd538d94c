/*
 * Store panel that lists purchasable products, a rewarded-ad button with its cooldown, and a
 * progress slider toward the no-ads spending level. Start binds products to item rows once.
 * OnEnable subscribes to spending updates and sets which sections show. Update polls the ad
 * cooldown, resizes the background and handles Escape. OnDisable unsubscribes from
 * Purchaser.eventUpdateAllMonetary.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePanel : BasePanel
{
    public StoreItem[] allitem;
    public GameObject obj_noad;
    public GameObject obj_playad;
    public Button btn_playad;
    public Text text_playadTime;
    public RectTransform rect_bg, rect_content;

    public GameObject obj_gift;
    public Slider slider_monetary;

    void Start()
    {
        IniStoreItem();
    }

    void OnEnable()
    {
        Purchaser.eventUpdateAllMonetary += UpdateMonetary;
        SingletonMono<GameADManager>.instance.UpdateAwardtypeShop();
        UpdateMonetary();
        obj_noad.SetActive(SingletonMono<SdkTools>.instance.ShowAdTip() && SingletonMono<SdkTools>.instance.ShowState("removead"));
        // The watch-ad section shows only when incentive ads are on and ads are included.
        obj_playad.SetActive(SingletonMono<GameADManager>.instance.IncentiveAd && SingletonMono<GameADManager>.instance.IncludeAD);
        UpdateBGSize();
    }

    /// <summary>
    /// The background is sized from the content each time, not from its own size, so repeated calls
    /// do not add up. For example, a 600x400 content gives a 680x480 background.
    /// </summary>
    void UpdateBGSize()
    {
        Vector2 size = rect_content.sizeDelta;
        size.x += 80;
        size.y += 80;
        rect_bg.sizeDelta = size;
    }

    void OnDisable()
    {
        Purchaser.eventUpdateAllMonetary -= UpdateMonetary;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ClosePanel();
        }
        UpdatePlayAdState();
        // Resized every frame so the background keeps up when the content size changes while the
        // panel is open.
        UpdateBGSize();
    }
    /// <summary>
    /// While the cooldown is positive, it shows as mm:ss, e.g. 75 gives "01:15", and the gift stays
    /// hidden. At zero or below the text clears and UpdateGift decides.
    /// </summary>
    void UpdatePlayAdState()
    {
        int time = SingletonMono<GameADManager>.instance.AwardADWaitTime;
        if (time > 0)
        {
            text_playadTime.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
            obj_gift.SetActive(false);
        }
        else
        {
            text_playadTime.text = string.Empty;
            UpdateGift();

        }
    }

    void UpdateGift()
    {
        if ((SingletonMono<GameADManager>.instance.AwardADWaitTime <= 0) && SingletonMono<GameADManager>.instance.IncentiveAd && SingletonMono<GameADManager>.instance.IncludeAD && SingletonMono<GameADManager>.instance.awardtype_shop)
        {
            obj_gift.SetActive(true);
        }
        else
        {
            obj_gift.SetActive(false);
        }
    }

    void IniStoreItem()
    {
        Purchaser.ProductValue[] values = SingletonMono<Purchaser>.instance.GetAllProduct();
        // Bounded by both arrays: extra rows keep their previous values, and extra products are
        // not shown.
        for (int i = 0; i < values.Length && i < allitem.Length; i++)
        {
            allitem[i].SetValue(values[i]);
        }
    }

    public void OnClickedPlayAD()
    {
        // With no network, an alert with text id 1 opens and no ad is requested.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, SingletonMono<LanguageManager>.instance.GetTextById("1"));
            return;
        }
        // Refreshes awardtype_shop right before the check, so the decision uses the current value
        // rather than the one from OnEnable.
        SingletonMono<GameADManager>.instance.UpdateAwardtypeShop();
        if (SingletonMono<GameADManager>.instance.AwardADWaitTime <= 0 && SingletonMono<GameADManager>.instance.awardtype_shop)
        {
            SingletonMono<GameADManager>.instance.ShowAwardVideo(AwardAdType.shop.ToString());
        }
        else
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, "广告请求异常，请稍后重试");
        }
    }

    public void UpdateMonetary()
    {
        // Progress bar filled relative to NOAD_MONETARY (6), e.g. 3 gives 0.5; integer input times
        // 1f keeps the division in floats.
        slider_monetary.value = SingletonMono<Purchaser>.instance.GetAllMonetary() * 1f / AppConst.NOAD_MONETARY;
    }

    public void OnClickedExitSDK()
    {
        SingletonMono<SdkTools>.instance.ExitSDK();
    }

    public void OnClickedGotoMarket()
    {
        SingletonMono<SdkTools>.instance.GotoMarket();
    }
}
