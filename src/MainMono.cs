/*
 * Boot script: opens the first panel, sets screen and frame-rate options, handles the
 * login-interval reward, and starts music. It also starts two recurring jobs: a self-rescheduling
 * interstitial ad loop and a coroutine that updates balls by time every second. On first launch it
 * shows the GDPR panel and delays the first ad. After the app resumes, it shows a tip if the SDK
 * flagged a market visit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMono : MonoBehaviour
{
    public PanelName FirstPanel = PanelName.HomePanel;

    string soundname = "Armor";

    string key_FirstOpen = "key_FirstOpen";//首次打开该游戏

    void Start()
    {
        SingletonMono<UIPanelManager>.instance.OpenPanel(FirstPanel);

        // Keeps the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Reads pass counts for every game type by 2 config types; the results are discarded, so
        // only the read's side effects matter.
        for (int i = 0; i < (int)GameType.Count; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                SingletonMono<ConfigControl>.instance.GetPassNum((GameType)i, (LevelConfigType)j);
            }
        }

        // Return reward opens when the login interval is at least LOGIN_TIME_INTERVAL; the login
        // time is saved only afterwards so the check sees the previous login.
        if (SingletonMono<ConfigControl>.instance.GetLoginTimeInterval() >= AppConst.LOGIN_TIME_INTERVAL)
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.AwardPanel, string.Empty, SingletonMono<LanguageManager>.instance.GetTextById("40"), SingletonMono<LanguageManager>.instance.GetTextById("39"), AwardType.LoginInterval);
        }
        SingletonMono<ConfigControl>.instance.SaveLoginTime();

        Application.targetFrameRate = 60;

        SingletonMono<ConfigControl>.instance.GetBallNum();

        SingletonMono<SoundManager>.instance.PlayMusic(soundname);
        // First launch: the consent panel opens and the first ad waits an extra 300 seconds, e.g.
        // 120 + 300 = 420 s. Setting the key afterwards means later launches take the else branch.
        if (!PlayerPrefs.HasKey(key_FirstOpen))
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.GDPRPanel);
            Invoke("OpenAds", openAdTime + 300);
            PlayerPrefs.SetInt(key_FirstOpen, 1);
        }
        else
        {
            Invoke("OpenAds", openAdTime);
        }
        // Creating ColorData 0.2 s later, not at once, defers it past this first frame.
        Invoke("CreateColorData", 0.2f);
        StartCoroutine(UpdateBallTime());
    }

    void CreateColorData()
    {
        GameObject go = Resources.Load<GameObject>("Prefab/ColorData");
        // The leading slash makes Find look only at a root-level object named Main.
        AppConst.CreateObject(GameObject.Find("/Main").transform, go);
    }

    /// <summary>
    /// Editor-only helper. Deleting all PlayerPrefs also removes key_FirstOpen, so the next launch
    /// shows the GDPR panel again.
    /// </summary>
    [ContextMenu("ClearData")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }
    [ContextMenu("AddBall")]
    public void AddBall()
    {
        SingletonMono<ConfigControl>.instance.AddBall(3);
    }
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Checked half a second after resume rather than immediately.
            Invoke("IsGotoMarket", 0.5f);
        }
    }
    void IsGotoMarket()
    {
        if (SingletonMono<SdkTools>.instance.IsGotoMarket)
        {
            // The flag is cleared before the tip opens, so each market visit produces one tip.
            SingletonMono<SdkTools>.instance.IsGotoMarket = false;
            SingletonMono<UIPanelManager>.instance.OpenTipPanel(UITips.TipsType.Ok, null, SingletonMono<LanguageManager>.instance.GetTextById("30"));
        }
    }

    /// <summary>
    /// Recurring ad loop. The ad is skipped while another ad is open or the game panel is open, but
    /// the next call is always scheduled. The interval is re-read from openAdTime each time, so it
    /// can change between rounds.
    /// </summary>
    void OpenAds()
    {
        if (!SingletonMono<GameADManager>.instance.isOpenAd && !SingletonMono<UIPanelManager>.instance.PanelIsOpen(PanelName.GamePanel))
        {
            SingletonMono<GameADManager>.instance.ShowInterstitial(InterstitialAdType.main.ToString());
        }
        Invoke("OpenAds", openAdTime);
    }

    /// <summary>
    /// Delay in seconds between interstitials: 240 when the continuous login count used for ads is
    /// above 3, otherwise 120.
    /// </summary>
    int openAdTime
    {
        get
        {
            if (SingletonMono<ConfigControl>.instance.GetLoginTimeContinuousForAD() > 3)
            {
                return 240;
            }
            return 120;
        }
    }

    IEnumerator UpdateBallTime()
    {
        while (true)
        {
            // Real-time waits keep this one-second tick running even when Time.timeScale is
            // changed or zero.
            yield return new WaitForSecondsRealtime(1);
            SingletonMono<ConfigControl>.instance.UpdateBallByTime();
        }

    }

}
