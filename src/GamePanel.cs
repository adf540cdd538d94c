/*
 * Shows one level being played. OnOpenPanel takes the mode, difficulty and level as its first
 * three arguments, fills in the mode name and level number, hides the win view, resets the clock
 * and opens the trails and the guide. Update counts the clock up while timing is on; while the
 * guide is showing, the clock waits for StartTiming to be called from outside. ShowWinUI stops the
 * clock and records the level as passed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏界面: the chosen mode and level, the play time, the centre-break events and the win view.
/// </summary>
public class GamePanel : BasePanel
{
    public static GamePanel instance;

    public Text text_mode;
    public Text text_level;
    public Text text_time;
    public GameObject obj_win;
    public Animator animator_game;
    public GameTrailBG trailbg;

    GameType gametype;
    LevelConfigType configtype;
    int level;

    bool timing;
    float playtime;

    void Awake()
    {
        instance = this;
    }

    public override void OnOpenPanel(params object[] obj)
    {
        base.OnOpenPanel(obj);
        gametype = (GameType)obj[0];
        configtype = (LevelConfigType)obj[1];
        level = (int)obj[2];

        // The mode name is text id 7 + mode index; for example, ROUND (3) reads id "10".
        text_mode.text = SingletonMono<LanguageManager>.instance.GetTextById((7 + (int)gametype).ToString());
        text_level.text = level.ToString();
        obj_win.SetActive(false);
        timing = false;
        playtime = 0;
        text_time.text = string.Empty;

        trailbg.Open();
        SingletonMono<NoviceGuide>.instance.OpenGuide(gametype);
        // The guide holds the timing until it is closed.
        if (!SingletonMono<NoviceGuide>.instance.GuideState())
        {
            StartTiming();
        }
    }

    void Update()
    {
        if (timing)
        {
            playtime += Time.deltaTime;
            int time = (int)playtime;
            // Whole seconds are split into minutes and seconds, so 125.7 s shows "02:05".
            text_time.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }
    }

    public void StartTiming()
    {
        timing = true;
    }

    public void ShakePanel()
    {
        animator_game.Play("shake");
    }

    public void ShowWinUI()
    {
        timing = false;
        // SavePassLevel keeps only the highest level passed.
        SingletonMono<ConfigControl>.instance.SavePassLevel(gametype, configtype, level);
        obj_win.SetActive(true);
    }

    public void OpenBreakTrail()
    {
        trailbg.OpenAllTrail();
    }

    public void OnClickedBack()
    {
        SingletonMono<UIPanelManager>.instance.OpenPanel(PanelName.ChoosePanel, PanelType.Level);
        ClosePanel();
    }
}
