/*
 * Home screen panel that plays the transition animations between home, mode selection and level
 * views, and shows either the rate button or the share button. PlayAnimator records the current
 * view in curtype, and Update uses it to decide whether Escape exits the SDK. While the panel is
 * enabled, the rate or share choice is redone on every ConfigControl.eventUpdateRate.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomePanel : BasePanel
{
    public Animator animator_home;

    private int OnQuitCount = 0;

    public GameObject obj_share;
    public GameObject obj_rate;

    /// <summary>
    /// Last view passed to PlayAnimator; Escape only exits while this is Home.
    /// </summary>
    PanelType curtype;

    void OnEnable()
    {
        ConfigControl.eventUpdateRate += UpdateRate;
    }

    void OnDisable()
    {
        ConfigControl.eventUpdateRate -= UpdateRate;
    }

    void Update()
    {
        // Escape is ignored while the store panel is open, so that panel's own Escape handling
        // closes it without this panel also exiting.
        if (Input.GetKeyUp(KeyCode.Escape) && SingletonMono<UIPanelManager>.instance.PanelIsOpen(PanelName.StorePanel) == false)
        {
            if (curtype == PanelType.Home)
            {
                SingletonMono<SdkTools>.instance.ExitSDK();
            }
        }
    }

    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);

        // Sets layer 0's pitch back to 1 each time home opens.
        SingletonMono<SoundManager>.instance.SetPitchByLayer(0, 1f);

        // Any argument, whatever its value, plays the return-to-home animation; opening with no
        // arguments leaves the current animator state alone.
        if (obj.Length > 0)
        {
            PlayAnimator(PanelType.Home);
        }

        SingletonMono<GameADManager>.instance.UpdateBannerState();
        UpdateRate();
    }

    /// <summary>
    /// The rate and share buttons are never shown together. When GetGotoMarket is true only rate
    /// shows; otherwise share follows the "share" show state.
    /// </summary>
    void UpdateRate()
    {
        if (SingletonMono<ConfigControl>.instance.GetGotoMarket())
        {
            obj_rate.SetActive(true);
            obj_share.SetActive(false);
        }
        else
        {
            obj_rate.SetActive(false);
            obj_share.SetActive(SingletonMono<SdkTools>.instance.ShowState("share"));
        }
    }

    public void OnClickedPlay()
    {
        SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.ChoosePanel);
        PlayAnimator(PanelType.GameModel);
    }

    public void PlayAnimator(PanelType type)
    {
        curtype = type;
        switch (type)
        {
            case PanelType.Home:
                animator_home.Play("to_home");
                break;
            case PanelType.GameModel:
                animator_home.Play("to_gamemode");
                break;
            case PanelType.Level:
                animator_home.Play("to_level");
                break;
            default:
                break;
        }
    }


}
