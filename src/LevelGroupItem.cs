/*
 * Fills one group of levels: a title, LevelItem children cloned from a template and pooled, a
 * colour for every five levels, and lock states from the last passed level. Opening and closing
 * are DOTween scale-X animations, and items past the data length are hidden rather than destroyed.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelGroupItem : MonoBehaviour
{
    public Text text_title;

    [SerializeField]
    private GameObject obj_levelitem;

    private List<LevelItem> alllevelitem = new List<LevelItem>();

    public void SetValue(int idx, CircleData[] alldata, int lastlv, GameType gameType, LevelConfigType configType)
    {
        // Chinese languages get a numeral for the group index, defined only for the first five
        // groups; beyond that the numeral stays empty.
        if (AppConst.CurLanguage.ToString().Contains("Chinese"))
        {
            string str = string.Empty;
            switch (idx)
            {
                case 0:
                    str = "一";
                    break;
                case 1:
                    str = "二";
                    break;
                case 2:
                    str = "三";
                    break;
                case 3:
                    str = "四";
                    break;
                case 4:
                    str = "五";
                    break;
                default:
                    break;
            }
            text_title.text = string.Format(SingletonMono<LanguageManager>.instance.GetTextById("13"), str);
        }
        else
        {
            // Other languages show the 1-based group number.
            text_title.text = string.Format(SingletonMono<LanguageManager>.instance.GetTextById("13"), idx + 1);
        }

        for (int i = 0; i < alldata.Length; i++)
        {
            if (alllevelitem.Count <= i)
            {
                // Clones are placed under the template's parent, next to it.
                GameObject obj = AppConst.CreateObject(obj_levelitem.transform.parent, obj_levelitem);
                alllevelitem.Add(obj.GetComponent<LevelItem>());
            }
            alllevelitem[i].gameObject.SetActive(true);
            // Every five levels share one colour: items 0-4 use CenterColor[0] and 5-9 use [1]. A
            // level is locked when its id exceeds lastlv + 1, e.g. lastlv 7 leaves 8 open and
            // locks 9; ids must parse as int.
            alllevelitem[i].SetValue(alldata[i], SingletonMono<ColorData>.instance.CenterColor[i / 5], int.Parse(alldata[i].id) > lastlv + 1);
        }
        for (int i = alldata.Length; i < alllevelitem.Count; i++)
        {
            alllevelitem[i].gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        // Disabled groups return to zero width so the next PlayOpen expands them from nothing.
        this.transform.localScale = new Vector3(0, 1f, 1f);
    }
    public void PlayClose()
    {
        // Killing running tweens keeps an earlier open or close callback from overriding this one.
        this.transform.DOKill();
        this.transform.DOScaleX(0, 0.5f).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    public void PlayOpen()
    {
        this.transform.DOKill();
        // Collapses over 0.2 s and expands over 0.3 s, so a reused group that is already visible
        // replays the open animation.
        this.transform.DOScaleX(0, 0.2f).OnComplete(() =>
        {
            this.transform.DOScaleX(1, 0.3f);
        });
    }
}
