/*
 * Singleton for the first-time tutorial overlay. OpenGuide shows a hint chosen by game type, but
 * only until FinishGuide has saved key_guide. While the overlay is up, guidestate is true; other
 * code reads it through GuideState. CloseGuide clears the state and restarts the game panel's
 * timer if that panel is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoviceGuide : SingletonMono<NoviceGuide>
{
    public GameObject obj_guide;
    public Text text_content;

    bool guidestate=false;//当前的引导状态，会停止游戏计时，还要影响游戏的开启条件
    string key_guide = "key_guide";

    /// <summary>
    /// Indexed by (int)GameType, so every game type that can reach OpenGuide needs an entry here;
    /// there are four.
    /// </summary>
    string[] contents = new string[]{
        "点击屏幕任意位置，发射一个球击碎发亮的屏障以及中心圈圈，注意不要撞击到灰色的屏障。",
        "点击屏幕任意位置，发射一个球击碎发亮的屏障以及中心圈圈，注意不要撞击到灰色的屏障。",
        "点击屏幕任意位置，发射一个球击碎发亮的屏障以及中心圈圈，注意不要撞击到灰色的屏障。",
        "点击屏幕任意位置，让星体撞碎发亮的屏障以及中心圈圈，注意不要撞击到灰色的屏障。",
    };

    protected override void Start()
    {
        base.Start();
        // Start also runs CloseGuide, so the overlay begins hidden. If the game panel is already
        // open, its timer is started.
        CloseGuide();
    }

    /// <summary>
    /// 打开新手教程
    /// </summary>
    public void OpenGuide(GameType gametype)
    {
        // Once FinishGuide has saved the key, this never shows again, even across launches.
        if (!PlayerPrefs.HasKey(key_guide))
        {
            text_content.text = contents[(int)gametype];
            obj_guide.SetActive(true);
            guidestate = true;
        }
    }

    /// <summary>
    /// Only records completion. It does not hide the overlay; CloseGuide does that.
    /// </summary>
    public void FinishGuide()
    {
        PlayerPrefs.SetInt(key_guide, 1);
    }

    public void CloseGuide()
    {
        obj_guide.SetActive(false);
        guidestate = false;
        if (SingletonMono<UIPanelManager>.instance.PanelIsOpen(PanelName.GamePanel))
        {
            GamePanel.instance.StartTiming();
        }
    }

    /// <returns>如果返回true，表示游戏中处于等待状态</returns>
    public bool GuideState()
    {
        return guidestate;
    }

}
