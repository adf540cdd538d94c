/*
 * Drives the screen where the player picks a game mode and then a level, switching animator states
 * between home, mode and level views and refreshing each mode's progress. While enabled it listens
 * to LevelItem's static choose event. A level beyond the next unplayed one raises an alert;
 * otherwise the screen fades to black, the game panel opens with mode, difficulty and level, then
 * the fade clears and this panel closes. The isGameModes flag records whether the mode list or the
 * level list is showing and decides the title and what back does.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择关卡界面
/// </summary>
public class ChoosePanel : BasePanel
{
    public Animator animator_home;

    public GetBallPanel getball;

    /// <summary>
    /// 游戏玩法
    /// </summary>
    [SerializeField]
    GameTypeItem[] gametypes;

    /// <summary>
    /// 当前选择面板
    /// </summary>
    PanelType curpanel;

    /// <summary>
    /// 选择玩法类型
    /// </summary>
    GameType choosetype;

    /// <summary>
    /// Kept in a field so the fade callback opens the level that was clicked.
    /// </summary>
    int chooseLevelIdx;
    /// <summary>
    /// 选择关卡界面
    /// </summary>
    [SerializeField]
    private ChooseLevel chooseLevel;
    /// <summary>
    /// 选择类型界面
    /// </summary>
    public GameObject obj_type;

    [SerializeField]
    Image img_black;
    [SerializeField]
    Text text_ChooseTitle;

    float last_chooseTime = 0;

    /// <summary>
    /// True while the mode list is showing, false while a mode's level list is showing.
    /// </summary>
    bool isGameModes = true;

    private void Start()
    {
        ChooseGameModel(PanelType.GameModel);
    }
    private void Update()
    {
        // Escape acts as back only while the store panel is not open, so backing out of the store
        // does not also navigate here.
        if (Input.GetKeyUp(KeyCode.Escape) && SingletonMono<UIPanelManager>.instance.PanelIsOpen(PanelName.StorePanel) == false)
        {
            OnClickedBack();
        }
    }

    /// <summary>
    /// With an argument, obj[0] must be a PanelType and the level list of the previously chosen
    /// mode is reopened, since choosetype keeps its value between openings; without one the mode
    /// view is shown.
    /// </summary>
    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);
        SingletonMono<SoundManager>.instance.SetPitchByLayer(0, 1);
        if (obj.Length > 0)
        {
            PanelType type = (PanelType)obj[0];

            this.ChooseGameModel(type);

            ShowGameType(true);

            PlayAnimator(curpanel);

            // Runs after ShowGameType(true), so it switches the flag back to false and ends on the
            // level list.
            this.OnClickedChooseType((int)choosetype);
        }
        else
        {
            this.ChooseGameModel(PanelType.GameModel);

            ShowGameType(true);

            PlayAnimator(curpanel);
        }
        UpdateGameType();

        SingletonMono<GameADManager>.instance.UpdateBannerState();
    }

    void UpdateGameType()
    {
        // Index i is cast to GameType, so the gametypes array must be ordered like the enum.
        for (int i = 0; i < gametypes.Length; i++)
        {
            gametypes[i].SetValue((GameType)i);
        }
    }
    /// <summary>
    /// 类型改变
    /// </summary>
    /// <param name="type"></param>
    public void ChooseGameModel(PanelType type)
    {
        // Only records the panel type; the animation is started separately through PlayAnimator.
        if (type == curpanel)
        {
            return;//同一个panel选，不处理
        }
       
        this.curpanel = type;
        
    }
    /// <summary>
    /// The state names must exist on animator_home; any other PanelType plays nothing.
    /// </summary>
    public void PlayAnimator(PanelType type)
    {
        switch (type)
        {
            case PanelType.Home:
                this.animator_home.Play("to_home");
                break;
            case PanelType.GameModel:
                this.animator_home.Play("to_gamemode");
                break;
            case PanelType.Level:
                this.animator_home.Play("to_level");
                break;
            default:
                break;
        }
    }
    private void OnDisable()
    {
        // Subscribing in OnEnable and unsubscribing here keeps one handler attached, and only
        // while the panel is active.
        LevelItem.eventChooseLevel -= LevelItem_eventChooseLevel;
    }
    private void OnEnable()
    {
        LevelItem.eventChooseLevel += LevelItem_eventChooseLevel;
        // The overlay is hidden on every enable in case the panel was disabled mid-fade.
        img_black.enabled = false;
    }

    private void Awake()
    {
        RectTransform recttrans = SingletonMono<UIPanelManager>.instance.PanelParent as RectTransform;
        // Scales the mode area down when the panel parent is exactly 4:3 (e.g. 768 / 1024 = 0.75);
        // the float comparison is exact.
        if (recttrans.sizeDelta.x / recttrans.sizeDelta.y == 0.75f)
        {
            this.obj_type.transform.localScale = Vector3.one * 0.8f;
        }
    }

    private void LevelItem_eventChooseLevel(int lv)
    {
        // For example, with passlv 7 levels up to 8 open and level 9 shows the alert with 8 filled
        // into the text.
        var passlv = SingletonMono<ConfigControl>.instance.GetLastPassLevel(choosetype, chooseLevel.GetLevelConfigType());

        if (lv > passlv + 1)
        {
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.Alert, string.Format(SingletonMono<LanguageManager>.instance.GetTextById("2"), passlv + 1));
            return;
        }
        chooseLevelIdx = lv;
        // The overlay starts transparent before being enabled so it fades in from clear rather
        // than flashing black.
        img_black.color = Color.clear;
        img_black.enabled = true;
        img_black.DOColor(Color.black, 0.5f).OnComplete(() =>
        {
            // The game panel opens while the screen is fully black; after a further 0.5 s fade
            // this panel closes, about 1 s in total.
            SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.GamePanel, choosetype, chooseLevel.GetLevelConfigType(), chooseLevelIdx);
            img_black.DOColor(Color.clear, 0.5f).OnComplete(() =>
            {
                SingletonMono<UIPanelManager>.instance.ClosePanel(PanelName.ChoosePanel);
                img_black.enabled = false;
            });

        });
    }

    /// <summary>
    /// 选择界面的状态，关卡选择or类型选择
    /// </summary>
    void ShowGameType(bool state)
    {
        this.isGameModes = state;
        UpdateTitle();
    }

    void UpdateTitle()
    {
        if (isGameModes)
        {
            this.text_ChooseTitle.text = SingletonMono<LanguageManager>.instance.GetTextById("5");
        }
        else
        {
            // Mode view uses one fixed text; each mode maps to its own text ID, and Count or
            // unknown values leave the title unchanged.
            switch (choosetype)
            {
                case GameType.CLASSIC:
                    this.text_ChooseTitle.text = SingletonMono<LanguageManager>.instance.GetTextById("7");
                    break;
                case GameType.TERMINATION:
                    this.text_ChooseTitle.text = SingletonMono<LanguageManager>.instance.GetTextById("8");
                    break;
                case GameType.EXPANSION:
                    this.text_ChooseTitle.text = SingletonMono<LanguageManager>.instance.GetTextById("9");
                    break;
                case GameType.ROUND:
                    this.text_ChooseTitle.text = SingletonMono<LanguageManager>.instance.GetTextById("10");
                    break;
                case GameType.Count:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The int comes from a UI button and is cast to GameType, so button values must follow the
    /// enum order.
    /// </summary>
    public void OnClickedChooseType(int type)
    {
        ShowGameType(false);
        if ((int)choosetype != type)
        {
            last_chooseTime = Time.time;
        }
        choosetype = (GameType)type;
        //更新所有关卡
        this.UpdateAllLevel();
        PlayAnimator(PanelType.Level);
        UpdateTitle();
    }
    void UpdateAllLevel()
    {
        chooseLevel.SetValue(choosetype);
    }
    /// <summary>
    /// In mode view, the home panel must be in the open list for GetPanel to find it, and it is
    /// told to reopen as home; in level view, the difficulty toggles are reset to the first and an
    /// interstitial is requested.
    /// </summary>
    public void OnClickedBack()
    {
        if (isGameModes)
        {
            ChooseGameModel(PanelType.Home);
            var basepanel = SingletonMono<UIPanelManager>.instance.GetPanel(PanelName.HomePanel);
            basepanel.OnOpenPanel(PanelType.Home);
            this.PlayAnimator(curpanel);
        }
        else
        {
            ShowGameType(true);
            this.animator_home.Play("back_gamemode");
            chooseLevel.ResetLevelConfigType();
            Debug.Log("OpenAds_back");
            SingletonMono<GameADManager>.instance.ShowInterstitial(InterstitialAdType.main.ToString());
        }
    }
}
