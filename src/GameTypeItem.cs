/*
 * Shows one mode's completion across normal and hard difficulty as passed levels over total
 * levels, plus a whole-number percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTypeItem : MonoBehaviour
{
    public Text text_rate;
    public Text text_progress;


    public void SetValue(GameType gametype)
    {
        var vn= SingletonMono<ConfigControl>.instance.GetCircleValue(gametype, LevelConfigType.Nomal);
        var vh= SingletonMono<ConfigControl>.instance.GetCircleValue(gametype, LevelConfigType.Hard);
        var totalCount = vn.Count + vh.Count;
        var n= SingletonMono<ConfigControl>.instance.GetPassNum(gametype, LevelConfigType.Nomal);
        var h = SingletonMono<ConfigControl>.instance.GetPassNum(gametype, LevelConfigType.Hard);
        var totalpassCount = n + h;
        text_progress.text = string.Format("{0}/{1}",totalpassCount, totalCount);
        // Integer division truncates, e.g. 37 passed of 120: 3700 / 120 = 30%.
        text_rate.text = string.Format("{0}%",totalpassCount*100/totalCount);
    }
}
